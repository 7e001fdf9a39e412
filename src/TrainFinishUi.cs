/*
 * Runs the result screen shown when a training stage ends. Every enable resets the tap-guard
 * flags, but the rest of the setup runs only on the first enable. That setup picks the success or
 * failure panel from GameLevTargetManager.result, fills in score, experience, gold and stamina,
 * and starts a timed coroutine. The coroutine slides in the table, scales in the result badge,
 * runs a chain of popups in priority order and then reveals the buttons. Button handlers retry,
 * advance or play a video, each guarded by a flag that a delayed coroutine clears again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TrainFinishUi : MonoBehaviour
{
    public GameObject SuccessElem;
    public GameObject FailedElem;
    /// <summary>
    /// Its imgTable and txtScoreDesc children are position markers that give where the table and
    /// score text start before they slide in.
    /// </summary>
    public GameObject publicElem;
    public Image palMask;

    public TopUiManager topUi;

    /// <summary>
    /// Parent of palButton, whose btnViewVedio and btnBuyStrength children are scaled by the press
    /// and cancel handlers below.
    /// </summary>
    public GameObject btmNostrenth;

    /// <summary>
    /// The stamina count label. Its parent is hidden at setup and shown one second later, and it
    /// also holds imgStrength, the target of the stamina-recover fly animation.
    /// </summary>
    public Text  txtStrength;

    bool isPlaying = false;

    /// <summary>
    /// InitElem finds these by name under whichever panel it activates. btnNext and btnChallenge
    /// are set only after a success, while btnRetry and btnRetryWithAdv are set only after a
    /// failure.
    /// </summary>
    private Image  imgTable;
    private Text txtScoreDesc;
    private Image imgResult;
    private Image imgAwardFlag;
    private Button btnMenu;
    private Button btnRetry;
    private Button btnRetryWithAdv;
    private Button btnNext;
    private Button btnChallenge;

    private Vector3 posEndResult;
    /// <summary>
    /// Start positions come from the publicElem markers, and end positions come from the active
    /// panel's layout as placed in the scene.
    /// </summary>
    private Vector3 posStartTable;
    private Vector3 posEndTable;
    private Vector3 posStartScore;
    private Vector3 posEndScore;

    /// <summary>
    /// Set on the first enable and never cleared here, so later enables skip the panel setup and
    /// the popup chain.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Blocks repeat RetryGame taps until ReleaseNoStrenth clears it after two seconds.
    /// </summary>
    private bool isShowStrengthNoEnough = false;
    /// <summary>
    /// Shared by ClickBtnViewVedio, which clears it after 3 s, and RetryGameAdv, which clears it
    /// after 2 s, so either button blocks the other.
    /// </summary>
    private bool isShowVedio = false;

    private bool isBuyStrength = false;
    /// <summary>
    /// Keeps CheckBuyStrength polling until stamina becomes positive.
    /// </summary>
    private bool isBuying = false;

    /// <summary>
    /// While true, Escape is ignored. It is set by the battle-unlock border until that border
    /// closes, and by the challenge guide for ten seconds.
    /// </summary>
    private bool isGuid = false;

    /// <summary>
    /// Records whether an interstitial was shown on this visit. CheckRemoveAdvPop needs it to be
    /// true.
    /// </summary>
    private bool isShowInerstistial = false;

    /// <summary>
    /// Static, so it outlives this component. It holds the last level that showed the rate popup,
    /// which stops a second rate popup for the same level value.
    /// </summary>
    private static int lastRateLev = -1;


    void StartProc()
    {
        isPlaying = false;
        isShowStrengthNoEnough = false;

        isBuying = false;
        isShowVedio = false;
        isGuid = false;



        // The order matters. InitElem assigns imgTable and the other references that
        // RefreshFinishData reads. ShowInterstitial sets isShowInerstistial before the coroutine
        // started by ShowFinish reaches CheckPop about 1.1 s later.
        if (!isInit)
        {
            isInit = true;
            UIBaseManager.UiInit(palMask, null);

            InitElem();

            RefreshFinishData();

            ShowFinish();
            ShowInterstitial();
            UIBaseManager.ShowBanner();
            CheckChestEvent();
        }
    }
    /// <summary>
    /// No interstitial is shown while the unlocked training level is 6 or lower. At 7 or above, the
    /// pass or fail interstitial is requested according to the result, and the SDK's return value
    /// is kept.
    /// </summary>
    protected void ShowInterstitial()
    {
        if (GameDataManager.GetUnlockTrainLev() <= 6)
        {
            Debug.LogWarning("not showInterstitial");
            return;
        }
        if (GameLevTargetManager.result)
        {
            isShowInerstistial = GameSDKManager.s_instance.ShowPassInterstitial();
        }
        else
        {
            isShowInerstistial = GameSDKManager.s_instance.ShowFailInterstitial();
        }
    }
    void OnEnable()
    {
        StartProc();
    }

    // Update is called once per frame
    void Update()
    {
        // Escape first goes to the shared escape handler. Then a pending rate event is checked,
        // and the double-reward event is checked only when no rate event was found.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGuid)
            {
                return;
            }
            UIBaseManager.EspaseProc();

            CheckPopWhenEsc();
        }

    }
    void CheckPopWhenEsc()
    {
        if (!CheckRatePop())
        {
            CheckDoubleRewardPop();
        }
    }
    void InitElem()
    {
        if (GameLevTargetManager.result)
        {
            // The win or lose sound is started through a coroutine with a 0.1 s delay.
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.finishAndWin));
            SuccessElem.SetActive(true);
            FailedElem.SetActive(false);

            imgTable = SuccessElem.transform.Find("imgTable").GetComponent<Image>();
            txtScoreDesc = SuccessElem.transform.Find("txtScoreDesc").GetComponent<Text>();

            btnNext = SuccessElem.transform.Find("btnNext").GetComponent<Button>();
            // Buttons start hidden, and ShowButtonStep reveals them at the end of the timeline.
            btnNext.gameObject.SetActive(false);
            // On the last level, for example curTrainLevel 30 of totalTrainLevel 30, the next
            // button is still shown later but cannot be pressed.
            if (GameDataManager.curTrainLevel >= GameDataManager.totalTrainLevel)
            {
                btnNext.interactable = false;
            }
            else
            {
                btnNext.interactable = true;
            }


            btnChallenge = SuccessElem.transform.Find("btnChallenge").GetComponent<Button>();
            btnChallenge.gameObject.SetActive(false);

            imgResult = SuccessElem.transform.Find("imgResult").GetComponent<Image>();
            // This local shadows the field. The imgAwardFlag field itself is assigned in
            // RefreshFinishData from the same child.
            Image imgAwardFlag = SuccessElem.transform.Find("imgAwardFlag").GetComponent<Image>();
            imgAwardFlag.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.finishAndLose));
            SuccessElem.SetActive(false);
            FailedElem.SetActive(true);

            imgTable = FailedElem.transform.Find("imgTable").GetComponent<Image>();
            txtScoreDesc = FailedElem.transform.Find("txtScoreDesc").GetComponent<Text>();

            btnRetry = FailedElem.transform.Find("btnRetry").GetComponent<Button>();
            btnRetry.gameObject.SetActive(false);

            btnRetryWithAdv = FailedElem.transform.Find("btnRetryWithAdv").GetComponent<Button>();
            btnRetryWithAdv.gameObject.SetActive(false);

            imgResult = FailedElem.transform.Find("imgResult").GetComponent<Image>();
        }
        // Hidden here so that ShowResultStep2 can scale it in from double size.
        imgResult.gameObject.SetActive(false);



        btnMenu = publicElem.transform.Find("btnMenu").GetComponent<Button>();
        btnMenu.gameObject.SetActive(false);


        // The panel's own positions are read as the end points before the elements are moved to
        // the start markers. ShowScoreStep then tweens only their Y values back.
        posStartTable = publicElem.transform.Find("imgTable").localPosition;
        posStartScore = publicElem.transform.Find("txtScoreDesc").localPosition;
        posEndTable = imgTable.transform.localPosition;
        posEndScore = txtScoreDesc.transform.localPosition;

        imgTable.transform.localPosition = posStartTable;
        txtScoreDesc.transform.localPosition = posStartScore;

    }
    /// <summary>
    /// Reads imgTable, so it must run after InitElem.
    /// </summary>
    void RefreshFinishData()
    {
        Text txtScore;
        GameLevData data = GameDataManager.GetGameLevData();
        int exp = 0;
        if (GameLevTargetManager.result)
        {
            txtScore = SuccessElem.transform.Find("txtScoreDesc").Find("txtScore").GetComponent<Text>();
            // A success gives GameConfig.expTrain, doubled on a first pass. A failure gives 30%
            // truncated to an int, for example 45 becomes 13.
            exp = GameConfig.expTrain;
            int gold = GameLevTargetManager.award;

            if (GameDataManager.isTrainNewPass)
            {
                exp = 2 * exp;
            }

            Text txtGold = imgTable.transform.Find("imgAwardGold").Find("txtGold").GetComponent<Text>();
            txtGold.text = gold.ToString();

            imgAwardFlag = SuccessElem.transform.Find("imgAwardFlag").GetComponent<Image>();
            // The flag sprite path ends in 8 plus the star count, so with 2 stars it ends in
            // icon_10.
            int iconIndex = 8 + GameLevTargetManager.starCount;
            string tmpPath = UIBaseManager.GetStarUiSpritePath("trainstage/icon_") + iconIndex;
            imgAwardFlag.overrideSprite = Resources.Load(tmpPath, typeof(Sprite)) as Sprite;

        }
        else
        {
            txtScore = FailedElem.transform.Find("txtScoreDesc").Find("txtScore").GetComponent<Text>();
            // The three imgPass rows show the stage targets in reverse order. imgPass1 gets
            // gameTargetList[2] and imgPass3 gets gameTargetList[0], so the list needs at least
            // three entries.
            for (int i = 1; i <= 3; i++)
            {
                string palName = "imgPass" + i;
                Text tmpTxt = imgTable.transform.Find(palName).Find("txtScore").GetComponent<Text>();
                tmpTxt.text = data.gameTargetList[3 - i].passData.ToString();
            }

            exp = (int)(GameConfig.expTrain * 0.3f);
        }
        Text txtExp = imgTable.transform.Find("imgAwardExp").Find("txtExp").GetComponent<Text>();
        txtExp.text = exp.ToString();


        txtScore.text = RingsManager.totalScore.ToString();

        // When the unlimited-stamina purchase is active, the label shows +∞ instead of the count.
        // RefreshEnergyDelay repeats this rule.
        if(GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled())
        {
            txtStrength.text = "+∞";
        } else 
        {
            txtStrength.text = GameDataManager.strenth.ToString();
        }        
        // The stamina group stays hidden for one second and is then shown by ShowStrenthLater.
        txtStrength.transform.parent.gameObject.SetActive(false);
        StartCoroutine(ShowStrenthLater());
    }
    IEnumerator ShowStrenthLater()
    {
        yield return new WaitForSeconds(1);
        txtStrength.transform.parent.gameObject.SetActive(true);
    }
    void ShowFinish()
    {
        StartCoroutine(ShowSuccessStepByStep());
    }

    /// <summary>
    /// Applies only to a 3-star result on a stage that has a chest. Offline, the chest is granted
    /// at once, the stage chest is marked open, the task and chest counters go up, the score is
    /// submitted and the award panel is shown. Online, "rtc" is sent only if the socket is
    /// connected. Either way the method returns true, so CheckPop shows no further popups even when
    /// nothing was sent.
    /// </summary>
    protected bool CheckHasChest()
    {
        if (GameLevTargetManager.starCount == 3 && GameDataManager.IsTrainStageHasChest(GameDataManager.curTrainLevel))
        {
            if (!GameConfig.isOnline)
            {
                //local basically same as yeild
                GameChestDataManager.GetInstance().GiveAChest(GameDataManager.GetGameLevData().chestid, GameDataManager.curTrainLevel);

                GameDataManager.SetTrainChestOpen(GameDataManager.curTrainLevel);

                DailyDataManager.AddCompPercetCount(TaskType.trainningChest, 1);

                GameChestDataManager.GetInstance().AddTrainChestCount();


                GameDataManager.SumbitTrainGGPScore();
                ShowRewardChest();
            }
            else
            {//yield

                if (NetManager.GetInstance().IsWsConnected())
                {
                    GameChestDataManager.GetInstance().GeneralChestAwards(GameDataManager.GetGameLevData().chestid, GameDataManager.curTrainLevel);
                    NetManager.GetInstance().SendMsgToWs("rtc", NetRewardCallback, RewardChestTimeOut);
                    UIBaseManager.ShowNetWaiting();
                }
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs on the server reply. It clears the waiting indicator, hides the challenge button, and
    /// shows the chest award on success or a failure border otherwise.
    /// </summary>
    void NetRewardCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        btnChallenge.gameObject.SetActive(false);
        if (ackData.code == ServerRetCode.success)
        {
            ShowRewardChest();
        }

        else
        {
            ShowRewardChestFailed();
        }
    }

    void RewardChestTimeOut()
    {
        UIBaseManager.OverNetWaiting();
        ShowRewardChestFailed();
    }
    void ShowRewardChestFailed()
    {
        GameObject elem = UIBaseManager.PushANewBorder("common/showRewardFailedBorder", null, BorderShowMode.scaleUp);
    }

    /// <summary>
    /// Opens the chest award panel and hooks at most one follow-up to its back event. The rate
    /// check is preferred; otherwise the double-reward check is used if due. It also raises the
    /// matching waiting event.
    /// </summary>
    void ShowRewardChest()
    {
        GameObject elem = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", transform.parent, BorderShowMode.appear);
        ChestAwardShow cs = elem.transform.GetComponent<ChestAwardShow>();
        if (PopDataManager.GetInstance().IsPopRate())
        {
            cs.backEvent += RateBackCallback;
            GameEventManager.NoticeTriggerEvent(GameEventType.waitRatePop);
        }
        else if (PopDataManager.GetInstance().IsPopDouble())
        {
            cs.backEvent += DoubleRewardBackCallback;
            GameEventManager.NoticeTriggerEvent(GameEventType.waitRewardDouble);
        }
        cs.Init(GameDataManager.GetGameLevData().chestid, 1);
    }
    /// <summary>
    /// Shows the rate border only on a stage with a chest when a rate popup is due. It then records
    /// the level in the static lastRateLev and counts the popup.
    /// </summary>
    protected bool CheckPopRate()
    {
        if (lastRateLev == GameDataManager.curTrainLevel)
        {
            //popped in one Stage
            return false;
        }
        if (GameDataManager.IsTrainStageHasChest(GameDataManager.curTrainLevel) && PopDataManager.GetInstance().IsPopRate())
        {
            lastRateLev = GameDataManager.curTrainLevel;

            GameObject elem = UIBaseManager.PushANewBorder("common/RateBorder", transform.parent, BorderShowMode.scaleUp);

            PopDataManager.GetInstance().AddRatePop();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Popups are tried in priority order, and the first one that shows ends the chain. Nothing
    /// happens when online play is unavailable. A success tries the chest, battle unlock and rate
    /// popups. Both results then try remove-ads and energy, and a failure finally tries the
    /// equipment push.
    /// </summary>
    protected void CheckPop()
    {
        if (!NetManager.GetInstance().CanPlayOnline())
        {
            return;
        }
        if (GameLevTargetManager.result)
        {
            if (CheckHasChest())
            {
                return;
            }
            if (CheckBattleModePop())
            {
                return;
            }
            if (CheckPopRate())
            {
                return;
            }

        }
        if (CheckRemoveAdvPop())
        {
            return;
        }
        if (CheckEnergyPop())
        {
            return;
        }
        if (!GameLevTargetManager.result)
        {
            CheckFailedEquipPush();
        }
    }
    /// <summary>
    /// Shows the battle unlock border only when guidMode is not 1, battle is still locked, no
    /// rounds have been played and the current level equals GameConfig.battleUnlock. With played
    /// rounds, it calls PlayBatttleGuid and still returns false.
    /// </summary>
    private bool CheckBattleModePop()
    {
        if (GameConfig.guidMode == 1)
        {//for local right now
            return false;
        }

        if (GameDataManager.isUnlockBattle != 0)
        {//for local right now
            return false;
        }
        if (GameDataManager.roundPlayCount > 0)
        {//right now is replay
            GameDataManager.PlayBatttleGuid();
            return false;
        }
        if (GameDataManager.curTrainLevel == GameConfig.battleUnlock)
        {//for local right now
            GameDataManager.UnlockBatttleGuid();
            GameObject elem = UIBaseManager.PushANewBorder("multigame/UnlockBattleBorder", null, BorderShowMode.scaleUp);
            elem.GetComponent<UnlockBattleBorder>().closeEvent += CloseGuidCallBack;
            // Cleared again by CloseGuidCallBack when the border raises closeEvent.
            isGuid = true;
            return true;
        }
        return false;
    }

    void CloseGuidCallBack(object sender, System.EventArgs e)
    {
        CloseGuid();
    }
    void CloseGuid()
    {
        isGuid = false;
    }
    private bool CheckFailedEquipPush()
    {
        // CanShowVideo returns an int, and any non-zero value counts as a video being available.
        if (GameSDKManager.s_instance.CanShowVideo() != 0 && PopDataManager.GetInstance().IsPopFailedEquip())
        {
            UIBaseManager.CheckFailedPushEquip();
            return true;
        }
        return false;
    }

    /// <summary>
    /// If an energy popup is due, it opens the stamina offer, initialises its item with topUi,
    /// counts the popup and logs it to both trackers.
    /// </summary>
    private bool CheckEnergyPop()
    {
        if (PopDataManager.GetInstance().IsPopEnergy())
        {
            GameObject giftBoard = UIBaseManager.PushANewBorder("shop/TrainNoLimitPromStamina", null, BorderShowMode.scaleUp);
            giftBoard.transform.Find("body").Find("palTools").Find("TrainGIftItem").GetComponent<IapItemBase>().InitItem(topUi, true);
            PopDataManager.GetInstance().AddEnergyPop();
            
            GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "nolimitStamina", "pop");
            GameSDKManager.GetInstance().FBLogRecommendPop("nolimitStamina", "pop");
            return true;
        }
        return false;
    }
    private bool CheckRemoveAdvPop()
    {
        // All three conditions are needed: ads are on, an interstitial was shown on this visit,
        // and the remove-ads popup is allowed.
        if (GameDataManager.isAdvOn == 1 && isShowInerstistial && PopDataManager.GetInstance().CanPopRmAdv())
        {
            PopDataManager.GetInstance().AddRmAdvPop();
            GameObject giftBoard = UIBaseManager.PushANewBorder("shop/IapRemoveAdv", null, BorderShowMode.scaleUp);
            giftBoard.transform.Find("body").GetComponent<IapItemBase>().InitItem(topUi, true);
            GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "RemoveAdv", "pop");
            GameSDKManager.GetInstance().FBLogRecommendPop("RemoveAdv", "pop");
            return true;
        }
        return false;
    }
    /// <summary>
    /// Timeline from start: the score slide begins at 0.1 s and lasts 0.5 s, the result badge
    /// appears at 0.6 s, the popup chain runs at 1.1 s and the buttons appear at 1.2 s.
    /// </summary>
    IEnumerator ShowSuccessStepByStep()
    {
        yield return new WaitForSeconds(0.1f);
        ShowScoreStep();
        yield return new WaitForSeconds(0.5f);


        ShowResultStep2();
        yield return new WaitForSeconds(0.5f);
        CheckPop();
        yield return new WaitForSeconds(0.1f);
        ShowButtonStep();

    }
    void GuidClassic()
    {
        UIBaseManager.PushNewBorder("palClassicGuid", transform.parent, BorderShowMode.scaleUp);
    }
    /// <summary>
    /// Blocks Escape for ten seconds while the challenge guide border is open.
    /// </summary>
    void GuidChallenge()
    {
        isGuid = true;
        StartCoroutine(ReleaseGuid());
        UIBaseManager.PushNewBorder("palChallengeGuid", transform.parent, BorderShowMode.scaleUp);
    }
    IEnumerator ReleaseGuid()
    {
        yield return new WaitForSeconds(10f);
        isGuid = false;
    }
    void ShowScoreStep()
    {
        txtScoreDesc.rectTransform.DOLocalMoveY(posEndScore.y, 0.5f);
        imgTable.rectTransform.DOLocalMoveY(posEndTable.y, 0.5f);
    }
    void ShowResultStep2()
    {
        imgResult.gameObject.SetActive(true);
        // The badge starts at double scale and settles to 1 over 0.3 s with an OutBack ease.
        imgResult.rectTransform.localScale = new Vector3(2f, 2f, 1f);// end(1,1,1)
        Tween tween = imgResult.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        tween.SetEase(Ease.OutBack);
        tween.SetAutoKill();
        if (GameLevTargetManager.result)
        {
            imgAwardFlag.gameObject.SetActive(true);//imageChest

            // The shine child is picked by star count. Three stars gives the jin suffix, two gives
            // yin, and any other count gives tong.
            string tmpHide = "tx_gkjs_jbshanguang_";
            if (GameLevTargetManager.starCount == 3)
            {
                tmpHide += "jin";

            }
            else if (GameLevTargetManager.starCount == 2)
            {
                tmpHide += "yin";
            }
            else
            {
                tmpHide += "tong";
            }
            imgAwardFlag.transform.Find(tmpHide).gameObject.SetActive(true);//imageChest

            imgAwardFlag.rectTransform.localScale = new Vector3(3f, 3f, 1f);// end(1,1,1)
            Tween tweenFlag = imgAwardFlag.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
            tweenFlag.SetEase(Ease.OutBack);
            tweenFlag.SetAutoKill();
            MusicManager.PlaySoundWithEvent(SoundEvent.winTrainCup);

            // The stamina-recover roll happens only on a success.
            CheckIsRecover();
        }

    }
    void ShowButtonStep()
    {
        btnMenu.gameObject.SetActive(true);

        if (GameLevTargetManager.result)
        {
            btnNext.gameObject.SetActive(true);
            // The challenge button is shown only on stages with a chest. It shows that chest's
            // quality icon and starts its light rotation.
            Transform chestUi = btnChallenge.transform.Find("chest");
            if (GameDataManager.IsTrainStageHasChest(GameDataManager.curTrainLevel))
            {
                btnChallenge.gameObject.SetActive(true);
                GameChestData tmpChestData = GameChestDataManager.GetInstance().GetChestData(GameDataManager.GetGameLevData().chestid);
                chestUi.Find("imgChest").GetComponent<Image>().overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(tmpChestData.quality), typeof(Sprite)) as Sprite;

                chestUi.Find("light").GetComponent<RotationZLoop>().StartMoveLater();//turn on effect
            }
            else
            {
                btnChallenge.gameObject.SetActive(false);
            }
        }
        else
        {
            btnRetry.gameObject.SetActive(true);
            btnRetryWithAdv.gameObject.SetActive(false);
            // The ad-retry button is shown only when stamina is zero or less and a video is
            // available.
            if (GameDataManager.strenth <= 0 && GameSDKManager.s_instance.CanShowVideo() != 0)
            {
                btnRetryWithAdv.gameObject.SetActive(true);
            }
        }
    }
    public void BackToMenu()
    {
        UIBaseManager.BackAndHideCvs();
    }

    /// <summary>
    /// Guarded for two seconds against repeat taps. With stamina left, it closes this UI and resets
    /// the targets before loading the "loading" scene. One stamina is charged only when the
    /// unlocked level is above GameConfig.freeTrainStage, so with a limit of 3, level 3 is free and
    /// level 4 costs one. With no stamina, the stamina shop border opens instead.
    /// </summary>
    public void RetryGame()
    {
        if (isShowStrengthNoEnough)
        {
            return;
        }
        isShowStrengthNoEnough = true;
        StartCoroutine(ReleaseNoStrenth());
        if (GameDataManager.strenth > 0)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
            UIBaseManager.RemoveCurUI();
            if (GameDataManager.GetUnlockTrainLev() > GameConfig.freeTrainStage)
            {
                GameDataManager.ChangeStrenth(-1);
            }
            StartCoroutine(RefreshEnergyDelay(0));

            GameLevTargetManager.ResetTargetData();
            string tmpLevelName = "loading";
            SceneOperator.GotoScene(tmpLevelName);
        }
        else
        {
            GameObject elem = UIBaseManager.PushANewBorder("training/StaminaShopBorder", null, BorderShowMode.scaleUp);
            StaminaShopBorder border = elem.GetComponent<StaminaShopBorder>();
            border.Init(null, UIBaseManager.GetCurCvs().GetUiCvs().transform);
        }

    }
    IEnumerator ReleaseNoStrenth()
    {
        yield return new WaitForSeconds(2);
        isShowStrengthNoEnough = false;
    }
    IEnumerator ReleaseShowVedio()
    {
        yield return new WaitForSeconds(2);
        isShowVedio = false;
    }
    /// <summary>
    /// Moves to the next level. The next-stage event is raised only when the new index is still
    /// below GetTrainTotalCount. Targets are reset and the canvas is hidden either way.
    /// </summary>
    public void GoNextLev()
    {
        GameDataManager.curTrainLevel++;
        if (GameDataManager.curTrainLevel < GameDataManager.GetTrainTotalCount())
        {
            GameEventManager.NoticeTriggerEvent(GameEventType.callNextTrainStage);
        }
        GameLevTargetManager.ResetTargetData();
        UIBaseManager.BackAndHideCvs();
    }
    /// <summary>
    /// If CDManager takes one stamina, the use is tracked at the stamina price and the next level
    /// loads. Otherwise the top UI's stamina purchase flow opens.
    /// </summary>
    public void GoPlayGame()
    {
        if (CDManager.CastOneStrenth())
        {
            isPlaying = true;
            float totalPrice = GameConfig.staminaPrice;
            UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "strenth", "", totalPrice);
            GotoGame();
        }
        else
        {
            topUi.ClickBtnStrength();
        }

    }

    /// <summary>
    /// Increments the level before loading, so the scene opens on the following stage.
    /// </summary>
    public void GotoGame()
    {
        GameDataManager.curTrainLevel++;
        GameLevTargetManager.ResetTargetData();
        string tmpLevelName = "loading";
        UIBaseManager.RemoveCurUI();
        SceneOperator.GotoScene(tmpLevelName);
    }
    IEnumerator ReleasePlaying()
    {
        yield return new WaitForSeconds(1.5f);
        isPlaying = false;
    }

    /// <summary>
    /// Blocked for three seconds after a tap. The CanShowVideo result is passed through to
    /// ShowVideo together with this component.
    /// </summary>
    public void ClickBtnViewVedio()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if (isShowVedio)
        {
            return;
        }
        isShowVedio = true;
        StartCoroutine(ReleaseVedio());
        int canShowVedio = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTrain, this, canShowVedio);
    }
    IEnumerator ReleaseVedio()
    {
        yield return new WaitForSeconds(3);
        isShowVedio = false;
    }
    public void ClickBtnViewVedioBegan()
    {
        UIBaseManager.MakeBtnScale(btmNostrenth.transform.Find("palButton").Find("btnViewVedio").GetComponent<Button>(), true);
    }
    public void ClickBtnViewVedioCancel()
    {
        UIBaseManager.MakeBtnScale(btmNostrenth.transform.Find("palButton").Find("btnViewVedio").GetComponent<Button>(), false);
    }


    /// <summary>
    /// Guarded for two seconds. It starts CheckBuyStrength polling and opens the top UI's stamina
    /// purchase.
    /// </summary>
    public void ClickBtnBuyStrength()
    {//buy route
        if (isBuyStrength)
        {
            return;
        }
        isBuyStrength = true;
        isBuying = true;
        StartCoroutine(ReleaseStrength());
        StartCoroutine(CheckBuyStrength());
        topUi.ClickBtnStrength();
    }

    IEnumerator ReleaseStrength()
    {
        yield return new WaitForSeconds(2);
        isBuyStrength = false;
    }
    public void ClickBtnBuyStrengthBegan()
    {
        UIBaseManager.MakeBtnScale(btmNostrenth.transform.Find("palButton").Find("btnBuyStrength").GetComponent<Button>(), true);
    }
    public void ClickBtnBuyStrengthCancel()
    {
        UIBaseManager.MakeBtnScale(btmNostrenth.transform.Find("palButton").Find("btnBuyStrength").GetComponent<Button>(), false);
    }
    /// <summary>
    /// Reloads the current stage without changing stamina or the level index.
    /// </summary>
    public void ViewVedioForTrainSuccess()
    {
        GameLevTargetManager.ResetTargetData();
        string tmpLevelName = "loading";
        SceneOperator.GotoScene(tmpLevelName);
    }
    public void ViewVedioForTrainFailed()
    {
        UIBaseManager.PromptViewAdvFailed(btnRetryWithAdv.transform.gameObject);
    }
    /// <summary>
    /// Checks every 0.2 s while isBuying is set. Once stamina is positive, it hides the retry
    /// button's no-stamina mark and stops. Polling continues for as long as stamina stays at zero
    /// or below.
    /// </summary>
    IEnumerator CheckBuyStrength()
    {
        yield return new WaitForSeconds(0.2f);
        if (isBuying)
        {
            if (GameDataManager.strenth > 0)
            {
                btnRetry.transform.Find("imgNoStrenth").gameObject.SetActive(false);
                isBuying = false;
            }
            else
            {
                StartCoroutine(CheckBuyStrength());
            }
        }
    }
    public void ClickBtnCloseStrenth()
    {
        UIBaseManager.PopBorder();
    }
    /// <summary>
    /// Clears the new-training flag once this screen has been set up.
    /// </summary>
    void CheckChestEvent()
    {
        if (GameDataManager.isNewTraining)
        {
            GameDataManager.SetNewTrainingFlag(false);
        }
    }
    //刷新奖励
    public void RefreshAwards(List<AwardType> tmpAwtypes, List<int> tmpAwards)
    {
        // At most two award slots are used. Both are hidden, then the first min(2,
        // tmpAwtypes.Count) are filled, so one award shows imgAward1 and leaves imgAward2 hidden.
        // tmpAwards needs at least that many entries.
        int tmpShowAwardNum = 2;
        imgTable.transform.Find("imgChest").gameObject.SetActive(true);
        GameObject[] awardConts = new GameObject[tmpShowAwardNum];
        for (int i = 0; i < tmpShowAwardNum; i++)
        {
            string tmpPicPath = "imgAward" + (i + 1);
            awardConts[i] = imgTable.transform.Find("imgChest").Find(tmpPicPath).gameObject;
        }
        if (tmpAwtypes.Count < tmpShowAwardNum)
        {
            tmpShowAwardNum = tmpAwtypes.Count;
        }
        for (int i = 0; i < 2; i++)
        {
            awardConts[i].SetActive(false);
        }
        for (int i = 0; i < tmpShowAwardNum; i++)
        {
            awardConts[i].SetActive(true);
            Image tmpImgCont = awardConts[i].GetComponent<Image>();
            UIBaseManager.SetAwardTypeSprite(tmpAwtypes[i], ref tmpImgCont);
            Text tmpTxt = awardConts[i].transform.Find("txtAward").GetComponent<Text>();
            tmpTxt.text = tmpAwards[i].ToString();
        }
    }

    /// <summary>
    /// 判断开始弓箭装备是否有体力回复
    /// </summary>
    protected void CheckIsRecover()
    {
        // Only a bow with the addEnergy trait can trigger this. A roll in [0,1] at or below the
        // trait chance adds one stamina and flies an icon to the stamina image over 0.8 s. The
        // label is refreshed after the same 0.8 s so the number changes when the icon arrives.
        EquipData tmpEd = EquipDataManager.GetCurEquipData(EquipType.bow);
        if (tmpEd.chrct == EquipCharacteristic.addEnergy)
        {
            float tmpRandomValue = Random.Range(0, 1f);
            if (tmpRandomValue <= EquipDataManager.GetEquipChrctChance(tmpEd))
            {
                GameDataManager.ChangeStrenth(1);
                UIBaseManager.CreateFlyToTargetObj("equipchrct/recoverEnergy", txtStrength.transform.parent.Find("imgStrength").gameObject, this, "", UIBaseManager.GetCurCvs().GetUiCvs().transform, 0.8f);
                StartCoroutine(RefreshEnergyDelay(0.8f));
            }
        }
    }
    public IEnumerator RefreshEnergyDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        
        if(GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled())
        {
            txtStrength.text = "+∞";
        } else 
        {
            txtStrength.text = GameDataManager.strenth.ToString();
        }
    }

    /// <summary>
    /// Asks GameEventManager about a waiting rate event, using the WaitForRateEvent component on
    /// this object. The result decides whether Escape falls through to the double-reward check.
    /// </summary>
    private bool CheckRatePop()
    {
        return GameEventManager.CheckHasEvent(GameEventType.waitRatePop, GetComponent<WaitForRateEvent>());
    }
    void RateBackCallback(object sender, System.EventArgs e)
    {
        CheckRatePop();
    }
    private void DoubleRewardBackCallback(object sender, System.EventArgs e)
    {
        CheckDoubleRewardPop();
    }
    private bool CheckDoubleRewardPop()
    {
        return GameEventManager.CheckHasEvent(GameEventType.waitRewardDouble, GetComponent<WaitRewardX2Event>());
    }
    /// <summary>
    /// Shares isShowVedio with ClickBtnViewVedio but clears it after two seconds instead of three.
    /// </summary>
    public void RetryGameAdv()
    {
        if (isShowVedio)
        {
            return;
        }
        isShowVedio = true;
        StartCoroutine(ReleaseShowVedio());
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        int canShowVedio = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTrain, this, canShowVedio);
    }
}
