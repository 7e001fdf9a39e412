/*
 * Runs the tutorial archery round as a status-driven shooting loop that also advances a scripted
 * course step held in gameCourse. Awake builds the scene, UI, managers and targets. Start resets
 * the course and logs the tutorial start. Each frame the course state machine is stepped unless a
 * UI click is being handled. The status handlers read gameCourse.step to gate input, show prompts
 * and set wind. Hits made during the counting steps raise arrowCount, and once it reaches
 * finishArrowCount the round saves the pass flag, awards gold and leaves the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CourseControl : GameControl {
    public CourseUiManager courseUiManager;
    public GameCourseManager gameCourse;
    public CourseStateMachine courseStateMachine;

    /// <summary>
    /// Counts only hits scored in the waitForFinish or waitForPropPromptStep course steps.
    /// NoticeNextStatus compares it with finishArrowCount, and DrawPrepare passes it plus one to
    /// the wind reset.
    /// </summary>
    public int arrowCount;
    int finishArrowCount = 3;

    public CourseControl() {
    }

    // Use this for initialization
    void Awake() {
        arrowCount = 0;
        finishArrowCount = 3;
        // init must run before the lines below because InitGameObjAndParam, called inside it,
        // assigns cameraManager, which cameraManager.Init then uses.
        init();
        status = ShootStatus.idle;
        shootResult = ShootResult.outBridle;
        isPreCalRings = false;
        isBowInRange = true;
        shooterManager.Init(0, true);
        cameraManager.Init();
        if(GameConfig.aimViewMode == 1) {
            cameraManager.ResetShootCameraStartRatation(true);
        }
    }

    public override void InitGameUi() {
            // The UI prefab must exist before InitGameObjAndParam, which looks up GameInfo beneath
            // it, so init calls this method first.
            courseUiManager = ResourceManager.CreateGameObjFullPath(ResourceManager.pathGamePref + "core/CourseUiController").GetComponent<CourseUiManager>();
    }
    protected override void InitGameObjAndParam() {
        // Children are found by name path. If an object is renamed, Find returns null and the
        // following member access throws.
        senceInitor.gameInfo = courseUiManager.transform.Find("GameInfo").gameObject;
        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
        aimTimeManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<AimTimeManager>();
        arrowCountManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>();

    }
    protected override void StartProc() {
        ResetCurBridleCourse();
        // gameCourse is read only after ResetCurBridleCourse. Every step check in the handlers
        // depends on this assignment.
        gameCourse = courseUiManager.gameCourse;
        UmengTrack.Track(UmengTrack.TRACK_ID.tutorial, 0, "begin", string.Empty, 0, 0);
        GameSDKManager.GetInstance().FBLogTutorial("begin");
        status = ShootStatus.idle;
    }
    void Start() {
        StartProc();
    }
    // Update is called once per frame
    void Update() {
        // The bull's-eye camera move keeps running even on frames where a UI click stops the state
        // machine.
        if (this.isBullEye) {
            MoveToBullEyePos();
        }
        // While the UI is handling a click, the state machine is not stepped, so a tap on a button
        // is not also taken as a shot release.
        if (courseUiManager.isGameUiClick) {
            return;
        }
        courseStateMachine.StateUpdate();
    }

    protected override void init() {
        ReadConfData();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        CreateTargets();
        InitDistanceFlag();
        environmentManager.AwakeProc();
    }

    /// <summary>
    /// Statuses with no branch here, such as moveToBridleCenter and waitForOver, do nothing in this
    /// dispatch.
    /// </summary>
    protected override void UpdateProc() {
        if (status == ShootStatus.idle) {
            IdleProc();
        } else if (status == ShootStatus.nextDrawPrepare) {
            DrawPrepare();
        } else if (status == ShootStatus.drawArrow) {
            DrawArrow();
        } else if (status == ShootStatus.aiming) {
            aimBeforeShoot();
        } else if (status == ShootStatus.shootForecast) {
            ShootForecast();
        } else if (status == ShootStatus.shooting) {
            ShootingProc();
        } else if (status == ShootStatus.showResult) {
            ShowResultProc();
        } else if (status == ShootStatus.finish) {
            FinishGame();
        } else if (status == ShootStatus.nextRound) {
            GotoNextRound();
        }
    }

    public override void ShootingProc() {
        CheckArrowOutBridle();
        // The time-scale change is applied on every frame that shootResult is still outBridle.
        if (shootResult == ShootResult.outBridle) {
            TimeScaleChange();
        }
    }
    /// <summary>
    /// On the first aiming frame the timer starts. In waitForAimStep the touch prompt is hidden and
    /// the step moves to waitForReleaseProm, and the check further down then advances it to
    /// releaseToShoot on the same frame.
    /// </summary>
    public override void aimBeforeShoot() {
        if (aimTimeManager.isTiming == false) {
            if (gameCourse.step == CourseSteps.waitForAimStep) {
                gameCourse.HideTouchProm();
                gameCourse.NoticeCourseStep(CourseSteps.waitForReleaseProm);
            }
            {
                aimTimeManager.isTiming = true;
            }
        }
        // The shot fires automatically at the aim time limit. The return skips the release check,
        // so shoot is not called twice in one frame.
        if (aimTimeManager.duration >= GameConfig.maxAimTime) {
            shoot();
            return;
        }
        if(gameCourse.step == CourseSteps.waitForReleaseProm) {
            gameCourse.NoticeCourseStep(CourseSteps.releaseToShoot);
        }

        // && binds tighter than ||, so this reads as: mouse button up, or at least one touch whose
        // first touch has ended.
        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
            // Only in waitForReleaseShoot does a release also move the tutorial on to the wind
            // prompt. In every other step it just shoots.
            if (gameCourse.step == CourseSteps.waitForReleaseShoot) {
                shoot();
                gameCourse.NoticeCourseStep(CourseSteps.waitForWindPrompt);
                gameCourse.HideCoursePrompt();
            } 
            else {
                shoot();
            }
        }
    }

    /// <summary>
    /// Resets the camera and per-shot flags, then picks the wind setup from the course step. For
    /// example, in waitForPropPromptStep with arrowCount 2, the wind parameter is 3, and because 2
    /// &gt;= 3 - 1 the prop prompt appears before the final counted arrow.
    /// </summary>
    public override void DrawPrepare() {
        cameraManager.ResetShootCamera();
        cameraManager.isCameraBackStart = false;
        cameraManager.isCameraGoAhead = false;

        isHitBridle = false;
        addTimeArrowAndSight = 0f;

        //add to cal arrow fall time with rings
        isEnterBridle = false;

        if (gameCourse.step == CourseSteps.waitForWindPrompt) {
            environmentManager.ResetWindParam(arrowCount + 1);
            environmentManager.resetWindForceWithCourse();
            gameCourse.NoticeCourseStep(CourseSteps.windShoot);
        }else if(gameCourse.step == CourseSteps.waitForPropPromptStep) {
            environmentManager.ResetWindParam(arrowCount + 1);
            environmentManager.resetWindForce(false, false);
            if(arrowCount >= finishArrowCount - 1) {
                gameCourse.PromUsinPropProc();
            }
        }
        else {
            // Outside the wind and prop steps, the wind is reset with parameter 0.
            environmentManager.ResetWindParam(0);
            environmentManager.resetWindForce(false, false);
        }
        status = ShootStatus.drawArrow;
    }

    /// <summary>
    /// Chains showResult, then moveToBridleCenter, then finish or nextRound, then nextDrawPrepare.
    /// After a third counted hit, arrowCount 3 &gt;= 3 selects finish.
    /// </summary>
    protected override void NoticeNextStatus() {

        if (status == ShootStatus.showResult) {
            status = ShootStatus.moveToBridleCenter;
        } else if (status == ShootStatus.moveToBridleCenter) {

            if (arrowCount >= finishArrowCount) {
                status = ShootStatus.finish;
            } else {
                status = ShootStatus.nextRound;
            }
        } else if (status == ShootStatus.nextRound) {
            status = ShootStatus.nextDrawPrepare;
        }
    }

    /// <summary>
    /// Setting status to waitForOver keeps UpdateProc from running this again, since that dispatch
    /// has no branch for waitForOver. The coroutine finishes the course 0.5 seconds later.
    /// </summary>
    public override void FinishGame() {
        MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
        GotoGame();
        GameDataManager.isPassCourse = 1;
        // The flag is saved to PlayerPrefs, so it persists across launches.
        PlayerPrefs.SetInt("isPassCourse", GameDataManager.isPassCourse);
        PlayerPrefs.Save();
        StartCoroutine(FinishCourse(0.5f));
        GameSDKManager.s_instance.HideBanner();
        status = ShootStatus.waitForOver;
        UmengTrack.Track(UmengTrack.TRACK_ID.tutorial, 0, "finish", string.Empty, 0, 0);
        GameSDKManager.GetInstance().FBLogTutorial("finish");
    }

    /// <summary>
    /// Unlike FinishGame, this skips the finish sound, the delay and the gold award, and goes
    /// straight to gameOver.
    /// </summary>
    public override void SkipGame() {
        GotoGame();
        GameDataManager.isPassCourse = 1;
        PlayerPrefs.SetInt("isPassCourse", GameDataManager.isPassCourse);
        PlayerPrefs.Save();
        SkipCourse();
        GameSDKManager.s_instance.HideBanner();
        status = ShootStatus.gameOver;
        UmengTrack.Track(UmengTrack.TRACK_ID.tutorial, 0, "skip", string.Empty, 0, 0);
        GameSDKManager.GetInstance().FBLogTutorial("skip");
    }
    protected void GotoGame() {
        // guidMode 1 starts round mode at level 1 with a new play order and opens the battle-match
        // canvas. Any other value opens the main menu.
        if (GameConfig.guidMode == 1) {
            GameDataManager.gameMode = GameMode.round;
            RoundDataManager.curLevel = 1;
            RoundDataManager.GeneneralPlayOrder();
            StartCoroutine(GoToFinishUi("cvsBattleMatch"));
        } else {
            StartCoroutine(GoToFinishUi("cvsMainMenu"));
        }
    }
    /// <summary>
    /// After the delay it restarts background music, marks the course finished, adds 500 gold and
    /// tells the course UI to finish.
    /// </summary>
    IEnumerator FinishCourse(float delay) {
        yield return new WaitForSeconds(delay);
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        gameCourse.NoticeCourseStep(CourseSteps.finish);
        int awardForCourse = 500;
        GameDataManager.ChangeGoldOnline(awardForCourse);
        ((CourseUiManager)GetGameUi()).FinishCourse();
       
    }
    /// <summary>
    /// Runs the same music and step notice as the coroutine, without the gold award or the UI call.
    /// </summary>
    void FinishCourse() {
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        gameCourse.NoticeCourseStep(CourseSteps.finish);
    }
    void SkipCourse() {
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        gameCourse.NoticeCourseStep(CourseSteps.finish);
    }
    /// <summary>
    /// The arrow's forward direction is recorded before velocity is added. The arrow is then
    /// unparented so it flies in world space. The outBridle check below reads shootResult after
    /// AddVelocityAndCalResultEvaluate has run.
    /// </summary>
    public override void shoot() {
        shootForestLastTime = 0f;
        this.isPreCalRings = false;
        this.targetsControl.PauseTargetsMove();
        MusicManager.PlaySound("sound/ArrowShoot");
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);
        AddVelocityAndCalResultEvaluate();
        shooterManager.arrow.transform.SetParent(null);
        shooterManager.isArrowNew = false;
        HideBowAndShooter();
        // Invoke looks the method up by its name string, so renaming ResetBowAndShooter breaks
        // this call without any compile error.
        Invoke("ResetBowAndShooter", 0.2f);
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0f));
        if (shootResult == ShootResult.outBridle) {
            shooterManager.arrow.transform.GetComponent<ArrowObj>().StartRotaion();
        }
       
        cameraManager.ResetViewField();

        StartCoroutine(PlayArrowShotingSoundDelay(0f));
        // The final tutorial shot hands off to the course's wait-for-finish handling.
        if (gameCourse.step == CourseSteps.waitForLastShoot) {
            gameCourse.WaitforFinishProc();
        }
    }
    protected override void ResetShooter() {
        shooterManager.ResetShootRotation();
    }
    public override GameUiBaseManager GetGameUi() {
        return this.courseUiManager;
    }
    /// <summary>
    /// The sound uses score and precisionScore, while the on-screen point and the counting use
    /// realScore.
    /// </summary>
    public override void SelfHitBridlePorc(int score,int realScore, float distWithCenter = 0f,float precisionScore = 0f) {
        PlayScoreSound(score,precisionScore);
        CourseHitBridleProc(realScore);
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
    }

    void CourseHitBridleProc(int realScore) {
        CourseUiManager courseUiManager = (CourseUiManager)GetGameUi();
        courseUiManager.showPoint(realScore, false);
        // Hits in earlier tutorial steps are shown but do not count toward finishing.
        if (gameCourse.step == CourseSteps.waitForFinish || gameCourse.step == CourseSteps.waitForPropPromptStep) {
            arrowCount++;
             courseUiManager.ShowPassTarget(arrowCount);
        }
    }
    public override void IdleProc() {
        // Idle processing is held back until the tutorial leaves waitForTargetStep.
        if(gameCourse.step == CourseSteps.waitForTargetStep) {//wait for first avaliable step
            return;
        }
        base.IdleProc();
    }
   
    public override void DrawArrow() {
        // A release in waitForTargetStep advances the step to targetStep. Because the check below
        // sees the new step, drawing can begin on that same frame.
        if (gameCourse.step == CourseSteps.waitForTargetStep) {
            if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
                gameCourse.NoticeCourseStep(CourseSteps.targetStep);
                gameCourse.windProm.SetActive(false);
                environmentManager.PlayForceCourseStep2();

            }
        }
        if (gameCourse.step == CourseSteps.waitForTargetStep || gameCourse.step == CourseSteps.waitForPropUseStep) {
        } else {
            shooterManager.DrawArrow();
        }
    }
    public override void WaitForOver() {
        // Input is ignored until the course reaches its over step. A new press then ends the game.
        if(gameCourse.step == CourseSteps.over) {
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
                status = ShootStatus.gameOver;
            }
        }
    }
    public override bool IsShootWithSlowCamera(float preRings) {
        // The slow camera is used when the predicted rings reach the minimum bull's-eye value of
        // bridle 0.
        if (preRings >= this.bridleManager.GetMinBulleye(0)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// This always goes to nextRound. Finishing is decided only in NoticeNextStatus.
    /// </summary>
    public override void JudegeFinishOrGoNextRound() {
        if (!cameraManager.isCameraToBridleMoving)
        {
            cameraManager.isCameraToBridleMoving = true;
        }
        status = ShootStatus.nextRound;
    }
    public override float GetBridleDesignDistance() {
        return 10f;
    }
    public override void ResetShootCameraPostion() {
        cameraManager.ResetShootCameraPostionForCourseAndRush();
    }

    //如果自己的箭射中靶子有collision，则调用这个过程
    public override void SelfHitCollision() {
        setShootStatus(ShootStatus.showResult);
    }

    /// <summary>
    /// Spawns the target prefab, copies four settings from its TargetsControl into an added
    /// CourseTargetsControl, and initialises it. The original component is then destroyed, so the
    /// fields must be copied before Destroy. gameControl is assigned after Init.
    /// </summary>
    public override void CreateTargets() {
        TargetType type = TargetType.OneBlueFireBallonClassic;//单层气球作为引导关靶子
        string name = TargetsControl.GetCompositeTargetName(type);
        GameObject targetsGO = ResourceManager.CreateGameObj(name);
        TargetsControl control = targetsGO.GetComponent<TargetsControl>();//原来的class
        targetsControl = targetsGO.AddComponent<CourseTargetsControl>();//新加一个自己的class
        targetsControl.family = control.family;
        targetsControl.mainTargetIndex = control.mainTargetIndex;
        targetsControl.outRange = control.outRange;
        targetsControl.isResetWhenNoValidTarget = control.isResetWhenNoValidTarget;
        targetsControl.Init();
        targetsControl.gameControl = this;
        Object.Destroy(control);
    }



}
