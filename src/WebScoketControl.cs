/*
 * Wraps one BestHTTP WebSocket: builds it for the server chosen by serverId, opens it, packs
 * outgoing requests as JSON with msgid, cseq and data, and unpacks replies into NetAckData for the
 * registered receive callback. On close or error, the socket's handlers are detached and a new
 * socket is built so the next Connect starts fresh. A pending connect callback gets true on open
 * or false on error and is then cleared, so it fires at most once.
 */
using BestHTTP.WebSocket;
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class WebScoketControl : MonoBehaviour {

	ArrayList servers = new ArrayList{
	 "wss://203.0.113.10:10002",	
	};

	ArrayList dnses = new ArrayList{
		"wss://game-server.example:10002",
		};

	/// <summary>
	/// 1-based index into the host lists; SelectServer sets it and both Init overloads read
	/// serverId - 1.
	/// </summary>
	int serverId = 2;

	BestHTTP.WebSocket.WebSocket webSocket;
	Action<bool>	connectAction;

	// 消息回调
	Action<NetAckData> recvMsgCB;
	Action	errMsgCB;
	Action	closeMsgCB;

	public void Init(Action<NetAckData> recvCB, Action errCB, Action closeCB)
	{
		webSocket = new BestHTTP.WebSocket.WebSocket(new Uri(servers[serverId -1].ToString()));
		webSocket.OnOpen += OnOpen;
		webSocket.OnMessage += OnMessageReceived;
		webSocket.OnError += OnError;
		webSocket.OnClosed += OnClosed;

		connectAction = null;
		recvMsgCB = recvCB;
		errMsgCB = errCB;
		closeMsgCB = closeCB;

		
	}

	public int GetServerId()
	{
		return serverId;
	}

	public void SelectServer()
	{
		// Integer Random.Range excludes the upper bound, so this yields 1..Count; with one entry
		// it is always 1.
		serverId = UnityEngine.Random.Range (1, servers.Count + 1);
	}

	public void SetConnCB(Action<bool> connCB)
	{
		connectAction = connCB;
	}

	public void SetErrCB(Action errCB)
	{
		errMsgCB = errCB;
	}

	public void SetCloseCB(Action closeCB)
	{
		closeMsgCB = closeCB;
	}

	/// <summary>
	/// Unlike the callback overload, this one leaves the stored receive, error and close callbacks
	/// untouched and keeps pings off until OnOpen.
	/// </summary>
	public void Init(bool isUseIp = true)
	{
		if (isUseIp) {
			webSocket = new BestHTTP.WebSocket.WebSocket(new Uri(servers[serverId - 1].ToString()));
		} else {
			webSocket = new BestHTTP.WebSocket.WebSocket(new Uri(dnses[serverId - 1].ToString()));
		}

		webSocket.OnOpen += OnOpen;
		webSocket.OnMessage += OnMessageReceived;
		webSocket.OnError += OnError;
		webSocket.OnClosed += OnClosed;

		connectAction = null;

		webSocket.StartPingThread = false;
		webSocket.PingFrequency = 2000;
	}

	/// <summary>
	/// Drops all handlers and the connect callback, so the old socket can no longer report into
	/// this object.
	/// </summary>
	void AntiInit()
	{
		webSocket.OnOpen = null;
		webSocket.OnMessage =  null;
		webSocket.OnError = null;
		webSocket.OnClosed = null;
		webSocket =  null;
		connectAction = null;
	}

	public void Connect(Action<bool> action)
	{
		connectAction = action;
		webSocket.Open();
	}

	public bool	IsConnected()
	{
		return webSocket.IsOpen;
	}

	byte[] GetBytes(string message)
	{
		byte[] bytes = System.Text.Encoding.Default.GetBytes(message);
		return bytes;
	}
		

	// 打包消息ID、序列号和消息内容后发送
	public	void	SendMsg( NetSeqData netSeqData )
	{
		string msg = Pack (netSeqData.msgId, netSeqData.netSeq, netSeqData.msgData);
		webSocket.Send (msg);
	}

	public	void	CloseSocket()
	{
		webSocket.Close();
	}

	#region websocket callbacks
	void OnOpen(BestHTTP.WebSocket.WebSocket ws)
	{
		Debug.LogWarning ("websocket connected success!");
		// Pings start only once the socket is open.
		webSocket.StartPingThread = true;
		if (connectAction != null) {
			connectAction (true);
		}
		connectAction = null;
	}

	void OnMessageReceived(BestHTTP.WebSocket.WebSocket ws, string message)
	{
		NetAckData netAckData = UnPack (message);

		if (recvMsgCB != null) {
			recvMsgCB (netAckData);
		}
	}
		
	void OnClosed(BestHTTP.WebSocket.WebSocket ws, UInt16 code, string message)
	{
		Debug.Log (message);
		// Rebuilds from the IP list; closeMsgCB is not called here.
		AntiInit();
		Init ();
	}

	void OnDestroy()
	{
		if (webSocket != null) {
			if (webSocket.IsOpen) {
				webSocket.Close ();
				AntiInit();
			}
		}
	}

	public void ClearText()
	{
	}

	void OnError(BestHTTP.WebSocket.WebSocket ws, Exception ex)
	{
		string errorMsg = string.Empty;
		if (ws.InternalRequest.Response != null)
			errorMsg = string.Format("Status Code from Server: {0} and Message: {1}", ws.InternalRequest.Response.StatusCode, ws.InternalRequest.Response.Message);

		Debug.LogWarning(errorMsg);

		// With a connect pending, the failure goes to the connect callback and the socket is
		// rebuilt from the hostname list. Otherwise the error callback runs and the IP list is
		// used.
		bool toInit = true;
		if (connectAction != null) {
			connectAction (false);
			toInit = false;
		} else if (errMsgCB != null) {
			errMsgCB ();
		}

		if(webSocket != null){
			if (webSocket.IsOpen) {
				webSocket.Close ();
			}
		}

		AntiInit ();
		Init (toInit);
	}
	#endregion

	string Pack(string msgId, int seq, JSONClass msgData)
	{
		JSONClass msgPacket = new JSONClass ();

		msgPacket.Add ("msgid", new JSONData (msgId));
		msgPacket.Add ("cseq", new JSONData (seq));
		msgPacket.Add ("data", msgData);

		return msgPacket.ToString ();
	}

	NetAckData UnPack(string msg)
	{
		// cseq is the value NetManager.RecvMsgWs uses to find the pending request; code is cast
		// straight to ServerRetCode.
		JSONNode ackData = JSON.Parse (msg);
		NetAckData netData = new NetAckData ();
		netData.msgId 	= ackData ["msgid"];
		netData.cseq 	= ackData ["cseq"].AsInt;
		netData.sseq 	= ackData ["sseq"].AsInt;
		netData.code 	= (ServerRetCode)(ackData ["code"].AsInt);
		netData.msgData = ackData ["data"].AsObject;
			
		return netData;
	}

}
