/*
 * Drives the loading screen: it picks which startup or reconnect routine to run from global flags,
 * starts the next scene loading early, and holds that scene's activation until the game data is
 * marked prepared and any native ad has been hidden. StartProc chooses one coroutine; the full
 * init reads configuration, loads local data, initialises the managers and, when online, runs
 * ConnectServer. ConnectServer repeatedly builds a NetProcFlow of connect, version, login and
 * account steps, and each step reports back through SetStepStatus. The shared netLoadingStatus
 * field links the retry loops, the step callbacks and the network-failure border's Reconnect and
 * PlayOfflineGame choices. LoadingUpdate, driven per frame, animates the spinner and shows a
 * progress percentage that cannot pass 80% until loading has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;
/// <summary>
/// Loading-screen component; the startup, reconnect and server-handshake logic all run as
/// coroutines on this MonoBehaviour.
/// </summary>
public class LoadingManager : MonoBehaviour
{
	public GameObject txtLoding;
	public GameObject imgLoding2;
	public GameObject imgLoding3;
	public GameObject imgLoding4;
	/// <summary>
	/// Step runner for the server handshake; LoadServerData and LoadServerWithOutData register
	/// their steps here, and every step or callback reports its outcome through SetStepStatus.
	/// </summary>
	public NetProcFlow loadingNetProcs;
	public GameObject tips;
	public Canvas baseCvs;
	/// <summary>
	/// Seconds over which the displayed progress climbs to 80%; LoadingUpdate divides elapsed time
	/// by this value.
	/// </summary>
	public float loadingTime = 3f;
	/// <summary>
	/// Overall handshake state: idle makes the ConnectServer loops start an attempt, success ends
	/// them, and any other value makes them wait a frame at a time.
	/// </summary>
	public netProcStatus netLoadingStatus;
	public netProcStatus netStepStatus;
	/// <summary>
	/// Filled from the login reply and read by CheckFirstLogin to choose its branch.
	/// </summary>
	private bool isNewUser = false;
	/// <summary>
	/// Timeout value passed to every SendMsgToWs call in this class.
	/// </summary>
	private const float  timeout = 30;
	/// <summary>
	/// Together with connectFinishTime, brackets one websocket connect so its duration can be
	/// stored in NetManager.connectTime.
	/// </summary>
	private long connectStartTime;
	private long connectFinishTime;

	/// <summary>
	/// Scene-load operation created by GoToSenceSync; its activation is held back until loading is
	/// ready.
	/// </summary>
	AsyncOperation async = null; // 异步对象
	/// <summary>
	/// Time.time when StartProc ran; LoadingUpdate measures progress from it.
	/// </summary>
	private float startTime;

	/// <summary>
	/// While false, GoToSenceSync will not activate the next scene; LoadingUpdate sets it back to
	/// true once the native ad has been hidden.
	/// </summary>
	protected bool isShowNativeOver = true; //是否展示原生广告
	/// <summary>
	/// Clears isShowNativeOver before showing the native ad, so scene activation stays blocked
	/// until LoadingUpdate hides the ad again. Returns true in every case.
	/// </summary>
	protected bool CheckNeedShowNative() {
		isShowNativeOver = false;
		ShowNativeAdv ();
		return true;
	}

	/// <summary>
	/// Expects a sibling object named palNative holding an Image and a Canvas on the parent; both
	/// are passed to UIBaseManager to position the ad.
	/// </summary>
	public void ShowNativeAdv()
	{

		Image image = this.transform.parent.Find ("palNative").GetComponent<Image> ();
		Canvas canvas = this.transform.parent.GetComponent<Canvas> ();
		UIBaseManager.ShowNativeAdv (image, canvas);
	}

	/// <summary>
	/// Logs the palNative image's anchored and world position, the canvas reference resolution and
	/// the screen size, for checking where the native ad lands.
	/// </summary>
	private void TestNativePosition()
	{
		Image image = this.transform.parent.Find ("palNative").GetComponent<Image> ();
		Vector3 v1 = image.rectTransform.anchoredPosition ;
		Debug.LogWarning("anchoredPosition.x="+v1.x+",anchoredPosition.y="+v1.y+",anchoredPosition.z="+v1.z);

		Vector3 v4 = image.transform.position;
		Debug.LogWarning("position.x="+v4.x+",position.y="+v4.y+",position.z="+v4.z);


		Canvas canvas = this.transform.parent.GetComponent<Canvas> ();
		Debug.LogWarning("referenceResolution.x="+canvas.GetComponent<CanvasScaler>().referenceResolution.x+",referenceResolution.y="+canvas.GetComponent<CanvasScaler>().referenceResolution.y);
		Debug.LogWarning("Screen.width="+Screen.width+",Screen.height="+Screen.height);

	}

	/// <summary>
	/// Chooses one loading routine, in priority order: first-time init, then language change, then
	/// data reset, then reconnect (network only when the player had chosen online, otherwise
	/// network plus data), and otherwise a plain load into the game scene. Resets startTime and the
	/// network state first, so progress display and retry loops start fresh.
	/// </summary>
	protected void StartProc()
	{
		startTime = Time.time;
		netLoadingStatus = netProcStatus.idle;
		if(GameDataManager.isGameInit==false)
		{
			Debug.LogWarning("loading for init!");
			StartCoroutine(LoadingForGameInit());
		}
		else if(GameDataManager.isSettingLang ==true)
		{
			Debug.LogWarning("loading for reset lang!");
			StartCoroutine(ReloadingLang());
		}
		else if(GameDataManager.isReloadOver==false)
		{
			Debug.LogWarning("loading for reset reload!");
			StartCoroutine(GameDataReset());
		}
		else if(NetManager.GetInstance().isReconnecting==true)
		{
			if(NetManager.GetInstance().isSelectOnline==true)
			{
				Debug.LogWarning("loading for reconnect when err!");
				StartCoroutine(ReconnectOnlyNet());
			}
			else
			{
				Debug.LogWarning("loading for reconnect from offline!");
				StartCoroutine(ReconnectNetAndData());
			}
		}
		else
		{
			Debug.LogWarning("loading for game!");
			LoadingToGameScene();
		}

	}

	/// <summary>
	/// Players who have not passed the course (isPassCourse == 0) go straight into the game scene
	/// in course mode; everyone else goes to the main menu canvas, which is loaded as a UI scene.
	/// </summary>
	private void LoadingToStartScene()
	{
		string nextScene =string.Empty;
		bool isUi = false;
		if(GameDataManager.isPassCourse == 0)
		{
			GameDataManager.gameMode = GameMode.course;
			nextScene = SceneOperator.GetGameSceneName();
		}
		else
		{
			nextScene ="cvsMainMenu";
			isUi= true;
		}
		StartCoroutine(GoToSenceSync(nextScene,isUi));
	}

	private void LoadingToRestGame()
	{
		string nextScene =string.Empty;
		bool isUi = false;
		if(GameDataManager.isPassCourse == 0)
		{
			GameDataManager.gameMode = GameMode.course;
			nextScene = SceneOperator.GetGameSceneName();
		}
		else
		{
			nextScene ="cvsMainMenu";
			isUi= true;
		}
		StartCoroutine(GoToSenceSync(nextScene,isUi));
	}

	private void LoadingForChangeLang()
	{
		string nextScene ="cvsMainMenu";
		StartCoroutine(GoToSenceSync(nextScene,true));
	}

	/// <summary>
	/// Marks data as prepared right away, because nothing has to be loaded first, and shows the
	/// native ad. Scene activation therefore waits only for the ad to be hidden after loadingTime.
	/// </summary>
	private void LoadingToGameScene()
	{
		string nextScene =string.Empty;
		bool isUi = false;
		GameDataManager.isGameDataPrepare= true;
		nextScene = SceneOperator.GetGameSceneName();
		CheckNeedShowNative ();
		StartCoroutine(GoToSenceSync(nextScene,isUi));
	}

	/// <summary>
	/// Clears the reconnecting flag before going to the main menu, so StartProc will not pick a
	/// reconnect branch again.
	/// </summary>
	private void LoadingToReconnectNet()
	{
		string nextScene ="cvsMainMenu";
		bool isUi = true;
		NetManager.GetInstance().isReconnecting = false;
		StartCoroutine(GoToSenceSync(nextScene,isUi));
	}

	/// <summary>
	/// Shows one randomly chosen child of tips. Random.Range with ints excludes the upper bound, so
	/// the index lies in 0..childCount-1; tips needs at least one child.
	/// </summary>
	private void ShowTips()
	{
		if(true==GameDataManager.isGameInit)
		{
			int randomRange = UnityEngine.Random.Range(0,tips.transform.childCount);
			tips.transform.GetChild(randomRange).gameObject.SetActive(true);
		}
	}

	/*加载预载入资源*/
	protected virtual void PreLoadLodingRes()
	{
	}

	/// <summary>
	/// Waits a random 2 to 5 seconds.
	/// </summary>
	private IEnumerator WaitSdkReady()
	{
		float nagle = UnityEngine.Random.Range(2.0f,5.0f);
		yield return new WaitForSeconds(nagle);
	}

	/// <summary>
	/// Back-off before each connection attempt, 3 seconds per earlier attempt: connetCount 1 waits
	/// 0 s, 2 waits 3 s, 3 waits 6 s.
	/// </summary>
	private IEnumerator DelayConnectServer()
	{
		float addFactor = 3f;
		float nagle = addFactor * (NetManager.GetInstance().connetCount-1);
		yield return new WaitForSeconds(nagle);
	}

	#region LoadGame
	/// <summary>
	/// Full first-launch sequence, yielding a frame between stages. Configuration is read before
	/// local data and managers are initialised. The target scene starts loading before the network
	/// connects, but GoToSenceSync holds its activation until isGameDataPrepare is set at the very
	/// end. While ConnectServer runs, network-failure events are routed to Reconnect and
	/// PlayOfflineGame, and the default handlers are restored afterwards.
	/// </summary>
	private IEnumerator LoadingForGameInit() //初始化协程
	{

		// Seeds Unity's random generator from the current UTC time; the 64-bit ToBinary value is
		// cast down to int.
		UnityEngine.Random.InitState((int)(DateTime.Now.ToUniversalTime().ToBinary()));

		ReadConf();

		MusicManager.InitSoundInfo();
		InitRes();
		yield return null;

		InitSDK();
		LoadLocalData();
		yield return null;

		GameSDKManager.GetInstance().RequestIapList();
		yield return null;

		InitDataManager();
		yield return null;

		LoadingToStartScene();
		yield return null;
		NetManager.GetInstance ().Init();
		yield return null;

		if(GameConfig.isOnline)
		{
			NetManager.GetInstance().UseNetFailEventCB(this.Reconnect,this.PlayOfflineGame);
			yield return StartCoroutine(ConnectServer());
			NetManager.GetInstance().DefaultNetFailEventCB();
		}
		CheckAfterInit();
		yield return null;

		// Blocks completion until the IAP product list has stopped loading, so isGameInit is not
		// set while products are still loading.
		while(GameSDKManager.GetInstance().GetIapIns().loadPriductsStatus == LoadProductsStatus.loading)
		{
			yield return null;
		}
		GameSDKManager.s_instance.HideBanner ();
		GameDataManager.isGameInit = true;
		GameDataManager.isGameDataPrepare = true;
		Debug.Log("isGameInit end");
	}

	/// <summary>
	/// Reconnect after having played offline: resets the SDK and the network, then runs the full
	/// server handshake including data sync. The reconnecting flag is cleared only after the
	/// handshake and the IAP wait are done.
	/// </summary>
	private IEnumerator ReconnectNetAndData()
	{
		GameDataManager.isGameDataPrepare = false;
		RestSDK();
		yield return null;
		LoadingToStartScene();		
		yield return null;
		NetManager.GetInstance ().ResetNet ();
		yield return null;
		yield return null;
		if(GameConfig.isOnline)
		{
			NetManager.GetInstance().UseNetFailEventCB(this.Reconnect,this.PlayOfflineGame);
			yield return StartCoroutine(ConnectServer());
			NetManager.GetInstance().DefaultNetFailEventCB();
		}
		CheckAfterInit();
		yield return null;
		while(GameSDKManager.GetInstance().GetIapIns().loadPriductsStatus == LoadProductsStatus.loading)
		{
			yield return null;
		}
		GameSDKManager.s_instance.HideBanner ();
		NetManager.GetInstance().isReconnecting=false;
		GameDataManager.isGameInit = true;
		GameDataManager.isGameDataPrepare = true;
		Debug.Log("isGameInit end");
	}

	/// <summary>
	/// Reconnect after a network error while online: it logs in again through
	/// ReConnectServerNotLoadData without re-syncing account data, and it does not wait for IAP
	/// products.
	/// </summary>
	private IEnumerator ReconnectOnlyNet()
	{
		GameDataManager.isGameDataPrepare=false;
		LoadingToStartScene();
		yield return null;
		NetManager.GetInstance ().ResetNet ();
		yield return null;
		yield return null;
		if(GameConfig.isOnline)
		{
			NetManager.GetInstance().UseNetFailEventCB(this.Reconnect,this.PlayOfflineGame);
			yield return StartCoroutine(ReConnectServerNotLoadData());
			NetManager.GetInstance().DefaultNetFailEventCB();
		}
		CheckAfterInit();
		yield return null;
		GameSDKManager.s_instance.HideBanner ();
		NetManager.GetInstance().isReconnecting=false;
		GameDataManager.isGameInit = true;
		GameDataManager.isGameDataPrepare = true;
		Debug.Log("isGameInit end");
	}

	private bool CheckNetReachable()
	{
		if(NetManager.GetInstance ().IsInternetReachable()==false)
		{
			LoadServerDataFailed();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Retry loop that runs while the player stays in online mode. Idle with internet starts one
	/// handshake attempt, idle without internet sets failed and shows the failure border, success
	/// ends the loop, and any other state waits a frame. Reconnect returns the state to idle for
	/// another attempt, and PlayOfflineGame clears isSelectOnline, which ends the loop.
	/// </summary>
	private IEnumerator ConnectServer()
	{
		NetManager.GetInstance ().isSelectOnline = true;
		while(NetManager.GetInstance ().isSelectOnline)
		{
			if (netLoadingStatus == netProcStatus.idle) {
				if (NetManager.GetInstance().IsInternetReachable()) {
					NetManager.GetInstance().connetCount++;
					yield return StartCoroutine (LoadServerData ());
				} else {
					NetUnreachableProc();
				}

			} else if (netLoadingStatus == netProcStatus.success) {
				yield break;
			} else {
				yield return null;
			}
		}
	}


	/// <summary>
	/// Re-reads configuration for the new language, then returns to the main menu and clears the
	/// language-change flag.
	/// </summary>
	private IEnumerator ReloadingLang()
	{
		ReadConf();
		yield return null;

		LoadingForChangeLang();
		GameDataManager.isSettingLang = false;
		Debug.Log("reset language end");
	}

	private IEnumerator ReconnectNet()
	{
		LoadingToReconnectNet();
		yield return null;
		GameSDKManager.s_instance.HideBanner ();
		GameDataManager.isGameDataPrepare = true;
		Debug.Log("isGameInit end");
	}

	/// <summary>
	/// Resets the stored game data and then quits the application, a frame later.
	/// </summary>
	private IEnumerator GameDataReset()
	{
		GameDataManager.ResetGameData();
		yield return null;
		Application.Quit();
	}

	/// <summary>
	/// Reads static configuration for each data manager, including the IAP instance.
	/// </summary>
	private void ReadConf()
	{
		GameDataManager.ReadConf ();
		EquipDataManager.ReadConf();
		GameSDKManager.GetInstance().GetIapIns().ReadConf ();
		DailyDataManager.ReadConf ();
		AchievementDataManager.ReadConf ();
		SpecicalTargetsData.InitData ();
		ClassicDataManager.ReadConf ();
		RushDataManager.ReadConf ();
		RoundDataManager.ReadConf ();
		HeadManager.ReadConf ();
		LeagueLevDataManager.GetInstance().ReadConf ();
		GameChestDataManager.GetInstance ().ReadConf ();
		AdvGiftDataManager.GetInstance ().ReadConf ();
		GameCourseDataManager.ReadConf ();
		LucySpinDataManager.GetInstance ().ReadConf ();
	}

	/// <summary>
	/// Restores saved player state into each manager; it runs after ReadConf in the init sequence.
	/// </summary>
	private void LoadLocalData()
	{
		GameDataManager.LoadLocalData ();
		CountryManager.LoadLocalData ();
		GameDataManager.LoadTrainData ();
		ClassicDataManager.InitClassicData ();
		RushDataManager.LoadRushData ();
		RoundDataManager.InitRoundDatas ();
		GameDataManager.LoadMultiTrophy ();
		GameSDKManager.GetInstance().GetIapIns().InitLocalData();
		CountryManager.InitCountry ();
		RobotManager.Init ();
		AchievementDataManager.LoadLocalData ();
		HeadManager.ReadLocalData ();
		LeagueLevDataManager.GetInstance().InitData ();
		EquipDataManager.LoadLocalData ();
		GameChestDataManager.GetInstance ().LoadLocalData ();
		AdvGiftDataManager.GetInstance ().LoadLocalData ();
		GameCourseDataManager.InitGameCourseData ();
		PrizeDataManager.InitPrizeData ();
		MissionDataManager.InitMissionData ();
		LucySpinDataManager.GetInstance ().LoadLocalData ();
		SignInDataManager.LoadSignData ();
		SignInDataManager.CheckSignRefresh ();
		PopDataManager.GetInstance().LoadLocalData ();
		PopDataManager.GetInstance ().Init ();
		NetManager.GetInstance().LoadLocalData ();
		TimeManager.GetInstance ().Init ();
	}

	private void InitRes()
	{
		SpriteFrameManager.PreLoadSpriteFrames ();
	}

	/// <summary>
	/// Initialises the managers after their config and local data are in place.
	/// </summary>
	private void InitDataManager()
	{
		GameDataManager.Init ();
		RushDataManager.Init ();
		ClassicDataManager.Init ();
		RoundDataManager.Init ();
		HeadManager.Init ();
		EquipDataManager.Init();
		GameChestDataManager.GetInstance ().Init ();
		AdvGiftDataManager.GetInstance ().Init ();
		CDManager.InitCD ();
		DailyDataManager.Init ();
		AchievementDataManager.init ();
	}

	/// <summary>
	/// Runs after the network stage, whether or not it was used or succeeded, so each manager can
	/// reconcile the state it loaded.
	/// </summary>
	private void CheckAfterInit()
	{
		CDManager.CheckAfterInit ();
		GameChestDataManager.GetInstance().CheckAfterInit ();
		AdvGiftDataManager.GetInstance ().CheckAfterInit ();
		DailyDataManager.CheckAfterInit ();
		LeagueLevDataManager.GetInstance ().CheckAfterInit ();
		GameSDKManager.GetInstance ().GetIapIns ().CheckAfterInit ();
		PopDataManager.GetInstance ().CheckAfterInit ();
		NetManager.GetInstance().CheckAfterInit ();
	}

	private void InitSDK()
	{
		GameSDKManager.GetInstance().Init();
	}

	private void RestSDK()
	{
		GameSDKManager.GetInstance().ResetSDK();
	}

	//检查加载是否真正完成
	private bool CheckLoadFinish()
	{
		bool checkResult = false;
		bool ret = false;
		if(GameDataManager.isGameDataPrepare)
		{
			checkResult = true;
		}
		else{
			checkResult = false;
		}
		if(checkResult)
		{
			ret = true ;
		}
		return ret;
	}
	/// <summary>
	/// Updates the spinner and the percentage text. Progress is elapsed time over loadingTime, for
	/// example 1.5 s of 3 s shows 50%. Above 0.8 it is pinned to 80% until CheckLoadFinish passes
	/// and then jumps to 100%, so 2.7 s of 3 s shows 80% while data is still loading. It also hides
	/// the native ad once loadingTime has passed and data is prepared, which unblocks scene
	/// activation.
	/// </summary>
	protected void LoadingUpdate()
	{
		ShowLoading ();
		float passedTime = Time.time - startTime;

		float progress = passedTime / loadingTime;

		//需要这段代码支持，不然原生广告会消失
		if(!isShowNativeOver && passedTime >= loadingTime && GameDataManager.isGameDataPrepare)
		{
			GameSDKManager.s_instance.HideNativeAds ();
			isShowNativeOver =true;
		}


		if (progress > 0.8f) {
			if(CheckLoadFinish())
			{
				progress = 1f;
			}
			else{
				progress = 0.8f;
			}
		} 
		txtLoding.GetComponent<Text>().text =  (int)(progress * 100) + "%";
	}
	/// <summary>
	/// Spins the three loading images around this object's position at 360 degrees per second, with
	/// the second and fourth clockwise and the third counter-clockwise; the step is scaled by
	/// Time.deltaTime.
	/// </summary>
	protected virtual void ShowLoading()
	{
		imgLoding2.transform.RotateAround(this.transform.position, Vector3.forward * -1,360 * Time.deltaTime);
		imgLoding3.transform.RotateAround(this.transform.position, Vector3.forward ,360 * Time.deltaTime);
		imgLoding4.transform.RotateAround(this.transform.position, Vector3.forward * -1, 360 * Time.deltaTime);

	}

	/// <summary>
	/// Starts the load with activation disabled, then checks each frame. Activation is allowed only
	/// once isGameDataPrepare and isShowNativeOver are both true, and the operation is then yielded
	/// on. UI targets go through UIBaseManager, and all others through SceneManager.
	/// </summary>
	protected IEnumerator GoToSenceSync(string senceNmae,bool isUi = false) 
	{
		if (isUi) 
		{
			async = UIBaseManager.PushCvsAndLoadSenceAsync (senceNmae,false,false);
		} else 
		{
			async = SceneManager.LoadSceneAsync (senceNmae);
		}
		async.allowSceneActivation = false;
		while (true) {
			if (!async.isDone && GameDataManager.isGameDataPrepare && isShowNativeOver) 
			{
				async.allowSceneActivation = true;
				yield return async;
			} 
			else 
			{
				yield return null;
			}
		}
	}

	private void SetScreenResolution_old()
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			Screen.SetResolution (640, 1136, false);
		}else{
			Vector2 ratioScreenDev = new Vector2(Screen.width / GameConfig.designResolution.x, Screen.height / GameConfig.designResolution.y);
			if (ratioScreenDev.x > 1.0f || ratioScreenDev.y > 1.0f) {
				Screen.SetResolution (640, 1136, false);
			}
		}
	}

	protected void SetScreenResolution()
	{
	}

	/// <summary>
	/// On non-Android platforms it sets a fixed 640x1136 window. On Android it keeps the native
	/// size if either dimension is below the design size; otherwise it scales down to the design
	/// size along the tighter axis while keeping the aspect ratio. For example, 1080x1920 with a
	/// 640x1136 design gives 1.6875 against about 1.690, so the width becomes 640 and the height
	/// 640/0.5625 ≈ 1137.
	/// </summary>
	private void SetScreenResolution1()
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			Screen.SetResolution (640, 1136, false);
		}
		else{
			var w = (float) (Screen.currentResolution.width);
			var h = (float) (Screen.currentResolution.height);

			var dw = GameConfig.designResolution.x;
			var dh = GameConfig.designResolution.y;

			var  wDw = w / dw;
			var  hDh = h / dh;
			var  rate = w / h;

			var  wid = 0f;
			var  hei = 0f;

			if(w < dw||h <dh) {
				wid = w;
				hei = h;
			} else if(wDw < hDh) {
				wid = dw;
				hei = wid / rate;
			}
			else {
				hei = dh;
				wid = hei * rate;
			}

			Screen.SetResolution((int)wid, (int)hei, true);
		}
	}

	/// <summary>
	/// Fixes the width at 480 and derives the height from the current aspect ratio: 1080x1920 gives
	/// a ratio of 0.5625 and a height of 853.33, so 480x853 full screen.
	/// </summary>
	private void AdjustScreenResolution()
	{
		var target = 480;
		var w =  (float) (Screen.currentResolution.width);
		var h =  (float) (Screen.currentResolution.height);
		var  ratio = w / h;
		var height = target / ratio;
		Screen.SetResolution(target, (int)height, true);
	}

	/// <summary>
	/// First connect step; it records the start time so connectCallback can measure the connect
	/// duration.
	/// </summary>
	private void ConnetServer()
	{
		connectStartTime = TimeManager.GetInstance ().GetMilliTime ();
		NetManager.GetInstance().ConnectWsServer (connectCallback);
	}

	/// <summary>
	/// On success it stores the elapsed milliseconds, marks the step successful and starts the
	/// net-sequence expiry check. On failure it reports rightWay instead of failed, leaving the
	/// next move to the step flow, which registers ConnetServerDNS as the following step.
	/// </summary>
	private void connectCallback(bool reuslt)
	{
		if (reuslt) {
			connectFinishTime = TimeManager.GetInstance ().GetMilliTime ();
			NetManager.GetInstance ().connectTime = connectFinishTime - connectStartTime;
			Debug.Log ("connect to ws with ip successfull!use time:"+NetManager.GetInstance ().connectTime);
			loadingNetProcs.SetStepStatus(netProcStatus.success);
			NetManager.GetInstance ().StartNetseqExpireCheck ();
		} else {
			Debug.LogError ("connect to ws with ip failed!");
			loadingNetProcs.SetStepStatus(netProcStatus.rightWay);
		}
	}

	private void ConnetServerDNS()
	{
		connectStartTime = TimeManager.GetInstance ().GetMilliTime ();
		NetManager.GetInstance().ConnectWsServer (connectDNSCallback);
	}

	/// <summary>
	/// Same as connectCallback, except that a failure is reported as failed and immediately shows
	/// the network-failure border with the Reconnect and offline choices.
	/// </summary>
	private void connectDNSCallback(bool reuslt)
	{
		if (reuslt) {
			connectFinishTime = TimeManager.GetInstance ().GetMilliTime ();
			NetManager.GetInstance ().connectTime = connectFinishTime - connectStartTime;
			Debug.Log ("connect to ws with dns successfull!use time:"+NetManager.GetInstance ().connectTime);
			loadingNetProcs.SetStepStatus(netProcStatus.success);
			NetManager.GetInstance ().StartNetseqExpireCheck ();
		} else {
			Debug.LogError ("connect to ws with dns failed!");
			loadingNetProcs.SetStepStatus(netProcStatus.failed);
			UIBaseManager.PopNetFaileBorder (this.Reconnect, this.PlayOfflineGame, baseCvs.transform);
		}
	}

	private void LoadGameVersion()
	{
		NetManager.GetInstance ().SendMsgToWs ("cgv", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UserLoging()
	{
		NetManager.GetInstance ().SendMsgToWs ("lgn", LoginAckCallback, LoadServerTimeOutCallback, timeout);
	}

	/// <summary>
	/// On success it marks the step done and records whether the server flagged a new user. It then
	/// always forwards to LoadServerDataStepAck, which handles the error codes and, on success,
	/// sets success a second time.
	/// </summary>
	private void LoginAckCallback(NetAckData data)
	{
		if(data.code == ServerRetCode.success)
		{
			loadingNetProcs.SetStepStatus(netProcStatus.success);
			LoginSuccess (data.msgData ["newuser"].AsBool);
		}
		LoadServerDataStepAck (data);
	}

	private void LoginSuccess(bool isNew)
	{
		Debug.Log("login Successfull!");
		isNewUser = isNew;
	}

	/// <summary>
	/// Builds one handshake attempt: it resets the flow, marks the attempt in progress, waits the
	/// back-off, registers the connect, version, login, account update or query, and terminal
	/// steps, then runs the flow to its end. The two integers after each step are passed unchanged
	/// to NetProcFlow, which interprets them.
	/// </summary>
	private IEnumerator LoadServerData()
	{
		loadingNetProcs.Reset();
		netLoadingStatus = netProcStatus.inProcess;
		yield return StartCoroutine (DelayConnectServer ());
		loadingNetProcs.RegisterProc(ConnetServer,3,2);
		loadingNetProcs.RegisterProc(ConnetServerDNS,3,30);
		loadingNetProcs.RegisterProc(LoadGameVersion,4,30);
		loadingNetProcs.RegisterProc(CheckGameVersion,5,28);
		loadingNetProcs.RegisterProc(UserLoging,6,30);
		loadingNetProcs.RegisterProc(CheckFirstLogin,7,17);
		loadingNetProcs.RegisterProc(CreateAccount,8,30);
		loadingNetProcs.RegisterProc(CheckFirstGame,29,9);
		loadingNetProcs.RegisterProc(UpdateAccount,10,30);
		loadingNetProcs.RegisterProc(UpdateTrainRec,11,30);
		loadingNetProcs.RegisterProc(UpdateUserHead,12,30);
		loadingNetProcs.RegisterProc(UpdateUsAchieve,13,30);
		loadingNetProcs.RegisterProc(UpdateTrophies,14,30);
		loadingNetProcs.RegisterProc(UpdateAllEquips,15,30);
		loadingNetProcs.RegisterProc(UpdateIapRec,16,30);
		loadingNetProcs.RegisterProc(UpdateUserStats,29,30);
		loadingNetProcs.RegisterProc(CheckAccountActive,20,18);
		loadingNetProcs.RegisterProc(CheckAccountExist,20,19);
		loadingNetProcs.RegisterProc(CreateAccount,29,30);
		loadingNetProcs.RegisterProc(QueryAccount,21,30);
		loadingNetProcs.RegisterProc(QueryTrainRec,22,19);
		loadingNetProcs.RegisterProc(QueryUserHead,23,30);
		loadingNetProcs.RegisterProc(QueryUsAchieve,24,30);
		loadingNetProcs.RegisterProc(QueryTrophies,25,30);
		loadingNetProcs.RegisterProc(QueryAllEquips,26,30);
		loadingNetProcs.RegisterProc(QueryIapRec,27,30);
		loadingNetProcs.RegisterProc(QueryUserStats,29,30);
		loadingNetProcs.RegisterProc(GameUpdateProc,-1,-1);
		loadingNetProcs.RegisterProc(LoadServerDataSuccess,-1,-1);
		loadingNetProcs.RegisterProc(LoadServerDataFailed,-1,-1);

		yield return StartCoroutine(loadingNetProcs.StartProcFlows());
	}

	/// <summary>
	/// Passes when the client version is at least the server's newest version, or when updating was
	/// declined earlier (isBanUpdate); otherwise it reports rightWay.
	/// </summary>
	private void CheckGameVersion()
	{
		if (GameConfig.gameVersion >= GameDataManager.newGameVersion) {
			loadingNetProcs.SetStepStatus (netProcStatus.success);
		} else {
			if (GameDataManager.isBanUpdate)
				loadingNetProcs.SetStepStatus (netProcStatus.success);
			else
				loadingNetProcs.SetStepStatus (netProcStatus.rightWay);
		}
	}

	private void CheckFirstLogin()
	{
		if (isNewUser) {
			loadingNetProcs.SetStepStatus(netProcStatus.success);
		} else {
			loadingNetProcs.SetStepStatus(netProcStatus.rightWay);
		}
	}

	//检查是否是第一次进行游戏
	private void CheckFirstGame()
	{
		// A loadGameCount of 0 or 1 counts as a first game (success); 2 or more reports rightWay.
		if (GameDataManager.loadGameCount > 1) {
			Debug.Log ("not first game");
			loadingNetProcs.SetStepStatus (netProcStatus.rightWay);
		} else {
			Debug.Log ("first game");
			loadingNetProcs.SetStepStatus (netProcStatus.success);
		}
	}

	/// <summary>
	/// Success when NetManager reports an account is created; otherwise it reports rightWay.
	/// </summary>
	private void CheckAccountActive()
	{
		if (NetManager.GetInstance ().IsCreateAccount ()) {
			loadingNetProcs.SetStepStatus (netProcStatus.success);
		} else {
			Debug.Log ("account is not actived!");
			loadingNetProcs.SetStepStatus (netProcStatus.rightWay);
		}
	}

	private void FindAccount()
	{
		if (NetManager.GetInstance ().IsCreateAccount ()) {
			loadingNetProcs.SetStepStatus(netProcStatus.success);
		} else {
			loadingNetProcs.SetStepStatus(netProcStatus.rightWay);
		}
	}

	private void CreateAccount()
	{
		NetManager.GetInstance ().SendMsgToWs ("cac", LoadServerDataStepAck, LoadServerTimeOutCallback,timeout);
	}

	private void UpdateAccount()
	{
		NetManager.GetInstance ().SendMsgToWs ("uac", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UpdateTrainRec()
	{
		NetManager.GetInstance ().SendMsgToWs ("utr", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UpdateTrainRecSuccess()
	{
		Debug.Log("update account Successfull!");
	}

	private void UpdateTrainRecFailed()
	{
		Debug.LogWarning("update account sfailed!");
	}

	private void UpdateUserHead()
	{
		NetManager.GetInstance ().SendMsgToWs ("uuh", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UpdateUsAchieve()
	{
		NetManager.GetInstance ().SendMsgToWs ("uua", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	/// <summary>
	/// Increments the league version before sending the trophy update.
	/// </summary>
	private void UpdateTrophies()
	{
		GameDataManager.AddLeagueVersion();
		NetManager.GetInstance ().SendMsgToWs ("utp", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UpdateAllEquips()
	{
		NetManager.GetInstance ().SendMsgToWs ("uae", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UpdateIapRec()
	{
		NetManager.GetInstance ().SendMsgToWs ("uir", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void UpdateUserStats()
	{
		NetManager.GetInstance ().SendMsgToWs ("uus", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryAccount()
	{
		NetManager.GetInstance ().SendMsgToWs ("qac", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryTrainRec()
	{
		NetManager.GetInstance ().SendMsgToWs ("qtr", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryUserHead()
	{
		NetManager.GetInstance ().SendMsgToWs ("qhd", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryUsAchieve()
	{
		NetManager.GetInstance ().SendMsgToWs ("qav", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryTrophies()
	{
		NetManager.GetInstance ().SendMsgToWs ("qtp", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryAllEquips()
	{
		NetManager.GetInstance ().SendMsgToWs ("qes", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryIapRec()
	{
		NetManager.GetInstance ().SendMsgToWs ("qir", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void QueryUserStats()
	{
		NetManager.GetInstance ().SendMsgToWs ("qus", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void CheckAccountExist()
	{
		NetManager.GetInstance ().SendMsgToWs ("fac", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	private void CommitAccount()
	{
		NetManager.GetInstance ().SendMsgToWs ("cac", LoadServerDataStepAck, LoadServerTimeOutCallback, timeout);
	}

	/// <summary>
	/// A request timeout marks the step timeOver and offers Reconnect or offline play.
	/// </summary>
	private void LoadServerTimeOutCallback()
	{
		Debug.LogWarning("load server timeout!");
		loadingNetProcs.SetStepStatus(netProcStatus.timeOver);
		UIBaseManager.PopNetFaileBorder (this.Reconnect, this.PlayOfflineGame, baseCvs.transform);
	}

	/// <summary>
	/// Shared reply handler for the request steps: a success code advances the step, and any other
	/// code marks it failed, logs the message description and shows the network-failure border.
	/// </summary>
	private void LoadServerDataStepAck(NetAckData data)
	{
		if (data.code == ServerRetCode.success) {
			loadingNetProcs.SetStepStatus (netProcStatus.success);
		} else if (data.code == ServerRetCode.netError) {
			loadingNetProcs.SetStepStatus (netProcStatus.failed);
			Debug.LogError (DescManager.GetInstance().GetNetMsgDesc(data.msgId) + " ack error!");
			UIBaseManager.PopNetFaileBorder (this.Reconnect, this.PlayOfflineGame, baseCvs.transform);
		} else {
			loadingNetProcs.SetStepStatus (netProcStatus.failed);
			Debug.LogWarning (DescManager.GetInstance().GetNetMsgDesc(data.msgId) + " ack falied!");
			UIBaseManager.PopNetFaileBorder (this.Reconnect, this.PlayOfflineGame, baseCvs.transform);
		}
	}

	/// <summary>
	/// Terminal success step: setting netLoadingStatus to success is what ends the ConnectServer or
	/// ReConnectServerNotLoadData loop; it also enables NetManager.
	/// </summary>
	private void LoadServerDataSuccess()
	{
		loadingNetProcs.SetStepStatus(netProcStatus.success);
		netLoadingStatus = netProcStatus.success;
		NetManager.GetInstance ().NetEnable ();
	}

	/// <summary>
	/// Terminal failure step: closes the socket and sets the overall state to failed, so the retry
	/// loop idles until Reconnect or PlayOfflineGame changes the state.
	/// </summary>
	private void LoadServerDataFailed()
	{
		NetManager.GetInstance().CloseWsSock ();
		loadingNetProcs.SetStepStatus(netProcStatus.failed);
		netLoadingStatus = netProcStatus.failed;
	}

	/// <summary>
	/// Stops the handshake as failed and shows the update prompt, wiring its two buttons to
	/// NotUpdateButContiueGame and UpdateNewGame.
	/// </summary>
	private void GameUpdateProc()
	{
		NetManager.GetInstance ().CloseWsSock ();
		loadingNetProcs.SetStepStatus(netProcStatus.failed);
		netLoadingStatus = netProcStatus.failed;

		GameObject go  = UIBaseManager.PushANewBorder ("net/GameUpdatePromBorder",baseCvs.transform,BorderShowMode.scaleUp) ;
		GameUpdateBorder gub = go.GetComponent<GameUpdateBorder> ();
		gub.Init (this.NotUpdateButContiueGame, this.UpdateNewGame);
	}

	private void NetUnreachableProc()
	{
		netLoadingStatus = netProcStatus.failed;
		UIBaseManager.PopNetFaileBorder (this.Reconnect, this.PlayOfflineGame, baseCvs.transform);
	}

	/// <summary>
	/// Leaving online mode ends the retry loops, and resetting connetCount makes a later attempt
	/// start with no back-off.
	/// </summary>
	private void PlayOfflineGame()
	{
		NetManager.GetInstance ().isSelectOnline = false;
		NetManager.GetInstance ().connetCount = 0;
	}
	/// <summary>
	/// Returning to idle makes the retry loop start a new attempt on its next frame.
	/// </summary>
	private void Reconnect()
	{
		netLoadingStatus = netProcStatus.idle;
	}

	/// <summary>
	/// Same retry loop as ConnectServer, but it resets connetCount first, so the first attempt
	/// waits no back-off, and each attempt only connects and logs in.
	/// </summary>
	private IEnumerator ReConnectServerNotLoadData()
	{
		NetManager.GetInstance ().isSelectOnline = true;
		NetManager.GetInstance ().connetCount = 0;
		while(NetManager.GetInstance ().isSelectOnline)
		{
			if (netLoadingStatus == netProcStatus.idle) {
				if (NetManager.GetInstance().IsInternetReachable()) {
				NetManager.GetInstance().connetCount++;
					yield return StartCoroutine (LoadServerWithOutData ());
				} else {
					NetUnreachableProc();
				}

			} else if (netLoadingStatus == netProcStatus.success) {
				yield break;
			} else {
				yield return null;
			}
		}
	}

	/// <summary>
	/// Short handshake: connect, fall back to the DNS connect, log in, then the terminal success or
	/// failure step, with no data steps. As in LoadServerData, the integers are handed unchanged to
	/// NetProcFlow.
	/// </summary>
	private IEnumerator LoadServerWithOutData()
	{
		loadingNetProcs.Reset();
		Debug.Log("login begin");
		netLoadingStatus = netProcStatus.inProcess;
		Debug.Log("waiting now,i will connect later");
		yield return StartCoroutine (DelayConnectServer ());
		Debug.Log("begin connect!");
		loadingNetProcs.RegisterProc(ConnetServer,3,2);
		loadingNetProcs.RegisterProc(ConnetServerDNS,3,5);
		loadingNetProcs.RegisterProc(UserLoging,4,5);
		loadingNetProcs.RegisterProc(LoadServerDataSuccess,-1,-1);
		loadingNetProcs.RegisterProc(LoadServerDataFailed,-1,-1);
		yield return StartCoroutine(loadingNetProcs.StartProcFlows());
		Debug.Log("login over!");
	}

	/// <summary>
	/// Setting isBanUpdate lets CheckGameVersion pass on the next try, and returning to idle makes
	/// the retry loop start that try.
	/// </summary>
	private void NotUpdateButContiueGame()
	{
		netLoadingStatus = netProcStatus.idle;
		GameDataManager.isBanUpdate = true;
	}

	/// <summary>
	/// Sets isBanUpdate but leaves netLoadingStatus as failed, so the retry loop keeps waiting
	/// until another callback changes the state.
	/// </summary>
	private void UpdateNewGame()
	{
		GameDataManager.isBanUpdate = true;
	}
	#endregion
}
