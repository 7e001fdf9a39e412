/*
 * Drives the in-game interface of the classic match mode: player borders with per-round scores or
 * shoot-off distances, the aim-time bar, the turn banner, round-result popups with a cup
 * animation, the overtime countdown, pause and leaving the match. Awake and Start wire up the
 * scene objects and fill the borders, and the game controller then calls the public methods as
 * play goes on. Round numbers 1 to 3 use the normal score layout, and any higher round switches
 * both borders to the distance layout. Seat numbers 1 and 2 map to the local player or the
 * opponent through ClassicDataManager.GetCurClassicData().self. Timed effects are built from
 * DOTween sequences and coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ClassicUiManager : GameUiBaseManager
{
    //bottom image borders
    public Image btmPlayer1;
    public Image btmPlayer2;


    //pals
    public Image palGameResult;
    /// <summary>
    /// Popup that scales in at the end of a round or overtime and is filled by ResetRoundResult or
    /// ResetOverTimeResult.
    /// </summary>
    public Image palRoundResult;
    /// <summary>
    /// Reassigned by each ShowPlayerTurn call to the seat-specific turn panel, so HidePlayerTurn
    /// acts on whichever panel was shown last.
    /// </summary>
    public Image palTurn;

    /// <summary>
    /// Aim countdown bar, kept over the sight on screen; its value runs from 1 (full time) down to
    /// 0.
    /// </summary>
    public Slider sldAimTime;

    /// <summary>
    /// Overlay that pulses while aim time is critical and is stopped by EndAimTime.
    /// </summary>
    public Image imgTimeOutFade;
    public Camera shootCamera;

    public Image imgOverTime;

    public GameFace gameface;

    /// <summary>
    /// Snapshot of the last round's result, taken by ShowRoundResult so that SetRoundFail, which
    /// runs later as a tween callback, can tell which seat lost.
    /// </summary>
    protected GameResult roundResult;

    public Image imgNotYourTurn;
    /// <summary>
    /// Cleared by HideNotYourTurnDelay.
    /// </summary>
    protected bool isPrompting;

    /// <summary>
    /// Round number captured by ShowRoundResult; SetRoundFail uses it to pick the btmWinN and
    /// imgFailN markers.
    /// </summary>
    protected int gameRound;

    /// <summary>
    /// Cups spawned by the round-win animations. They build up across rounds and are passed to
    /// Destroy and cleared in OverTimePrepare.
    /// </summary>
    List<Image> imgCups;
    Vector3 initCupPos;

    void Awake()
    {
        AwakeProc();
    }

    void Start()
    {
        StartProc();
    }

    /// <summary>
    /// Escape toggles pause: it pauses with the fly-in sound when running and resumes with the
    /// fly-out sound when paused.
    /// </summary>
    void Update()
    {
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

    /// <summary>
    /// Start-time setup. It needs AwakeProc to have run already: palPause is found there, and its
    /// starting position is stored here so ResumeGame can slide it back. ResetScore and SetRound
    /// both read ClassicDataManager.gameRound, so they pick the layout that fits the current round.
    /// The banner is shown at the top.
    /// </summary>
    protected override void StartProc()
    {
        LoadSelfHead();
        LoadGameBorder();
        ResetScore();
        SetRound();
        CheckIsTryEquip();
        isPause = false;
        isPrompting = false;

        initPausePos = palPause.GetComponent<RectTransform>().localPosition;
        GameSDKManager.s_instance.ShowBannerToTop(true);
    }
    /// <summary>
    /// Starts the targets moving through the controller.
    /// </summary>
    public void BeginClassicGame() {
        gameControl.targetsControl.ResumeTargetsMove();
    }
    public void RefreshClassicArrowCountUi()
    {

    }
    protected override void LoadSelfHead()
    {
    }

    /// <summary>
    /// Fills the local player's head and flag on a turn panel. The flag always comes from the
    /// chosen country index. When isUseGoogleHead is off, the head comes from the stored head
    /// index. When it is on, the head is fetched from the signed-in account's URI only if login is
    /// active; otherwise the image is left untouched.
    /// </summary>
    protected void SetSelfTurnHead(Image imgHead, Image imgCountry)
    {
        UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgCountry);
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead);
        }
        else {
            if (GameSDKManager.s_instance.GetGoogleLoginStatus()) {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead, GameSDKManager.s_instance.GetGameSelfInfo().headUri, this);
            }
        }
    }

    /// <summary>
    /// Opponent counterpart of SetSelfTurnHead. It uses the current robot's country and head. With
    /// isUseGoogleHead on, it loads the first entry of the platform list only when the player is
    /// logged in and an opponent has been found.
    /// </summary>
    protected void SetOppentTurnHead(Image imgHead, Image imgCountry)
    {
        UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
        }
        else {
            if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameSDKManager.s_instance.platformSdkFactory.isFindOpponent)
            {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead, GameSDKManager.s_instance.GetGameLBList()[0].headUri, this);
            }
        }
    }

    //刷新全部都显示
    protected void SetSelfNameAndHead(Text txtName, Image imgHead, Image imgSelfCountry)
    {
        UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgSelfCountry);
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead);
        }
        txtName.text = GameDataManager.GetPlayerName();
        if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameConfig.isUseGoogleHead) {
            UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead, GameSDKManager.s_instance.GetGameSelfInfo().headUri, this);
        }



    }

    /// <summary>
    /// Both branches give the opponent the current robot's name. The account head of the first
    /// listed entry is loaded only when login is active, an opponent was found and isUseGoogleHead
    /// is set. With the flag off, the robot's stored head is used.
    /// </summary>
    protected virtual void SetOppentNameAndHead(Text txtName, Image imgHead, Image imgCountry)
    {
        UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);

        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
        }

        if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameSDKManager.s_instance.platformSdkFactory.isFindOpponent)
        {
            txtName.text = RobotManager.curRobot.name;
            if (GameConfig.isUseGoogleHead)
            {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead, GameSDKManager.s_instance.GetGameLBList()[0].headUri, this);
            }
        }
        else {
            txtName.text = RobotManager.curRobot.name;
        }
    }


    /// <summary>
    /// Awake-time wiring that everything else relies on. It locates the scene initializer by the
    /// object name "SenceInit" and takes its controller as a ClassicControl. It records the screen
    /// size and makes the mask fully transparent while keeping its RGB. It creates imgCups, which
    /// the round animations need, and locates the game canvas and its pause panel.
    /// </summary>
    protected override void AwakeProc()
    {
        UIBaseManager.UiInit();
        isGameUiClick = false;
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameControl = gameSenceInitor.gameController.GetComponent<ClassicControl>();
        sizeScreen.x = Screen.width;
        sizeScreen.y = Screen.height;

        // Only alpha is changed, so DarkBackgroud and LightBackgroud can fade the same color in
        // and out later.
        Color colorMask = panelMask.color;
        colorMask.a = 0;
        panelMask.color = colorMask;

        imgCups = new List<Image>();
        cvsGame = GameObject.Find("cvsGame");
        UIBaseManager.SetGameUi(cvsGame.GetComponent<Canvas>());
        palPause = cvsGame.transform.Find("palPause").gameObject;
    }
    //环数统计重置
    public virtual void ResetScore()
    {
        // Rounds 1 to 3 show a score, so both seats start at 0. From round 4 on, the distance
        // slots show "-" until a shot is recorded. The threshold matches SetRound and RecordScore.
        if (ClassicDataManager.gameRound < 4)
        {
            btmPlayer1.transform.Find("btmNormRoud/txtScore").GetComponent<Text>().text = 0.ToString();
            btmPlayer2.transform.Find("btmNormRoud/txtScore").GetComponent<Text>().text = 0.ToString();
        }
        else
        {
            btmPlayer1.transform.Find("btmExtral/txtDist").GetComponent<Text>().text = "-";
            btmPlayer2.transform.Find("btmExtral/txtDist").GetComponent<Text>().text = "-";
        }
    }
    //环数 and 射箭数量 統計
    //接受一个bool值，判断是选手射箭还是对手
    public virtual void RecordScore(bool isSelf)
    {
        int selfId = ClassicDataManager.GetCurClassicData().self;
        Image target;
        if (isSelf)
        {
            if (selfId == 1)
            {
                target = btmPlayer1;
            }
            else
            {
                target = btmPlayer2;
            }
        }
        else
        {
            if (selfId == 1)
            {
                target = btmPlayer2;
            }
            else
            {
                target = btmPlayer1;
            }
        }
        // In normal rounds the running score is shown. In shoot-off rounds the extra distance is
        // shown, and a negative value means no distance yet and is shown as "-".
        if (ClassicDataManager.gameRound < 4)
        {
            Text txtRoundScore = target.transform.Find("btmNormRoud/txtScore").GetComponent<Text>();
            txtRoundScore.text = ClassicDataManager.GetScore(isSelf).ToString();
        }
        else
        {
            Text txtRoundScore = target.transform.Find("btmExtral/txtDist").GetComponent<Text>();
            float extraDis = ClassicDataManager.GetExtalDist(isSelf);
            if (extraDis < 0f)
            {
                txtRoundScore.text = "-";
            }
            else
            {
                txtRoundScore.text = extraDis.ToString();
            }
        }
    }
    //徽章刷新
    public virtual void SetRound()
    {

        Text txtSet = palGameResult.transform.Find("txtSet").GetComponent<Text>();
        Text txtSetData = txtSet.transform.Find("txtSetData").GetComponent<Text>();
        Text txtShootOff = palGameResult.transform.Find("txtShootOff").GetComponent<Text>();
        int round = ClassicDataManager.gameRound;
        if (round > 3)
        {
            btmPlayer1.transform.Find("btmNormRoud").gameObject.SetActive(false);
            btmPlayer2.transform.Find("btmNormRoud").gameObject.SetActive(false);
            btmPlayer1.transform.Find("btmExtral").gameObject.SetActive(true);
            btmPlayer2.transform.Find("btmExtral").gameObject.SetActive(true);
            txtSet.gameObject.SetActive(false);
            txtShootOff.gameObject.SetActive(true);
        }
        else
        {
            btmPlayer1.transform.Find("btmNormRoud").gameObject.SetActive(true);
            btmPlayer2.transform.Find("btmNormRoud").gameObject.SetActive(true);
            btmPlayer1.transform.Find("btmExtral").gameObject.SetActive(false);
            btmPlayer2.transform.Find("btmExtral").gameObject.SetActive(false);
            txtSet.gameObject.SetActive(true);
            txtSetData.text = round.ToString();
            txtShootOff.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the over time result.
    /// </summary>
    /// <param name="result">Result.</param>
    public void ShowOverTimeResult(GameResult result)
    {
        ResetOverTimeResult();
        StartCoroutine(PlayOverTimeWinAction(0, result));
    }
    /// <summary>
    /// Stores the result and round for SetRoundFail, then animates a cup toward the winner's seat.
    /// </summary>
    public virtual void ShowRoundResult(GameResult result)
    {
        ResetRoundResult();

        roundResult = result;
        gameRound = ClassicDataManager.gameRound;

        int clientPlayerID = ClassicDataManager.GetCurClassicData().self;


        
        // On a win the cup goes to the local seat, and on a loss it goes to the other seat through
        // (2 - self) + 1, which maps 1 to 2 and 2 to 1. For example, self = 1 with a loss sends
        // the cup to seat 2.
        if (result != GameResult.draw)
        {
            int playerid = 1;   
            if (result == GameResult.win)
            {
                playerid = clientPlayerID;
            }
            else if (result == GameResult.fail)
            {
                playerid = (2 - clientPlayerID) + 1;
            }
            StartCoroutine(PlayRoundWinAction(0, result, playerid, true));
        }
        else
        {

            StartCoroutine(PlayRoundWinAction(0, result, clientPlayerID, true));
            StartCoroutine(PlayRoundWinAction(0.4f, result, (2 - clientPlayerID) + 1, false));
        }
    }

    /// <summary>
    /// Pops the result popup in from 0.1 to full scale over 0.3 s after the given delay. Unlike the
    /// round version, it sets up no auto-hide.
    /// </summary>
    IEnumerator PlayOverTimeWinAction(float delay, GameResult result)
    {
        yield return new WaitForSeconds(delay);
        palRoundResult.gameObject.SetActive(true);
        palRoundResult.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween twRsltScale = palRoundResult.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f)
                                          .SetEase(Ease.OutBack);
        twRsltScale.SetAutoKill();
    }
    /// <summary>
    /// 一轮结束 显示奖杯阶段
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="result"></param>
    /// <param name="playerid"></param>
    /// <returns></returns>
    protected virtual IEnumerator PlayRoundWinAction(float delay, GameResult result, int playerid, bool isShowBtm = true)
    {
        yield return new WaitForSeconds(delay);
        // The popup is shown only by the call that passes isShowBtm, so a draw does not open it
        // twice. It hides itself after judgeWhoWinTime.
        if (isShowBtm)
        {
            palRoundResult.gameObject.SetActive(true);
            palRoundResult.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Tween twRsltScale = palRoundResult.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f)
                                  .SetEase(Ease.OutBack);
            twRsltScale.SetAutoKill();
            StartCoroutine(HideObjDelay(GameConfig.judgeWhoWinTime, palRoundResult.gameObject));
        }
        //Prepare the cup
        float timeStep0 = 0.3f;
        // Reads the round again after the delay, rather than the gameRound field stored by
        // ShowRoundResult.
        int gameRound = ClassicDataManager.gameRound;
        string strBtmName = "btmPlayer" + playerid;
       
        GameObject imgBtmPlayer = palGameResult.transform.Find(strBtmName).gameObject;
        string strBtmWin = "btmWin" + gameRound;
        GameObject btmNormRoud = imgBtmPlayer.transform.Find("btmNormRoud").gameObject;
        GameObject cupStartPos = btmNormRoud.transform.Find("cupStartPos").gameObject;
        Image imgCup = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "imgCup").GetComponent<Image>();
        imgCup.transform.SetParent(btmNormRoud.transform, false);
        // The cup is parented to btmNormRoud and placed at cupStartPos, so every move below is in
        // that parent's local space.
        imgCup.transform.localPosition = cupStartPos.transform.localPosition;
        imgCups.Add(imgCup);
        imgCup.gameObject.SetActive(true);
        imgCup.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween twCupScale = imgCup.rectTransform.DOScale(new Vector3(1, 1, 1), timeStep0)
                                               .SetEase(Ease.OutBack);
        // The appear sound plays 0.2 s after this point, while the pop-in is still running.
        StartCoroutine(MusicManager.PlaySoundWithEvent(0.2f, SoundEvent.classicCupAppear));
        Color colorTemp = imgCup.color;
        colorTemp.a = 0.1f;
        imgCup.color = colorTemp;
        Tween twCupFade = imgCup.DOFade(1.0f, timeStep0);
        // This replaces the OutBack ease set above, so the pop-in actually uses InQuad.
        twCupScale.SetEase(Ease.InQuad);
        /**
         * Mode to the only block, and become a trophy,
         * shaking and until then stay on the trophy block
         */
        float timeStep1 = 0.7f;
        float timeStep2 = 0.3f;
        float timeStep3 = 0.15f;
        float timeStep4 = 0.15f;

        //1. Move up.
        Vector3 upPos = imgCup.transform.localPosition;
        upPos.y += 75f;
        Tween twMoveUp = imgCup.rectTransform.DOLocalMove(upPos, timeStep1)
                                             .SetEase(Ease.OutQuad);
        Tween twScale1 = imgCup.rectTransform.DOScale(1.2f, timeStep1)
                                                     .SetEase(Ease.OutQuad);
        Image imgTargetCup = imgBtmPlayer.transform.Find("btmNormRoud/" + strBtmWin)
                                                   .GetComponent<Image>();
        //2. Move to small shape.
        Vector3 targetCupPos = imgTargetCup.transform.localPosition;
        Tween twMoveToSmallCup = imgCup.rectTransform.DOLocalMove(targetCupPos, timeStep2)
                                                                 .SetEase(Ease.InQuad);
        Vector3 targetScale = new Vector3(1, 1, 1);
        // Scales the cup so that its rect matches the slot's size. For example, a 40-wide slot and
        // an 80-wide cup give x = 0.5.
        targetScale.x = imgTargetCup.rectTransform.rect.width / imgCup.rectTransform.rect.width;
        targetScale.y = imgTargetCup.rectTransform.rect.height / imgCup.rectTransform.rect.height;
        Tween twScale2 = imgCup.rectTransform.DOScale(targetScale, timeStep2).SetEase(Ease.InQuad);
        // Fires 1.0 s after this point, which is the sum of the rise and move steps only and
        // leaves out the 0.3 s pop-in.
        StartCoroutine(MusicManager.PlaySoundWithEvent(timeStep1 + timeStep2, SoundEvent.classicCupCollect));
        //3. Play animation to appear to receive the award
        Tween twRotation = imgCup.rectTransform.DORotate(new Vector3(0, 0, -30), timeStep3, RotateMode.Fast)
                                               .SetEase(Ease.Linear);
        twRotation.SetDelay(0);
        Tween twRotationBack = imgCup.rectTransform.DORotate(new Vector3(0, 0, 0), timeStep4, RotateMode.Fast)
                                                   .SetEase(Ease.Linear);
        twRotationBack.SetDelay(0);

        // The tweens are nested into one sequence. Append chains a tween after the previous one,
        // and Join runs it alongside the tween appended just before it.
        Sequence seqActions = DOTween.Sequence();
        seqActions.Append(twCupScale);
        seqActions.Join(twCupFade);
        seqActions.Append(twMoveUp);
        seqActions.Join(twScale1);
        seqActions.Append(twMoveToSmallCup);
        seqActions.Join(twScale2);
        seqActions.Append(twRotation);
        seqActions.Append(twRotationBack);
        seqActions.OnComplete(new TweenCallback(SetRoundFail));
        seqActions.SetAutoKill();
        StartCoroutine(ShowReceiveCupPartDelay(timeStep0 + timeStep1 +
                                               timeStep2 + timeStep3 + timeStep4,
                                               imgTargetCup.gameObject));
    }

    /// <summary>
    /// 一轮结束，显示奖杯阶段的方法，普通显示方式
    /// </summary>
    /// <param name="delay"></param>
    /// <param name="result"></param>
    /// <param name="playerid"></param>
    /// <returns></returns>
    private IEnumerator PlayRoundWinAction1(float delay, GameResult result, int playerid, bool isShowBtm = true)
    {
        yield return new WaitForSeconds(delay);
        if (isShowBtm)
        {
            palRoundResult.gameObject.SetActive(true);
            palRoundResult.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Tween twRsltScale = palRoundResult.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f)
                                                  .SetEase(Ease.OutBack);
            twRsltScale.SetAutoKill();
            StartCoroutine(HideObjDelay(GameConfig.judgeWhoWinTime, palRoundResult.gameObject));
        }
        //Prepare the cup
        float timeStep0 = 0.3f;
        Image imgCup = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "imgCup").GetComponent<Image>();
        imgCup.transform.SetParent(cvsGame.transform, false);
        imgCups.Add(imgCup);
        imgCup.gameObject.SetActive(true);
        imgCup.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween twCupScale = imgCup.rectTransform.DOScale(new Vector3(1, 1, 1), timeStep0)
                                                .SetEase(Ease.OutBack);
        StartCoroutine(MusicManager.PlaySoundWithEvent(0.2f, SoundEvent.classicCupAppear));
        Color colorTemp = imgCup.color;
        colorTemp.a = 0.1f;
        imgCup.color = colorTemp;
        Tween twCupFade = imgCup.DOFade(1.0f, timeStep0);
        twCupScale.SetEase(Ease.InQuad);
        /**
         * Mode to the only block, and become a trophy,
         * shaking and until then stay on the trophy block
         */
        float timeStep1 = 0.7f;
        float timeStep2 = 0.3f;
        float timeStep3 = 0.15f;
        float timeStep4 = 0.15f;

        //1. Move up.
        Vector3 upPos = imgCup.transform.position;
        upPos.y += 75f;
        Tween twMoveUp = imgCup.rectTransform.DOMove(upPos, timeStep1)
                                              .SetEase(Ease.OutQuad);
        Tween twScale1 = imgCup.rectTransform.DOScale(1.2f, timeStep1)
                                                    .SetEase(Ease.OutQuad);
        int gameRound = ClassicDataManager.gameRound;
        string strBtmName = "btmPlayer" + playerid;
        GameObject imgBtmPlayer = palGameResult.transform.Find(strBtmName).gameObject;
        string strBtmWin = "btmWin" + gameRound;
        Image imgTargetCup = imgBtmPlayer.transform.Find("btmNormRoud/" + strBtmWin)
                                                   .GetComponent<Image>();
        //2. Move to small shape.
        Vector3 targetCupPos = imgTargetCup.transform.position;
        Tween twMoveToSmallCup = imgCup.rectTransform.DOMove(targetCupPos, timeStep2)
                                                                .SetEase(Ease.InQuad);
        Vector3 targetScale = new Vector3(1, 1, 1);
        targetScale.x = imgTargetCup.rectTransform.rect.width / imgCup.rectTransform.rect.width;
        targetScale.y = imgTargetCup.rectTransform.rect.height / imgCup.rectTransform.rect.height;
        Tween twScale2 = imgCup.rectTransform.DOScale(targetScale, timeStep2).SetEase(Ease.InQuad);
        StartCoroutine(MusicManager.PlaySoundWithEvent(timeStep1 + timeStep2, SoundEvent.classicCupCollect));
        //3. Play animation to appear to receive the award
        Tween twRotation = imgCup.rectTransform.DORotate(new Vector3(0, 0, -30), timeStep3, RotateMode.Fast)
                                               .SetEase(Ease.Linear);
        twRotation.SetDelay(0);
        Tween twRotationBack = imgCup.rectTransform.DORotate(new Vector3(0, 0, 0), timeStep4, RotateMode.Fast)
                                                   .SetEase(Ease.Linear);
        twRotationBack.SetDelay(0);

        Sequence seqActions = DOTween.Sequence();
        seqActions.Append(twCupScale);
        seqActions.Join(twCupFade);
        seqActions.Append(twMoveUp);
        seqActions.Join(twScale1);
        seqActions.Append(twMoveToSmallCup);
        seqActions.Join(twScale2);
        seqActions.Append(twRotation);
        seqActions.Append(twRotationBack);
        seqActions.OnComplete(new TweenCallback(SetRoundFail));
        seqActions.SetAutoKill();
        StartCoroutine(ShowReceiveCupPartDelay(timeStep1 + timeStep2 +
                                               timeStep3 + timeStep4,
                                               imgTargetCup.gameObject));
    }
    /// <summary>
    /// Turns on the named effect child of the target cup slot after the delay. Transform.Find
    /// returns null when that child is missing, so the slot must contain it.
    /// </summary>
    private IEnumerator ShowReceiveCupPartDelay(float delay, GameObject cup)
    {
        yield return new WaitForSeconds(delay);
        Transform partSystem = cup.transform.Find("tx_dzn_jbhq_guangxiao");
        partSystem.gameObject.SetActive(true);
    }



    /// <summary>
    /// Marks the round as lost on the losing player's border.
    /// </summary>
    private void SetRoundFail()
    {
        if (roundResult == GameResult.draw)
        {
            return;
        }
        int playerid = 1;
        if (roundResult == GameResult.win)
        {
            playerid = (2 - ClassicDataManager.GetCurClassicData().self) + 1;
        }
        else if (roundResult == GameResult.fail)
        {
            playerid = ClassicDataManager.GetCurClassicData().self;
        }
       

        Image imgBtmPlayer = null;
        if (playerid == 1)
        {
            imgBtmPlayer = btmPlayer1;
        }
        else
        {
            imgBtmPlayer = btmPlayer2;
        }
        Image btmNormRoud = imgBtmPlayer.transform.Find("btmNormRoud").GetComponent<Image>();
        string strBtmWin = "btmWin" + gameRound;
        string strImgFail = "imgFail" + gameRound;
        Image imgCup = btmNormRoud.transform.Find(strBtmWin).GetComponent<Image>();
        Image imgFail = btmNormRoud.transform.Find(strImgFail).GetComponent<Image>();
        imgCup.gameObject.SetActive(false);
        imgFail.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivates the object after the delay; HidePlayerTurn uses this to let its shrink tween
    /// finish first.
    /// </summary>
    private IEnumerator HideObjDelay(float delayTime, GameObject obj)
    {
        yield return new WaitForSeconds(delayTime);
        obj.SetActive(false);
    }
    /// <summary>
    /// Deactivates the object after the delay, then moves it to the given world position, ready for
    /// its next showing.
    /// </summary>
    private IEnumerator HideAndReposObjDelay(float delayTime, GameObject obj, Vector3 pos)
    {
        yield return new WaitForSeconds(delayTime);
        obj.SetActive(false);
        obj.transform.position = pos;
    }
    /// <summary>
    /// Resets the over time result.
    /// </summary>
    protected virtual void ResetOverTimeResult()
    {
        Text txtRound = palRoundResult.transform.Find("txtRound").GetComponent<Text>();
        Text txtReult = palRoundResult.transform.Find("txtReult").GetComponent<Text>();
        Text txtScore1 = palRoundResult.transform.Find("txtScore1").GetComponent<Text>();
        Text txtScore2 = palRoundResult.transform.Find("txtScore2").GetComponent<Text>();
        Text txtDist1 = palRoundResult.transform.Find("txtDist1").GetComponent<Text>();
        Text txtDist2 = palRoundResult.transform.Find("txtDist2").GetComponent<Text>();

        txtRound.text = DescManager.GetInstance().OverTimeDesc();
        string description;
        if (ClassicDataManager.GetRoundResult() == GameResult.win)
        {
            description = DescManager.GetInstance().GameWinDesc();
            txtReult.color = new Color(0, 20f / 255, 128f / 255, 1);
        }
        else if (ClassicDataManager.GetRoundResult() == GameResult.fail)
        {
            description = DescManager.GetInstance().GameLoseDesc();
            txtReult.color = new Color(235f / 255, 0, 10f / 255, 1);
        }
        else
        {
            description = DescManager.GetInstance().GameDrawDesc();
            txtReult.color = new Color(66f / 255, 235f / 255, 0, 1);
        }
        txtReult.text = description;
        txtScore1.gameObject.SetActive(false);
        txtScore2.gameObject.SetActive(false);
        txtDist1.gameObject.SetActive(true);
        txtDist2.gameObject.SetActive(true);
        // Only a positive distance is printed, so 0 and negative values show "-" here, whereas
        // RecordScore prints 0 as a number.
        if (ClassicDataManager.extraDist[0] > 0)
        {
            txtDist1.text = ClassicDataManager.extraDist[0].ToString();
        }
        else
        {
            txtDist1.text = "-";
        }
        if (ClassicDataManager.extraDist[1] > 0)
        {
            txtDist2.text = ClassicDataManager.extraDist[1].ToString();
        }
        else
        {
            txtDist2.text = "-";
        }
    }
    /// <summary>
    /// Resets the round result.
    /// </summary>
    protected virtual void ResetRoundResult()
    {
        Text txtRound = palRoundResult.transform.Find("txtRound").GetComponent<Text>();
        Text txtReult = palRoundResult.transform.Find("txtReult").GetComponent<Text>();
        Text txtScore1 = palRoundResult.transform.Find("txtScore1").GetComponent<Text>();
        Text txtScore2 = palRoundResult.transform.Find("txtScore2").GetComponent<Text>();

        txtRound.text = DescManager.GetInstance().SetDesc(ClassicDataManager.gameRound);
        string description;
        if (ClassicDataManager.GetRoundResult() == GameResult.win)
        {
            description = DescManager.GetInstance().GameWinDesc();
            txtReult.color = new Color(0, 20f / 255, 128f / 255, 1);
        }
        else if (ClassicDataManager.GetRoundResult() == GameResult.fail)
        {
            description = DescManager.GetInstance().GameLoseDesc();
            txtReult.color = new Color(235f / 255, 0, 10f / 255, 1);
        }
        else
        {
            description = DescManager.GetInstance().GameDrawDesc();
            txtReult.color = new Color(66f / 255, 235f / 255, 0, 1);
        }
        txtReult.text = description;
        // txtScore1 always shows seat 1. Scores are indexed gameRound - 1, so round 1 reads
        // element 0. The local score goes to whichever field matches the "self" seat.
        if (ClassicDataManager.GetCurClassicData().self == 1)
        {
            txtScore1.text = ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1].ToString();
            txtScore2.text = ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1].ToString();
        }
        else
        {
            txtScore1.text = ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1].ToString();
            txtScore2.text = ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1].ToString();
        }
    }

    /// <summary>
    /// Shows the aim bar full, in the color used for more than half the time left. It places the
    /// bar by mapping the sight's position from the shoot camera into the child UI camera, so the
    /// bar follows the sight on screen.
    /// </summary>
    public void StartReflushAimTime()
    {
        sldAimTime.transform.Find("Fill Area/Fill").GetComponent<Image>().color = new Color32(37, 224, 237, 255);
        sldAimTime.gameObject.SetActive(true);
        sldAimTime.value = 1;
        sldAimTime.transform.position = PublicFunction.GetFollowPosWithDiffCamera(gameControl.shooterManager.sight.transform.position,
                                                gameControl.cameraManager.shootCamera,
                                                this.transform.Find("UICamera").GetComponent<Camera>());
    }

    /// <summary>
    /// Called repeatedly while aiming. It sets the bar to the fraction of time left and re-pins it
    /// over the sight. For example, with maxAimTime 10 and aimTime 6, 4 is left, the value is 0.4
    /// and the bar is yellow. Above half the bar is cyan, from a quarter to half it is yellow, and
    /// below a quarter it is red.
    /// </summary>
    public virtual void ReflushAimTime()
    {
        float remainTime = GameConfig.maxAimTime - gameControl.aimTime;
        sldAimTime.value = remainTime / GameConfig.maxAimTime;
        sldAimTime.transform.position = PublicFunction.GetFollowPosWithDiffCamera(gameControl.shooterManager.sight.transform.position,
                                                    gameControl.cameraManager.shootCamera,
                                                    this.transform.Find("UICamera").GetComponent<Camera>());
        if (remainTime > GameConfig.maxAimTime / 2)
        {
            sldAimTime.transform.Find("Fill Area/Fill").GetComponent<Image>().color = new Color32(37, 224, 237, 255);
        }
        else if (remainTime <= GameConfig.maxAimTime / 2 && remainTime >= GameConfig.maxAimTime / 4)
        {
            sldAimTime.transform.Find("Fill Area/Fill").GetComponent<Image>().color = new Color32(233, 204, 0, 255);
        }
        else
        {
            // isTimeCritical is set on the controller, so the warning pulse starts only once until
            // that flag is cleared somewhere else.
            if (!gameControl.isTimeCritical)
            {
                gameControl.isTimeCritical = true;
                AimTimeCritica();
            }
            sldAimTime.transform.Find("Fill Area/Fill").GetComponent<Image>().color = new Color32(235, 47, 10, 255);
        }
        // Checked after the color update, so the bar is hidden on the same call in which time runs
        // out.
        if (remainTime <= 0)
        {
            EndAimTime();
        }
    }

    /// <summary>
    /// Hides the bar and the warning overlay. DOKill(false) stops the overlay's tweens without
    /// snapping them to their end values.
    /// </summary>
    public void EndAimTime()
    {
        sldAimTime.gameObject.SetActive(false);
        imgTimeOutFade.DOKill(false);
        imgTimeOutFade.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pulses the warning overlay. Each loop fades in over 0.375 s and out over 0.375 s, and 10
    /// loops last 7.5 s unless EndAimTime stops them first.
    /// </summary>
    public void AimTimeCritica()
    {
        imgTimeOutFade.gameObject.SetActive(true);
        Tween twFadeOut = imgTimeOutFade.DOFade(1f, 0.375f)
                                        .SetEase(Ease.OutQuad);
        Tween twFadeIn = imgTimeOutFade.DOFade(0f, 0.375f);
        Sequence seqTimeOut = DOTween.Sequence();
        seqTimeOut.Append(twFadeOut);
        seqTimeOut.Append(twFadeIn);

        seqTimeOut.SetLoops(10);
        seqTimeOut.SetAutoKill();
    }
    /// <summary>
    /// 轮次开始显示
    /// </summary>
    public virtual void ShowPlayerTurn()
    {
        string palName = "palTurn";
        string strName = DescManager.GetInstance().RivalTurnDesc();
        if (gameControl.shooterManager.isSelf)
        {
            palName += ClassicDataManager.GetCurClassicData().self;

            strName = DescManager.GetInstance().YourTurnDesc();
            palTurn = cvsGame.transform.Find(palName).GetComponent<Image>();
            Image imgHead = palTurn.transform.Find("imgHead").GetComponent<Image>();
            Image imgCountry = palTurn.transform.Find("imgCountry").GetComponent<Image>();
            SetSelfTurnHead(imgHead, imgCountry);
        }
        else
        {
            palName += ((2 - ClassicDataManager.GetCurClassicData().self) + 1);
            palTurn = cvsGame.transform.Find(palName).GetComponent<Image>();
            Image imgHead = palTurn.transform.Find("imgHead").GetComponent<Image>();
            Image imgCountry = palTurn.transform.Find("imgCountry").GetComponent<Image>();
            SetOppentTurnHead(imgHead, imgCountry);

        }
        Text txtName = palTurn.transform.Find("txtName").GetComponent<Text>();
        txtName.text = strName;
        Text txtArrow = palTurn.transform.Find("txtArrow").GetComponent<Text>();
        // Shows the arrow number as round total minus the counter plus 1, over the total. For
        // example, a total of 3 with a counter of 3 gives "1/3", and a counter of 1 gives "3/3".
        txtArrow.text = (ClassicDataManager.GetCurRoundClassicData().arrowCount
                        - ClassicDataManager.arrowCount + 1)
                + "/" + ClassicDataManager.GetCurRoundClassicData().arrowCount;
        palTurn.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        palTurn.gameObject.SetActive(true);
        Tween twScale = palTurn.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f);
        twScale.SetAutoKill();
        StartCoroutine(HidePlayerTurn(GameConfig.timeTurnToPlayer));
    }


    /// <summary>
    /// After the delay it forces the banner active, shrinks it to zero over 0.2 s and deactivates
    /// it 0.25 s later, so the shrink finishes before it disappears. It reads the palTurn field at
    /// that moment.
    /// </summary>
    protected IEnumerator HidePlayerTurn(float delay)
    {
        yield return new WaitForSeconds(delay);
        palTurn.gameObject.SetActive(true);
        Tween twScale = palTurn.rectTransform.DOScale(new Vector3(0, 0, 0), 0.2f);
        twScale.SetAutoKill();
        StartCoroutine(HideObjDelay(0.25f, palTurn.gameObject));
    }
    /// <summary>
    /// Sets up overtime. It disposes of the animated cups from earlier rounds, shows the overtime
    /// image over the mask and slides it in. It plays the countdown sound after 1 s and starts the
    /// countdown, which calls EndOverTimePrepare when it finishes.
    /// </summary>
    public virtual void OverTimePrepare()
    {
        for (int i = 0; i < imgCups.Count; i++)
        {
            Destroy(imgCups[i]);
        }
        imgCups.Clear();
        imgOverTime.gameObject.SetActive(true);
        panelMask.gameObject.SetActive(true);
        OverTimePrompt();
        StartCoroutine(MusicManager.PlaySoundWithEvent(1f, SoundEvent.cutdown));
        StartCoroutine(BeginOverTimeDown(3, 0.5f));
    }
    /// <summary>
    /// Overs the time prompt.
    /// </summary>
    protected void OverTimePrompt()
    {
        float movePosition = imgOverTime.transform.localPosition.x;
        movePosition += imgOverTime.rectTransform.rect.width;
        Tween twMove = imgOverTime.rectTransform.DOLocalMoveX(movePosition, 0.3f);
        twMove.SetAutoKill();
    }

    /// <summary>
    /// Recursive countdown. Each call waits, decrements, schedules the next call with a 1 s wait
    /// and then shows sprite "cutdown_(time+1)". Traced from OverTimePrepare's (3, 0.5): sprite 3
    /// at 0.5 s, 2 at 1.5 s, 1 at 2.5 s, and at 3.5 s time reaches -1, so EndOverTimePrepare runs
    /// and sprite 0 is loaded.
    /// </summary>
    protected IEnumerator BeginOverTimeDown(int time = 3, float delay = 1f)
    {
        yield return new WaitForSeconds(delay);
        time--;
        if (time >= 0)
        {
            StartCoroutine(BeginOverTimeDown(time, 1f));
        }
        else
        {
            EndOverTimePrepare();
        }

        Image imgCutDown = imgOverTime.transform.Find("imgCutDown").GetComponent<Image>();
        imgCutDown.gameObject.SetActive(true);
        // Each tick restarts the digit from 0.1 scale and zero alpha, so the scale-up and fade-in
        // replay for every number.
        imgCutDown.transform.localScale = new Vector3(.1f, .1f, .1f);
        Color color = imgCutDown.color;
        color.a = 0;
        imgCutDown.color = color;
        string strtImageName = UIBaseManager.GetUiSpritePath("classic/cutdown_") + (time + 1);//cutdown path

        imgCutDown.overrideSprite = Resources.Load(strtImageName, typeof(Sprite)) as Sprite;
        Tween twScale = imgCutDown.rectTransform.DOScale(new Vector3(1, 1, 1), 0.5f)
                                                .SetEase(Ease.OutBack);
        Tween twFade = imgCutDown.DOFade(1, 0.5f);
        // The OutBack ease is replaced, so the digit scales with OutQuad.
        twScale.SetEase(Ease.OutQuad);
        Sequence seqDown = DOTween.Sequence();
        seqDown.Append(twScale);
        seqDown.Join(twFade);
        seqDown.SetAutoKill();
    }

    /// <summary>
    /// Removes the mask and the overtime image, then hands control back to the controller's
    /// overtime handler.
    /// </summary>
    public void EndOverTimePrepare()
    {
        panelMask.gameObject.SetActive(false);
        imgOverTime.gameObject.SetActive(false);
        ((ClassicControl)gameControl).OverTimeEndProc();
    }

    /// <summary>
    /// Queues the classic finish screen by name.
    /// </summary>
    public override void OverGame()
    {
        UIBaseManager.PushUiName("cvsClassicFinish", false);
    }

    /// <summary>
    /// Darkens the background, hides the pause button, brings the pause panel to the center and
    /// sets isPause, which Update reads to choose resume on the next Escape press.
    /// </summary>
    protected override void pauseGame()
    {
        DarkBackgroud(panelMask);
        btnPauseGame.gameObject.SetActive(false);
        MoveToCenter(palPause);
        isPause = true;
    }

    /// <summary>
    /// Reverses pauseGame and returns the panel to the y position stored in StartProc.
    /// </summary>
    protected override void ResumeGame()
    {
        LightBackgroud(panelMask);
        isPause = false;
        btnPauseGame.gameObject.SetActive(true);
        MoveToTop(palPause, initPausePos.y);
    }

    /// <summary>
    /// Leaving a match in progress. It hides the banner, resets the win-streak statistic, sends a
    /// message over the socket and runs the match balance step on exit. It queues the menu screens,
    /// restarts the background music, reports the level exit, counts the match as a failure and
    /// sets the controller to game over.
    /// </summary>
    public override void BackUiLayer()
    {
        GameSDKManager.s_instance.HideBanner();
        GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
        NetManager.GetInstance().SendMsgToWs("uus", null, null, 30, 2);
        ClassicDentargMatch.GetInstance().BalanceEvaluateWhenExit();
        UIBaseManager.PushUiName("cvsMainMenu", false);
        UIBaseManager.PushUiName("cvsClassicSelect", false);
        UIBaseManager.PushUiName("cvsClassicFinish", false);
        MusicManager.StopMusic();
        MusicManager.PlayBGM();
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3,
                         ClassicDataManager.GetCurClassicData().umengID, string.Empty,
                         0f, 0f);
        GameDataManager.gameFailedTime++;
        gameControl.setShootStatus(ShootStatus.gameOver);
    }

    /// <summary>
    /// Shows a short "not your turn" prompt at the given world position. A prompt still held in the
    /// field is passed to Destroy first. The new one pulses to 1.2 and back twice over 0.6 s, fades
    /// out over 1 s and is destroyed after 2 s.
    /// </summary>
    public void ShowNotYourTurn(Vector3 pos)
    {
        if (imgNotYourTurn != null)
        {
            Destroy(imgNotYourTurn);
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.ban);

        imgNotYourTurn = ResourceManager.CreateUiObj("imgNotYourTurn").GetComponent<Image>();
        imgNotYourTurn.transform.SetParent(cvsGame.transform, false);
        Color color = imgNotYourTurn.color;
        color.a = 1;
        imgNotYourTurn.color = color;
        imgNotYourTurn.gameObject.SetActive(true);
        imgNotYourTurn.transform.position = pos;
        Tween twScaleOne = imgNotYourTurn.rectTransform.DOScale(1.2f, 0.2f).SetEase(Ease.Linear);
        Tween twScaleTwo = imgNotYourTurn.rectTransform.DOScale(1.0f, 0.1f).SetEase(Ease.Linear);
        Tween twScaleThree = imgNotYourTurn.rectTransform.DOScale(1.2f, 0.2f).SetEase(Ease.Linear);
        Tween twScaleFour = imgNotYourTurn.rectTransform.DOScale(1.0f, 0.1f).SetEase(Ease.Linear);
        Tween twFade = imgNotYourTurn.DOFade(0f, 1).SetEase(Ease.InExpo);
        Sequence seqScale = DOTween.Sequence();
        seqScale.Append(twScaleOne);
        seqScale.Append(twScaleTwo);
        seqScale.Append(twScaleThree);
        seqScale.Append(twScaleFour);
        seqScale.Append(twFade);
        seqScale.SetAutoKill();
        StartCoroutine(UIBaseManager.DestroyObjDelay(2, imgNotYourTurn.gameObject));
    }

    /// <summary>
    /// Hides the prompt and clears isPrompting after the delay.
    /// </summary>
    private IEnumerator HideNotYourTurnDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        imgNotYourTurn.gameObject.SetActive(false);
        isPrompting = false;
    }

    /// <summary>
    /// Fills both in-game borders. The local player goes in seat "self" and the opponent in the
    /// other seat. It then sets the distance display from the first round's data.
    /// </summary>
    protected override void LoadGameBorder()
    {
        Image imgSelf, imgOppent;
        if (ClassicDataManager.GetCurClassicData().self == 1)
        {
            imgSelf = btmPlayer1;
            imgOppent = btmPlayer2;
        }
        else
        {
            imgSelf = btmPlayer2;
            imgOppent = btmPlayer1;
        }
        Text txtSelfName = imgSelf.transform.Find("txtgName").GetComponent<Text>();
        Image imgSelfHead = imgSelf.transform.Find("imgHead").GetComponent<Image>();
        Image imgSelfCountry = imgSelf.transform.Find("imgCountry").GetComponent<Image>();
        SetSelfNameAndHead(txtSelfName, imgSelfHead, imgSelfCountry);
        Text txtOppentName = imgOppent.transform.Find("txtgName").GetComponent<Text>();
        Image imgOppentHead = imgOppent.transform.Find("imgHead").GetComponent<Image>();
        Image imgOppentCountry = imgOppent.transform.Find("imgCountry").GetComponent<Image>();
        SetOppentNameAndHead(txtOppentName, imgOppentHead, imgOppentCountry);
        ResetDistanceShow(ClassicDataManager.GetCurClassicData().roundDatas[0].distBridle);
    }

    /// <summary>
    /// Returns the result board as the data border used by the base manager.
    /// </summary>
    protected override GameObject GetGameDataBorder()
    {
        return palGameResult.gameObject;
    }
}
