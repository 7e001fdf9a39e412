/*
 * Runs one single-player archery game in Unity: it builds the UI, targets and distance flags, then
 * each frame runs the optional countdown and bullseye turn and hands control to the state machine,
 * while the status field tracks a shot from drawing through aiming, forecast, flight, result and
 * round change. On release it turns bow strength, the sight offset and wind into one launch
 * velocity, predicts the score from a straight-line path, and picks slow motion for the last
 * arrow. Hits and misses are scored through static RingsManager and GameLevTargetManager data.
 * When arrows or time run out it settles stars, unlocks and rewards, offers a revive, and then
 * activates a finish scene that was loaded in the background at start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GameControl : MonoBehaviour
{
    public GameObject bridle;
    public GameObject cameraController;
    public GameSenceInitor senceInitor;
    public ShooterManager shooterManager;
    public TargetsControl targetsControl;
    /// <summary>
    /// Seconds NoticeNextStatus waits in the moveToBridleCenter states; overwritten from GameConfig
    /// in ReadConfData.
    /// </summary>
    public float timeWhenMoveCnt;
    /// <summary>
    /// Maps elapsed shot time, scaled by the flight time, to a time scale in TimeScaleChange.
    /// </summary>
    public AnimationCurve curve;
    /// <summary>
    /// Reference time subtracted from Time.time when the slow-motion curve is sampled.
    /// </summary>
    public float startTime = 0;
    public GameObject gameInfo;
    /// <summary>
    /// Sight position minus arrow position with z zeroed, so only the sideways and vertical gap
    /// remains.
    /// </summary>
    public Vector3 offsetArrowAndSight = new Vector3();
    public float addTimeArrowAndSight = 0;
    public Vector3 curOffsetArrowAndSight = new Vector3();
    public bool isBowInRange;
    /// <summary>
    /// Score predicted before the arrow lands; IsHitBridle treats only values above 1 as a hit.
    /// </summary>
    public float preRings = 0;
    public AIManager aiManager;
    protected float outRangeImpulse = 15f;
    /// <summary>
    /// Launch speed set by CalArrowImplus; the arrow's forward axis times this is its base
    /// velocity.
    /// </summary>
    public float arrowImplus = 10f;
    public float timeBtwRound = 1.5f;
    /// <summary>
    /// World z past which a flying arrow counts as beyond the target; set to the target z plus a
    /// margin.
    /// </summary>
    protected float outBridleZ;
    public GameUiManger gameUiManager;
    public CameraManager cameraManager;
    public BridleManager bridleManager;
    public EnvironmentManager environmentManager;
    protected AimTimeManager aimTimeManager;
    public ArrowCountManager arrowCountManager;
    public ShootResult shootResult = ShootResult.outBridle;
    protected bool isPreCalRings = false;
    public float timeWhenshowResult = 1f;
    /// <summary>
    /// Current shot phase; UpdateProc, the delay helpers and scoring all read and write it.
    /// </summary>
    protected ShootStatus status = ShootStatus.idle;
    /// <summary>
    /// Snapshot taken by saveBefStatus and put back by resumeStatus around a pause.
    /// </summary>
    protected ShootStatus statusBefPause = ShootStatus.idle;
    /// <summary>
    /// Revive offers shown so far; ShowReviveBorder keeps offering while this is at most
    /// maxAddShootTimes.
    /// </summary>
    protected int addShootTime = 0;
    protected int maxAddShootTimes = 100;
    protected float waitTimeForAi = 0;
    public bool isEnterBridle = false;
    public float aimTime = 0;
    public bool isTimeCritical = false;
    public bool isHitBridle = false;
    /// <summary>
    /// Seconds spent in the shootForecast phase; reset on each shot and clamped at
    /// GameConfig.shootForestTime.
    /// </summary>
    public float shootForestLastTime = 0;
    protected AsyncOperation async;
    /// <summary>
    /// Guards GoToFinishUi so the finish scene load is started at most once.
    /// </summary>
    protected bool isDoAsync = false;
    /// <summary>
    /// Straight-line impact point from the last prediction, kept for other code to read.
    /// </summary>
    public Vector3 arrowHitTargetPositon = new Vector3();
    public GameStateMachine gameStateMachine;
    public bool isAfterFinish = false;

    public GameDrawPrize gameDrawPrize;

    /// <summary>
    /// Prop flags for the current shot; all three are cleared by FinishPropEffectAfterShoot after
    /// each release.
    /// </summary>
    public bool isBullEye = false;
    public bool isNoWind = false;
    public bool isBoomin = false;

    public int bullEyeUsingCount = 0;
    public int nowindUsingCount = 0;
    public int boominUsingCount = 0;

    /// <summary>
    /// Set when the arrow's stopTarget trait triggers; DrawPrepare consumes it to keep targets
    /// paused for one shot.
    /// </summary>
    protected bool isStopTarget = false;
    /// <summary>
    /// Counts how many times the extra-arrow trait triggered, not how many arrows it added.
    /// </summary>
    protected int extralArrow = 0;

    public GameLimit gameLimit;
    /// <summary>
    /// True only while the countdown runs; GameCutDown does nothing when it is false.
    /// </summary>
    public bool isCutDown = false;
    public bool isTimeOver = false;

    public float cutDownTime;
    /// <summary>
    /// Countdown seconds already used; time bonuses lower it instead of raising a limit.
    /// </summary>
    public float lastCutDownTime;

    void Awake()
    {
        AwakeProc();
    }

    /// <summary>
    /// init must run first because it assigns shooterManager (InitSence) and cameraManager
    /// (InitGameObjAndParam) before they are initialised below.
    /// </summary>
    protected virtual void AwakeProc()
    {
        init();
        status = ShootStatus.idle;
        shootResult = ShootResult.outBridle;
        isPreCalRings = false;
        isBowInRange = true;
        isDoAsync = false;
        addShootTime = 0;
        shooterManager.Init();
        cameraManager.Init();
        // In aim view mode 1 the shooting camera also goes back to its start rotation.
        if (GameConfig.aimViewMode == 1)
        {
            cameraManager.ResetShootCameraStartRatation();
        }
    }

    void Start()
    {
        StartProc();
    }

    /// <summary>
    /// The countdown and the bullseye turn run every frame, even while a UI button is being
    /// pressed; only the state machine step is skipped then.
    /// </summary>
    void Update()
    {
        GameCutDown();
        if (isBullEye)
        {
            MoveToBullEyePos();
        }
        if (gameUiManager.isGameUiClick)
        {
            return;
        }
        gameStateMachine.StateUpdate();
    }

    protected virtual void ReadConfData()
    {
        timeBtwRound = GameConfig.timeBtwRound;
        timeWhenMoveCnt = GameConfig.timeWhenMoveCnt;
        timeWhenshowResult = GameConfig.timeWhenshowResult;
    }

    /// <summary>
    /// Order matters: InitSence sets shooterManager, InitGameUi must exist before
    /// InitGameObjAndParam searches under it for GameInfo, and targets are created before StartProc
    /// calls ResetCurBridle.
    /// </summary>
    protected virtual void init()
    {
        ReadConfData();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        CreateTargets();
        InitDistanceFlag();
        environmentManager.AwakeProc();
    }

    public virtual void InitGameUi()
    {
        string sUIpath = ResourceManager.pathGamePref + "core/TrainUiController";
        gameUiManager = ResourceManager.CreateGameObjFullPath(sUIpath).GetComponent<GameUiManger>();
    }

    /// <summary>
    /// Two flags mirrored about x = 0: i = 0 gives x = +distFlagPosX and i = 1 gives x =
    /// -distFlagPosX.
    /// </summary>
    protected virtual void InitDistanceFlag()
    {
        for(int i = 0; i < 2; ++i)
        {
            GameObject distFlag = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "scene/DistFlag");
            distFlag.transform.position = new Vector3((1 - i * 2) * GameConfig.distFlagPosX, 0f, 0f);
        }
    }

    /// <summary>
    /// aimTimeManager and arrowCountManager are two components on the same GameUiShow object.
    /// </summary>
    protected virtual void InitGameObjAndParam()
    {
        senceInitor.gameInfo = GetGameUi().transform.Find("GameInfo").gameObject;
        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
        aimTimeManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<AimTimeManager>();
        arrowCountManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>();
    }

    /// <summary>
    /// Every direct child named ShootPlayer is appended, so calling this twice adds duplicates.
    /// </summary>
    protected void InitShooter()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.name == "ShootPlayer")
            {
                senceInitor.shooters.Add(transform.GetChild(i).gameObject);
            }
        }
    }

    protected virtual void InitSence()
    {
        InitShooter();
        senceInitor.gameController = gameObject;
        // Takes the first collected shooter, so at least one ShootPlayer child is required.
        shooterManager = senceInitor.shooters[0].GetComponent<ShooterManager>();
    }

    public virtual EquipData GetBowData()
    {
       return EquipDataManager.GetCurEquipData(EquipType.bow);
    }

    /// <summary>
    /// Flight time is arrowFlyTime scaled by distance over standardDistance, divided by bow
    /// strength (at least 1), then raised to a floor; speed is 10 times that distance ratio over
    /// the flight time. Say standardDistance 30, arrowFlyTime 1, distance 60, strength 2: 1 + 30/30
    /// = 2 s, halved to 1 s, speed 10 * 2 / 1 = 20. Before the floor applies, speed equals 10 *
    /// strength / arrowFlyTime for any distance, so a farther target only means a longer flight.
    /// </summary>
    protected virtual void CalArrowImplus(float distBridle)
    {
        EquipData curBow = GetBowData();
        float strenth = EquipDataManager.GetEquipPropData(curBow, PropType.strength);
        if (strenth < 1)
        {
            strenth = 1;
        }
        float speed = 10f;
        float distStandard = GameConfig.standardDistance;
        float timeStandard = GameConfig.arrowFlyTime;
        float timeFly = timeStandard + (distBridle - distStandard) / distStandard * timeStandard;

        float minTime = 0.2f;
        if (IsLimitMaxSpeed())
        {
            // For special or fruit targets the floor grows with distance: 0.5 s at 21 units and 1
            // s at 42, which caps the speed.
            minTime = 0.5f * (distBridle / 21f);
        }
        timeFly /= strenth;
        timeFly = timeFly < minTime ? minTime : timeFly;
        arrowImplus = speed * (distBridle / distStandard) / timeFly;
    }

    /// <summary>
    /// True for special target types or fruit targets; these get the distance-based minimum flight
    /// time.
    /// </summary>
    protected bool IsLimitMaxSpeed()
    {
        if ((TargetMovement.IsSpecialTarget(GameDataManager.GetBridleType()) 
            || (targetsControl.family == TargetFamily.fruit))
        )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the current target from targetsControl and recomputes speed, the distance label and
    /// the out-of-range z from it; call again whenever the main target changes.
    /// </summary>
    public virtual void ResetCurBridle()
    {
        bridle = targetsControl.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        CalArrowImplus(GetBridleDesignDistance());

        GetGameUi().ResetDistanceShow(GetBridleDesignDistance());
        
        outBridleZ = bridle.transform.position.z;
        //增加出界冗余距离
        outBridleZ = outBridleZ + targetsControl.outRange;
    }

    /// <summary>
    /// Uses the target's world z as the shooting distance.
    /// </summary>
    public virtual float GetBridleDesignDistance()
    {
        return bridle.transform.position.z;
    }

    /// <summary>
    /// Course variant: speed uses the configured minimum distance, and the overshoot margin is the
    /// arrow collider's height instead of outRange.
    /// </summary>
    protected virtual void ResetCurBridleCourse()
    {
        bridle = targetsControl.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        float dist = GameConfig.minTargetDist;
        CalArrowImplus(dist);
        outBridleZ = bridle.transform.position.z;
        outBridleZ = outBridleZ + shooterManager.arrow.GetComponent<CapsuleCollider>().height;
    }

    protected virtual void SetGameStatuSProcs()
    {

    }

    protected virtual void GotoNexProc()
    {

    }

    /// <summary>
    /// Begins in showSence. A positive cutDownTime selects the time-limit mode, otherwise arrows
    /// limit the game; isCutDown is cleared here, so the countdown stays idle until it is set true.
    /// </summary>
    protected virtual void StartProc()
    {
        ResetCurBridle();
        GameDataManager.isTrainNewPass = false;
        gameUiManager.BeginGame();
        status = ShootStatus.showSence;
        isCutDown = false;
        isTimeOver = false;
        lastCutDownTime = 0;

        if(GameDataManager.GetGameLevData().cutDownTime > 0)
        {
            gameLimit = GameLimit.time;
            gameUiManager.ReadyForGame();
            gameUiManager.BeginRefreshTrainingLastTime();
        }else
        {
            gameLimit = GameLimit.arrow;
        }

        // Starts loading the next scene in the background with activation held until status
        // becomes gameOver.
        StartCoroutine(GoToFinishUi("cvsTrainSelect"));
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 1, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
    }

    /// <summary>
    /// Maps each status to its handler; in idle a mouse press or the first touch starting begins
    /// the draw.
    /// </summary>
    protected virtual void UpdateProc()
    {
        if(gameUiManager.isGameUiClick)
        {
            return;
        }

        if(status == ShootStatus.idle)
        {
            if ((Input.GetMouseButtonDown(0))
                || ((Input.touchCount > 0) && Input.GetTouch(0).phase == TouchPhase.Began)
                )
            {
                beginShoot();
            }
        }
        else if (status == ShootStatus.showSence)
        {
            ShowPlayerTurn();
        }
        else if (status == ShootStatus.nextDrawPrepare)
        {
            DrawPrepare();
        }
        else if(status == ShootStatus.drawArrow)
        {
            shooterManager.DrawArrow();
        }
        else if (status == ShootStatus.aiming)
        {
            aimBeforeShoot();
        }
        else if(status == ShootStatus.shootForecast)
        {
            ShootForecast();
        }
        else if(status == ShootStatus.shooting)
        {
            ShootingProc();
        }
        else if(status == ShootStatus.showResult)
        {
            ShowResultProc();
        }
        else if(status == ShootStatus.waitContinue)
        {
            WaitForContinue();
        }
        else if(status == ShootStatus.finish)
        {
            FinishGame();
        }
        else if(status == ShootStatus.nextRound)
        {
            GotoNextRound();
        }
    }

    public virtual void beginShoot()
    {
        status = ShootStatus.drawArrow;
    }

    /// <summary>
    /// Resets per-shot camera, wind, score and UI state before the next draw.
    /// </summary>
    public virtual void DrawPrepare()
    {
        cameraManager.ResetShootCamera();
        cameraManager.isCameraBackStart = false;
        cameraManager.isCameraGoAhead = false;
        isHitBridle = false;
        addTimeArrowAndSight = 0;
        RingsManager.curRing = 0;
        environmentManager.resetWindForce();

        GameObject btnPause = GetGameUi().btnPauseGame.gameObject;
        btnPause.SetActive(true);

        isEnterBridle = false;
        GetGameUi().ShowPropPal();
        
        
        // A triggered stopTarget trait keeps the targets paused (ShootParamPrepare paused them)
        // for one extra shot, then the flag clears.
        if(isStopTarget)
        {
            isStopTarget = false;
        }
        else
        {
            targetsControl.ResumeTargetsMove();
        }
        status = ShootStatus.drawArrow;
    }

    public ShootStatus getShootStatus()
    {
        return status;
    }

    public void setShootStatus(ShootStatus curStatus)
    {
        status = curStatus;
    }

    public void saveBefStatus()
    {
        statusBefPause = status;
    }

    public void resumeStatus()
    {
        status = statusBefPause;
    }

    /// <summary>
    /// The first aiming frame starts the aim timer and hides the prop panel; the shot fires on
    /// mouse or touch release or when the timer reaches GameConfig.maxAimTime.
    /// </summary>
    public virtual void aimBeforeShoot()
    {
        if (aimTimeManager.isTiming == false)
        {
            aimTimeManager.isTiming = true;
            GetGameUi().HidePropPal();
        }

        if ((Input.GetMouseButtonUp(0)) || ((Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Ended)))
        {
            shoot();
        }
        else
        {
            if (aimTimeManager.duration >= GameConfig.maxAimTime)
            {
                shoot();
            }
        }
    }

    /// <summary>
    /// Diagnostic only: casts a ray from the shooting camera through the sight against the NoMontor
    /// layer and logs the hit point and both directions.
    /// </summary>
    protected void CheckRayToTarget()
    {
        Vector3 posCamera = cameraManager.shootCamera.transform.position;
        Vector3 dirArrow = shooterManager.transform.forward;
        Vector3 dirCamereAndSight = shooterManager.sight.transform.position - cameraManager.shootCamera.transform.position;
        RaycastHit hit;
        int layermask = LayerMask.GetMask(new string[] { "NoMontor" });
        if (Physics.Raycast(posCamera, dirCamereAndSight, out hit, 1000.0f, layermask))
        {
            Debug.LogWarning("hit.point=" + hit.point);
        }
        else
        {
            Debug.LogWarning("not hit target" + hit.point);
        }
        Debug.LogWarning("direction=" + dirArrow);
        Debug.LogWarning("dirCamereAndSight=" + dirCamereAndSight.normalized);
    }

    //准备射击
    public virtual void shoot()
    {

        // This decrements the arrow count first, and the result prediction below reads that count,
        // so the last arrow is judged with a count of 0.
        ShootParamPrepare();
        // 播放声音
        MusicManager.PlaySound("sound/ArrowShoot");

        // The heading is recorded before force is added and before the arrow leaves the shooter's
        // hierarchy.
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);

        AddVelocityAndCalResultEvaluate();
        // Unparented only after the velocity change so the arrow then flies independently of the
        // shooter.
        shooterManager.arrow.transform.SetParent(null);

        // 开始弓箭旋转
        if(shootResult == ShootResult.perfecet )
        {
            shooterManager.arrow.transform.GetComponent<ArrowObj>().StartRotaion();
        }

        GetGameUi().RefreshArrowCountUi();

        HideBowAndShooter();

        // Invoke looks the method up by name, so renaming ResetBowAndShooter silently stops the
        // bow and model from reappearing.
        Invoke("ResetBowAndShooter", 0.12f);
        
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0));

        cameraManager.ResetViewField();
        StartCoroutine(PlayArrowShotingSoundDelay(0));

        // Runs last because CalWindOffsetAdd reads isBullEye while the velocity is being computed.
        FinishPropEffectAfterShoot();
    }

    protected void FinishPropEffectAfterShoot()
    {
        isBullEye = false;
        isNoWind = false;
        isBoomin = false;
    }

    /// <summary>
    /// Flight time is derived from the base velocity, the sight and wind correction is spread over
    /// that time, the result is predicted from the combined velocity, and perfect shots are
    /// rescaled before one VelocityChange force is applied.
    /// </summary>
    protected void AddVelocityAndCalResultEvaluate()
    {
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();
        Vector3 vShoot = CalShootVelocityToArrow(rb);
        cameraManager.ReadConfData();
        cameraManager.CalShootingTime(vShoot);


        Vector3 vExtral = CalExtralVelocityToArrow(rb, cameraManager.timeShooting);
        Vector3 vShootTarget = vShoot + vExtral;
        // 提前计算结果（脱靶、命中）
        CalResultEvaluate(vShootTarget);

        //完美一击矫正
        vShootTarget = AdjustPerfVelocity(vShootTarget);
        rb.AddForce(vShootTarget, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Pauses targets and takes one arrow off the count before any velocity or result is computed.
    /// </summary>
    protected virtual void ShootParamPrepare()
    {

        targetsControl.PauseTargetsMove();
        shootForestLastTime = 0;
        isPreCalRings = false;
        shooterManager.isArrowNew = false;
        arrowCountManager.arrowCount--;
        aimTimeManager.isTiming = false;
    }
    
    /// <summary>
    /// Variant that applies the base and correction velocities as two separate forces and returns
    /// their sum.
    /// </summary>
    protected Vector3 CalAndArrowAddVelocity()
    {
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();
        Vector3 vShoot = AddShootVelocityToArrow(rb);
        cameraManager.ReadConfData();
        cameraManager.CalShootingTime(vShoot);
        Vector3 vExtral = AddExtralVelocityToArrow(rb);
        return vShoot + vExtral;
    }

    protected Vector3 AddShootVelocityToArrow(Rigidbody rb)
    {
        Vector3 vShoot = shooterManager.transform.forward * arrowImplus;
        rb.AddForce(vShoot, ForceMode.VelocityChange);
        return vShoot;
    }

    protected Vector3 CalShootVelocityToArrow(Rigidbody rb)
    {
        Vector3 vShoot = shooterManager.transform.forward * arrowImplus;
        return vShoot;
    }

    /// <summary>
    /// Dividing the sideways and vertical sight offset by the flight time gives a velocity that
    /// moves the arrow onto the sight's x and y by arrival: offset (0.3, -0.6, 0) over 1.5 s gives
    /// (0.2, -0.4, 0).
    /// </summary>
    protected Vector3 AddExtralVelocityToArrow(Rigidbody rb)
    {
        offsetArrowAndSight = shooterManager.sight.transform.position - shooterManager.arrow.transform.position;
        offsetArrowAndSight.z = 0;
        Vector3 vExtral = offsetArrowAndSight / cameraManager.timeShooting;
        Vector3 vWind = CalWindOffsetAdd(cameraManager.timeShooting);


        Vector3 vOffsetAdd = vWind + vExtral;
        rb.AddForce(vOffsetAdd, ForceMode.VelocityChange);
        return vOffsetAdd;
    }

    /// <summary>
    /// The bullseye prop cancels wind; otherwise the environment's wind offset at the target
    /// distance is spread over the flight time as a velocity.
    /// </summary>
    protected virtual Vector3 CalWindOffsetAdd(float timeFly)
    {
        Vector3 vWind = new Vector3();
        if (!isBullEye)
        {
            float distDesign = GetBridleDesignDistance();
            vWind = environmentManager.AddWindOffset(shooterManager.arrow, distDesign) / timeFly;
        }
        return vWind;
    }

    /// <summary>
    /// Same sum as AddExtralVelocityToArrow without touching the rigidbody, so the result can still
    /// be scaled before it is applied.
    /// </summary>
    protected Vector3 CalExtralVelocityToArrow(Rigidbody rb, float timeFly)
    {
        offsetArrowAndSight = shooterManager.sight.transform.position - shooterManager.arrow.transform.position;
        offsetArrowAndSight.z = 0;
        Vector3 vExtral = offsetArrowAndSight / timeFly;
        Vector3 vWind = CalWindOffsetAdd(timeFly);

        
        Vector3 vOffsetAdd = vWind + vExtral;
        return vOffsetAdd;
    }
    /// <summary>
    /// Special targets skip score prediction: the last arrow becomes a perfect shot that goes
    /// straight to shooting, any other a hit that goes through the forecast phase.
    /// </summary>
    protected bool CheckShootSpecialTartgret()
    {
        if(targetsControl.IsSpecialTarget())
        {
            // 漂浮类气球、礼物靶中靶 
            if (arrowCountManager.arrowCount <= 0)
            {
                shootResult = ShootResult.perfecet;
                status = ShootStatus.shooting;
            }
            else
            {
                shootResult = ShootResult.hitBridle;
                status = ShootStatus.shootForecast;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// With IsShootWithSlowCamera true only for the last arrow, the last shot is always perfect and
    /// in shooting; otherwise a predicted score of 0 or less is a miss, and both cases pass through
    /// shootForecast.
    /// </summary>
    protected virtual void CalResultEvaluate(Vector3 velocityShoot = new Vector3())
    {
        if (CheckShootSpecialTartgret())
        {
            return;
        }
        preRings = PreCalRingsWithOutRay(velocityShoot);
        if(IsShootWithSlowCamera(preRings))
        {
            shootResult = ShootResult.perfecet;
            status = ShootStatus.shooting;
            // Writes shooting again one frame later, so any status change made in between within
            // this frame is overwritten.
            StartCoroutine(ChangeStatueNextFps(ShootStatus.shooting));
        }
        else
        {
            if (preRings <= 0)
            {
                shootResult = ShootResult.outBridle;
            }
            else
            {
                shootResult = ShootResult.hitBridle;
            }
            status = ShootStatus.shootForecast;
        }
    }

    private IEnumerator ChangeStatueNextFps(ShootStatus newStatus)
    {
        yield return null;
        status = newStatus;
    }

    /// <summary>
    /// Scales velocity by old time over new time so the travelled distance stays the same: 1.2 s
    /// stretched to 2.4 s halves the velocity.
    /// </summary>
    protected virtual Vector3 AdjustPerfVelocity(Vector3 arrowVelocity)
    {
        if (shootResult == ShootResult.perfecet)
        {
            float oldShootTime = cameraManager.timeShooting;
            cameraManager.SetShootingTimeWhenPerfect();
            float ratioShootTime = oldShootTime / cameraManager.timeShooting;
            Vector3 perfVelocity = arrowVelocity * ratioShootTime;
            cameraManager.CalCameraToBridlePerfSpeed();
            return perfVelocity;
        }
        else
        {
            cameraManager.CalCameraToBridleSpeed();
            return arrowVelocity;
        }
    }

    /// <summary>
    /// Same classification as CalResultEvaluate, but it also sets the camera speed and does not
    /// handle special targets or touch the velocity.
    /// </summary>
    protected virtual void ShootResultEvaluate(Vector3 velocityShoot = new Vector3())
    {
        preRings = PreCalRingsWithOutRay(velocityShoot);
        if (IsShootWithSlowCamera(preRings))
        {
            shootResult = ShootResult.perfecet;
            cameraManager.CalCameraToBridlePerfSpeed();
            status = ShootStatus.shooting;
        }
        else
        {
            if (preRings <= 0)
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
    }

    protected void ShootProcDelay()
    {
    }

    /// <summary>
    /// Turns the object toward the point by at most maxDegressDetal times deltaTime degrees per
    /// call.
    /// </summary>
    public void LookatPoint(GameObject srcObj, Vector3 targetPoint, float maxDegressDetal = 10f)
    {
        Vector3 srcPos = srcObj.transform.position;
        Quaternion srcRotation = srcObj.transform.rotation;
        Vector3 direction = (targetPoint - srcPos).normalized;

        Quaternion rotation = new Quaternion();
        rotation = Quaternion.LookRotation(direction);
        srcObj.transform.rotation = Quaternion.RotateTowards(srcRotation, rotation, maxDegressDetal * Time.deltaTime);
    }

    /// <summary>
    /// After GameConfig.shootForestTime seconds in forecast the shot moves to shooting; the camera
    /// forecast step runs every frame either way.
    /// </summary>
    public virtual void ShootForecast()
    {
        shootForestLastTime += Time.deltaTime;
        if(shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.shooting;
        }
        cameraManager.CamerShootForestProc();
    }

    protected IEnumerator PlayArrowShotingSoundDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        PlayArrowShootSound();
    }

    /// <summary>
    /// Predicts without a raycast: the distance from the target centre in its plane is turned into
    /// a score by the target.
    /// </summary>
    protected float PreCalRingsWithOutRay(Vector3 velocityShoot = new Vector3())
    {
        //距离箭靶中心的距离
        float magnitude = Getppredictionmagnitude(velocityShoot);
        float preRings = bridleManager.CalPrecisionScore(magnitude);
        return preRings;
    }

    /// <summary>
    /// Projects the arrow along a straight line for the flight time, ignoring gravity and drag,
    /// then drops z: arrow (0, 1.5, 0), velocity (0.2, -0.1, 20), 1.5 s gives (0.3, 1.35, 30);
    /// against a target at (0, 1.2, 30) the gap is (0.3, 0.15), about 0.335.
    /// </summary>
    protected virtual float Getppredictionmagnitude(Vector3 velocityShoot = new Vector3())
    {
        Vector3 arrowHitTarget = new Vector3(0, 0, 0);
        float time = GetShootTime();

        arrowHitTarget = shooterManager.arrow.transform.position + velocityShoot * time;

        // 箭头射击到距离靶子预测点
        arrowHitTargetPositon = arrowHitTarget;

        // 计算射击到达预测点到靶心的距离 矢量
        Vector3 posBullEyeCenter = new Vector3(0, 0, 0); 
        posBullEyeCenter = bridle.transform.position;
        Vector3 posDifferece = arrowHitTarget - posBullEyeCenter;
        posDifferece.z = 0;
        float magnitude = posDifferece.magnitude;
        return magnitude;
    }

    /// <summary>
    /// Balloons only score; gift and both bottle types score and then may roll a special prize.
    /// </summary>
    protected void SpecialInLevMoveProc()
    {
        if(GameDataManager.GetGameLevData().bridleMoveType == TargetType.baloon)
        {
            ScoreProcWithLevModeBallon();
        }
        else if(GameDataManager.GetGameLevData().bridleMoveType == TargetType.gift)
        {
            ScoreProcWithLevModeGift();
            DrawPrizeForSpecic();
        }
        else if (GameDataManager.GetGameLevData().bridleMoveType == TargetType.bottlePlat)
        {
            ScoreProcWithLevModeBottle();
            DrawPrizeForSpecic();
        }
        else if (GameDataManager.GetGameLevData().bridleMoveType == TargetType.bottleMXN)
        {
            ScoreProcWithLevModeBottleMxN();
            DrawPrizeForSpecic();
        }
    }

    /// <summary>
    /// Scores once the arrow passes outBridleZ plus 5 for bottle levels or 15 otherwise, then shows
    /// the result and destroys the arrow after a delay.
    /// </summary>
    protected virtual void SpecialOverTargetPorc()
    {
        float overBuff = GetSpecilOverBuff();
        float posArrowZ = shooterManager.arrow.transform.position.z;
        if (posArrowZ >= outBridleZ + overBuff)
        {
            SpecialInLevMoveProc();
            setShootStatus(ShootStatus.showResult);
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            cameraManager.NoticeArrowOver();
        }
    }

    public virtual void HitFruitFramePorc()
    {
        FruitScoreProc();
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
    }

    /// <summary>
    /// outRange is added here on top of outBridleZ, which ResetCurBridle already offset by
    /// outRange, so the threshold is the target z plus two outRange.
    /// </summary>
    protected virtual void OverFruitTargetPorc()
    {
        float posArrowZ = shooterManager.arrow.transform.position.z;
        if (posArrowZ >= outBridleZ + targetsControl.outRange)
        {
            FruitScoreProc();
            setShootStatus(ShootStatus.showResult);
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            cameraManager.NoticeArrowOver();
        }
    }

    /// <summary>
    /// Uses the points accumulated in curRing by fruit hits, passing them as both the score and the
    /// precision for the sound.
    /// </summary>
    public virtual void FruitScoreProc()
    {
        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        GameUiManger gameUiManager = GetGameUi() as GameUiManger;
        PlayScoreSound(RingsManager.curRing, RingsManager.curRing);
        gameUiManager.showPoint(RingsManager.curRing, true);
        ringsManager.AddScore(RingsManager.curRing);
        gameUiManager.RefreshScoreUi();

        //关卡任务
        DealFruitDailyEvent(RingsManager.curRing, RingsManager.curRing);
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        PassTargetShow(false);
    }

    /// <summary>
    /// shootAtRing needs the exact configured score; aboveRing counts any score at or above it.
    /// </summary>
    protected virtual void DealFruitDailyEvent(int score,int realScore)
    {
        DailyData dailyData = DailyDataManager.GetDailyDataWithType(TaskType.shootAtRing);
        if (dailyData != null && score == dailyData.conddata)
        {
            DailyDataManager.AddCompPercetCount(TaskType.shootAtRing, 1);
        }

        dailyData = DailyDataManager.GetDailyDataWithType(TaskType.aboveRing);
        if (dailyData != null && score >= dailyData.conddata)
        {
            DailyDataManager.AddCompPercetCount(TaskType.aboveRing, 1);
        }   
    }

    protected float GetSpecilOverBuff()
    {
        if (GameDataManager.GetGameLevData().bridleMoveType == TargetType.bottleMXN
           || GameDataManager.GetGameLevData().bridleMoveType == TargetType.bottlePlat)
        {
            return 5f;
        }
        else
        {
            return 15f;
        }
    }

    protected bool CheckSpecialOutTarget()
    {
        if (targetsControl.IsSpecialTarget())
        {
            SpecialOverTargetPorc();
            return true;
        }
        return false;
    }

    public virtual bool CheckFruitOutTarget()
    {
        if(targetsControl.family == TargetFamily.fruit)
        {
            OverFruitTargetPorc();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Special and fruit targets use their own overshoot rules first; a normal arrow counts as a
    /// miss once past outBridleZ plus the configured buffer.
    /// </summary>
    protected virtual void CheckArrowOutBridle()
    {
        if (CheckSpecialOutTarget())
        {
            return;
        }

        if (CheckFruitOutTarget())
        {
            return;
        }

        float posArrowZ = shooterManager.arrow.transform.position.z;
        if (posArrowZ >= outBridleZ + GameConfig.outTargetBuffer)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.missTarget, -1);

            //通关目标
            GameLevTargetManager.CheckChangeTargetRecOutObj();
            isHitBridle = false;
            setShootStatus(ShootStatus.showResult);
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            cameraManager.NoticeArrowOver();
            // -1 asks the UI to show the miss indicator.
            GetGameUi().showPoint(-1, false);
        }
    }

    /// <summary>
    /// The status parameter hides the field of the same name; the new value still goes through
    /// setShootStatus.
    /// </summary>
    public IEnumerator ChangeStateDelay(float delay, ShootStatus status)
    {
        yield return new WaitForSeconds(delay);
        setShootStatus(status);
    }

    /// <summary>
    /// sigma = 1 / (2 * flight time), so the curve input runs from 0 to 1 over twice the flight
    /// time: 1.5 s flight reaches 1 after 3 s. fixedDeltaTime is scaled by the same factor so
    /// physics steps keep their proportion to game time.
    /// </summary>
    protected void TimeScaleChange()
    {
        float sigma = 1f / (cameraManager.timeShooting * 2);
        Time.timeScale = curve.Evaluate((Time.time - startTime) * sigma);
        Time.fixedDeltaTime = GameDataManager.fixedDeltaTime * curve.Evaluate((Time.time - startTime) * sigma);
    }

    /// <summary>
    /// PassTargetModeFinish must run first because it sets status to Sucess or Fail, which the
    /// sound and tracking branches below read.
    /// </summary>
    public virtual void FinishGame()
    {
        EquipDataManager.CheckIsTryOnce();

        PassTargetModeFinish();
        
        if (status == ShootStatus.Sucess)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, 2, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.failfinish, -1);
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
            GameDataManager.gameFailedTime++;
        }
        DailyDataManager.AddCompPercetCount(TaskType.completeTraining, 1);

        if(GameDataManager.GetGameLevData().chestid > 0)
        {
            string sLevelInfo = ("training_" + GameDataManager.curTrainLevel);
            UmengTrack.Track(UmengTrack.TRACK_ID.gameScore, RingsManager.totalScore, sLevelInfo, RingsManager.totalScore.ToString(), 0, 0);
        }
        isAfterFinish = true;
    }

    public float GetShootTime()
    {
        return cameraManager.timeShooting;
    }

    /// <summary>
    /// After the last round or with no arrows left it checks the record, submits the total score
    /// and waits for the AI; otherwise it advances the round index and shows the finish UI.
    /// </summary>
    private void ChallengeModeFinish()
    {
        status = ShootStatus.Sucess;
        ChallengeDataManager.surplusArrowCount = arrowCountManager.arrowCount;
        ChallengeDataManager.curRings = RingsManager.totalScore;
        if(ChallengeDataManager.surplusArrowCount <= 0 
            || ChallengeDataManager.curIndex >= (ChallengeDataManager.GetRoundDataCount() - 1))
        {
            ChallengeDataManager.CheckBreakRecord();
            GameSDKManager.s_instance.SumbitScoreToLB(RingsManager.totalScore, 0);


            aiManager.ContinueAiPlay();
            status = ShootStatus.waitAiGame;
            waitTimeForAi = 0;

            gameUiManager.ShowWaitAiPal();
        }
        else
        {
            ChallengeDataManager.curIndex++;
            ShowFinishUI(false);
        }
    }

    protected void ShowFinishUI(bool isFinish = true)
    {
        GetGameUi().FinishPassTargetGame();
    }

    /// <summary>
    /// The next level unlocks only when the highest unlocked level is cleared and more remain:
    /// unlocked 5, playing 5, total 20 makes it 6. Stars are stored only when they improve, three
    /// stars may unlock gear, and the score record is always written.
    /// </summary>
    private void PassTrainLev()
    {
        int unlockLev = GameDataManager.GetUnlockTrainLev();
        // Compares the unlock level before this pass raises it.
        if (GameDataManager.GetUnlockTrainLev() > GameConfig.freeTrainStage)
        {
            GameDataManager.ChangeStrenth(1);
        }
        if (GameDataManager.curTrainLevel >= unlockLev
            && unlockLev < GameDataManager.totalTrainLevel)
        {
            unlockLev++;
            GameDataManager.SetUnlockTrainLev(unlockLev);
            GameDataManager.SetNewTrainingFlag(true);

            //通关解锁装备
            EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.passTraining);
        }

        int curHisStar = GameDataManager.GetTrainStar(GameDataManager.curTrainLevel);
        // No stored stars means this is the first clear of the level.
        if (curHisStar == 0)
        {
            //首次通关
            GameDataManager.isTrainNewPass = true;
            //首次通关完成谷歌服务成就 
            GameDataManager.SumbitTrainGGPScore();
        }
        else
        {
            GameDataManager.isTrainNewPass = false;
        }

        int curStar = GameLevTargetManager.GetFinishStar(true);
        GameLevTargetManager.starCount = curStar;
        //结算完成任务获得的奖励
        GameLevTargetManager.BalanceAwardWhenFinish(true);
        if (curStar > curHisStar)
        {
            // 记录过关星数与历史记录
            GameDataManager.SetTrainStar(GameDataManager.curTrainLevel, curStar);

            //三星解锁装备
            if (curStar == 3)
            {
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.passTrainingPerfect);
            } 
        }


        GameDataManager.SetTrainHisRcd(GameDataManager.curTrainLevel, RingsManager.totalScore);
        
    }

    private void UnPassThisLev()
    {
        GameLevTargetManager.BalanceAwardWhenFinish(false);
        status = ShootStatus.Fail;
        GameLevTargetManager.result = false;
    }

    protected virtual void PassThisLev()
    {
        status = ShootStatus.Sucess;
        PassTrainLev();
        GameLevTargetManager.result = true;
    }

    /// <summary>
    /// Gold is always granted; exp is the configured training exp times the skill bonus, doubled on
    /// a first clear and floored: 50 with bonus 1.1 gives 55, or 110 on a first clear.
    /// </summary>
    protected virtual void AwardForThisLev()
    {
        GameDataManager.ChangeGold(GameLevTargetManager.award);
        // A failed run keeps isTrainNewPass false from StartProc, so it gets the single rate.
        if (GameDataManager.isTrainNewPass == true)
        {
            GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expTrain * 2 * EquipDataManager.GetPropAdd(PropType.skill)));
        }
        else
        {
            GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expTrain * EquipDataManager.GetPropAdd(PropType.skill)));
        }
        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 3, string.Empty, string.Empty, GameLevTargetManager.award, 0);
        //只清除训练venison的，以防结算地方部分时断网作弊
        GameDataManager.AddTrainVersion();
        NetManager.GetInstance().SendOfflineDataToWs("utr", null, null, 30f);
    }

    /// <summary>
    /// PassTargetShow(true) is called for its effect of revealing targets met at the finish; the
    /// end coroutine starts in both branches.
    /// </summary>
    protected virtual void OverGameDelay()
    {
        if (PassTargetShow(true))
        {
            StartCoroutine(OverTrainGameDelay());
        }
        else
        {
            StartCoroutine(OverTrainGameDelay());
        }
    }

    /// <summary>
    /// Pass or fail is settled before rewards because AwardForThisLev reads isTrainNewPass set by
    /// PassTrainLev.
    /// </summary>
    protected void PassTargetModeFinish()
    {
        if (GameLevTargetManager.IsPassThisLev(true))
        {
            PassThisLev();
        }
        else
        {
            UnPassThisLev();
        }
        AwardForThisLev();
        OverGameDelay();
    }

    /// <summary>
    /// Shows each target that is now met and not yet marked, marks it so later calls skip it, and
    /// numbers the shown ones from 0 for layout; the sound plays only if any were shown.
    /// </summary>
    public bool PassTargetShow(bool isFinish)
    {
        bool isShowed = false;
        int iShowIndex = 0;
        for (int i = 0; i < GameLevTargetManager.GetTargetCount(); i++)
        {

            if (GameLevTargetManager.IsPassed(i) == false
                && GameLevTargetManager.IsPassTarget(i, isFinish) == true)
            {
                GetGameUi().ShowPassTarget(i, iShowIndex);
                iShowIndex++;
                GameLevTargetManager.SetPassed(i, true);
                isShowed = true;
            }
        }
        if(isShowed == true)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.compeleteAllMissions, -1);
        }
        return isShowed;
    }

    /// <summary>
    /// After 2 s it sets gameOver, which lets GoToFinishUi activate the preloaded scene.
    /// </summary>
    IEnumerator OverTrainGameDelay(bool isFinish = true)
    {
        GetGameUi().ShowFinishTrainProc(isFinish);

        UIBaseManager.PushUiName("cvsTrainFinish", false);
        
        yield return new WaitForSeconds(2.0f);
        GameSDKManager.s_instance.HideBanner();
        OverTrainGame();
    }

    protected IEnumerator ShowFinishUIDelay(bool isFinish = true)
    {
        yield return new WaitForSeconds(1.5f);
        ShowFinishUI(true);
    }

    private void OverTrainGame()
    {
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        status = ShootStatus.gameOver;
    }

    /// <summary>
    /// Slow motion runs only while the camera follows the arrow, for a perfect shot or for a last
    /// arrow predicted to hit.
    /// </summary>
    public virtual void ShootingProc()
    {
        CheckArrowOutBridle();
        if (cameraManager.isFollowArrow == true)
        {
            if (shootResult == ShootResult.perfecet)
            {
                TimeScaleChange();
            }
            else if (arrowCountManager.arrowCount <= 0 
                && shootResult == ShootResult.hitBridle)
            {
                TimeScaleChange();
            }
        }
    }

    public virtual void OtherShootingProc()
    {
        CheckArrowOutBridle();
    }

    /// <summary>
    /// Restores normal speed and the normal physics step after slow motion.
    /// </summary>
    public void ShowResultProc()
    {
        if (Time.timeScale != 1f)
        {
            Time.timeScale = 1f;
        }

        if (Time.fixedDeltaTime != GameDataManager.fixedDeltaTime)
        {
            Time.fixedDeltaTime = GameDataManager.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Unlike LookatPoint the step is not scaled by deltaTime, so the turn rate depends on frame
    /// rate.
    /// </summary>
    void LookatTarget(GameObject srcObj, GameObject targetObj, float maxDegressDetal = 0.5f)
    {
        Vector3 srcPos = srcObj.transform.position;
        Quaternion srcRotation = srcObj.transform.rotation;
        Vector3 direction = (targetObj.transform.position - srcPos).normalized;

        Quaternion rotation = new Quaternion();
        rotation = Quaternion.LookRotation(direction);
        srcObj.transform.rotation = Quaternion.RotateTowards(srcRotation, rotation, maxDegressDetal);
    }

    /// <summary>
    /// Acceleration is wind impulse over arrow mass, times the flight time, signed by direction:
    /// impulse 2, mass 0.5 and 1.5 s give x = 6, or -6 when not blowing right.
    /// </summary>
    Vector3 CalOffsetWithWind()
    {
        Vector3 vectorWind = new Vector3(0, 0, 0);
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();
        float time = GetShootTime();
        float a = environmentManager.windImpulse / rb.mass;
        if (environmentManager.windDirection == WindDirection.right)
        {
            vectorWind.x = a * time;
        }
        else
        {
            vectorWind.x = -a * time;
        }
        return vectorWind;
    }

    /// <summary>
    /// The shooter model is found by child name, so renaming that child breaks the lookup.
    /// </summary>
    protected void HideBowAndShooter()
    {
        shooterManager.bow.gameObject.SetActive(false);
        shooterManager.transform.Find("wolfarms_skin_new").gameObject.SetActive(false);
    }

    protected virtual void ResetBowAndShooter()
    {
        shooterManager.bow.gameObject.SetActive(true);
        shooterManager.transform.Find("wolfarms_skin_new").gameObject.SetActive(true);
        shooterManager.rightElbow.transform.localRotation = Quaternion.Euler(shooterManager.inityRightElbowArmEuler);
        ResetShooter();
        ResetBowStringDelay();
    }

    /// <summary>
    /// Moving targets need a different reset pose than stationary ones.
    /// </summary>
    protected virtual void ResetShooter()
    {
        if (targetsControl.IsMoveTarget())
        {
            shooterManager.ResetMoveShootRotation();
        }
        else
        {
            shooterManager.ResetShootRotation();
        }
    }

    private void ResetBowStringDelay()
    {
        shooterManager.ResetBowString();
    }

    /// <summary>
    /// Advances showResult to moveToBridleCenter, then finishes or sets nextRound, and nextRound to
    /// nextDrawPrepare; ChangeShootStatutsDelay schedules it by name.
    /// </summary>
    protected virtual void NoticeNextStatus()
    {
        if (status == ShootStatus.showResult)
        {
            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            JudegeFinishOrGoNextRound();
        }
        else if (status == ShootStatus.nextRound)
        {
            status = ShootStatus.nextDrawPrepare;
        }
    }

    /// <summary>
    /// No arrows left leads to the revive or finish path; meeting all training targets early
    /// finishes at once; otherwise the camera returns and the next round starts.
    /// </summary>
    public virtual void JudegeFinishOrGoNextRound()
    {
        if (arrowCountManager.arrowCount <= 0)
        {
            GoWaitContinue();
        }
        else
        {
            if(GameLevTargetManager.CheckFinishTrainAllTarget(RingsManager.totalScore))
            {
                GoFinish();
                return;
            }

            if(cameraManager.isCameraToBridleMoving == false)
            {
                cameraManager.isCameraToBridleMoving = true;
            }
            status = ShootStatus.nextRound;
        }
    }

    /// <summary>
    /// A hit waits timeWhenshowResult and a miss GameConfig.timeWaitWhenOutBridle before advancing;
    /// other statuses schedule nothing.
    /// </summary>
    public virtual void ChangeShootStatutsDelay()
    {
        if (status == ShootStatus.showResult)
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
    /// Lowercase variant: resets the aim timer and shooter, and rereads the target only when
    /// targetsControl reports it needs a reset.
    /// </summary>
    public virtual void gotoNextRound()
    {
        aimTimeManager.reset();
        shooterManager.NewRoundPrepare();

        if (targetsControl.CheckTargetNeedReset())
        {
            ResetCurBridle();
        }
    }

    void DestroyCurArrow()
    {
        Destroy(shooterManager.arrow);
        shooterManager.arrow = null;
    }

    public virtual GameUiBaseManager GetGameUi()
    {
        return gameUiManager;
    }

    /// <summary>
    /// The perfect-shot sound starts after 0.065 s; a normal shot sounds at once.
    /// </summary>
    public virtual void PlayArrowShootSound()
    {
        if (shootResult == ShootResult.perfecet)
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.065f, SoundEvent.arrowShotPerf, -1));
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot, -1);
        }
    }

    public void CheckHasAsync(string finishUiNmae)
    {
        if (!isDoAsync)
        {
            StartCoroutine(GoToFinishUi(finishUiNmae));
        }
    }

    /// <summary>
    /// The loop polls every frame while activation is held; once status is gameOver and loading is
    /// not finished, activation is allowed and the coroutine waits on the operation.
    /// </summary>
    protected IEnumerator GoToFinishUi(string finishUiNmae)
    {
        if (!isDoAsync)
        {
            isDoAsync = true;

            async = UIBaseManager.PushCvsAndLoadSenceAsync(finishUiNmae, false);
            async.allowSceneActivation = false;
            while (true)
            {
                if (!async.isDone && status == ShootStatus.gameOver)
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
    }
    public virtual bool IsSelf(int playerIndex)
    {
        return true;
    }

    /// <summary>
    /// Without a countdown every hit counts; with one, hits count only while it is running.
    /// </summary>
    protected virtual bool IsHitValid()
    {
        if(GameDataManager.GetGameLevData().cutDownTime <= 0)
        {
            return true;
        }

        if(isCutDown)
        {
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// Plays the sound and scores, then ends the flight and shows the result.
    /// </summary>
    public virtual void SelfHitBridlePorc(int score, int realScore, float distWithCenter = 0, float precisionScore = 0)
    {
        PlayScoreSound(score, precisionScore);
        {
            ScoreProcWithLevMode(score, realScore);
        }
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
    }
    /// <summary>
    /// Balloon, bottle and gift hits add to curRing; scoring happens later, when the arrow passes
    /// the targets.
    /// </summary>
    public virtual void HitBallonTargetProc(int score)
    {
        RecordOneSpecialTargetHit(score);
    }
    public virtual void HitBottleTargetProc(int score)
    {
        RecordOneSpecialTargetHit(score);
    }
    public virtual void HitGiftTargetProc(int score)
    {
        RecordOneSpecialTargetHit(score);
    }

    public virtual void HitFruitTargetProc(int score)
    {
        RecordOneFruitHit(score);
    }

    /// <summary>
    /// No prize without points. The first qualifying hit always wins when isSinglePrize is 0; after
    /// that the chance is 1 in specialPrizeProb. A win is diamonds 1 time in 5 (value 1 of 0 to 4)
    /// or gold otherwise, doubled during a double sale.
    /// </summary>
    public virtual void DrawPrizeForSpecic()
    {
        if (RingsManager.curRing <= 0)
        {
            return;
        }

        bool isSpecialPrize = false;
        if (GameDataManager.isSinglePrize == 0)
        {
            isSpecialPrize = true;
            GameDataManager.FinishSinglePrize();
        }
        else
        {
            isSpecialPrize = UnityEngine.Random.Range(0, GameConfig.specialPrizeProb) == 1 ? true : false;
        }

        if (isSpecialPrize == true)
        {
            PrizeInfo prizeAward = new PrizeInfo();
            int cashOrGold = UnityEngine.Random.Range(0, 5);
            if (cashOrGold == 1)
            {
                //奖励水晶
                prizeAward.awardType = AwardType.diamond;
                prizeAward.count = GameConfig.specialPrizecash;
                if(GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled())
                {
                    prizeAward.count = prizeAward.count * 2;
                }
                GameDataManager.ChangeDiamond(prizeAward.count);
                UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem, 3, "diamond", string.Empty, prizeAward.count, 1);
            }
            else
            {
                //奖励金币
                prizeAward.awardType = AwardType.gold;
                prizeAward.count = GameConfig.specialPrizeGold;
                if(GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled())
                {
                    prizeAward.count = prizeAward.count * 2;
                }
                GameDataManager.ChangeGold(prizeAward.count);
                UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 3, string.Empty, string.Empty, prizeAward.count, 0);
            }

            GetGameUi().ShowPrize(prizeAward);
        }
    }

    /// <summary>
    /// Bullseye score per family: 10 by default, 13 for fruit, 16 for bingo and 100 for special
    /// targets.
    /// </summary>
    public int GetBulleyeSocre()
    {
        int score = 10;
        if(targetsControl.family == TargetFamily.fruit)
        {
            score = 13;
        }
        else if(targetsControl.family == TargetFamily.bingo)
        {
            score = 16;
        }
        else if(targetsControl.family == TargetFamily.special)
        {
            score = 100;
        }
        return score;
    }
    /// <summary>
    /// Sound tier by precision: below 1 a miss, 1 to under 8 ring points, 8 up to the bullseye
    /// score also applause, at or above it a nice-shot cue with cheering. With boundary 10: 5 gives
    /// points, 9 adds applause, 10 the top cue; the default 0 plays the miss sound.
    /// </summary>
    protected virtual void PlayScoreSound(int score, float precisionScore = 0)
    {
        int boundary = GetBulleyeSocre();
        if (precisionScore >= 1.0f && precisionScore < 8.0f)
        {
            //normal ring
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.0f, SoundEvent.getArrowPoints, score));
        }
        else if (precisionScore >= 8.0f && precisionScore < boundary)
        {
            //judegment of special prize
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.0f, SoundEvent.getArrowPoints, score));
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.applause, -1));
        }
        else if (precisionScore >= boundary)
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.0f, SoundEvent.niceShoot, -1));
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.huanhu, -1));
        }
        else
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.0f, SoundEvent.missTarget, -1));
        }
    }

    protected virtual void PlayOtherScoreSound(int score, float precisionScore = 0)
    {
        PlayScoreSound(score, precisionScore);
    }

    
    public virtual void OtherHitBridlePorc(int score,int realScore, float distWithCenter = 0, float precisionScore = 0)
    {
        PlayOtherScoreSound(score, precisionScore);
        cameraManager.NoticeArrowOver();
    }

    /// <summary>
    /// True while the arrow is in flight, in either shooting or shootForecast.
    /// </summary>
    public virtual bool IsShootingAndOutTarget(bool isSelf = true)
    {
        if(getShootStatus() == ShootStatus.shooting || getShootStatus() == ShootStatus.shootForecast)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Strictly above 1, so a predicted 1.0 is not a hit.
    /// </summary>
    public virtual bool IsHitBridle()
    {
        if(preRings > 1f)
        {
            return true;
        }
        return false;
    }
    public virtual void SelfHitCollision()
    {
        GameLevTargetManager.CheckChangeTargetRecOutObj();
        setShootStatus(ShootStatus.showResult);
    }

    public virtual void SelfHitCollisionAfterHitSpecial()
    {
        SpecialInLevMoveProc();
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
    }

    public virtual void OtherHitCollision()
    {
    }

    protected void RecordOneSpecialTargetHit(int score)
    {
        RingsManager.curRing += score;
    }

    protected void RecordOneFruitHit(int score)
    {
        RingsManager.curRing += score;
    }

    /// <summary>
    /// Scores the points gathered in curRing from balloon hits; DrawPrepare sets curRing back to 0
    /// for the next shot.
    /// </summary>
    protected void ScoreProcWithLevModeBallon()
    {
        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        GameUiManger gameUiManager = GetGameUi() as GameUiManger;
        gameUiManager.showPoint(RingsManager.curRing, true);
        ringsManager.AddScore(RingsManager.curRing);
        gameUiManager.RefreshScoreUi();

        //关卡任务
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        PassTargetShow(false);
    }

    protected virtual void ScoreProcWithLevModeGift()
    {
        GameUiManger gameUiManager = GetGameUi() as GameUiManger;
        gameUiManager.showPoint(RingsManager.curRing, true);

        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        ringsManager.AddScore(RingsManager.curRing);
        gameUiManager.RefreshScoreUi();

        //关卡任务
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        // The explicit cast throws if the current target is not a GiftTargetGroup.
        GameLevTargetManager.CheckGiftLeft(((GiftTargetGroup)bridleManager).GetGiftCountOnTheTable());
        PassTargetShow(false);
    }

    protected void ScoreProcWithLevModeBottle()
    {
        GameUiManger gameUiManager = GetGameUi() as GameUiManger;
        gameUiManager.showPoint(RingsManager.curRing, true);

        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        ringsManager.AddScore(RingsManager.curRing);
        gameUiManager.RefreshScoreUi();

        //关卡任务
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        PassTargetShow(false);
    }

    protected virtual void ScoreProcWithLevModeBottleMxN()
    {
        GameUiManger gameUiManager = GetGameUi() as GameUiManger;
        gameUiManager.showPoint(RingsManager.curRing, true);

        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        ringsManager.AddScore(RingsManager.curRing);
        gameUiManager.RefreshScoreUi();

        //关卡任务
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        // The explicit cast throws if the current target is not a BottleTargetGroup.
        GameLevTargetManager.CheckGiftLeft(((BottleTargetGroup)bridleManager).GetGiftCountOnTheTable());
        PassTargetShow(false);

        // If the indicator does not point at the player it is switched after 0.5 s.
        if (gameUiManager.bottleChange.IsIndicateChangeSelf() == false)
        {
            StartCoroutine(gameUiManager.bottleChange.ChangeBottleIndicateDelay(0.5f, false));
        }
    }
    
    /// <summary>
    /// Bonus only with an addPoint bow when realScore reaches its condition, and then only if a
    /// roll in 0 to 1 is at or under its chance; returns the rounded effect.
    /// </summary>
    protected int GetExttalScore(int realScore)
    {
        //计算附加积分
        EquipData curBow = EquipDataManager.GetCurEquipData(EquipType.bow);
        if (curBow.chrct == EquipCharacteristic.addPoint
            && realScore >= curBow.chrctCond)
        {
            float rdRatio = UnityEngine.Random.Range(0f, 1f);
            if (rdRatio <= EquipDataManager.GetEquipChrctChance(curBow))
            {
                return Mathf.RoundToInt(EquipDataManager.GetEquipChrctEffect(curBow));
            }
        }
        return 0;
    }

    /// <summary>
    /// Adds the rounded trait effect to the arrow count and the UI, under the same condition and
    /// chance rule as the point bonus.
    /// </summary>
    protected void CheckExtralArrow(int realScore)
    {
        EquipData curData = EquipDataManager.GetCurEquipData(EquipType.arrow);
        if (curData.chrct == EquipCharacteristic.addArrow
            && realScore >= curData.chrctCond)
        {
            float rdRatio = UnityEngine.Random.Range(0f, 1f);
            if (rdRatio <= EquipDataManager.GetEquipChrctChance(curData))
            {
                arrowCountManager.arrowCount += Mathf.RoundToInt(EquipDataManager.GetEquipChrctEffect(curData));
                extralArrow++;
                gameUiManager.AddExtralArrowAndRefresh(Mathf.RoundToInt(EquipDataManager.GetEquipChrctEffect(curData)));
            }
        }
    }

    protected virtual void CheckEquipChrct(int realScore)
    {
        CheckExtralArrow(realScore);
        CheckExtralTime(realScore);
    }

    /// <summary>
    /// The flag is rewritten on each call, so it is false unless this hit meets the stopTarget
    /// condition.
    /// </summary>
    protected void CheckStopTarget(int realScore)
    {
        EquipData curData = EquipDataManager.GetCurEquipData(EquipType.arrow);

        if (curData.chrct == EquipCharacteristic.stopTarget
            && realScore >= curData.chrctCond)
        {
            isStopTarget = true;
            return;
        }
        isStopTarget = false;
    }

    public bool CheckAddBullEye()
    {
        EquipData curBow = EquipDataManager.GetCurEquipData(EquipType.bow);

        if (curBow.chrct == EquipCharacteristic.moreBulleye)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// curRing is replaced by base plus bonus: 9 with bonus 2 adds 11. The popup shows realScore
    /// and the bonus separately; the target checks use the total, while the hit or miss branch
    /// follows the base score.
    /// </summary>
    protected virtual void ScoreProcWithLevMode(int score, int realScore)
    {
        GameUiManger gameUiManager = GetGameUi() as GameUiManger;

        //计算附加积分
        int exttalScore = GetExttalScore(realScore);

        int finallScore = score + exttalScore;

        gameUiManager.showPoint(realScore, false);
        RingsManager.curRing = finallScore;
        RingsManager ringsManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        ringsManager.AddScore(finallScore);
        gameUiManager.RefreshScoreUi();

        if (exttalScore > 0)
        {
            gameUiManager.AddExtralPoint(exttalScore);
        }
        
        CheckEquipChrct(realScore);
        //关卡任务
        if (score > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(finallScore);
            // realScore 11 also records a hit-something target.
            if(realScore == 11)
            {
                GameLevTargetManager.CheckChangeTargetRecHitSomeThing();
            }
        }
        else
        {
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        PassTargetShow(false);
    }

    public virtual ShooterManager GetShooterManager(bool isSelf)
    {
        return shooterManager;
    }

    public virtual void HideArrowEffect(bool isSelf, GameObject arrow = null)
    {
        GetShooterManager(isSelf).HideArrowEffectDlay();
    }

    /// <summary>
    /// Mouse press or the first touch starting begins drawing.
    /// </summary>
    public virtual void IdleProc()
    {
        if ((Input.GetMouseButtonDown(0))
                || ((Input.touchCount > 0) && Input.GetTouch(0).phase == TouchPhase.Began)
                )
        {
            beginShoot();
        }
    }
    public virtual void ShowPlayerTurn()
    {
        cameraManager.ShowSinglePalyerTurn();
    }

    public virtual void DrawArrow()
    {
        shooterManager.DrawArrow();
    }

    public virtual void MoveToBridleCenter()
    {
        
    }

    public virtual void WaitForContinue()
    {
        
    }

    /// <summary>
    /// Offers a revive while addShootTime is at most maxAddShootTimes: at 100 it shows once more
    /// and becomes 101, then stops. An unpassed level offers extra arrows, a passed one a chest.
    /// </summary>
    public void ShowReviveBorder()
    {
        if (addShootTime <= maxAddShootTimes)
        {
            ++addShootTime;
            if (GameLevTargetManager.IsPassThisLev(true) == false)
            {
                gameUiManager.RefershExtralArrowBorder();
                gameUiManager.ShowExtraArrowBorder();
            }
            else
            {
                gameUiManager.RefershExtralChestBorder();
                gameUiManager.ShowExtraChestBorder();
            }
        }
    }

    public virtual void GotoNextRound()
    {
        cameraManager.GotoNextRound();
    }

    public virtual void GameSuccessProc()
    {
    }

    public virtual void GameFailedProc()
    {
    }

    public virtual void GameOverProc()
    {
    }

    public virtual void GotoPlayerTurn()
    {
        
    }

    public virtual void OtherDrawArrow()
    {
    }

    public virtual void OtherAiming()
    {
    }

    public virtual void OtherIdle()
    {
    }

    public virtual void OtherShowResult()
    {
    }

    public virtual void OtherMoveToBridleCenter()
    {
    }

    public virtual void NextArrowPrapre()
    {
    }

    public virtual void JudeWhoWin()
    {
    }

    public virtual void PauseProc()
    {
    }

    public virtual void DoNothing()
    {

    }

    public virtual void WaitForOver()
    {

    }
    /// <summary>
    /// True for the last arrow unless it was judged a miss.
    /// </summary>
    public virtual bool IsLastArrowHitTarget()
    {
        return (arrowCountManager.arrowCount <= 0) && (shootResult != ShootResult.outBridle);
    }

    /// <summary>
    /// Slow motion when the prediction reaches the target's minimum bullseye score, or on the last
    /// arrow with any positive prediction.
    /// </summary>
    public virtual bool IsShootWithSlowCamera1(float preRings)
    {
        if (preRings >= bridleManager.GetMinBulleye())
        {
            return true;
        }

        if (arrowCountManager.arrowCount <= 0
            && preRings > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the arrow count decides: slow motion for the last arrow.
    /// </summary>
    public virtual bool IsShootWithSlowCamera(float preRings)
    {
        if((arrowCountManager.arrowCount <= 0) 
        )
        {
            return true;
        }
        
        return false;
    }

    public virtual void ResetShootCameraPostion()
    {
        cameraManager.ResetAimOffset();
        cameraManager.shootCamera.transform.position = GameConfig.SingelModeStartPos;
    }

    public virtual void ResetShootCameraPostionForChangeTurn()
    {

    }

    public virtual void SkipGame()
    {

    }

    /// <summary>
    /// Shows the object right away and destroys it 1.5 s later.
    /// </summary>
    public void ShowParticle(GameObject obj)
    {
        StartCoroutine(ShowObjDelay(0, obj));
    }

    public IEnumerator ShowObjDelay(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(true);
        Destroy(obj, 1.5f);
    }

    public virtual void HitErrorPrizeProz()
    {
        if (gameDrawPrize != null)
        {
            gameDrawPrize.PrizeDraw(false);
        }
    }

    /// <summary>
    /// 3600 times deltaTime is passed as the rate and LookatPoint multiplies by deltaTime again, so
    /// each frame turns up to 3600·dt² degrees: 1 degree at 60 fps.
    /// </summary>
    public void MoveToBullEyePos()
    {
        Vector3 posBridle = bridleManager.transform.position;
        float speedMove = 3600f;
        LookatPoint(shooterManager.transform.gameObject, posBridle, speedMove * Time.deltaTime);
    }

    public virtual void SetPlayerHitWrongTarget()
    {


    }

    /// <summary>
    /// Clears UI, marks the network layer as reconnecting and returns to the Loading scene.
    /// </summary>
    public void BackToLoadingMenu()
    {
        UIBaseManager.ClearUi();
        NetManager.GetInstance().isReconnecting = true;
        SceneOperator.GotoScene("Loading");
    }
    public virtual bool IsSightWork()
    {
        return true;
    }
    public virtual bool IsHideWind()
    {
        return false;
    }
    /// <summary>
    /// Creates the composite target prefab for the level's move type and links it back to this
    /// controller.
    /// </summary>
    public virtual void CreateTargets()
    {
        TargetType type = TargetType.stationary;
        GameLevData levData = GameDataManager.GetGameLevData();
        type = levData.bridleMoveType;
        string name = TargetsControl.GetCompositeTargetName(type);
        GameObject targetsObj = ResourceManager.CreateGameObj(name);
        targetsControl = targetsObj.transform.GetComponent<TargetsControl>();
        targetsControl.Init();
        targetsControl.gameControl = this;
    }

    /// <summary>
    /// Scores the fruit, retires and removes it, picks a new main target, then recomputes speed and
    /// bounds from it.
    /// </summary>
    public virtual void HitFruitPorc(int hitScore, int targetIndex)
    {
        HitFruitTargetProc(hitScore);
        targetsControl.SetLifeOver(targetIndex);
        targetsControl.RemoveTarget(targetIndex);
        targetsControl.ResetMainTarget();
        ResetCurBridle();
    }

    /// <summary>
    /// Counts scaled time, so slow motion slows the clock, and pause stops it. At the limit
    /// GoFinish clears isCutDown so this fires once; a revive is offered if the level is not passed
    /// or the chest still lacks three stars. Limit 60 with a 5 s bonus ends after 65 s of counting.
    /// </summary>
    protected virtual void GameCutDown()
    {
        if(isCutDown && status != ShootStatus.pause)
        {
            lastCutDownTime += Time.deltaTime;
            if(lastCutDownTime >= GameDataManager.GetGameLevData().cutDownTime)
            {
                GoFinish();
                if (addShootTime <= maxAddShootTimes)
                {
                    if(!GameLevTargetManager.IsPassThisLev(true))
                    {

                        WaitContinue();
                    }
                    else if (CheckPopReviveForChest() == true)
                    {
                        WaitContinue();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stops the countdown and sets finish; callers may then override status with waitContinue.
    /// </summary>
    protected void GoFinish()
    {
        if (isCutDown)
        {
            isCutDown = false;
        }
        status = ShootStatus.finish;
    }

    /// <summary>
    /// Only while the countdown runs: lowering the used time by the rounded effect grants extra
    /// seconds.
    /// </summary>
    protected void CheckExtralTime(int realScore)
    {
        if (isCutDown == false)
        {
            return;
        }

        EquipData curData = EquipDataManager.GetCurEquipData(EquipType.bow);
        if (curData.chrct == EquipCharacteristic.addTime
            && realScore >= curData.chrctCond)
        {
            float rdRatio = UnityEngine.Random.Range(0f, 1f);
            if (rdRatio <= EquipDataManager.GetEquipChrctChance(curData))
            {
                lastCutDownTime -= Mathf.RoundToInt(EquipDataManager.GetEquipChrctEffect(curData));
                GetGameUi().AddExtralTime(Mathf.RoundToInt(EquipDataManager.GetEquipChrctEffect(curData)));
            }
        }
    }

    /// <summary>
    /// Clears any flying arrow, resets targets and target values, and returns to nextRound.
    /// </summary>
    public void ReviveInArrowLimit()
    {
        if(shooterManager.arrow != null)
        {
            Destroy(shooterManager.arrow);
        }
        targetsControl.ResetAllTargets();
        ResetCurBridle();
        setShootStatus(ShootStatus.nextRound);
        UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "revive", string.Empty, 1, 0);
    }

    /// <summary>
    /// Grants GameConfig.extralTime by lowering used time, restarts the countdown and continues
    /// with the next round.
    /// </summary>
    public void ReviveInTimeLimit()
    {
        Destroy(shooterManager.arrow);
        targetsControl.ResetAllTargets();
        ResetCurBridle();
        lastCutDownTime -= GameConfig.extralTime;
        isCutDown = true;
        setShootStatus(ShootStatus.nextRound);
        UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "revive", string.Empty, 1, 0);
    }

    /// <summary>
    /// True only for stages with a chest finished with fewer than three stars.
    /// </summary>
    protected bool CheckPopReviveForChest()
    {
        if(GameDataManager.IsTrainStageHasChest(GameDataManager.curTrainLevel) == true)
        {
            int finishStar = GameLevTargetManager.GetFinishStar(true);
            
            if(finishStar < 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// status stays finish, which leads to FinishGame, unless a revive is offered, in which case
    /// WaitContinue replaces it with waitContinue.
    /// </summary>
    public void GoWaitContinue()
    {
        GoFinish();
        if (addShootTime <= maxAddShootTimes)
        {
            if (!GameLevTargetManager.IsPassThisLev(true))
            {

                WaitContinue();
            }
            else if (CheckPopReviveForChest() == true)
            {
                WaitContinue();
            }
        }
    }
    /// <summary>
    /// Turns the camera back toward the target and shows the revive offer.
    /// </summary>
    protected void WaitContinue()
    {
        status = ShootStatus.waitContinue;
        if (cameraManager.isCameraToBridleMoving == false)
        {
            cameraManager.isCameraToBridleMoving = true;
        }
        ShowReviveBorder();
    }

    protected virtual void CheckRankup(int fee)
    {

    }

    public virtual void ShowBanBingo()
    {
        GetGameUi().ShowBanScore();
    }
}
