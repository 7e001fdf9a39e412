/*
 * Builds and runs the daily-task panel. Each time the object is enabled, it rebuilds one row per
 * ordinary task from DailyDataManager, sets up the bottom bonus block and updates the badge that
 * counts claimable rewards. Row claims go through ClickBtnReceive. Gold and diamonds are credited
 * at once. Chests are either granted locally when offline, or sent as an "rdc" message whose ack
 * or timeout callback finishes the claim. The bonus goes through ClickAllComplete, guarded by
 * isReceiveAll, into the same chest path. curIndex is shared state: it must hold the claimed
 * position before ReceiveAward or ReceiveAChest runs, because the callbacks and ShowReceiveChest
 * read it instead of taking an index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

/**
 * 每日UI
 **/
public class DailyUi : MonoBehaviour
{
    /// <summary>
    /// Root of the bonus block. LoadTotal, RefreshTotal and the effect methods find btnReceive,
    /// imgComplete and their children under it by name, so renaming those children in the prefab
    /// breaks the lookups.
    /// </summary>
    public Image comleteCond;

    /// <summary>
    /// Parent of the generated rows. Child order equals show index, which RefreshAfterReceive
    /// relies on when it calls GetChild(curIndex).
    /// </summary>
    public GameObject dailyContent;

    /// <summary>
    /// Position being claimed. ClickAllComplete sets it to dailyCount - 1, one past the last row,
    /// so RefreshAfterReceive's row update is skipped for that value.
    /// </summary>
    public int curIndex;

    public TopUiManager topUiManager;
    public BottomManager bottomManager;

    /// <summary>
    /// Set once a bonus claim starts and cleared again if the claim fails or times out, so only one
    /// bonus request runs at a time.
    /// </summary>
    protected bool isReceiveAll = false;
    protected int showReceiveCount;

    /// <summary>
    /// Rebuilds the whole panel every time it is shown, so progress made while it was hidden
    /// appears.
    /// </summary>
    private void OnEnable()
    {
        InitUi();
    }

    private void InitUi()
    {
        UIBaseManager.UiInit(null,null);
        ReLoad();

        RefreshCanReceiveCountCount();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }

    /**
     * 刷新
     */
    public void ReLoad()
    {
        // The show order is reset before rows and totals are built, because LoadItem and the claim
        // methods read data by show index through GetDailyDataShow and GetShowTaskStatus.
        DailyDataManager.ResetDailyShowOrder();
        LoadItems();
        curIndex = 0;
        LoadTotal();

        // ItemsFlyInOneByOne animates whatever rows are children of dailyContent when it runs.
        StartCoroutine(ItemFlyOutDelay(0f));
    }

