/*
 * Connects a UI to a WebSocket server through BestHTTP: init builds a socket for url and attaches
 * the four event handlers, Connect opens it, and Send pushes either the input field text or a
 * given string. Incoming messages, closes and errors are logged and shown in the console Text.
 * After a close or an error the socket is dropped and a new unopened one is built, so Connect can
 * be called again.
 */
using System;
using System.Text;
using BestHTTP.WebSocket;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// WebSocket Web服务端连接控制
/// </summary>
public class WsControl : MonoBehaviour {
	public InputField msg;
	public Text console;

	/// <summary>
	/// 连接的服务端地址
	/// </summary>
	public string url = "ws://localhost:8080";

	/// <summary>
	/// websocket工具实例
	/// </summary>
	private WebSocket webSocket;

	void Start() {
		init();
	}

	void init() {
		// The socket is only created here; nothing connects until Connect calls Open.
		webSocket = new WebSocket(new Uri(url));
		webSocket.OnOpen += OnOpen;
		webSocket.OnMessage += OnMessageReceived;
		webSocket.OnError += OnError;
		webSocket.OnClosed += OnClosed;
	}

	void AntiInit() {
		webSocket.OnOpen = null;
		webSocket.OnMessage = null;
		webSocket.OnError = null;
		webSocket.OnClosed = null;
		webSocket = null;
	}

	/// <summary>
	/// 设置上显示的文本信息
	/// </summary>	
	void SetConsoleMsg(string msg) {
		console.text = "Message: " + msg;
	}

	/// <summary>
	/// 连接服务端
	/// </summary>
	public void Connect() {
		webSocket.Open();
	}

	private byte[] GetBytes(string message) {
		byte[] bytes = Encoding.Default.GetBytes(message);
		return bytes;
	}

	/// <summary>
	/// 发送文本信息
	/// </summary>	
	public void Send() {
		webSocket.Send(msg.text);
	}

	public void Send(string str) {
		webSocket.Send(str);
	}

	/// <summary>
	/// 关闭连接
	/// </summary>
	public void Close() {		
		webSocket.Close();
	}

	/// <summary>
	/// 处理连接成功后的响应
	/// </summary>	
	void OnOpen(WebSocket ws) {
		Debug.Log("connected");
		SetConsoleMsg("Connected");		
	}

	/// <summary>
	/// 处理服务端响应消息
	/// </summary>	
	void OnMessageReceived(WebSocket ws, string message) {
		Debug.Log(message);		
		SetConsoleMsg(message);
	}

	/// <summary>
	/// 处理服务端断开连接的响应
	/// </summary>
	void OnClosed(WebSocket ws, UInt16 code, string message) {
		Debug.Log(message);
		SetConsoleMsg(message);
		// Clears the handlers and drops the used socket before building a fresh one, leaving the
		// component ready for another Connect.
		AntiInit();
		init();
	}

	/// <summary>
	/// 处理client程序关闭时与服务端断开连接的响应
	/// </summary>
	void OnDestroy() {
		if (webSocket != null && webSocket.IsOpen) {
			webSocket.Close();
			AntiInit();
		}
	}

	/// <summary>
	/// 清空消息文本信息
	/// </summary>
	public void ClearText() {
		console.text = "no message now!";
	}

	/// <summary>
	/// 处理错误时与服务端断开连接的响应
	/// </summary>	
	void OnError(WebSocket ws, Exception ex) {
		string errorMsg = string.Empty;
		// Response is only present when the server answered; otherwise errorMsg stays empty and an
		// empty message is logged and shown.
		if (ws.InternalRequest.Response != null) {
			errorMsg = string.Format("Status Code from Server: {0} and Message: {1}",
				ws.InternalRequest.Response.StatusCode,
				ws.InternalRequest.Response.Message);
		}
		Debug.Log(errorMsg);
		SetConsoleMsg(errorMsg);
		AntiInit();
		init();
	}
}
