/*
 * Runs the prize-draw mini-game on top of GameControl, with the Unity Awake, Start and Update
 * hooks handing off to the base procedures and the state machine. Each shot's ring is scored and
 * the level-target bookkeeping is updated. Hitting a gift or balloon target also starts a prize
 * draw. JudegeFinishOrGoNextRound then sets status to finish, waitContinue or nextRound, and
 * FinishGame plays the result sound and reports success or failure.
 */
using UnityEngine;

public class PrizeDrawControl : GameControl
{
    public PrizeStateMachine prizeStateMachine;
    public PrizeUiManager prizeUiManager;

    private int prizeCount;

    // Use this for initialization
    void Awake()
    {
        AwakeProc();
    }

    protected override void ReadConfData()
    {
        base.ReadConfData();
    }

    // Use this for initialization
    void Start()
    {
        StartProc();
    }

    protected override void StartProc()
    {
        ResetCurBridle();
        prizeUiManager.BeginGame();

        // The status is set before the coroutine starts, so the first frames run in the
        // scene-display state.
        status = ShootStatus.showSence;
        StartCoroutine(GoToFinishUi("cvsMainMenu"));

        // Reports a level event with id 1 and the "minigame" label when the game begins.
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 1, "minigame", string.Empty, 0f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        // While the UI flags a click, the state machine is not stepped, so play is held for those
        // frames.
        if (prizeUiManager.isGameUiClick == true)
            return;
        prizeStateMachine.StateUpdate();
    }

    public override void InitGameUi()
    {
        string strSource = ResourceManager.pathGamePref + "core/PrizeUiController";
        prizeUiManager = ResourceManager.CreateGameObjFullPath(strSource).GetComponent<PrizeUiManager>();
    }

    public override GameUiBaseManager GetGameUi()
    {
        return prizeUiManager;
    }

    //射击过程中箭超出篮筐
    protected override void CheckArrowOutBridle()
    {
        CheckSpecialOutTarget();
    }

    /// <summary>
    /// 分数处理。在瓶子模式下，得分计算方式，要考虑当前的过关目标，以及当前瓶子改变策略
    /// 1. 记录当前环数
    /// 2. 计算当前目标是否完成
    /// </summary>
    protected override void ScoreProcWithLevModeBottleMxN()
    {
        RingsManager ringManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();

        ringManager.AddScore(RingsManager.curRing);
        // A ring above zero counts as a hit on the target; zero or less shows the point as a miss
        // and records an out-of-object shot.
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            prizeUiManager.showPoint(RingsManager.curRing, true);
            GameLevTargetManager.CheckChangeTargetRecOutObj();
        }
        // The cast through object compiles whatever bridleManager's static type is, but it throws
        // at runtime unless the object is a BottleTargetGroup.
        GameLevTargetManager.CheckGiftLeft(((BottleTargetGroup)(object)bridleManager).GetGiftCountOnTheTable());

        PassTargetShow(false);
        // The change indicator is started after a 0.5 second delay only when it is not already
        // indicating a change itself.
        if (GetGameUi().bottleChange.IsIndicateChangeSelf() == false)
        {
            StartCoroutine(GetGameUi().bottleChange.ChangeBottleIndicateDelay(0.5f, false));
        }
    }

    protected override void ScoreProcWithLevModeGift()
    {
        RingsManager ringManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<RingsManager>();

        ringManager.AddScore(RingsManager.curRing);
        if (RingsManager.curRing > 0)
        {
            GameLevTargetManager.CheckChangeTargetRecWithRing(RingsManager.curRing);
        }
        else
        {
            // Unlike bottle mode, a miss here only shows the point and records no out-of-object
            // target change.
            prizeUiManager.showPoint(RingsManager.curRing, true);
        }
        GameLevTargetManager.CheckGiftLeft(((GiftTargetGroup)(object)bridleManager).GetGiftCountOnTheTable());

        PassTargetShow(false);
    }

    //篮中礼品球
    public override void HitGiftTargetProc(int score)
    {
        // Gift and balloon hits follow the same path: record the special hit, then draw a prize.
        RecordOneSpecialTargetHit(score);
        gameDrawPrize.PrizeDraw(true);
    }

    //篮中气球
    public override void HitBallonTargetProc(int score)
    {
        RecordOneSpecialTargetHit(score);
        gameDrawPrize.PrizeDraw(true);
    }

    public override void JudegeFinishOrGoNextRound()
    {
        // Success is checked before the arrow count, so a last arrow that meets the target
        // finishes the game instead of waiting to continue.
        if (GameLevTargetManager.CheckGameSuccessAdvance() == true)
        {
            status = ShootStatus.finish;
        }
        else
        {
            if (arrowCountManager.arrowCount <= 0)
            {
                status = ShootStatus.waitContinue;
            }
            else
            {
                if (cameraManager.isCameraToBridleMoving == false)
                {
                    cameraManager.isCameraToBridleMoving = true;
                }
                status = ShootStatus.nextRound;
            }
        }
    }

    public override void WaitForContinue()
    {
        // The check uses <=, so with maxAddShootTimes 2 an offer still passes at addShootTime 2
        // and raises it to 3; at 3 nothing is shown.
        if (addShootTime <= maxAddShootTimes)
        {
            ++addShootTime;
            prizeUiManager.RefershExtralArrowBorder();
            prizeUiManager.ShowExtraArrowBorder();
        }
    }

    //游戏结束
    public override void FinishGame()
    {
        EquipDataManager.CheckIsTryOnce();
        PassTargetModeFinish();
        // Sucess is the status PassThisLev sets; any other status here is reported as a failure
        // with event id 3 and counted in gameFailedTime.
        if (status == ShootStatus.Sucess)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, 2, GameDataManager.GetGameLevData().umengID, string.Empty, 0f, 0f);
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.failfinish, -1);
            UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData().umengID, string.Empty, 0f, 0f);
            GameDataManager.gameFailedTime++;
        }
    }

    //过关目标
    protected override void PassThisLev()
    {
        status = ShootStatus.Sucess;
        GameLevTargetManager.result = true;
    }

    //过关奖励
    protected override void AwardForThisLev()
    {
    }

    protected override void OverGameDelay()
    {
        StartCoroutine(ShowFinishUIDelay(true));
    }
}
