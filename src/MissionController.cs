/*
 * Runs the mission (level) mode on top of GameControl. Awake and Start reset the target, start the
 * UI and enter showSence, and they start a countdown when the level has a rush target time. Update
 * advances that countdown, moves toward the bull's-eye when flagged, and drives the state machine
 * unless the game UI flags a click. A hit goes through SelfHitBridlePorc to scoring and
 * showResult. In timed levels a good enough hit skips straight to JudegeFinishOrGoNextRound, while
 * a miss is handled in CheckArrowOutBridle. JudegeFinishOrGoNextRound ends the game when arrows
 * run out or a target check passes early, and otherwise moves on to the next round.
 */
using UnityEngine;

public class MissionController : GameControl {
    public MissionUiControl missionUiManager;

    /// <summary>
    /// isCutDown starts false here and again in StartProc, and GameCutDown counts only while it is
    /// true.
    /// </summary>
    void Awake() {

        AwakeProc();
        this.isCutDown = false;
    }

    // Use this for initialization
    void Start() {
        StartProc();
    }


    /// <summary>
    /// The status is set to showSence so that the state machine's first update runs ShowPlayerTurn.
    /// A positive rush target time makes the level timed and starts the remaining-time display.
    /// Zero or less leaves the level untimed, and the other code checks cutDownTime &gt; 0 for this
    /// throughout.
    /// </summary>
    protected override void StartProc() {
        ResetCurBridle();
        GetGameUi().BeginGame();
        status = ShootStatus.showSence;
        StartCoroutine(GoToFinishUi("cvsMissionSelect"));
        // The tracking stage code is 1 for level start, and FinishGame sends 2 for success and 3
        // for failure.
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 1,
            GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        isCutDown = false;
        lastCutDownTime = 0;
        cutDownTime = GameLevTargetManager.GetRushTargetTime();
        if (cutDownTime > 0) {
            missionUiManager.BeginRefreshLastTime();
        }

    }

    /// <summary>
    /// The countdown is checked before the state update, so a GoFinish from timeout is in effect
    /// within the same frame.
    /// </summary>
    void Update() {
        GameCutDown();
        if (isBullEye) {
            MoveToBullEyePos();
        }
        if (!GetGameUi().isGameUiClick) {
            gameStateMachine.StateUpdate();
        }
    }

    /// <summary>
    /// 初始化游戏界面
    /// </summary>
    public override void InitGameUi() {
        // GetGameUi returns the component stored here, so this must run before anything calls
        // GetGameUi.
        string pathName = ResourceManager.pathGameCorePref + "MissionUiController";
        GameObject missNameUi = ResourceManager.CreateGameObjFullPath(pathName);
        missionUiManager = missNameUi.GetComponent<MissionUiControl>();
    }

    /// <summary>
    /// Any status other than Sucess counts as failure, which also increments the failure counter.
    /// </summary>
    public override void FinishGame() {
        EquipDataManager.CheckIsTryOnce();
        PassTargetModeFinish();
        if (status == ShootStatus.Sucess) {
            MusicManager.PlaySoundWithEvent(SoundEvent.finish);
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, 2, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);
        } else {
            MusicManager.PlaySoundWithEvent(SoundEvent.failfinish);
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData().umengID, string.Empty, 0, 0);

