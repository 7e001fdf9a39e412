/*
 * Pending-request record kept by NetManager: the cseq used to match replies, expiry timing, resend
 * counters, the request body and the callbacks fired when the request ends.
 */
using System;
using SimpleJSON;

public class NetSeqData
{
	public int 					netSeq;			//消息顺序
	public string 				msgId;			//消息ID
	public DateTime 			startTime;		//超时开始时间
	public float 				expire;			//超时时间长度
	public bool 				isTransaction;	//是否交易请求
	public bool					isLost;			//是否补单

	public int					repeatTotal;	//重发次数
	/// <summary>
	/// Starts at 0 and grows by one per resend; the request ends once it reaches repeatTotal.
	/// </summary>
	public int					repeat;			//已经发起请求的次数
						   
	public JSONClass			msgData;		//消息内容


	public Action<NetAckData>	ackAction;		//请求成功的应答委托，客户端通过委托处理应答信息。
	public Action				timeOutAction;	//请求超时的应答委托。

	public void SetAckCallBack(Action<NetAckData> action, Action toAction)
	{
		ackAction = action;
		timeOutAction = toAction;
	}

	// 应答收到返回信息
	public void DoAckCallback(NetAckData ackData)
	{
		if( ackAction != null )
		{
			ackAction (ackData);
		}
	}

	public void DoTimeoutCallback()
	{
		if( timeOutAction != null )
		{
			timeOutAction ();
		}
	}
}
