// The game's server stand-in: the WebSocket listener on 127.0.0.1; Server answers the messages.
using System;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            int port = 18080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer [port]   (default 18080)");
                return;
            }

            Server server = new Server();
            server.Log = Console.WriteLine;
            HttpListener listener = Start(server, port);
            Console.WriteLine("game server stand-in listening on ws://127.0.0.1:" + port + "/");
            await Task.Delay(Timeout.Infinite);
        }

        /// <summary>
        /// Starts the listener for the server on 127.0.0.1:port in this process (the tests run it so);
        /// it serves until the caller closes the returned listener.
        /// </summary>
        public static HttpListener Start(Server server, int port)
        {
            // Any path under the root is accepted, since the game's address may carry one.
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try
                    {
                        ctx = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    _ = Task.Run(() => Serve(server, ctx));
                }
            });
            return listener;
        }

        static async Task Serve(Server server, HttpListenerContext ctx)
        {
            if (!ctx.Request.IsWebSocketRequest)
            {
                ctx.Response.StatusCode = 400;
                ctx.Response.Close();
                return;
            }

            WebSocket ws;
            try
            {
                ws = (await ctx.AcceptWebSocketAsync(null)).WebSocket;
            }
            catch (Exception e)
            {
                Console.WriteLine("websocket accept failed: " + e.Message);
                return;
            }
            Console.WriteLine("connected: " + ctx.Request.RemoteEndPoint + " " + ctx.Request.Url.AbsolutePath);

            byte[] buffer = new byte[16 * 1024];
            MemoryStream text = new MemoryStream();
            try
            {
                while (ws.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        await ws.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        break;
                    }
                    text.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage)
                    {
                        continue;
                    }
                    string reply = server.Handle(Encoding.UTF8.GetString(text.ToArray()));
                    text.SetLength(0);
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    await ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("connection lost: " + e.Message);
            }
            Console.WriteLine("disconnected: " + ctx.Request.RemoteEndPoint);
            ws.Dispose();
        }
    }
}
