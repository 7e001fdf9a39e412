/*
 * A persistent singleton MonoBehaviour that stands between game code and one platform SDK object
 * and passes most calls on to it unchanged. GameConfig.platformType decides which platform object
 * is created. GetInstance creates the host GameObject on first use. Init must then run before any
 * forwarding method, because platformSdkFactory stays null until then. Each frame, Update ticks
 * the platform object, and the public OnMessage methods hand it their raw strings. In-app purchase
 * control lives in a separate IapControl component, which InitIap or GetIapIns adds to the same
 * GameObject.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using   UnityEngine.UI;
using SimpleJSON;

public  class GameSDKManager : MonoBehaviour
	{
		/// <summary>
		/// Only GetInstance sets this. Code that reads it directly, such as GoogleDialog, needs
		/// GetInstance to have run first, or it gets null.
		/// </summary>
		public static GameSDKManager s_instance;
		/// <summary>
		/// This stays null until Init runs CreateplatformSdk. The forwarding methods below use it
		/// without a null check, so calling one of them earlier throws a NullReferenceException.
		/// </summary>
		public PlatformSdkBase platformSdkFactory;
		/// <summary>
		/// The GameObject that GetInstance created to host this component.
		/// </summary>
		public GameObject sdkObj;
		public bool isPurchasing = false;
		/// <summary>
		/// Creates the host GameObject and component on the first call and returns the same
		/// instance after that. DontDestroyOnLoad keeps the object alive across scene loads, so the
		/// platform object and IAP component survive them.
		/// </summary>
		public static GameSDKManager GetInstance()
		{  
		 if(s_instance == null)
	     {

	        GameObject obj = new GameObject("GameStaticController");
	        s_instance =  obj.AddComponent<GameSDKManager>();
	        DontDestroyOnLoad(obj);
			s_instance.sdkObj = obj;
	     }
	        return s_instance;
		}
		/// <summary>
		/// Ticks the platform object once per frame through UpdatePorc. The null check lets this
		/// component exist before Init without throwing.
		/// </summary>
		void Update()
		{
			if(platformSdkFactory!=null)
			{
				platformSdkFactory.UpdatePorc();
			}
		}
		/// <summary>
		/// InitIap creates this, or GetIapIns creates it on first use. RequestIapList and ResetSDK
		/// use it without a null check.
		/// </summary>
		IapControl iapControl;
		/// <summary>
		/// Order matters here: the platform object must exist before InitParam, and InitParam runs
		/// before Init on it.
		/// </summary>
		public void Init(){

			CreateplatformSdk();
			platformSdkFactory.InitParam();
			platformSdkFactory.Init();
		}
		/// <summary>
		/// Requires InitIap or GetIapIns to have run first; otherwise iapControl is null.
		/// </summary>
		public void RequestIapList(){
			iapControl.init();
		}
		/// <summary>
		/// Re-initialises the existing platform object without recreating it, then re-initialises
		/// the IAP component. Both Init and InitIap must have run beforehand.
		/// </summary>
		public void ResetSDK(){
			platformSdkFactory.InitParam();
			platformSdkFactory.Init();
			iapControl.init();
		}
		/// <summary>
		/// Each call adds another IapControl component to this GameObject, and the field keeps only
		/// the latest one.
		/// </summary>
		public void InitIap(){
			iapControl = gameObject.AddComponent<IapControl>();
		}
		/// <summary>
		/// Adds the IapControl on the first call, then keeps returning that same component.
		/// </summary>
		public IapControl GetIapIns(){
			if(iapControl == null){
				InitIap();
			}
			return iapControl;
		}
		/// <summary>
		/// Chooses the implementation from GameConfig.platformType. Android release gets AndriodSdk
		/// and iOS release gets Unity2IosSDK. Any other value falls back to PlatformSdkBase itself.
		/// </summary>
		void CreateplatformSdk()
		{
			if(GameConfig.platformType == PlatformType.andirodRelease)
			{
				platformSdkFactory =  new AndriodSdk();

			}
			else if(GameConfig.platformType == PlatformType.iosRelease)
			{

				 platformSdkFactory =  new Unity2IosSDK();
			}
			else
			{
				platformSdkFactory = new PlatformSdkBase();
			}
		}
		public void BeginLoginProc()
		{
			platformSdkFactory.BeginLoginProc();
		}
		public void BeginLoginWithUsrInfoProc(UnityEngine.Object callbackClss)
		{
			platformSdkFactory.BeginLoginWithUsrInfoProc(callbackClss);
		}
		public void BeginSumbitFBScoreProc(int score)
		{
			platformSdkFactory.BeginSumbitFBScoreProc(score);
		}
		public void BeginGetFBRankProc(UnityEngine.Object callbackClssRank)
		{
			platformSdkFactory.BeginGetFBRankProc(callbackClssRank);
		}
		public void BeginLoginGetFBRankProc(UnityEngine.Object callbackClssLogin,UnityEngine.Object callbackClssRank)
		{
			platformSdkFactory.BeginLoginGetFBRankProc(callbackClssLogin,callbackClssRank);
		}
		/// <summary>
		/// The GGP-named methods map to the platform's Game-named methods; for example, this one
		/// calls BeginGameLoginWithUsrInfoProc.
		/// </summary>
		public void BeginGGPLoginWithUsrInfoProc(UnityEngine.Object callbackClss)
		{
			platformSdkFactory.BeginGameLoginWithUsrInfoProc(callbackClss);
		}
		/// <summary>
		/// index defaults to 0 and is passed on unchanged, as is idx in the leaderboard methods
		/// that follow.
		/// </summary>
		public void BeginSumbitGGPScoreProc(int score,int index = 0)
		{
			platformSdkFactory.BeginSumbitGameScoreProc(score,index);
		}
		public void BeginLoadGGPLBProc(UnityEngine.Object callbackClssRank,int idx = 0)
		{
			platformSdkFactory.BeginLoadGameLBProc(callbackClssRank,idx);
		}
		public void BeginLoginLoadGGPLBProc(UnityEngine.Object callbackClssLogin,UnityEngine.Object callbackClssRank)
		{
			platformSdkFactory.BeginLoginLoadGameLBProc(callbackClssLogin,callbackClssRank);
		}
		public void BeginMatchOneOppentProc(UnityEngine.Object callbackClssRank,int idx = 0)
		{
			platformSdkFactory.BeginMatchOneOppentProc(callbackClssRank,idx);
		}
		/// <summary>
		/// Returns the platform's non-generic ArrayList as it is, unlike the typed leaderboard
		/// lists below.
		/// </summary>
		public ArrayList GetFacebookRankList()
		{
			return platformSdkFactory.GetFBRankList();
		}
		public List<GooglePlayScoreInfo> GetGameLBList()
		{
			return platformSdkFactory.GetGameLBList();
		}
		/// <summary>
		/// Makes the same call as GetGameLBList, so both names return the platform's game
		/// leaderboard list.
		/// </summary>
		public List<GooglePlayScoreInfo> GetGGPLBList()
		{
			return platformSdkFactory.GetGameLBList();;
		}
		public int GetSelfRank()
		{
			return platformSdkFactory.GetSelfRank();
		}
		/// <summary>
		/// Google login status here comes from the platform's generic game login status.
		/// </summary>
		public bool GetGoogleLoginStatus()
		{
			return platformSdkFactory.GetGameLoginStatus();
		}
		public bool GetFacebookLoginStatus()
		{
			return platformSdkFactory.GetFacebookLoginStatus();
		}
		/// <summary>
		/// Returns the platform's int result unchanged, not a bool.
		/// </summary>
		public int CanShowVideo()
		{
			return platformSdkFactory.CanShowVideo();
		}
		public void ShowBanner(bool isShow)
		{
		   platformSdkFactory.ShowBanner(isShow);
		}
		public void ShowBannerToTop(bool isTop)
		{
			platformSdkFactory.ShowBannerToTop(isTop);
		}
		public void HideBanner()
		{
			platformSdkFactory.HideBanner();
		}
		public void HideBannerForce()
		{
			platformSdkFactory.HideBannerForce();
		}
		public void ShowSplashInterstitial()
		{
			// The splash interstitial is skipped on early loads. With loadGameCount at 3 nothing
			// is shown; at 4 it is.
			if(GameDataManager.loadGameCount > 3){
				platformSdkFactory.ShowSplashInterstitial();
			}
		}
		public void ShowPauseInterstitial()
		{                                                     
			platformSdkFactory.ShowPauseInterstitial();
		}
		public  void GameLike()
		{

			platformSdkFactory.GameLike();
		}
		public  void GameUpdate()
		{
			platformSdkFactory.GameUpdate();
		}
		/// <summary>
		/// The pass and fail interstitial calls return the platform's bool result to the caller.
		/// </summary>
		public bool ShowPassInterstitial()
		{
			return platformSdkFactory.ShowPassInterstitial();
		}
		public bool ShowFailInterstitial()
		{
			return platformSdkFactory.ShowFailInterstitial();
		}
		public void ShowNativeAds(int x,int y,int w,int h)
		{
		}
    	public void HideNativeAds()
		{
            platformSdkFactory.HideNativeAds();
		}
		public void ShowOffer()
		{
			platformSdkFactory.ShowOffer();
		}
		/// <summary>
		/// The optional obj and videoType default to null and 0 and are forwarded unchanged.
		/// </summary>
		public void ShowVideo(SDKEventType eventType,UnityEngine.Object obj = null,int videoType =0)
		{
		   platformSdkFactory.ShowVideo(eventType,obj,videoType);
		}
		public void OnVideoReward(int state)
		{
			platformSdkFactory.OnVideoReward(state);
		}
		public void ShowMore()
		{
			platformSdkFactory.ShowMore();
		}
		public void ExitGame()
		{
			platformSdkFactory.ExitGame();
		}
		public void GameLogin()
		{
			platformSdkFactory.GameLogin();
		}
		public string GetMacAddr()
		{
			return platformSdkFactory.GetMacAddr();
		}
		public void QueryCountry()
		{
			platformSdkFactory.QueryCountry();
		}
		/// <summary>
		/// Maps to the platform's generic GameLogout.
		/// </summary>
		public void GoogleLogout()
		{
			platformSdkFactory.GameLogout();
		}
		public void GoogleShare()
		{
			platformSdkFactory.GoogleShare();
		}
		public void ShowLeaderBorder(int index=0)
		{
			platformSdkFactory.ShowLeaderBorder(index);
		}
		public void SumbitScoreToLB(int data,int index)
		{
			platformSdkFactory.SumbitScoreToLB(data,index);
		}
		public void LoadSelfLB()
		{
			platformSdkFactory.LoadSelfLB();
		}
		public void UpdateSelfGameInfo()
		{
			platformSdkFactory.UpdateSelfGameInfo();
		}
		public void LoadGameLBTop(int idx)
		{
			platformSdkFactory.LoadGameLBTop(idx);
		}
		public void MatchOneOppentLB(int idx)
		{
			platformSdkFactory.MatchOneOppentLB(idx);
		}
		public void LoadChallenge()
		{
			platformSdkFactory.LoadChallenge();
		}

		/// <summary>
		/// Each OnMessage method hands its raw string to the platform object without parsing it
		/// here.
		/// </summary>
		public void OnMessageLoadSelfGGPLB(string str)
		{

			platformSdkFactory.OnMessageLoadSelfGGPLB(str);
		}
		public void OnMessageUpdateSelfGGPLB(string str)
		{
			
			platformSdkFactory.OnMessageUpdateSelfGGPLB(str);
		}
		public void OnMessageLoadGGPLB(string str)
		{

			platformSdkFactory.OnMessageLoadGGPLB(str);
		}
		public void OnMessageLoadGGPOnePlayer(string str)
		{

			platformSdkFactory.OnMessageLoadGGPOnePlayer(str);
		}
		public void OnlineMatchOnePlayer(JSONNode player)
		{
			platformSdkFactory.OnlineMatchOnePlayer(player);
		}
		public void FacebookLogin()
		{
			platformSdkFactory.FacebookLogin();
		}
		public  void FBGetSelfInfo()
		{
			platformSdkFactory.FBGetSelfInfo();
		}
		public  void FBGetSelfScore()
		{
			platformSdkFactory.FBGetSelfScore();
		}
		public void FacebookShare()
		{
			platformSdkFactory.FacebookShare();
		}
		public void FacebookUpload(int data)
		{
			platformSdkFactory.FacebookUpload(data);
		}
		public void FacebookInvite()
		{
			platformSdkFactory.FacebookInvite();
		}
		public void FacebookGetFriendsScore()
		{
			platformSdkFactory.FacebookGetFriendsScore();
		}
		public void FacebookGetRankScore()
		{
			platformSdkFactory.FacebookGetRankScore();
		}
		public void FacebookGetRankUsrInfo()
		{
			platformSdkFactory.FacebookGetRankUsrInfo();
		}
		public void FacebookGetUserInfo(string id)
		{
			platformSdkFactory.FacebookGetUserInfo(id);
		}
		public void FacebookLike()
		{
			platformSdkFactory.FacebookLike();
		}
		public void OnMessageGoogleLogin(string str)
		{
			platformSdkFactory.OnMessageGoogleLogin(str);
		}
		public void OnMessageQueryContry(string str)
		{
			platformSdkFactory.OnMessageQueryContry(str);
		}
		public void OnMessageFacebookLogin(string str)
		{
			platformSdkFactory.OnMessageFacebookLogin(str);
		}
		public void OnMessageFacebookUpload(string str)
		{
			platformSdkFactory.OnMessageFacebookUpload(str);
		}
		public void OnMessageFBGetSelfInfo(string str)
		{
			platformSdkFactory.OnMessageFBGetSelfInfo(str);
		}
		public void OnMessageOfferReward(string str)
		{
			platformSdkFactory.OnMessageOfferReward(str);
		}
		
		public void OnMessageVideoReward(string str)
		{
			platformSdkFactory.OnMessageVideoReward(str);
		}
		public void BeginWatchVideoEvent(SDKEventType type)
		{
			platformSdkFactory.BeginWatchVideoEvent(type);
		}
		public void OnMessageFacebookGetScore(string str)
		{
			platformSdkFactory.OnMessageFacebookGetScore(str);
		}
		public void OnMessageFacebookGetUserInfo(string str)
		{
			platformSdkFactory.OnMessageFacebookGetUserInfo(str);
		}

		/// <summary>
		/// This sits beside OnMessageQueryContry; the two spellings forward to different platform
		/// methods with matching names.
		/// </summary>
		public void OnMessageQueryCountry(string str)
		{
			platformSdkFactory.OnMessageQueryCountry(str);
		}

		public void InitIAP()
		{
			platformSdkFactory.InitIAP();
		}
		/// <summary>
		/// RequestProducts1 and RequestProducts share the same defaults, eid 1, product -1 and val
		/// 0. They forward to platform methods with the same names.
		/// </summary>
		public void RequestProducts1 (UnityEngine.Object obj =null,int eid = 1,int product = -1,int val = 0)
		{
			platformSdkFactory.RequestProducts1(obj,eid,product,val);
		}
		public void RequestProducts (UnityEngine.Object obj =null,int eid = 1,int product = -1,int val = 0)
		{
			platformSdkFactory.RequestProducts(obj,eid,product,val);
		}
		public void OnMessageProducts(string products)
		{
			platformSdkFactory.OnMessageProducts(products);
		}
		/// <summary>
		/// Virtual, unlike its neighbours, so a subclass can override how billing check messages
		/// are handled.
		/// </summary>
		public virtual void OnMessageCheckBilling(string msg)
		{	
			platformSdkFactory.OnMessageCheckBilling(msg);
		
		}
		/// <summary>
		/// There are two DoBilling overloads. This one names the purchase by string and takes a
		/// callback object; the next takes an int id and an Action&lt;NetAckData&gt; callback. Both
		/// default eid to 2.
		/// </summary>
		public void DoBilling(string iapStr,UnityEngine.Object obj=null,int eid = 2,int val = 0)
		{
			platformSdkFactory.DoBilling(iapStr,obj,eid,val);
		}
		public void DoBilling(int iapId,Action<NetAckData> iapCallback = null,int eid = 2,int val = 0)
	    {
			platformSdkFactory.DoBilling(iapId,iapCallback,eid,val);
	    }
		/// <summary>
		/// The IapOrderData passed in carries the order id, the product id, a repeat count and a
		/// callback field.
		/// </summary>
		public void CheckBillingFinish(IapOrderData iapOrder)
		{
			platformSdkFactory.CheckBillingFinish(iapOrder);
		}
		public void OnMessageBilling(string msg)
		{
			platformSdkFactory.OnMessageBilling(msg);
		}
		public void OnMessageBillingWithOrder(string msg)
		{
			platformSdkFactory.OnMessageBillingWithOrder(msg);
		}

		public void OnMessageDiamondBilling(string msg)
		{
			platformSdkFactory.OnMessageDiamondBilling(msg);
		}
		public void RefreshRivalNameHeadCallback(string name, Texture2D head)
		{
			platformSdkFactory.RefreshRivalNameHeadCallback(name, head);
		}	
        public FacebookUserInfo GetFbSelfInfo()
        {
            return platformSdkFactory.GetFbSelfInfo();
        }
		public GooglePlayScoreInfo GetGameSelfInfo()
		{
			return platformSdkFactory.GetGameSelfInfo();
		}
		public Texture2D GetSelfHeadTexture()
		{
			return platformSdkFactory.GetSelfHeadTexture();
		}
		public void SetSelfHeadTexture(Texture2D texture)
		{
			platformSdkFactory.SetSelfHeadTexture(texture);
		}
		public bool IsLoadTexture()
		{
			return platformSdkFactory.IsLoadTexture();
		}
		public void SetLoadTexture(bool isSet)
		{
			platformSdkFactory.SetLoadTexture(isSet);
		}
		public Texture2D GetRivalHeadTexture()
		{
			return platformSdkFactory.GetRivalHeadTexture();
		}
		public void SetRivalHeadTexture(Texture2D texture)
		{
			platformSdkFactory.SetRivalHeadTexture(texture);
		}
		/// <summary>
		/// SDK status is held by the platform object; this getter and SetSdkStatus only read and
		/// write it there.
		/// </summary>
		public SDKStatus GetSdkStatus()
		{
			return platformSdkFactory.GetSdkStatus();
		}
		public void SetSdkStatus(SDKStatus stts)
		{
			platformSdkFactory.SetSdkStatus(stts);
		}
		public SDKEventType GetSdkEventType()
		{
			return platformSdkFactory.GetSdkEventType();
		}
		/// <summary>
		/// Forwards to the platform's CallUmengTrack under a different name. The extra parameters
		/// default to empty strings and zero floats.
		/// </summary>
		public void UmengTrack(UmengTrack.TRACK_ID id,int para1,string spara1 = "",string spara2 = "",float fpara1 = 0,float fpara2 = 0)
		{
			platformSdkFactory.CallUmengTrack(id,para1,spara1,spara2,fpara1,fpara2);
		}
		/// <summary>
		/// The FBLog methods forward analytics events with their arguments unchanged.
		/// </summary>
		public void FBLogPurchase(float logPurchase, string productId)
		{
			platformSdkFactory.FBLogPurchase(logPurchase,productId);
		}
		public void FBLogPlayerLevup(int level)
		{
			platformSdkFactory.FBLogPlayerLevup(level);
		}
		public void FBLogBuyItem(string itemName, string gameCurrency, float price)
		{
			platformSdkFactory.FBLogBuyItem(itemName,gameCurrency,price);
		}
		public void FBLogViewVedio (string forWhat, string result)
		{
			platformSdkFactory.FBLogViewVedio(forWhat,result);
		}
		public void FBLogUseItem(string itemName)
		{
			platformSdkFactory.FBLogUseItem(itemName);
		}
		public void FBLogTutorial(string status)
		{
			platformSdkFactory.FBLogTutorial(status);
		}
		public void FBLogLeagueLevup(int level)
		{
			platformSdkFactory.FBLogLeagueLevup(level);
		}
		public void FBLogLeagueWeekWinning(int winning)
		{
			platformSdkFactory.FBLogLeagueWeekWinning(winning);
		}
		public void FBLogRecommendPop(string type, string status)
		{
			platformSdkFactory.FBLogRecommendPop(type,status);
		}

		/// <summary>
		/// Reads the platform's public platLoginTimes field directly, not through a method.
		/// </summary>
		public int GetPlatLoginTimes(){
			return platformSdkFactory.platLoginTimes;
		}
	}
