/*
 * Builds and runs the achievement list: one item prefab per in-use achievement type under
 * achieveContent, created in AchievementDataManager's order, so child index, item index and type
 * order all match. Reload resets state and rebuilds the list one frame after clearing it, then
 * starts a staggered fly-in. A claim goes through ClickBtnReceive, or for the doubled reward
 * through ClickBtnReceiveX2 and the video callbacks, which share curIndex. Each path pays out in
 * ShowAward, advances the data with ReceiveProc, then either stamps the item complete or swaps in
 * the next level with an animation. Badges and every row's claim buttons are re-synced after each
 * claim.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
/// <summary>
/// 成就界面.
/// </summary>
public class AchieveUi : MonoBehaviour
{
    public GameObject achieveContent;
    public TopUiManager topUiManager;
    public Image imgReceive;
    public Image imgBaseAchiveReceiveCount;
    /// <summary>
    /// Set only by Reload. AwardDelay uses its parent transform as the layer for the flying icons,
    /// so Reload must run before any claim.
    /// </summary>
    private AchieveBorderUi achieveBorderUi;
    /// <summary>
    /// Index of the row waiting on a rewarded-video result. -1 means none is pending.
    /// </summary>
    protected int curIndex = -1;


    /// <summary>
    /// Clears any pending video index and resets the data manager's display order before loading,
    /// so the rows are built in a fresh order.
    /// </summary>
    public void Reload(TopUiManager topUi, AchieveBorderUi achieveBorder)
    {
        achieveBorderUi = achieveBorder;
        topUiManager = topUi;
        curIndex = -1;
        AchievementDataManager.ResetDailyShowOrder();
        LoadItems();
        StartCoroutine(ItemFlyOutDelay(0.0f));
    }

    IEnumerator ItemFlyOutDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ItemsFlyInOneByOne();
    }


    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay valid for
    /// the whole loop.
    /// </summary>
    public void ClearItemContents()
    {
        int itemCount = achieveContent.transform.childCount;
        for (int i = 0; i < itemCount; i++)
        {
            GameObject itemGo = achieveContent.transform.GetChild(i).gameObject;
            Destroy(itemGo);
        }
    }

    /// <summary>
    /// 加载成就信息.
    /// </summary>
    void LoadItems()
    {
        ClearItemContents();
        StartCoroutine(LoadItemsDelay());
    }

    /// <summary>
    /// Waits one frame so the children destroyed by ClearItemContents are gone. New rows then start
    /// at child index 0 and line up with GetTypeInOrder indices.
    /// </summary>
    IEnumerator LoadItemsDelay()
    {
        yield return null;
        int itemCount = AchievementDataManager.GetInUseTypeCount();
        for (int i = 0; i < itemCount; i++)
        {
            LoadItem(i);
        }

    }

    /// <summary>
    /// Each row gets a back-reference and its index so its buttons can call ClickBtnReceive or
    /// ClickBtnReceiveX2 with that index.
    /// </summary>
    void LoadItem(int index)
    {
        AchievementType schType = AchievementDataManager.GetTypeInOrder(index);
        GameObject itemGo = ResourceManager.CreateUiObj("achieveItem");
        itemGo.transform.SetParent(achieveContent.transform, false);
        itemGo.GetComponent<AchieveItem>().achieveUi = this;
        itemGo.GetComponent<AchieveItem>().index = index;
        AchievementData data = AchievementDataManager.GetCurLevData(schType);
        Image imgitemShow = itemGo.transform.Find("achieveItemShow").GetComponent<Image>();
        GameObject itemShow = imgitemShow.gameObject;
        SetItemShow(data, itemShow);

    }

    /// <summary>
    /// Re-syncs the claim buttons of every row from the current data. The normal button shows only
    /// for completed achievements, and the x2 button also needs CanShowVideo to be nonzero. This
    /// keeps video availability consistent on all rows after a claim or a video result.
    /// </summary>
    public void ResetAllAdvButton()
    {
        int itemCount = achieveContent.transform.childCount;
        for (int i = 0; i < itemCount; i++)
        {
            GameObject itemGo = achieveContent.transform.GetChild(i).gameObject;
            GameObject itemshowGo = itemGo.transform.Find("achieveItemShow").gameObject;
            Image btnAchieveX2 = itemshowGo.transform.Find("palRecive").Find("btnReceivex2").GetComponent<Image>();
            Button btnAchieve = itemshowGo.transform.Find("palRecive").Find("btnReceive").GetComponent<Button>();

            // Relies on child i matching type order i, which LoadItemsDelay sets up.
            AchievementType achieveType = AchievementDataManager.GetTypeInOrder(i);
            AchievementData data = AchievementDataManager.GetCurLevData(achieveType);
            AchieveStatus achieveStatus = AchievementDataManager.GetAchieveStatus(data.achiev);
            if (achieveStatus == AchieveStatus.completed)
            {
                btnAchieve.gameObject.SetActive(true);
                if (GameSDKManager.s_instance.CanShowVideo() != 0)
                {
                    btnAchieveX2.gameObject.SetActive(true);
                }
                else
                {
                    btnAchieveX2.gameObject.SetActive(false);
                }
            }
            else
            {
                btnAchieve.gameObject.SetActive(false);
                btnAchieveX2.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Fills one row with its description, rewards, progress, and a button state chosen from three
    /// cases: completed shows the claim buttons, notComplete shows nothing, and any other status
    /// shows the completed stamp.
    /// </summary>
    void SetItemShow(AchievementData data, GameObject itemShow)
    {
        Text txtDesc = itemShow.transform.Find("txtDesc").GetComponent<Text>();
        txtDesc.text = DescManager.GetInstance().ParseDescString(data.desc, data.passdata, data.conddata);
        Button btnAchieve = itemShow.transform.Find("palRecive").Find("btnReceive").GetComponent<Button>();
        Button btnAchieveX2 = itemShow.transform.Find("palRecive").Find("btnReceivex2").GetComponent<Button>();
        Image btnCompelete = itemShow.transform.Find("imgComplete").GetComponent<Image>();

        SetAwardInfo(itemShow, data);
        GameObject percentGo = itemShow.transform.Find("percent").gameObject;
        Slider sldPercent = percentGo.transform.Find("sldPercent").GetComponent<Slider>();
        int percentData = AchievementDataManager.GetAchievePercentData(data.achiev);
        // Both values are converted to float before dividing, so progress 3 of passdata 10 gives
        // 0.3 and not integer 0.
        sldPercent.value = Mathf.Floor(percentData) / Mathf.Floor(data.passdata);
        Text txtPercent = percentGo.transform.Find("txtPercent").GetComponent<Text>();

        // Gold-total achievements show only the raw amount. All others show progress as "3/10".
        if (data.achiev == AchievementType.winTotalGold)
        {
            txtPercent.text = percentData.ToString();
        }
        else
        {
            txtPercent.text = percentData + "/" + data.passdata;
        }

        AchieveStatus achieveStatus = AchievementDataManager.GetAchieveStatus(data.achiev);
        if (achieveStatus == AchieveStatus.completed)
        {
            btnAchieve.gameObject.SetActive(true);
            btnCompelete.gameObject.SetActive(false);
            if (GameSDKManager.s_instance.CanShowVideo() != 0)
            {
                btnAchieveX2.gameObject.SetActive(true);
            }
            else
            {
                btnAchieveX2.gameObject.SetActive(false);
            }
        }
        else if (achieveStatus == AchieveStatus.notComplete)
        {
            btnAchieve.gameObject.SetActive(false);
            btnAchieveX2.gameObject.SetActive(false);
            btnCompelete.gameObject.SetActive(false);
        }
        else
        {
            btnAchieve.gameObject.SetActive(false);
            btnAchieveX2.gameObject.SetActive(false);
            btnCompelete.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// At most two reward slots, award1 and award2, are filled. With one reward type only award1 is
    /// activated here, and award2 keeps whatever state the prefab gave it. The awtype and award
    /// lists are read in parallel, so award needs at least as many entries as the slots shown.
    /// </summary>
    void SetAwardInfo(GameObject parent, AchievementData data)
    {
        int showAwardCount = 2;
        GameObject[] awardGoArray = new GameObject[showAwardCount];
        for (int i = 0; i < showAwardCount; i++)
        {
            string nameStr = "award" + (i + 1);
            awardGoArray[i] = parent.transform.Find(nameStr).gameObject;
        }
        if (data.awtype.Count < showAwardCount)
        {
            showAwardCount = data.awtype.Count;
        }
        for (int i = 0; i < showAwardCount; i++)
        {
            awardGoArray[i].SetActive(true);
            Image imgAward = awardGoArray[i].transform.Find("imgAward").GetComponent<Image>();
            imgAward.sprite = Resources.Load(ResourceManager.GetAwardTypePath(data.awtype[i]), typeof(Sprite)) as Sprite;
            Text txtAward = awardGoArray[i].transform.Find("txtAward").GetComponent<Text>();
            txtAward.text = data.award[i].ToString();
        }

    }

    /// <summary>
    /// Hides the claim button at once, pays out and advances the data. If ReceiveProc leaves the
    /// type at received, the row gets the completed stamp after 0.3 s. Otherwise the type has moved
    /// to a new level, and the row animates out and back with the new content.
    /// </summary>
    public void ClickBtnReceive(int index)
    {
        AchievementType achieveType = AchievementDataManager.GetTypeInOrder(index);
        AchievementData data = AchievementDataManager.GetCurLevData(achieveType);
        GameObject itemGo = achieveContent.transform.GetChild(index).gameObject;
        GameObject itemShow = itemGo.transform.Find("achieveItemShow").gameObject;
        Button itemAchieve = itemShow.transform.Find("palRecive").Find("btnReceive").GetComponent<Button>();
        itemAchieve.gameObject.SetActive(false);


        // ShowAward reads the rewards of the level being claimed, so it has to run before
        // ReceiveProc advances the data.
        ShowAward(data, itemShow);
        AchievementDataManager.ReceiveProc(achieveType);
        AchieveStatus achieveStatus = AchievementDataManager.GetAchieveStatus(achieveType);
        if (achieveStatus == AchieveStatus.received)
        {
            StartCoroutine(ShowCompleteDelay(0.3f, itemShow));
        }
        else
        {
            StartCoroutine(ShowRefreshNewItemDelay(0.3f, index));
        }
        RefreshCanReceiveCountCount();
        ResetAllAdvButton();


    }

    /// <summary>
    /// Stores the row so the asynchronous video callbacks know which row to pay. The value
    /// CanShowVideo returns is passed on to ShowVideo unchanged. If it is 0, no video starts and
    /// curIndex stays set until the next Reload or callback.
    /// </summary>
    public void ClickBtnReceiveX2(int index)
    {
        curIndex = index;
        int isvideo = GameSDKManager.s_instance.CanShowVideo();
        if (isvideo != 0)
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForDoubleArchieve, this, isvideo);
        }
    }
    /// <summary>
    /// 观看视频x2回调;
    /// </summary>
    public void ViewReceiveX2CallBack()
    {
        // Ignores callbacks that arrive with no pending row.
        if (curIndex < 0)
        {
            return;
        }
        AchievementType achieveType = AchievementDataManager.GetTypeInOrder(curIndex);
        AchievementData data = AchievementDataManager.GetCurLevData(achieveType);
        GameObject itemGo = achieveContent.transform.GetChild(curIndex).gameObject;
        GameObject itemShow = itemGo.transform.Find("achieveItemShow").gameObject;

        // Same flow as ClickBtnReceive, except the reward is doubled and the claim button is not
        // hidden here. ResetAllAdvButton re-syncs it after the claim.
        ShowAward(data, itemShow, true);
        AchievementDataManager.ReceiveProc(achieveType);
        AchieveStatus achieveStatus = AchievementDataManager.GetAchieveStatus(achieveType);
        if (achieveStatus == AchieveStatus.received)
        {
            StartCoroutine(ShowCompleteDelay(0.3f, itemShow));
        }
        else
        {
            StartCoroutine(ShowRefreshNewItemDelay(0.3f, curIndex));
        }
        RefreshCanReceiveCountCount();
        ResetAllAdvButton();
        curIndex = -1;
    }


    /// <summary>
    /// Uses the pending curIndex to anchor the failure prompt on that row's x2 button, then
    /// re-syncs all buttons and clears the pending index.
    /// </summary>
    public void ViewReceiveX2CallBackFaile()
    {
        GameObject itemGo = achieveContent.transform.GetChild(curIndex).gameObject;
        GameObject itemShow = itemGo.transform.Find("achieveItemShow").gameObject;
        Button btnReward = itemShow.transform.Find("palRecive").Find("btnReceivex2").GetComponent<Button>();
        UIBaseManager.PromptViewAdvFailed(btnReward.gameObject);
        ResetAllAdvButton();
        curIndex = -1;
    }

    /// <summary>
    /// Rolls a chance per shown reward and returns true on the first success. Diamond 5 or more:
    /// Range(0,2) gives 0 or 1, so 50%. Diamond 2 to 4: Range(0,5) gives 0 to 4, and values below 2
    /// give 40%. Gold 2000 or more: also 40%. For example, one diamond reward of 3 and one gold of
    /// 2500 gives two separate 40% rolls.
    /// </summary>
    bool IsShowVedio(AchievementData data)
    {
        int showAwardCount = 2;
        if (data.awtype.Count < showAwardCount)
        {
            showAwardCount = data.awtype.Count;
        }
        for (int i = 0; i < showAwardCount; i++)
        {
            if (data.awtype[i] == AwardType.diamond)
            {
                if (data.award[i] >= 5)
                {
                    int randValue = Random.Range(0, 2);
                    if (randValue < 1)
                    {
                        return true;
                    }
                }
                else if (data.award[i] >= 2)
                {
                    int randValue = Random.Range(0, 5);
                    if (randValue < 2)
                    {
                        return true;
                    }
                }
            }
            if (data.awtype[i] == AwardType.gold)
            {
                if (data.award[i] >= 2000)
                {
                    int randValue = Random.Range(0, 5);
                    if (randValue < 2)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Credits each shown reward through GameDataManager, doubled when isX2 (a gold reward of 100
    /// pays 200), and sends tracking events for gold and diamond. Each reward then starts a top-bar
    /// currency refresh and an icon flight toward the top bar. Both take 0.8 s, so the counter
    /// updates as the icon arrives.
    /// </summary>
    void ShowAward(AchievementData data, GameObject itemShow, bool isX2 = false)
    {
        int showAwardCount = 2;
        if (data.awtype.Count < showAwardCount)
        {
            showAwardCount = data.awtype.Count;
        }

        for (int i = 0; i < showAwardCount; i++)
        {
            GameObject srcGo;
            float awardDelay = 0;
            int awardNum = data.award[i];
            if (isX2)
            {
                awardNum *= 2;
            }
            if (data.awtype[i] == AwardType.gold)
            {
                GameDataManager.ChangeGoldOnline(awardNum);
                UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 4, string.Empty, string.Empty, awardNum, 0);
            }
            else if (data.awtype[i] == AwardType.diamond)
            {
                GameDataManager.ChangeDiamondOnline(awardNum);
                UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem, 4, "diamond", string.Empty, awardNum, 1);
            }
            else if (data.awtype[i] == AwardType.strength)
            {
                GameDataManager.ChangeStrenth(awardNum);
            }
            else
            {
                srcGo = null;
            }
            // Any top-bar image returned for this award type is used as the flight target. If the
            // type has none, no flight starts.
            srcGo = topUiManager.GetConsumablesImage(data.awtype[i]);
            StartCoroutine(UIBaseManager.RefreshCurrcencyDelay(topUiManager, 0.8f, data.awtype[i]));
            if (srcGo != null)
            {
                string nameStr = "award" + (i + 1).ToString();
                Image imgAwardFrom = itemShow.transform.Find(nameStr).Find("imgAward").GetComponent<Image>();
                StartCoroutine(AwardDelay(awardDelay, imgAwardFrom.gameObject, srcGo));
            }
        }
    }

    /// <summary>
    /// Despite the parameter names, srcObj is the row's award icon and targetObj is the top-bar
    /// image, as ShowAward passes them.
    /// </summary>
    IEnumerator AwardDelay(float delay, GameObject srcObj, GameObject targetObj)
    {
        yield return new WaitForSeconds(delay);
        UIBaseManager.CloneFlyToTargetObj(srcObj, targetObj, this, achieveBorderUi.transform.parent, 0.8f, true);

    }

    IEnumerator ShowCompleteDelay(float delay, GameObject itemShow)
    {
        yield return new WaitForSeconds(delay);
        Image imgComplete = itemShow.transform.Find("imgComplete").GetComponent<Image>();
        UIBaseManager.ShowAndScaleDown(imgComplete.gameObject, 0.2f);



    }

    /// <summary>
    /// 刷新成就项.
    /// </summary>
    /// <param name="index">Index.</param>
    void RefreshItem(int index)
    {
        AchievementType achieveType = AchievementDataManager.GetTypeInOrder(index);
        AchievementData data = AchievementDataManager.GetCurLevData(achieveType);
        GameObject itemGo = achieveContent.transform.GetChild(index).gameObject;
        Image imgitemShow = itemGo.transform.Find("achieveItemShow").GetComponent<Image>();
        GameObject itemShow = imgitemShow.gameObject;
        itemGo.GetComponent<AchieveItem>().isReceiving = false;
        SetItemShow(data, itemShow);

    }

    /// <summary>
    /// 刷新新的一项移入进来.
    /// </summary>
    /// <returns>The new item delay.</returns>
    /// <param name="delay">Delay.</param>
    IEnumerator ShowRefreshNewItemDelay(float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        GameObject item = achieveContent.transform.GetChild(index).gameObject;
        Image itemShow = item.transform.Find("achieveItemShow").GetComponent<Image>();
        StartCoroutine(UIBaseManager.FlyOutItemToRightDelay(0.1f, itemShow.gameObject));
        StartCoroutine(RefreshItemDelay(0.3f, index));
        StartCoroutine(UIBaseManager.FlyInItemFromLeftDelay(0.4f, itemShow.gameObject));
    }

    IEnumerator RefreshItemDelay(float delay, int index)
    {
        yield return new WaitForSeconds(delay);
        RefreshItem(index);
    }

    /// <summary>
    /// Staggers the rows by 0.25 s each, for example the fourth row (i = 3) starts at 0.75 s. Only
    /// the rows present when this runs are animated.
    /// </summary>
    void ItemsFlyInOneByOne()
    {
        int itemCount = achieveContent.transform.childCount;
        for (int i = 0; i < itemCount; i++)
        {
            float delay = 0.25f * i;
            GameObject itemGo = achieveContent.transform.GetChild(i).Find("achieveItemShow").gameObject;
            StartCoroutine(UIBaseManager.FlyInItemFromRightDelay(delay, itemGo));
        }
    }

    public void HideSelf()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新每日可领取的数目.
    /// </summary>
    public void RefreshCanReceiveCountCount()
    {
        int count = AchievementDataManager.GetCanReceiveCount();
        if (count == 0)
        {
            imgReceive.gameObject.SetActive(false);
            imgBaseAchiveReceiveCount.gameObject.SetActive(false);
        }
        else
        {
            imgReceive.gameObject.SetActive(true);
            Text txtCount = imgReceive.transform.Find("txtCount").GetComponent<Text>();
            txtCount.text = count.ToString();

            txtCount = imgBaseAchiveReceiveCount.transform.Find("txtCount").GetComponent<Text>();
            txtCount.text = count.ToString();
            imgBaseAchiveReceiveCount.gameObject.SetActive(true);

            txtCount = imgBaseAchiveReceiveCount.transform.Find("txtCount").GetComponent<Text>();
            txtCount.text = count.ToString();
        }
    }

    public void ClickBtnClose()
    {
        UIBaseManager.PopRemoveABorder();
    }
}
