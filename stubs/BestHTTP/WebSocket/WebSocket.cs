// Replaces BestHTTP's WebSocket (BestHTTP.WebSocket.WebSocket) on System.Net.WebSockets.ClientWebSocket: text frames,
// received on a background loop, with OnOpen/OnMessage/OnError/OnClosed raised on the main thread during frames.
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    public sealed class WebSocket
    {
        private enum States { Initial, Connecting, Open, Closing, Closed }

        // Plain fields, not events: callers assign them with += and clear them with = null.
        // Each is read when its event is raised, so a handler cleared before then is not called.
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketErrorDelegate OnError;
        public OnWebSocketClosedDelegate OnClosed;

        private readonly Uri uri;
        private ClientWebSocket client;
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile States state = States.Initial;
        private readonly object sendLock = new object();
        private Task sendChain = Task.CompletedTask;

        // The one setting that points the game's server address at this machine: every address the game opens
        // keeps its path and query but takes its scheme, host and port from here. Read from the environment
        // variable GAME_SERVER_URL, default ws://127.0.0.1:18080 (the server stand-in, stubs/GameServer, has no TLS);
        // the host and tests may set it in code. The addresses written in WebScoketControl are never connected to.
        public static string ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "ws://127.0.0.1:18080";

        // Not a library API: connects and messages still waiting for the server, over all sockets (the server
        // answers every message). The tests read it so that a loopback answer arrives before the game's
        // frame-counted timeouts run on.
        public static int Pending { get { lock (pendingLock) return pendingAll; } }
        private static readonly object pendingLock = new object();
        private static int pendingAll;
        private int pending;

        private void Track(int change)
        {
            lock (pendingLock)
            {
                if (change < 0 && pending == 0)
                    return;
                if (change == int.MinValue)
                    change = -pending;
                pending += change;
                pendingAll += change;
            }
        }

        public WebSocket(Uri uri)
        {
            Uri server = new Uri(ServerUrl);
            uri = new UriBuilder(uri) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
            this.uri = uri;
            InternalRequest = new HTTPRequest(uri);
            PingFrequency = 1000;
        }

        public HTTPRequest InternalRequest { get; private set; }

        // Kept for the callers; ClientWebSocket answers the server's pings itself and sends its own keep-alive.
        public bool StartPingThread { get; set; }

        public int PingFrequency { get; set; }

        public bool IsOpen { get { return state == States.Open; } }

        public void Open()
        {
            if (state != States.Initial)
                return;
            HTTPUpdateDelegator.CheckInstance();
            state = States.Connecting;
            client = new ClientWebSocket();
            client.Options.CollectHttpResponseDetails = true;
            Track(1);
            Task.Run(() => Run());
        }

        public void Send(string message)
        {
            if (state != States.Open || message == null)
                return;
            HTTPUpdateDelegator.CheckInstance();
            byte[] bytes = Encoding.UTF8.GetBytes(message);
            Track(1);
            lock (sendLock)
                sendChain = SendAfter(sendChain, bytes);
        }

        // Starts the close handshake; OnClosed is raised when the server answers it.
        public void Close()
        {
            if (state == States.Connecting)
            {
                state = States.Closed;
                cancel.Cancel();
                return;
            }
            if (state != States.Open)
                return;
            HTTPUpdateDelegator.CheckInstance();
            state = States.Closing;
            lock (sendLock)
                sendChain = CloseAfter(sendChain);
        }

        private async Task SendAfter(Task previous, byte[] bytes)
        {
            try
            {
                await previous;
                await client.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, cancel.Token);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private async Task CloseAfter(Task previous)
        {
            try
            {
                await previous;
                await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "Bye!", cancel.Token);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        private async Task Run()
        {
            try
            {
                await client.ConnectAsync(uri, cancel.Token);
            }
            catch (Exception ex)
            {
                if (state == States.Closed)
                {
                    Track(int.MinValue);
                    client.Dispose();
                    return;
                }
                if (client.HttpStatusCode != 0)
                    InternalRequest.Response = new HTTPResponse((int)client.HttpStatusCode, client.HttpStatusCode.ToString());
                Fail(ex);
                return;
            }

            Track(-1);
            HTTPUpdateDelegator.Post(() =>
            {
                if (state != States.Connecting)
                    return;
                state = States.Open;
                OnWebSocketOpenDelegate handler = OnOpen;
                if (handler != null)
                    handler(this);
            });

            byte[] buffer = new byte[16 * 1024];
            var text = new System.IO.MemoryStream();
            try
            {
                while (true)
                {
                    WebSocketReceiveResult result = await client.ReceiveAsync(new ArraySegment<byte>(buffer), cancel.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        if (client.State == WebSocketState.CloseReceived)
                            await client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        ushort code = (ushort)(client.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string reason = client.CloseStatusDescription ?? "";
                        HTTPUpdateDelegator.Post(() =>
                        {
                            if (state == States.Closed)
                                return;
                            state = States.Closed;
                            OnWebSocketClosedDelegate handler = OnClosed;
                            if (handler != null)
                                handler(this, code, reason);
                        });
                        break;
                    }
                    text.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                        continue;
                    string message = Encoding.UTF8.GetString(text.GetBuffer(), 0, (int)text.Length);
                    text.SetLength(0);
                    if (result.MessageType != WebSocketMessageType.Text)
                        continue;
                    Track(-1);
                    HTTPUpdateDelegator.Post(() =>
                    {
                        if (state != States.Open && state != States.Closing)
                            return;
                        OnWebSocketMessageDelegate handler = OnMessage;
                        if (handler != null)
                            handler(this, message);
                    });
                }
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
            finally
            {
                Track(int.MinValue);
                client.Dispose();
            }
        }

        // Reports a broken connection once, as OnError, on the main thread.
        private void Fail(Exception ex)
        {
            Track(int.MinValue);
            if (cancel.IsCancellationRequested && state == States.Closed)
                return;
            cancel.Cancel();
            HTTPUpdateDelegator.Post(() =>
            {
                if (state == States.Closed)
                    return;
                state = States.Closed;
                OnWebSocketErrorDelegate handler = OnError;
                if (handler != null)
                    handler(this, ex);
            });
        }
    }
}
