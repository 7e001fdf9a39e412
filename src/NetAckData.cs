using SimpleJSON;

/// <summary>
/// One parsed server reply, built by WebScoketControl.UnPack from the msgid, cseq, sseq, code and
/// data fields.
/// </summary>
public class NetAckData
{
	public string			msgId;		// 请求的消息ID
	/// <summary>
	/// Echo of the client sequence; NetManager matches replies to pending requests by this value.
	/// </summary>
	public int				cseq;		// 请求的消息序列
	public int				sseq;		// 请求服务器的消息序列
	public ServerRetCode	code;		// 服务器反馈码
	public JSONClass		msgData;	// 消息内容
}