    private IEnumerator ItemFlyOutDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ItemsFlyInOneByOne();
    }

    /**
     * 清理
     **/
    public void ClearItemContents()
    {
        // Destroy only takes effect at the end of the frame, so childCount and the GetChild
        // indices stay valid for the whole loop.
        int i = 0;
        int itemCount = dailyContent.transform.childCount;
        while (i < itemCount)
        {
            Destroy(dailyContent.transform.GetChild(i).gameObject);
            i++;
        }
    }

    /**
     * 加载关卡块
     */
    private void LoadItems()
    {
        ClearItemContents();
        StartCoroutine(LoadItemsDelay());
    }

    private IEnumerator LoadItemsDelay()
    {
        // Waiting one frame lets the rows destroyed by ClearItemContents disappear before the new
        // rows are added, so they do not mix with the old ones.
        yield return null;

        // Builds one row fewer than dailyCount. LoadTotal and RefreshTotal count the bonus against
        // dailyCount - 1 ordinary tasks, and the bonus entry is shown in comleteCond instead.
        for (int k = 0; k < DailyDataManager.dailyCount - 1; k++)
        {
            LoadItem(k);
        }
    }

    private void LoadItem(int index)
    {
        // The row prefab must contain dailyItemShow with the children txtDesc, btnReceive, btnGo,
        // imgComplete, award and percent, all found by name below.
        GameObject item = ResourceManager.CreateUiObj("dailyItem");
        item.transform.SetParent(dailyContent.transform, false);

        // The row keeps a reference to this panel and its show index.
        item.GetComponent<DailyItem>().dailyUi = this;
        item.GetComponent<DailyItem>().index = index;


        DailyData dailyData = DailyDataManager.GetDailyDataShow(index);

        Image dailyItemShow = item.transform.Find("dailyItemShow").GetComponent<Image>();
        Text txtDesc = dailyItemShow.transform.Find("txtDesc").GetComponent<Text>();
        txtDesc.text = DescManager.GetInstance().ParseDescString(dailyData.desc, dailyData.passdata, dailyData.conddata);

        Button btnReceive = dailyItemShow.transform.Find("btnReceive").GetComponent<Button>();
        Button btnGo = dailyItemShow.transform.Find("btnGo").GetComponent<Button>();
        Image imgComplete = dailyItemShow.transform.Find("imgComplete").GetComponent<Image>();

        TaskStatus taskStatus = DailyDataManager.GetShowTaskStatus(index);

        SetAwardInfo(dailyItemShow.gameObject, dailyData, taskStatus);

        GameObject percent = dailyItemShow.transform.Find("percent").gameObject;
        Slider sldPercent = percent.transform.Find("sldPercent").GetComponent<Slider>();
        int count = DailyDataManager.GetCompPercetCount(dailyData.task);
        // Progress as a fraction: 3 done out of a passdata of 5 gives a slider value of 0.6 and
        // the text "3/5".
        sldPercent.value = (float)Mathf.Floor(count) / (float)Mathf.Floor(dailyData.passdata);

        Text percentCount = percent.transform.Find("txtPercent").GetComponent<Text>();
        percentCount.text = count + "/" + dailyData.passdata;

        // completed shows the receive button, notComplete hides all three controls, and any other
        // status shows the complete stamp. SetItemGo afterwards has the final say on btnGo.
        if (taskStatus == TaskStatus.completed)
        {
            btnReceive.gameObject.SetActive(true);
            imgComplete.gameObject.SetActive(false);
        }
        else if (taskStatus == TaskStatus.notComplete)
        {
            btnGo.gameObject.SetActive(false);
            btnReceive.gameObject.SetActive(false);
            imgComplete.gameObject.SetActive(false);
        }
        else
        {
            btnReceive.gameObject.SetActive(false);
            imgComplete.gameObject.SetActive(true);
        }

        SetItemGo(btnGo, dailyData, taskStatus);
    }

    private void SetItemGo(Button btnGo, DailyData dailyData, TaskStatus status)
    {
        // These task types never offer a go button, whatever their status.
        if (dailyData.task == TaskType.aboveRing ||
            dailyData.task == TaskType.hitEye ||
            dailyData.task == TaskType.shootAtRing ||
            dailyData.task == TaskType.viewVideo ||
            dailyData.task == TaskType.winGameTimes ||
            dailyData.task == TaskType.completeDaily)
        {
            btnGo.gameObject.SetActive(false);
            return;
        }

        // For all other types, the button appears only for an unfinished task that IsMultiGo
        // allows.
        if (status == TaskStatus.completed)
        {
            btnGo.gameObject.SetActive(false);
        }
        else if (status == TaskStatus.notComplete)
        {
            if (IsMultiGo(dailyData))
            {
                btnGo.gameObject.SetActive(true);
            }
            else
            {
                btnGo.gameObject.SetActive(false);
            }
        }
        else
        {
            btnGo.gameObject.SetActive(false);
        }
    }

    private bool IsMultiGo(DailyData dailyData)
    {
        // Training tasks always return true. Other tasks return false when the game runs online
        // with no network, or when the task's classic or rush mode is still locked (flag 0).
        if (dailyData.task != TaskType.trainningChest && dailyData.task != TaskType.completeTraining)
        {
            if (GameConfig.isOnline && Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }

            if (dailyData.task == TaskType.classicTotal || dailyData.task == TaskType.completeClassic)
            {
                if (GameDataManager.isUnlockClassic == 0)
                {
                    return false;
                }
            }

            if (dailyData.task == TaskType.rushBurstCount || dailyData.task == TaskType.completeRush || dailyData.task == TaskType.rushTotal)
            {
                if (GameDataManager.isUnlockRush == 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /**
     * 关卡块飞入
     **/
    private void ItemsFlyInOneByOne()
    {
        int childSize = dailyContent.transform.childCount;
        for (int k = 0; k < childSize; k++)
        {
            // Staggers the rows by 0.2 s each, so the row at k = 4 starts flying in from the right
            // after 0.8 s.
            float delay = 0.2f * k;
            GameObject item = dailyContent.transform.GetChild(k).Find("dailyItemShow").gameObject;
            StartCoroutine(UIBaseManager.FlyInItemFromRightDelay(delay, item));
        }
    }

    /**
     * 关闭特效
     */
    private void HideAllCompleteEffect()
    {
        // Turns off the bonus button's sprite animation, golden effect and award image.
        // ShowAllCompleteEffect turns them back on and restarts the animation.
        Button btnReceive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();

        SpriteAnimation imgEffect = btnReceive.transform.Find("imgEffect").GetComponent<SpriteAnimation>();

        GameObject golden = btnReceive.transform.Find("imgAward").Find("chest_effect_golden").gameObject;
        Image imgAward = btnReceive.transform.Find("imgAward").GetComponent<Image>();

        imgEffect.gameObject.SetActive(false);

        golden.SetActive(false);
        imgAward.gameObject.SetActive(false);
    }

    /**
     * 显示领取特效
     */
    private void ShowAllCompleteEffect()
    {
        Button btnReceive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();

        SpriteAnimation imgEffect = btnReceive.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
        GameObject golden = btnReceive.transform.Find("imgAward").Find("chest_effect_golden").gameObject;
        Image imgAward = btnReceive.transform.Find("imgAward").GetComponent<Image>();

        imgAward.gameObject.SetActive(true);
        imgEffect.gameObject.SetActive(true);
        imgEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1.0f);
        imgEffect.play();
        golden.SetActive(true);
    }

    /**
    * 加载总计
    */
    protected virtual void LoadTotal()
    {
        // The bonus block has three states. For example, with dailyCount 6: 6 received shows the
        // stamp and disables the button. 5 received enables the button with its animated award.
        // Any other count, such as 3, writes "3/5" and keeps the button disabled. The count text
        // is written only in that last case.
        Button btnRecive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();
        Image imgComplete = comleteCond.transform.Find("imgComplete").GetComponent<Image>();

        SpriteAnimation imgEffect = btnRecive.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
        GameObject golden = btnRecive.transform.Find("imgAward").Find("chest_effect_golden").gameObject;
        Image imgAward = btnRecive.transform.Find("imgAward").GetComponent<Image>();

        int recivedCount = DailyDataManager.GetReceiveCount();
        Text compCount = btnRecive.transform.Find("btmPercent").Find("txtCompleteCount").GetComponent<Text>();

        if (recivedCount == DailyDataManager.dailyCount)
        {
            imgComplete.gameObject.SetActive(true);

            imgAward.gameObject.SetActive(false);
            btnRecive.interactable = false;

            imgEffect.gameObject.SetActive(false);
            golden.SetActive(false);
        }
        else if (recivedCount == DailyDataManager.dailyCount - 1)
        {
            imgComplete.gameObject.SetActive(false);
            btnRecive.interactable = true;

            imgAward.gameObject.SetActive(true);
            imgEffect.gameObject.SetActive(true);
            imgEffect.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1.0f);
            imgEffect.play();
            golden.SetActive(true);
        }
        else
        {
            compCount.text = recivedCount + "/" + (DailyDataManager.dailyCount - 1);

            imgComplete.gameObject.SetActive(false);
            btnRecive.interactable = false;

            imgAward.gameObject.SetActive(true);
            imgEffect.gameObject.SetActive(false);
            golden.SetActive(false);
        }
    }

    private void SetAwardInfo(GameObject parent, DailyData data, TaskStatus taskStatus)
    {
        GameObject award = parent.transform.Find("award").gameObject;

        Image imgAward;

        // Only the first award entry (index 0) is displayed. Its type picks which of three image
        // objects is used.
        if (data.awtype[0] == AwardType.chest)
        {
            imgAward = award.transform.Find("imgAwardChest").GetComponent<Image>();
        }
        else if (data.awtype[0] == AwardType.diamond)
        {
            imgAward = award.transform.Find("imgAwardDimon").GetComponent<Image>();
        }
        else
        {
            imgAward = award.transform.Find("imgAward").GetComponent<Image>();
        }

        imgAward.gameObject.SetActive(true);

        GameObject imgLight = award.transform.Find("light").gameObject;

        // The light is activated in both branches; only a completed task also starts its rotation.
        if (taskStatus == TaskStatus.completed)
        {
            imgLight.SetActive(true);
            imgLight.GetComponent<RotationZLoop>().StartMoveLater();
        }
        else
        {
            imgLight.SetActive(true);
        }

        // The sprite is loaded from the Resources path that ResourceManager builds from the award
        // type and id. A missing asset leaves the sprite null through the as-cast.
        imgAward.sprite = Resources.Load(ResourceManager.GetAwardTypePath(data.awtype[0], data.awId[0]), typeof(Sprite)) as Sprite;

        Text txtAward = award.transform.Find("txtAward").GetComponent<Text>();
        txtAward.text = data.award[0].ToString();
    }

    /**
     * 点击每个领取按钮
     */
    public void ClickBtnReceive(int index)
    {
        // curIndex is set first because ReceiveAward, ReceiveAChest and the chest callbacks all
        // read it.
        this.curIndex = index;

        DailyData dailyData = DailyDataManager.GetDailyDataShow(curIndex); ;

        ReceiveAward(dailyData);
        // A chest claim online is refreshed at this point before the server replies, and again
        // in its callback.
        RefreshAfterReceive();
    }

    private void RefreshAfterReceive()
    {
        // Only real rows (index below dailyCount - 1) are updated: the receive button is hidden
        // and the stamp appears after 0.3 s. The bonus block and the badge are refreshed in every
        // case.
        if (curIndex < DailyDataManager.dailyCount - 1)
        {
            GameObject item = dailyContent.transform.GetChild(curIndex).gameObject;
            GameObject itemShow = item.transform.Find("dailyItemShow").gameObject;
            Button btnReceive = itemShow.transform.Find("btnReceive").GetComponent<Button>();
            btnReceive.gameObject.SetActive(false);

            StartCoroutine(ShowCompleteDelay(0.3f, itemShow));
        }

        RefreshTotal();
        RefreshCanReceiveCountCount();
    }

    /**
    * 点击前去完成
    */
    public void ClickBtnGo(int index)
    {
        this.curIndex = index;
        DailyData dailyData = DailyDataManager.GetDailyDataShow(index);
        GameObject item = dailyContent.transform.GetChild(index).gameObject;
        GameObject itemShow = item.transform.Find("dailyItemShow").gameObject;
    }

    /**
     * 领取奖励
     */
    protected void ReceiveAward(DailyData data)
    {
        // Gold and diamonds are credited and the task is marked received at once. The claim is
        // reported to analytics, then a particle and a currency fly-down animation play.
        if (data.awtype[0] == AwardType.gold)
        {
            GameDataManager.ChangeGoldOnline(data.award[0]);
            DailyDataManager.ReceiveTask(curIndex);
            UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 4, string.Empty, string.Empty, data.award[0], 0);
            CreateGetMoneyParticle();
            BuyCurrencySuccessEvent(this.goldModel);
        }
        else if (data.awtype[0] == AwardType.diamond)
        {
            //鑽石獎入庫，並給玩家一個顯示
            GameDataManager.ChangeDiamondOnline(data.award[0]);
            DailyDataManager.ReceiveTask(curIndex);
            UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem, 4, "diamond", string.Empty, data.award[0], 1);
            CreateGetMoneyParticle();
            BuyCurrencySuccessEvent(this.dimondModel);
        }
        else if (data.awtype[0] == AwardType.chest)
        {
            // A chest takes the network path, with this class's per-row ack and timeout callbacks.
            ReceiveAChest(data, ShowReceiveChestCallback, ShowReceiveChestTimeoutCallback);
        }
    }

    private void ReceiveAChest(DailyData data, Action<NetAckData> ack, Action timeout)
    {
        // Offline: the chest is granted, curIndex is marked received and the chest dialog opens
        // immediately, and neither callback runs. Online: the chest awards are generated, then
        // "rdc" is sent with a 15 s timeout and a waiting indicator is shown. The task is marked
        // only in the ack callback.
        if (!GameConfig.isOnline)
        {
            GameChestDataManager.GetInstance().GiveAChest(data.awId[0], GameDataManager.GetMultiStage());
            DailyDataManager.ReceiveTask(curIndex);
            ShowReceiveChest();
        }
        else
        {
            GameChestDataManager.GetInstance().GeneralChestAwards(data.awId[0], GameDataManager.GetMultiStage());
            NetManager.GetInstance().SendMsgToWs("rdc", ack, timeout, 15f, 0);
            UIBaseManager.ShowNetWaiting();
        }
    }

    /**
     * 显示领取奖励的回调
     */
    private void ShowReceiveExtalChestCallback(NetAckData ackData)
    {
        // Closes the waiting indicator before checking the result, so it is dismissed on both
        // outcomes.
        UIBaseManager.OverNetWaiting();

        if (ackData.code == ServerRetCode.success)
        {
            // The bonus is marked as received only after the server confirms; on failure it stays
            // unclaimed and isReceiveAll is cleared so it can be claimed again.
            DailyDataManager.SetAllReceive();
            ShowReceiveExalChest();
            RefreshAferReceiveAll();
        }
        else
        {
            isReceiveAll = false;
            ShowRewardChestFailed();
        }
    }

    private void RefreshAferReceiveAll()
    {
        Button btnRecive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();
        // Stamps the bonus block after 0.1 s, turns off its effects and updates the claimable
        // badge.
        StartCoroutine(ShowCompleteDelay(0.1f, comleteCond.gameObject));
        HideAllCompleteEffect();

        RefreshCanReceiveCountCount();
    }

    /**
    * 显示领取奖励的回调
    */
    private void ShowReceiveChestCallback(NetAckData ackData)
    {
        // On success, marks the row at curIndex, opens its chest dialog and refreshes the row. On
        // failure, only the failure popup is shown and isReceiveAll is left as it was.
        UIBaseManager.OverNetWaiting();

        if (ackData.code == ServerRetCode.success)
        {
            DailyDataManager.ReceiveTask(curIndex);
            ShowReceiveChest();
            RefreshAfterReceive();
        }
        else
        {
            ShowRewardChestFailed();
        }
    }

    /**
     * 超时的回调
     */
    private void ShowReceiveChestTimeoutCallback()
    {
        // Both the row path and the bonus path share this timeout handler, so it also clears
        // isReceiveAll.
        UIBaseManager.OverNetWaiting();
        isReceiveAll = false;
        ShowRewardChestFailed();
    }

    /*
     * 显示领取宝箱奖励失败
     */
    private void ShowRewardChestFailed()
    {
        // Shows the shared popup for a failed chest reward.
        GameObject lastBorder = UIBaseManager.PushANewBorder("common/showRewardFailedBorder", null, BorderShowMode.scaleUp, null);
    }

    /**
     * 显示领取的宝箱
     */
    private void ShowReceiveChest()
    {
        // Reads the chest id from the row at curIndex. When the dialog reports the chest as
        // received, ReceiveAdvGiftCallback refreshes the top bar's gold and diamonds.
        DailyData dailyData = DailyDataManager.GetDailyDataShow(curIndex);

        GameObject lastBorder = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", null, BorderShowMode.appear, null);

        ChestAwardShow dialog = lastBorder.transform.GetComponent<ChestAwardShow>();
        dialog.receiveChestAward += new ChestAwardShow.ReceiveChestAwardEventHandler(ReceiveAdvGiftCallback);
        dialog.Init(dailyData.awId[0], GameDataManager.GetMultiStage(), true);
    }

    private void ShowReceiveExalChest()
    {
        // The bonus chest is looked up by the completeDaily task type, not by index.
        DailyData dailyData = DailyDataManager.GetDailyDataWithType(TaskType.completeDaily);

        GameObject lastBorder = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", null, BorderShowMode.appear, null);

        ChestAwardShow dialog = lastBorder.transform.GetComponent<ChestAwardShow>();
        dialog.receiveChestAward += new ChestAwardShow.ReceiveChestAwardEventHandler(ReceiveAdvGiftCallback);
        dialog.Init(dailyData.awId[0], GameDataManager.GetMultiStage(), true);
    }

    private void ReceiveAdvGiftCallback(object sender, System.EventArgs e)
    {
        topUiManager.ReflushGold();
        topUiManager.ReflushDiamond();
    }

    protected void BuyCurrencySuccessEvent(GameObject imgAwardModel)
    {
        // The top bar currency is refreshed 0.8 s later, while DimondsFlyDown on this object
        // animates the given model under the parent. That component must be present on the same
        // object.
        StartCoroutine(RefreshResultDelay(0.8f));
        this.transform.GetComponent<DimondsFlyDown>().StartMove(imgAwardModel, this.transform.parent);
    }

    protected virtual IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Both currencies are refreshed, whichever one was awarded.
        topUiManager.RereshCurrencyDelay(AwardType.gold);
        topUiManager.RereshCurrencyDelay(AwardType.diamond);
    }

    protected void CreateGetMoneyParticle()
    {
        // The particle is parented next to this panel and destroyed after 3 s.
        GameObject tx_iapmoney = ResourceManager.CreateParticle("archerystars/tx_iapmoney");
        tx_iapmoney.transform.SetParent(this.transform.parent, false);
        Destroy(tx_iapmoney, 3.0f);
    }

    private IEnumerator AwardDelay(float delay, GameObject srcObj, GameObject targetObj)
    {
        yield return new WaitForSeconds(delay);
        UIBaseManager.CloneFlyToTargetObj(srcObj, targetObj, this, 0.8f, true);
    }

    private IEnumerator ShowCompleteDelay(float delay,GameObject itemShow)
    {
        yield return new WaitForSeconds(delay);

        // Finds imgComplete under the given object: dailyItemShow for a row, or comleteCond for
        // the bonus.
        Image imgComplete = itemShow.transform.Find("imgComplete").GetComponent<Image>();
        UIBaseManager.ShowAndScaleDown(imgComplete.gameObject,0.2f);
    }

    /**
     * 刷新总计
     */
    protected virtual void RefreshTotal()
    {
        // Writes the "received/total" text, then decides by the completeDaily task state instead
        // of the counts used in LoadTotal. The button is enabled with its effects shown only when
        // that task is complete.
        Button btnRecive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();

        int recivedCount = DailyDataManager.GetReceiveCount();
        Text compCount = btnRecive.transform.Find("btmPercent").Find("txtCompleteCount").GetComponent<Text>();
        compCount.text = recivedCount + "/" + (DailyDataManager.dailyCount - 1);

        btnRecive.transform.Find("imgEffect").gameObject.SetActive(false);

        if (DailyDataManager.CheckCompleteTask(TaskType.completeDaily))
        {
            btnRecive.interactable = true;

            ShowAllCompleteEffect();
        }
        else
        {
            btnRecive.interactable = false;
            HideAllCompleteEffect();
        }
    }

    /**
     * 一键领取
     **/
    public virtual void ClickAllComplete()
    {
        // Ignores clicks while a bonus claim is already running.
        if (isReceiveAll)
        {
            return;
        }

        // Points curIndex past the rows, at the bonus entry's position, because ReceiveAChest's
        // offline branch marks and shows the entry at curIndex.
        this.curIndex = DailyDataManager.dailyCount - 1;
        isReceiveAll = true;

        DailyData dailyData = DailyDataManager.GetDailyDataWithType(TaskType.completeDaily);
        ReceiveAChest(dailyData, ShowReceiveExtalChestCallback, ShowReceiveChestTimeoutCallback);
    }

    /**
     * 隐藏自己
     */
    public void HideSelf()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新可领取的计数
    /// </summary>
    public void RefreshCanReceiveCountCount()
    {
        // Hides the badge when nothing can be claimed; otherwise shows the number of claimable
        // rewards.
        int canceiveCount = DailyDataManager.GetCanReceiveCount();

        if (canceiveCount == 0)
        {
            imgReceive.gameObject.SetActive(false);
        }
        else
        {
            imgReceive.gameObject.SetActive(true);

            Text txtCount = imgReceive.transform.Find("txtCount").GetComponent<Text>();
            txtCount.text = canceiveCount.ToString();
        }
    }

    /// <summary>
    /// Badge with a txtCount child. goldModel and dimondModel are the objects flown down after a
    /// gold or diamond claim.
    /// </summary>
    public Image imgReceive;
    public GameObject goldModel;
    public GameObject dimondModel;
}
