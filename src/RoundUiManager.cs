/*
 * Drives the in-match interface for round-based play. Awake binds to the scene's controller as a
 * RoundControl and to the game canvas. Start then fills the player borders, scores, round counter
 * and bingo panel, and later calls to the overrides show turns, round results, per-player scores
 * and the aim timer. The RoundDataManager statics decide which of btmPlayer1 and btmPlayer2
 * belongs to the local player, and whether normal-round or extra-round widgets appear. Any round
 * past GetTotalRound switches the bottom panels to distance or point display. StartProc reads
 * fields that AwakeProc sets, so the two must run in that order.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class RoundUiManager : ClassicUiManager {

    /// <summary>
    /// Its InitSkill is called from StartProc, so this must be assigned before Start runs.
    /// </summary>
    public RoundSkillUi skillUi;

    /// <summary>
    /// SetBingoUi shows or hides it, and ShowHitBingoScore and ShowBanScore look up its children
    /// "highlight", "ban" and "btmBanProm" by name.
    /// </summary>
    public Transform btmBingo;//bingo底部选项

	// Use this for initialization
	void Awake () {
		// Awake only forwards to the overridable AwakeProc, so subclasses can change setup without
		// touching Unity's message method.
		AwakeProc();
	}

    protected override void AwakeProc()
    {
        UIBaseManager.UiInit();
        isGameUiClick = false;
        // The scene object named "SenceInit" must exist, because every later RoundControl cast
        // depends on the controller fetched here.
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        // The field is typed by the base class, so RoundControl members are reached elsewhere
        // through "gameControl as RoundControl".
        gameControl = gameSenceInitor.gameController.GetComponent<RoundControl>();

        sizeScreen.x = Screen.width;
        sizeScreen.y = Screen.height;

        // Alpha is set to zero so the mask starts fully transparent, whatever colour it was given
        // in the editor.
        Color col = panelMask.color;
        col.a = 0;
        panelMask.color = col;

        cvsGame = GameObject.Find("cvsGame");
        UIBaseManager.SetGameUi(cvsGame.GetComponent<Canvas>());

        // palPause has to be found here, because StartProc reads its position as the resting point
        // of the pause panel.
        palPause = cvsGame.transform.Find("palPause").gameObject;
    }
	
    void Start () {
		StartProc();
	}
	
	// Update is called once per frame
	void Update () {
        // Escape works as a toggle, with a fly-in sound when pausing and a fly-out sound when
        // resuming.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPause)
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
                pauseGame();
            }
            else
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
                ResumeGame();
            }
        }
	}

    protected override void StartProc()
    {
        LoadSelfHead();
        LoadGameBorder();
        InitScore();
        SetRound();
        CheckIsTryEquip();
        SetBingoUi();
        skillUi.InitSkill();

        isPause = false;		//游戏是否暂停
		isPrompting = false;
		// This is taken after AwakeProc has located palPause, and is kept as the home position of
		// the pause panel.
		initPausePos = palPause.GetComponent<RectTransform>().localPosition;
        GameSDKManager.s_instance.ShowBannerToTop(true);
    }

    //设置不同种类底部ui
    protected void SetBingoUi()
    {
        // Only the bingo target family shows the bottom bingo strip; every other family hides it.
        if ((gameControl as RoundControl).targetsControl.family == TargetFamily.bingo)
        {
            btmBingo.gameObject.SetActive(true);
        }
        else
        {
            btmBingo.gameObject.SetActive(false);
        }
    }

    public override void ShowPlayerTurn()
    {
        // The panel name is "palTurn" plus a player slot of 1 or 2. The local player uses slot
        // self, and the rival uses 3 - self, so with self = 2 the rival's panel is "palTurn1".
        string turntName = "palTurn";
        string turnDesc = string.Empty;
        if (gameControl.shooterManager.isSelf)
        {
            turntName += RoundDataManager.GetCurRoundData().self;
            // The "shot first" text appears only in round 1, and only for whichever side is on the
            // offensive; in every other case the plain turn text is used.
            if(RoundDataManager.gameRound == 1 && RoundDataManager.IsPlayerOnTheOffensive())
            {
                turnDesc = DescManager.GetInstance().YouShotFirstDesc();
            }
            else
            {
                turnDesc = DescManager.GetInstance().YourTurnDesc();
            }
            palTurn = cvsGame.transform.Find(turntName).GetComponent<Image>();

            SetSelfTurnHead(palTurn.transform.Find("imgHead").GetComponent<Image>(), palTurn.transform.Find("imgCountry").GetComponent<Image>());
        }
        else
        {
            turntName += (3 - RoundDataManager.GetCurRoundData().self);//同上处理
            if (RoundDataManager.gameRound == 1 && !RoundDataManager.IsPlayerOnTheOffensive())
            {
                turnDesc = DescManager.GetInstance().RivalShotFirstDesc();
            }
            else
            {
                turnDesc = DescManager.GetInstance().RivalTurnDesc();
            }
            palTurn = cvsGame.transform.Find(turntName).GetComponent<Image>();

            SetOppentTurnHead(palTurn.transform.Find("imgHead").GetComponent<Image>(), palTurn.transform.Find("imgCountry").GetComponent<Image>());
        }
        Text txtName = palTurn.transform.Find("txtName").GetComponent<Text>();

        txtName.text = turnDesc;

        Text txtArrow = palTurn.transform.Find("txtArrow").GetComponent<Text>();
        // The round count here comes from a local rule rather than GetTotalRound: 3 for level 1 in
        // the classic family, otherwise 5. In level 1 classic, round 3 fails 3 < 3, so it gets the
        // last-round text.
        int totalRound = 5;
        if(RoundDataManager.curLevel == 1 && (gameControl as RoundControl).targetsControl.family == TargetFamily.classic)
        {
            totalRound = 3;
        }
        if (RoundDataManager.gameRound < totalRound)
        {
            txtArrow.text = DescManager.GetInstance().RoundDesc(RoundDataManager.gameRound);
        }
        else
        {
            txtArrow.text = DescManager.GetInstance().LastRoundDesc();
        }

        // The panel starts at a tenth of its size and tweens to full scale over 0.3 s, and the
        // coroutine hides it again after GameConfig.timeTurnToPlayer.
        palTurn.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        palTurn.gameObject.SetActive(true);

        var action = palTurn.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f);
        action.SetAutoKill();

        StartCoroutine(HidePlayerTurn(GameConfig.timeTurnToPlayer));
    }

    public override void ShowRoundResult(GameResult result)
    {
        // The result texts are filled in first, and the win animation then runs with no delay.
        ResetRoundResult();

        roundResult = result;
        int playerid = RoundDataManager.GetCurRoundData().self;//己方玩家id

        StartCoroutine(PlayRoundWinAction(0,result,playerid));
    }

    protected override void ResetRoundResult()
    {
        // Child objects are found by these exact hierarchy names, so renaming them in the scene
        // breaks this lookup.
        Text txtResult = palRoundResult.transform.Find("txtReult").GetComponent<Text>();
        Text txtScore1 = palRoundResult.transform.Find("txtScore1").GetComponent<Text>();
        Text txtScore2 = palRoundResult.transform.Find("txtScore2").GetComponent<Text>();

        string resultDesc;
        // The text and colour come from RoundDataManager.gameResult: blue for a win, red for a
        // loss, green for a draw.
        if (RoundDataManager.gameResult == GameResult.win)
        {
            resultDesc = DescManager.GetInstance().GameWinDesc();
            txtResult.color = new Color(0, 20 / 255f, 128 / 255f, 1);
        }
        else if (RoundDataManager.gameResult == GameResult.fail)
        {
            resultDesc = DescManager.GetInstance().GameLoseDesc();
            txtResult.color = new Color(235 / 255f, 0, 10 / 255f, 1);
        }
        else
        {
            resultDesc = DescManager.GetInstance().GameDrawDesc();
            txtResult.color = new Color(66 / 255f, 235 / 255f, 0, 1);
        }

        txtResult.text = resultDesc;

        // Column 1 always shows player slot 1. With self = 2, the opponent's score goes into
        // txtScore1 and the local score into txtScore2.
        if (RoundDataManager.GetCurRoundData().self == 1)
        {//己方是玩家1
            txtScore1.text = RoundDataManager.selfScore.ToString();
            txtScore2.text = RoundDataManager.otherScore.ToString();
        }
        else
        {
            txtScore1.text = RoundDataManager.otherScore.ToString();
            txtScore2.text = RoundDataManager.selfScore.ToString();
        }
    }

    //通过超时分出胜负时
    protected override void ResetOverTimeResult()
    {
        // This is the overtime version of the result panel. It hides the score texts and shows
        // extra-round distances, where extraDist[0] feeds txtDist1 and extraDist[1] feeds
        // txtDist2.
        Text txtRound = palRoundResult.transform.Find("txtRound").GetComponent<Text>();
        Text txtResult = palRoundResult.transform.Find("txtReult").GetComponent<Text>();
        Text txtScore1 = palRoundResult.transform.Find("txtScore1").GetComponent<Text>();
        Text txtScore2 = palRoundResult.transform.Find("txtScore2").GetComponent<Text>();
        Text txtDist1 = palRoundResult.transform.Find("txtDist1").GetComponent<Text>();
        Text txtDist2 = palRoundResult.transform.Find("txtDist2").GetComponent<Text>();

        txtRound.text = DescManager.GetInstance().OverTimeDesc();
        string resultDesc;
        if (RoundDataManager.gameResult == GameResult.win)
        {
            resultDesc = DescManager.GetInstance().GameWinDesc();
            txtResult.color = new Color(0, 20 / 255f, 128 / 255f, 1);
        }
        else if (RoundDataManager.gameResult == GameResult.fail)
        {
            resultDesc = DescManager.GetInstance().GameLoseDesc();
            txtResult.color = new Color(235 / 255f, 0, 10 / 255f, 1);
        }
        else
        {
            resultDesc = DescManager.GetInstance().GameDrawDesc();
            txtResult.color = new Color(66 / 255f, 235 / 255f, 0, 1);
        }
        txtResult.text = resultDesc;

        txtScore1.gameObject.SetActive(false);
        txtScore2.gameObject.SetActive(false);

        txtDist1.gameObject.SetActive(true);
        txtDist2.gameObject.SetActive(true);
        // A distance of zero or less shows "-" instead of a number.
        if (RoundDataManager.extraDist[0] > 0)
        {
            txtDist1.text = RoundDataManager.extraDist[0].ToString();
        }
        else
        {
            txtDist1.text = "-";
        }
        if (RoundDataManager.extraDist[1] > 0)
        {
            txtDist2.text = RoundDataManager.extraDist[1].ToString();
        }
        else
        {
            txtDist2.text = "-";
        }
    }

    //胜利的动画
    protected override IEnumerator PlayRoundWinAction(float delay, GameResult result, int playerid, bool isShowBtm = true)
    {
        yield return new WaitForSeconds(delay);
        // With isShowBtm false, the coroutine only waits out the delay and shows nothing.
        if (isShowBtm)
        {
            palRoundResult.gameObject.SetActive(true);
            palRoundResult.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // OutBack makes the panel overshoot slightly before it settles at full scale.
            var roundAction = palRoundResult.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f);
            roundAction.SetEase(Ease.OutBack);
            roundAction.SetAutoKill();

            // The panel hides itself after GameConfig.judgeWhoWinTime.
            StartCoroutine(UIBaseManager.HideObjDelay(GameConfig.judgeWhoWinTime, palRoundResult.gameObject));
        }
    }

    public override void ResetScore()
    {
        // Nothing happens during regular rounds. For example, with 5 total rounds the extra fields
        // are cleared only once gameRound reaches 6.
        if (RoundDataManager.gameRound > (gameControl as RoundControl).GetTotalRound())
        {
            Text txtDist1 = btmPlayer1.transform.Find("btmExtral").Find("txtDist").GetComponent<Text>();
            txtDist1.text = "-";
            Text txtDist2 = btmPlayer2.transform.Find("btmExtral").Find("txtDist").GetComponent<Text>();
            txtDist2.text = "-";

            Text txtCm1 = btmPlayer1.transform.Find("btmExtral").Find("txtCm").GetComponent<Text>();
            Text txtCm2 = btmPlayer2.transform.Find("btmExtral").Find("txtCm").GetComponent<Text>();
            // The unit label matches what RecordScore writes: points for bingo, centimetres for
            // the other families.
            if ((gameControl as RoundControl).targetsControl.family == TargetFamily.bingo)
            {
                txtCm1.text = "point";
                txtCm2.text = "point";
            }
            else
            {
                txtCm1.text = "cm";
                txtCm2.text = "cm";
            }
        }
    }

    protected void InitScore()
    {
        Text txtScorePly1 = btmPlayer1.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>();
        Text txtScorePly2 = btmPlayer2.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>();

        // Both regular-round score fields start at zero; RecordScore updates them later.
        txtScorePly1.text = "0";
        txtScorePly2.text = "0";
    }

    public override void SetRound()
    {
        Text txtRound = palGameResult.transform.Find("btmRound").Find("txtRound").GetComponent<Text>();
        Text txtShootOff = palGameResult.transform.Find("txtShootOff").GetComponent<Text>();
        int indexRound = RoundDataManager.gameRound;
        // For example, with 5 total rounds, gameRound 6 hides both btmNormRoud panels and the
        // round number, and shows btmExtral and the shoot-off label.
        if (indexRound > (gameControl as RoundControl).GetTotalRound())//常规比赛结束则显示补时赛界面
        {
            btmPlayer1.transform.Find("btmNormRoud").gameObject.SetActive(false);
            btmPlayer2.transform.Find("btmNormRoud").gameObject.SetActive(false);
            btmPlayer1.transform.Find("btmExtral").gameObject.SetActive(true);
            btmPlayer2.transform.Find("btmExtral").gameObject.SetActive(true);

            txtRound.gameObject.SetActive(false);
            txtShootOff.gameObject.SetActive(true);
        }
        else
        {
            btmPlayer1.transform.Find("btmNormRoud").gameObject.SetActive(true);
            btmPlayer2.transform.Find("btmNormRoud").gameObject.SetActive(true);
            btmPlayer1.transform.Find("btmExtral").gameObject.SetActive(false);
            btmPlayer2.transform.Find("btmExtral").gameObject.SetActive(false);

            txtRound.gameObject.SetActive(true);
            txtRound.text = RoundDataManager.gameRound.ToString();
            txtShootOff.gameObject.SetActive(false);
        }
    }

    public override void RecordScore(bool isSelf)
    {
        int playerId = RoundDataManager.GetCurRoundData().self;
        Image btmPlayer;
        // The local player maps to btmPlayer1 when self is 1, and the rival takes the other panel.
        // So with self = 2, isSelf false selects btmPlayer1.
        if (isSelf)
        {
            if (playerId == 1)
            {
                btmPlayer = btmPlayer1;
            }
            else
            {
                btmPlayer = btmPlayer2;
            }
        }
        else
        {
            if (playerId == 1)
            {
                btmPlayer = btmPlayer2;
            }
            else
            {
                btmPlayer = btmPlayer1;
            }
        }

        int totalRound = (gameControl as RoundControl).GetTotalRound();
        // Regular rounds show the running score, and later rounds write into the extra-round
        // fields.
        if (RoundDataManager.gameRound <= totalRound)
        {
            Text txtRoundScore = btmPlayer.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>();
            txtRoundScore.text = RoundDataManager.GetScore(isSelf).ToString();
        }
        else
        {
            Text txtDist = btmPlayer.transform.Find("btmExtral").Find("txtDist").GetComponent<Text>();
            Text txtCm = btmPlayer.transform.Find("btmExtral").Find("txtCm").GetComponent<Text>();

            if ((gameControl as RoundControl).targetsControl.family != TargetFamily.bingo)
            {
                float dist = RoundDataManager.GetExtalDist(isSelf);
                // A negative extra distance is shown as "-".
                if (dist < 0)
                {
                    txtDist.text = "-";
                }
                else
                {
                    txtDist.text = dist.ToString();
                }
                txtCm.text = "cm";
            }
            else
            {
                txtDist.text = RoundDataManager.GetScore(isSelf).ToString();
                txtCm.text = "point";
            }
        }
    }

    protected override void LoadGameBorder()
    {
        Image selfBtm, oppentBtm;
        // The same slot mapping as RecordScore: self = 1 gives the local player btmPlayer1.
        if (RoundDataManager.GetCurRoundData().self == 1)
        {
            selfBtm = btmPlayer1;
            oppentBtm = btmPlayer2;
        }
        else
        {
            selfBtm = btmPlayer2;
            oppentBtm = btmPlayer1;
        }

        //自己头像名字
        Text selfName = selfBtm.transform.Find("txtgName").GetComponent<Text>();
        Image selfHeadImg = selfBtm.transform.Find("imgHead").GetComponent<Image>();
        Image selfCountryImg = selfBtm.transform.Find("imgCountry").GetComponent<Image>();
        SetSelfNameAndHead(selfName, selfHeadImg, selfCountryImg);

        //对手信息：正式比赛是对方信息，本地比赛是AI信息
        Text oppentName = oppentBtm.transform.Find("txtgName").GetComponent<Text>();
        Image oppentHeadImg = oppentBtm.transform.Find("imgHead").GetComponent<Image>();
        Image oppentCountryImg = oppentBtm.transform.Find("imgCountry").GetComponent<Image>();
        SetOppentNameAndHead(oppentName, oppentHeadImg, oppentCountryImg);

        Transform txtRound = palGameResult.transform.Find("btmRound").Find("txtRound");
        // The same 5-or-3 rule as ShowPlayerTurn, so the "of N" total agrees with the last-round
        // text.
        int round = 5;
        if(RoundDataManager.curLevel == 1 && (gameControl as RoundControl).targetsControl.family == TargetFamily.classic)
        {
            round = 3;
        }
        txtRound.Find("txtTotal").GetComponent<Text>().text = round.ToString();

        // The distance display comes from the current round level's distBridle value.
        ResetDistanceShow(RoundDataManager.GetCurRoundLevelData().distBridle);

    }

    public override void OverGame()
    {
        // These are the same three interface names that BackUiLayer pushes when leaving a match.
        UIBaseManager.PushUiName("cvsMainMenu", false);
        UIBaseManager.PushUiName("cvsBattleSelect", false);
        UIBaseManager.PushUiName("cvsBattleFinish", false);
    }

    public override void OverTimePrepare()
    {
        // The overtime image and mask appear first, and the countdown sound is scheduled 2 seconds
        // later.
        imgOverTime.gameObject.SetActive(true);
        panelMask.gameObject.SetActive(true);

        OverTimePrompt();

        StartCoroutine(MusicManager.PlaySoundWithEvent(2f, SoundEvent.cutdown));

        StartCoroutine(BeginOverTimeDown(3, 1.5f));
    }

    public override void ReflushAimTime()
    {
        // While the controller reports a reduced aim time, the skill timer takes over and the
        // normal bands below are skipped.
        if ((gameControl as RoundControl).IsReduceAimTime())
        {
            RefreshTimeWithSkill();
            return;
        }
        // realTime is the aim time left. If maxAimTime were 10 and aimTime 3, realTime would be 7
        // and the slider would sit at 0.7.
        float realTime = GameConfig.maxAimTime - gameControl.aimTime;
        sldAimTime.value = realTime / GameConfig.maxAimTime;
        // The slider follows the sight by mapping its world position from the shoot camera to the
        // UI camera.
        sldAimTime.transform.position = PublicFunction.GetFollowPosWithDiffCamera(gameControl.shooterManager.sight.transform.position, gameControl.cameraManager.shootCamera, transform.Find("UICamera").GetComponent<Camera>());

        // Colour bands: above half the time left is cyan, from a quarter to a half is yellow,
        // below a quarter is red.
        if (realTime > GameConfig.maxAimTime / 2)
        {
            sldAimTime.transform.Find("Fill Area").Find("Fill").GetComponent<Image>().color = new Color(37f / 255f, 224f / 255f, 237f / 255f, 1);
        }
        else if (realTime <= GameConfig.maxAimTime / 2 && realTime >= GameConfig.maxAimTime / 4)
        {
            sldAimTime.transform.Find("Fill Area").Find("Fill").GetComponent<Image>().color = new Color(233f/ 255f, 204f / 255f, 0 , 1);
        }
        else
        {
            // isTimeCritical lets AimTimeCritica fire only once, until something else clears the
            // flag.
            if (!gameControl.isTimeCritical)
            {
                gameControl.isTimeCritical = true;
                AimTimeCritica();
            }
            sldAimTime.transform.Find("Fill Area").Find("Fill").GetComponent<Image>().color = new Color(235 / 255f, 47 / 255f, 10 / 255f, 1);
        }

        //超时结束
        if (realTime <= 0)
        {
            EndAimTime();
        }

    }

    private void RefreshTimeWithSkill()
    {
        // This measures against GameConfig.skillAimTime instead of maxAimTime, and always shows
        // the red critical state.
        float realTime = GameConfig.skillAimTime - gameControl.aimTime;
        sldAimTime.value = realTime / GameConfig.skillAimTime;
        // Like the normal timer, this maps between the shoot and UI cameras.
        sldAimTime.transform.position = PublicFunction.GetFollowPosWithDiffCamera(gameControl.shooterManager.sight.transform.position, gameControl.cameraManager.shootCamera, transform.Find("UICamera").GetComponent<Camera>());

        if (!gameControl.isTimeCritical)
        {
            gameControl.isTimeCritical = true;
            AimTimeCritica();
        }
        sldAimTime.transform.Find("Fill Area").Find("Fill").GetComponent<Image>().color = new Color(235 / 255f, 47 / 255f, 10 / 255f, 1);

        //超时结束
        if (realTime <= 0)
        {
            EndAimTime();
        }
    }

    public override void BackUiLayer()
    {
        GameSDKManager.s_instance.HideBanner();
        GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
        // The exit message goes out before the balance evaluation and the interface switch.
        NetManager.GetInstance().SendMsgToWs("uus", null, null, 30, 2);//从局里退出的包 发送
        RoundMatchBase.GetInstance().BalanceEvaluateWhenExit();
        UIBaseManager.PushUiName("cvsMainMenu", false);
        UIBaseManager.PushUiName("cvsBattleSelect", false);
        UIBaseManager.PushUiName("cvsBattleFinish", false);
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        // The exit is counted as a failed game: the win streak is reset to 0, gameFailedTime is
        // incremented, and the shoot status becomes gameOver.
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, RoundDataManager.GetCurRoundData().umengID);
        GameDataManager.gameFailedTime++;
        gameControl.setShootStatus(ShootStatus.gameOver);
    }

    //设置对手头像与国旗
    protected override void SetOppentNameAndHead(Text txtName, Image imgHead, Image imgCountry)
    {
        // The flag always comes from the current robot, and so does the head, unless Google heads
        // are enabled.
        UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head, string.Empty, this);
        }

        //如果支持google头像 1.支持；2.线上且从google取到名称；3.google匹配上开局
        if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameSDKManager.s_instance.platformSdkFactory.isFindOpponent )
        {
            txtName.text = RobotManager.curRobot.name;
            if (GameConfig.isUseGoogleHead)
            {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead, GameSDKManager.s_instance.GetGameLBList()[0].headUri, this);
            }
        }
        else
        {
            txtName.text = RobotManager.curRobot.name;
        }
    }

    /// <summary>
    /// Bingo显示击中分
    /// </summary>
    /// <param name="score"></param>
    public void ShowHitBingoScore(int score)
    {
        // Only scores from 1 to 16 are shown, and score n marks child n - 1 in both groups; for
        // example, 16 marks child 15. Anything outside that range is ignored.
        if (score < 1 || score > 16)
        {
            return;
        }
        Transform highLight = btmBingo.Find("highlight");
        Transform ban = btmBingo.Find("ban");
        highLight.GetChild(score - 1).gameObject.SetActive(true);
        ban.GetChild(score - 1).gameObject.SetActive(true);
    }

    /// <summary>
    /// Bingo显示disable
    /// </summary>
    public override void ShowBanScore()
    {
        btmBingo.Find("btmBanProm").gameObject.SetActive(true);
        // The ban prompt hides itself after 3 seconds.
        StartCoroutine(HideBanScoreProm());
    }

    IEnumerator HideBanScoreProm()
    {
        yield return new WaitForSeconds(3f);
        btmBingo.Find("btmBanProm").gameObject.SetActive(false);
    }
}
