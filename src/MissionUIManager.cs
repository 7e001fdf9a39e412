/*
 * Runs the missions screen. On enable it either shows the challenge cooldown panel or builds one
 * list item per mission in the current pool, generating a new pool first when the current one is
 * empty. Awards, skips and refreshes update MissionDataManager and GameDataManager, then rebuild
 * or renumber the item list and call CheckRefreshMission. That call chooses between regenerating
 * the pool, starting the cooldown, or replaying the target animations. Video-driven actions pass
 * this component to GameSDKManager.ShowVideo with an SDKEventType, and on non-release platforms
 * the same work runs by calling ReflushMissionsCallback or ViewAdvForSkipMissionCallback directly.
 * The isSkiping and isRefreshinging flags, cleared by timed coroutines, make repeated clicks do
 * nothing for a short window.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MissionUIManager : MonoBehaviour
{
    public GameObject contentMissions;
    public GameObject missionItem;
    public GameObject txtAllMissionFinished;
    public GameObject imgAwardModel;
    public GameObject imgStrenthModel;
    public Canvas cvsMission;

    public Text txtGold;
    public Text txtExp;
    public Text txtTicket;

    public Image palPayForSkip;
    public Image palMask;
    public Image palMaskMission;
    public Image palAdv;
    /// <summary>
    /// Pool position of the mission the skip panel acts on; it must hold the target mission's index
    /// before ViewAdvForSkipMissionCallback runs, which reads, removes and fades out that entry.
    /// </summary>
    public int curIndex;
    public Button btnAdvForFlush;
    public Button btnSkipAdv;
    public TopUiManager topUiManager;

    public Text txtComplete;
    
    public BuyEquipPush buyEquipPush;

    public Image btmMissionCD;
    public Button btnAdvForChallengeCD;
    public Button btnPayForChallengeCD;
    /// <summary>
    /// Set by the first skip click and cleared 2 seconds later by RestroeSkipDelay, so further skip
    /// clicks inside that window return at once, whether or not the first one succeeded.
    /// </summary>
    bool isSkiping;
    /// <summary>
    /// Same guard for the cooldown refresh buttons, cleared 1.5 seconds later by UnlockRefreshFlag.
    /// </summary>
    bool isRefreshinging;
    public EquipUnlockEvent equipUnlockEvent;


    /// <summary>
    /// Resting local position of the skip panel; ShowSkipPal slides the panel to y 0, and
    /// ClickSkipNo and the skip callback slide it back to this y.
    /// </summary>
    Vector3 posPalSkip;
    /// <summary>
    /// Parallel to listImgAward: entry i of both lists belongs to the same falling award image, so
    /// they are always added and removed together.
    /// </summary>
    List<Tween> listTween;
    List<GameObject> listImgAward;
    /// <summary>
    /// Mission ids of the current pool; after LoadMissionItems, pool entry i matches the i-th new
    /// child of contentMissions.
    /// </summary>
    List<int> curMissionsPool;

    void OnEnable()
    {
        InitUi();
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    void InitUi()
    {
        UIBaseManager.UiInit(palMask, null);
        isSkiping = false;
        isRefreshinging = false;

        // Read on enable before any slide tween moves the panel, because the closing tweens return
        // to this y.
        posPalSkip = palPayForSkip.transform.localPosition;
        listTween = new List<Tween>();
        listImgAward = new List<GameObject>();

        // In this branch curMissionsPool is not loaded and no items are built; the list appears
        // when the cooldown ends and RefreshAfterUnlockCD regenerates the pool.
        if (CDManager.CheckChallengeInCD())
        {
            BeginRefreshChallengeCD();
        }
        else
        {
            curMissionsPool = MissionDataManager.GetCurMissionsPool();
            btmMissionCD.gameObject.SetActive(false);
            // An empty pool on entry gets a fresh batch and is re-read; if it is still empty,
            // LoadMissionItems shows txtAllMissionFinished.
            if (curMissionsPool.Count == 0)
            {
                MissionDataManager.GenerateBitchMission();
                curMissionsPool = MissionDataManager.GetCurMissionsPool();
            }
            LoadMissionItems();
        }

        UIBaseManager.ShowBanner();

        // Runs through a coroutine so the push check happens half a second after enable without
        // holding up InitUi.
        StartCoroutine(CheckPushDelay(0.5f));
    }

    IEnumerator CheckPushDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        buyEquipPush.CheckPush();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pruning of award images is skipped on a frame where Escape is pressed.
            UIBaseManager.EspaseProc();
        }
        else
        {
            // Manual index loop: i advances only when nothing was removed, so removal does not
            // skip an entry. Example with targets [null, img, null]: i=0 removes the first, the
            // list becomes [img, null], i stays 0; img is kept and i becomes 1; the last null is
            // removed and the loop ends.
            int i = 0;
            while (i < listTween.Count)
            {
                // Unity's overloaded equality makes a destroyed target compare equal to null; the
                // image at the same index is then destroyed and both entries are dropped.
                if (listTween[i].target == null)
                {
                    Destroy(listImgAward[i]);
                    listTween.RemoveAt(i);
                    listImgAward.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }

    void CheckShowAdvButton()
    {
        // Acts only when GameConfig.isTestData is true; otherwise the visibility of btnSkipAdv is
        // left as it was.
        if (!GameConfig.isTestData)
        {
            return;
        }

        int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
        // CanShowVideo returns an int where any nonzero value turns the button on; the same int is
        // what other methods pass on to ShowVideo.
        if (canShowVideo != 0)
        {
            btnSkipAdv.gameObject.SetActive(true);
        }
        else
        {
            btnSkipAdv.gameObject.SetActive(false);
        }
    }

    void LoadMissionItems()
    {
        if (curMissionsPool.Count == 0)
        {
            txtAllMissionFinished.SetActive(true);
        }
        else
        {
            txtAllMissionFinished.SetActive(false);
        }

        if (GameConfig.isTestData)
        {
            CheckShowAdvButton();
        }

        //find MissionItem
        for (int i = 0; i < contentMissions.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed during this
            // loop, and until then the old children still sit before the new ones in the content.
            GameObject oldItem = contentMissions.transform.GetChild(i).gameObject;
            Destroy(oldItem);
        }

        // The batch is reset before the new items register their animations with BatchAdd, and
        // BatchPlay runs once after every item has been added.
        SpriteFrameManager.ResetBatch();

        for (int i = 0; i < curMissionsPool.Count; i++)
        {
            GameObject item = Instantiate(missionItem);
            item.transform.SetParent(contentMissions.transform, false);
            MissionItemManager objBasic = item.GetComponent<MissionItemManager>();
            // The pool index is assigned before SetItemContent is called for the item.
            objBasic.SetMissionIdx(i);

            
            // Every missionItem instance needs an imgEffect child with a SpriteAnimation; if it is
            // missing, Find or GetComponent returns null and this line throws.
            SpriteAnimation spriteAnimaiton = item.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
            spriteAnimaiton.InitSpriteFrame(SpriteFrameManager.missionTargetFrame, true, 15, 1f);
            SpriteFrameManager.BatchAdd(spriteAnimaiton);
            objBasic.SetItemContent();
        }
        SpriteFrameManager.BatchPlay();
    }

    IEnumerator InitMissionEffectDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        for (int i = 0; i < curMissionsPool.Count; i++)
        {

        }
    }

    void RefreshCompleteCount()
    {
        int allCount = MissionDataManager.GetMissionCount();
        // Completed count is the total minus the uncompleted ones, e.g. 10 missions with 3 left
        // shows "7/10".
        int comleteCount = allCount - MissionDataManager.GetUncompleteMissionCount();
        txtComplete.text = comleteCount.ToString() + "/" + allCount.ToString();
    }
    /// <summary>
    /// Gives every child except the one at index a consecutive index, so the remaining items line
    /// up with the pool once that entry is removed. Example: children 0–3 with index 1 become 0→0,
    /// 2→1, 3→2, while child 1 keeps its old index.
    /// </summary>
    public void ReOrderMissionItems(int index)
    {
        int order = 0;
        for (int i = 0; i < contentMissions.transform.childCount; i++)
        {
            if (index != i)
            {
                GameObject item = contentMissions.transform.GetChild(i).gameObject;
                MissionItemManager objBasic = item.GetComponent<MissionItemManager>();
                objBasic.SetMissionIdx(order);
                order++;
            }
        }
    }

    void AwardDiamondeforeMission()
    {
        // The diamond credit is applied at once; the prompt coroutine only shows it, starting from
        // this transform's local position.
        GameDataManager.ChangeDiamond(GameConfig.awardDiamPerMissionPool, true);

        Vector3 initPos = transform.localPosition;
        StartCoroutine(ShowAwardProcess(initPos, AwardType.diamond, GameConfig.awardDiamPerMissionPool));
    }
    public void BackToMainMenu()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    /// <summary>
    /// Clears the cooldown, generates a new pool and rebuilds the list; it is also called directly
    /// on non-release platforms, after the cooldown runs out, and from RefreshMissionsDelay.
    /// </summary>
    public void ReflushMissionsCallback()
    {
        CDManager.SetChallengeNoCd();
        MissionDataManager.GenerateBitchMission();
        curMissionsPool = MissionDataManager.GetCurMissionsPool();
        LoadMissionItems();
        CheckShowAdvButton();

        UmengTrack.Track(UmengTrack.TRACK_ID.MissionsRound, 0, "vedio_reflush", string.Empty, 0, 0);
    }

    public void ReflushMissionsFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnAdvForFlush.gameObject);
        CheckShowAdvButton();
    }

    public void RefreshChallengeFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnAdvForChallengeCD.gameObject);
        CheckShowAdvButton();
    }

    public void ShowReceiveReward()
    {
        //receivedReward
        Text txtReceivedReward = ResourceManager.CreateUiObj("txtGetReward").GetComponent<Text>();
        txtReceivedReward.transform.SetParent(transform, false);
        // The sequence scales the text from 0.1 to 1 over 0.5 seconds, then fades it out over 1.5
        // seconds, 2.0 seconds in total.
        Sequence sequence = DOTween.Sequence();
        txtReceivedReward.gameObject.SetActive(true);
        txtReceivedReward.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween scaleTween = txtReceivedReward.transform.DOScale(1.0f, 0.5f).SetUpdate(true).SetEase(Ease.OutBack);
        Tween scaleFade = txtReceivedReward.DOFade(0.0f, 1.5f).SetEase(Ease.InExpo);
        sequence.Append(scaleTween);
        sequence.Append(scaleFade);
        sequence.SetAutoKill();
        // The 2-second destroy delay equals the sequence's total length, so the text is removed
        // just as the fade ends.
        StartCoroutine(DeletetReceiveReward(txtReceivedReward.gameObject));
    }

    IEnumerator DeletetReceiveReward(GameObject txtGetReward)
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(txtGetReward);
    }

    public void ViewAdvForReflushMissions()
    {
        //check had advrecord
        List<int> misPool = MissionDataManager.GetCurMissionsPool();
        // Stays true only if no mission id in the pool has its bit set in MissionDataManager's
        // bitmaps; a single set bit skips the video and shows the received-reward text instead.
        bool isAllNotFinished = true;
        for (int i = 0; i < misPool.Count; i++)
        {
            if (BitMapManager.GetBitmap(MissionDataManager.GetBitMaps(), misPool[i]))
            {
                isAllNotFinished = false;
                break;
            }
        }

        if (isAllNotFinished)
        {
            //play vedio
            int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
            if (canShowVideo != 0)
            {
                // Release platforms play a video; other platforms refresh at once, but only when
                // CanShowVideo returned nonzero.
                if (GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease)
                {
                    GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForReflushMissionPool, this, canShowVideo);
                }
                else
                {
                    ReflushMissionsCallback();
                }
            }
            else
            {
                // With no video available, a prompt image appears 50 units right and 30 units
                // above the button and is destroyed after 3 seconds.
                Vector3 basicPos = btnAdvForFlush.transform.localPosition + new Vector3(50, 30, 0);
                Image imgReflushPrompt = UIBaseManager.ImageArrMoveUp("imgFlagProm", btnAdvForFlush.transform.parent, 50, true, basicPos);
                Destroy(imgReflushPrompt.gameObject, 3.0f);
            }
        }
        else
        {
            ShowReceiveReward();
        }
    }

    /// <summary>
    /// Freezes the layout so the other items keep their places while a removed item fades out.
    /// Invoke finds EnableContentGrid by its name string, so renaming that method stops the layout
    /// from ever being re-enabled.
    /// </summary>
    public void UnEnableContentGrid()
    {
        // The layout component is chosen by GameConfig.gameName, and the matching component must
        // exist on contentMissions or GetComponent returns null.
        if(GameConfig.gameName == "ArcheryBowMaster")
        {
            contentMissions.GetComponent<GridLayoutGroup>().enabled = false;
        }
        else
        {
            contentMissions.GetComponent<VerticalLayoutGroup>().enabled = false;
        }

        Invoke("EnableContentGrid", 0.6f);
    }

    void EnableContentGrid()
    {
        if (GameConfig.gameName == "ArcheryBowMaster")
        {
            contentMissions.GetComponent<GridLayoutGroup>().enabled = true;
        }
        else
        {
            contentMissions.GetComponent<VerticalLayoutGroup>().enabled = true;
        }

    }

    /// <summary>
    /// 通关任务奖励？
    /// </summary>
    public void AwardGoldEvent(int index)
    {
        StartCoroutine(AwardGoldOneByOne(index));
    }

    IEnumerator AwardGoldOneByOne(int index)
    {
        // Spawns 30 images, one per frame because of yield return null; the gold, exp and text
        // updates after the loop run only once the last image has spawned.
        int awardImgCount = 30;
        float flyDistance = Screen.height;
        // Integer division happens before the subtraction: a 1080-pixel-wide screen gives 540 − 10
        // = 530, so x offsets fall in [−530, 530].
        float posXRange = Screen.width / 2 - 10;

        MusicManager.PlaySoundWithEvent(SoundEvent.reward);

        // The mission is removed from the pool before BalanceMissionReward is called with the same
        // index.
        MissionDataManager.RemoveMissionAfterAward(index);

        int awardGold = GameLevTargetManager.BalanceMissionReward(index);

        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = Instantiate(imgAwardModel);
            imgAward.transform.SetParent(cvsMission.transform, false);
            float initPosX = Random.Range(-posXRange, posXRange);
            // The offset is added to the world position, unlike RecharStrenthSuccess, which
            // offsets the local position in screen-scaled units.
            imgAward.transform.position = imgAward.transform.position + new Vector3(initPosX, 0, 0);

            float time = Random.Range(0.3f, 0.8f);
            Tween tween = imgAward.GetComponent<Image>().rectTransform.DOMoveY(-10, time);
            tween.SetEase(Ease.Linear);
            // Registered at the same index in both lists so Update can destroy the image and drop
            // both entries together.
            listTween.Add(tween);
            listImgAward.Add(imgAward);
            yield return null;
        }

        GameDataManager.ChangeGold(awardGold, true);

        // Exp is floored after scaling, e.g. expMission 10 with a skill factor of 1.25 gives 12.
        GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expMission * EquipDataManager.GetPropAdd(PropType.skill)));

        // The level-up check runs after the exp change so it sees the new exp.
        GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>());

        txtGold.text = GameDataManager.gold.ToString();
        txtExp.text = GameDataManager.exp.ToString();

        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 3, string.Empty, string.Empty, awardGold, 0);
    }

    public void RecharSuccess(int index)
    {
        // Converts half the screen width in pixels into canvas units, e.g. width 1080 and
        // screenScale.x 0.5 give (540 − 10) / 0.5 = 1060.
        float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;
        float posYRange = -(Screen.height / 2 + 10) / GameDataManager.screenScale.y;

        // The amount is credited by awardType: 2 gives diamonds, 1 gives online gold, and 3 gives
        // strength plus the falling strength images. Any other type credits nothing, but exp is
        // still granted and the mission is still removed.
        int awardGold = GameLevTargetManager.BalanceMissionAward(index);

        GameDataManager.ChangeExp(Mathf.FloorToInt(GameConfig.expMission * EquipDataManager.GetPropAdd(PropType.skill)));
        txtExp.text = GameDataManager.exp.ToString();

        MusicManager.PlaySoundWithEvent(SoundEvent.reward);

        // The mission data must be read while index still points at it, because
        // RemoveMissionAfterAward at the end shifts the pool.
        GameLevData missionLevData = MissionDataManager.GetCurMissionData(index);
        MissionDataManager.CheckMissionFinish(missionLevData.id);
        if (missionLevData.awardType == 2)
        {
            GameDataManager.ChangeDiamond(awardGold, true);
        }
        else if (missionLevData.awardType == 1)
        {
            GameDataManager.ChangeGoldOnline(awardGold);
        }
        else if (missionLevData.awardType == 3)
        {
            GameDataManager.ChangeStrenth(awardGold);
            RechargeStrenthEvent();
        }

        MissionDataManager.RemoveMissionAfterAward(index);

        UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 3, string.Empty, string.Empty, awardGold, 0);
    }

    public void RechargeStrenthEvent()
    {
        StartCoroutine(RecharStrenthSuccess());
    }

    IEnumerator RecharStrenthSuccess()
    {
        // Spawns 50 images, one per frame; each is destroyed 0.1 seconds after its random 0.3–0.8
        // second fall ends, so none is tracked in listTween.
        int awardImgCount = 50;

        float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;

        for (int i = 0; i < awardImgCount; i++)
        {
            GameObject imgAward = Instantiate(imgStrenthModel);
            imgAward.transform.SetParent(cvsMission.transform, false);
            float initPosX = Random.Range(-posXRange, posXRange);
            imgAward.transform.localPosition = imgAward.transform.localPosition + new Vector3(initPosX, 0, 0);

            float time = Random.Range(0.3f, 0.8f);
            // Target local y is the negative screen height minus 30, e.g. −1950 on a
            // 1920-pixel-high screen.
            float posY = -Screen.height - 30;
            Tween tween = imgAward.GetComponent<Image>().rectTransform.DOLocalMoveY(posY, time);
            tween.SetEase(Ease.Linear);
            StartCoroutine(UIBaseManager.DestroyObjDelay(time + 0.1f, imgAward));
            yield return null;
        }
    }

    public void showAwardTicket(Vector3 initPos)
    {
        StartCoroutine(ShowAwardTicketProcess(initPos));
    }

    IEnumerator ShowAwardTicketProcess(Vector3 initPos)
    {
        // Waits one frame before creating the prompt, which is removed 1.5 seconds later.
        yield return null;
        Image btmTicket = UIBaseManager.ImageArrMoveUp("btmTicket", transform, 50, true, initPos);
        StartCoroutine(RemoveGmoAndGotoLoadingDelay(btmTicket.gameObject, 1.5f));
    }

    IEnumerator ShowAwardProcess(Vector3 initPos, AwardType type, int award)
    {
        yield return null;
        Image btmAward = UIBaseManager.AwardPromMoveUp(transform, 75, type, award, initPos);
        StartCoroutine(RemoveGmoAndGotoLoadingDelay(btmAward.gameObject, 1.5f));
        // Asks the top bar to refresh only the currency type that was awarded.
        topUiManager.RereshCurrencyDelay(type);
    }

    public IEnumerator DestroyObjDelay(float delay, GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        Destroy(obj);
    }

    /// <summary>
    /// The parameter named gameObject hides Component.gameObject, so this destroys the passed
    /// object, not this manager.
    /// </summary>
    IEnumerator RemoveGmoAndGotoLoadingDelay(GameObject gameObject, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        Destroy(gameObject);
    }


    void Compelete()
    {
        Debug.Log("tween compelete");
    }

    public void ShowSkipPal()
    {
        palPayForSkip.gameObject.SetActive(true);
        // Slides the panel to local y 0 over 0.5 seconds with an overshooting ease, with the
        // mission mask shown behind it.
        Tween tween = palPayForSkip.rectTransform.DOLocalMoveY(0, 0.5f);
        tween.SetEase(Ease.OutBack);
        palMaskMission.gameObject.SetActive(true);

        int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
        if (canShowVideo != 0)
        {
            // The video button under palButton is shown only when CanShowVideo returns nonzero.
            palPayForSkip.transform.Find("palButton").Find("btnSkipAdv").gameObject.SetActive(true);
        }
        else
        {
            palPayForSkip.transform.Find("palButton").Find("btnSkipAdv").gameObject.SetActive(false);
        }
    }

    public void ClickSkipYes()
    {
        if (isSkiping)
        {
            return;
        }
        isSkiping = true;
        StartCoroutine(RestroeSkipDelay(2.0f));

        // Deducts GameConfig.skipDimondNeed through ChangeGoldOnline, whose bool result decides
        // between skipping now and opening the diamond shop.
        if (GameDataManager.ChangeGoldOnline(-GameConfig.skipDimondNeed))
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
            topUiManager.ReflushGold();
            ViewAdvForSkipMissionCallback();
        }
        else
        {
            topUiManager.ClickDiamondShop();
        }
    }

    public void ClickSkipViewAdv()
    {
        if (isSkiping)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        isSkiping = true;
        StartCoroutine(RestroeSkipDelay(2.0f));
        // On non-release platforms the skip completes at once with no video.
        if (GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease)
        {
            int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForSkipMission, this, canShowVideo);
        }
        else
        {
            ViewAdvForSkipMissionCallback();
        }
    }

    public void ViewAdvForSkipMissionCallback()
    {
        // Order matters: the data is read and marked finished, then the other items are renumbered
        // before the pool entry is removed, so their indices match the shortened pool.
        GameLevData missionData = MissionDataManager.GetCurMissionData(curIndex);
        MissionDataManager.FinishOneMission(missionData.id);
        ReOrderMissionItems(curIndex);
        MissionDataManager.RemoveMissionAfterAward(curIndex);
        UnEnableContentGrid();
        txtGold.text = GameDataManager.gold.ToString();
        // GetChild(curIndex) still finds the skipped item because only mission indices were
        // changed, not sibling order.
        GameObject missionObj = contentMissions.transform.GetChild(curIndex).gameObject;
        missionObj.GetComponent<MissionItemManager>().DeleteAfterFadeOut();
        Tween tween = palPayForSkip.rectTransform.DOLocalMoveY(posPalSkip.y, 0.5f);
        tween.SetEase(Ease.InBack);
        palMaskMission.gameObject.SetActive(false);
        // Run after the pool shrinks, so an emptied pool leads to either a regeneration or the
        // cooldown.
        CheckRefreshMission();

        UmengTrack.Track(UmengTrack.TRACK_ID.Missions, 0, "skip", missionData.umengID, 0, 0);

        SpriteFrameManager.BatchPlay();

        CheckShowAdvButton();
        // SkipAMission is recorded last, after the UI and pool are updated.
        MissionDataManager.SkipAMission();
    }

    public void SkipMissionFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnSkipAdv.gameObject);
        CheckShowAdvButton();
    }

    IEnumerator RestroeSkipDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isSkiping = false;
    }

    public void ClickSkipNo()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // The panel is only slid back, not deactivated; ShowSkipPal activates it again and slides
        // it up.
        Tween tween = palPayForSkip.rectTransform.DOLocalMoveY(posPalSkip.y, 0.5f);
        tween.SetEase(Ease.InBack);
        palMaskMission.gameObject.SetActive(false);

        SpriteFrameManager.BatchPlay();
    }

    void SelectButton(Button btn)
    {
        // The button must have imgSelect, imgNameSelect and imgMarkSelect children, otherwise Find
        // returns null and this throws.
        btn.transform.Find("imgSelect").gameObject.SetActive(true);
        btn.transform.Find("imgNameSelect").gameObject.SetActive(true);
        btn.transform.Find("imgMarkSelect").gameObject.SetActive(true);
    }

    void CancleSelectButton(Button btn)
    {
        btn.transform.Find("imgSelect").gameObject.SetActive(false);
        btn.transform.Find("imgNameSelect").gameObject.SetActive(false);
        btn.transform.Find("imgMarkSelect").gameObject.SetActive(false);
    }

    public void ClickBtnReflushBegan()
    {
        UIBaseManager.MakeBtnScale(btnAdvForFlush, true);
    }

    public void ClickBtnReflushCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdvForFlush, false);
    }

    public void ClickBtnReflush()
    {
        // Unlike ViewAdvForReflushMissions, there is no bitmap check and no platform check here;
        // no video only shows the failure prompt.
        int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
        if (canShowVideo != 0)
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForReflushMissionPool, this, canShowVideo);
        }
        else
        {
            UIBaseManager.PromptViewAdvFailed(btnAdvForFlush.gameObject);
        }
    }

    public IEnumerator RefreshMissionsDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ReflushMissionsCallback();
    }

    public void CheckRefreshMission()
    {
        // Empty pool with completed count at or above prepMissionCount starts the cooldown panel
        // after 1.5 seconds (e.g. prepMissionCount 3 with 3 completed). An empty pool below that
        // count gets a new pool after 2 seconds. A non-empty pool replays the target animations
        // after 1.5 seconds.
        if (MissionDataManager.GetCurMissionsPool().Count == 0)
        {
            if (MissionDataManager.GetCompleteCount() >= GameConfig.prepMissionCount)
            {
                CDManager.SetChallengeCd();
                StartCoroutine(ShowChallengeCD(1.5f));
            }
            else
            {
                StartCoroutine(RefreshMissionsDelay(2.0f));
            }
        }
        else
        {
            StartCoroutine(RepalyMissionTargetDelay(1.5f));
        }
    }
    void RefreshChallengeCdTime()
    {
        // Displays CDManager's remaining-time text in btmCD/txtCd.
        btmMissionCD.transform.Find("btmCD").Find("txtCd").GetComponent<Text>().text = CDManager.GetChanllengeCdTime();
    }

    IEnumerator ShowChallengeCD(float delay)
    {
        yield return new WaitForSeconds(delay);
        BeginRefreshChallengeCD();
    }
    void BeginRefreshChallengeCD()
    {
        btmMissionCD.gameObject.SetActive(true);
        // Both refresh-by-video buttons follow video availability when the panel opens; they are
        // not rechecked while the countdown runs.
        int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
        if (canShowVideo != 0)
        {
            btnAdvForFlush.gameObject.SetActive(true);
            btmMissionCD.transform.Find("btnRefreshWithAdv").gameObject.SetActive(true);
        }
        else
        {
            btnAdvForFlush.gameObject.SetActive(false);
            btmMissionCD.transform.Find("btnRefreshWithAdv").gameObject.SetActive(false);
        }

        RefreshChallengeCdTime();
        StartCoroutine(CheckChallengeCD(0.5f));
    }

    public void RefreshAfterUnlockCD()
    {
        btmMissionCD.gameObject.SetActive(false);
        ReflushMissionsCallback();
    }

    /// <summary>
    /// Each pass updates the text and starts a new copy of itself 0.5 seconds later, until the
    /// cooldown runs out and RefreshAfterUnlockCD hides the panel and regenerates the pool.
    /// Deactivating the object stops the chain, and InitUi restarts it on the next enable if
    /// CDManager still reports the cooldown.
    /// </summary>
    IEnumerator CheckChallengeCD(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (CDManager.CheckChallengeInCD())
        {
            RefreshChallengeCdTime();
            StartCoroutine(CheckChallengeCD(0.5f));
        }
        else
        {
            RefreshAfterUnlockCD();
        }
    }

    public void ClickBtnPayRefresh()
    {
        if (isRefreshinging)
        {
            return;
        }
        isRefreshinging = true;
        StartCoroutine(UnlockRefreshFlag(1.5f));
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // Deducts GameConfig.chalengeRefreshPay diamonds; on success the cooldown ends at once,
        // because RefreshAfterUnlockCD leads to ReflushMissionsCallback clearing it.
        bool IsChangeDiamondSuccess = GameDataManager.ChangeDiamond(-GameConfig.chalengeRefreshPay, true);
        if (IsChangeDiamondSuccess)
        {
            topUiManager.ReflushDiamond();
            RefreshAfterUnlockCD();
        }
        else
        {
            topUiManager.ClickDiamondShop();
        }
    }

    public void ClickBtnAdvRefresh()
    {
        if (isRefreshinging)
        {
            return;
        }
        isRefreshinging = true;
        StartCoroutine(UnlockRefreshFlag(1.5f));
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // The video is requested on every platform here, and the flag blocks repeat clicks for 1.5
        // seconds.
        int canShowVideo = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForChallengeCD, this, canShowVideo);
    }

    IEnumerator UnlockRefreshFlag(float delay)
    {
        yield return new WaitForSeconds(delay);
        isRefreshinging = false;
    }

    IEnumerator RepalyMissionTargetDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        SpriteFrameManager.BatchPlay();
    }

    public void CheckHasLevupEvent()
    {
        GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>());
    }

    public void ClickBtnPayChallengeCDBegan()
    {
        UIBaseManager.MakeBtnScale(btnPayForChallengeCD, true);
    }

    public void ClickBtnPayChallengeCDCancle()
    {
        UIBaseManager.MakeBtnScale(btnPayForChallengeCD, false);
    }

    public void ClickBtnAdvChallengeCDBegan()
    {
        UIBaseManager.MakeBtnScale(btnAdvForChallengeCD, true);
    }

    public void ClickBtnAdvChallengeCDCancle()
    {
        UIBaseManager.MakeBtnScale(btnAdvForChallengeCD, false);
    }

    public void GotoGame()
    {
        //reSet distvalue
        GameLevTargetManager.ResetTargetData();
        string levName = "Loading";
        SceneOperator.GotoScene(levName);
    }

    /// <summary>
    /// 检查当前等级能力是否满足关卡要求
    /// </summary>
    public bool CheckPowerEnough()
    {
        GameLevData curData = GameDataManager.GetGameLevData();

        // The power limit comes from the current level's distBridle, and CheckMeetEquipLimit's
        // result is returned as is.
        int value = EquipDataManager.GetEquipPowerLimit(curData.distBridle);
        if (UIBaseManager.CheckMeetEquipLimit(value, this))
        {
            return true;
        }

        return false;
    }
}
