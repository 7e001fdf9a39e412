/*
 * Specializes the shared game UI for challenge missions, with Awake, Start and Update forwarding
 * to AwakeProc, StartProc and UpdateProc. AwakeProc caches the scene initializer, game control,
 * game canvas and the pause and finish panels. StartProc then fills the finish, pause, target help
 * and head displays from the current level data, so it depends on those lookups. Per-target rows
 * are found by the names imgBtmTarget1, imgBtmTarget2 and so on, from index plus one. A countdown
 * label refreshes itself every 0.2 seconds through Invoke. Leaving for mission select or the shop
 * hides ads, switches music to BGM 0 and sets the shot status to gameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MissionUiControl : GameUiManger {

	/// <summary>
	/// Caches references and the screen size and zeroes passCount. The mask's alpha is set to 0, so
	/// the mask starts fully transparent.
	/// </summary>
	override protected void AwakeProc(){
		UIBaseManager.UiInit ();
		gameSenceInitor = GameObject.Find ("SenceInit").GetComponent<GameSenceInitor> ();
        isGameUiClick = false;
        gameControl = gameSenceInitor.gameController.GetComponent<GameControl>();
		sizeScreen.x = Screen.width;
		sizeScreen.y = Screen.height;
		passCount = 0;

		// pannelMask 设为全透
		Color maskColor = panelMask.color;
		maskColor.a = 0;
		panelMask.color = maskColor;

        cvsGame = GameObject.Find("cvsGame");
        UIBaseManager.SetGameUi(cvsGame.GetComponent<Canvas>());
        // palPause and palFinish are children of cvsPause, which must already be assigned when
        // Awake runs.
        palPause = cvsPause.transform.Find("palPause").gameObject;
		palFinish = cvsPause.transform.Find ("palFinish").gameObject;
	}

	override protected void StartProc(){
		// Records the pause panel's local position as it is at Start, before any of the setup
		// steps below run.
		initPausePos = palPause.GetComponent<RectTransform>().localPosition;
		// 初始化结束面板位置
		InitFinishBorder ();
		// 初始化暂停面板
		InitPauseBorder ();
		// 刷新暂停面板
		reflushPauseBoder ();
		// 刷新通关面板
		RefreshPassTargetFinishBoder ();
		// 读取玩家头像
		LoadSelfHead ();
		// 加载关卡数据
		LoadGameBorder ();
		// 检查试玩
		CheckIsTryEquip();
		InitPropPal ();
        // Opens the target help panel at start. PromMissionTarget then waits 1 second and starts
        // HideObjDelay on that panel with a further 1 second.
        ReflushTargetHelpBorder(true);
        StartCoroutine(PromMissionTarget(1.0f));
        GameSDKManager.s_instance.ShowBannerToTop(true);
    }

	override protected void reflushPauseBoder(){
		ReflushPauseBoderForPassTarget ();
	}

	override protected void reflushFinishBoder() {
		RefreshPassTargetFinishBoder ();
	}

	/// <summary>
	/// The result label depends on the shot status: Sucess shows PASSED in green, Fail shows FAILED
	/// in blue, and any other status shows PAUSE in white. isFail is false only in the PAUSE case,
	/// and it is passed to IsPassTarget for each target. Each passing target gets the renwu_2
	/// sprite on its imgTargetPass mark, and targetIndexVal counts those targets.
	/// </summary>
	private void RefreshPassTargetFinishBoder() {
        bool isFail = true;
		Text txtResult = palFinish.transform.Find ("txtResult").GetComponent<Text>();
		if (gameControl.getShootStatus() == ShootStatus.Sucess) {
			txtResult.text = "PASSED";
			txtResult.color = new Color (83f / 255, 255f / 255, 0 / 255, 1.0f);
		} else if (gameControl.getShootStatus() == ShootStatus.Fail) {
			txtResult.text = "FAILED";
			txtResult.color = new Color (0 / 255f, 113 / 255f, 208 / 255f, 1);
            isFail = true;
		} else {
			txtResult.text = "PAUSE";
			txtResult.color = new Color (1.0f, 1.0f, 1.0f, 1);
            isFail = false;
		}

        int targetIndexVal = 0;
        for (int i = 0, n = GameLevTargetManager.GetTargetCount();i < n; ++i) {
			int sqr = (i + 1);
			string objName = "imgBtmTarget" + sqr;
			Image imgMark = palTargetInFinish.transform.Find(objName).Find("imgTargetPass").gameObject.GetComponent <Image>();
            if (GameLevTargetManager.IsPassTarget(i, isFail))
            {
                targetIndexVal++;

                imgMark.overrideSprite = Resources.Load(UIBaseManager.GetUiSpritePath("mission/renwu_2"), typeof(Sprite)) as Sprite;
			}
		}
	}

	override protected void LoadGameBorder(){
		LoadMissionGameData ();
	}
		
	private void LoadMissionGameData(){
        GameLevData gameLevData = GameDataManager.GetGameLevData();
        
		// The challenge number is the id plus one, matching the numbering used in the mission
		// list.
		txtLev.text = "CHALLENGE" + ( gameLevData.id + 1).ToString();
		txtTarget.text = "0";
		// Only three flags exist, imgTarget1 to imgTarget3. Flag i is shown when i is within the
		// target count: with two targets, imgTarget1 and imgTarget2 are shown and imgTarget3 is
		// hidden.
		for(int i = 1; i <= 3; ++i){
			string objName = "imgTarget" + i;
			GameObject TargetFlagI = palMission.transform.Find(objName).gameObject;
			if (i <= gameLevData.gameTargetList.Count) {
				TargetFlagI.SetActive (true);
				TargetFlagI.GetComponent<Image> ().overrideSprite = Resources.Load (UIBaseManager.GetUiSpritePath ("mission/renwu_1"), typeof(Sprite)) as Sprite;
			} else {
				TargetFlagI.SetActive (false);
			}
		}

		Image imgTarget = btmGameData.transform.Find("palTagetScore").gameObject.GetComponent<Image>();
		Text txtTargetCount = imgTarget.transform.Find("txtTargetDesc2").gameObject.GetComponent<Text> ();
		// Shows the total after a slash, for example " / 2" for two targets.
		txtTargetCount.text = " / " + gameLevData.gameTargetList.Count;
		RefreshTargetComplete ();

		// 设置头像
		Image head = btmGameData.transform.Find("imghead").gameObject.GetComponent<Image>();
		// With Google heads enabled, the head is refreshed only while the Google login is active;
		// otherwise the image keeps its current sprite.
		if (!GameConfig.isUseGoogleHead) {
			UIBaseManager.RefreshHeadImage (head, HeadManager.selfHead);
		} else {
			if (GameSDKManager.s_instance.GetGoogleLoginStatus()) {
				UIBaseManager.RefreshGoogleHeadImage (head, TextrueIndex.selfHead);
			}
		}

		ResetDistanceShow(gameLevData.distBridle);
	}

	/// <summary>
	/// Hides the banner and any native ad, restarts BGM 0, runs the async check for
	/// cvsMissionSelect, tracks level event 3, adds one to gameFailedTime and finally sets the shot
	/// status to gameOver.
	/// </summary>
	public override void BackUiLayer() {
        GameSDKManager.s_instance.HideBanner();
        isCancleNative = true;
        if (isShowNative)
        {
            HideNativeAdv();
        }
		MusicManager.StopMusic ();
		MusicManager.PlayBGM (0);
		// 如果有异步载入
		gameControl.CheckHasAsync ("cvsMissionSelect");
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData().umengID, string.Empty, 0.0f, 0.0f);
        GameDataManager.gameFailedTime++;
        gameControl.setShootStatus(ShootStatus.gameOver);
    }

	protected void InitFinishBorder(){
		initFinishPos = palFinish.GetComponent<RectTransform> ().localPosition;
		// SetTargetBorder is overridden below, so the finish panel's rows are filled in pass mode.
		SetTargetBorder (palTargetInFinish);
    }

    protected override void SetTargetBorder(Image palTarget)
    {
        SetTargetBorderForPassMode(palTarget);
    }

    /// <summary>
    /// For each target i, activates row imgBtmTarget(i+1) and writes the target's description and
    /// its passData value. Rows past the target count are left unchanged.
    /// </summary>
    protected void SetTargetBorderForPassMode(Image palTarget)
    {

        for (int i = 0, n = GameLevTargetManager.GetTargetCount(); i < n; ++i)
        {
            GameTargetData gameTargetData = GameLevTargetManager.GetTargetConf(i);

            int sqr = (i + 1);
            string objName = "imgBtmTarget" + sqr;
            GameObject target = palTarget.transform.Find(objName).gameObject;
            Image imgMark = target.gameObject.GetComponent<Image>();
            target.gameObject.SetActive(true);
            Text txtTargetDesc = target.transform.Find("txtTarget").gameObject.GetComponent<Text>();
            txtTargetDesc.text = GameLevTargetManager.GetTargetDesc(gameTargetData);

            Text percent = target.transform.Find("txtTargetData").gameObject.GetComponent<Text>();
            GameTargetData gameTargetD = GameLevTargetManager.GetTargetConf(i);
            percent.text = gameTargetD.passData.ToString();
        }
    }
    /// <summary>
    /// Swaps the arrow count for the countdown and shows cutDownTime truncated to whole seconds. It
    /// then schedules the first refresh 0.2 seconds later and starts RushProm with 1.0.
    /// </summary>
    public void BeginRefreshLastTime()
    {
        excetingUi.gameObject.SetActive(true);
        txtArrowCount.gameObject.SetActive(false);
        imgCutdown.gameObject.SetActive(true);
        txtCutdown = imgCutdown.transform.Find("txtCutdown").GetComponent<Text>();
        txtCutdown.text = ((int)((MissionController)gameControl).cutDownTime).ToString();
        Invoke("RefreshLastTime", 0.2f);
        StartCoroutine(RushProm(1.0f));
    }

    protected override void RefreshLastTime()
    {
        // Remaining seconds are cutDownTime minus lastCutDownTime, floored and clamped at 0. For
        // example, 30 minus 12.7 leaves 17.3, which is shown as 17.
        int lastTime = Mathf.FloorToInt(gameControl.cutDownTime - ((MissionController)gameControl).lastCutDownTime);
        if (lastTime < 0)
        {
            lastTime = 0;
        }
        txtCutdown.text = lastTime.ToString();
        // Colour bands: at least half of cutDownTime is cyan, at least 5 seconds is yellow, and
        // anything lower is red. With cutDownTime 30, 15 and above is cyan, 5 to 14 is yellow and
        // 0 to 4 is red.
        if (lastTime >= (gameControl.cutDownTime / 2.0f))
        {
            txtCutdown.color = new Color(37f / 255, 224f / 255, 237f / 255, 1.0f);
        }
        else if (lastTime >= 5)
        {
            txtCutdown.color = new Color(233f / 255, 204f / 255, 0, 1.0f);
        }
        else
        {
            // isTimeCritical lets AimTimeCritica fire only once, on entering the red band.
            // isCutdown does the same for the cutdown sound, which plays at 2 seconds or less.
            if (!gameControl.isTimeCritical)
            {
                gameControl.isTimeCritical = true;
                AimTimeCritica();
            }
            txtCutdown.color = new Color(235f / 255, 47f / 255, 10f / 255, 1.0f);
            if (lastTime <= 2 && !isCutdown)
            {
                isCutdown = true;
                MusicManager.PlaySoundWithEvent(SoundEvent.cutdown);
            }
        }
        // Reschedules itself every 0.2 seconds whatever the remaining time, so the label holds at
        // 0 once time runs out.
        Invoke("RefreshLastTime", 0.2f);
    }

    public override void BeginGame() { 
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        gameControl.targetsControl.ResumeTargetsMove();
        if (!gameControl.isBowInRange)
        {
            BowOutRangePrompt();
        }
    }

    /// <summary>
    /// Counts the pass and refreshes the flag with index plus one, which matches the one-based flag
    /// names. The pass prompt still gets the zero-based index.
    /// </summary>
    public override void ShowPassTarget(int index, int order = 0) {
        this.passCount++;
        this.RefreshMissionTargetFlag(index + 1);
        RefreshTargetComplete();
        this.ShowPassMissionTarget(index, order);
    }

    public override void ClickBtnRestart() {
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // Target data is reset before the Loading scene is entered.
        GameLevTargetManager.ResetTargetData();
        isCancleNative = true;
        if (isShowNative)
        {
            HideNativeAdv();
        }
        SceneOperator.GotoScene("Loading");	
	}

	public void WaitingForRestart() {
        isWaitRestart = true;
		palWaitinigRestart.SetActive (true);
	}

    protected void WaitRestart() {
		// Spins the waiting icon about the negative z axis through this object's position, at 360
		// degrees per second.
		palWaitinigRestart.transform.Find("waiting").transform.RotateAround(transform.position,Vector3.forward*-1,360*Time.deltaTime);
	}

    /// <summary>
    /// Repeats the exit steps of BackUiLayer but pushes cvsEquipShop and does not add to
    /// gameFailedTime.
    /// </summary>
    public void ClickGotoShop() {
        GameSDKManager.s_instance.HideBanner();
        isCancleNative = true;
        if (isShowNative)
        {
            HideNativeAdv();
        }
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        // 如果有异步载入
        gameControl.CheckHasAsync("cvsMissionSelect");
        UIBaseManager.PushUiName("cvsEquipShop");
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData().umengID, string.Empty, 0.0f, 0.0f);
        gameControl.setShootStatus(ShootStatus.gameOver);
    }
    
	/// <summary>
	/// Toggles the help panel, with isShowTargetPercent recording whether it is open. Both branches
	/// cancel the pending button click first.
	/// </summary>
	public void ClickBtnTargetPercentHelp() {
        if (!isShowTargetPercent)
        {
            CancelButtonClicked();
            MusicManager.PlaySoundWithEvent(SoundEvent.clickPanel);
            ReflushTargetHelpBorder();
            isShowTargetPercent = true;
        }
        else
        {
            ClickBtnCloseTargetPercentHelp();
        }
    }

	public void ClickBtnCloseTargetPercentHelp () {
        CancelButtonClicked();
        MusicManager.PlaySoundWithEvent (SoundEvent.clickPanel);
		Transform btmGameData = GetGameDataBorder().transform;
		Transform palTarget = btmGameData.Find("palTarget").gameObject.transform;
		palTarget.gameObject.SetActive(false);
        isShowTargetPercent = false;

	}

	/// <summary>
	/// isShow only decides whether the panel is opened; with false, the rows are updated without
	/// showing it. A pass mark is set here and never reset. Progress is rounded over passData, so
	/// 7.6 of 10 reads "8/10".
	/// </summary>
	public void ReflushTargetHelpBorder(bool isShow = true) {
		int targetCount = GameLevTargetManager.GetTargetCount();
		Transform btmGameData = GetGameDataBorder().transform;
		Transform palTarget = btmGameData.Find("palTarget");
		if (isShow) {
			palTarget.gameObject.SetActive (true);
		}
		for(int i=0;i<targetCount;i++){
			int sqr = (i+1);
			string objName = "imgBtmTarget" + sqr;
			Transform tulTarget = palTarget.Find(objName);
			Image imgMark = tulTarget.Find("imgTargetPass").gameObject.GetComponent<Image>();
			if (GameLevTargetManager.IsPassTarget(i, false)) {
				imgMark.overrideSprite = Resources.Load(UIBaseManager.GetUiSpritePath("mission/renwu_2"), typeof(Sprite)) as Sprite;
			}
			tulTarget.gameObject.SetActive(true);
			GameTargetData gameTargetData = GameLevTargetManager.GetTargetConf(i);
			Text TextTargetText = tulTarget.Find("txtTarget").GetComponent<Text>();
			TextTargetText.text = GameLevTargetManager.GetTargetDesc(gameTargetData);
			Text TextTargetData = tulTarget.Find("txtTargetData").GetComponent<Text>();
			TextTargetData.text = Mathf.Round(GameLevTargetManager.GetPercentData(i)) + "/" + gameTargetData.passData;
		}
	}


    protected IEnumerator PromMissionTarget(float delay)
    {
        yield return new WaitForSeconds(delay);

        Transform btmGameData = GetGameDataBorder().transform;
        Transform palTarget = btmGameData.Find("palTarget");
        StartCoroutine(UIBaseManager.HideObjDelay(1.0f,palTarget.gameObject));

        // 移动位置
        Tween twMove = btnHelp.transform.DOLocalMove(new Vector3(), 1.0f);
    }

    /// <summary>
    /// Finish panel's local position, read in InitFinishBorder.
    /// </summary>
    Vector3 initFinishPos;
	public Text txtArrowCount;
	public ExcetingUi excetingUi;
    public GameObject palWaitinigRestart;
    /// <summary>
    /// Set by WaitingForRestart, which also shows the waiting panel.
    /// </summary>
    bool isWaitRestart = false;
    /// <summary>
    /// True while the target help panel is open, as toggled by the help button handlers.
    /// </summary>
    bool isShowTargetPercent = false;
    public GameObject btnHelp;

    private void Awake(){

		AwakeProc ();
	}


	// Use this for initialization
	void Start () {
		StartProc ();
	}

    // Update is called once per frame
    void Update () {
        UpdateProc();
    }
}
