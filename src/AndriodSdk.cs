/*
 * Implements the platform SDK on Android by forwarding requests to static methods of a Java helper
 * class through UnityCallAndroid, which only crosses to Java when running on an Android device.
 * Requests that expect an answer first record the pending operation in eventType, and sometimes in
 * status. The matching OnMessage handlers, fed from the Java side, check that state and parse the
 * reply, mostly JSON via SimpleJSON, into shared base-class fields such as selfGGPLB, GGPLBList
 * and the Facebook rank data. They then advance the pending flow with DoNextSdkProc. Ad requests
 * are skipped when GameDataManager.isAdvOn is 0, and billing and analytics calls pack their
 * arguments into JSON arrays of strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class AndriodSdk : PlatformSdkBase
{
	/// <summary>
	/// Fully qualified name of the Java class whose static methods receive the calls made through
	/// UnityCallAndroid and CanShowVideo.
	/// </summary>
	private const string ANDROID_CLASS = "com.melbetix.sport.archerystar.GameJavaHelper";
	public AndriodSdk()
	{
	}

    public AndroidJavaClass CtoJavaString(string str)
    {
        AndroidJavaClass mapclass = new AndroidJavaClass("java.util.String");
        mapclass.Call("=", str);
        return mapclass;
    }

    /// <summary>
    /// Invokes the named static method on the Java helper with the given arguments. On any other
    /// runtime platform the call is only logged and dropped, so callers still update their own
    /// fields but nothing reaches Java.
    /// </summary>
    public void UnityCallAndroid(String method, params object[] args)
    {
        Debug.Log("CallAndroid:" + method + args);

        if (Application.platform == RuntimePlatform.Android)
        {
            // AndroidJavaClass wraps a JNI reference, so the using block releases it right after
            // the single call.
            using (var pluginClass = new AndroidJavaClass(ANDROID_CLASS))
            {
                pluginClass.CallStatic(method, args);
            }
        }
    }


	public override bool GetGameLoginStatus()
	{
		return this.isGameLogin;
	}
	
	public override List<GooglePlayScoreInfo> GetGameLBList()
	{
		return GGPLBList;
	}

	
	/// <summary>
	/// Linear search of GGPLBList for the entry whose id matches selfGGPLB.id. It returns that
	/// entry's rank, or -1 when the list is empty or the player is not in it.
	/// </summary>
	public override int GetSelfRank()
	{
		for (int i = 0; i < GGPLBList.Count; i++)
		{
			if (GGPLBList[i].id == selfGGPLB.id)
			{
				return GGPLBList[i].rank;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Returns 1 if the helper reports a regular video ready, otherwise 2 if a short video is
	/// ready, otherwise 0. The first check wins, so 1 is returned even when both are available.
	/// </summary>
	public override int CanShowVideo()
	{
		AndroidJavaClass jo = new AndroidJavaClass(ANDROID_CLASS);
		bool isConnected = jo.CallStatic<bool>("canShowVideo");
		
		if (isConnected)
		{
			return 1;
		}

		isConnected = jo.CallStatic<bool>("CanShowShortVideo");
		if (isConnected)
		{
			return 2;
		}

		return 0;	
	}
	
	public override void ShowBanner(bool isShow)
	{
		// Every ad method opens with this guard: an isAdvOn value of 0 means ads were removed, so
		// the call is only logged and nothing is sent to Java.
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}
		
		// onAdControlEvent codes in this class: 0 from ShowBanner, 2 from ShowBannerToTop(true), 1
		// from ShowBannerToTop(false), 3 from both hide methods.
		UnityCallAndroid("onAdControlEvent",0);
	}
	
	public override void ShowBannerToTop(bool isTop)
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}
		
		if (isTop)
		{
			UnityCallAndroid("onAdControlEvent",2);
		}
		else
		{
			UnityCallAndroid("onAdControlEvent", 1);
		}
	}
	
	public override void HideBanner()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}
		
		UnityCallAndroid("onAdControlEvent",3);
	}

	public override void HideBannerForce()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}

		// Sends the same code as HideBanner, so both hide paths look identical to the Java side.
		UnityCallAndroid("onAdControlEvent", 3);
	}
	
	public override void ShowSplashInterstitial()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}

		// onAdEvent codes sent from this class: 0 splash, 2 pause, 3 pass, 4 fail, 5 exit, 6 and 7
		// native ads, and 11 from both GameLike and GameUpdate.
		UnityCallAndroid("onAdEvent",0);
	}
	
	public override void ShowPauseInterstitial()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}
        
        // IsShowInterstitialAd decides from the shared interstitialCount. Resetting that count to
        // 0 after a request means its next decision starts from zero.
        if (IsShowInterstitialAd())
        {
            UnityCallAndroid("onAdEvent", 2);
            interstitialCount = 0;
        }
	}

	public override void GameLike()
	{
		UnityCallAndroid("onAdEvent",11);
	}

	public override void GameUpdate()
	{
		UnityCallAndroid("onAdEvent", 11);
	}

	/// <summary>
	/// Returns true only when an interstitial request was actually sent to Java. It returns false
	/// both when ads are off and when IsShowInterstitialAd declines.
	/// </summary>
	public override bool ShowPassInterstitial()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return false;
		}
        
        if (IsShowInterstitialAd())
        {
            UnityCallAndroid("onAdEvent", 3);
            interstitialCount = 0;
            return true;
        }
        return false;
	}

	public override bool ShowFailInterstitial()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return false;
		}
        
        if (IsShowInterstitialAd())
        {
            UnityCallAndroid("onAdEvent", 4);
            interstitialCount = 0;
            return true;
        }
        return false;
	}
	
	public override void ShowNativeAds(int x, int y, int w, int h)
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}
		
		// Passes the native ad rectangle as four ints after code 6. HideNativeAds sends code 7
		// with four zeros, keeping the same argument shape.
		UnityCallAndroid("onAdEvent",6,x,y,w,h);
	}
	
	public override void HideNativeAds()
	{
		if (GameDataManager.isAdvOn == 0)
		{
			Debug.LogWarning("you have remove adv!");
			return;
		}
		
		UnityCallAndroid("onAdEvent",7,0,0,0,0);
	}
	
	public override void ShowOffer()
	{
		UnityCallAndroid("showOffer");
	}
	
	/// <summary>
	/// A videoType of 0 sends nothing and leaves eventType and callbackClass untouched; 0 is also
	/// what CanShowVideo returns when no video is ready. Otherwise the event and callback object
	/// are stored in shared fields before the request is sent.
	/// </summary>
	public override void ShowVideo1(SDKEventType evnType, UnityEngine.Object obj = null, int videoType = 0)
	{
		if (videoType == 0)
		{
			return;
		}
		this.eventType = evnType;
		callbackClass = obj;
		UnityCallAndroid("onVideoAdsEvent",videoType);
		
		BeginWatchVideoEvent(eventType);
	}

	public override void ShowVideo()
	{
		// Uses the shared curVideoType rather than a parameter, and records no event or callback.
		UnityCallAndroid("onVideoAdsEvent",curVideoType);
	}
	
	public override void ShowMore()
	{
		UnityCallAndroid("showMore");
	}
	
	public override void ExitGame()
	{
		UnityCallAndroid("onAdEvent",5);
	}
	
	public override void GameLogin()
	{
		this.eventType = SDKEventType.gameLogin;
		// onPlayEvent always takes a code, a board name and an int. The codes used here are 10
		// login, 11 logout, 12 show board, 13 submit score, 14 update self, 15 load self, 16 load
		// top, 17 match opponent and 18 country query.
		UnityCallAndroid("onPlayEvent", 10, string.Empty, 0);
	}
	
	public override void QueryCountry()
	{
		UnityCallAndroid("onPlayEvent", 18, string.Empty, 0);
	}
	
	public override void GameLogout()
	{
		this.eventType = SDKEventType.gameLogOut;
		UnityCallAndroid("onPlayEvent", 11, string.Empty, 0);
		// isGameLogin is cleared at once, without waiting for any reply from Java.
		this.isGameLogin = false;
	}
	
	public override void GoogleShare()
	{
		UnityCallAndroid("googleShare");
	}

	public override void ShowLeaderBorder(int index = 0)
	{
		this.eventType = SDKEventType.showLeaderBorder;
		string str = string.Empty;
		// Index 0 selects "classic" and any other value selects "timemode". The same mapping
		// repeats in SumbitScoreToLB, LoadGameLBTop and MatchOneOppentLB.
		if (0 == index)
		{
			str = "classic";
		}
		else
		{
			str = "timemode";
		}
		
		UnityCallAndroid("onPlayEvent", 12, str, 0);
	}

	public override void SumbitScoreToLB(int data, int index)
	{
		this.eventType = SDKEventType.sumbitScore;
		string str = string.Empty;
		if (0 == index)
		{
			str = "classic";
		}
		else
		{
			str = "timemode";
		}
		// The score travels in the int slot that the other onPlayEvent calls fill with 0.
		UnityCallAndroid("onPlayEvent", 13, str, data);
	}
	
	public override void LoadSelfLB()
	{
		this.eventType = SDKEventType.loadSelfLB;
		UnityCallAndroid("onPlayEvent", 15, string.Empty, 0);
	}
	
	public override void UpdateSelfGameInfo()
	{
		this.eventType = SDKEventType.updateSelfGameInfo;
		UnityCallAndroid("onPlayEvent", 14, string.Empty, 0);
	}
	
	public override void LoadGameLBTop(int idx)
	{
		this.eventType = SDKEventType.loadTopLB;
		
		string str = string.Empty;
		if (0 == idx)
		{
			str = "classic";
		}
		else
		{
			str = "timemode";
		}
		
		UnityCallAndroid("onPlayEvent", 16, str, 0);
	}
	
	public override void MatchOneOppentLB(int idx)
	{
		this.eventType = SDKEventType.matchOneOppent;
		
		string str = string.Empty;
		if (0 == idx)
		{
			str = "classic";
		}
		else
		{
			str = "timemode";
		}
		UnityCallAndroid("onPlayEvent",17, str, 0);
	}
	
	public override void LoadChallenge()
	{
		// The handlers that check status drop any reply unless status is waiting, so this must be
		// set before the reply can be accepted.
		this.status = SDKStatus.waiting;
		UnityCallAndroid("googleScoreRankRequest");
	}
	
	public override void OnMessageLoadSelfGGPLB(string str)
	{
		UnityEngine.Debug.Log(str);
		// "none", an empty string and "{}" all mean no record. The flow still advances as a
		// success, and selfGGPLB keeps its previous values.
		if (str == "none" || str == string.Empty || str == "{}")
		{
			UnityEngine.Debug.Log("there is no data");
			DoNextSdkProc(true);
			return;
		}
		
		// Keeps the id held before this reply overwrites it, because that old id is what
		// CheckBindAccountToPlat receives.
		string tmpStr = selfGGPLB.id;
		// Expected shape is {"data":{"user":{"id","name"},"headUri","score","rank"}}.
		JSONNode jbObj = JSONNode.Parse(str);
		JSONNode dataObj = jbObj["data"];
		selfGGPLB.id = (string)dataObj["user"]["id"];
		selfGGPLB.name = (string)dataObj["user"]["name"];
		selfGGPLB.headUri = (string)dataObj["headUri"];
		selfGGPLB.score = dataObj["score"].AsInt;
		selfGGPLB.rank = dataObj["rank"].AsInt;
		
		// The new values are saved first, then the old id goes to CheckBindAccountToPlat, and only
		// then does the pending flow advance.
		SaveSelfInfo();
		CheckBindAccountToPlat(tmpStr);
		DoNextSdkProc(true);
	}
	
	public override void OnMessageUpdateSelfGGPLB(string str)
	{
		UnityEngine.Debug.Log(str);
		if (str == "none" || str == string.Empty || str == "{}")
		{
			UnityEngine.Debug.Log("there is no data");
			DoNextSdkProc(true);
			return;
		}
		
		// Same parsing as OnMessageLoadSelfGGPLB. Neither self-record handler checks status or
		// eventType, so a reply is accepted whenever it arrives.
		string tmpStr = selfGGPLB.id;
		JSONNode jbObj = JSONNode.Parse(str);
		JSONNode dataObj = jbObj["data"];
		selfGGPLB.id = (string)dataObj["user"]["id"];
		selfGGPLB.name = (string)dataObj["user"]["name"];
		selfGGPLB.headUri = (string)dataObj["headUri"];
		selfGGPLB.score = dataObj["score"].AsInt;
		selfGGPLB.rank = dataObj["rank"].AsInt;
		
		SaveSelfInfo();
		CheckBindAccountToPlat(tmpStr);
		DoNextSdkProc(true);
	}
	
	public override void OnMessageLoadGGPLB(string str)
	{
		UnityEngine.Debug.Log(str);
		// Replies are accepted only while a loadTopLB request is waiting. Anything else is logged
		// and dropped without advancing the flow.
		if (this.status != SDKStatus.waiting || this.eventType != SDKEventType.loadTopLB)
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFacebookGetUserInfo!");
			return;
		}
		
		if (str == "none" || str == string.Empty || str == "{}")
		{
			UnityEngine.Debug.Log("there is no data");
			DoNextSdkProc(true);
			return;
		}
		
		// The list is cleared only after the empty-reply check, so an empty reply leaves the
		// previous board in place.
		GGPLBList.Clear();
		JSONNode jbObj = JSONNode.Parse(str);
		// data is an array of entries shaped like the self record. Two entries yield two items in
		// reply order, and rank is copied from the reply rather than computed.
		JSONArray dataObj = jbObj["data"].AsArray;
		for (int i = 0; i < dataObj.Count; i++)
		{
			GooglePlayScoreInfo gpScoreInfo = new GooglePlayScoreInfo();
			gpScoreInfo.id = (string)dataObj[i]["user"]["id"];
			gpScoreInfo.name = (string)dataObj[i]["user"]["name"];
			gpScoreInfo.headUri = (string)dataObj[i]["headUri"];
			gpScoreInfo.score = dataObj[i]["score"].AsInt;
			gpScoreInfo.rank = dataObj[i]["rank"].AsInt;
			GGPLBList.Add(gpScoreInfo);
		}

		UnityEngine.Debug.Log("parse json for OnMessageLoadGGPLB ok:");
		DoNextSdkProc(true);
	}
	
	
	public override void OnMessageLoadGGPOnePlayer(string str)
	{
		UnityEngine.Debug.Log(str);
		// Both a rejected reply and an empty one set isFindOpponent to false. The empty case also
		// calls EndProc instead of DoNextSdkProc.
		if (this.status != SDKStatus.waiting || this.eventType != SDKEventType.matchOneOppent)
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFacebookGetUserInfo!");
			isFindOpponent = false;
			return;
		}
		
		if (str == string.Empty || str == "{}")
		{
			UnityEngine.Debug.Log("there is no data");
			EndProc();
			isFindOpponent = false;
			return;
		}
		
		// Opponent entries replace GGPLBList, the same list the top board fills, so GetGameLBList
		// and GetSelfRank then read the match result.
		GGPLBList.Clear();
		JSONNode jbObj = JSONNode.Parse(str);
		JSONArray dataObj = jbObj["data"].AsArray;
		for (int i = 0; i < dataObj.Count; i++)
		{
			GooglePlayScoreInfo gpScoreInfo = new GooglePlayScoreInfo();
			gpScoreInfo.id = (string)dataObj[i]["user"]["id"];
			gpScoreInfo.name = (string)dataObj[i]["user"]["name"];
			gpScoreInfo.headUri = (string)dataObj[i]["headUri"];
			gpScoreInfo.score = dataObj[i]["score"].AsInt;
			gpScoreInfo.rank = dataObj[i]["rank"].AsInt;
			GGPLBList.Add(gpScoreInfo);
		}
		UnityEngine.Debug.Log("parse json for OnMessageLoadGGPOnePlayer ok:");
		isFindOpponent = true;
		DoNextSdkProc(true);
	}
	
	public override void FacebookLogin()
	{
		this.eventType = SDKEventType.faceBookLogin;
		UnityCallAndroid("facebookLogin");
	}
	
	public override void FBGetSelfInfo()
	{
		this.eventType = SDKEventType.refreshMyFBInfo;
		UnityCallAndroid("facebookSelfInfo");
	}
	
	public override void FBGetSelfScore()
	{
		this.eventType = SDKEventType.refreshMyScore;
		UnityCallAndroid("facebookGetScore");
	}
	
	public override void FacebookShare()
	{
		UnityCallAndroid("facebookShare");
	}
	
	public override void FacebookUpload(int data)
	{
		UnityCallAndroid("facebookUpload", data);
	}
	
	public override void FacebookInvite()
	{
		UnityCallAndroid("facebookInvite");
	}
	
	public override void FacebookGetFriendsScore()
	{
		this.eventType = SDKEventType.achieveFriendRankScore;
		UnityCallAndroid("facebookGetScore");
	}
	
	public override void FacebookGetRankScore()
	{
		this.eventType = SDKEventType.achieveRankScore;
		UnityCallAndroid("facebookGetScore");
	}
	
	/// <summary>
	/// Sends one Java request per ranked Facebook user. With an empty list it feeds "none" straight
	/// to the handler, so the flow still completes.
	/// </summary>
	public override void FacebookGetRankUsrInfo()
	{
		this.eventType = SDKEventType.achieveRankUsrInfo;
		if (facebookRankList.Count == 0)
		{
			// eventType was set just above, so the handler accepts this call whenever status is
			// waiting, and "none" advances the flow as a success.
			OnMessageFacebookGetUserInfo("none");
			return;
		}
		foreach (FacebookUserInfo eachUsr in facebookRankList)
		{
			FacebookGetUserInfo(eachUsr.id);
		}
	}
	
	public override void FacebookGetUserInfo(string id)
	{
		UnityCallAndroid("facebookGetUserInfo", id);
	}
	
	public override void FacebookLike()
	{
		UnityCallAndroid("facebookLike");
	}
	
	public override void OnMessageGoogleLogin(string str)
	{
		// Only the exact string "true" counts as success. Any other reply clears isGameLogin and
		// is passed on as a failure.
		if (str == "true")
		{
			this.isGameLogin = true;
			UnityEngine.Debug.Log("login google play successfully!");
		}
		else 
		{
			this.isGameLogin = false;
			UnityEngine.Debug.Log("login google play failed!");
		}
		
		DoNextSdkProc(isGameLogin);
	}
	
	public override void OnMessageQueryContry(string str)
	{
		if (str != string.Empty)
		{
			UnityEngine.Debug.Log("login google play successfully!");
		}
		else 
		{
			UnityEngine.Debug.Log("login google play failed!");
		}
		
		// Advances with the current login state; the country string is not stored here.
		DoNextSdkProc(isGameLogin);
	}
	
	public override void OnMessageFacebookLogin(string str)
	{
		if (this.status != SDKStatus.waiting || this.eventType != SDKEventType.faceBookLogin)
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFacebookLogin!");
			return;
		}
		
		// As with Google login, only "true" sets isFacebookLogin, and that flag is also the result
		// passed to DoNextSdkProc.
		if (str == "true")
		{
			this.isFacebookLogin = true;        
		}
		else 
		{
			this.isFacebookLogin = false;
		}
		
		DoNextSdkProc(isFacebookLogin);
	}
	
	public override void OnMessageFacebookUpload(string str)
	{
		// Accepted only while waiting on sumbitScoreToFB, and only "true" counts as success.
		if (this.status != SDKStatus.waiting || this.eventType != SDKEventType.sumbitScoreToFB)
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFacebookUpload!");
			return;
		}
		
		bool isSucceed = false;
		if (str == "true")
		{
			isSucceed = true;
			UnityEngine.Debug.Log("sumbit score facebook successfully!");
		}
		else 
		{
			UnityEngine.Debug.Log("sumbit score facebook failed!");
		}
		
		DoNextSdkProc(isSucceed);
	}
	
	public override void OnMessageFBGetSelfInfo(string str)
	{
		UnityEngine.Debug.Log (str);
		if (this.status != SDKStatus.waiting || this.eventType != SDKEventType.refreshMyFBInfo)
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFBGetSelfInfo!");
			return;
		}
		
		bool isSucceed = false;
		// Any non-empty reply counts as success and is handed to ParseFBSelfInfo.
		if (str != string.Empty)
		{
			isSucceed = true;
			ParseFBSelfInfo(str);
		}
		
		DoNextSdkProc(isSucceed);
	}
	
	public override void OnMessageOfferReward(string str)
	{
		int reward = 0;
		int.TryParse(str, out reward);
	}
	
	public override void BeginWatchVideoEvent(SDKEventType type)
	{
	}
	
	public override void OnMessageFacebookGetScore(string str)
	{
		UnityEngine.Debug.Log (str);
		// Three requests share the Java call facebookGetScore, so the stored eventType picks the
		// parser. refreshMyScore goes to ParseFBSelfScore, and the friend and rank requests go to
		// ParseFBUsrScore.
		if (this.status != SDKStatus.waiting || 
			(this.eventType != SDKEventType.refreshMyScore && this.eventType != SDKEventType.achieveRankScore && this.eventType != SDKEventType.achieveFriendRankScore))
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFacebookGetScore!");
			return;
		}
		
		bool isSucceed = false;
		if (str != string.Empty)
		{
			isSucceed = true;
			if (this.eventType == SDKEventType.refreshMyScore)
			{
				ParseFBSelfScore(str);
			}
			else
			{
				ParseFBUsrScore(str);
			}
		}
		
		DoNextSdkProc(isSucceed);
	}
	
	public override void OnMessageFacebookGetUserInfo(string str)
	{
		UnityEngine.Debug.Log (str);
		if (this.status != SDKStatus.waiting || this.eventType != SDKEventType.achieveRankUsrInfo)
		{
			// invalid message
			UnityEngine.Debug.Log("receive invalid message in OnMessageFacebookGetUserInfo!");
			return;
		}
		
		if (str == "none")
		{
			DoNextSdkProc(true);
			return;
		}
		
		ParseOneFBUsrInfo(str);
		
		// Each reply describes one user, and the flow advances only when the count reaches
		// collectCount. With a collectCount of 3, the third reply calls DoNextSdkProc and the
		// first two return silently.
		processData.curCollectCount++;
		if (processData.curCollectCount == processData.collectCount)
		{
			//detail usr info have loaded finished
			DoNextSdkProc(true);
		}
	}
	public override void InitIAP()
	{
		UnityCallAndroid("InitBillData");
	}

	public override void RequestProducts1(UnityEngine.Object obj = null, int eid = 1, int product = -1, int val = 0)
	{
		// Sends a three-element string array [eid, "", val] through onIAPEvent; for example, eid 1
		// and val 0 give "1", "" and "0". The callback object is stored in the shared
		// callbackClass.
		JSONArray billingIAP = new JSONArray ();
		billingIAP [0] = "" + eid;
		if(product <0){	
			billingIAP [1] = "";
		}
		else
		{
			billingIAP [1] = "";
		}
		
		billingIAP [2] = "" + val;
		
		PlatformSdkBase.callbackClass = obj;
		UnityCallAndroid("onIAPEvent", billingIAP.ToString());
	}
	
	/// <summary>
	/// Builds the same array and makes the same call as RequestProducts1.
	/// </summary>
	public override void RequestProducts(UnityEngine.Object obj = null, int eid = 1, int product = -1, int val = 0)
	{
		JSONArray billingIAP = new JSONArray ();
		billingIAP [0] = "" + eid;
		if (product < 0) {	
			billingIAP [1] = "";
		} else {
			billingIAP [1] = "";
		}
		
		billingIAP [2] = "" + val;
		
		PlatformSdkBase.callbackClass = obj;
		UnityCallAndroid ("onIAPEvent", billingIAP.ToString());
	}
	
	public override void DoBilling(string iapStr, UnityEngine.Object obj = null, int eid = 2, int val = 0)
	{
		// Uses the same array layout, with the product string in the middle slot. After sending,
		// it raises GameSDKManager's isPurchasing flag.
		JSONArray billingIAP = new JSONArray ();
		billingIAP [0] = "" + eid;
		billingIAP [1] = iapStr;
		billingIAP [2] = "" + val;
        UnityEngine.Debug.Log(billingIAP.ToString());
		PlatformSdkBase.callbackClass = obj;
		UnityCallAndroid ("onIAPEvent", billingIAP.ToString());
		GameSDKManager.GetInstance().isPurchasing = true;
	}
    
	public override void DoBilling(int iapId, Action<NetAckData> iapCallback = null, int eid = 2, int val = 0)
    {
        // Creates an order through the IAP manager and wraps its orderId and productId as
        // {"oid","pid"} JSON. That text is the middle element of the usual [eid, payload, val]
        // array, and the callback stays with the order rather than in callbackClass.
        IapOrderData iapOrder = GameSDKManager.GetInstance().GetIapIns().GeneralBillingOrder(iapId, iapCallback);
        
        JSONClass billOrderPara = new JSONClass();
        billOrderPara.Add("oid", new JSONData(iapOrder.orderId));
        billOrderPara.Add("pid", new JSONData(iapOrder.productId));
        Debug.LogWarning("do billing,info:" + billOrderPara.ToString());
        
        JSONArray billingIAP = new JSONArray();
        billingIAP[0] = "" + eid;
        billingIAP[1] = billOrderPara.ToString();
        billingIAP[2] = "" + val;
        Debug.Log(billingIAP.ToString());
        UnityCallAndroid("onIAPEvent", billingIAP.ToString());
    }
    
    protected override void DoBillingFin(IapOrderData iapOrder)
    {
        // Drops the finished order from the IAP manager by its orderId.
        GameSDKManager.GetInstance().GetIapIns().RemoveIapOrder(iapOrder.orderId);
    }
    
	public override void CheckBillingFinish(IapOrderData iapOrder)
    {
        
    }
	
	public override void OnMessageDiamondBilling( string msg)
	{
		bool succeed =false;
		// Only "1" counts as success. The result goes to callbackClass cast to DiamondShopUi, so
		// the cast throws unless that field holds one when the reply arrives.
		if (msg=="1")
		{
			
			succeed=true;
		}
        
        ((DiamondShopUi)callbackClass).BuyCallback(succeed);
	}
	
	public override void CallUmengTrack(UmengTrack.TRACK_ID id, int para1, string spara1, string spara2, float fpara1, float fpara2)
	{
		Debug.Log ("CallAndroid track:onUmengEvent");

		// This sender checks the platform itself before building the array. The six values are
		// sent as strings in the order id, para1, spara1, spara2, fpara1, fpara2, with the enum
		// converted to its int value.
		if(UnityEngine.Application.platform == RuntimePlatform.Android)
		{
			JSONArray IdObj = new JSONArray();
			IdObj[0] = "" + (int)id;
			IdObj[1] = "" + para1;
			IdObj[2] = spara1;
			IdObj[3] = spara2;
			IdObj[4] = "" + fpara1;
			IdObj[5] = "" + fpara2;
			UnityCallAndroid("onUmengEvent", IdObj.ToString());
		}
	}
	
	public override void FBLogPurchase(float logPurchase, string productId)
	{
		Debug.Log ("CallAndroid track:FBLogPurchase");

		// Each FBLog method follows one pattern: its parameters become strings in a JSON array,
		// and the array text goes to the Java method of the same name.
		JSONArray param = new JSONArray();
		// The float becomes text through string concatenation, so its format follows the current
		// culture.
		param[0] = "" + logPurchase;
		param[1] = productId;
		UnityCallAndroid("FBLogPurchase", param.ToString());
	}
	
	public override void FBLogPlayerLevup(int level)
	{
		Debug.Log ("CallAndroid track:FBLogPlayerLevup");

		JSONArray param = new JSONArray();
		param[0] = "" +  level;
		UnityCallAndroid("FBLogPlayerLevup", param.ToString());
	}
	
	public override void FBLogBuyItem(string itemName, string gameCurrency, float price)
	{
		Debug.Log ("CallAndroid track:FBLogBuyItem");

		JSONArray param = new JSONArray();
		param[0] = "" + itemName;
		param[1] = gameCurrency;
		param[2] = "" + price;
		UnityCallAndroid("FBLogBuyItem", param.ToString());
	}
	
	public override void FBLogViewVedio(string forWhat, string result)
	{
		Debug.Log ("CallAndroid track:FBLogViewVedio");

		JSONArray param = new JSONArray();
		param[0] = forWhat;
		param[1] = result;
		UnityCallAndroid("FBLogViewVedio", param.ToString());
	}
	
	public override void FBLogUseItem(string itemName)
	{
		Debug.Log ("CallAndroid track:FBLogUseItem");

		JSONArray param = new JSONArray();
		param[0] = itemName;
		UnityCallAndroid("FBLogUseItem", param.ToString());
	}
	
	public override void FBLogTutorial(string status)
	{
		Debug.Log ("CallAndroid track:FBLogTutorial");

		JSONArray param = new JSONArray();
		param[0] = status;
		UnityCallAndroid("FBLogTutorial", param.ToString());
	}
	
	public override void FBLogLeagueLevup(int level)
	{
		Debug.Log ("CallAndroid track:FBLogLeagueLevup");

		JSONArray param = new JSONArray();
		param[0] = "" + level;
		UnityCallAndroid("FBLogLeagueLevup", param.ToString());
	}
	
	public override void FBLogLeagueWeekWinning(int winning)
	{
		Debug.Log ("CallAndroid track:FBLogLeagueWeekWinning");

		JSONArray param = new JSONArray();
		param[0] = "" + winning;
		UnityCallAndroid("FBLogLeagueWeekWinning", param.ToString());
	}
	
	public override void FBLogRecommendPop(string type,string status)
	{
		Debug.Log ("CallAndroid track:FBLogRecommendPop");
		
		JSONArray param = new JSONArray();
		param[0] = type;
		param[1] = status;
		UnityCallAndroid("FBLogRecommendPop", param.ToString());
	}
}
