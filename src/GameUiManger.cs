/*
 * Runs the in-game UI of a level: at start it lays out the score bar, target markers, guides and
 * prop buttons, then reacts to buttons, the Escape key and calls from other game objects. Pause,
 * resume, finish and revive flows all read or change the shoot status held by GameControl,
 * together with static state in GameDataManager, GameLevTargetManager and the SDK manager, so the
 * order in which a status is saved, set and restored matters. Flags such as isShowNative,
 * isCancleNative, isShowVideo and isGetExtralArrow stop repeated taps and late delayed calls from
 * acting twice. Timed effects use coroutines, Invoke by method name and DOTween sequences.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;

public class GameUiManger :  GameUiBaseManager 
{
	/// <summary>
	/// Canvas that holds the pause panel, the finish panel and the next-round panel; several
	/// methods find these panels as its named children.
	/// </summary>
	public GameObject cvsPause;
	public GameObject cvsTarget;
	public Image palTargetInFinish;
	public Image palTargetInPause;
	public Image palTargetInTarget;
	public Text txtResult;
	public Text txtLevel;
	public GameObject palPassTarget;
	public GameObject palOutRange;
	public GameObject txtGold;
	public GameObject palPayForMoreArrow;
	public GameObject palPayForChest;
	public GameObject palMaskGame;
	public GameObject gameUiShow;
	public Button btnMusicInSet;
	public Button btnSoundInSet;
	public Image palPayForSkip;
	public Image PalSkipMask;
	public Text txtDistance;
	public Text txtLev ;
	public Text txtTarget;
	public Text txtTargetScore;
	public Image imgCutdown;
	/// <summary>
	/// Score progress bar from 0 to 1, where 1 is the score of the third pass target;
	/// RefreshSldProc fills it.
	/// </summary>
	public Slider sldComplete;
	/**mission**/
	public Image palPass;
	public Image palFinishProm;
	public Image palMission;
	
	public Image btmGameData;
	public TryEquipPush tryEquipPush;
    public Image imgTimeOutFade;
    public GameObject perfectComplete;
	protected  GameObject palFinish;
	
	protected Text txtCutdown;

	/// <summary>
	/// Holds only the most recent banner made by ShowPassMissionTarget, which is the one
	/// DeletePassTargetShow destroys.
	/// </summary>
	GameObject passTargeShow;
	
	private Vector3 posPalSkip;

	public GameObject palWaitingForAi;

	private GameObject palCurRank;

	public Boolean isBeginRefreshTotalRank;

	private float rankRefreshCount;

	/// <summary>
	/// Stays null until GETTexture finishes a download with a texture; RefreshSelfHead reads it.
	/// </summary>
	protected Texture2D selfTexture;

    protected int passCount;

    //视频广告
    protected bool isShowVideo;

    /// <summary>
    /// Set by the diamond and revive buttons and cleared 1.5 seconds later by UnLockGetExtralArrow,
    /// so taps inside that window are ignored.
    /// </summary>
    protected bool isGetExtralArrow ;

    /// <summary>
    /// Makes the countdown sound in RefreshLastTime play only once, when two seconds or fewer
    /// remain.
    /// </summary>
    protected bool isCutdown;

	void Awake ()
	{
		AwakeProc ();
	}

	/// <summary>
	/// Wires scene references before any Start runs; the pause panel lookup at the end must happen
	/// here because StartProc reads that panel's position.
	/// </summary>
	protected override void AwakeProc ()
	{
		UIBaseManager.UiInit (null,null);
		gameSenceInitor = GameObject.Find ("SenceInit").GetComponent<GameSenceInitor> ();
		isGameUiClick = false; 
		gameControl = gameSenceInitor.gameController.GetComponent<GameControl> ();
		//get screen wide and high
		sizeScreen.x = Screen.width;  
		sizeScreen.y =  Screen.height;
        passCount = 0;
        //init pause mask
        Color cl = panelMask.color;
        // Color is a struct, so the alpha is changed on a copy that is then assigned back; the
        // mask starts fully transparent.
        cl.a = 0;
        panelMask.color = cl;
        cvsGame = GameObject.Find("cvsGame");
        // Registers the game canvas with UIBaseManager so shared UI helpers can place objects on
        // it.
        UIBaseManager.SetGameUi(cvsGame.GetComponent<Canvas>());

        palPause = cvsPause.transform.Find ("palPause").gameObject;
	}
	
	// Use this for initialization
	void Start () 
	{
		StartProc ();
	}
	
	protected override void StartProc ()
	{
        // Stores the pause panel's layout position before anything moves it; ResumeGame later uses
        // its y value to send the panel back up.
        this.initPausePos = palPause.GetComponent<RectTransform>().localPosition;
		InitPauseBorder ();
        reflushPauseBoder();
        reflushFinishBoder();
		//刷新自己头像
		LoadSelfHead ();
		//加载游戏界面
		LoadGameBorder ();
		//检查测试装备的刷新
		CheckIsTryEquip ();
		//道具面板
		InitPropPal ();
		//检查第几关是否有宝箱
		CheckHasChest();
		//tips
		ShowTips();

		// Shows the banner at the top and resets the rank refresh counters for the new level.
		GameSDKManager.s_instance.ShowBannerToTop (true);
		rankRefreshCount = 0;
		isBeginRefreshTotalRank=false;

		// Cleared so that the first native ad request of this level can go through.
		isShowNative=false;

		ShowGuid ();
	}


	/// <summary>
	/// Guides appear only in training mode, each on its own level (4 wind, 5 distance, 8 skill),
	/// and only while the unlocked training level has not passed that level. For example, replaying
	/// level 4 after unlocking level 6 shows no guide, because 6 &lt;= 4 is false.
	/// </summary>
	protected virtual void ShowGuid(){
		if (GameDataManager.gameMode == GameMode.train) {
			//显示风力
			if(GameDataManager.curTrainLevel == 4 && GameDataManager.GetUnlockTrainLev()<=4){
				ShowWindGuid();
			}
			//显示距离
			if(GameDataManager.curTrainLevel == 5 && GameDataManager.GetUnlockTrainLev()<=5 ){
				ShowDistanceGuid();
			}
			//显示技能说明
			if(GameDataManager.curTrainLevel == 8  && GameDataManager.GetUnlockTrainLev()<=8){
				ShowSkillGuid();
			}
		}
	}

	//技能guid
	public void ClickBtnOverSkillGuid(){
		// A manual close runs the same end step as the timer and then stops the timer; stopping by
		// name works only because the coroutine was started with the same string.
		OverSkillGuidProc ();
		StopCoroutine ("OverSkillGuid");
	}
	
	public void ClickBtnOverWindGuid(){
		OverWindGuidProc ();
		StopCoroutine ("OverWindGuid");
	}
	
	public void ClickBtnOverDistanceGuid(){
		OverDistanceGuidProc ();
		StopCoroutine ("OverDistanceGuid");
	}

	#region  Guid

	/// <summary>
	/// Unlike the other guides, its closing coroutine is started by reference with a fixed 5-second
	/// wait, so a string-based StopCoroutine cannot cancel it.
	/// </summary>
	private void ShowGiftScaleGuid(){
		// Each guide opens with ClickBtnBegan and its end step calls ClickBtnCancel, so the two
		// calls stay paired.
		ClickBtnBegan ();

		GameObject btmPromGiftScale = cvsGame.transform.Find("btmPromGiftScale").gameObject;
		btmPromGiftScale.SetActive (true);
		
		StartCoroutine (OverGiftScaleGuid ());
	}
	
	IEnumerator OverGiftScaleGuid(){
		yield return new WaitForSeconds (5f);
		
		ClickBtnCancel ();
		
		GameObject btmPromGiftScale = cvsGame.transform.Find("btmPromGiftScale").gameObject;
		btmPromGiftScale.SetActive (false);
	}
	
	private void ShowSkillGuid(){
		ClickBtnBegan ();
		
		GameObject btmPromSkill = cvsGame.transform.Find("btmPromSkill").gameObject;
		btmPromSkill.SetActive (true);
		
		StartCoroutine ("OverSkillGuid");
	}

	private void ShowWindGuid(){
		ClickBtnBegan ();
		
		GameObject btmPromSkill = cvsGame.transform.Find("btmWindPromSkill").gameObject;
		btmPromSkill.SetActive (true);
		
		StartCoroutine ("OverWindGuid");
	}

	private void ShowDistanceGuid(){
		ClickBtnBegan ();
		
		GameObject btmPromSkill = cvsGame.transform.Find("btmDistancePromSkill").gameObject;
		btmPromSkill.SetActive (true);
		
		StartCoroutine ("OverDistanceGuid");
	}
	
	
	IEnumerator OverDistanceGuid(){
		// Closes the guide after GameConfig.readGuidTime unless ClickBtnOverDistanceGuid stopped
		// this coroutine first.
		yield return new WaitForSeconds (GameConfig.readGuidTime);
		OverDistanceGuidProc ();
	}
	
	private void OverDistanceGuidProc(){
		ClickBtnCancel ();
		
		GameObject btmPromSkill = cvsGame.transform.Find("btmDistancePromSkill").gameObject;
		btmPromSkill.SetActive (false);
	}
	
	IEnumerator OverWindGuid(){
		yield return new WaitForSeconds (GameConfig.readGuidTime);
		OverWindGuidProc ();
	}
		
	private void OverWindGuidProc(){
		ClickBtnCancel ();
		
		GameObject btmPromSkill = cvsGame.transform.Find("btmWindPromSkill").gameObject;
		btmPromSkill.SetActive (false);
	}

	
	/// <summary>
	/// Shows the chest badge only when the current training stage has a chest; the icon is loaded
	/// from the quality of the chest whose id the level data gives.
	/// </summary>
	private void CheckHasChest(){
		if (GameDataManager.IsTrainStageHasChest (GameDataManager.curTrainLevel)) {
			Image palForChest =btmGameData.transform.Find("btmChest").GetComponent<Image>();
			palForChest.gameObject.SetActive(true);
			GameChestData chestData=GameChestDataManager.GetInstance().GetChestData(GameDataManager.GetGameLevData().chestid);
			
			Image imgChest=palForChest.transform.Find("imChest").GetComponent<Image>();
			imgChest.overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(chestData.quality),typeof(Sprite)) as Sprite;
		}else{
			btmGameData.transform.Find("btmChest").gameObject.SetActive(false);
		}
		
	}

	IEnumerator OverSkillGuid(){
		yield return new WaitForSeconds (GameConfig.readGuidTime);
		OverSkillGuidProc ();
	}
	
	
	public void OverSkillGuidProc(){
		ClickBtnCancel ();
		
		GameObject btmPromSkill = cvsGame.transform.Find("btmPromSkill").gameObject;
		btmPromSkill.SetActive (false);
	}
	#endregion

	/// <summary>
	/// Chooses the time-limit or arrow-limit sub-panel from gameControl.gameLimit and fills its
	/// "+N" label. If the bow's revive roll succeeds, only the free revive button is shown.
	/// Otherwise the diamond button is shown with its cost, and the ad button appears only when
	/// CanShowVideo reports a nonzero video type.
	/// </summary>
	public virtual void RefershExtralArrowBorder(){
		//箭不够了
		Button btnAdv;
		Button btnDiamon;
		Button btnRevive;
		
		Transform trArrowLimit=palPayForMoreArrow.transform.Find("arrowLimit");
		Transform trTimeLimit=palPayForMoreArrow.transform.Find("timeLimit");
		// The roll happens on every call, so each refresh of the border rolls the revive chance
		// again.
		bool isRevive=CheckIsRevive();
		
		if(gameControl.gameLimit==GameLimit.time){
			trArrowLimit.gameObject.SetActive(false);
			trTimeLimit.gameObject.SetActive(true);
			btnAdv=trTimeLimit.transform.Find("palButton").Find("btnAdv").GetComponent<Button>();
			trTimeLimit.Find("txtExtraData").GetComponent<Text>().text="+"+GameConfig.extralTime+"s";
			btnDiamon=trTimeLimit.transform.Find("palButton").Find("btnDiamond").GetComponent<Button>();
			btnRevive=trTimeLimit.transform.Find("btnRevive").GetComponent<Button>();
		}else{
			trArrowLimit.gameObject.SetActive(true);
			trTimeLimit.gameObject.SetActive(false);
			btnAdv=trArrowLimit.transform.Find("palButton").Find("btnAdv").GetComponent<Button>();
			trArrowLimit.Find("txtExtraData").GetComponent<Text>().text="+"+GameConfig.extralArrow;
			btnDiamon=trArrowLimit.transform.Find("palButton").Find("btnDiamond").GetComponent<Button>();
			btnRevive=trArrowLimit.transform.Find("btnRevive").GetComponent<Button>();
		}
		
		if(isRevive){
			btnRevive.gameObject.SetActive(true);
			btnDiamon.gameObject.SetActive(false);
			btnAdv.gameObject.SetActive(false);
		}else{
			btnRevive.gameObject.SetActive(false);
			btnDiamon.gameObject.SetActive(true);
			btnDiamon.transform.Find("txtCost").GetComponent<Text>().text=GameConfig.castForExtralArrow.ToString();
			int vedioType=GameSDKManager.s_instance.CanShowVideo();
			if(vedioType!=0){
				btnAdv.gameObject.SetActive(true);
			}else{
				btnAdv.gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		UpdateProc ();
	}

	/// <summary>
	/// Escape depends on the shoot status. On finish or success it leaves the level. While drawing
	/// an arrow it closes the top UI border, or pauses if there is none. While the target view is
	/// shown it goes back. While paused it closes the top border, or resumes if there is none. Any
	/// other status ignores the key.
	/// </summary>
	protected virtual void UpdateProc(){
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
				
			if (gameControl.getShootStatus () != ShootStatus.pause) {
				if (gameControl.getShootStatus () == ShootStatus.finish || gameControl.getShootStatus () == ShootStatus.Sucess) { 
					ClickBtnGoLogo ();
				} else if (gameControl.getShootStatus () == ShootStatus.drawArrow) {
					if (UIBaseManager.GetBorderCount () > 0) {
						UIBaseManager.PopBorder ();
					} else {
						MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
						pauseGame ();
					}
				} else if (gameControl.getShootStatus () == ShootStatus.showTarget) {
					MusicManager.PlaySoundWithEvent (SoundEvent.back);
					BackUiLayer ();
				}
			} else {
				if (UIBaseManager.GetBorderCount () > 0) {
					UIBaseManager.PopBorder ();
				} else {
					MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
					ResumeGame ();
				}
			}
		} 
	}


	protected override void LoadGameBorder ()
	{
		LoadTrainGameData ();
	}

	/// <summary>
	/// Expects the level's gameTargetList to have at least three entries; the third one's passData
	/// is the full score shown after the slash.
	/// </summary>
	private void LoadTrainGameData ()
	{	
		GameLevData gameLevData=GameDataManager.GetGameLevData();
	    txtLev.text = DescManager.GetInstance().GetTrainStageDesc(GameDataManager.curTrainLevel);
	    txtTarget.text=gameLevData.gameTargetList[0].passData.ToString();
	    txtTargetScore.text="/"+gameLevData.gameTargetList[2].passData.ToString();
		sldComplete.value=0;

		// Each marker moves right by its target's share of the bar width. With targets 10, 20 and
		// 40 on a 300-wide bar the markers move 75, 150 and 300. The shift is added to the current
		// position, so this layout must run only once per scene load.
		for (int i=1;i<=3;i++) {//初始化刻度
			
			string strObj="imgPass"+i;
			GameObject imgPassObj=palPass.transform.Find(strObj).gameObject;
			
			float movePos= gameLevData.gameTargetList[i - 1].passData / (float)gameLevData.gameTargetList[2].passData;
			movePos=movePos*(float)palPass.rectTransform.rect.width;
			
			Vector3 vecImgMove=imgPassObj.transform.localPosition;
			vecImgMove.x=vecImgMove.x+movePos;

			imgPassObj.transform.localPosition=vecImgMove;
			
		}
	
		Image imgHead=btmGameData.transform.Find("imghead").GetComponent<Image>();
		// Without the login-head option the head comes from HeadManager; with it, the image is set
		// only when GetGoogleLoginStatus is true, and otherwise keeps its current sprite.
		if (!GameConfig.isUseGoogleHead) {
			UIBaseManager.RefreshHeadImage (imgHead, HeadManager.selfHead);
		} else {
			if (GameSDKManager.s_instance.GetGoogleLoginStatus ()) {
				UIBaseManager.RefreshGoogleHeadImage (imgHead,TextrueIndex.selfHead);
			}
		}
		
	}
	
	/// <summary>
	/// Changes the sprite of the child imgTarget{index} of the mission panel and turns on its light
	/// effect, which HideObjDelay hides again after 2 seconds.
	/// </summary>
	public void RefreshMissionTargetFlag(int index){

		string strImg="imgTarget" + index;
		GameObject targetImg = palMission.transform.Find (strImg).gameObject;
		
		targetImg.GetComponent<Image>().overrideSprite = Resources.Load(UIBaseManager.GetUiSpritePath("mission/renwu_2"),typeof(Sprite)) as Sprite;
		
		GameObject flyLight=targetImg.transform.Find("tx_rw_n_wc").gameObject;
		flyLight.SetActive(true);
		StartCoroutine(UIBaseManager.HideObjDelay(2,flyLight));
	    
	}

	
	
	/// <summary>
	/// Writes passCount into the target counter of the bottom data panel.
	/// </summary>
	public void RefreshTargetComplete(){
		Image imgTagetScore=btmGameData.transform.Find("palTagetScore").GetComponent<Image>();
		Text txtTarget=imgTagetScore.transform.Find("txtTarget").GetComponent<Text>();
		txtTarget.text=passCount.ToString();
	}
	
	/// <summary>
	/// The slider animation runs only in training mode.
	/// </summary>
	void RefreshSldTarget(){
		if (GameDataManager.gameMode == GameMode.train) {
			StartCoroutine(RefreshSldProc());
		}
	}
	
    /// <summary>
    /// Returns how long RefreshSldProc takes to reach the current score at its rate of 2 slider
    /// units per second, with the score capped at the third target. For example, a value of 0.25
    /// and a score of 30 out of 40 give (0.75 - 0.25) / 2 = 0.25 seconds. The result is zero or
    /// negative when the bar is already there.
    /// </summary>
    protected float GetSldRefreshTime(int index)
    {
        float curValue = sldComplete.value;
        float value = RingsManager.totalScore <= GameDataManager.GetGameLevData().gameTargetList[2].passData ? RingsManager.totalScore : GameDataManager.GetGameLevData().gameTargetList[2].passData;
        float targetValue = (float)value / GameDataManager.GetGameLevData().gameTargetList[2].passData;
		float time=2f;
		float refreshTime=( targetValue-curValue)/time;
		return refreshTime;
		
	}
	
	/// <summary>
	/// Moves the slider linearly from its start value at 2 units per second and clamps the last
	/// step to exactly the target. If the target is not above the current value the loop never
	/// runs. For example, going from 0.25 to 0.75 takes 0.25 seconds, about 15 frames at 60 fps.
	/// </summary>
	IEnumerator RefreshSldProc(){
		float lastTime=0;
		float initValue=sldComplete.value;
		float addUnitPerSecond=2f;
		float curScore= RingsManager.totalScore <= GameDataManager.GetGameLevData().gameTargetList[2].passData ? RingsManager.totalScore : GameDataManager.GetGameLevData().gameTargetList[2].passData;
		float targetValue = (float)curScore / GameDataManager.GetGameLevData().gameTargetList[2].passData;
		float totalTime=(targetValue-initValue)/addUnitPerSecond;
		while(sldComplete.value < targetValue){
			lastTime += Time.deltaTime;
			if(lastTime>totalTime){
				lastTime=totalTime;
				sldComplete.value=initValue+lastTime*addUnitPerSecond;
				break;
			}else{
				sldComplete.value=initValue + lastTime*addUnitPerSecond;
			}
			yield return null;
		}
	}
	
	#region  游戏继续 暂停
	public override void ClickBtnPauseBegan ()
	{Debug.Log ("ClickBtnPause");
		
		ButtonClicked ();
	}
	
	/// <summary>
	/// Releasing the pause button plays the fly-in sound and then runs pauseGame.
	/// </summary>
	public override void ClickBtnPauseEnd ()
	{
		Debug.Log ("ClickBtnPauseEnd");
		CancelButtonClicked ();
		
		//暂停界面从上收下来
		MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
		pauseGame ();
	}
	
	/// <summary>
	/// After a level is passed the resume button acts as continue. With status Sucess, training
	/// moves to the finish canvas and sets gameOver, while mission goes back a UI layer. Any other
	/// status resumes play.
	/// </summary>
	public override void ClickBtnResumeEnd ()
	{
		//收pause界面
		Debug.Log ("ClickBtnResumeEnd");
		MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
		CancelButtonClicked ();
		
		if (gameControl.getShootStatus () == ShootStatus.Sucess) {
			if (GameDataManager.gameMode == GameMode.train) {
				gameControl.CheckHasAsync ("cvsTrainFinish");
				gameControl.setShootStatus (ShootStatus.gameOver);
			} else if (GameDataManager.gameMode == GameMode.mission) {
				BackUiLayer ();
			}
		} else {
			ResumeGame ();
		}
	}
	
	//游戏暂停
	protected override void pauseGame ()
	{
		// The current status is saved before pause is set, so resumeStatus in ResumeGame can
		// restore it; reversing these two lines would save pause itself.
		gameControl.saveBefStatus ();
		gameControl.setShootStatus (ShootStatus.pause);
		gameControl.targetsControl.PauseTargetsMove ();
		DarkBackgroud (panelMask);

		reflushPauseBoder ();
		btnPauseGame.gameObject.SetActive (false);
		MoveToCenter (palPause);

		// Release builds request the pause interstitial, except while the unlocked training level
		// is 6 or lower, or on training level 9.
		if (GameConfig.platformType == PlatformType.andirodRelease ||
		    GameConfig.platformType == PlatformType.iosRelease) {

			if(GameDataManager.GetUnlockTrainLev()<=6){
				Debug.LogWarning("not showInterstitial");
				return;
			}
			if(GameDataManager.curTrainLevel==9){
				Debug.LogWarning("not showInterstitial");
				return;
			}
			Debug.Log("call ShowPauseInterstitial");
			GameSDKManager.s_instance.ShowPauseInterstitial ();

		} 
	}
    /// <summary>
    /// Clears the cancel flag and schedules ShowNativeAdvPause by name. ResumeGame and BackUiLayer
    /// set isCancleNative, so a scheduled call that fires after the player has left the pause does
    /// nothing.
    /// </summary>
    protected void ShowPauseNativeDelay(float delay) {
        isCancleNative = false;
        Invoke("ShowNativeAdvPause", delay);
    }
    public virtual void ShowNativeAdvPause() {
        // Shows the ad only if none is already showing, the game is still paused, and the
        // scheduled call was not cancelled.
        if (isShowNative||gameControl.getShootStatus() !=ShootStatus.pause||isCancleNative) {
            return;
        }

        isShowNative = true;
        Image imgNativeAdv = palPause.transform.Find("palNative").GetComponent<Image>();
        UIBaseManager.ShowNativeAdv(imgNativeAdv, cvsPause.GetComponent<Canvas>());
    }

    #region show native finish
    /// <summary>
    /// Finish-panel version of the delayed native ad. It checks only the shown and cancelled flags,
    /// not the shoot status, and places the ad in palFinish's palNative slot.
    /// </summary>
    protected void ShowFinishNativeDelay(float delay) {
        isCancleNative = false;
        Invoke("ShowFinishNativeAdv", delay);
    }
    public  void ShowFinishNativeAdv() {

        if (isShowNative || isCancleNative) {
            return;
        }
        isShowNative = true;
        Image imgNativeAdv = palFinish.transform.Find("palNative").GetComponent<Image>();
        UIBaseManager.ShowNativeAdv(imgNativeAdv, cvsPause.GetComponent<Canvas>());
    }
    #endregion

    /// <summary>
    /// Same guard as ShowFinishNativeAdv, but the ad goes into the pause panel's palNative slot.
    /// </summary>
    public override void ShowNativeAdv() {
        if (isShowNative || isCancleNative) {
            return;
        }
        isShowNative = true;
        Image imgNativeAdv = palPause.transform.Find("palNative").GetComponent<Image>();
        UIBaseManager.ShowNativeAdv(imgNativeAdv, cvsPause.GetComponent<Canvas>());
    }

	//游戏暂时中显示目标
	public void ShowGameTarget(){
		// Like pauseGame, it saves the status and stops the targets, but it sets showTarget so
		// that Escape goes back instead of resuming, and it opens no pause panel.
		gameControl.saveBefStatus ();
		gameControl.setShootStatus (ShootStatus.showTarget);
		gameControl.targetsControl.PauseTargetsMove ();
		btnPauseGame.gameObject.SetActive (false);

	}
	//游戏开始
	public override void BeginGame ()
	{
		// Restarts target movement and warns the player if the bow starts outside its allowed
		// range.
		gameControl.targetsControl.ResumeTargetsMove ();

		if(!gameControl.isBowInRange){
			BowOutRangePrompt ();
		}
	}

	/// <summary>
	/// Fades the warning text to transparent over 1.5 seconds and restarts the fade, 100 times,
	/// which gives about 150 seconds of blinking unless StopBowOutRangePrompt runs first.
	/// </summary>
	public void BowOutRangePrompt(){
		palOutRange.SetActive (true);
		Text txtPrompt=palOutRange.transform.Find("txtOuRange").GetComponent<Text>();
		Tweener twGradual=txtPrompt.DOFade(0f, 1.5f);
		twGradual.SetLoops(100);

	}

	public void StopBowOutRangePrompt(){
		// The panel is destroyed rather than hidden, so it cannot be shown again in this scene.
		Destroy (palOutRange);
	}


	private void KillShopTween(){
		Button btnShop=palFinish.transform.Find("btnShop").GetComponent<Button>();
		// Passing false stops the tweens where they are instead of jumping them to their end
		// values.
		btnShop.transform.DOKill (false);
	}

	//shop按钮动作
	private void HeartbeatForShop(){
		// Makes one pulse: scale up to 1.2 in 0.2 seconds, back to 1 in 0.4 seconds, then
		// KillShopTween clears any tweens left on the button.
		Button btnShop=palFinish.transform.Find("btnShop").GetComponent<Button>();
		Sequence s = DOTween.Sequence ();
		
		Tweener t1 = btnShop.transform.DOScale (1.2f, 0.2f).SetEase (Ease.Linear);
		Tweener t2 = btnShop.transform.DOScale (1.0f, 0.4f).SetEase (Ease.Linear);
		s.Append (t1);
		s.Append (t2);
		s.OnComplete (new TweenCallback(KillShopTween));

	}

	//游戏结束
	public override void FinishPassTargetGame (){
		// Darkens the game, refreshes and centers the finish panel; which buttons stay visible
		// depends on the result.
		DarkBackgroud (panelMask);
		reflushFinishBoder(); 
		btnPauseGame.gameObject.SetActive (false);
		MoveToCenter (palFinish);
		ShowTips();
		// On failure, continue is hidden. One second later, mission mode either pushes a try-out
		// equipment offer or requests the fail interstitial (key 2). The shop button pulses if
		// this finish panel has one.
		if (gameControl.getShootStatus () == ShootStatus.Fail) {
			btnContinue.gameObject.SetActive (false);
			StartCoroutine(PushEquipOrShowInterstitialDelay(2));

			Transform goShop=cvsPause.transform.Find("palFinish").Find("btnGoShop");
			if(goShop!=null){
                PlayShopScale();
			}

        } else {
			// In training, continue is hidden on the last level. In mission mode continue is the
			// only way on, because the restart, logo and shop buttons are hidden.
			if (GameDataManager.gameMode == GameMode.train) {
				if(GameDataManager.curTrainLevel>=GameDataManager.totalTrainLevel){
					btnContinue.gameObject.SetActive (false);
				}else{
					btnContinue.gameObject.SetActive (true);
				}
			} else if (GameDataManager.gameMode == GameMode.mission) {
				btnContinue.gameObject.SetActive(true);
				
				GameObject btnRestart=cvsPause.transform.Find("palFinish").Find("btnRestart").gameObject;
				GameObject btnNext=cvsPause.transform.Find("palFinish").Find("btnGotoLogo").gameObject;
				Transform trGoShop=cvsPause.transform.Find("palFinish").Find("btnGoShop");
				if(trGoShop != null){
					GameObject btnGoShop=trGoShop.gameObject;
					btnGoShop.SetActive(false);
				}
				
				btnRestart.SetActive(false);
				btnNext.SetActive(false);
			}
			
		    if(GameDataManager.GetUnlockTrainLev()<=6){
				Debug.LogWarning("not showInterstitial");
				return;
			}
			if(GameDataManager.curTrainLevel==9){
				Debug.LogWarning("not showInterstitial");
				return;
			}

        }
	}

    /// <summary>
    /// Each cycle grows to 1.2 over 0.6 seconds, shrinks back over 0.6 seconds and waits 1 second,
    /// so one cycle is 2.2 seconds, repeated 1000 times.
    /// </summary>
    protected void PlayShopScale() {
        Image imgGoShop = cvsPause.transform.Find("palFinish").Find("btnGoShop").GetComponent<Image>();

        Tweener twScaleMore = imgGoShop.rectTransform.DOScale(1.2f, 0.6f);
        Tweener twScaleLittle = imgGoShop.rectTransform.DOScale(1f, 0.6f);
        Sequence sq = DOTween.Sequence();
        sq.Append(twScaleMore);
        sq.Append(twScaleLittle);
        sq.AppendInterval(1f);
        sq.SetLoops(1000);
        sq.SetAutoKill(true);
    }
	
	/// <summary>
	/// The challenge finish panel shows neither continue nor restart.
	/// </summary>
	public void FinishChallengeGame(){

		DarkBackgroud (panelMask);
		reflushFinishBoder(); 
		btnPauseGame.gameObject.SetActive (false);
		btnContinue.gameObject.SetActive (false);
		
		GameObject btnRestart=cvsPause.transform.Find("palFinish").Find("btnRestart").gameObject;
		
		btnRestart.SetActive(false);
		MoveToCenter (palFinish);

	}
	
	public void FinishChallengeNextRound(){
		DarkBackgroud (panelMask);

		btnPauseGame.gameObject.SetActive (false);
		
		Image palNextRound=cvsPause.transform.Find("palNextRound").GetComponent<Image>();
		palNextRound.gameObject.SetActive (true);
		Text txtPrompt=palNextRound.transform.Find("txtPrompt").GetComponent<Text>();
		// The round shown is curIndex + 1, so an index of 0 reads "Go to Round 1".
		txtPrompt.text="Go to Round " + (ChallengeDataManager.curIndex + 1);
		
	}

    /// <summary>
    /// Waits one second, then requests a video with the game-over event type and no handler object.
    /// </summary>
    private IEnumerator ShowVedioAdvDelay() {
        yield return new WaitForSeconds(1f);
        int videoType=GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvWhenGameOver, null, videoType);
        
    }

    /// <summary>
    /// Acts only in mission mode. CheckPush is called first, and the interstitial for the given key
    /// is requested only when CheckPush returns false; in training mode CheckPush is never called.
    /// </summary>
    private IEnumerator PushEquipOrShowInterstitialDelay(int key) {
        yield return new WaitForSeconds(1f);
		if(GameDataManager.gameMode == GameMode.mission && !tryEquipPush.CheckPush())
		{
			showInterstitial(key);
		}
    }

    /// <summary>
    /// Key 0 requests the pause interstitial, key 1 the pass one, and any other value the fail one.
    /// Nothing is requested while the unlocked training level is 5 or lower, on training level 9,
    /// or outside release builds.
    /// </summary>
    protected virtual void showInterstitial(int key) {
        if (GameDataManager.GetUnlockTrainLev() <= 5) {
            Debug.LogWarning("not showInterstitial");
            return;
        }
        if (GameDataManager.curTrainLevel == 9) {
            Debug.LogWarning("not showInterstitial");
            return;
        }

        if (GameConfig.platformType == PlatformType.andirodRelease ||
            GameConfig.platformType == PlatformType.iosRelease) {
            if (key == 0) {
                GameSDKManager.s_instance.ShowPauseInterstitial();
            }
            else if (key == 1) {
                GameSDKManager.s_instance.ShowPassInterstitial();
            }
            else {
                GameSDKManager.s_instance.ShowFailInterstitial();
            }
        }
    }


    /// <summary>
    /// Same key mapping after a one-second wait, but without the level checks.
    /// </summary>
    IEnumerator ShowInterstitialDelay(int key) {
        yield return new WaitForSeconds(1f);

        if (GameConfig.platformType == PlatformType.andirodRelease ||
           GameConfig.platformType == PlatformType.iosRelease) {
            if (key == 0) {
                GameSDKManager.s_instance.ShowPauseInterstitial();
            }
            else if (key == 1) {
                GameSDKManager.s_instance.ShowPassInterstitial();
            }
            else {
                GameSDKManager.s_instance.ShowFailInterstitial();
            }
          
		}

    }
	
	/// <summary>
	/// Empty in this class; InitPauseBorder and InitTargetBorder call it, so an override decides
	/// what goes into the given target panel.
	/// </summary>
	protected virtual void SetTargetBorder(Image palTarget){
		
	}
	
	/// <summary>
	/// Writes the best challenge rings and best round into the palGameTarget panel of the target
	/// canvas.
	/// </summary>
	private void SetChallegeBeginBorder(Image palTarget){
		int chalRings = ChallengeDataManager.GetChallengeBestRings ();
		int round = ChallengeDataManager.GetChallengeBestRound ();
		
		GameObject palTip = cvsTarget.transform.Find ("palGameTarget").gameObject;
		
		Text txtChallengeRingsData = palTip.transform.Find ("txtHistoryData").gameObject.GetComponent<Text> ();
		txtChallengeRingsData.text = chalRings.ToString ();
		
		Text txtChallengeRoundData = palTip.transform.Find ("txtHistoryRoundData").gameObject.GetComponent<Text> ();
		txtChallengeRoundData.text = round.ToString ();
		
	}
	
	protected void InitPauseBorder(){
		SetTargetBorder(palTargetInPause);
	}
	
	/// <summary>
	/// In training it also shows this stage's record and "Level N"; mission only calls
	/// SetTargetBorder, and challenge writes nothing.
	/// </summary>
	private void InitTargetBorder(){
		GameObject palTip = cvsTarget.transform.Find ("palGameTarget").gameObject;
		if (GameDataManager.gameMode == GameMode.train) {
			SetTargetBorder(palTargetInTarget);
			//历史记录
			int hesRcd=GameDataManager.GetTrainHisRcd(GameDataManager.curTrainLevel);
			Text txtHestoryData = palTip.transform.Find ("txtHistoryData").gameObject.GetComponent<Text> ();
			txtHestoryData.text = hesRcd.ToString ();
			txtLevel.text="Level "+GameDataManager.curTrainLevel;
		} else if (GameDataManager.gameMode == GameMode.mission) {
			SetTargetBorder(palTargetInTarget);
		}else if(GameDataManager.gameMode == GameMode.challenge){
			
		} 
	}
	
	private void RefreshChallengeFinishBoder(){
		// The finish details are filled only when the challenge ended in success.
		if (gameControl.getShootStatus()!=ShootStatus.Sucess) {
			return;
		}
		
		Text txtTest= palTargetInFinish.transform.Find("txtRingsData").GetComponent<Text>();
		txtTest.text=ChallengeDataManager.curRings.ToString();
		Text txtReward= palTargetInFinish.transform.Find("txtAwardData").GetComponent<Text>();
		
		int reward=ChallengeDataManager.BalanceReward();
		
		txtReward.text=reward.ToString();
		
		int roundIndex=ChallengeDataManager.curIndex+1;
		Text txtRound= palTargetInFinish.transform.Find("txtRoundData").GetComponent<Text>();
		txtRound.text=roundIndex.ToString();
		
		Text txtArrow= palTargetInFinish.transform.Find("txtArrowCount").GetComponent<Text>();
		txtArrow.text=ChallengeDataManager.totalArrowCounts.ToString();
		
		if(ChallengeDataManager.IsBreakRecord()){
			
			Image imgNewRec=palTargetInFinish.transform.Find("imgNewRecord").GetComponent<Image>();
			imgNewRec.gameObject.SetActive(true);
		}
		
		Text txtBestRings= palTargetInFinish.transform.Find("txtBestRingsData").GetComponent<Text>();
		txtBestRings.text=ChallengeDataManager.GetChallengeBestRings().ToString();
			
		Text txtRank= palTargetInFinish.transform.Find("txtRankData").GetComponent<Text>();
		txtRank.text=ChallengeDataManager.rank.ToString();
		
		Image palRank= palTargetInFinish.transform.Find("palRank").GetComponent<Image>();
		int newBestRank=ChallengeDataManager.GetChallengeBestRank();
		//第一次进入的时候
		if(newBestRank==0){
			newBestRank=GameConfig.defaultRank;
		}
		
		// A lower rank number is better. With a best of 120 and a new rank of 85, the rise label
		// reads "+35", 85 is saved as the new best, and 85 is shown below.
		if(ChallengeDataManager.rank<newBestRank){
			
			palRank.gameObject.SetActive(false) ;


				int riseValue=0;
				riseValue=newBestRank-ChallengeDataManager.rank;
				
				palRank.transform.Find("txtRiseData").GetComponent<Text>().text="+"+riseValue.ToString();
				
				newBestRank=ChallengeDataManager.rank;
				ChallengeDataManager.SaveChallengeBestRank(newBestRank);
			
		}else{
			palRank.gameObject.SetActive(false);
		}
		
		Text txtBestRank= palTargetInFinish.transform.Find("txtBestRankData").GetComponent<Text>();
		txtBestRank.text=newBestRank.ToString();
		
		
	}
	
	private void RefreshChallengeRoundBoder(){
		// Sets the heading of the next-round panel to "ROUND " plus curIndex + 1.
		Image palNextRound=cvsPause.transform.Find("palNextRound").GetComponent<Image>();
		Text txtRings= palNextRound.transform.Find("txtResult").GetComponent<Text>();
		int roundIndex=ChallengeDataManager.curIndex+1;
		txtRings.text="ROUND "+roundIndex;
		
	}
	
	/// <summary>
	/// Empty here; StartProc and the finish methods call it, so an override fills the finish panel.
	/// </summary>
	protected virtual void reflushFinishBoder(){
	}
	
	/// <summary>
	/// The heading is PASSED, FAILED or PAUSE. The flag passed to IsPassTarget is true on success
	/// or failure and false for pause or any other status. Each passed target gets its tick sprite;
	/// a target that is not passed keeps the sprite it already had.
	/// </summary>
	protected void ReflushPauseBoderForPassTarget(){
		bool isFailedOrEnd = true;
		if (gameControl.getShootStatus()==ShootStatus.Sucess) {
			txtResult.text="PASSED";
		}else if(gameControl.getShootStatus()==ShootStatus.pause){
			txtResult.text="PAUSE";
			
			isFailedOrEnd=false;
		}else if(gameControl.getShootStatus()==ShootStatus.Fail){
			txtResult.text="FAILED";
			isFailedOrEnd=true;
		}else{
			txtResult.text="PAUSE";
			
			isFailedOrEnd=false;
		}

		int targetCount = GameLevTargetManager.GetTargetCount();
		for (int i = 0; i < targetCount; i++) {
			string strObj = "imgBtmTarget" + (i + 1);
			Image imgTargetPass = palTargetInPause.transform.Find(strObj).Find("imgTargetPass").gameObject.GetComponent<Image>();
			if (GameLevTargetManager.IsPassTarget(i, isFailedOrEnd)) {
				imgTargetPass.overrideSprite = Resources.Load(UIBaseManager.GetUiSpritePath("mission/renwu_2"), typeof(Sprite)) as Sprite;
			}
		}
	}
	

	/// <summary>
	/// Empty here; it runs at start, on pause, and when a mission target banner appears, so an
	/// override keeps the pause panel current.
	/// </summary>
	protected virtual void reflushPauseBoder(){
		
	}
	

	//游戏继续
	protected override void ResumeGame ()
	{
		// Cancels any scheduled native ad. If one was shown, it hides the ad and puts the banner
		// back. It then restores the status saved before the pause, resumes the targets and slides
		// the pause panel back to its start height.
		LightBackgroud (panelMask);

		isCancleNative=true;
		if(isShowNative){
			HideNativeAdv ();
			GameSDKManager.s_instance.ShowBannerToTop (true);
		}
		GameObject palPause=cvsPause.transform.Find("palPause").gameObject;
		gameControl.resumeStatus ();
		gameControl.targetsControl.ResumeTargetsMove ();
		btnPauseGame.gameObject.SetActive (true);
		
		MoveToTop (palPause,initPausePos.y);
		
	}
	
	private void resumeStatusDelay(){
		gameControl.resumeStatus ();
	}
	
	private void SetButtonClicked ()
	{
		// Sets isGameUiClick when the mouse button or the first touch goes down, and clears it on
		// mouse up or when that touch ends or is cancelled.
		if (Input.GetMouseButtonDown (0) || (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)) {
			Debug.Log ("SetButtonClicked Down");
			isGameUiClick = true;
		}
		if (Input.GetMouseButtonUp (0) || (Input.touchCount > 0 && (Input.GetTouch (0).phase == TouchPhase.Canceled
		                                                            || Input.GetTouch (0).phase == TouchPhase.Ended))) {
			Debug.Log ("SetButtonClicked Up");
			isGameUiClick = false;
		}
	}

	/// <summary>
	/// Moves the panel down by half the screen height plus half its own height, in 15 equal steps,
	/// one per frame. For example, a 1920-high screen and a 600-high panel give 1260 units, or 84
	/// per frame.
	/// </summary>
	IEnumerator MoveFrmTopToCenter (GameObject ui)
	{
		int duration = 15;
		RectTransform rTrans = ui.GetComponent<RectTransform> ();
		float unitMoveDistance = -(sizeScreen.y / 2 + rTrans.rect.height / 2) / duration;
		int test = 0;
		for (int i = 0; i < duration; i++) {
			ui.transform.Translate (new Vector3 (0, unitMoveDistance, 0));
			yield return null;
		}
		Debug.Log ("test=" + test);
	}
	
	/// <summary>
	/// Moves the panel up by the same distance and in the same 15 per-frame steps as
	/// MoveFrmTopToCenter.
	/// </summary>
	IEnumerator MoveFrmCenterToTop (GameObject ui)
	{
		RectTransform rTrans = ui.GetComponent<RectTransform> ();
		int duration = 15;
		float unitMoveDistance = (sizeScreen.y / 2 + rTrans.rect.height / 2) / duration;
		for (int i = 0; i < duration; i++) {
			ui.transform.Translate (new Vector3 (0, unitMoveDistance, 0));
			yield return null;
		}
		
	}
	
	#endregion
	
	//继续游戏
	public virtual void ClickBtnRestart ()
	{
		// Clears target progress before moving to cvsTrainFinish, so the next attempt starts with
		// no targets passed.
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		GameLevTargetManager.ResetTargetData ();

		UIBaseManager.PushAndGotoSenceCvs ("cvsTrainFinish");
	}
	//退出游戏
	public override void ClickBtnGoLogo ()
	{
		MusicManager.PlaySoundWithEvent (SoundEvent.back);
		BackUiLayer ();
	}

	/// <summary>
	/// Leaves the level. It hides the banner and any native ad, switches back to the menu music,
	/// calls CheckHasAsync for cvsTrainSelect, sends a level-exit tracking event, adds one to
	/// gameFailedTime on every exit through here, and sets gameOver.
	/// </summary>
	public override void BackUiLayer ()
	{
		GameSDKManager.s_instance.HideBanner ();
		isCancleNative=true;
		if(isShowNative){
			HideNativeAdv ();
		}
		MusicManager.StopMusic ();
		MusicManager.PlayBGM (0);
		gameControl.CheckHasAsync ("cvsTrainSelect");
		UmengTrack.Track (UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData ().umengID, string.Empty, 0, 0);
				
		GameDataManager.gameFailedTime++;
		gameControl.setShootStatus (ShootStatus.gameOver);
		
	}

	protected void DeletePassTargetShow(){
		// A destroyed GameObject converts to false, so a second call after destruction skips
		// Destroy.
		if (passTargeShow)
		{
			Destroy(passTargeShow);
		}
		
	}
	public void ShowPassMissionTarget(int index,int order){
		//目标介绍重刷
		reflushPauseBoder ();
		
		passTargeShow =  Instantiate(palPassTarget);
		passTargeShow.transform.SetParent(cvsGame.transform, false);
		
		// Banners stack upward by order, one slot per prefab height plus 10; for example, a height
		// of 60 and order 2 lift the banner by 140.
		float targetHeight = palPassTarget.GetComponent<Image>().rectTransform.rect.height+10;
		float targetWid = palPassTarget.GetComponent<Image>().rectTransform.rect.width;
		passTargeShow.transform.localPosition+=new Vector3(0,targetHeight*order,0);

		
		Text txtTarget=passTargeShow.transform.Find("txtTarget").GetComponent<Text>();

		GameTargetData gameTargetData = GameLevTargetManager.GetTargetConf (index);
		txtTarget.text=GameLevTargetManager.GetTargetDescForMission(gameTargetData);

		Vector3 methodVect = passTargeShow.transform.localPosition;
		methodVect.x += targetWid;

		Image methodBar = passTargeShow.GetComponent<Image>();
		Tweener twMove=methodBar.rectTransform.DOLocalMove(methodVect,0.3f, false);
		twMove.SetEase(Ease.OutBack);
		twMove.SetAutoKill(true);

		// The banner slides right by its own width in 0.3 seconds. At 1 second every image and
		// text in it starts a 1.5-second fade out, so the sequence ends at 2.5 seconds and the
		// banner is destroyed.
		Sequence sqTargetDesc = DOTween.Sequence ();
		
		sqTargetDesc.Append (twMove);
		
		Image[] images =  passTargeShow.GetComponentsInChildren<Image> ();
		for (int i=0; i<images.Length; i++) {
			Tweener twFade = images[i].DOFade(0, 1.5f);
			twFade.SetUpdate(true);
			twFade.SetEase(Ease.Linear);

			sqTargetDesc.Insert (1, twFade);
		}

		Text[] texts =  passTargeShow.GetComponentsInChildren<Text> ();
		for (int i=0; i<texts.Length; i++) {
			Tweener twFade = texts[i].DOFade(0, 1.5f);
			twFade.SetUpdate(true);
			twFade.SetEase(Ease.Linear);
			sqTargetDesc.Insert (1, twFade);
		}

		
		sqTargetDesc.OnComplete (new TweenCallback (DeletePassTargetShow));
		
	}
	/// <summary>
	/// 通关目标
	/// </summary>
	/// <param name="index">Index.</param>
    private IEnumerator ShowPassTargetDelay(float delay,int index) {
        // Waits until the slider reaches the marker, then another 0.1 seconds, and turns on the
        // star effect under imgPass{index+1}.
        yield return new WaitForSeconds(delay);

        string passName = "imgPass" + (index + 1);
        yield return new WaitForSeconds(0.1f);
        GameObject particle = palPass.transform.Find(passName).Find("finishatrainstar").gameObject;
        particle.gameObject.SetActive(true);
    }

    public override void ShowPassTarget(int index,int order =0){
        // Sends the pass effect to the training marker animation.
        ShowPassTrainTarget(index, order);
    }

    public void ShowPassTrainTarget(int index, int order) {

        // The delay equals the slider fill time from GetSldRefreshTime, so the star appears as the
        // bar reaches it; this relies on the fill starting at about the same moment.
        float moveTime = GetSldRefreshTime(index);
        StartCoroutine(ShowPassTargetDelay(moveTime, index));
	}
	/// <summary>
	/// Rotates to -45 degrees and back (0.15 seconds each), then scales to 2 and back (0.2 seconds
	/// each), 0.7 seconds in all. The glow child appears at 0.7 seconds, as the sequence ends, and
	/// is hidden again at 2.5 seconds.
	/// </summary>
	public void ShowPassTrainTarget1(int index,int order){
        string strObj = "imgPass" + (index + 1);
        Image img = palPass.transform.Find(strObj).GetComponent<Image>();

        Tweener twRotateLeft=img.rectTransform.DORotate(new Vector3(0,0,-45),0.15f, RotateMode.Fast);
        twRotateLeft.SetEase(Ease.Linear);
        twRotateLeft.SetDelay(0f);

        Tweener twRotateRight = img.rectTransform.DORotate(new Vector3(0, 0, -0), 0.15f, RotateMode.Fast);
        twRotateRight.SetEase(Ease.Linear);
        twRotateRight.SetDelay(0f);

        Tweener twScaleMore=img.rectTransform.DOScale(new Vector3(2f,2f,2f),0.2f);
        twScaleMore.SetEase(Ease.Linear);

        Tweener twScaleLittle = img.rectTransform.DOScale(new Vector3(1, 1, 1), 0.2f);
        twScaleLittle.SetEase(Ease.Linear);

        Sequence sq = DOTween.Sequence();

        sq.Append(twRotateLeft);
        sq.Append(twRotateRight);

		sq.Append (twScaleMore);
		sq.Append (twScaleLittle);
        sq.SetAutoKill(true);


		GameObject flyStar=img.transform.Find("tx_gkn_hqjbfaguang").gameObject;
		StartCoroutine(UIBaseManager.ShowObjDelay(0.7f,flyStar.gameObject));
		StartCoroutine(UIBaseManager.HideObjDelay(2.5f,flyStar.gameObject));

    }    


	/// <summary>
	/// Leaves for the equipment shop. It resets target and prize data, clears ads and music as
	/// BackUiLayer does, pushes cvsEquipShop and sets gameOver; unlike BackUiLayer, it does not add
	/// to gameFailedTime.
	/// </summary>
	public virtual void ClichBtnShop(){
		
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		GameLevTargetManager.ResetTargetData ();
		PrizeDataManager.ResetPrizeGameData();
		
		GameSDKManager.s_instance.HideBanner ();
		isCancleNative=true;
		if(isShowNative){
			HideNativeAdv ();
		}
		MusicManager.StopMusic ();
		MusicManager.PlayBGM (0);

		UIBaseManager.PushUiName("cvsEquipShop");
		
		UmengTrack.Track (UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData ().umengID, string.Empty, 0, 0);

		gameControl.setShootStatus (ShootStatus.gameOver);

	}
	public void ShowExtraArrowBorder(){
		// The mask covers the game while the border is open; HideExtraArrowBorder turns it off
		// again.
		palMaskGame.SetActive (true);
		UIBaseManager.ScaleInImage(palPayForMoreArrow.GetComponent<Image>());
	}
	public void HideExtraArrowBorder(){
		palMaskGame.SetActive (false);
		UIBaseManager.ScaleOutImage(palPayForMoreArrow.GetComponent<Image>());
	}
	
	protected IEnumerator UnLockGetExtralArrow(float delay){
		yield return new WaitForSeconds (delay);
		isGetExtralArrow = false;
	}
	//增加箭
	public virtual void ClickBtnPayExtraArrow(){
        // Any tap within 1.5 seconds of an accepted one returns here.
        if (isGetExtralArrow) {
            return;
        }
        isGetExtralArrow = true;
        StartCoroutine(UnLockGetExtralArrow(1.5f));
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		// ChangeDiamondOnline is passed the cost as a negative amount. When it returns false, the
		// diamond shop border opens and nothing else changes.
		if(GameDataManager.ChangeDiamondOnline(-GameConfig.castForExtralArrow)){
			//鎖定箭數
			gameControl.ReviveInArrowLimit();
			//追加箭
			ArrowCountManager amg=gameUiShow.GetComponent<ArrowCountManager>();
			// After ReviveInArrowLimit, the arrow count is set to GameConfig.extralArrow, not
			// added to the current count.
			amg.arrowCount=GameConfig.extralArrow;
			HideReviveBorder();
			RefreshArrowCountUi();

			GameSDKManager.GetInstance().FBLogBuyItem("revive", "diamond", GameConfig.payForGiftGameOnce);
		}else{
			
			UIBaseManager.PushANewBorder ("shop/IapDimondBorder", null,BorderShowMode.scaleUp);
		}
		
	}
	
	//时间增加金币
	public virtual void ClickBtnPayExtraTime(){
        if (isGetExtralArrow) {
            return;
        }
        isGetExtralArrow = true;
        StartCoroutine(UnLockGetExtralArrow(1.5f));
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		// Uses the same castForExtralArrow cost, taken through ChangeDiamond with true.
		if(GameDataManager.ChangeDiamond(-GameConfig.castForExtralArrow,true)){
			//延长时间
			gameControl.ReviveInTimeLimit();
			
			HideReviveBorder();
			RefreshArrowCountUi();

			GameSDKManager.GetInstance().FBLogBuyItem("revive", "diamond", GameConfig.payForGiftGameOnce);
		}else{
			
			UIBaseManager.PushANewBorder ("shop/IapDimondBorder",null,BorderShowMode.scaleUp);
		}
		
	}
	
	//看广告增加箭
	public virtual void ClickBtnAdvExtraArrow(){
		
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		
		// isShowVideo is set before the request and cleared only by the success or failure
		// handlers, so taps while a video is pending only play the click sound.
		if (isShowVideo) {
			return;
		}
		isShowVideo = true;
		
        int videoType=GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForMoreArrow, this, videoType);

	}
	//看广告赢了
    public virtual void ViewAdvForExtralArrow() {
        // Grants the revive for whichever limit the level uses; in arrow mode it also resets the
        // arrow count. It then closes the border and sets nextRound.
        if (gameControl.gameLimit == GameLimit.arrow) {
			gameControl.ReviveInArrowLimit();
			//追加箭
			ArrowCountManager amg=gameUiShow.GetComponent<ArrowCountManager>();
			amg.arrowCount=GameConfig.extralArrow;
			RefreshArrowCountUi();
		}else{
			gameControl.ReviveInTimeLimit();
		}
		
		HideReviveBorder();
		gameControl.setShootStatus(ShootStatus.nextRound);

        isShowVideo = false;
		UmengTrack.Track(UmengTrack.TRACK_ID.UseProp,1, "revive", string.Empty, 1, 0);
	}

    //看广告输了
    public virtual void ViewAdvForExtralArrowFailed() {
        // On failure it shows the prompt, closes the border and ends the level with finish.
        UIBaseManager.PromptViewAdvFailed(palPayForMoreArrow.gameObject);
        isShowVideo = false;
        HideReviveBorder();
        gameControl.setShootStatus(ShootStatus.finish);
    }

	//时间增加金币
	public virtual void ClickBtnAdvExtraTime(){
		
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);

		if (isShowVideo) {
			return;
		}
		isShowVideo = true;
        int videoType=GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForMoreArrow, this, videoType);
	}
	
    public virtual void ViewAdvForExtralTime() {
		// The time version of the success handler; it does not change the shoot status.
		gameControl.ReviveInTimeLimit();

		HideReviveBorder();
		isShowVideo = false;
		UmengTrack.Track(UmengTrack.TRACK_ID.UseProp,1, "revive", string.Empty, 1, 0);
	}
    public virtual void ViewAdvForExtralTimeFailed() {
        UIBaseManager.PromptViewAdvFailed(palPayForMoreArrow.gameObject);
        isShowVideo = false;
        HideReviveBorder();
        gameControl.setShootStatus(ShootStatus.finish);
    }
	
	//箭赛完了
	public void ClickBtnNotPayExtraArrow(){
		// Declining the offer ends the level by setting finish.
		HideReviveBorder();
		gameControl.setShootStatus(ShootStatus.finish);
	}
	
	/// <summary>
	/// Slides the mask image half its width to the left when on and to the right when off; a width
	/// of 80 puts it at -40 or 40. The imgClose child is shown only when off.
	/// </summary>
	public void SetBtnMask(Button button,bool isOn){
		Image imgMask=button.transform.Find("imgMask").GetComponent<Image>();
		float width=imgMask.rectTransform.rect.width;
		
		Vector3 vecBegin=imgMask.transform.localPosition;
		if(isOn){
			
			vecBegin.x=-width/2f;
		}else{
			vecBegin.x=width/2f;
		}
		imgMask.transform.localPosition=vecBegin;
		
		GameObject imgOpen=button.transform.Find("imgClose").gameObject;
		imgOpen.SetActive(!isOn);
		
		Debug.Log ("isSoundEnable="+MusicManager.isSoundEnable);
	}
	
	public void ClickBtnSoundInSet(){
		
		// Toggles the setting first, then plays the click sound.
		MusicManager.ChangeSoundEnable ();
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);

	}
	
	public void ClickBtnMusicInSet(){
		
		MusicManager.ChangeMusicEnable ();
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
	}