            GameDataManager.gameFailedTime++;
        }
    }

    /// <summary>
    /// The mission is recorded as finished through the current mission id, and the target result is
    /// marked true.
    /// </summary>
    protected override void PassThisLev() {
        status = ShootStatus.Sucess;
        MissionDataManager.FinishOneMission(MissionDataManager.GetCurMissionDataId());
        GameLevTargetManager.result = true;

    }

    protected override void AwardForThisLev() {
    }

    protected override void OverGameDelay() {
        if (PassTargetShow(true)) {
            StartCoroutine(ShowFinishUIDelay(true));
        }
        else {
            StartCoroutine(ShowFinishUIDelay(true));

        }
    }

    /// <summary>
    /// The checks run in this order: arrows used up, early failure, early success. Each one
    /// finishes and returns, so with arrowCount 0 the target checks are not even run. Only when all
    /// three fail does the camera start returning and the status become nextRound.
    /// </summary>
    public override void JudegeFinishOrGoNextRound() {
        if (arrowCountManager.arrowCount <= 0) {
            GoFinish();
            return;
        }

        if (GameLevTargetManager.CheckGameFailedAdvance()) {
            GoFinish();
            return;
        }
        if (GameLevTargetManager.CheckGameSuccessAdvance()) {
            GoFinish();
            return;
        }
        if (!cameraManager.isCameraToBridleMoving) {
            cameraManager.isCameraToBridleMoving = true;
        }
        status = ShootStatus.nextRound;
    }
    public override GameUiBaseManager GetGameUi() {
        return missionUiManager;
    }
    /// <summary>
    /// Casts the mission UI to GameUiManger, so the prefab's component must be of that type. The
    /// ring score is stored and added to the RingsManager under GameUiShow.
    /// </summary>
    protected override void ScoreProcWithLevMode(int score, int realScore) {
        GameUiManger gameUi = (GameUiManger)GetGameUi();
        gameUi.showPoint(realScore);
        RingsManager.curRing = score;
        RingsManager rings = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();
        rings.AddScore(score);
        gameUi.RefreshScoreUi();
        CheckEquipChrct(realScore);
        // A positive score records the ring, and only a realScore of exactly 11 also records a hit
        // on something. A score of 0 or less is recorded as missing every object.
        if (score > 0) {
            GameLevTargetManager.CheckChangeTargetRecWithRing(score);
            if (realScore == 11) {
                GameLevTargetManager.CheckChangeTargetRecHitSomeThing();
            }
        }
        else {
            // where without bridle
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        PassTargetShow(false);
    }
    protected override void CheckEquipChrct(int realScore) {
        CheckExtralTime(realScore);
        CheckStopTarget(realScore);
    }


    /// <summary>
    /// In untimed levels every hit scores, shows the result and ends the arrow. In timed levels a
    /// hit counts only while lastCutDownTime is below cutDownTime, so a hit after time runs out
    /// changes nothing but the sound.
    /// </summary>
    public override void SelfHitBridlePorc(int score, int realScore, float distWithCenter = 0, float precisionScore = 0) {
        if (cutDownTime > 0) {
            PlayScoreSound(score, precisionScore);
            if (this.lastCutDownTime < this.cutDownTime) {
                ScoreProcWithLevMode(score, realScore);
                setShootStatus(ShootStatus.showResult);
                // The percent path is taken when the exciting UI exists; otherwise the distance
                // threshold decides.
                if (missionUiManager.excetingUi != null) {
                    MissionTimeHitExcetingProc(precisionScore);
                }
                else {
                    MissionTimeHitProc(precisionScore);
                }

            }
        }
        else {
            PlayScoreSound(score, precisionScore);
            ScoreProcWithLevMode(score, realScore);
            setShootStatus(ShootStatus.showResult);
            cameraManager.NoticeArrowOver();
        }
    }

    /// <summary>
    /// 限时命中处理
    /// </summary>
    /// <param name="precisionScore"></param>
    private void MissionTimeHitExcetingProc(float precisionScore) {
        // Difficulty comes from the level id: below 30 is low, 30 to 139 is normal, and 140 or
        // more is hard.
        if (GameDataManager.GetGameLevData().id < 30) {
            missionUiManager.excetingUi.RefreshExcetingPercentWithScore(precisionScore, GameDifficult.low);
        }
        else if (GameDataManager.GetGameLevData().id < 140) {
            missionUiManager.excetingUi.RefreshExcetingPercentWithScore(precisionScore, GameDifficult.normal);
        }
        else {
            missionUiManager.excetingUi.RefreshExcetingPercentWithScore(precisionScore, GameDifficult.hard);
        }
        // Skips the result display: the camera is reset and JudegeFinishOrGoNextRound may
        // overwrite the showResult status set just before.
        if (missionUiManager.excetingUi.IsInExceting()) {
            MusicManager.PlaySoundWithEvent(SoundEvent.speedUp);
            ///重置相机
            cameraManager.isCameraToBridleMoving = true;
            cameraManager.ResetRoundParam();
            JudegeFinishOrGoNextRound();
        }
        else {
            cameraManager.NoticeArrowOver();
        }
    }


    /// <summary>
    /// 自动召回
    /// </summary>
    /// <param name="precisionScore"></param>
    private void MissionTimeHitProc(float precisionScore) {
        // The starting 10 is always replaced. A distance of 20 or less needs 9, up to 35 needs 8,
        // and beyond that needs 7. For example, at distance 30 a precision of 8.5 goes straight to
        // the next round, while 7.9 ends the arrow normally.
        float precisionScoreLev = 10;
        float bridleToPoint = GetBridleDesignDistance();
        if (bridleToPoint <= 20) {
            precisionScoreLev = 9;
        } else if (bridleToPoint <= 35) {
            precisionScoreLev = 8;
        } else {
            precisionScoreLev = 7;
        }

        if (precisionScore >= precisionScoreLev) {
            MusicManager.PlaySoundWithEvent(SoundEvent.speedUp);
            ///重置相机
            cameraManager.isCameraToBridleMoving = true;
            cameraManager.ResetRoundParam();
            JudegeFinishOrGoNextRound();
        }
        else {
            cameraManager.NoticeArrowOver();
        }
    }


    /// <summary>
    /// preRings is computed first for both paths. Timed levels always take the normal forecast.
    /// Untimed levels that qualify for the slow camera are marked perfect and jump to shooting,
    /// skipping shootForecast.
    /// </summary>
    protected override void CalResultEvaluate(Vector3 velocityShoot = new Vector3()) {
        preRings = PreCalRingsWithOutRay(velocityShoot);
        if (this.cutDownTime > 0) {//限时测试的逻辑
            NormalShootProc();
        }
        else if (IsShootWithSlowCamera(preRings)) {
            shootResult = ShootResult.perfecet;
            status = ShootStatus.shooting;
        }
        else {
            NormalShootProc();
        }
    }

    /// <summary>
    /// A preRings of zero or less is a miss and anything above is a hit. Either way the next state
    /// is shootForecast.
    /// </summary>
    private void NormalShootProc() {
        {
            //先判断射击结果
            if (preRings <= 0) {
                shootResult = ShootResult.outBridle;
            }
            else {
                shootResult = ShootResult.hitBridle;
            }
            //预判断出结果
            status = ShootStatus.shootForecast;
        }
    }


    /// <summary>
    /// 通关之后任务完成会在运动中出发
    /// </summary>
    protected override void SpecialOverTargetPorc() {
        //判断箭飞出屏幕之外 之后显示结果
        float outLocation = 15;
        // Triggers once the arrow passes outBridleZ by 15. For example, with outBridleZ at 100 it
        // triggers at z 115. The remaining time is stopped before the status changes to
        // showResult.
        float shootZ = shooterManager.arrow.transform.position.z;
        if (shootZ >= outBridleZ + outLocation) {
            //停止剩余时间记录
            SpecialInLevMoveProc();
            //更改整局游戏状态
            setShootStatus(ShootStatus.showResult);
            Object.Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            cameraManager.NoticeArrowOver();
        }
    }


    /// <summary>
    /// The special out-target check runs first and returns early so that this miss path does not
    /// run twice.
    /// </summary>
    protected override void CheckArrowOutBridle() {
        if (CheckSpecialOutTarget()) {
            return;
        }

        //判断箭飞出屏幕之外 之后显示结果
        float shootZ = shooterManager.arrow.transform.position.z;
        if (shootZ >= outBridleZ + GameConfig.outTargetBuffer) {
            MusicManager.PlaySoundWithEvent(SoundEvent.missTarget);
            // Timed levels feed a zero score to the exciting UI at low difficulty.
            if (cutDownTime > 0) {
                missionUiManager.excetingUi.RefreshExcetingPercentWithScore(0, GameDifficult.low);
            }
            GameLevTargetManager.CheckChangeTargetRecOutObj();

            isHitBridle = false;
            setShootStatus(ShootStatus.showResult);
            // The arrow is destroyed after timeDestoyOutArrow rather than at once, so it stays
            // visible for that delay.
            Object.Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
            cameraManager.NoticeArrowOver();

            GetGameUi().showPoint(-1);
        }
    }


    /// <summary>
    /// The base preparation runs first, then the target help border is hidden.
    /// </summary>
    public override void DrawPrepare() {
        base.DrawPrepare();
        missionUiManager.ReflushTargetHelpBorder(false);
    }

    /// <summary>
    /// 关卡模式顶奖
    /// </summary>
    public override void DrawPrizeForSpecic() {
        //能够随机得的奖
        int getRandom = 0;
        // The first prize is guaranteed while isSinglePrize is 0, and FinishSinglePrize marks it
        // as used. After that, Random.Range with int arguments excludes the maximum, so a
        // specialPrizeProb of 5 gives values 0 to 14 and a 1 in 15 chance.
        if (GameDataManager.isSinglePrize == 0) {
            getRandom = 1;
            GameDataManager.FinishSinglePrize();
        }
        else {
            getRandom = Random.Range(0, GameConfig.specialPrizeProb * 3);
        }

        if (getRandom != 1) {
            return;
        }

        PrizeInfo prize = new PrizeInfo();
        // The type is 0, 1 or 2, so diamonds come one time in three and gold the other two.
        int type = Random.Range(0, 3);
        if (type == 1) {
            prize.awardType = AwardType.diamond;
            prize.count = GameConfig.specialPrizecash;
            GameDataManager.ChangeDiamond(prize.count, true);
        }
        else {
            prize.awardType = AwardType.gold;
            prize.count = GameConfig.specialPrizeGold;
            GameDataManager.ChangeGold(prize.count, true);
        }
        GetGameUi().ShowPrize(prize);
    }

    /// <summary>
    /// Time is counted only while the countdown is on and the game is not paused. Once
    /// lastCutDownTime reaches cutDownTime the game finishes.
    /// </summary>
    protected override void GameCutDown() {
        if (isCutDown && status != ShootStatus.pause) {
            lastCutDownTime += Time.deltaTime;
            if (lastCutDownTime >= cutDownTime) {
                GoFinish();
            }
        }
    }
}
