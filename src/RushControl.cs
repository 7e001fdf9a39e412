/*
 * Runs a timed archery match in which the local player and a computer opponent shoot at the same
 * moving target until the level's clock runs out. Awake builds the scene, UI, camera and targets
 * in a fixed order. Start then sets up a ready delay, after which the Invoke-driven
 * NoticeNextStatus starts the clock, the first opponent shot and the wind. Each frame advances the
 * clock, steers any opponent arrow in flight, and, unless a UI click is pending, steps the state
 * machine. A player shot moves status through shootForecast, shooting and showResult on to
 * nextRound. When the clock expires, FinishGame pauses the targets and OverRushGameDelay settles
 * scores, gold, experience and statistics.
 */
using System.Collections;
using UnityEngine;

public class RushControl : GameControl
{
    public bool isTurnPrepare;

    public RushUiManager rushUiManager;

    protected float otherTotalAimTime;

    protected float otherAimInterval;

    protected UnityEngine.Vector3 otherTargetPoint;

    protected UnityEngine.Vector3 otherHitPos;

    /// <summary>
    /// True while an opponent arrow is in flight; CheckOtherShooting uses it to steer and watch
    /// that arrow each frame, and it is cleared on a hit, on passing outBridleZ, or when the arrow
    /// object is gone.
    /// </summary>
    public bool isAiShooting;

    public RushStateMachine rushStateMachine;

    /// <summary>
    /// The opponent arrow currently in flight, kept after it is detached from its shooter so it can
    /// be followed and destroyed.
    /// </summary>
    private GameObject otherArrow;

    /// <summary>
    /// Passed to the environment's wind reset; Awake sets it to 0 and no code here changes it.
    /// </summary>
    private int windChangeCount;

    /// <summary>
    /// Impulse magnitude for opponent arrows, recomputed by CalArrowImplus whenever the current
    /// bridle is reset.
    /// </summary>
    private float otherArrowImplus;

    private Vector3 bridleRestoreTargetPos;

    private Vector3 bridleRestoreStartPos;

    private float bridelRestotreLastTime;

    /// <summary>
    /// Bridle centre (x, y) at the last sample, used to move the opponent arrow by the same amount
    /// the target moved since the previous frame.
    /// </summary>
    private Vector2 bridleLast = new Vector2(0f, 0f);

    private void Awake()
    {
        // init must run first: it creates the shooters, UI, camera and environment references that
        // the lines below dereference.
        init();
        aimTime = 0f;
        isTimeCritical = false;
        isTurnPrepare = false;
        isBowInRange = true;
        isCutDown = false;
        isAiShooting = false;
        addTimeArrowAndSight = 0f;
        windChangeCount = 0;
        // Starts as a miss, so a result read before any shot counts as out of the bridle.
        shootResult = ShootResult.outBridle;
        // Scene shooter 0 is initialised with true and shooter 1 with false; GetShooterManager
        // maps player and opponent onto these indices using the level's self value.
        senceInitor.shooters[0].transform
            .GetComponent<ShooterManager>()
            .Init(0, true);
        senceInitor.shooters[1].transform
            .GetComponent<ShooterManager>()
            .Init(1, false);
        cameraManager.Init();
        // Only aim view mode 1 needs the shoot camera's starting rotation reset.
        if (GameConfig.aimViewMode == 1)
        {
            cameraManager.ResetShootCameraStartRatation(true);
        }
    }

    private void Start()
    {
        // StartProc needs targetsControl, which CreateTargets set up during Awake.
        StartProc();
    }

    private void Update()
    {
        // The clock and the opponent arrow keep updating even while a UI click is pending; only
        // the state machine step is skipped.
        GameCutDown();
        CheckOtherShooting();
        if (rushUiManager.isGameUiClick)
        {
            return;
        }

        rushStateMachine.StateUpdate();
    }

    protected override void init()
    {
        // The order matters. InitSence sets shooterManager, and InitGameUi creates rushUiManager,
        // which InitGameObjAndParam searches for "GameInfo". InitGameObjAndParam also finds
        // environmentManager, which AwakeProc uses last.
        ReadConfData();
        RushDataManager.InitRushData();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        CreateTargets();
        InitDistanceFlag();
        environmentManager.AwakeProc();
    }

    protected override void ReadConfData()
    {
        base.ReadConfData();
    }

    public override void InitGameUi()
    {
        // The UI prefab path is the core prefab folder plus "RushUiController"; the created
        // object's RushUiManager becomes the match UI.
        string prefabPath = ResourceManager.pathGameCorePref;
        prefabPath += "RushUiController";
        rushUiManager = ResourceManager
            .CreateGameObjFullPath(prefabPath)
            .GetComponent<RushUiManager>();
    }

    protected override void InitSence()
    {
        InitShooter();
        senceInitor.gameController = base.transform.gameObject;
        // The local shooterManager is always scene shooter 0, whatever the level's self value.
        shooterManager = senceInitor.shooters[0].GetComponent<ShooterManager>();
    }