/// <summary>
/// 购买跳过
/// </summary>
	
public void ShowSkipPal(){
		// The OK button is enabled only when gold is at least skipDimondNeed. The panel slides to
		// y 0 over 0.5 seconds with an overshoot ease.
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
        PalSkipMask.gameObject.SetActive(true);


		Button btnOk=palPayForSkip.transform.Find("btnOk").GetComponent<Button>();
		if (GameDataManager.gold >= GameConfig.skipDimondNeed) {
			
			btnOk.interactable=true;
		}else{
			btnOk.interactable=false;
		}
		palPayForSkip.gameObject.SetActive (true);
		Tweener twMove=palPayForSkip.rectTransform.DOLocalMoveY(0,0.5f,false);
		twMove.SetEase(Ease.OutBack);
	}
	
	public void ClickSkipYes(){
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		// When the gold is taken, the current mission is marked finished and removed; the game
		// returns to cvsMissionSelect in either case.
		if(GameDataManager.ChangeGoldOnline(-GameConfig.skipDimondNeed)){

			MissionDataManager.FinishOneMission(MissionDataManager.GetCurMissionDataId());
			
			MissionDataManager.RemoveMissionAfterAward(MissionDataManager.curIndex);

		}
		
		UIBaseManager.PushAndGotoSenceCvs("cvsMissionSelect");
		
	}
	public void ClickSkipNo(){
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn);
		PalSkipMask.gameObject.SetActive(false);
		// Slides the panel back to posPalSkip.y with an ease that pulls back before moving.
		Tweener twMove=palPayForSkip.rectTransform.DOLocalMoveY(posPalSkip.y,0.5f,false);
		twMove.SetEase(Ease.InBack);
		
		
	}
	
	
	public void RefreshScoreUi(){
		// Refreshes the score display first, then animates the progress bar toward the new total.
		gameControl.senceInitor.gameInfo.transform.Find ("GameUiShow").GetComponent<RingsManager> ().RefreshUi ();
		RefreshSldTarget ();
	}

    
    public override void RefreshArrowCountUi() {
		gameUiShow.GetComponent<ArrowCountManager>().RefreshArrowCount();
	}
	
	/// <summary>
	/// After 0.5 seconds it fades in the text "Add N Arrow" on the game canvas and removes it 1.5
	/// seconds later.
	/// </summary>
	public void ShowAddArrow(int addCount){
		StartCoroutine (ShowAddArrowDelay (addCount));
	}

	private  IEnumerator ShowAddArrowDelay(int addCount){
		yield return new WaitForSeconds (0.5f);
		string strContent = "Add " + addCount + " Arrow";
		Text txtAwardArrow=UIBaseManager.TextFadeIn ("txtAwardArrow", cvsGame.transform, strContent);
		
		StartCoroutine (RemoveGmoDelay (txtAwardArrow.gameObject, 1.5f));
	}

	protected override IEnumerator RemoveGmoDelay (GameObject gameObject,float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		// Removes the given object after the delay; ShowAddArrowDelay and ShowPrize rely on this
		// to clean up their temporary UI.
		Destroy (gameObject);
		
	}

	/// <summary>
	/// 有人退出，
	/// </summary>
	public void ShowWaitAiPal(){
		// The finish button stays disabled while this panel is shown.
		Text txtPrompt=palWaitingForAi.transform.Find("txtPrompt").GetComponent<Text>();
		txtPrompt.text="         Your game is ended.\nYou are waiting other players.";
		palWaitingForAi.SetActive (true);
		palWaitingForAi.transform.Find ("btnFinishGame").GetComponent<Button> ().interactable = false;

	}

	/// <summary>
	/// Maps a ring value to a sprite path: 9 or more, 7 to 8, 5 to 6, and 0 to 4 each have their
	/// own sprite. Any negative value, including the default -1, gets the last one.
	/// </summary>
	private string GetResultBtmPath(int ring = -1) {
		StringBuilder strBuilder = new StringBuilder("UISprite/Challenge/");
		

		if (ring >= 9) {
			//土豪
			strBuilder.Append("archery_phb_17");
		} else if(ring<=8&&ring>=7){
			//高手
			strBuilder.Append("archery_phb_18");
		}else if (ring<=6&&ring >=5) {
			//射手
			strBuilder.Append("archery_phb_19");
		}else if (ring<=4&&ring >=0) {
			//新手
			strBuilder.Append("archery_phb_21");
		} else {
			//必须有结果
			strBuilder.Append("archery_phb_16");
		}
		
		return strBuilder.ToString();
	}

	private void RefreshSelfHead(Image headImage) {
		// Builds a sprite that covers the whole downloaded texture with a centered pivot; it does
		// nothing until a download has succeeded.
		if (selfTexture != null) {
			headImage.sprite = Sprite.Create (selfTexture, new Rect (0, 0, selfTexture.width, selfTexture.height), new Vector2 (0.5f, 0.5f));
		}
	}

	/// <summary>
	/// Overridden with an empty body; the head image for this screen is set in LoadTrainGameData.
	/// </summary>
	protected override void LoadSelfHead() {
	}

	
	public void DownloadTextrue(string url){
		StartCoroutine (GETTexture (url));
	}

	/// <summary>
	/// Yields until the download finishes. An error or a null texture is only logged; otherwise
	/// selfTexture is replaced. No image is refreshed here.
	/// </summary>
	IEnumerator GETTexture(string picURL)
	{
		WWW wwwTexture = new WWW(picURL);
		//等待返回结果  
		yield return wwwTexture;
		
		//判断下载是否成功  
		if (wwwTexture.error != null) 
		{  
			Debug.Log("error :" + wwwTexture.error);  
		}  
		else  
		{  
			//图片下载到本地  
			Texture2D texture = wwwTexture.texture ;
			if(texture==null){
				Debug.Log("error : load head image failed");   
			}else{
				selfTexture = texture;
			}
		}  
	}


    public override void ShowFinishTrainProc(bool isFinish) {

        // Only a finished level whose result is a pass with all three stars gets the perfect
        // panel; anything else gets the normal finish prompt.
        if (isFinish &&GameLevTargetManager.result && GameLevTargetManager.starCount == 3) {
            StartCoroutine(ShownPerfectFinishTrain());
            return;
        }
        StartCoroutine(ShownFinishTrain());
      
    }

    private IEnumerator ShownPerfectFinishTrain() {
        yield return null;
        perfectComplete.gameObject.SetActive(true);
    }

    private IEnumerator ShownFinishTrain() {
        // Hides the finish image and fades the prompt panel in over 0.5 seconds. After 0.2 seconds
        // the image appears at 1.8 times its size and shrinks to normal over 0.3 seconds.
        Image imgFinish = palFinishProm.transform.Find("imgFinish").GetComponent<Image>();

        imgFinish.gameObject.SetActive(false);
        palFinishProm.gameObject.SetActive(true);
        Tweener twFadeOut = palFinishProm.DOFade(1, 0.5f);
        twFadeOut.SetEase(Ease.InQuad);
        twFadeOut.SetAutoKill(true);
        yield return new WaitForSeconds(0.2f);
        imgFinish.gameObject.SetActive(true);
        imgFinish.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        Tweener twScale = imgFinish.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        twScale.SetEase(Ease.InQuad);
        twScale.SetAutoKill(true);
    }


    /// <summary>
    /// Press and release handlers for the revive-border buttons follow: each finds its button in
    /// the arrow-limit or time-limit sub-panel and calls MakeBtnScale with true on press and false
    /// on release.
    /// </summary>
    public void ClickBtnAdvExtralArrowBegan() {
        Button btnAdv = palPayForMoreArrow.transform.Find("arrowLimit").Find("palButton").Find("btnAdv").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnAdv, true);
    }

    public void ClickBtnAdvExtralArrowCancle() {
        Button btnAdv = palPayForMoreArrow.transform.Find("arrowLimit").Find("palButton").Find("btnAdv").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnAdv, false);
    }

    public void ClickBtnPayExtralArrowBegan() {
        Button btnPay = palPayForMoreArrow.transform.Find("arrowLimit").Find("palButton").Find("btnDiamond").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnPay, true);
    }

    public void ClickBtnPayExtralArrowCancle() {
        Button btnPay = palPayForMoreArrow.transform.Find("arrowLimit").Find("palButton").Find("btnDiamond").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnPay, false);
    }

    public void ClickBtnAdvExtralTimeBegan() {
        Button btnAdv = palPayForMoreArrow.transform.Find("timeLimit").Find("palButton").Find("btnAdv").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnAdv, true);
    }

    public void ClickBtnAdvExtralTimeCancle() {
        Button btnAdv1 = palPayForMoreArrow.transform.Find("timeLimit").Find("palButton").Find("btnAdv").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnAdv1, false);
    }


    public void ClickBtnPayExtralTimeBegan() {
        Button btnPay = palPayForMoreArrow.transform.Find("timeLimit").Find("palButton").Find("btnDiamond").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnPay, true);
    }

    public void ClickBtnPayExtralTimeCancle() {
        Button btnPay = palPayForMoreArrow.transform.Find("timeLimit").Find("palButton").Find("btnDiamond").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnPay, false);
    }

    public override void ShowHitErrorGift() {
        // Forwards the hit-error effect to the gift change object; ShowHitErrorBottle does the
        // same for the bottle object.
        giftChange.ShowHitErrorGift();
    }

    public override void ShowHitErrorBottle() {
        bottleChange.ShowHitErrorGift();
	}

	protected override GameObject GetGameDataBorder(){
		return btmGameData.gameObject;
	}


    public IEnumerator RefreshScoreDelay(float delay) {
        // Refreshes the arrow count display after the delay.
        yield return new WaitForSeconds(delay);
            gameUiShow.GetComponent<ArrowCountManager>().RefreshArrowCount();
    }

    public void AddExtralArrowAndRefresh(int addCount) {
        // Sends the extra-arrow icon flying to the arrow counter, and refreshes the count after
        // the same 0.8 seconds passed to the fly call.
        UIBaseManager.CreateFlyToTargetObj("equipchrct/extralArrow", btmGameData.transform.Find("imgArrow").gameObject, this, string.Empty, cvsGame.transform, 0.8f, true);
        StartCoroutine(RefreshScoreDelay(0.8f));
    }

    public void AddExtralPoint(int addCount) {
        string desc = DescManager.GetInstance().ExtralPointDesc(addCount);
        // Same flight-then-refresh pattern, aimed at the score panel and labelled with the
        // extra-point description.
        UIBaseManager.CreateFlyToTargetObjNoScale("equipchrct/extralScore", btmGameData.transform.Find("palScore").gameObject, this, desc, cvsGame.transform, 0.8f, true);
        StartCoroutine(RefreshScoreDelay(0.8f));
    }


    public override void ShowPrize(PrizeInfo prizeInfo) {
        // Builds the prize popup on the game canvas, moves it up 100 over 0.5 seconds, and removes
        // it after 2 seconds.
        GameObject awardShow = ResourceManager.CreateUiObj("btmPrizeAward");
        awardShow.transform.SetParent(cvsGame.transform, false);

        GameObject prizeShow = awardShow.transform.Find("prizeShow").gameObject;
        SetSmallPrizeInfo(prizeShow, prizeInfo);
        UIBaseManager.TextBtmMoveUp(awardShow.GetComponent<Image>(), 100, 0.5f);
        StartCoroutine(RemoveGmoDelay(awardShow, 2f));
    }
    public void BeginRefreshTrainingLastTime() {
		// Replaces the arrow counter with the countdown: it shows the full time in yellow, starts
		// the RefreshLastTime polling after 0.2 seconds, and pops the countdown in from zero scale
		// with an overshoot ease.
		btmGameData.transform.Find ("imgArrow").gameObject.SetActive (false);
		btmGameData.transform.Find ("txtArrowCount").gameObject.SetActive (false);

        imgCutdown.gameObject.SetActive(true);
        txtCutdown = imgCutdown.transform.Find("txtCutdown").GetComponent<Text>();
		txtCutdown.text=GameDataManager.GetGameLevData().cutDownTime.ToString();
        txtCutdown.color=new Color(1, 216/255.0f, 0, 1);
        
        Invoke("RefreshLastTime",0.2f);
		
		
		imgCutdown.transform.localScale = new Vector3 (0, 0, 0);
        Tweener twScaleOut= imgCutdown.rectTransform.DOScale(new Vector3(1,1,1),0.5f);
		twScaleOut.SetEase (Ease.OutBack);
		
    }

    protected IEnumerator RushProm(float delay) {
        // Moves the countdown image to its parent's local origin over 1 second after the delay,
        // the same move TimeFlyProm makes.
        yield return new WaitForSeconds(delay);

		Tweener twImgTime= imgCutdown.transform.DOLocalMove(new Vector3(0,0,0),1f,false);
    }


    protected virtual void RefreshLastTime() {
        // Remaining whole seconds are the level time minus elapsed, floored and clamped at 0.
        // Yellow is used from half the time up, orange from 5 seconds, and red below that. For
        // example, 30 minus 17.6 gives 12: below 15 but at least 5, so orange. The method then
        // reschedules itself every 0.2 seconds.
        int lastTime = Mathf.FloorToInt(GameDataManager.GetGameLevData().cutDownTime - gameControl.lastCutDownTime);
        if (lastTime < 0) {
            lastTime = 0;
        }
        txtCutdown.text = lastTime.ToString();

        if (lastTime >=(GameDataManager.GetGameLevData().cutDownTime/2f) ) {
            txtCutdown.color=new Color(1, 216/255.0f, 0, 1);
        } else if (lastTime >= 5f) {
            txtCutdown.color = new Color(233 / 255.0f, 111 / 255.0f, 0, 1);
        } else {
            // The isTimeCritical flag on gameControl makes the red warning flash start only once.
            if (!gameControl.isTimeCritical) {
                gameControl.isTimeCritical = true;
                AimTimeCritica();
            }
            txtCutdown.color = new Color(1, 0, 0, 1);
            if (lastTime <= 2 && !isCutdown) {
                isCutdown = true;
                MusicManager.PlaySoundWithEvent(SoundEvent.cutdown);
            }
        }

        Invoke("RefreshLastTime", 0.2f);
    }
    /// <summary>
    /// One fade in and one fade out of 0.375 seconds each, repeated 7 times, flashes the overlay
    /// for 5.25 seconds.
    /// </summary>
    public void AimTimeCritica() {
        imgTimeOutFade.gameObject.SetActive(true);
        Tweener twFadeIn = imgTimeOutFade.DOFade(1f, 0.375f);
        twFadeIn.SetEase(Ease.OutQuad);
        Tweener twFadeOut = imgTimeOutFade.DOFade(0f, 0.375f);
        twFadeOut.SetEase(Ease.OutQuad);
        Sequence sq = DOTween.Sequence();
        sq.Append(twFadeIn);
        sq.Append(twFadeOut);
        sq.SetLoops(7);
        sq.SetAutoKill(true);
	}
    public override void AddExtralTime(int addTime) {
        // Sends a "+N" label flying to the countdown offset marker.
        string desc = "+"+addTime;
        UIBaseManager.CreateFlyToTargetObjNoScale("equipchrct/extralTime", btmGameData.transform.Find("offsetCutDown").gameObject, this, desc, cvsGame.transform, 0.8f, true);
    }

	public override void ReadyForGame(){
		// Starts the ready sequence and, 2 seconds later, moves the countdown to the center of its
		// parent.
		StartCoroutine(PlayGameReady());
        StartCoroutine(TimeFlyProm(2f));
    }

    protected IEnumerator TimeFlyProm(float delay) {
        yield return new WaitForSeconds(delay);

        Tweener twImgTime= imgCutdown.transform.DOLocalMove(new Vector3(0,0,0),1f,false);

    }
    public void ClickBtnReviveExtralArrowBegan() {
        Button btnRevive = palPayForMoreArrow.transform.Find("arrowLimit").Find("btnRevive").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnRevive, true);
    }

    public void ClickBtnReviveExtralArrowCancle() {
        Button btnRevive = palPayForMoreArrow.transform.Find("arrowLimit").Find("btnRevive").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnRevive, false);
    }

    //增加箭
    public virtual void ClickBtnReviveExtraArrow() {
        // Free revive after a successful roll: it uses the same debounce and arrow reset as the
        // diamond purchase but takes no currency.
        if (isGetExtralArrow) {
            return;
        }
        isGetExtralArrow = true;
        StartCoroutine(UnLockGetExtralArrow(1.5f));
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
            //鎖定箭數
            gameControl.ReviveInArrowLimit();
            //追加箭
            ArrowCountManager amg = gameUiShow.GetComponent<ArrowCountManager>();
            amg.arrowCount = GameConfig.extralArrow;
            HideReviveBorder();
            RefreshArrowCountUi();
    }


    public void ClickBtnReviveExtralTimeBegan() {
        Button btnRevive = palPayForMoreArrow.transform.Find("timeLimit").Find("btnRevive").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnRevive, true);
    }

    public void ClickBtnReviveExtralTimeCancle() {
        Button btnRevive = palPayForMoreArrow.transform.Find("timeLimit").Find("btnRevive").GetComponent<Button>();
        UIBaseManager.MakeBtnScale(btnRevive, false);
    }

    //时间增加金币
    public virtual void ClickBtnReviveExtraTime() {
        // Free time revive, with the same debounce and no currency taken.
        if (isGetExtralArrow) {
            return;
        }
        isGetExtralArrow = true;
        StartCoroutine(UnLockGetExtralArrow(1.5f));
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
            //延长时间
            gameControl.ReviveInTimeLimit();

            HideReviveBorder();
            RefreshArrowCountUi();
    }
	

    protected bool CheckIsRevive() {
        // Only a bow with the revive characteristic can roll. For example, a chance of 0.3
        // succeeds when the random value is 0.3 or less, about 30 percent of the time.
        EquipData equipData = EquipDataManager.GetCurEquipData(EquipType.bow);
        if (equipData.chrct == EquipCharacteristic.revive) {
            float randValue = UnityEngine.Random.Range(0f, 1f);
            if (randValue <= EquipDataManager.GetEquipChrctChance(equipData)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same button layout as RefershExtralArrowBorder, but inside palPayForChest, and it also sets
    /// the title chest icon from the level's chest quality.
    /// </summary>
    public virtual void RefershExtralChestBorder() {
        //箭不够了
        Button btnAdv;
        Button btnDiamon;
        Button btnRevive;

        Transform trArrowLimit = palPayForChest.transform.Find("arrowLimit");
        Transform trTimeLimit = palPayForChest.transform.Find("timeLimit");

        Image imgChestChange = palPayForChest.transform.Find("imgTitle").Find("imgChestt").GetComponent<Image>();
        GameChestData configChest = GameChestDataManager.GetInstance().GetChestData(GameDataManager.GetGameLevData().chestid);
        imgChestChange.GetComponent<Image>().overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(configChest.quality),typeof(Sprite)) as Sprite;
            bool isRevive = CheckIsRevive();
            if (gameControl.gameLimit == GameLimit.time) {
                trArrowLimit.gameObject.SetActive(false);
                trTimeLimit.gameObject.SetActive(true);
                btnAdv = trTimeLimit.transform.Find("palButton").Find("btnAdv").GetComponent<Button>();
                trTimeLimit.Find("txtExtraData").GetComponent<Text>().text = "+" + GameConfig.extralTime + "s";
                btnDiamon = trTimeLimit.transform.Find("palButton").Find("btnDiamond").GetComponent<Button>();
                btnRevive = trTimeLimit.transform.Find("btnRevive").GetComponent<Button>();
            } else {
                trArrowLimit.gameObject.SetActive(true);
                trTimeLimit.gameObject.SetActive(false);
                btnAdv = trArrowLimit.transform.Find("palButton").Find("btnAdv").GetComponent<Button>();
                trArrowLimit.Find("txtExtraData").GetComponent<Text>().text = "+" + GameConfig.extralArrow;
                btnDiamon = trArrowLimit.transform.Find("palButton").Find("btnDiamond").GetComponent<Button>();
                btnRevive = trArrowLimit.transform.Find("btnRevive").GetComponent<Button>();
            }
            if (isRevive) {
                btnRevive.gameObject.SetActive(true);
                btnDiamon.gameObject.SetActive(false);
                btnAdv.gameObject.SetActive(false);
            } else {
                btnRevive.gameObject.SetActive(false);
                btnDiamon.gameObject.SetActive(true);
                btnDiamon.transform.Find("txtCost").GetComponent<Text>().text = GameConfig.castForExtralArrow.ToString();
                int vedioType = GameSDKManager.s_instance.CanShowVideo();
                if (vedioType != 0) {
                    btnAdv.gameObject.SetActive(true);
                } else {
                    btnAdv.gameObject.SetActive(false);
                }
            }
    }

    public void ShowExtraChestBorder() {
        palMaskGame.SetActive(true);
        UIBaseManager.ScaleInImage(palPayForChest.GetComponent<Image>());
    }

    public void HideExtrChestBorder() {
        palMaskGame.SetActive(false);
        UIBaseManager.ScaleOutImage(palPayForChest.GetComponent<Image>());
    }

    public void HideReviveBorder() {
        // Closes the chest border if the level counts as passed, and the extra-arrow border
        // otherwise, so revive handlers serve both offers.
        if (!GameLevTargetManager.IsPassThisLev(true)) {
            HideExtraArrowBorder();
        }
        else {
            HideExtrChestBorder();
        }
    }

	public override void InitPropPal(){
		// Runs only when a prop panel exists. The bull's-eye button is always hidden, the no-wind
		// button appears only when the level's maxWind is nonzero, and the boom-in button is
		// always shown with its owned count.
		if (palGameProp != null) {
			btnBullEye.gameObject.SetActive (false);

            if (GameDataManager.GetGameLevData().maxWind == 0f) {
                btnNoWind.gameObject.SetActive(false);
            }
            else {
                btnNoWind.gameObject.SetActive(true);
                btnNoWind.transform.Find("imgEffecting").gameObject.SetActive(false);
                btnNoWind.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.nowind).ToString();
                CheckWindToolSale();
                CheckPromUseWind();
            }
			
			btnBoomin.gameObject.SetActive(true);
			btnBoomin.transform.Find("imgEffecting").gameObject.SetActive(false);
			btnBoomin.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.roomin).ToString();
			CheckBoominToolSale();
		}
	}
    protected void CheckPromUseWind() {
        // Training levels 4, 20, 34 and 40 highlight the no-wind button with its touch effect;
        // CloseWindProm turns the effect off.
        if (GameDataManager.curTrainLevel == 4 || GameDataManager.curTrainLevel == 20 ||
            GameDataManager.curTrainLevel == 34 || GameDataManager.curTrainLevel == 40) {
            btnNoWind.transform.Find("touchParticle").gameObject.SetActive(true);
        }
    }

    protected override void CloseWindProm()
    {
        btnNoWind.transform.Find("touchParticle").gameObject.SetActive(false);
    
    }


}
