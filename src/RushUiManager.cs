/*
 * Game-screen UI for rush mode. It wires the game controller and canvas on Awake and fills both
 * player boards on Start. During play it drives pause, scores, the remaining-time countdown and
 * the finish and point popups. The current rush data's self value picks the local player's board:
 * 1 means btmPlayer1, anything else btmPlayer2. The countdown reschedules itself every 0.2 s while
 * RushControl reports isCutDown, changing colour, starting the critical blink and playing the
 * cutdown sound as time runs low. Leaving early through BackUiLayer resets the win streak, counts
 * a failure and queues the menu, rush select and rush finish canvases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using DG.Tweening;

public class RushUiManager : GameUiBaseManager
{
    /// <summary>
    /// Keeps the cutdown sound to one play, set once 2 s or less remain; this class never resets
    /// it.
    /// </summary>
    private bool isCutdown = false;

    public Image btmPlayer1;
    public Image btmPlayer2;
    public Image palGameResult;
	public Image imgTimeOutFade;
	public Camera shootCamera;
	public Image imgTime;
	public Image palFinishProm;
	public ExcetingUi excetingUi;
    void Awake()
    {
        AwakeProc();
    }
    
    void Start()
    {
		StartProc();
    }

	/// <summary>
	/// Escape toggles pause, with a fly-in sound on pausing and a fly-out sound on resuming.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!isPause) 
			{
				MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn, -1);
				pauseGame();
			}
			else 
			{
				MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut, -1);
				ResumeGame();
			}
		}
	}

	/// <summary>
	/// SenceInit and cvsGame are looked up by name, so both must exist at Awake. The controller
	/// must carry RushControl, since later code casts gameControl to it. The mask starts fully
	/// transparent.
	/// </summary>
	protected override void AwakeProc()
	{
		UIBaseManager.UiInit();
		isGameUiClick = false;
		gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
		gameControl = gameSenceInitor.gameController.GetComponent<RushControl>();
		
		sizeScreen.x = Screen.width;
		sizeScreen.y = Screen.height;
		
		Color colorGameUiMask = panelMask.color;
		colorGameUiMask.a = 0f;
		panelMask.color = colorGameUiMask;
		
		cvsGame = GameObject.Find("cvsGame");
		UIBaseManager.SetGameUi(cvsGame.GetComponent<Canvas>());
		palPause = cvsGame.transform.Find("palPause").gameObject;
	}

    /// <summary>
    /// The ready sequence starts now; after 1 s, the excetingUi panel and the timer slide to their
    /// local origin over 1 s.
    /// </summary>
    public override void ReadyForGame()
    {
        StartCoroutine(PlayGameReady());
		StartCoroutine(RushProm(1f));
    }

	protected IEnumerator RushProm(float delay)
	{
		yield return new WaitForSeconds(delay);
		Tween twMoveEceting = excetingUi.transform.DOLocalMove(new Vector3(0,0,0), 1f);
		Tween twImgTime = imgTime.transform.DOLocalMove(new Vector3(0,0,0), 1f);
	}
    protected override void StartProc()
    {
		LoadSelfHead();

        //读取玩家头像框信息
        LoadGameBorder();
        ResetScore();
		CheckIsTryEquip();
        isPause = false;
        // Records the pause panel's start position so ResumeGame can move it back to that height.
        initPausePos = palPause.GetComponent<RectTransform>().localPosition;

		GameSDKManager.s_instance.ShowBannerToTop(true);
    }
    /// <summary>
    /// self picks which board gets the local player and which gets the robot opponent.
    /// </summary>
    protected override void LoadGameBorder()
	{
		Image leftOne, rightOne;
		if (RushDataManager.GetCurRushData().self == 1) {
			leftOne = btmPlayer1;
			rightOne = btmPlayer2;
		} else {
			leftOne = btmPlayer2;
			rightOne = btmPlayer1;
		}

		Text txtGameSelfName = leftOne.transform.Find ("txtgName").GetComponent<Text> ();
		Image imgSelfHead = leftOne.transform.Find ("imgHead").GetComponent<Image> ();
		Image imgSelfCountry = leftOne.transform.Find ("imgCountry").GetComponent<Image> ();
	
		SetSelfNameAndHead (txtGameSelfName, imgSelfHead, imgSelfCountry);

		Text txtGameOppoetName = rightOne.transform.Find ("txtgName").GetComponent<Text> ();
		Image imgOppoetHead = rightOne.transform.Find ("imgHead").GetComponent<Image> ();
		Image imgOppoetCountry = rightOne.transform.Find ("imgCountry").GetComponent<Image> ();

		SetOppentNameAndHead (txtGameOppoetName, imgOppoetHead, imgOppoetCountry);
		
		Text txtCountDown = imgTime.transform.Find("txtCutdown").GetComponent<Text>();
		// The starting countdown is the total time truncated to an int, so 60.9 shows as "60".
		txtCountDown.text = ((int)RushDataManager.GetCurRushData().totalTime).ToString();

        //设置里程信息
        ResetDistanceShow(RushDataManager.GetCurRushLevelData().distBridle);
	}

    protected override GameObject GetGameDataBorder()
    {
        return palGameResult.gameObject;
    }

	//设置自己玩家的头像和名称
	private void SetSelfNameAndHead(Text txtName, Image imgHead, Image imgSelfCountry)
	{
		UIBaseManager.RefreshCountrySprite (CountryManager.selectIndex, ref imgSelfCountry);
		//如果未登录取系统自生的头像和名称
		if (!GameConfig.isUseGoogleHead) {
			UIBaseManager.RefreshHeadImage (imgHead, HeadManager.selfHead, string.Empty, this);	
		}

		txtName.text = GameDataManager.GetPlayerName ();

		//如果登录google了取玩家的googel头像（google的名称在玩家主动设置后才在网络初始化的时候获取，旧版本的facebook不会在网络初始化的时候取值）
		if (GameSDKManager.s_instance.GetGoogleLoginStatus()&& GameConfig.isUseGoogleHead)
		{
			UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead, GameSDKManager.s_instance.GetGameSelfInfo().headUri, this);
		}
	}
	//设置对手的头像和名称
	private void SetOppentNameAndHead(Text txtName, Image imgHead, Image imgCountry)
	{
		UIBaseManager.RefreshCountrySprite (RobotManager.curRobot.country, ref imgCountry);

		if (!GameConfig.isUseGoogleHead) {
			UIBaseManager.RefreshHeadImage (imgHead, RobotManager.curRobot.head, string.Empty, this);
		}

		//如果对手是google的玩家（5个玩家中有google玩家options.fetchTopCount > 1(self + （options.fetchTopCount -1））），则取自动匹配到的google玩家的名称和头像，如果匹配到没有任何google玩家则取机器人自己的名称和头像
		if (GameSDKManager.s_instance.GetGoogleLoginStatus()&& GameSDKManager.s_instance.platformSdkFactory.isFindOpponent)
		{
			txtName.text  = RobotManager.curRobot.name;
			if (GameConfig.isUseGoogleHead)
			{
				UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead, GameSDKManager.s_instance.GetGameLBList()[0].headUri, this);
			}
		}
		else
		{
			txtName.text  = RobotManager.curRobot.name;
		}
	}

	//分数显示
	public virtual void ResetScore()
	{
		Text txtScore1 = btmPlayer1.transform.Find ("btmNormRoud").Find ("txtScore").GetComponent<Text> ();
		Text txtScore2 = btmPlayer2.transform.Find ("btmNormRoud").Find ("txtScore").GetComponent<Text> ();
		txtScore1.text = "0";
		txtScore2.text = "0";
	}
    protected override void pauseGame()
    {
		DarkBackgroud (panelMask);
        btnPauseGame.gameObject.SetActive(false);
        MoveToCenter(palPause);
        isPause = true;

    }
    protected override void ResumeGame()
    {
		LightBackgroud(panelMask);
		isPause = false;
        btnPauseGame.gameObject.SetActive(true);
        MoveToTop(palPause, initPausePos.y);
    }
    public void ShowFinishProc()
    {
        StartCoroutine(ShownFinish());
    }

	IEnumerator ShownFinish()
	{
		Image imgFinish = palFinishProm.transform.Find("imgFinish").GetComponent<Image>();
		imgFinish.gameObject.SetActive(false);
		palFinishProm.gameObject.SetActive(true);
		Tween twFadeOut = palFinishProm.DOFade(1f, 0.5f).SetEase(Ease.InQuad).SetAutoKill(false);
		yield return new WaitForSeconds(0.2f);

		imgFinish.gameObject.SetActive(true);
		imgFinish.transform.localScale = new Vector3 (1.8f, 1.8f, 1.8f);
		Tween twScale = imgFinish.rectTransform.DOScale (new Vector3(1f,1f,1f), 0.3f).SetEase(Ease.InQuad).SetAutoKill(false);
	}

	/// <summary>
	/// Picks the board from isSelf and self; for example, self 2 with isSelf false writes to
	/// btmPlayer1.
	/// </summary>
	public virtual void RecordScore( bool isSelf)
	{
		int self = RushDataManager.GetCurRushData().self;
		Image imgCurDisplay;
		if (isSelf) {
			if (self == 1) {
				imgCurDisplay = btmPlayer1;
			} else {
				imgCurDisplay = btmPlayer2;
			}
		} else {
			if (self == 1) {
				imgCurDisplay = btmPlayer2;
			} else {
				imgCurDisplay = btmPlayer1;
			}
		}

		Text  txtScore =  imgCurDisplay.transform.Find ("btmNormRoud").Find ("txtScore").GetComponent<Text> ();
		txtScore.text = RushDataManager.GetScore(isSelf).ToString ();
	}
	/// <summary>
	/// The first refresh runs 0.2 s after this call, and later ones are chained from
	/// RefreshLastTime.
	/// </summary>
	public void BeginRefreshLastTime()
	{
		Invoke ("RefreshLastTime", 0.2f);
	}
	void RefreshLastTime()
	{
		// Remaining whole seconds, floored and clamped at 0. For example, with totalTime 60 and
		// rushLastTime 45.3, 14.7 floors to 14.
		int lastTime = Mathf.FloorToInt(RushDataManager.GetCurRushData ().totalTime - RushDataManager.rushLastTime);
		if (lastTime < 0) {
			lastTime = 0;
		}
		Text txtCutdown = imgTime.transform.Find("txtCutdown").GetComponent<Text>();
		txtCutdown.text = lastTime.ToString ();
		// With totalTime 60, 30 or more shows cyan, 8 to 29 shows yellow, and below 8 shows red
		// and enters the critical state.
		if (lastTime >= (RushDataManager.GetCurRushData ().totalTime / 2) ) 
		{
			txtCutdown.color = new Color((float)37/255, (float)224/255, (float)237/255);
		} 
		else if (lastTime >= 8)
		{
			txtCutdown.color = new Color ((float)233/255, (float)204/255, 0);
		} 
		else
		{
			// isTimeCritical lives on the controller, so the blink starts only once per game.
			if (!gameControl.isTimeCritical) 
			{
				gameControl.isTimeCritical = true;
				AimTimeCritica();
			}
			txtCutdown.color = new Color ((float)235/255, (float)47/255, (float)10/255);
			//计时音效
			if ((lastTime <= 2) && (!isCutdown))
			{
				isCutdown = true;
				MusicManager.PlaySoundWithEvent(SoundEvent.cutdown, -1);
			}
		}
		// The chain stops once isCutDown is false, and only BeginRefreshLastTime restarts it.
		if (((RushControl)gameControl).isCutDown)
		{
			Invoke ("RefreshLastTime", 0.2f);
		}
	}

	/// <summary>
	/// Each fade-in and fade-out cycle takes 0.75 s and loops 10 times, about 7.5 s in all.
	/// Auto-kill is off, so the sequence is kept after it ends.
	/// </summary>
	public void AimTimeCritica()
	{
		imgTimeOutFade.gameObject.SetActive (true);
		Tween twFadeOut = imgTimeOutFade.DOFade(1f, 0.375f).SetEase(Ease.OutQuad);
		Tween twFadeIn = imgTimeOutFade.DOFade (0f, 0.375f).SetEase (Ease.OutQuad);
		Sequence seqBlinking = DOTween.Sequence ();
		seqBlinking.Append (twFadeOut);
		seqBlinking.Append (twFadeIn);
		seqBlinking.SetLoops(10);
		seqBlinking.SetAutoKill (false);
	}
	/// <summary>
	/// The shoot status is set to gameOver only after the exit is recorded, the music is reset and
	/// the three canvas names are pushed.
	/// </summary>
	public override void BackUiLayer()
	{
		GameSDKManager.s_instance.HideBanner ();
		//本关结束反馈结果，积累相应的逃跑数
		GameDataManager.SetStaticData(GameStasticsType.winSteak,0);
		NetManager.GetInstance ().SendMsgToWs ("uus", null, null, 30f);

		RushDentargMatch.GetInstance ().BalanceEvaluateWhenExit();

		MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
		UmengTrack.Track (UmengTrack.TRACK_ID.Level, 3, RushDataManager.GetCurRushData ().umengID, "", 0, 0);
        GameDataManager.gameFailedTime++;
        UIBaseManager.PushUiName("cvsMainMenu",false);
		UIBaseManager.PushUiName("cvsRushSelect",false);
		UIBaseManager.PushUiName("cvsRushFinish",false);
		gameControl.setShootStatus(ShootStatus.gameOver);
	}

	protected override IEnumerator ShowPointsProcess(int realScore, bool isSpecial = false)
	{
		// Waits one frame before showing the popup.
		yield return null;
		// A negative score means a miss. Scores above 10 on people or warPeople targets get a shorter
		// 1-second popup, and a warPeople target always shows X10.
		if (realScore < 0) {
			Image miss = UIBaseManager.TextBtmMoveOutFromLeft ("imgMiss", cvsGame.transform, DescManager.GetInstance().GetMissTargetDesc(), 0.2f);
			StartCoroutine (RemoveGmoDelay (miss.gameObject, 1.2f));
		} else if (gameControl.targetsControl.family == TargetFamily.people || gameControl.targetsControl.family == TargetFamily.warPeople) {
			if (realScore > 10) {
				string imgDec = "X" + realScore;
				if (TargetFamily.warPeople == gameControl.targetsControl.family)
				{
					imgDec = "X10";
				}
				Image fever = UIBaseManager.TextBtmMoveOutFromLeft ("imgPoint", cvsGame.transform, imgDec, 0.2f);
				StartCoroutine (RemoveGmoDelay (fever.gameObject, 1f));
			} else {
				string imgDec = "X" + realScore;
				Image addTime = UIBaseManager.TextBtmMoveOutFromLeft ("imgPoint", cvsGame.transform, imgDec, 0.2f);
				StartCoroutine (RemoveGmoDelay (addTime.gameObject, 1.2f));
			}
		} else {
			// Any other target family shows X followed by the score for 1.2 s.
			string imgDec = "X" + realScore;	
			Image addTime = UIBaseManager.TextBtmMoveOutFromLeft ("imgPoint", cvsGame.transform, imgDec, 0.2f);
			StartCoroutine (RemoveGmoDelay (addTime.gameObject, 1.2f));
		}
	}
}
