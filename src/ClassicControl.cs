/*
 * Runs a two-player classic archery match between the local player and an AI rival, as a
 * status-driven loop. UpdateProc dispatches each frame on `status`, and many transitions are
 * deferred through Invoke("NoticeNextStatus") with per-state delays from ChangeShootStatutsDelay.
 * For each arrow, both sides take a turn in sequence: draw, aim (mouse/touch for the player,
 * scripted random aim steps for the AI), shoot, flight forecast, flight and scoring.
 * `comleteCount` counts the shots taken in that pair. Once both have shot, NextArrowPrapre
 * decrements the static arrow count and at zero settles the round into `winCount`. NextRoundPrapre
 * then ends the match early or starts the next round, with round 4 acting as a repeatable
 * tie-break. FinishGame applies rewards, experience and statistics, and leaves `status` at
 * gameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ClassicControl : GameControl {
    /// <summary>
    /// Set true by ChangePlayerPrepare; while it stays true, GotoPlayerTurn skips the turn-change
    /// setup and only drives the turn camera.
    /// </summary>
    public bool isTurnPrepare;                                      // 判断是否是轮次准备阶段
    /// <summary>
    /// Incremented by shoot, OtherShootParamPrepare and both timeout handlers; a value of 2 means
    /// both sides have used the current arrow, which routes the flow to nextArrow, and
    /// NextArrowPrapre resets it to 0.
    /// </summary>
    public int comleteCount;                                        // 记录射箭结束个数
    /// <summary>
    /// Net round score from the player's side: +1 per round won and -1 per round lost in
    /// NextArrowPrapre, with draws leaving it unchanged.
    /// </summary>
    private int winCount = 0;                                       // 用于控制最后一轮提前结束条件  >=2 or <=-2
    public ClassicUiManager classicUiManager;
    public float timeJudgeWhoWin;                                   // 判断回合的时间
    /// <summary>
    /// Magnitude of the VelocityChange applied to the rival's arrow in OtherCalAndArrowAddVelocity;
    /// CalOtherArrowImplus overwrites the initial 10 at StartProc.
    /// </summary>
    protected float otherArrowImplus = 10f;                         // 对方箭矢弹射力度

    protected float otherTotalAimTime;                              // 其他玩家的总瞄准时间
    protected bool isAimPrepare;                                    // 是否瞄准之前的准备阶段
    protected bool isOtherAimPrepare;                               // 对方是否瞄准之前的准备阶段
    protected float otherAimInterval;                               // 对方单步瞄准时间
    protected Vector3 otherTargetPoint;                             // 对方射箭目标位置
    protected Vector3 otherHitPos;                                  // 对方命中位置坐标
    protected int otherAimCount;                                    // 对方盲射的总次数
    protected int otherCurAimCount;                                 // 记录对方当前盲射的次数
    protected float otherAimDist;                                   // 对方盲射的距离
    protected float speedOtherMove;                                  // 对方瞄准时的速度
    /// <summary>
    /// Third argument to LookatPoint on every AI aim frame; SetAiAimAction picks 1.8 (4.7999997
    /// when aiming at the other bridle), 0.59999996 or 0.120000005 per step.
    /// </summary>
    protected float otherAimdegressDetal;    
    protected float otherAimStepTime;                               // 对方瞄准累计时间
    protected bool isOtherAimOver;                                  // 对方是否瞄准结束


    /// <summary>
    /// Set by IsAiShootOtherTarget to make GetOtherShootPos aim at otherBridle instead of the
    /// rival's own bridle; RestAiBehavio clears it after each AI shot.
    /// </summary>
    public bool isAiHitOtherBrilde;
    /// <summary>
    /// Set through SetPlayerHitWrongTarget and read by IsAiShootOtherTarget as a precondition for
    /// the AI answering in kind; cleared together with the AI flag.
    /// </summary>
    public bool isPlayerHitOtherBrilde;
    /// <summary>
    /// The bridle not assigned to the current shooter; its "ban" child is shown while the current
    /// bridle's is hidden.
    /// </summary>
    protected GameObject otherBridle;

    public ClassicStateMachine classicStateMachine;

    /// <summary>
    /// While true, PlayHeartBeatWhenOverTime keeps rescheduling itself every second; IdleProc sets
    /// it in overtime rounds and shoot clears it.
    /// </summary>
    public bool isPlayHeartBeat = false;

    /// <summary>
    /// Predicted ring score for the AI's next shot; CalOtherHitPosA places the aim point (11 -
    /// score) ring radii from the bridle centre, so a higher score lands closer.
    /// </summary>
    protected float opponentScore = 0;                              // A.I的箭矢命中分数
    /// <summary>
    /// Random direction scaled to one ring radius, chosen once per AI turn by CalOtherTargetPoint.
    /// </summary>
    protected Vector2 rivalHitDirection;                            // A.I的箭矢命中方向
    /// <summary>
    /// Scratch vector: first the ring-radius direction, then overwritten by
    /// RefreshOpponentAimOffset with the small per-step aim jitter.
    /// </summary>
    protected Vector2 opponentUnitCircle;                           // A.I在单位圆上的随机值
	
    /// <summary>
    /// Computes the rival's arrow impulse from the target distance and the bow strength. The fly
    /// time works out to arrowFlyTime*d/10/strength, so the distance cancels and the result is
    /// 10*strength/arrowFlyTime unless the 0.2 floor applies. For example, with arrowFlyTime 1, d
    /// 20 and strength 2, the fly time is 1 and the impulse is 20; with strength 20, the fly time
    /// clamps to 0.2 and the impulse is 100.
    /// </summary>
    public virtual void CalOtherArrowImplus(float distBridle, EquipData equipData) {
        float strength = EquipDataManager.GetEquipPropData(equipData, PropType.strength);
        // Strength below 1 is raised to 1, so a weak or zero stat never lengthens the fly time or
        // divides by zero.
        if (strength < 1)
            strength = 1;

        float baseArrowImplus = 10f;
        float baseDist = 10f;
        float baseArrowFlyTime = GameConfig.arrowFlyTime;
        // Linear in distance: a distance of 10 gives exactly the base fly time, and a distance of
        // 20 gives twice it.
        float arrowFlyTime = baseArrowFlyTime + (distBridle - baseDist) / baseDist * baseArrowFlyTime;
        float less1MinFlyTime = 0.2f;
        arrowFlyTime /= strength;
        // Floor of 0.2 keeps the divisor on the next line positive, so the impulse stays finite
        // for high strength or short distances.
        arrowFlyTime = arrowFlyTime < less1MinFlyTime ? less1MinFlyTime : arrowFlyTime;
        otherArrowImplus = baseArrowImplus * (distBridle / baseDist) / arrowFlyTime;
    }
    /// <summary>
    /// Builds the scene through init before resetting per-match flags, so the shooters and camera
    /// exist when they are initialised below.
    /// </summary>
    void Awake()
    {
        init();
        winCount = 0;
        aimTime = 0;
        isTimeCritical = false;             // 是否倒计时
        isTurnPrepare = false;              // 是否是显示箭矢是否是自己的准备
        isBowInRange = true;                // 是否在提醒线里面
        addTimeArrowAndSight = 0;           // 箭和目标合二为一
        status = ShootStatus.showSence;     // 开始默认状态
        shootResult = ShootResult.outBridle;
        isOtherAimPrepare = false;
        isAiHitOtherBrilde = false;
        isPlayerHitOtherBrilde = false;
        //initsence
        for (int index = 0; index < 2; index++)
        {
            // Shooter slot 0 is always initialised as the local player and slot 1 as the rival.
            bool isSelf = false;
            if(index == 0)
            {
                isSelf = true;
            }
            senceInitor.shooters[index].transform.GetComponent<ShooterManager>().Init(index, isSelf);
           
        }
        cameraManager.Init();

        // Aim view mode 1 needs the shoot camera's start rotation reset after the camera manager
        // is initialised.
        if (GameConfig.aimViewMode == 1)
            cameraManager.ResetShootCameraStartRatation(true);
        
    }

    void Start()
    {
        StartProc();
    }

    void Update()
    {
        classicStateMachine.StateUpdate();
    }
    
    /// <summary>
    /// The order matters: senceInitor must be found before InitSence uses it, and InitGameUi must
    /// create classicUiManager before InitGameObjAndParam looks up children under it.
    /// environmentManager is only assigned in that step, so AwakeProc runs last.
    /// </summary>
    override protected void init() {
        ReadConfData();

        ClassicDataManager.InitRoundData();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        //调整左右平衡
        for (int index = 0; index < 2; index++) {
            // When the local player is slot 2, both shooters' x positions are mirrored, e.g. 3
            // becomes -3, swapping their left/right sides.
            if (ClassicDataManager.GetCurClassicData().self == 2) {
                Vector3 pos = senceInitor.shooters[index].transform.localPosition;
                pos.x = -pos.x;
                senceInitor.shooters[index].transform.localPosition = pos;
            }
        }
        CreateTargets();
        InitDistanceFlag();

        environmentManager.AwakeProc();
    }

    /// <summary>
    /// Every reference is resolved by child name; Transform.Find returns null for a missing name,
    /// so a renamed prefab child would throw here during Awake.
    /// </summary>
    override protected void InitGameObjAndParam() {
        senceInitor.gameInfo = classicUiManager.transform.Find("GameInfo").gameObject;         // 获取游戏信息ui
        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
        aimTimeManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<AimTimeManager>();
        arrowCountManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>();
    }

    /// <summary>
    /// Instantiates the classic UI prefab from the core prefab path and keeps its ClassicUiManager;
    /// every later UI call goes through this reference.
    /// </summary>
    public override void InitGameUi() {
        string gameUiName = ResourceManager.pathGameCorePref;
        gameUiName += "ClassicUiController";
        classicUiManager = ResourceManager.CreateGameObjFullPath(gameUiName).GetComponent<ClassicUiManager>();
    }

    /// <summary>
    /// The active shooter starts as the slot of the local player's 1-based `self` index, e.g. self
    /// 1 selects shooters[0].
    /// </summary>
    override protected void InitSence() {
        
        InitShooter();
        senceInitor.gameController = transform.gameObject;
        shooterManager = senceInitor.shooters[ClassicDataManager.GetCurClassicData().self- 1].GetComponent<ShooterManager>(); 
    }
    
    /// <summary>
    /// Copies the round and result timing values used by ChangeShootStatutsDelay after the base
    /// class reads its own configuration.
    /// </summary>
    protected override void ReadConfData() {
        base.ReadConfData();
        timeBtwRound = GameConfig.timeBtwRound;
        timeWhenMoveCnt = GameConfig.timeWhenMoveCnt;
        timeWhenshowResult = GameConfig.timeWhenshowResult;
        timeJudgeWhoWin = GameConfig.judgeWhoWinTime;
    }

    /// <summary>
    /// Refreshes both bridle references, shows the "ban" marker only on the other bridle,
    /// recomputes the player's arrow impulse for this round's distance, and sets the miss line.
    /// outBridleZ is the bridle's z plus the target control's out range plus the arrow collider's
    /// length, and CheckArrowOutBridle adds a further buffer to it.
    /// </summary>
    public override void ResetCurBridle() {
        bridle = targetsControl.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();

        otherBridle = targetsControl.GetOtherBridle();

        bridle.transform.Find("ban").gameObject.SetActive(false);
        otherBridle.transform.Find("ban").gameObject.SetActive(true);
        CalArrowImplus(GetBridleDesignDistance());
        
        outBridleZ = bridle.transform.position.z + targetsControl.outRange;
        outBridleZ += shooterManager.arrow.GetComponent<CapsuleCollider>().height;
    }

    /// <summary>
    /// Rounds are 1-based, so round 1 reads roundDatas[0].
    /// </summary>
    public override float GetBridleDesignDistance() {
        ClassicSoloData classicData = ClassicDataManager.GetCurClassicData();
        return classicData.roundDatas[ClassicDataManager.gameRound - 1].distBridle;
    }

    void CheckBowInRange()
    {
    }

    /// <summary>
    /// Match start: charges the trophy entry for the level, prepares the bridle and UI, bumps the
    /// play counter, sends the level-start tracking event, and finally sizes the rival's arrow
    /// impulse from its own bow.
    /// </summary>
    override protected void StartProc() {
        GameDataManager.DeducteMultiTrophy(ClassicDataManager.curLevel + 1);
        ResetCurBridle();
        classicUiManager.BeginClassicGame();
        status = ShootStatus.showSence;
        GameDataManager.SetStaticData(GameStasticsType.classicRecord, GameDataManager.classicPlayCount + 1);
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 1, ClassicDataManager.GetCurClassicData().umengID);
        CheckHasAsync("cvsClassicFinish");
        InitOtherParam();
    }

    protected void InitOtherParam() {
        // Slot 1 of senceInitor supplies the bow whose strength sets the rival impulse.
        ShooterManager other = GetOtherShooter();
        CalOtherArrowImplus(GetBridleDesignDistance(), other.bowData);
    }

    public ShooterManager GetOtherShooter() {
		return senceInitor.GetShooterManager(1);
	}

    /// <summary>
    /// Runs the per-frame handler for the current status, and does nothing while a game UI element
    /// is being clicked. States without a branch here (gameOver, judgeWhoWin, aimTimeOut, the
    /// move-to-centre and result-wait states, overTimePrepaer) wait for a scheduled
    /// NoticeNextStatus or another caller to move them on.
    /// </summary>
    override protected void UpdateProc() {
        if (classicUiManager.isGameUiClick)
            return;
        if (status == ShootStatus.idle)
            IdleProc();
        else if (status == ShootStatus.showSence)
            ShowPlayerTurn();
        else if (status == ShootStatus.nextDrawPrepare)
            DrawPrepare();
        else if (status == ShootStatus.drawArrow)
            DrawArrow();
        else if (status == ShootStatus.aiming)
            aimBeforeShoot();
        else if (status == ShootStatus.shootForecast)
            ShootForecast();
        else if (status == ShootStatus.shooting)
            ShootingProc();
        else if (status == ShootStatus.otherShooting)
            OtherShootingProc();
        else if (status == ShootStatus.showResult)
            ShowResultProc();
        else if (status == ShootStatus.finish)
            FinishGame();
        else if (status == ShootStatus.otherTurn || status == ShootStatus.selfTurn)
            GotoPlayerTurn();
        else if (status == ShootStatus.otherDrawArrow)
            OtherDrawArrow();
        else if (status == ShootStatus.otherAim)
            OtherAiming();
        else if (status == ShootStatus.nextArrow)
            NextArrowPrapre();
        else if (status == ShootStatus.nextRound)
            NextRoundPrapre();
    
    }
    /// <summary>
    /// Entry point that starts the player's draw phase.
    /// </summary>
    override public void beginShoot() {
        status = ShootStatus.drawArrow;
    }
    override protected void ResetShooter() {
        shooterManager.ResetShootRotation();
    }
    /// <summary>
    /// Releases the player's arrow. It counts the shot, stops the aim timer, records the arrow's
    /// flight direction, applies velocity and evaluates the result through the base class, then
    /// detaches the arrow from the shooter. It pauses target motion until DrawPrepare resumes it,
    /// and hides the bow while ResetBowAndShooter is delayed by 0.12s.
    /// </summary>
    override public void shoot() {
        
        shootForestLastTime = 0;
        isPreCalRings = false;
        this.comleteCount++;
        aimTimeManager.isTiming = false;
        MusicManager.PlaySound("sound/ArrowShoot");
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);

        AddVelocityAndCalResultEvaluate();
        classicUiManager.EndAimTime();
        targetsControl.PauseTargetsMove();
        shooterManager.arrow.transform.parent = null;
        shooterManager.isArrowNew = false;
        classicUiManager.RefreshClassicArrowCountUi();
        
        HideBowAndShooter();
        Invoke("ResetBowAndShooter", 0.12f);  // 这里解决了瞬间产生两支箭 及 0.得玩个蛋的问题
        
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0));
        // Only the player's shot is counted here; OtherShoot does not call AddArrowCount.
        ClassicDentargMatch.GetInstance().AddArrowCount();
        cameraManager.ResetViewField();

        
        StartCoroutine(PlayArrowShotingSoundDelay(0));

        // Clearing the flag stops the heartbeat chain at its next one-second tick.
        if (isPlayHeartBeat) {
            isPlayHeartBeat = false;
        }

        // A perfect result also spins the arrow; ShootingProc applies the time-scale effect for
        // the same case.
        if (shootResult == ShootResult.perfecet)
            shooterManager.arrow.transform.GetComponent<ArrowObj>().StartRotaion();
       
        // The face button stays hidden from the shot until NextArrowPrapre shows it again.
        classicUiManager.gameface.btnFace.gameObject.SetActive(false);


    }

    /// <summary>
    /// Gives a 1-in-2 chance of a rival taunt when the AI wins. Of the eight face values, 0–4 give
    /// proud (5/8), 5 gives publicity (1/8) and 6–7 give boring (2/8). Nothing happens when rival
    /// faces are switched off.
    /// </summary>
    virtual protected void AiWinGameFace() {
        if (!classicUiManager.gameface.isRivalShowFace)
            return;
        

        if (UnityEngine.Random.Range(0, 2) == 1) {
            int face = UnityEngine.Random.Range(0, 8);
            if (face < 5) {
                classicUiManager.gameface.SetAiFace(AiMood.pround, 0.5f, 2);
            }
            else if (face < 6) {
                classicUiManager.gameface.SetAiFace(AiMood.publicity, 0.5f, 2);
            }
            else {
                classicUiManager.gameface.SetAiFace(AiMood.boring, 0.5f, 2);
            }
            classicUiManager.gameface.GeneralRivalFaceShow();
        }
    }
    /// <summary>
    /// Gives a 1-in-3 chance of a rival reaction when the AI loses: depressed for 5/8 of face
    /// values, boring 1/8, anger 2/8.
    /// </summary>
    virtual protected void AiLoseGameFace() {
        if (!classicUiManager.gameface.isRivalShowFace)
            return;

        if (UnityEngine.Random.Range(0, 3) == 0) {
            int face = UnityEngine.Random.Range(0, 8);
            if (face < 5) {
                classicUiManager.gameface.SetAiFace(AiMood.depressed, 0.5f, 2);
            } else if (face < 6) {
                classicUiManager.gameface.SetAiFace(AiMood.boring, 0.5f, 2);
            } else {
                classicUiManager.gameface.SetAiFace(AiMood.anger, 0.5f, 2);
            }
            classicUiManager.gameface.GeneralRivalFaceShow();
        }

    
    }

    /// <summary>
    /// Settles the match once. When CDManager allows a score submission, it pays out by result; in
    /// every case it stops the music, hides the banner, shows the game-over UI and sets gameOver,
    /// which UpdateProc does not handle.
    /// </summary>
    override public void FinishGame() {
        EquipDataManager.CheckIsTryOnce();
        
        if (CDManager.CanSumbitScore())
        {
            bool isWin = false;
            // Base experience scales with level and the skill multiplier. For example, with
            // expMuti 100, level 3 and a skill factor of 1.2: (100 + 100) * 1.2 = 240, which
            // becomes 180 on a draw and 120 on a loss.
            int exp = (int)Math.Floor((GameConfig.expMuti + 50 * (ClassicDataManager.curLevel - 1)) * EquipDataManager.GetPropAdd(PropType.skill));
            if (ClassicDataManager.gameResult == GameResult.win) {
                MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
                // The fee is increased by the bonus property (1 + add). Half of it, rounded down
                // by integer division, counts toward league winnings: a fee of 101 gives 50.
                int fee = (int)Math.Floor(ClassicDataManager.GetCurGameFee() * (1 + EquipDataManager.GetPropAdd(PropType.bounds)));
                int achivementCount = fee / 2;
                GameDataManager.ChangeGoldOnline(fee);
                // Offline, the winnings go through CheckRankup; online, they are cached as weekly
                // winnings and an "upwn" message is sent.
                if (!GameConfig.isOnline)
                    CheckRankup(achivementCount);
                else {//双人模式
                    LeagueLevDataManager.GetInstance().AddPlayerWeekWinningsCatch(achivementCount);
                    NetManager.GetInstance().SendMsgToWs("upwn", null, null, 20f, 0);
                }
                GameDataManager.SetStaticData(GameStasticsType.classicWin, GameDataManager.classicWinCount + 1);
                GameDataManager.SetStaticData(GameStasticsType.winSteak, GameDataManager.winSteakCount + 1);
                GameDataManager.SetStaticData(GameStasticsType.classicWinGold, GameDataManager.classicWinGold + achivementCount);
                CDManager.SetLastSumbitScoreTime();
                isWin = true;

                DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);
                DailyDataManager.AddCompPercetCount(TaskType.completeClassic, 1);

                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winClassic);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMultiGold);
                AiLoseGameFace();
                UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 5, "", "", achivementCount);

            }
            else if (ClassicDataManager.gameResult == GameResult.draw) {
                MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
                exp = UnityEngine.Mathf.FloorToInt(exp * 0.75f);
                // A draw is recorded as a classic win and extends the win streak, but pays no gold
                // and gives 75% experience.
                GameDataManager.SetStaticData(GameStasticsType.classicWin, GameDataManager.classicWinCount + 1);
                GameDataManager.SetStaticData(GameStasticsType.winSteak, GameDataManager.winSteakCount + 1);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winClassic);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);

                DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);
                DailyDataManager.AddCompPercetCount(TaskType.completeClassic, 1);
            }
            else {
                MusicManager.PlaySoundWithEvent(SoundEvent.failfinish, -1);
                exp = UnityEngine.Mathf.FloorToInt(exp * 0.5f);
                // A loss resets the win streak to 0.
                GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
                GameDataManager.gameFailedTime++;
                AiWinGameFace();
            }

            GameDataManager.ChangeExp(exp);
            GameDataManager.ChangeMultiTrophy(ClassicDataManager.curLevel + 1, ClassicDataManager.gameResult);

            if (isWin)
                UmengTrack.Track(UmengTrack.TRACK_ID.Level, 2, ClassicDataManager.GetCurClassicData().umengID);
            else
                UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, ClassicDataManager.GetCurClassicData().umengID);
            // The second argument is true only once no equipment tries remain.
            if (EquipDataManager.tryLeft > 0)
                ClassicDentargMatch.GetInstance().BalanceEvaluate(isWin, false);
            else
                ClassicDentargMatch.GetInstance().BalanceEvaluate(isWin, true);
        } else {
            // Without a valid submission window, no rewards or statistics change, but the teardown
            // below still runs.
            UnityEngine.Debug.LogError("multidata is invalid");
        }
        NetManager.GetInstance().SendMsgToWs("uus", null, null, 30f, 2);
        GameSDKManager.s_instance.HideBanner();
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        classicUiManager.OverGame();
        status = ShootStatus.gameOver;
    }

    /// <summary>
    /// Deferred transition target, reached through Invoke from ChangeShootStatutsDelay and
    /// OtherDrawIdleProc. After either side's result it moves to the centring state. After centring
    /// or a timeout, it goes to nextArrow once both sides have shot, and otherwise hands the turn
    /// to the other side. After the round verdict it goes to nextRound.
    /// </summary>
    override protected void NoticeNextStatus() {
        if(status == ShootStatus.showResult)
        {
            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.otherShowResult)
        {
            status = ShootStatus.otherMoveToBridleCenter;
        }
        else if (status == ShootStatus.otherMoveToBridleCenter)
        {

            // 2 means both shots of this arrow are done, so play moves to nextArrow instead of the
            // player's turn.
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
                status = ShootStatus.selfTurn;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
                status = ShootStatus.otherTurn;
        }
        else if (status == ShootStatus.aimTimeOut)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else if (shooterManager.isSelf)
                status = ShootStatus.otherTurn;
            else
                status = ShootStatus.selfTurn;
        }else if (status == ShootStatus.otherIdle)
        {
            OtherIdle();
        }else if(status == ShootStatus.judgeWhoWin)
        {
            status = ShootStatus.nextRound;
        }
    }

    /// <summary>
    /// Recursive one-second heartbeat: each tick starts the next coroutine while isPlayHeartBeat
    /// holds, so clearing the flag ends the chain after at most one more wait.
    /// </summary>
    protected IEnumerator PlayHeartBeatWhenOverTime(float delay) {
        yield return new WaitForSeconds(delay);
        if (isPlayHeartBeat) {
            MusicManager.PlaySoundWithEvent(SoundEvent.heartbeat, -1);
            StartCoroutine(PlayHeartBeatWhenOverTime(1));
        }

        
    }

    /// <summary>
    /// Readies a fresh draw: it re-centres targets and camera, shows the pause button, resumes the
    /// target motion paused at the previous shot, and then enters drawArrow.
    /// </summary>
    override public void DrawPrepare() {
        targetsControl.ResetTargets();    // 重置射击目标相机的位置和靶子旋转值
        cameraManager.ResetShootCamera(); // 重置射击的相机
        cameraManager.isCameraBackStart = false;
        cameraManager.isCameraGoAhead = false;
        GameObject pauseBtn = classicUiManager.btnPauseGame.gameObject;
        pauseBtn.SetActive(true);
        isEnterBridle = false;            // 是否进过靶子区
        targetsControl.ResumeTargetsMove();
        status = ShootStatus.drawArrow;
    }

    /// <summary>
    /// The one-time turn switch runs only on the first frame of the turn state; the camera's turn
    /// display runs on every frame of it.
    /// </summary>
    override public void GotoPlayerTurn() {
        if (!isTurnPrepare) {
            ChangePlayerPrepare();
            isEnterBridle = false;            // 是否进过靶子区
            addTimeArrowAndSight = 0;
            isHitBridle = false;
        }

        cameraManager.ShowPlayerTurn();
    }

    virtual protected void ChangePlayerPrepare() {
        // Flips the active player index between 0 and 1, e.g. 0 becomes 1; the shooter and bridles
        // are re-read afterwards so they follow the new index.
        ClassicDataManager.curPlayerIndex = (1 - ClassicDataManager.curPlayerIndex);
        shooterManager = GetCurShooter();
        cameraManager.ResetShootCamera();
        bridle = targetsControl.GetCurBridle();
        otherBridle = targetsControl.GetOtherBridle();

        bridle.transform.Find("ban").gameObject.SetActive(false);
        otherBridle.transform.Find("ban").gameObject.SetActive(true);

        cameraManager.ResetShootCameraPosForChangeTurn();
        isTurnPrepare = true;
    }

    /// <summary>
    /// Maps the player index to a shooter slot: slots match the index when `self` is 1 and are
    /// swapped when it is 2, e.g. self 2 with index 0 gives shooters[1].
    /// </summary>
    virtual protected ShooterManager GetCurShooter() {

        if (ClassicDataManager.GetCurClassicData().self == 1)
        {
            return senceInitor.shooters[ClassicDataManager.curPlayerIndex].GetComponent<ShooterManager>();
        }
        else
            return senceInitor.shooters[1 - ClassicDataManager.curPlayerIndex].GetComponent<ShooterManager>();
    }

    /// <summary>
    /// The AI waits a random 0.2–0.6s before the next deferred transition.
    /// </summary>
    public virtual void OtherDrawIdleProc() {
        float time = UnityEngine.Random.Range(0.2f, 0.6f);
        Invoke("NoticeNextStatus", time);     // 换箭矢时间
    }

    /// <summary>
    /// The AI counterpart of shoot. It aims the arrow at otherHitPos with the precomputed impulse,
    /// detaches it, hides the bow for 0.2s and moves to shootForecast. Both wrong-target flags are
    /// cleared only after the aim point has been used, so they apply to exactly one AI shot.
    /// </summary>
    public virtual void OtherShoot() {
        OtherShootParamPrepare();
        MusicManager.PlaySound("sound/ArrowShoot");
        OtherCalAndArrowAddVelocity();

        shooterManager.arrow.transform.parent = null;
        shooterManager.isArrowNew = false;
        classicUiManager.RefreshClassicArrowCountUi();
        aimTimeManager.isTiming = false;

        HideBowAndShooter();
        Invoke("ResetBowAndShooter", 0.2f);

        shooterManager.ShowArrowEffect();
        cameraManager.ResetViewField();
        status = ShootStatus.shootForecast;
        MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot, -1);
        RestAiBehavio();
    }

    protected void RestAiBehavio() {
        if (isAiHitOtherBrilde)
            isAiHitOtherBrilde = false;

        if (isPlayerHitOtherBrilde)
            isPlayerHitOtherBrilde = false;
    }

    /// <summary>
    /// The launch direction is the normalised vector from the arrow to the AI's hit position.
    /// VelocityChange sets the speed directly regardless of mass, and the camera's flight time and
    /// follow speed are derived from that force.
    /// </summary>
    protected void OtherCalAndArrowAddVelocity() {

        otherHitPos = GetOtherShootPos();
        Vector3 forceDir = otherHitPos - shooterManager.arrow.transform.position;
        forceDir = forceDir.normalized;
        Vector3 rotation = Quaternion.FromToRotation(Vector3.forward, forceDir).eulerAngles;
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(rotation);
        
        Rigidbody rig = shooterManager.arrow.GetComponent<Rigidbody>();
        Vector3 arrowForce = forceDir * otherArrowImplus;
        rig.AddForce(arrowForce, ForceMode.VelocityChange);

        cameraManager.ReadConfData();
        cameraManager.CalShootingTime(arrowForce);
        cameraManager.CalCameraToBridleSpeed();

        
    }

    /// <summary>
    /// Counts the AI's shot in comleteCount and clears isOtherAimOver, so DoAiAimAction can run
    /// again on the next AI turn.
    /// </summary>
    virtual protected void OtherShootParamPrepare() {
        classicUiManager.EndAimTime();
        isOtherAimOver = false;
        this.comleteCount++;
        targetsControl.PauseTargetsMove();
        shootForestLastTime = 0;
        isPreCalRings = false;
    }

    virtual public void GotoNextArrow() {
        senceInitor.ResetShooters();
    }

    /// <summary>
    /// Rival face for the final match result from the player's point of view; a draw shows nothing.
    /// </summary>
    virtual protected void ShowResultFace() {
        if (ClassicDataManager.gameResult == GameResult.win)
        {
            AiLoseGameFace();
        }
        else if (ClassicDataManager.gameResult == GameResult.fail)
        {
            AiWinGameFace();
        }
    }
    /// <summary>
    /// Same reaction as ShowResultFace, but for a single round's result passed in.
    /// </summary>
    virtual protected void ShowRoundFace(GameResult result) {
        if (result == GameResult.win)
        {
            AiLoseGameFace();
        }
        else if (result == GameResult.fail)
        {
            AiWinGameFace();
        }
    }

    /// <summary>
    /// Runs after both sides have shot an arrow: it resets per-arrow state, spends one arrow and
    /// resets the shooters. At zero arrows the round is settled; otherwise the turn goes to the
    /// side opposite the last shooter.
    /// </summary>
    override public void NextArrowPrapre() {
        
        this.comleteCount = 0;
        this.isEnterBridle = false;
        isOtherAimPrepare = false;
        isAimPrepare = false;
        ClassicDataManager.arrowCount--;
        GotoNextArrow();
        classicUiManager.gameface.btnFace.gameObject.SetActive(true);
        if (ClassicDataManager.arrowCount <= 0)
        {
            CheckHasAsync("cvsClassicFinish");

            // Each round win or loss moves winCount by one, and NextRoundPrapre uses it to decide
            // an early finish.
            GameResult result = ClassicDataManager.CalRoundResult();
            if (result == GameResult.win) {
                winCount++;
                result = GameResult.win;
            }
            else if (result == GameResult.fail) {
                winCount--;
                result = GameResult.fail;
            }
            else {
                result = GameResult.draw;
            }
            
            status = ShootStatus.judgeWhoWin;
            // Rounds 1–3 show a round verdict. Round 4 is the tie-break and decides the match
            // result directly.
            if (ClassicDataManager.gameRound < 4) {
                classicUiManager.ShowRoundResult(result);
                ShowRoundFace(result);
            }
            else {
                ClassicDataManager.gameResult = ClassicDataManager.CalRoundResult();
                if (ClassicDataManager.gameResult != GameResult.draw) {
                    classicUiManager.ShowOverTimeResult(result);
                    ShowResultFace();
                }
                else {
                    // A tie-break draw skips the verdict delay and tracking and goes straight to
                    // nextRound, where round 4 resets its data and is played again.
                    status = ShootStatus.nextRound;
                    return;
                }
            }
            
            TrackRoundScore();
            // In the judgeWhoWin state this schedules NoticeNextStatus, which then moves to
            // nextRound.
            ChangeShootStatutsDelay();
        }
        else if (shooterManager.isSelf)
            status = ShootStatus.otherTurn;
        else
            status = ShootStatus.selfTurn;
    }

    /// <summary>
    /// Sends one scoring event per round, named by level and round. The tie-break reports the
    /// player's extra distance scaled by 100 and floored (1.234 becomes 123); other rounds report
    /// the player's round score.
    /// </summary>
    private void TrackRoundScore() {
        string eventId = "classic_score_" + ClassicDataManager.curLevel + "_set" + ClassicDataManager.gameRound;
        string scoreStr = string.Empty;
        int scoreVal = 0;
        if (ClassicDataManager.gameRound == 4) {
            scoreStr = ClassicDataManager.GetExtalDist(true).ToString();
            scoreVal = Mathf.FloorToInt(ClassicDataManager.GetExtalDist(true) * 100);
        }
        else {
            scoreStr = ClassicDataManager.GetScore(true).ToString();
            scoreVal = ClassicDataManager.GetScore(true);
        }

        UmengTrack.Track(UmengTrack.TRACK_ID.gameScore, scoreVal, eventId, scoreStr, 0, 0);
    }

    /// <summary>
    /// Decides the match between rounds. After round 2, a 2-0 lead either way ends it (|winCount| ≥
    /// 2). After round 3, any non-zero winCount ends it. For example, a win, a loss and a draw
    /// leave 0 and play continues. Round 1 never ends the match here.
    /// </summary>
    virtual public void NextRoundPrapre() {
        
        if (ClassicDataManager.gameRound == 2)
        {
            if (winCount >= 2)
            {
                ClassicDataManager.gameResult = GameResult.win;
                status = ShootStatus.finish;
                return;
            }
            else if (winCount <= -2)
            {
                ClassicDataManager.gameResult = GameResult.fail;
                status = ShootStatus.finish;
                return;
            }
        }else if(ClassicDataManager.gameRound == 3)
        {
            
            if (winCount > 0)
            {
                ClassicDataManager.gameResult = GameResult.win;
                status = ShootStatus.finish;
                return;
            }
            else if (winCount < 0)
            {
                ClassicDataManager.gameResult = GameResult.fail;
                status = ShootStatus.finish;
                return;
            }
        }else if(ClassicDataManager.gameRound == 4)
        {
        
            // The tie-break round's own result decides the match; a draw replays round 4 with
            // reset scores and wind but without resetting the targets or bridle.
            ClassicDataManager.gameResult = ClassicDataManager.CalRoundResult();
            if (ClassicDataManager.gameResult == GameResult.draw)
            {
                ClassicDataManager.ResetRoundData();
                environmentManager.ResetWindParam();
                classicUiManager.ResetScore();
                classicUiManager.SetRound();
                if (shooterManager.isSelf)
                    status = ShootStatus.otherTurn;
                else
                    status = ShootStatus.selfTurn;
                return;
            }
            else
            {
                status = ShootStatus.finish;
                return;
            }
        }
        
        // Normal path into the next round: round data, targets, bridle, wind and score UI are all
        // reset before the turn is assigned.
        ClassicDataManager.ResetRoundData();
        targetsControl.ResetTargets();
        ResetCurBridle();
        environmentManager.ResetWindParam();
        classicUiManager.ResetScore();
        classicUiManager.SetRound();

        // This reads gameRound after ResetRoundData has run; reaching 4 enters overtime
        // preparation, which OverTimeEndProc ends.
        if (ClassicDataManager.gameRound == 4)
        {
            status = ShootStatus.overTimePrepaer;

            classicUiManager.OverTimePrepare();
        }
        else if (shooterManager.isSelf)
            status = ShootStatus.otherTurn;
        else
            status = ShootStatus.selfTurn;
    }

    /// <summary>
    /// Ends overtime preparation by giving the first tie-break turn to the side opposite the
    /// current shooter.
    /// </summary>
    public void OverTimeEndProc() {
        if (shooterManager.isSelf)
            status = ShootStatus.otherTurn;
        else
            status = ShootStatus.selfTurn;
    }

    /// <summary>
    /// Schedules the next NoticeNextStatus with a delay chosen by the current state; states not
    /// listed schedule nothing.
    /// </summary>
    override public void ChangeShootStatutsDelay() {
        if(status == ShootStatus.showResult)
        {
            if (isHitBridle)
            {
                Invoke("NoticeNextStatus", timeWhenshowResult);
            }
            else
            {
                // A miss waits timeWaitWhenOutBridle instead of the normal result time.
                Invoke("NoticeNextStatus", GameConfig.timeWaitWhenOutBridle);
            }
        }else if (status == ShootStatus.otherShowResult)
        {
            Invoke("NoticeNextStatus", timeWhenshowResult);
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt + GameConfig.timeAfterMoveCnt);
        }
        else if (status == ShootStatus.otherMoveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt + GameConfig.timeAfterMoveCnt);
        }
        else if (status == ShootStatus.judgeWhoWin)
        {
            float jugWaitTime = timeJudgeWhoWin;
            // The tie-break round uses its own, separate verdict wait.
            if (ClassicDataManager.gameRound >= 4)
            {
                jugWaitTime = GameConfig.judgeWhoWinOverTime;
            }
            Invoke("NoticeNextStatus", jugWaitTime);
        }else if(status == ShootStatus.nextRound)
        {
            Invoke("NoticeNextStatus", timeBtwRound);
        }
        else if(status == ShootStatus.aimTimeOut)
        {
            Invoke("NoticeNextStatus", GameConfig.aimTimeOutPromptTime);
        }
    }

    /// <summary>
    /// Treats the arrow as a miss once its z passes the out line plus the buffer. It routes to the
    /// shooter's result state, shows a -1 point and destroys the arrow after a delay.
    /// </summary>
    override protected void CheckArrowOutBridle() {
        float z = shooterManager.arrow.transform.position.z;
        if (z >= outBridleZ + GameConfig.outTargetBuffer)
        {
            isHitBridle = false;
            MusicManager.PlaySoundWithEvent(SoundEvent.missTarget, -1);
            if (shooterManager.isSelf)
                setShootStatus(ShootStatus.showResult);
            else
                setShootStatus(ShootStatus.otherShowResult);
            GetGameUi().showPoint(-1, false);
            cameraManager.NoticeArrowOver();
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
        }
    }

    /// <summary>
    /// Offsets only x and y from the bridle centre by (11 - score) times a one-ring-radius
    /// direction: a score of 11 hits the centre, 10 lands one radius out, and 0 lands eleven radii
    /// out. z stays at the centre's depth.
    /// </summary>
    protected virtual Vector3 CalOtherHitPosA(Vector3 bridleCenterPos) {

        Vector3 calPos = bridleCenterPos;
        calPos.x = calPos.x + ((11 - opponentScore) * rivalHitDirection).x;
        calPos.y = calPos.y + ((11 - opponentScore) * rivalHitDirection).y;
        return calPos;
    }

    /// <summary>
    /// Aims at the other bridle while isAiHitOtherBrilde is set, and otherwise at the current
    /// bridle.
    /// </summary>
    public virtual Vector3 GetOtherShootPos() {
        if (isAiHitOtherBrilde)
            return CalOtherHitPosA(otherBridle.GetComponent<BridleManager>().GetBridleCenterPos());
        else
            return CalOtherHitPosA(bridle.GetComponent<BridleManager>().GetBridleCenterPos());
    }

    /// <summary>
    /// Decides whether the AI deliberately shoots the other bridle, and sets isAiHitOtherBrilde
    /// when it does; the flag stays set until RestAiBehavio. If the player has already hit the
    /// wrong target, in rounds 1–2 with the AI ahead, there is a 1-in-2 chance. Otherwise the
    /// match's AI behaviour decides, and behaviour none returns false straight away.
    /// </summary>
    public bool IsAiShootOtherTarget() {
        if (isPlayerHitOtherBrilde)
        {
            if ((ClassicDataManager.gameRound == 1 || ClassicDataManager.gameRound == 2))
            {
                if (ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] > ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1])
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        isAiHitOtherBrilde = true;
                        return true;
                    }
                }
                else if (ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] > ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1])
                {
                    if (UnityEngine.Random.Range(0, 5) == 0)
                    {
                        isAiHitOtherBrilde = true;
                        return true;
                    }
                }
            }
        }
        if (ClassicDentargMatch.GetInstance().GetAiBehavior() == AiBehavior.none)
            return false;

        if (ClassicDentargMatch.GetInstance().GetAiBehavior() == AiBehavior.winWithProvocation)
        {
            // Provocation behaviour: triggers on round 1 when arrowCount is 2.
            if (ClassicDataManager.gameRound == 1 && ClassicDataManager.arrowCount == 2)
            {
                isAiHitOtherBrilde = true;
                return true;
            }
        }
        else if (ClassicDentargMatch.GetInstance().GetAiBehavior() == AiBehavior.winWithProvocationAhead)
        {
            // Triggers on round 2 when arrowCount is 2, if isWin[0] is fail.
            if (ClassicDataManager.gameRound == 2 && ClassicDataManager.arrowCount == 2 && ClassicDataManager.isWin[0] == GameResult.fail)
            {
                isAiHitOtherBrilde = true;
                return true;
            }
        }
        else if (ClassicDentargMatch.GetInstance().GetAiBehavior() == AiBehavior.loseGiveUp)
        {
            // Give-up behaviour: only when the player is slot 1, in rounds 1–3, on the last arrow,
            // with the AI trailing by more than 9, e.g. AI 15 vs player 25 gives 24 < 25.
            if(ClassicDataManager.GetCurClassicData().self == 1 && !isAiHitOtherBrilde && ClassicDataManager.gameRound >= 1 && ClassicDataManager.gameRound <= 3
                && ClassicDataManager.arrowCount == 1 
                && ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] + 9 < ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1])
            {
                isAiHitOtherBrilde = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The return value of IsAiShootOtherTarget is ignored; it is called for its flag side effect.
    /// The predicted score comes from a separate tie-break calculation in round 4 and is mirrored
    /// into preRings.
    /// </summary>
    virtual protected void CalOpponentScore() {
        IsAiShootOtherTarget();

        opponentScore = 0;
        if (ClassicDataManager.gameRound == 4) {
            opponentScore = ClassicDentargMatch.GetInstance().CalAiDecvShootResult();
        }
        else {
            opponentScore = ClassicDentargMatch.GetInstance().CalAiOneShootResult();
        }
        this.preRings = opponentScore;
    }

    /// <summary>
    /// Per-frame AI aim. The first frame fixes the predicted score, a step count and the target
    /// point. Then, each frame, unless the aim timer has run out, one aim step advances.
    /// </summary>
    override public void OtherAiming() {
        CheckTouchWhenOtherTurn();

        if (!isOtherAimPrepare) {
            isOtherAimPrepare = true;
            
            CalOpponentScore();

            otherTotalAimTime = UnityEngine.Random.Range(GameConfig.otherMinAimTime, GameConfig.otherMaxAimTime);
            int defalutMin = 10, defalutMax = 25;
            // Values 1 and 2 (2 in 3) choose 6–14 aim steps, and value 0 keeps 10–24, since the
            // integer Range excludes its maximum.
            int randomResult = UnityEngine.Random.Range(0, 3);
            if (randomResult > 0) {
                defalutMin = 6;
                defalutMax = 15;
            }
            otherAimCount = UnityEngine.Random.Range(defalutMin, defalutMax);
            otherCurAimCount = 0;
            CalOpponentTargetPoint();
        }

        if (!CheckTimeOut())
            DoAiAimAction();
    }

    /// <summary>
    /// Chooses a new ring direction before computing the hit position, because CalOtherHitPosA
    /// reads rivalHitDirection.
    /// </summary>
    virtual protected void CalOpponentTargetPoint() {
        
        RefreshRivalTargetDirection();
        otherHitPos = GetOtherShootPos();
    }

    protected void CalOtherTargetPoint() {
        // A random unit direction scaled to one ring radius, so CalOtherHitPosA can step out whole
        // rings from the centre.
        opponentUnitCircle = UnityEngine.Random.insideUnitCircle.normalized * bridleManager.GetRadiusPerRing();
        rivalHitDirection = opponentUnitCircle;
    }

    virtual protected void RefreshRivalTargetDirection() {
        CalOtherTargetPoint();
    }

    /// <summary>
    /// Advances the AI's aim by one step and returns true once otherAimCount steps have been used.
    /// At that point aiming is over and the bow stops drawing. For example, with a count of 8,
    /// calls 1–8 each start a 0.5s step and call 9 returns true. The first three steps always use
    /// the wide method 1. Later steps draw 1–4: methods 1 and 2 each have a 1/4 chance, and 3 or 4
    /// take the narrow final branch.
    /// </summary>
    virtual protected bool SetAiAimAction() {
        otherCurAimCount++;
        if (otherCurAimCount > otherAimCount) {
            otherCurAimCount = 0;
            otherAimStepTime = 0.0f;
            isOtherAimOver = true;
            if (shooterManager.isDrawing) {
                shooterManager.isDrawing = false;
            }
            return true;
        }
        int randomResult = 0;
        otherAimStepTime = 0.0f;
        int aimMethod = 1;
        if (otherCurAimCount <= 3)
            aimMethod = 1;
        else
            aimMethod = UnityEngine.Random.Range(1, 5);

        if (aimMethod == 1) {
            otherAimInterval = 0.5f;
            otherAimDist = UnityEngine.Random.Range(0f, bridleManager.GetRadiusPerRing() * 5);
            if (isAiHitOtherBrilde)
                otherAimdegressDetal = 4.7999997f;
            else
                otherAimdegressDetal = 1.8f;
        }
        else if (aimMethod == 2) {
            otherAimInterval = 0.5f;
            otherAimDist = UnityEngine.Random.Range(0f, bridleManager.GetRadiusPerRing() * 2);
            otherAimdegressDetal = 0.59999996f;
        }
        else {
            otherAimInterval = 0.5f;
            randomResult = UnityEngine.Random.Range(0, 2);
            otherAimdegressDetal = 0.120000005f;
            // In the narrow branch, half the steps set otherAimDist to zero.
            if (randomResult != 1)
                otherAimDist = 0;
            else
                otherAimDist = UnityEngine.Random.Range(0f, bridleManager.GetRadiusPerRing() * 0.5f);
        }

        RefreshOpponentAimOffset();
        return false;
    }

    /// <summary>
    /// Re-reads the hit position and adds a random 0.02–0.25 jitter in x/y, so each step aims near,
    /// not exactly at, the final point.
    /// </summary>
    protected void RefreshOpponentAimOffset() {

        otherHitPos = GetOtherShootPos();
        otherTargetPoint = otherHitPos;
        float offset = UnityEngine.Random.Range(0.02f, 0.25f);
        opponentUnitCircle = UnityEngine.Random.insideUnitCircle.normalized * offset;
        otherTargetPoint.x += opponentUnitCircle.x;
        otherTargetPoint.y += opponentUnitCircle.y;
    }

    /// <summary>
    /// Runs one frame of the current aim step. It does nothing once aiming is over, until
    /// OtherShootParamPrepare clears the flag, and starts the first step when the counter is 0.
    /// </summary>
    virtual protected void DoAiAimAction() {
        if (isOtherAimOver)
            return;
        if (otherCurAimCount == 0) {
            SetAiAimAction();
        }
        otherAimStepTime = otherAimStepTime + UnityEngine.Time.deltaTime;
        // Clamping to exactly the interval is what lets the equality test below fire at the end of
        // each step.
        if (otherAimStepTime > otherAimInterval)
            otherAimStepTime = otherAimInterval;
        LookatPoint(shooterManager.gameObject, otherTargetPoint, otherAimdegressDetal);
        if (otherAimStepTime == otherAimInterval) {
            // A true return means all steps are used, so the AI shoots on this frame.
            if (SetAiAimAction()) {
                OtherShoot();

            }
        }
    }

    /// <summary>
    /// The player shoots on mouse-button release or touch end, unless the aim timer expired on this
    /// same frame.
    /// </summary>
    override public void aimBeforeShoot() {
        if (!isAimPrepare)
            isAimPrepare = true;
        if (!CheckTimeOut()) {
            if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
                shoot();
        }
    }

    /// <summary>
    /// Player timeout: the arrow is destroyed, the shot counts toward comleteCount and the match
    /// arrow count, a score of 0 is recorded, and the aimTimeOut wait is scheduled.
    /// </summary>
    virtual protected void AimTimeOutProc() {
        status = ShootStatus.aimTimeOut;
        Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
        if (shooterManager.isDrawing) {
            shooterManager.isDrawing = false;
        }
        comleteCount++;
        ClassicDentargMatch.GetInstance().AddArrowCount();
        ScoreProc(0, 0);
        ChangeShootStatutsDelay();
    }

    /// <summary>
    /// The AI timeout mirrors AimTimeOutProc but does not add to the match arrow count.
    /// </summary>
    protected void OtherAimTimeOutProc() {
        status = ShootStatus.aimTimeOut;
        Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
        if (shooterManager.isDrawing) {
            shooterManager.isDrawing = false;
        }
        comleteCount++;
        ScoreProc(0, 0);
        ChangeShootStatutsDelay();
    }

    /// <summary>
    /// Two-argument form used for timeouts; the four-argument overload below also records distance
    /// and evaluation.
    /// </summary>
    virtual protected void ScoreProc(int score, int realScore)
    {
        ClassicDataManager.RecordScore(shooterManager.isSelf, score);
        classicUiManager.RecordScore(shooterManager.isSelf);
        classicUiManager.showPoint(realScore);
    }

    /// <summary>
    /// Accumulates aim time on every call and refreshes the UI timer. Because it is called each
    /// frame from the idle, draw and aim states of both sides, the limit covers the whole turn. On
    /// reaching maxAimTime it runs the matching timeout handler and returns true.
    /// </summary>
    virtual protected bool CheckTimeOut()
    {
        aimTime = aimTime + UnityEngine.Time.deltaTime;
        classicUiManager.ReflushAimTime();
        if (aimTime >= GameConfig.maxAimTime)
        {
            if (shooterManager.isSelf)
                AimTimeOutProc();
            else
                OtherAimTimeOutProc();
            cameraManager.ResetViewField();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each flight frame checks for a miss; only perfect shots also drive the time-scale effect.
    /// </summary>
    override public void ShootingProc() {
        CheckArrowOutBridle();
        if (shootResult == ShootResult.perfecet)
            TimeScaleChange();
    }

    /// <summary>
    /// Counts up to shootForestTime, then clamps and enters shooting, while the camera runs its
    /// forecast motion every frame.
    /// </summary>
    void SelfSHootForecast() {
        shootForestLastTime = shootForestLastTime + UnityEngine.Time.deltaTime;
        if (shootForestLastTime >= GameConfig.shootForestTime) {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.shooting;
        }
        cameraManager.CamerShootForestProc();
    }

    /// <summary>
    /// The same countdown for the AI shot, ending in otherShooting.
    /// </summary>
    void OtherShootForecast() {
        shootForestLastTime = shootForestLastTime + UnityEngine.Time.deltaTime;
        if (shootForestLastTime >= GameConfig.shootForestTime) {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.otherShooting;
        }
        cameraManager.CamerShootForestProc();
    }

    void OtherShootForecast1() {
        shootForestLastTime = shootForestLastTime + UnityEngine.Time.deltaTime;
        if (shootForestLastTime >= GameConfig.shootForestTime) {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.otherShooting;
        }
        cameraManager.CalCameraToBridleSpeed();
        if (cameraManager.isFollowArrow == true)
            cameraManager.CamerShootForestProc();
    }

    /// <summary>
    /// Picks the forecast variant by the current shooter.
    /// </summary>
    override public void ShootForecast() {
        if (shooterManager.isSelf)
            SelfSHootForecast();
        else
            OtherShootForecast();
    }

    override public GameUiBaseManager GetGameUi() {
        return classicUiManager;
    }

    /// <summary>
    /// The index argument is ignored; the result is whether the current shooter is the local
    /// player.
    /// </summary>
    override public bool IsSelf(int playerIndex) {
        return shooterManager.isSelf;
    }

    /// <summary>
    /// Player hit: sound, score and distance recording, result state, daily-task progress by score,
    /// and a possible rival reaction.
    /// </summary>
    override public void SelfHitBridlePorc(int score, int realScore, float distWithCenter=0.0f, float precisionScore=0.0f) {
        PlayScoreSound(score, precisionScore);

        ScoreProc(score, realScore, distWithCenter, precisionScore);
        setShootStatus(ShootStatus.showResult);
        DailyDataManager.AddCompPercetCount(TaskType.classicTotal, score);
        cameraManager.NoticeArrowOver();

        AiShowFaceWithSelfScore(score);
    }

    /// <summary>
    /// Reacts only when rival faces are enabled and no face is already showing. A player bullseye
    /// or better has a 1-in-3 chance: depressed 2/5, anger 1/5, fear 2/5. Below 5, there is a
    /// 1-in-3 chance of proud or boring, split evenly.
    /// </summary>
    virtual protected void AiShowFaceWithSelfScore(int score) {
        if (!classicUiManager.gameface.isRivalShowFace)
            return;

        if (classicUiManager.gameface.aiFaceInfo.isInShow)
            return;

        if (score >= GetBulleyeSocre()) {
            if (UnityEngine.Random.Range(0, 3) == 0) {
                int faceVal = UnityEngine.Random.Range(0, 5);
                if (faceVal < 2) {
                    classicUiManager.gameface.SetAiFace(AiMood.depressed, 1.5f, 3.5f);
                }
                else if (faceVal == 2) {
                    classicUiManager.gameface.SetAiFace(AiMood.anger, 1.5f, 3.5f);
                }
                else {
                    classicUiManager.gameface.SetAiFace(AiMood.fear, 1.5f, 3.5f);
                }

                classicUiManager.gameface.GeneralRivalFaceShow();
            }
        }
        else if (score < 5) {
            if (UnityEngine.Random.Range(0, 3) == 0) {
                if (UnityEngine.Random.Range(0, 2) == 0) {
                    classicUiManager.gameface.SetAiFace(AiMood.pround, 2.5f, 5.0f);
                }
                else {
                    classicUiManager.gameface.SetAiFace(AiMood.boring, 2.5f, 5.0f);
                }
                classicUiManager.gameface.GeneralRivalFaceShow();
            }
        }
    }

    /// <summary>
    /// AI hit: the same flow as the player's, minus the daily-task progress, ending in
    /// otherShowResult.
    /// </summary>
    override public void OtherHitBridlePorc(int score, int realScore, float distWithCenter=0, float precisionScore=0.0f) {
        PlayOtherScoreSound(score, precisionScore);
        ScoreProc(score, realScore, distWithCenter, precisionScore);
        setShootStatus(ShootStatus.otherShowResult);
        cameraManager.NoticeArrowOver();

        AiShowFaceWithRivalScore(score);
    }

    /// <summary>
    /// A bullseye or better by the AI has a 1-in-3 chance of a face: proud 2/3, anger 1/3. Below 5,
    /// there is a 1-in-3 chance of depressed, fear or anger equally.
    /// </summary>
    virtual protected void AiShowFaceWithRivalScore(int score) {
        if (!classicUiManager.gameface.isRivalShowFace)
            return;

        if (classicUiManager.gameface.aiFaceInfo.isInShow)
            return;
        if (score >= GetBulleyeSocre()) {
            if (UnityEngine.Random.Range(0, 3) == 0) {
                if (UnityEngine.Random.Range(0, 3) > 0) {
                    classicUiManager.gameface.SetAiFace(AiMood.pround, 2.5f, 5.0f);
                }
                else {
                    classicUiManager.gameface.SetAiFace(AiMood.anger, 2.5f, 5.0f); ;
                }
                classicUiManager.gameface.GeneralRivalFaceShow();
            }
        }
        else if (score < 5) {
            if (UnityEngine.Random.Range(0, 3) == 0) {
                int faceVal = UnityEngine.Random.Range(0, 3);
                if (faceVal == 0) {
                    classicUiManager.gameface.SetAiFace(AiMood.depressed, 2.5f, 5.0f);
                }
                else if (faceVal == 1) {
                    classicUiManager.gameface.SetAiFace(AiMood.fear, 2.5f, 5.0f);
                }
                else {
                    classicUiManager.gameface.SetAiFace(AiMood.anger, 2.5f, 5.0f);
                }
                classicUiManager.gameface.GeneralRivalFaceShow();
            }
        }
    }

    /// <summary>
    /// Records the score and centre distance for the current shooter; only the player's shots feed
    /// the evaluation, together with wind and round distance.
    /// </summary>
    void ScoreProc(int score, int realScore, float dist, float precisionScore) {
        ClassicDataManager.RecordScore(shooterManager.isSelf, score);
        ClassicDataManager.SetExtalDist(shooterManager.isSelf, dist);
        if (shooterManager.isSelf) {
            float curBridleDist = ClassicDataManager.GetCurRoundClassicData().distBridle;
            ClassicDentargMatch.GetInstance().RecordEvaluate(precisionScore, environmentManager.windForce, curBridleDist, 0f);
        }
        // The cast holds because GetGameUi returns classicUiManager.
        ClassicUiManager classicUi = (ClassicUiManager)GetGameUi();
        classicUi.RecordScore(shooterManager.isSelf);
        classicUi.showPoint(realScore);
    }

    override public void ShowPlayerTurn() {
        cameraManager.ShowClassicPalyerTurn();
    }

    /// <summary>
    /// During the AI's turn, a new tap shows a "not your turn" hint. It appears 100px above the
    /// tap, or 100px below when within 300px of the top: on a 1080px screen, a tap at y 900 shows
    /// at 800. The world z is forced to 20 after conversion.
    /// </summary>
    virtual protected void CheckTouchWhenOtherTurn() {
        if (!classicUiManager.isPause) {
            if (classicUiManager.isGameUiClick)
                return;
            if (classicUiManager.gameface.isShowFace)
                return;
            Vector3 mousePos = Input.mousePosition;
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
                Vector3 showScreenPos = Input.mousePosition;
                if (showScreenPos.y <= (Screen.height - 300)) {
                    showScreenPos.y = showScreenPos.y + 100;
                }
                else {
                    showScreenPos.y = showScreenPos.y - 100;
                }
                Vector3 showWorldPos = classicUiManager.transform.Find("UICamera").GetComponent<Camera>().ScreenToWorldPoint(showScreenPos);
                showWorldPos.z = 20;
                classicUiManager.ShowNotYourTurn(showWorldPos);
            }
        }
    }

    /// <summary>
    /// In rounds past 3, the first idle frame starts the heartbeat loop; the timeout check then
    /// runs before any base idle handling.
    /// </summary>
    override public void IdleProc() {
        
        if (ClassicDataManager.gameRound > 3 && isPlayHeartBeat == false) {
            isPlayHeartBeat = true;
            StartCoroutine(PlayHeartBeatWhenOverTime(0));
        }

        if (!CheckTimeOut()) {
            if (classicUiManager.isGameUiClick)
                return;
            base.IdleProc();
        }


        
    }

    override public void DrawArrow()  {
        
        if (!CheckTimeOut()) {
            if (classicUiManager.isGameUiClick)
                return;
            shooterManager.DrawArrow();
        }
    }

    /// <summary>
    /// Taps are checked before the timeout so the hint still works on the final frame.
    /// </summary>
    override public void OtherDrawArrow() {
        CheckTouchWhenOtherTurn();
        if (!CheckTimeOut())
            shooterManager.OtherDrawArrow();
    }

    /// <summary>
    /// Moves straight from idle to the AI's draw phase.
    /// </summary>
    override public void OtherIdle()  {
        CheckTouchWhenOtherTurn();
        status = ShootStatus.otherDrawArrow;
    }

    override public void GotoNextRound() {
        NextRoundPrapre();
    }

    /// <summary>
    /// Immediate version of the centring branches in NoticeNextStatus: nextArrow after both shots,
    /// otherwise the turn passes.
    /// </summary>
    public override void JudegeFinishOrGoNextRound()
    {
        if (status == ShootStatus.otherMoveToBridleCenter)
        {

            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
                status = ShootStatus.selfTurn;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
                status = ShootStatus.otherTurn;
        }
    }

    /// <summary>
    /// True when the predicted rings reach the bridle's minimum bullseye value.
    /// </summary>
    public override bool IsShootWithSlowCamera1(float preRings) {
        if (preRings >= bridleManager.GetMinBulleye())
            return true;
        return false;
    }

    /// <summary>
    /// Slow camera only on the last arrow of a round (arrowCount 1); preRings is not used.
    /// </summary>
    public override bool IsShootWithSlowCamera(float preRings) {
        if (ClassicDataManager.arrowCount == 1) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Mirrors the camera start x by player: index 0 uses the positive value and index 1 the
    /// negative, e.g. -2 becomes 2 for index 0.
    /// </summary>
    public override void ResetShootCameraPostion() {
        cameraManager.ResetAimOffset();

        Vector3 shootPos = GameConfig.ClassicStartPos;
        if (ClassicDataManager.curPlayerIndex == 0)
            shootPos.x = Mathf.Abs(shootPos.x);
        else
            shootPos.x = -Mathf.Abs(shootPos.x);
        cameraManager.shootCamera.transform.position = shootPos;
    }

    public override void ResetShootCameraPostionForChangeTurn() {
        cameraManager.ResetAimOffset();
    }

    override public void SelfHitCollision() {
        setShootStatus(ShootStatus.showResult);
    }

    override public void OtherHitCollision() {
        setShootStatus(ShootStatus.otherShowResult);
    }

    /// <summary>
    /// The player counts as in flight during shooting or shootForecast, but the AI only during
    /// otherShooting.
    /// </summary>
    public override bool IsShootingAndOutTarget(bool isSelf = true) {
        if (isSelf) {
            if (getShootStatus() == ShootStatus.shooting || getShootStatus() == ShootStatus.shootForecast) {
                return true;
            }
        }
        else if (!isSelf && getShootStatus() == ShootStatus.otherShooting) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For a perfect shot, the camera's flight time is shortened and the velocity scaled by old/new
    /// time so the arrow still arrives on schedule, e.g. 1.0s to 0.5s doubles the speed. Otherwise
    /// only the normal camera speed is computed.
    /// </summary>
    override protected Vector3 AdjustPerfVelocity(Vector3 arrowVelocity) {
        if (shootResult == ShootResult.perfecet) {
            float sourceTime = cameraManager.timeShooting;
            cameraManager.SetShootingTimeWhenPerfect();
            float resetScale = sourceTime / cameraManager.timeShooting;
            Vector3 perfVelocity = arrowVelocity * resetScale;
            cameraManager.CalCameraToBridlePerfSpeed();

            return perfVelocity;
        }
        else {
            cameraManager.CalCameraToBridleSpeed();
        }
        return arrowVelocity;
    }

    override public void SetPlayerHitWrongTarget() {
        isPlayerHitOtherBrilde = true;
    }

    /// <summary>
    /// Instantiates the target prefab for the level's move type, copies four settings from its
    /// TargetsControl onto a new ClassicTargetControl, removes the original component, and
    /// initialises the replacement with this controller.
    /// </summary>
    override public void CreateTargets() {
        ClassicLevData levData = ClassicDataManager.GetCurClassicLevelData();
        TargetType cType = levData.bridleMoveType;
        string targetsControlName = TargetsControl.GetCompositeTargetName(cType);
        GameObject _tc = ResourceManager.CreateGameObj(targetsControlName);
        TargetsControl _ctc = _tc.GetComponent<TargetsControl>();
        targetsControl = _tc.AddComponent<ClassicTargetControl>();
        targetsControl.family = _ctc.family;
        targetsControl.mainTargetIndex = _ctc.mainTargetIndex;
        targetsControl.outRange = _ctc.outRange;
        targetsControl.isResetWhenNoValidTarget = _ctc.isResetWhenNoValidTarget;
        targetsControl.gameControl = this;
        Destroy(_ctc);

        targetsControl.Init();
    }

    /// <summary>
    /// Places two distance flags mirrored at x = ±(distFlagPosX + 2): slot 0 on the positive side
    /// and slot 1 on the negative, e.g. 7 and -7 for 5.
    /// </summary>
    override protected void InitDistanceFlag() {
        for(int i = 0; i < 2; i++) {
            GameObject distFlag = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "scene/DistFlag");
            distFlag.transform.position = new Vector3((1-i*2)*(GameConfig.distFlagPosX + 2), 0, 0);
        }
    }

    /// <summary>
    /// The AI lead margin depends on whose turn it is and IsPlayerOnTheOffensive. On the player's
    /// turn, AI ≥ player+3 when offensive, or ≥ player+11 otherwise. On the AI's turn, AI ≥
    /// player-7 when offensive, or ≥ player+3 otherwise.
    /// </summary>
    virtual protected bool IsAiLeadTooMuch() {
        if (shooterManager.isSelf) {
            if (ClassicDataManager.IsPlayerOnTheOffensive()) {
                if (ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] + 3) {
                    return true;
                }
            }
            else {
                if (ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] + 11) {
                    return true;
                }
            }
        }
        else {
            if (ClassicDataManager.IsPlayerOnTheOffensive()) {
                if (ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] - 7) {
                    return true;
                }
            }
            else {
                if (ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] + 3) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Mirror of IsAiLeadTooMuch with the scores swapped: thresholds of +3/-7 on the player's turn
    /// and +11/+3 on the AI's turn.
    /// </summary>
    virtual public bool IsPlayerLeadTooMuch() {
        if (shooterManager.isSelf) {
            if (ClassicDataManager.IsPlayerOnTheOffensive()) {
                if (ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] + 3) {
                    return true;
                }
            }
            else {
                if (ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] - 7) {
                    return true;
                }
            }
        }
        else {
            if (ClassicDataManager.IsPlayerOnTheOffensive()) {
                if (ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] + 11) {
                    return true;
                }
            }
            else {
                if (ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1] >= ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] + 3) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// On a player lead there is a 1-in-2 chance of a face: depressed 3/6, fear 2/6, anger 1/6. It
    /// returns true only when a face was set.
    /// </summary>
    virtual protected bool CheckPlayerLeadTooMuch() {
        if (!classicUiManager.gameface.isRivalShowFace)
            return false;

        if (classicUiManager.gameface.aiFaceInfo.isInShow)
            return false;
        if (IsPlayerLeadTooMuch() && UnityEngine.Random.Range(0, 2) == 0) {
            int faceVal = UnityEngine.Random.Range(0, 6);
            if (faceVal < 3) {
                classicUiManager.gameface.SetAiFace(AiMood.depressed, 1.0f, 3.0f);
            }
            else if (faceVal < 5) {
                classicUiManager.gameface.SetAiFace(AiMood.fear, 1.0f, 3.0f);
            }
            else {
                classicUiManager.gameface.SetAiFace(AiMood.anger, 1.0f, 3.0f);
            }
            classicUiManager.gameface.GeneralRivalFaceShow();
            return true;
        }
        return false;
    }

    /// <summary>
    /// On an AI lead there is a 1-in-2 chance of a face: boring 3/6, proud 2/6, publicity 1/6. It
    /// returns true only when a face was set.
    /// </summary>
    virtual protected bool CheckAiLeadTooMuch() {
        if (!classicUiManager.gameface.isRivalShowFace)
            return false;

        if (classicUiManager.gameface.aiFaceInfo.isInShow)
            return false;
        if (IsAiLeadTooMuch() && UnityEngine.Random.Range(0, 2) == 0) {
            int faceVal = UnityEngine.Random.Range(0, 6);
            if (faceVal < 3) {
                classicUiManager.gameface.SetAiFace(AiMood.boring, 1.0f, 3.0f);
            }
            else if (faceVal < 5) {
                classicUiManager.gameface.SetAiFace(AiMood.pround, 1.0f, 3.0f);
            }
            else {
                classicUiManager.gameface.SetAiFace(AiMood.publicity, 1.0f, 3.0f);
            }
            classicUiManager.gameface.GeneralRivalFaceShow();
            return true;
        }
        return false;
    }

    /// <summary>
    /// At most one lead reaction: the player check runs only when no AI face was shown.
    /// </summary>
    public void CheckLeadTooMuch() {
        if (!CheckAiLeadTooMuch())
            CheckPlayerLeadTooMuch();
    }

    /// <summary>
    /// Adds the winnings to the league, then compares the rank before and after; a smaller rank
    /// number counts as moving up and fires the rank-up event.
    /// </summary>
    override protected void CheckRankup(int fee) {
        int old = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
        LeagueLevDataManager.GetInstance().AddPlayerWeekWinningsCatch(fee);
        LeagueLevDataManager.GetInstance().AddPlayerWeekWinnings();
        int _new = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
        if (_new < old) {
            GameEventManager.NoticeTriggerEvent(GameEventType.rankUp, null);
        }
    }

    /// <summary>
    /// The player's bow comes from the currently equipped battle bow.
    /// </summary>
    public override EquipData GetBowData() {
        return EquipDataManager.GetCurEquipData(EquipType.battleBow);
    }
}
