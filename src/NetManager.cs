/*
 * Client side of a request and reply protocol over one WebSocket. Send methods build a JSON body
 * through BusinessDataParser, stamp it with a fresh sequence number, record a NetSeqData in the
 * pending list and hand it to WebScoketControl. Replies come back through RecvMsgWs, are matched
 * by cseq and dispatched to the caller's callback. A repeating timer resends or times out pending
 * entries. Purchase transactions are also stored in TransactionManager so they can be resent until
 * the server confirms them. LoadLocalData and Init must both run before any send, since they
 * create the pending list and the socket wrapper.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

using DG.Tweening;

public class NetManager : MonoBehaviour {

	private static NetManager	instance	= null;

	// 网络通信相关数据
	public	int		netMsgSeq			= -1;

	/// <summary>
	/// Kept as 0 or 1 and mirrored in PlayerPrefs under the same key; IsCreateAccount compares it
	/// with 1.
	/// </summary>
	private	int			isCreateAccout;			// 是否创建过账户
	public	bool		isWaitingServer;		// 是否在等待服务器反应

	/// <summary>
	/// Set by NetEnable, cleared by NetDisable and by a socket error; CanPlayOnline requires it to
	/// be true.
	/// </summary>
	public	bool		isNetReady;				// 可用

	private float		netTimeOut = 30.0f;	

	WebScoketControl	wsControl;

	// 交易操作
	TransactionManager	transControl;

	// 消息控制
	List<NetSeqData>	netSeqs;

	// 用户账户
	public	string		userAccount = string.Empty;

	// 连接属性
	public	int		connetCount			= 0;
	/// <summary>
	/// Set by both reload paths before switching to the Loading scene; nothing in this class clears
	/// it.
	/// </summary>
	public	bool	isReconnecting 		= false;
	public	long	connectTime 		= 0;	// 连接服务器时间

	/// <summary>
	/// When false, several send methods return without sending and CanPlayOnline reports false;
	/// Init and ResetNet set it back to true.
	/// </summary>
	public	bool	isSelectOnline		= true;	// 是否选择一开始就联网

	/// <summary>
	/// Stored by UseNetFailEventCB and DefaultNetFailEventCB.
	/// </summary>
	Action	reconnCB;
	Action	offlineCB;

	/// <summary>
	/// h获取实例
	/// </summary>
	/// <returns></returns>
	public static NetManager GetInstance()
	{
		// Unity's bool conversion makes a destroyed component count as missing, so it is recreated
		// here.
		if( !instance )
		{
			GameObject obj = new GameObject("NetController");
			instance = obj.AddComponent<NetManager> ();
			// Keeps the manager alive across scene loads, including the switch to the Loading
			// scene on reconnect.
			DontDestroyOnLoad (obj);
		}
		return instance;
	}

	public void LoadLocalData()
	{
		// The pending list starts empty on each load; only the sequence counter, account flag and
		// account name come back from PlayerPrefs.
		netSeqs			= new List<NetSeqData>();
		// Resuming from the stored counter keeps new cseq values from repeating the last session's
		// values until the counter wraps.
		netMsgSeq 		= PlayerPrefs.GetInt("NetMsgSeq", 0);
		isCreateAccout	= PlayerPrefs.GetInt("isCreateAccout", 0);
		userAccount		= PlayerPrefs.GetString("userAccount", string.Empty);
	}

	// 创建账户
	public void CreateAccout()
	{
		isCreateAccout = 1;
		PlayerPrefs.SetInt("isCreateAccout", isCreateAccout);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Sets the account.
	/// </summary>
	/// <param name="account">Account.</param>
	public void SetAccount( string account )
	{
		userAccount = account;
		PlayerPrefs.SetString("userAccount", userAccount);
		PlayerPrefs.Save ();
	}
	/// <summary>
	/// 是否新账户
	/// </summary>
	/// <returns><c>true</c>, if create account was ised, <c>false</c> otherwise.</returns>
	public bool IsCreateAccount()
	{
		return isCreateAccout == 1;
	}

	// 初始化
	public void Init()
	{
		isWaitingServer		= false;
		isSelectOnline		= true;

		wsControl			= gameObject.AddComponent<WebScoketControl>();

		// Picks serverId before Init, which uses it as a 1-based index into the server list.
		wsControl.SelectServer ();
		// Registers the reply and error handlers; no close handler is passed.
		wsControl.Init(RecvMsgWs, OnWsErrCB, null);

		transControl		= gameObject.AddComponent<TransactionManager>();
		transControl.Init();
	}

	public void ResetNet()
	{
		isWaitingServer		= false;
		isSelectOnline		= true;

		if (wsControl == null) {
			wsControl			= gameObject.AddComponent<WebScoketControl>();
		}

		// Reuses existing components, whereas Init adds new ones on every call, and skips
		// SelectServer, so the previously chosen server is kept.
		wsControl.Init(RecvMsgWs, OnWsErrCB, null);

		if(transControl == null){
			transControl		= gameObject.AddComponent<TransactionManager>();
		}

		transControl.Init();
	}

	// 尝试连接ws服务器
	public void ConnectWsServer(Action<bool> action)
	{
		wsControl.Connect (action);
	}

	/// <summary>
	/// Same call as ConnectWsServer; which host is used depends on how wsControl was last
	/// initialised.
	/// </summary>
	public void ConnectWsServerWithDNS(Action<bool> action)
	{
		wsControl.Connect (action);
	}

	public	void	CloseWsSock()
	{
		wsControl.CloseSocket ();
	}

	public bool IsWsConnected()
	{
		return wsControl.IsConnected();
	}

	/// <summary>
	/// Returns true when the game is configured offline, so nothing is sent, or when the message
	/// was queued and sent. Returns false when the socket is closed or offline play was chosen, so
	/// the caller can fall back.
	/// </summary>
	public bool SendOfflineDataToWs(string msgId, Action<NetAckData> ackCallback, Action toCallback, float expire = 30f, int repeat = 0)
	{
		if(GameConfig.isOnline ==false){
			return true;
		}

		if(wsControl.IsConnected() && isSelectOnline){
			SendMsgToWs(msgId, ackCallback, toCallback, expire, repeat);
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// On a closed socket the callback is answered at once with netError and this msgId, so the
	/// caller is not left waiting on a request that was never sent.
	/// </summary>
	bool CheckCanSend( Action<NetAckData> ackCallback, string msgId)
	{
		if( !wsControl.IsConnected() ) 
		{
			Debug.LogError ("not connect ws server!");
			if(ackCallback != null)
			{
				NetAckData errAckData = new NetAckData ();
				errAckData.code = ServerRetCode.netError;
				errAckData.msgId = msgId;
				ackCallback (errAckData);
			}
			return false;
		}
		return true;
	}

	// request to ws server
	public void SendMsgToWs(string msgId, Action<NetAckData> ackCallback, Action toCallback, float expire = 30f, int repeat = 0)
	{
		if(GameConfig.isOnline ==false){
			return;
		}
		if (!isSelectOnline) {
			return;
		}

		if (!CheckCanSend (ackCallback, msgId)) {
			return;
		}

		if( !wsControl.IsConnected() ) 
		{
			Debug.LogError ("not connect ws server!");
			if(ackCallback != null)
			{
				NetAckData errAckData = new NetAckData ();
				errAckData.code = ServerRetCode.netError;
				ackCallback (errAckData);
			}
			return;
		}

		// -1 is passed as the item argument when the caller has none; ReapetMsgToWs rebuilds
		// bodies the same way.
		JSONClass msgData = BusinessDataParser.GetInstance().ConstructData(msgId, -1);

		// The counter is advanced first, so the entry and the packet both carry the new value.
		GeneralMsgSeq();

		NetSeqData netSeqData	= new NetSeqData();
		netSeqData.msgId 		= msgId;
		netSeqData.netSeq 		= netMsgSeq;
		netSeqData.msgData      = msgData;
		netSeqData.repeatTotal	= repeat;
		netSeqData.repeat		= 0;
		netSeqData.startTime 	= TimeManager.GetInstance().Now();
		netSeqData.expire 		= expire;

		netSeqData.SetAckCallBack(ackCallback, toCallback);

		// The entry must be in netSeqs for RecvMsgWs and CheckNetSeqExpire to find it.
		netSeqs.Add(netSeqData);

		wsControl.SendMsg (netSeqData);
	}

	/// <summary>
	/// Sends the net message to ws.
	/// </summary>
	/// <param name="msgId">Message identifier.</param>
	/// <param name="transData">Trans data.</param> 请求数据的参数
	public void SendMsgToWs(string msgId, TransactonData transData, Action<NetAckData> ackCallback, Action toCallback, float expire = 30f, int repeat = 0)
	{
		if(GameConfig.isOnline ==false){
			return;
		}

		// This overload does not check isSelectOnline.
		if (!CheckCanSend (ackCallback, msgId)) {
			return;
		}

		JSONClass msgData = BusinessDataParser.GetInstance().ConstructData(msgId, transData);

		GeneralMsgSeq();

		NetSeqData netSeqData	= new NetSeqData();
		netSeqData.msgId 		= msgId;
		netSeqData.netSeq 		= netMsgSeq;
		netSeqData.msgData      = msgData;
		netSeqData.repeatTotal	= repeat;
		netSeqData.repeat		= 0;
		netSeqData.startTime 	= TimeManager.GetInstance().Now();
		netSeqData.expire 		= expire;
		netSeqData.SetAckCallBack(ackCallback, toCallback);

		netSeqs.Add(netSeqData);

		wsControl.SendMsg (netSeqData);
	}

	/// <summary>
	/// Sends the net message to ws.
	/// </summary>
	/// <param name="msgId">Message identifier.</param>
	/// <param name="item">Item.</param> 请求数据的参数
	public void SendMsgToWs(string msgId, int item, Action<NetAckData> ackCallback, Action toCallback, float expire = 30f, int repeat = 0)
	{
		if(GameConfig.isOnline ==false){
			return;
		}
		if (!isSelectOnline) {
			return;
		}

		if (!CheckCanSend (ackCallback, msgId)) {
			return;
		}

		JSONClass msgData = BusinessDataParser.GetInstance().ConstructData(msgId, item);

		GeneralMsgSeq();

		NetSeqData netSeqData	= new NetSeqData();
		netSeqData.msgId 		= msgId;
		netSeqData.netSeq 		= netMsgSeq;
		netSeqData.msgData      = msgData;
		netSeqData.repeatTotal	= repeat;
		netSeqData.repeat		= 0;
		netSeqData.startTime 	= TimeManager.GetInstance().Now();
		netSeqData.expire 		= expire;
		netSeqData.SetAckCallBack(ackCallback, toCallback);

		netSeqs.Add(netSeqData);

		wsControl.SendMsg (netSeqData);
	}

	// 重发消息
	public void ReapetMsgToWs(NetSeqData netSeq)
	{
		// The body is rebuilt from msgId with item -1, so data from the transData or item
		// overloads is not carried over. netSeq keeps its number, so the server's reply still
		// matches.
		JSONClass msgData 		= BusinessDataParser.GetInstance().ConstructData(netSeq.msgId, -1);
		netSeq.msgData = msgData;
		// Counted against repeatTotal by DealNormalMsg and CheckNetSeqExpire; resetting startTime
		// restarts the expiry clock.
		netSeq.repeat++;

		netSeq.startTime 	= TimeManager.GetInstance().Now();
		wsControl.SendMsg (netSeq);
	}

	/// <summary>
	/// Sends the net message to ws.
	/// </summary>
	/// <param name="msgId">Message identifier.</param>
	public void SendMsgToWs(string msgId)
	{
		// No online checks and no netSeqs entry, so any reply is logged as unmatched in RecvMsgWs
		// and dropped.
		JSONClass msgData = BusinessDataParser.GetInstance().ConstructData(msgId, -1);

		GeneralMsgSeq();

		NetSeqData netSeqData	= new NetSeqData();
		netSeqData.msgId 		= msgId;
		netSeqData.netSeq 		= netMsgSeq;
		netSeqData.msgData      = msgData;
				
		wsControl.SendMsg (netSeqData);
	}	

	// 交易消息到服务端
	public void SendTransToWs(string msgId, TransactonData transData, Action<NetAckData> ackCallback, Action toCallback, float expire = 30f, bool isLost = false)
	{
		if(GameConfig.isOnline ==false){
			return;
		}
		if (!isSelectOnline) {
			return;
		}

		if (!CheckCanSend (ackCallback, msgId)) {
			return;
		}

		JSONClass msgData = BusinessDataParser.GetInstance().ConstructData(msgId, transData);

		GeneralMsgSeq();

		NetSeqData netSeqData	= new NetSeqData();
		netSeqData.msgId 		= msgId;
		netSeqData.netSeq 		= netMsgSeq;
		netSeqData.msgData      = msgData;
		// Routes the reply to DealTransMsg, which always ends the entry and leaves resending to
		// CheckTransFinish. repeatTotal 0 means an expiry fires the timeout callback without a
		// resend.
		netSeqData.isTransaction= true;
		netSeqData.isLost		= isLost;
		netSeqData.repeatTotal	= 0;
		netSeqData.repeat		=0;
		netSeqData.startTime 	= TimeManager.GetInstance().Now();
		netSeqData.expire 		= expire;
		netSeqData.SetAckCallBack(ackCallback, toCallback);

		netSeqs.Add(netSeqData);

		TransSeqData transSeq	= new TransSeqData();
		transSeq.msgId 			= msgId;
		transSeq.cseq 			= netMsgSeq;
		transSeq.iId 			= transData.iId;
		// Stored as a DateTime string; CheckTransFinish parses it back with Convert.ToDateTime,
		// and both conversions use the current culture.
		transSeq.start 			= netSeqData.startTime.ToString();
		transSeq.data 			= msgData;
		if(transData.chest != null && transData.chest.Count > 0){
			transSeq.chest 		= BusinessDataParser.GetInstance().CustructChestData(transData.chest);
		}

		// Recorded before the connection check, so the transaction stays in TransactionManager
		// even when the packet is not sent.
		transControl.AddTransation (transSeq);

		if( !wsControl.IsConnected() ) 
		{
			Debug.LogError ("not connect ws server!");
			return;
		}

		wsControl.SendMsg (netSeqData);
	}

	// 尝试补交易
	// 统一客服务端时间和无网络时间
	public void ReapetTransToWs(TransSeqData transSeq, Action<NetAckData> ackCallback, Action toCallback, float expire = 30f)
	{
		if(GameConfig.isOnline ==false){
			return;
		}

		NetSeqData netSeqData	= new NetSeqData();
		netSeqData.msgId 		= transSeq.msgId;
		// Reuses the stored cseq and body, so the server sees the same transaction again; isLost
		// marks the entry as a resend.
		netSeqData.netSeq 		= transSeq.cseq;
		netSeqData.msgData      = transSeq.data;
		netSeqData.isTransaction= true;
		netSeqData.isLost		= true;
		netSeqData.repeatTotal	= 0;
		netSeqData.repeat		=0;
		netSeqData.startTime 	= TimeManager.GetInstance().Now();
		netSeqData.expire 		= expire;
		netSeqData.SetAckCallBack(ackCallback, toCallback);

		netSeqs.Add(netSeqData);

		// Refreshing start restarts the gap of 60 that CheckTransFinish waits for before the next
		// resend.
		transSeq.start 			= netSeqData.startTime.ToString();

		transControl.UpdateTransation (transSeq);

		if( !wsControl.IsConnected() ) 
		{
			Debug.LogError ("not connect ws server!");
			return;
		}

		wsControl.SendMsg (netSeqData);
	}

	// 消息池, 产生唯一消息序列号
	public void GeneralMsgSeq()
	{
		// The range is 1 to 10000000. From -1 (never loaded) the next value is 1; 9999999 becomes
		// 10000000, and the call after that wraps to 1.
		if(netMsgSeq < 0 || netMsgSeq > 9999999)
		{
			netMsgSeq = 1;
		}else{
			netMsgSeq += 1;
		}

		// Only set here; it is written to disk when PlayerPrefs is next saved, for example in
		// CreateAccout or SetAccount.
		PlayerPrefs.SetInt("NetMsgSeq", netMsgSeq);
	}

	// 从ws收到消息后的应答逻辑
	void RecvMsgWs(NetAckData netAckData)
	{
		// Replies are matched by cseq only, and the first pending entry with that number is used.
		NetSeqData netSeq = FindNetSeq (netAckData.cseq);
		if( netSeq == null )
		{
			Debug.LogWarning("not found net req:[msgid:"+netAckData.msgId+"],[cseq:"+netAckData.cseq+"]");
			return;
		}

		if(netSeq.isTransaction){
			DealTransMsg (netSeq,netAckData);
		}else{
			DealNormalMsg (netSeq,netAckData);
		}
	}

	// 发送消息后就放弃
	public void CancelWsMsg(string msgId)
	{
		// Removes only the first pending entry with this msgId, and fires neither its reply
		// callback nor its timeout callback.
		NetSeqData netSeq = FindNetSeq (msgId);
		if( netSeq == null )
		{
			Debug.LogWarning("not found net req:[msgid:"+msgId);
			return;
		}

		netSeqs.Remove (netSeq);
	}

	void DealNormalMsg(NetSeqData netSeq, NetAckData netAckData)
	{
		bool isNetFinish = false;
		if (netAckData.code != ServerRetCode.success)
		{
			Debug.LogWarning("net req failed:[msgid:"+netAckData.msgId+"],[cseq:"+netAckData.cseq+"],[code:"+netAckData.code+"]");
			// Example: repeatTotal 2 allows two resends after failures, so there are three
			// attempts before the failure reply reaches the caller.
			if(netSeq.repeat >= netSeq.repeatTotal){
				isNetFinish = true;
			}else{
				isNetFinish = false;
				// The entry stays pending, and the caller hears nothing until a later reply or an
				// expiry ends it.
				ReapetMsgToWs (netSeq);
			}
		} else {
			// Called before the callback, with the request body passed next to the reply data.
			BusinessDataParser.GetInstance().DeconstructData(netAckData.msgId, netAckData.msgData, netSeq.msgData);
			isNetFinish = true;
		}

		if(isNetFinish == true){
			if(netSeq.ackAction != null){
				netSeq.DoAckCallback(netAckData);
			}
			netSeqs.Remove(netSeq);
		}
	}

	bool IsTransSuccess(NetAckData netAckData)
	{
		// Both success and transHasSuc count, so a transaction answered with transHasSuc is also
		// cleared from TransactionManager.
		return netAckData.code == ServerRetCode.success || netAckData.code == ServerRetCode.transHasSuc;
	}

	void DealTransMsg(NetSeqData netSeq, NetAckData netAckData)
	{
		if (IsTransSuccess(netAckData)==false)
		{
		  Debug.LogWarning("net req failed:[msgid:"+netAckData.msgId+"],[cseq:"+netAckData.cseq+"],[code:"+netAckData.code+"]");

		}else{
			BusinessDataParser.GetInstance().DeconstructData(netAckData.msgId, netAckData.msgData, netSeq.msgData);
		}

		// Unlike normal requests, a failed transaction is answered at once and is not resent here.
		if(netSeq.ackAction != null){
			netSeq.DoAckCallback(netAckData);
		}

		// Failed transactions stay in TransactionManager for CheckTransFinish to resend; the
		// netSeqs entry is removed in either case.
		if (IsTransSuccess(netAckData)) {
			transControl.RemoveTransData (netAckData.cseq, netAckData.msgId);
		}
		netSeqs.Remove (netSeq);
	}

	private NetSeqData FindNetSeq( int seq )
	{
		if( netSeqs.Count == 0 )
		{
			return null;
		}

		for (int i = 0; i < netSeqs.Count; i++)
		{
			if (netSeqs [i].netSeq == seq)
			{
				return netSeqs [i];
			}
		}

		return null;
	}

	private NetSeqData FindNetSeq( string msgId )
	{
		if( netSeqs.Count == 0 )
		{
			return null;
		}

		for (int i = 0; i < netSeqs.Count; i++)
		{
			if (netSeqs [i].msgId == msgId)
			{
				return netSeqs [i];
			}
		}

		return null;
	}

	void CheckNetSeqExpire()
	{
		// Runs every 0.2 s once StartNetseqExpireCheck starts it. Example with expire 30 and
		// repeatTotal 1: with no reply by 30 s the message is resent and the clock restarts, and
		// at 60 s the timeout callback fires and the entry is dropped.
		for (int i = 0; i < netSeqs.Count; i++) 
		{
			if (TimeManager.GetInstance().Now().Subtract(netSeqs[i].startTime).TotalSeconds >= netSeqs[i].expire) 
			{
				if(netSeqs[i].repeat >= netSeqs[i].repeatTotal){
					netSeqs[i].DoTimeoutCallback();
					netSeqs.RemoveAt(i);		
				} else {
					ReapetMsgToWs(netSeqs[i]);
				}	
			}
		}	
	}

	//收到错误反馈,需求处理队列中所有的交易请求
	void AckFaileWhenNetError()
	{
		// Every pending request gets a netError reply, then the queue is cleared.
		List<NetSeqData> pending = new List<NetSeqData>(netSeqs);
		// Clearing before the callbacks means a callback can send a new request into an empty list
		// without that request being failed too. Entries with no ackAction are dropped without
		// notice, and their timeout callbacks are not run.
		netSeqs.Clear ();

		for (int i = 0; i < pending.Count; i++)
		{	
			if(pending[i].ackAction == null){
				continue;
			}
			NetAckData ackItem = new NetAckData ();
			ackItem.code = ServerRetCode.netError;
			ackItem.msgId = pending [i].msgId;
			pending[i].DoAckCallback (ackItem);			
		}
	}

	/// <summary>
	/// Checks the invalid trans.检测补单
	/// 如果订单没有开始时间, 立即补发;
	/// 如果订单开始时间已超过1分钟, 重新发起请求
	/// </summary>
	public void CheckTransFinish()
	{
		if (transControl.GetTransDataCount () == 0) {
			return;
		}

		// Only the oldest record, index 0, is handled per tick; the others wait until it is
		// removed.
		TransSeqData transSeq = transControl.GetTransData (0);
		if (transSeq.start == null || transSeq.start == string.Empty) {
			// A record with no start time is resent at once, with no callbacks.
			ReapetTransToWs (transControl.GetTransData (0), null, null, 30f);
			return;
		}

		long now = TimeManager.GetInstance().NowStamp();
		long before = TimeManager.ConvertDateTimeToLong (Convert.ToDateTime(transSeq.start));
		long subSec = now  - before;//现在时间减去订单数据的开始时间
		// Once the stamp gap reaches 60, the record is resent and the reply goes to the IAP
		// handler's lost-transaction callback. A smaller gap waits for a later tick, and each
		// resend refreshes start.
		if(subSec >= 60){
			ReapetTransToWs (transSeq, GameSDKManager.GetInstance().GetIapIns().LostTransSucCallback, null, 30);
		}
	}

	// 在网络成功后执行逻辑
	public void CheckAfterInit()
	{
		// Schedules only when already connected. There is no IsInvoking guard here, unlike
		// StartNetseqExpireCheck, so each call made while connected adds another 5 s schedule.
		if (IsWsConnected()) {
			//间隔时间5秒
			InvokeRepeating ("CheckTransFinish", 1f, 5f);
		}
	}

	// 开始检测消息队列超时
	public void StartNetseqExpireCheck()
	{
		// The guard keeps repeated calls from stacking extra expiry timers.
		if (!IsInvoking ("CheckNetSeqExpire")) {
			InvokeRepeating ("CheckNetSeqExpire", 1f, 0.2f); 
		} else {
		}
	}

	public TransSeqData GetTransSeqData(int cseq, string msgId)
	{
		return transControl.GetTransData (cseq, msgId);
	}

	// 检测外网连接
	public bool IsInternetReachable()
	{
		// Reflects only the device's network state, not whether the server is reachable.
		if (Application.internetReachability == NetworkReachability.NotReachable) 
		{
			return	false;
		}

		return true;
	}	

	public bool IsOnlineReady()
	{
		return isNetReady;
	}

	public void NetEnable()
	{
		isNetReady     = true;
	}

	public void NetDisable()
	{
		isNetReady     = false;
	}

	public void SetNetErrEvent()
	{
	}

	// 收到错误反馈,需求处理队列中所有的交易请求
	void OnWsErrCB()
	{
		// WebScoketControl.OnError calls this only when no connect callback is pending.
		isNetReady = false;

		AckFaileWhenNetError ();

		// Before the game is initialised, only the pending requests are failed; after that, the
		// Loading scene is also reloaded.
		if (GameDataManager.isGameInit) {

			ReLoadOnlineGame ();
		}
	}

	/// <summary>
	/// Changes the account and reconnect.修改账户重新联网
	/// </summary>
	/// <param name="newAccount">New account.</param>
	public void ChangeAccountAndReconnect(string newAccount)
	{
		GetInstance ().SetAccount (newAccount);

		GameDataManager.ResetDataVersion ();

		isReconnecting = true;
		// Blocks the guarded send methods and makes CanPlayOnline report false until ResetNet or
		// Init sets the flag back.
		GetInstance ().isSelectOnline = false;

		UIBaseManager.ClearUi ();
		SceneOperator.GotoScene ("Loading");

	}

	// 网络断线, 重新连接网络
	public void ReLoadOnlineGame()
	{
		isReconnecting = true;
		UIBaseManager.ClearUi ();
		SceneOperator.GotoScene ("Loading");
	}

	public bool CouldPlayOrReconnect()
	{
		if (CanPlayOnline ()) {
			return true;
		}

		// A false result also starts the reconnect through the Loading scene.
		ReLoadOnlineGame ();
		return false;
	}

	void ReloadOfflineGame()
	{
		GoLoadingWhenNetErr();
	}
		
	private void GoLoadingWhenNetErr()
	{
		UIBaseManager.ClearUi();
		SceneOperator.GotoScene("Loading");
	}

	public void UseNetFailEventCB(Action reconnect, Action offline)
	{
		reconnCB = reconnect;
		offlineCB = offline;
	}

	public void DefaultNetFailEventCB()
	{
		reconnCB = ReLoadOnlineGame;
		offlineCB = ReloadOfflineGame;
	}

	// 根据网络是否可用逻辑
	public bool CanPlayOnline()
	{
		// Checks run in this order: a configured offline game is always playable, then come the
		// player's offline choice, device reachability and finally the server-ready flag.
		if (!GameConfig.isOnline) { // 是否配置了离线
			return true;
		}

		// 如果选择的是离线，后面维持离线
		if (!isSelectOnline) { // 是否选着了离线
			return false;
		}

		if (!IsInternetReachable()) { // 网络测试
			return false;
		}

		if (!isNetReady) { // 网络是服务器不可以
			return false;
		}

		return true;
	}

	public int GetWsServerId()
	{
		return wsControl.GetServerId ();
	}
}
