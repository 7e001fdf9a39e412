/*
 * Shows a rewarded-video gift button while the game can play online and a video is available, and
 * hides it otherwise. On enable, two self-rescheduling coroutines start: one asks the gift data to
 * check for a refresh every second, and one polls the video state every half second. The isShow
 * flag makes the button, its sprite animation and the award icon change only when that state
 * changes. A tap asks the SDK to show a video, and a 3-second guard stops repeat taps.
 * AdvForGiftCallback opens the reward border and subscribes ReceiveAdvGiftCallback, which
 * refreshes the top bar currencies and the next award.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text;

public class AdvGift : MonoBehaviour
{
    public Button btnAdvChest;
    public Image imgEffect;

    public TopUiManager topUi;

    /// <summary>
    /// True while the button is shown; CheckHasAdv compares against it so the show and hide work
    /// runs once per change, not on every poll.
    /// </summary>
    private bool isShow;

    /// <summary>
    /// Tap guard set in ClickBtnReceiveGift and cleared only by ReleaseVideoDleay after 3 seconds.
    /// </summary>
    bool isWaitingVedio;

    void OnEnable()
    {
        if(NetManager.GetInstance().CanPlayOnline())
        {
            this.isWaitingVedio = false;
            this.isShow = false;
            // Starts hidden; the first CheckHasAdv poll, 0.1 s later, decides whether to show it.
            this.btnAdvChest.gameObject.SetActive(false);

            CheckAdvGiftRefresh();

            StartCoroutine(CheckHasRefreshLoop(1.0f));
            StartCoroutine(CheckHasAdvLoop(0.1f));
        }
        else
        {
            btnAdvChest.gameObject.SetActive(false);
        }

        
    }
    void CheckHasAdv()
    {
        // Once every gift is received the button is hidden on each poll, whatever the video state.
        if(AdvGiftDataManager.GetInstance().IsReceiveAll())
        {
            this.btnAdvChest.gameObject.SetActive(false);
            return;
        }

        int retCode = GameSDKManager.s_instance.CanShowVideo();
        // A non-zero code from CanShowVideo is treated as a video being ready; ClickBtnReceiveGift
        // passes the same kind of code on to ShowVideo.
        if (retCode != 0)
        {
            if (isShow == false)
            {
                isShow = true;
                btnAdvChest.gameObject.SetActive(true);

                SpriteAnimation spa = imgEffect.GetComponent<SpriteAnimation>();
                spa.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1);
                spa.play();

                //show defaut award
                SetAward();
            }
        }
        else
        {
            if (isShow == true)
            {
                isShow = false;
                SpriteAnimation spa = imgEffect.GetComponent<SpriteAnimation>();
                spa.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1);
                spa.stop();
                this.btnAdvChest.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator CheckHasAdvLoop(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckHasAdv();

        // Each pass starts a fresh coroutine, so after the first 0.1 s delay the check repeats
        // every 0.5 s.
        StartCoroutine(CheckHasAdvLoop(0.5f));
    }

    IEnumerator CheckHasRefreshLoop(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckAdvGiftRefresh();

        StartCoroutine(CheckHasRefreshLoop(1.0f));
    }

    void CheckAdvGiftRefresh()
    {
        AdvGiftDataManager.GetInstance().CheckGiftRefresh();
    }
    /// <summary>
    /// 显示奖励
    /// </summary>
    void SetAward()
    {
        AdvGiftData advData = AdvGiftDataManager.GetInstance().GetCurAdvGiftData();

        Image imgAwawrd = this.btnAdvChest.transform.Find("imgAward").GetComponent<Image>();
        Text txtCount = imgAwawrd.transform.Find("Text").GetComponent<Text>();

        // For example a count of 50 displays as X50.
        txtCount.text = "X" + advData.count.ToString();

        StringBuilder sb = new StringBuilder();
        // Diamonds and any type other than chest use fixed shop sprites; a chest looks up its data
        // by awardId and uses the icon for that chest's quality.
        if(advData.type == AwardType.diamond)
        {
            sb.Append(UIBaseManager.GetStarUiSpritePath("Shop/ty_7"));
            
        }
        else if(advData.type == AwardType.chest)
        {
            GameChestData gcData = GameChestDataManager.GetInstance().GetChestData(advData.awardId);
            sb.Append(GameChestDataManager.GetInstance().GetChestIconPath(gcData.quality));
        }
        else
        {
            sb.Append(UIBaseManager.GetStarUiSpritePath("Shop/sc_jb_01"));
        }
        imgAwawrd.overrideSprite = Resources.Load(sb.ToString(), typeof(Sprite)) as Sprite;
    }

    public void ClickBtnReceiveGiftBegan()
    {
        UIBaseManager.MakeBtnScale(btnAdvChest, true);
    }

    public void ClickBtnReceiveGiftCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdvChest, false);
    }

    public void ClickBtnReceiveGift()
    {
        if(isWaitingVedio)
        {
            return;
        }
        // The guard is armed even when no video can be shown, so any tap locks out further taps
        // for 3 seconds.
        StartCoroutine(ReleaseVideoDleay());
        isWaitingVedio = true;
        int ret = GameSDKManager.s_instance.CanShowVideo();
        if (ret != 0)
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForGold, this, ret);
        }
    }

    IEnumerator ReleaseVideoDleay()
    {
        yield return new WaitForSeconds(3f);
        isWaitingVedio = false;
    }

    public void AdvForGiftFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(this.btnAdvChest.transform.gameObject);
    }

    public void AdvForGiftCallback()
    {
        GameObject giftView = UIBaseManager.PushANewBorder("common/FreeAdvBorder", this.transform.parent.parent, BorderShowMode.scaleUp);
        WatchVedioBorder watchVedio = giftView.GetComponent<WatchVedioBorder>();

        watchVedio.receiveAdvGift += ReceiveAdvGiftCallback;
        watchVedio.InitWatchItems();
        // Counts one video view towards the daily viewVideo task.
        DailyDataManager.AddCompPercetCount(TaskType.viewVideo, 1);

    }

    IEnumerator SetAwardDelay()
    {
        yield return new WaitForSeconds(3);
        SetAward();
    }

    void ReceiveAdvGiftCallback(System.Object sender, EventArgs e)
    {
        this.topUi.ReflushGold();
        this.topUi.ReflushDiamond();

        // When all gifts are received the award is left as is, and the next CheckHasAdv poll hides
        // the button.
        if (!AdvGiftDataManager.GetInstance().IsReceiveAll())
        {
            SetAward();
        }
    }
}
