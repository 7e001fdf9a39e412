/*
 * Drives the training level map. Pages of 20 levels sit under trainPageContent and are filled
 * whenever the scroll slider reports a page change. On enable it resets the play flag, clears
 * particles from every page, may pop a chest-reset notice one frame later, and sets the slider's
 * page count and starting page from the unlocked level. Each page gets a background chosen by
 * scene, an alternating path layout with start and end links, its level buttons and a page label.
 * ShowTrainStageInfoBorder opens the info border for a given level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class TrainSelectUi : MonoBehaviour
{
    public ScrollSlider scrollSlider;
    public Transform trainPageContent;
    private const int itemCountInPage = 20;

    private bool isInit = false;
    private bool isInitWithStageBorder;

    public TopUiManager topUiManager;
    public bool isPlayGame = false;
    public Button btnViewRank;
    void OnEnable()
    {
        isPlayGame = false;
        UIBaseManager.UiInit(null, topUiManager);
        // isInit stops the page-change handler from being subscribed again on later enables. It
        // also limits the check for a pending next-stage event to the first enable.
        if (!isInit)
        {
            isInit = true;
            scrollSlider.PageChangeArgs += RefreshPageContent;
            GameEventManager.CheckHasEvent(GameEventType.callNextTrainStage, GetComponent<CallTrainStageEvent>());
        }
        GameSDKManager.s_instance.HideBanner();
        ClearAllPagePaticle();
        CheckPop();
        InitScrollSlider();
        btnViewRank.gameObject.SetActive(true);
    }

    void Update()
    {
        if (isPlayGame)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }

    private void ClearAllPagePaticle()
    {
        for (int i = 0; i < trainPageContent.childCount; i++)
        {
            ClearPagePaticle(i);
        }
    }

    private void ClearPagePaticle(int pageOrder)
    {
        Transform page = trainPageContent.GetChild(pageOrder);
        Transform particleNode = page.transform.Find("particle");
        // Every child of the page's particle node is destroyed, so each page must have a child
        // named particle.
        for (int i = 0; i < particleNode.childCount; i++)
        {
            UnityEngine.Object.Destroy(particleNode.GetChild(i).gameObject);
        }
    }

    private void HostHandleScroll(object sender, EventArgs e)
    {
        Debug.LogWarning("scroll end");
    }

    public void InitScrollSlider()
    {
        int stage = GameDataManager.GetUnlockTrainLev();
        // Pages are 1-based. Unlocked level 45 gives 44/20+1 = 3, and 60 total levels gives
        // 59/20+1 = 3 pages.
        int ninimumPage = (stage - 1) / itemCountInPage + 1;
        int totalPage = (GameDataManager.totalTrainLevel - 1) / itemCountInPage + 1;
        scrollSlider.InitData(totalPage, ninimumPage);
    }

    private void RefreshTrainPageData(int page, int orderInContent)
    {
        ClearPagePaticle(orderInContent);

        Transform pageItem = trainPageContent.GetChild(orderInContent);

        int totalPage = (GameDataManager.totalTrainLevel - 1) / itemCountInPage + 1;

        // This is the first level of the page, e.g. page 3 starts at level 41, and that level's
        // scene picks the page background.
        int pageLev = (page - 1) * itemCountInPage + 1;
        GameLevData pageTrainLevData = GameDataManager.GetTrainLevData(pageLev);

        pageItem.GetComponent<Image>().overrideSprite = Resources.Load(GetTrainPageBmName(pageTrainLevData.scene), typeof(Sprite)) as Sprite;

        SetPagePath(pageItem, page, totalPage);
        LoadButtonsOfPageInfo(pageItem, page);

        // The label reads page/total, e.g. 3/3.
        pageItem.Find("txtPage").GetComponent<Text>().text = page + "/" + totalPage;
    }

    private void SetPagePath(Transform pageItem, int page, int pageCount)
    {
        Transform curPath;
        // Odd pages use palPath1 and even pages use palPath2, so the layout alternates.
        if (page % 2 == 1)
        {
            curPath = pageItem.Find("palPath1");
            curPath.gameObject.SetActive(true);
            pageItem.Find("palPath2").gameObject.SetActive(false);
        }
        else
        {
            curPath = pageItem.Find("palPath2");
            curPath.gameObject.SetActive(true);
            pageItem.Find("palPath1").gameObject.SetActive(false);
        }

        // The first page hides linkStart and the last page hides linkEnd. With a single page, the
        // first-page branch wins.
        if (page == 1)
        {
            curPath.Find("linkStart").gameObject.SetActive(false);
            curPath.Find("linkEnd").gameObject.SetActive(true);
        }
        else if (page == pageCount)
        {
            curPath.Find("linkStart").gameObject.SetActive(true);
            curPath.Find("linkEnd").gameObject.SetActive(false);
        }
        else
        {
            curPath.Find("linkStart").gameObject.SetActive(true);
            curPath.Find("linkEnd").gameObject.SetActive(true);
        }
    }

    private void LoadButtonsOfPageInfo(Transform pageItem, int page)
    {
        int pageTrainStage = (page - 1) * itemCountInPage + 1;

        // Buttons past totalTrainLevel are left as they are. For example, with 55 levels, page 3
        // fills buttons 0 to 14 and then stops.
        for (int i = 0; i < itemCountInPage; i++)
        {
            int buttonLev = pageTrainStage + i;
            if (buttonLev > GameDataManager.totalTrainLevel)
            {
                break;
            }

            Transform btnTransform = pageItem.Find("palTrainingPage").GetChild(i).Find("btnTrainLevel");
            btnTransform.GetComponent<TrainStageBtn>().InitGameData(page, i, this);
        }
    }

    public void ShowTrainStageInfoBorder(int stage)
    {
        GameObject trainStageBorder = UIBaseManager.PushANewBorder("training/TrainStageBorder", transform.parent, BorderShowMode.flyFromTop);
        trainStageBorder.transform.GetComponent<TrainStageBorder>().InitBorder(stage, this);
    }

    private void RefreshPageContent(object sender, PageChangeEventArgs e)
    {
        RefreshTrainPageData(e.page, e.orderInContent);
    }

    private string GetTrainPageBmName(int scence)
    {
        StringBuilder trainPageSpriteNameBuilder = new StringBuilder();
        trainPageSpriteNameBuilder.Append(UIBaseManager.GetStarUiSpritePath("TrainingBG/guanka_map"));
        // The scene number is appended to the sprite path, e.g. scene 3 makes the name end in 3.
        trainPageSpriteNameBuilder.Append(scence.ToString());
        return trainPageSpriteNameBuilder.ToString();
    }

    public void CallStageBorder()
    {
        isInitWithStageBorder = true;
    }

    private void CheckPop()
    {
        CheckChestResetPop();
    }

    private bool CheckChestResetPop()
    {
        if ((GameDataManager.CheckTrainChestReset()))
        {
            StartCoroutine(PopChestRestPromDelay());
            return true;
        }
        return false;
    }

    private IEnumerator PopChestRestPromDelay()
    {
        // The push is deferred one frame, until after OnEnable has finished.
        yield return null;
        UIBaseManager.PushANewBorder("common/TrainChestResetBorder");
    }

    public virtual void ClickRankings()
    {
        GameSDKManager.s_instance.ShowLeaderBorder(1);
    }
}