    protected override void InitGameObjAndParam()
    {
        senceInitor.gameInfo = rushUiManager.transform.Find("GameInfo").gameObject;
        cameraManager = GameObject.Find("CameraController")
            .GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController")
            .GetComponent<EnvironmentManager>();
    }

    protected override void StartProc()
    {
        // Picks the current bridle first, so the opponent impulse and the out-of-bridle depth are
        // ready before any shot.
        ResetCurBridle();
        // The trophy for level curLevel + 1 is deducted on entry; OverRushGameDelay later settles
        // it with ChangeMultiTrophy using the match result.
        GameDataManager
            .DeducteMultiTrophy(RushDataManager.curLevel + 1);
        isTimeCritical = false;
        status = ShootStatus.readyForGame;
        rushUiManager.ReadyForGame();
        // With status readyForGame, this schedules NoticeNextStatus after
        // GameConfig.rushReadyTime, which switches to idle and calls BeginGame.
        ChangeShootStatutsDelay();
        GameDataManager.SetStaticData(GameStasticsType.rushRecord,
            GameDataManager.rushPlayCount + 1);
        NetManager.GetInstance().SendMsgToWs("uus",
            null, null, 30f, 2);
        UmengTrack.Track(UmengTrack.TRACK_ID.Level,
            1, RushDataManager.GetCurRushData().umengID);
        // Started now with the finish canvas name; it runs alongside the match.
        StartCoroutine(GoToFinishUi("cvsRushFinish"));
    }

    public override void ResetCurBridle()
    {
        // Takes the current bridle from targetsControl. Example: bridle z 30 and outRange 5 give
        // outBridleZ 35, the depth past which an arrow counts as having missed.
        bridle = targetsControl.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        CalArrowImplus(GetBridleDesignDistance());
        outBridleZ = bridle.transform.position.z;
        outBridleZ += targetsControl.outRange;
    }

    public override float GetBridleDesignDistance()
    {
        RushLevData curRushLevelData = RushDataManager.GetCurRushLevelData();
        return curRushLevelData.distBridle;
    }

    /// <summary>
    /// Status-driven frame step: runs the same clock and opponent checks as Update, then dispatches
    /// to one handler per ShootStatus.
    /// </summary>
    protected override void UpdateProc()
    {
        GameCutDown();
        CheckOtherShooting();
        if (rushUiManager.isGameUiClick)
        {
            return;
        }

        if (status == ShootStatus.idle)
        {
            IdleProc();
        }
        else if (status == ShootStatus.nextDrawPrepare)
        {
            DrawPrepare();
        }
        else if (status == ShootStatus.drawArrow)
        {
            DrawArrow();
        }
        else if (status == ShootStatus.aiming)
        {
            aimBeforeShoot();
        }
        else if (status == ShootStatus.shootForecast)
        {
            ShootForecast();
        }
        else if (status == ShootStatus.shooting)
        {
            ShootingProc();
        }
        else if (status == ShootStatus.finish)
        {
            FinishGame();
        }
        else if (status == ShootStatus.nextRound)
        {
            GotoNextRound();
        }
    }

    /// <summary>
    /// Schedules NoticeNextStatus by method name, with a delay chosen by the current status;
    /// renaming NoticeNextStatus would silently stop these transitions. A missed shot in showResult
    /// waits timeWaitWhenOutBridle instead of timeWhenshowResult.
    /// </summary>
    public override void ChangeShootStatutsDelay()
    {
        if (status == ShootStatus.readyForGame)
        {
            Invoke("NoticeNextStatus", GameConfig.rushReadyTime);
        }
        else if (status == ShootStatus.showResult)
        {
            if (isHitBridle)
            {
                Invoke("NoticeNextStatus", timeWhenshowResult);
            }
            else
            {
                Invoke("NoticeNextStatus", GameConfig.timeWaitWhenOutBridle);
            }
        }
        else if (status == ShootStatus.otherShowResult)
        {
            Invoke("NoticeNextStatus", timeWhenshowResult);
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt);
        }
        else if (status == ShootStatus.otherMoveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt);
        }
        else if (status == ShootStatus.nextRound)
        {
            Invoke("NoticeNextStatus", timeBtwRound);
        }
    }

    /// <summary>
    /// Advances only from readyForGame, showResult, moveToBridleCenter and nextRound; for any other
    /// status it leaves status unchanged.
    /// </summary>
    protected override void NoticeNextStatus()
    {
        if (status == ShootStatus.readyForGame)
        {
            status = ShootStatus.idle;
            BeginGame();
        }
        else if (status == ShootStatus.showResult)
        {
            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            // Ending the bridle view jumps straight to nextRound.
            ViewBridleOver();
        }
        else if (status == ShootStatus.nextRound)
        {
            status = ShootStatus.nextDrawPrepare;
        }
    }

    /// <summary>
    /// A rush match never finishes here; every round goes on to nextRound, and only GameCutDown's
    /// timer sets finish.
    /// </summary>
    public override void JudegeFinishOrGoNextRound()
    {
        if (!cameraManager.isCameraToBridleMoving)
        {
            cameraManager.isCameraToBridleMoving = true;
        }

        status = ShootStatus.nextRound;
    }

    public override void ShootingProc()
    {
        CheckArrowOutBridle();
    }

    private void ViewBridleOver()
    {
        status = ShootStatus.nextRound;
    }

    public void BeginGame()
    {
        // Starts the match: targets move, the UI clock refreshes, and isCutDown turns on.
        // isCutDown gates the clock, the opponent shot loop and the wind refresh.
        targetsControl.ResumeTargetsMove();
        rushUiManager.BeginRefreshLastTime();
        isCutDown = true;
        // The first opponent shot waits a random 2 to 3.5 seconds; later shots are chained from
        // ResetOtherShooter.
        GeneralFirstShootForOther();
        StartCoroutine(RefreshWind(0.1f));
    }

    public override void DrawPrepare()
    {
        // Clears the per-shot flags and timers left by the previous arrow before the next draw.
        cameraManager.ResetShootCamera();
        cameraManager.isCameraBackStart = false;
        cameraManager.isCameraGoAhead = false;
        isHitBridle = false;
        addTimeArrowAndSight = 0f;
        isEnterBridle = false;
        status = ShootStatus.drawArrow;
    }

    public override void aimBeforeShoot()
    {
        // Releases on mouse-button-up, or when the first touch ends.
        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            shoot();
        }
    }

    public override void ShootForecast()
    {
        // Accumulates time until GameConfig.shootForestTime, clamps to it, then switches to
        // shooting; the camera forecast step still runs on the switching frame.
        shootForestLastTime += Time.deltaTime;
        if (shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.shooting;
        }

        cameraManager.CamerShootForestProc();
    }

    public override void gotoNextRound()
    {
        shooterManager.NewRoundPrepare(0);
    }

    public override void FinishGame()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.finish);
        EquipDataManager.CheckIsTryOnce();
        targetsControl.PauseTargetsMove();
        status = ShootStatus.waitForOver;
        StartCoroutine(OverRushGameDelay());
    }

    /// <summary>
    /// Shows the finish UI and waits 2 seconds before settling. Experience example: expMuti 100,
    /// level 3 and a skill add of 1.2 give floor((100 + 100) * 1.2) = 240.
    /// </summary>
    private IEnumerator OverRushGameDelay()
    {
        rushUiManager.ShowFinishProc();
        UIBaseManager.PushUiName("cvsRushFinish", false);
        yield return new WaitForSeconds(2f);
        // Rewards and statistics are applied only when CDManager allows a score submission;
        // otherwise just an error is logged. The banner, message and game-over steps below run
        // either way.
        if (CDManager.CanSumbitScore())
        {
            bool isPlayerWin = false;
            int curGameExp = Mathf.FloorToInt((GameConfig.expMuti + 50 * (RushDataManager.curLevel - 1))
                                              * EquipDataManager.GetPropAdd(PropType.skill));
            // The best score updates only on a strictly higher score.
            if (RushDataManager.selfScore > GameDataManager.bestRushScore)
            {
                GameDataManager.SetStaticData(GameStasticsType.rushBestScore, RushDataManager.selfScore);
            }

            // Win when selfScore is strictly greater. Example: fee 200 with a bounds add of 0.1
            // gives gold floor(220) = 220 and goldEx 220 / 2 = 110 by integer division.
            if (RushDataManager.selfScore > RushDataManager.otherScore)
            {
                RushDataManager.gameResult = GameResult.win;
                int gold = Mathf.FloorToInt(RushDataManager.GetCurGameFee()
                                            * (1f + EquipDataManager.GetPropAdd(PropType.bounds)));
                int goldEx = gold / 2;
                GameDataManager.ChangeGoldOnline(gold);
                // Offline, goldEx goes through CheckRankup so a rank change can be announced;
                // online, it is cached into weekly winnings and an update message is sent.
                if (!GameConfig.isOnline)
                {
                    CheckRankup(goldEx);
                }
                else
                {
                    LeagueLevDataManager.GetInstance().AddPlayerWeekWinningsCatch(goldEx);
                    NetManager.GetInstance().SendMsgToWs("upwn", null, null, 20f, 0);
                }

                GameDataManager.ChangeExp(curGameExp);
                GameDataManager.SetStaticData(GameStasticsType.rushsWin,
                    GameDataManager.rushWinCount + 1);
                GameDataManager.SetStaticData(GameStasticsType.winSteak,
                    GameDataManager.winSteakCount + 1);
                GameDataManager.SetStaticData(GameStasticsType.timeWinGold,
                    GameDataManager.timeWinGold + goldEx);
                CDManager.SetLastSumbitScoreTime();
                isPlayerWin = true;
                DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);
                DailyDataManager.AddCompPercetCount(TaskType.completeRush, 1);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winTime);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMultiGold);
                UmengTrack.Track(UmengTrack.TRACK_ID.Bonus,
                    5, string.Empty, string.Empty, goldEx);
            }
            else if (RushDataManager.selfScore < RushDataManager.otherScore)
            {
                RushDataManager.gameResult = GameResult.fail;
                GameDataManager.ChangeExp(Mathf.FloorToInt(curGameExp * 0.5f));
                GameDataManager.SetStaticData(GameStasticsType.winSteak, 0);
                GameDataManager.gameFailedTime++;
            }
            else
            {
                // A draw returns the game fee, gives three quarters of the experience, and counts
                // as a win in the win count, streak, daily tasks and unlocks.
                RushDataManager.gameResult = GameResult.draw;
                int gold2 = RushDataManager.GetCurGameFee();
                GameDataManager.ChangeGoldOnline(gold2);
                GameDataManager.ChangeExp(Mathf.FloorToInt(curGameExp * 0.75f));
                GameDataManager.SetStaticData(GameStasticsType.rushsWin,
                    GameDataManager.rushWinCount + 1);
                GameDataManager.SetStaticData(GameStasticsType.winSteak,
                    GameDataManager.winSteakCount + 1);
                isPlayerWin = true;
                DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);
                DailyDataManager.AddCompPercetCount(TaskType.completeRush, 1);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winTime);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);
            }

            GameDataManager.ChangeMultiTrophy(RushDataManager.curLevel + 1,
                RushDataManager.gameResult);
            if (isPlayerWin)
            {
                UmengTrack.Track(UmengTrack.TRACK_ID.Level,
                    2, RushDataManager.GetCurRushData().umengID);
            }
            else
            {
                UmengTrack.Track(UmengTrack.TRACK_ID.Level,
                    3, RushDataManager.GetCurRushData().umengID);
            }

            // BalanceEvaluate gets true as its second argument only when no tries are left.
            if (EquipDataManager.tryLeft > 0)
            {
                RushDentargMatch.GetInstance().BalanceEvaluate(isPlayerWin, false);
            }
            else
            {
                RushDentargMatch.GetInstance().BalanceEvaluate(isPlayerWin, true);
            }

            TrackRoundScore();
        }
        else
        {
            Debug.LogError("multidata is invalid");
        }

        GameSDKManager.s_instance.HideBanner();
        NetManager.GetInstance().SendMsgToWs("uus",
            null, null, 30f, 2);
        OverRushGame();
    }

    private void TrackRoundScore()
    {
        // Event name is "time_score_" plus the level, with the score sent as both value and label.
        string eventName = "time_score_" + RushDataManager.curLevel;
        int score = RushDataManager.GetScore(true);
        UmengTrack.Track(UmengTrack.TRACK_ID.gameScore,
            score, eventName, score.ToString());
    }

    private void OverRushGame()
    {
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        // gameOver is the last status.
        status = ShootStatus.gameOver;
    }

    public override void shoot()
    {
        // Resets the forecast timer and pauses target movement until it is restored for the next
        // round.
        shootForestLastTime = 0f;
        isPreCalRings = false;
        targetsControl.PauseMoveWaitRestore();
        MusicManager.PlaySound("sound/ArrowShoot");
        // Records the arrow's facing, then computes and applies the launch velocity before
        // detaching the arrow, so it flies free of the bow.
        shooterManager.arrow.GetComponent<ArrowObj>()
            .RecordEulerAngle(shooterManager.arrow.transform.forward);
        Vector3 velocityShoot = CalAndArrowAddVelocity();
        shooterManager.arrow.transform.SetParent(null);
        shooterManager.isArrowNew = false;
        HideBowAndShooter();
        // Scheduled by method name; the bow and shooter come back 0.12 seconds after the release.
        Invoke("ResetBowAndShooter", 0.12f);
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0f));
        cameraManager.ResetViewField();
        ShootResultEvaluate(velocityShoot);
        StartCoroutine(PlayArrowShotingSoundDelay(0f));
    }

    protected override void ShootResultEvaluate(Vector3 velocityShoot = default(Vector3))
    {
        // The shot is judged ahead of time from its launch velocity: any predicted ring value at
        // or below 0 counts as a miss, anything above as a hit.
        preRings = PreCalRingsWithOutRay(velocityShoot);
        if (preRings <= 0f)
        {
            shootResult = ShootResult.outBridle;
        }
        else
        {
            shootResult = ShootResult.hitBridle;
        }

        cameraManager.CalCameraToBridleSpeed();
        status = ShootStatus.shootForecast;
    }

    protected override void ResetShooter()
    {
        // The normal reset is used when there is no exciting UI or it is not in exciting mode.
        if (rushUiManager.excetingUi == null)
        {
            shooterManager.ResetMoveShootRotation();
        }
        else if (rushUiManager.excetingUi.IsInExceting())
        {
            shooterManager.ResetMoveShootRotationExceting();
        }
        else
        {
            shooterManager.ResetMoveShootRotation();
        }
    }

    public override GameUiBaseManager GetGameUi()
    {
        return rushUiManager;
    }

    private void GeneralFirstShootForOther()
    {
        // Random.Range with floats includes both ends, so the first delay is 2 to 3.5 seconds.
        float delay = Random.Range(2f, 3.5f);
        StartCoroutine(AiShoot(delay));
    }

    private void GeneralNewShootForOther()
    {
        // On difficult levels (isDifficult == 1), 0.2 to 0.5 seconds are added to the matcher's
        // interval.
        float delay = RushDentargMatch.GetInstance().CalAiShootInterval();
        if (RushDataManager.GetCurRushLevelData().isDifficult == 1)
        {
            float extraDelay = Random.Range(0.2f, 0.5f);
            delay += extraDelay;
        }

        StartCoroutine(AiShoot(delay));
    }

    /// <summary>
    /// Picks an opponent landing point on the bridle face: a random direction from the centre,
    /// scaled to one ring radius, then multiplied by (10 - score + ringOffset). If insideUnitCircle
    /// yields zero, normalized stays zero and the point is the centre.
    /// </summary>
    protected Vector3 CalOtherHitPos()
    {
        int score = RushDataManager.CalAiOneShootResult();
        Vector3 bridleCenterPos = bridle.GetComponent<BridleManager>()
            .GetBridleCenterPos(0);
        Vector2 randPos = Random.insideUnitCircle;
        randPos = randPos.normalized *
                  bridleManager.GetRadiusPerRing(0);
        // Random.Range with ints excludes the top, so ringOffset is 0.1 to 0.9. Example: score 10 lands
        // 0.1 to 0.9 ring radii from the centre.
        float ringOffset = Random.Range(1, 10) / 10f;
        bridleCenterPos.x += ((10 - score + ringOffset) * randPos)
            .x;
        bridleCenterPos.y += ((10 - score + ringOffset) * randPos)
            .y;
        return bridleCenterPos;
    }

    /// <summary>
    /// Picks a landing point (11 - score) ring radii from the centre in a random direction.
    /// Example: score 10 lands 1 ring radius out and score 8.5 lands 2.5 radii out; z stays the
    /// centre's.
    /// </summary>
    protected Vector3 CalOtherHitPosA()
    {
        float score = RushDentargMatch.GetInstance().CalAiOneShootResult();
        Vector3 bridleCenterPos = bridle.GetComponent<BridleManager>()
            .GetBridleCenterPos(0);
        Vector2 randPos = Random.insideUnitCircle;
        randPos = randPos.normalized * bridleManager.GetRadiusPerRing(0);
        bridleCenterPos.x += ((11f - score) * randPos)
            .x;
        bridleCenterPos.y += ((11f - score) * randPos)
            .y;
        return bridleCenterPos;
    }

    /// <summary>
    /// One step of the opponent shot loop. After the delay it fires only while the clock runs, and
    /// retries every 0.1 seconds while the field shooterManager's arrow is not new.
    /// </summary>
    private IEnumerator AiShoot(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isCutDown)
        {
            // The opponent's scene index is 2 - self. Example: self 1 gives index 1, self 2 gives
            // index 0.
            ShooterManager shooterManager 
                = senceInitor.GetShooterManager(2 - RushDataManager.GetCurRushData().self);
            if (!this.shooterManager.isArrowNew)
            {
                StartCoroutine(AiShoot(0.1f));
            }
            else
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot);
                otherArrow = shooterManager.arrow;
                otherHitPos = CalOtherHitPosA();
                // Aims straight from the arrow's position at the chosen point; the impulse is
                // direction times otherArrowImplus.
                Vector3 vector = otherHitPos - otherArrow.transform.position;
                vector = vector.normalized;
                isAiShooting = true;
                Vector3 bridleCenterPos = bridle.GetComponent<BridleManager>().
                    GetBridleCenterPos(0);
                // Samples the bridle centre at launch so the first AdjustOtherArrowFollowBridle
                // call moves the arrow only by later target motion.
                bridleLast.x = bridleCenterPos.x;
                bridleLast.y = bridleCenterPos.y;
                Rigidbody component = shooterManager.arrow.GetComponent<Rigidbody>();
                component.AddForce(vector * otherArrowImplus, ForceMode.Impulse);
                shooterManager.arrow.transform.SetParent(null);
                shooterManager.isArrowNew = false;
                // ResetOtherShooter is invoked by name 0.2 seconds later; it re-arms the shooter
                // and schedules the next opponent shot.
                Invoke("ResetOtherShooter", 0.2f);
                shooterManager.ShowOtherArrowEffect();
                MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot);
            }
        }
    }

    protected void ResetOtherShooter()
    {
        // Once the clock stops, the shooter is not reset and the opponent loop ends.
        if (isCutDown)
        {
            ShooterManager shooterManager 
                = senceInitor.GetShooterManager(2 - RushDataManager.GetCurRushData().self);
            if (targetsControl.IsMoveTarget())
            {
                shooterManager.ResetMoveShootRotation();
            }
            else
            {
                shooterManager.ResetShootRotation();
            }

            senceInitor.ResetShooter(2 - RushDataManager.GetCurRushData().self);
            GeneralNewShootForOther();
        }
    }

    /// <summary>
    /// Shifts the opponent arrow by the bridle centre's x and y change since the last call, leaving
    /// z alone, so the arrow keeps its aim on a moving target.
    /// </summary>
    private void AdjustOtherArrowFollowBridle()
    {
        Vector3 center = bridle.GetComponent<BridleManager>().GetBridleCenterPos(0);
        float deltaX = center.x - bridleLast.x;
        float deltaY = center.y - bridleLast.y;
        Vector3 position = otherArrow.transform.position;
        position.x += deltaX;
        position.y += deltaY;
        otherArrow.transform.position = position;
        bridleLast.x = center.x;
        bridleLast.y = center.y;
    }

    private void CheckOtherShooting()
    {
        if (isAiShooting)
        {
            OtherShooting();
        }
    }

    protected void OtherShooting()
    {
        // A destroyed arrow compares equal to null in Unity, which ends the steering.
        if (otherArrow == null)
        {
            isAiShooting = false;
            return;
        }

        AdjustOtherArrowFollowBridle();
        CheckOtherArrowOutBridle();
    }

    protected void CheckOtherArrowOutBridle()
    {
        // The opponent arrow counts as gone once z reaches outBridleZ. Unlike the player's check,
        // no outTargetBuffer is added, and the destroy is delayed by timeDestoyOutArrow.
        float z = otherArrow.transform.position.z;
        if (z >= (double)outBridleZ)
        {
            isAiShooting = false;
            Destroy(otherArrow, GameConfig.timeDestoyOutArrow);
        }
    }

    private void DestroyCurArrow()
    {
        if (otherArrow != null)
        {
            Destroy(otherArrow);
            otherArrow = null;
        }
    }

    /// <summary>
    /// Applies wind once, after the delay and only while the clock runs.
    /// </summary>
    private IEnumerator RefreshWind(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isCutDown)
        {
            environmentManager.ResetWindParam(windChangeCount);
            environmentManager.resetWindForce(false, false);
        }
    }

    protected override void CheckArrowOutBridle()
    {
        float z = shooterManager.arrow.transform.position.z;
        // The player's arrow misses once it passes outBridleZ plus GameConfig.outTargetBuffer. It
        // is destroyed after timeDestoyOutArrow, and the miss feedback runs only for the local
        // player's arrow.
        if (z >= (double)outBridleZ + GameConfig.outTargetBuffer)
        {
            isHitBridle = false;
            setShootStatus(ShootStatus.showResult);
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            if (IsSelf(shooterManager.arrow
                .GetComponent<ArrowObj>().shooterIdx))
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.missTarget);
                rushUiManager.excetingUi.RefreshExcetingPercentWithScore(
                    0f, GameDifficult.low);
                cameraManager.NoticeArrowOver();
                // -1 is passed to showPoint for a miss.
                GetGameUi().showPoint(-1, false);
            }
        }
    }

    public override EquipData GetBowData()
    {
        return EquipDataManager.GetCurEquipData(EquipType.battleBow);
    }

    protected override void CalArrowImplus(float distBridle)
    {
        base.CalArrowImplus(distBridle);
        float baseArrowImplus = 10f;
        float baseDist = 10f;
        float arrowFlyTime = GameConfig.otherArrowFlyTime;
        // The impulse simplifies to distBridle / otherArrowFlyTime. Example: distance 30 and fly
        // time 0.5 give 60.
        otherArrowImplus = baseArrowImplus * (distBridle / baseDist) / arrowFlyTime;
    }

    public override bool IsSelf(int playerIndex)
    {
        // self is 1-based and scene indices are 0-based, so self 2 matches index 1.
        return playerIndex == RushDataManager.GetCurRushData().self - 1;
    }

    /// <summary>
    /// Scores a player hit, then feeds the precision into the exciting meter: levels 1 and 2 use
    /// low, 3 and 4 normal, 5 and up hard.
    /// </summary>
    private void HitBridleWithExcting(int score, int realScore,
        float distWithCenter = 0f, float precisionScore = 0f)
    {
        setShootStatus(ShootStatus.showResult);
        ScoreProc(score, true, precisionScore, realScore);
        if (RushDataManager.curLevel <= 2)
        {
            rushUiManager.excetingUi.RefreshExcetingPercentWithScore(
                precisionScore, GameDifficult.low);
        }
        else if (RushDataManager.curLevel <= 4)
        {
            rushUiManager.excetingUi.RefreshExcetingPercentWithScore
                (precisionScore, GameDifficult.normal);
        }
        else
        {
            rushUiManager.excetingUi.RefreshExcetingPercentWithScore(
                precisionScore, GameDifficult.hard);
        }

        // In exciting mode the camera fly-back is skipped and the round advances at once through
        // ViewBridleOver.
        if (rushUiManager.excetingUi.IsInExceting())
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.speedUp);
            cameraManager.isCameraToBridleMoving = true;
            cameraManager.ResetRoundParam();
            ViewBridleOver();
        }
        else
        {
            cameraManager.NoticeArrowOver();
        }
    }

    /// <summary>
    /// Scores a player hit without an exciting UI. The camera fly-back is skipped for precision at
    /// or above 8, or 9 on level 1. Example: 8.5 flies back on level 1 but skips on level 2.
    /// </summary>
    private void HitBridle(int score, int realScore, 
        float distWithCenter = 0f, float precisionScore = 0f)
    {
        setShootStatus(ShootStatus.showResult);
        ScoreProc(score, true, precisionScore, realScore);
        float skipFlybackPrecision = 8f;
        if (RushDataManager.curLevel == 1)
        {
            skipFlybackPrecision = 9f;
        }

        if (precisionScore >= (double)skipFlybackPrecision)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.speedUp);
            cameraManager.isCameraToBridleMoving = true;
            cameraManager.ResetRoundParam();
            ViewBridleOver();
        }
        else
        {
            cameraManager.NoticeArrowOver();
        }
    }

    protected override void PlayScoreSound(int score, float precisionScore = 0f)
    {
        int excitingScore = 10;
        // Precision from 1 up to below 10 plays the points sound, 10 or more plays nice shot, and
        // below 1 plays miss.
        if (precisionScore >= 1f && precisionScore < excitingScore)
        {
            StartCoroutine(MusicManager
                .PlaySoundWithEvent(0f, SoundEvent.getArrowPoints, score));
        }
        else if (precisionScore >= excitingScore)
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0f, SoundEvent.niceShoot));
        }
        else
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0f, SoundEvent.missTarget));
        }
    }

    public override void SelfHitBridlePorc(int score, int realScore,
        float distWithCenter = 0f, float precisionScore = 0f)
    {
        PlayScoreSound(score, precisionScore);
        // The score is added to the daily rush total before the hit is handled.
        DailyDataManager.AddCompPercetCount(TaskType.rushTotal, score);
        // The exciting variant runs only when an exciting UI exists.
        if (rushUiManager.excetingUi != null)
        {
            HitBridleWithExcting(score, realScore, distWithCenter, precisionScore);
        }
        else
        {
            HitBridle(score, realScore, distWithCenter, precisionScore);
        }
    }

    protected override void PlayOtherScoreSound(int score, float precisionScore = 0f)
    {
        // The opponent gets a points sound only for precision 1 or more; otherwise it gets none.
        if (precisionScore >= 1f)
        {
            StartCoroutine(MusicManager
                .PlaySoundWithEvent(0f, SoundEvent.getArrowPoints, score));
        }
    }

    public override void OtherHitBridlePorc(int score, int realScore,
        float distWithCenter = 0f, float precisionScore = 0f)
    {
        PlayOtherScoreSound(score, precisionScore);
        // Clears the flag so the landed opponent arrow stops being steered.
        isAiShooting = false;
        ScoreProc(score, false, precisionScore, realScore);
    }

    private void ScoreProc(int score, bool isSelf, float precisionScore, int realScore)
    {
        // Stores the ring score, refreshes the UI score and shows realScore as the point text.
        // Only the player's shots feed the matcher's evaluation, with precision, wind force and
        // the level's bridle distance.
        RushDataManager.RecordScore(isSelf, score);
        RushUiManager rushUiManager = (RushUiManager)GetGameUi();
        rushUiManager.RecordScore(isSelf);
        rushUiManager.showPoint(realScore, false);
        if (isSelf)
        {
            float distBridle = RushDataManager.GetCurRushData().distBridle;
            RushDentargMatch.GetInstance().RecordEvaluate(
                precisionScore, environmentManager.windForce, distBridle, 0f);
        }
    }

    public override ShooterManager GetShooterManager(bool isSelf)
    {
        // Player: scene index self - 1. Opponent: 2 - self. The two always differ when self is 1
        // or 2.
        if (isSelf)
        {
            return senceInitor.GetShooterManager(RushDataManager.GetCurRushData().self - 1);
        }

        return senceInitor.GetShooterManager(
            2 - RushDataManager.GetCurRushData().self);
    }

    public override void HideArrowEffect(bool isSelf, GameObject arrow = null)
    {
        if (isSelf)
        {
            // The player's arrow effect is hidden with a delay; the opponent's is hidden for the
            // given arrow.
            GetShooterManager(isSelf).HideArrowEffectDlay();
        }
        else
        {
            GetShooterManager(isSelf).HideArrowEffect(arrow);
        }
    }

    protected override void GameCutDown()
    {
        if (isCutDown)
        {
            // Adds frame time to rushLastTime; once it reaches totalTime, the clock stops and
            // status becomes finish.
            RushDataManager.rushLastTime += Time.deltaTime;
            if (RushDataManager.rushLastTime
                >= (double)RushDataManager.GetCurRushData().totalTime)
            {
                isCutDown = false;
                status = ShootStatus.finish;
            }
        }
    }

    public override void GotoNextRound()
    {
        // Restores the target motion paused in shoot before the camera moves to the next round.
        targetsControl.RestoreMove();
        cameraManager.GotoNextRound();
    }

    public override void ResetShootCameraPostion()
    {
        cameraManager.ResetShootCameraPostionForCourseAndRush();
    }

    public override void SelfHitCollision()
    {
        // A collision resets the exciting meter to 0 and shows the result like a miss.
        rushUiManager.excetingUi.RefreshExcetingPercentWithScore(
            0f, GameDifficult.low);
        setShootStatus(ShootStatus.showResult);
    }

    public override bool IsShootingAndOutTarget(bool isSelf = true)
    {
        // True while the player's arrow is in forecast or flight; isSelf does not affect the
        // answer.
        if (getShootStatus() == ShootStatus.shooting
            || getShootStatus() == ShootStatus.shootForecast)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds the targets for the level's bridle move type. It instantiates the composite prefab
    /// and copies the prefab TargetsControl's settings onto a new RushTargetsControl. It then
    /// initialises and links that component and removes the prefab's one. The copy must come before
    /// Destroy.
    /// </summary>
    public override void CreateTargets()
    {
        RushLevData curRushLevelData = RushDataManager.GetCurRushLevelData();
        string compositeTargetName
            = TargetsControl.GetCompositeTargetName(curRushLevelData.bridleMoveType);
        GameObject compositeTarget = ResourceManager.CreateGameObj(compositeTargetName);
        TargetsControl prefabTargetsControl = compositeTarget.GetComponent<TargetsControl>();
        targetsControl = compositeTarget.AddComponent<RushTargetsControl>();
        targetsControl.family = prefabTargetsControl.family;
        targetsControl.mainTargetIndex = prefabTargetsControl.mainTargetIndex;
        targetsControl.outRange = prefabTargetsControl.outRange;
        targetsControl.isResetWhenNoValidTarget
            = prefabTargetsControl.isResetWhenNoValidTarget;
        targetsControl.Init();
        targetsControl.gameControl = this;
        Destroy(prefabTargetsControl);
    }

    public TargetType GeneralTypeRandomForLowLev()
    {
        // Random.Range with ints excludes the top, so the value is 0 to 3, each a quarter: line,
        // vertical line, diamond, stationary.
        int typeIndex = Random.Range(0, 4);
        if (typeIndex == 0)
        {
            return TargetType.line;
        }

        if (typeIndex == 1)
        {
            return TargetType.VerticalLine;
        }

        if (typeIndex == 2)
        {
            return TargetType.diamond;
        }

        return TargetType.stationary;
    }

    public TargetType GeneralTypeRandom()
    {
        // The +1 makes moveTypeCount itself a possible index; any index above 7 falls back to
        // line.
        int typeIndex = Random.Range(0, TargetMovement.moveTypeCount + 1);
        if (typeIndex == 0)
        {
            return TargetType.line;
        }

        if (typeIndex == 1)
        {
            return TargetType.circular;
        }

        if (typeIndex == 2)
        {
            return TargetType.diamond;
        }

        if (typeIndex == 3)
        {
            return TargetType.VerticalLine;
        }

        if (typeIndex == 4)
        {
            return TargetType.SArc;
        }

        if (typeIndex == 5)
        {
            return TargetType.Heart;
        }

        if (typeIndex == 6)
        {
            return TargetType.Peach;
        }

        if (typeIndex == 7)
        {
            return TargetType.pendulumClassic;
        }

        return TargetType.line;
    }
        
    protected override void CheckRankup(int fee)
    {
        // Takes the rank before and after adding winnings; a smaller rank value afterwards
        // triggers the rankUp event.
        int playerLeagueRank = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
        LeagueLevDataManager.GetInstance().AddPlayerWeekWinningsCatch(fee);
        LeagueLevDataManager.GetInstance().AddPlayerWeekWinnings();
        int playerLeagueRank2 = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank();
        if (playerLeagueRank2 < playerLeagueRank)
        {
            GameEventManager.NoticeTriggerEvent(GameEventType.rankUp, null);
        }
    }
}
