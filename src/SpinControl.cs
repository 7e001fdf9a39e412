/*
 * Runs a prize wheel screen with a free page and a VIP page. Each spin handler gets a slot index
 * from LucySpinDataManager and either grants the reward at once or asks the server first. It then
 * turns the wheel through SpinMove and starts coroutines that show the reward after 8 seconds and
 * clear the spin lock after 9. The fields isSpanning, isViewAdv, lastResut and spinResult are
 * shared by every path. The page switchers reset the wheel rotation and lastResut together, so the
 * next turn angle is always measured from slot zero. Outside listeners learn that a reward was
 * taken through the receiveSpinReward event.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds on BorderBase, using its CloseBorder and isBtnLocked to control how the screen closes.
/// </summary>
public class SpinControl : BorderBase
{

    /// <summary>
    /// Root of the free page. Its children are found by name ("spin", "guid",
    /// "btnViewAdv/btmVideoProm/cutdown"), so renaming them in the prefab makes Find return null
    /// and the following calls throw.
    /// </summary>
    public Transform freeSpin;
    /// <summary>
    /// Root of the VIP page; only its "spin" child is looked up.
    /// </summary>
    public Transform vipSpin;
    /// <summary>
    /// The two page tab buttons only get their Image overrideSprite swapped to mark which page is
    /// selected.
    /// </summary>
    public Button btnFree;
    public Button btnVip;
    /// <summary>
    /// btnFreeSpin and btnVideoSpin are shown alternately by ShowFreeSpin and ShowVideoSpin, never
    /// together.
    /// </summary>
    public Button btnFreeSpin;
    public Button btnVipSpin;
    public Button btnVideoSpin;
    /// <summary>
    /// Popup that offers a video spin when the player tries to close the screen.
    /// </summary>
    public GameObject palViewVideo;

    /// <summary>
    /// Slot the wheel stopped on after the last turn, used as the base of the next turn angle. It
    /// must be reset to 0 whenever the wheel rotation is reset to zero.
    /// </summary>
    private int lastResut = 0;
    /// <summary>
    /// Set when a wheel starts turning and cleared 9 seconds later by ReleaseSpanning, or sooner by
    /// a page switch. Every spin button, the page tabs and CloseBorder check it.
    /// </summary>
    private bool isSpanning = false;
    /// <summary>
    /// Blocks a second video request while one is pending. VideoSpinCallBack, the offline callback,
    /// the failure callback, Init and ShowFreePage clear it.
    /// </summary>
    private bool isViewAdv = false;

    /// <summary>
    /// Only used to decide whether UpdateRewardData consumes a free spin.
    /// </summary>
    private SpinType spinType = SpinType.free;
    /// <summary>
    /// -1 means no result has been picked since the last page reset.
    /// </summary>
    private int spinResult = -1;
    public delegate void ReceiveSpinRewarEventHandler(object sender,EventArgs e);
    /// <summary>
    /// Raised at once for non-chest rewards; for chests it is raised only when the chest popup
    /// reports its award was received.
    /// </summary>
    public event ReceiveSpinRewarEventHandler receiveSpinReward;

    /// <summary>
    /// Opens on the free page if either a free spin or a video spin is available, otherwise on the
    /// VIP page.
    /// </summary>
    public void Init()
    {
        isViewAdv = false;
        if (LucySpinDataManager.GetInstance().CanFreeSpin() || LucySpinDataManager.GetInstance().IsCanVideoSpin())
        {
            ShowFreePage();
        }
        else
        {
            ShowVipPage();
        }
    }

    //init
    public void ResetFreeSpin()
    {
        // Zeroes the wheel's local rotation so the lastResut = 0 reset done by the page switchers
        // matches what is on screen.
        Transform sp = freeSpin.Find("spin");
        sp.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void ResetVipSpin()
    {
        Transform sp = vipSpin.Find("spin");
        sp.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    //show a spin
    public void ShowFreeSpin()
    {
        // Shows the free spin button and its "guid" hint, and hides the video button.
        btnFreeSpin.gameObject.SetActive(true);
        btnVideoSpin.gameObject.SetActive(false);
        freeSpin.Find("guid").gameObject.SetActive(true);
    }

    public void ShowVideoSpin()
    {
        btnVideoSpin.gameObject.SetActive(true);
        btnFreeSpin.gameObject.SetActive(false);
        freeSpin.Find("guid").gameObject.SetActive(false);
    }

    public void ShowVipSpin()
    {
        // Resets the VIP wheel before showing it, then hides the free page.
        ResetVipSpin();
        vipSpin.gameObject.SetActive(true);
        freeSpin.gameObject.SetActive(false);

    }

    //free spin
    public void ClickBtnFreeSpin()
    {
        if (isSpanning == true)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        freeSpin.Find("guid").gameObject.SetActive(false);
        // UpdateRewardData reads GetCurSpinData rather than looking up spinResult, so the reward
        // granted comes from the manager's current data.
        spinResult = LucySpinDataManager.GetInstance().FreeSpin();
        UpdateRewardData();
    }
    /// <summary>
    /// Same body as ClickBtnFreeSpin.
    /// </summary>
    public void ClickBtnFreeSpinOnline()
    {
        if (isSpanning == true)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        freeSpin.Find("guid").gameObject.SetActive(false);
        spinResult = LucySpinDataManager.GetInstance().FreeSpin();
        UpdateRewardData();

    }

    /// <summary>
    /// Reply to the "rsc" chest request. On success the wheel only turns and shows the chest,
    /// because the award was generated before the request was sent.
    /// </summary>
    private void NetAwardCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        if (ackData.code == ServerRetCode.success)
        {
            ShowSpinResult();
        }
        else
        {
            SpinFailedCallback();
        }
    }

    /// <summary>
    /// Reply to the "vsc" video chest request, handled like NetAwardCallback but ending in the
    /// video result path.
    /// </summary>
    private void NetVideoAwardCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        if (ackData.code == ServerRetCode.success)
        {
            ShowVideoSpinResult();
        }
        else
        {
            SpinFailedCallback();
        }

    }

    /// <summary>
    /// Timeout handler shared by the "rsc", "vsc" and "dsp" requests, all sent with a 15 second
    /// limit. It closes the wait indicator and reports failure like a bad reply.
    /// </summary>
    private void SpinTimeout()
    {
        UIBaseManager.OverNetWaiting();
        SpinFailedCallback();
    }
    //网络抽奖转盘转回调
    private void ShowSpinResult()
    {
        // Locks input before the turn starts; ReleaseSpanning unlocks it after 9 seconds.
        isSpanning = true;
        StartCoroutine(ReleaseSpanning());
        // The 36 degree step matches the ten result slots counted by the test methods (10 × 36 =
        // 360), and 2160 adds six full turns. Example: lastResut 0 and spinResult 3 give 2160 +
        // 7×36 + 24 = 2436; lastResut 3 and spinResult 1 give 2160 + 12×36 + 24 = 2616.
        float index = 2160f + (10 - (spinResult - lastResut)) * 36 + 24f;
        Transform sp = freeSpin.Find("spin");
        sp.GetComponent<SpinMove>().StartMove(index);
        // Stores the slot now on screen so the next angle is relative to it.
        lastResut = spinResult;
        SpinData spinData = LucySpinDataManager.GetInstance().GetCurSpinData();
        // Only shows the reward; the grant already happened in GeneralRewardSingle or on the
        // server.
        StartCoroutine(ShowRewardLater(spinData));
        // Switches to the VIP page at 8.5 seconds, after the 8 second reward popup.
        StartCoroutine(ChangeVipPage());
        StartCoroutine(PlaySoundDelay());
        UmengTrack.Track(UmengTrack.TRACK_ID.spin, 0, "free", "reward_" + spinResult.ToString(), 0, 0);
    }

    /// <summary>
    /// Differs from ShowSpinResult only at the end: it stays on the free page and refreshes the
    /// video button state after 8 seconds instead.
    /// </summary>
    private void ShowVideoSpinResult()
    {
        isSpanning = true;
        StartCoroutine(ReleaseSpanning());
        float index = 2160f + (10 - (spinResult - lastResut)) * 36 + 24f;
        Transform sp = freeSpin.Find("spin");
        sp.GetComponent<SpinMove>().StartMove(index);
        lastResut = spinResult;
        SpinData spinData = LucySpinDataManager.GetInstance().GetCurSpinData();
        StartCoroutine(ShowRewardLater(spinData));
        StartCoroutine(PlaySoundDelay());
        StartCoroutine(ShowVideoTimeLater());
    }

    public void SpinFailedCallback()
    {
        // Failure feedback only; spin counters and isSpanning are left untouched.
        UIBaseManager.ShowRewardFailed();
    }

    //离线抽奖转盘转回调
    public void ClickBtnFreeSpinOffLine()
    {
        if (isSpanning == true)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        isSpanning = true;
        StartCoroutine(ReleaseSpanning());
        FreeSpin();
        freeSpin.Find("guid").gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes the diamonds up front through ChangeDiamondOnline and spins only if that returns true;
    /// otherwise it opens the not-enough-diamonds border.
    /// </summary>
    public void ClickBtnVipSpin1()
    {
        if (isSpanning == true)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if (GameDataManager.ChangeDiamondOnline(-GameConfig.spanCost))
        {
            isSpanning = true;
            StartCoroutine(ReleaseSpanning());
            VipSpin();
            UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "spin_vip", string.Empty, GameConfig.spanCost, 0);
        }
        else
        {
            UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder", null, BorderShowMode.scaleUp);
        }

    }

    /// <summary>
    /// Both guards run before isViewAdv is set, so a click during a turn or a pending video is
    /// ignored entirely.
    /// </summary>
    public void ClickBtnViewSpin()
    {
        if (isSpanning == true)
        {
            return;
        }
        if (isViewAdv == true)
        {
            return;
        }
        isViewAdv = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // A nonzero value is passed to ShowVideo as the video type; zero is treated as a failed
        // view.
        int type = GameSDKManager.s_instance.CanShowVideo();
        if (type != 0)
        {
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForSpin, this,type);
        }
        else
        {
            ViewAdvForSpinFailedCallback();
        }
    }

    /// <summary>
    /// Runs one second after the 8 second reward coroutines, so a new spin cannot start before the
    /// previous reward is shown.
    /// </summary>
    private IEnumerator ReleaseSpanning()
    {
        yield return new WaitForSeconds(9f);
        isSpanning = false;
    }

    /// <summary>
    /// Completes a watched video online. The very first video spin uses FirstVideoSpin instead of
    /// the normal FreeSpin draw.
    /// </summary>
    public void VideoSpinCallBack()
    {
        StartCoroutine(PlaySoundDelay());
        isViewAdv = false;
        if (LucySpinDataManager.GetInstance().isFirstSpin == 1)
        {
            spinResult = LucySpinDataManager.GetInstance().FirstVideoSpin();
        }
        else
        {
            spinResult = LucySpinDataManager.GetInstance().FreeSpin();
        }
        UpdateVideoRewardData();
        UmengTrack.Track(UmengTrack.TRACK_ID.spin, 0, "video", "reward_" + spinResult.ToString(), 0, 0);
    }

    /// <summary>
    /// Offline video completion. The first video spin is forced to slot 0 and the first-spin flag
    /// is cleared; later ones draw from FreeSpin.
    /// </summary>
    public void VideoSpinCallBackOffline()
    {
        StartCoroutine(PlaySoundDelay());
        isViewAdv = false;
        isSpanning = true;
        StartCoroutine(ReleaseSpanning());
        if (LucySpinDataManager.GetInstance().isFirstSpin == 1)
        {
            spinResult = 0;
            LucySpinDataManager.GetInstance().SetFristSpin();
        }
        else
        {
            spinResult = LucySpinDataManager.GetInstance().FreeSpin();
        }
        float index = 2160f + (10 - (spinResult - lastResut)) * 36 + 24f;
        Transform sp = freeSpin.Find("spin");
        sp.GetComponent<SpinMove>().StartMove(index);
        // Consumes a free spin and starts the video cooldown before the reward is granted after 8
        // seconds.
        LucySpinDataManager.GetInstance().UsFreeSpin();
        lastResut = spinResult;
        SpinData spinData = LucySpinDataManager.GetInstance().GetSpinData(SpinType.free, spinResult);
        StartCoroutine(GiveRewardLater(spinData));
        LucySpinDataManager.GetInstance().SetVideoCd();
        StartCoroutine(ShowVideoTimeLater());
        UmengTrack.Track(UmengTrack.TRACK_ID.spin, 0, "video", "reward_" + spinResult.ToString(), 0, 0);
    }

    /// <summary>
    /// Refreshes the video button 8 seconds in, so the cooldown countdown appears once the wheel
    /// has settled.
    /// </summary>
    private IEnumerator ShowVideoTimeLater()
    {
        yield return new WaitForSeconds(8f);
        ShowViedoTime();
    }

    /// <summary>
    /// Clears isViewAdv so the button works again, and redraws the video state (countdown or "no
    /// video" text).
    /// </summary>
    public void ViewAdvForSpinFailedCallback()
    {
        isViewAdv = false;
        UIBaseManager.PromptViewAdvFailed(null);
        ShowViedoTime();
    }

    //离线抽奖转盘转回调
    private void FreeSpin()
    {
        spinResult = LucySpinDataManager.GetInstance().FreeSpin();
       
        float index = 2160f + (10 - (spinResult - lastResut)) * 36 + 24f;
        Transform sp = freeSpin.Find("spin");
        sp.GetComponent<SpinMove>().StartMove(index);
        LucySpinDataManager.GetInstance().UsFreeSpin();
        lastResut = spinResult;
        SpinData spinData = LucySpinDataManager.GetInstance().GetSpinData(SpinType.free, spinResult);
        StartCoroutine(GiveRewardLater(spinData));
        StartCoroutine(ChangeVipPage());
        StartCoroutine(PlaySoundDelay());
        UmengTrack.Track(UmengTrack.TRACK_ID.spin, 0, "free", "reward_" + spinResult.ToString(), 0, 0);
    }
    /// <summary>
    /// Waits one frame so the spin sound starts after the click sound played in the same frame.
    /// </summary>
    private IEnumerator PlaySoundDelay()
    {
        yield return null;
        MusicManager.PlaySoundWithEvent(SoundEvent.spin);
    }

    /// <summary>
    /// GiveReward both grants and shows the reward, so it is used only on paths that have not
    /// granted it yet.
    /// </summary>
    private IEnumerator GiveRewardLater(SpinData spinData)
    {
        yield return new WaitForSeconds(8f);
        GiveReward(spinData);
    }

    private IEnumerator ShowRewardLater(SpinData spinData)
    {
        yield return new WaitForSeconds(8f);
        ShowReward(spinData);
    }
    private IEnumerator ChangeVipPage()
    {
        // ShowVipPage clears isSpanning, so on this path input unlocks at 8.5 seconds rather than
        // 9.
        yield return new WaitForSeconds(8.5f);
        ShowVipPage();
    }

    //发送奖励
    private void GeneralReward(SpinData spinData)
    {
        if (spinData.awType == AwardType.diamond)
        {
            GameDataManager.ChangeDiamondOnline(spinData.count);
        }
        else if (spinData.awType == AwardType.gold)
        {
            GameDataManager.ChangeGoldOnline(spinData.count);
        }
        else if (spinData.awType == AwardType.equip)
        {
            EquipDataManager.ObtainEquipOnline(spinData.awardId, 1);
        }
        else if (spinData.awType == AwardType.strength)
        {
            GameDataManager.ChangeStrenthOnline(spinData.count);
        }
        else if (spinData.awType == AwardType.prop)
        {
            GameDataManager.ChangeProp((GamePropType)spinData.awardId, spinData.count);
        }
        else if (spinData.awType == AwardType.chest)
        {
            GameChestDataManager.GetInstance().GiveAChest(spinData.awardId, GameDataManager.GetMultiStage());
        }
    }

    /// <summary>
    /// Grant first, then show, so any listener on receiveSpinReward sees the updated balances.
    /// </summary>
    private void GiveReward(SpinData spinData)
    {
        GeneralReward(spinData);
        ShowReward(spinData);
    }

    /// <summary>
    /// Same dispatch as GeneralReward, but on the manager's current spin data instead of a passed
    /// value. The separate chest if cannot double-grant, because awType matches only one branch.
    /// </summary>
    private void GeneralRewardSingle()
    {
        SpinData spinData = LucySpinDataManager.GetInstance().GetCurSpinData();
        if (spinData.awType == AwardType.diamond)
        {
            GameDataManager.ChangeDiamondOnline(spinData.count);
        }
        else if (spinData.awType == AwardType.gold)
        {
            GameDataManager.ChangeGoldOnline(spinData.count);
        }
        else if (spinData.awType == AwardType.equip)
        {
            EquipDataManager.ObtainEquipOnline(spinData.awardId, 1);
        }
        else if (spinData.awType == AwardType.strength)
        {
            GameDataManager.ChangeStrenthOnline(spinData.count);
        }
        else if (spinData.awType == AwardType.prop)
        {
            GameDataManager.ChangeProp((GamePropType)spinData.awardId, spinData.count);
        }
        if (spinData.awType == AwardType.chest)
        {
            GameChestDataManager.GetInstance().GiveAChest(spinData.awardId, GameDataManager.GetMultiStage());
        }
    }

    /// <summary>
    /// Only an online chest goes through the server. Every other case grants locally at once,
    /// consumes a free spin when spinType is free, and turns the wheel.
    /// </summary>
    private void UpdateRewardData()
    {
        SpinData spinData = LucySpinDataManager.GetInstance().GetCurSpinData();
        if (GameConfig.isOnline == true && spinData.awType == AwardType.chest)
        {
            // Chest contents are generated before sending "rsc", so the later success reply only
            // needs to show them.
            GameChestDataManager.GetInstance().GeneralChestAwards(spinData.awardId, GameDataManager.GetMultiStage());
            NetManager.GetInstance().SendMsgToWs("rsc", NetAwardCallback, SpinTimeout, 15f);
            UIBaseManager.ShowNetWaiting();
        }
        else
        {
            GeneralRewardSingle();
            if (spinType == SpinType.free)
            {
                LucySpinDataManager.GetInstance().UsFreeSpin();
            }
            ShowSpinResult();
        }
    }

    /// <summary>
    /// Video counterpart of UpdateRewardData. The local branch also starts the video cooldown and
    /// clears the first-spin flag that VideoSpinCallBack checked.
    /// </summary>
    private void UpdateVideoRewardData()
    {
        SpinData spinData = LucySpinDataManager.GetInstance().GetCurSpinData();
        if (GameConfig.isOnline == true && spinData.awType == AwardType.chest)
        {
            GameChestDataManager.GetInstance().GeneralChestAwards(spinData.awardId, GameDataManager.GetMultiStage());
            NetManager.GetInstance().SendMsgToWs("vsc", NetVideoAwardCallback, SpinTimeout, 15f);
            UIBaseManager.ShowNetWaiting();
        }
        else
        {
            GeneralRewardSingle();
            LucySpinDataManager.GetInstance().UsFreeSpin();
            LucySpinDataManager.GetInstance().SetVideoCd();
            if (LucySpinDataManager.GetInstance().isFirstSpin == 1)
            {
                LucySpinDataManager.GetInstance().SetFristSpin();
            }
            ShowVideoSpinResult();
        }
    }

    //显示奖励
    private void ShowReward(SpinData spinData)
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
        if (spinData.awType != AwardType.chest)
        {
            GameObject go = UIBaseManager.PushANewBorder("minigame/SpinReward", transform.parent, BorderShowMode.appear);
            SpinRewarBorder spinReward = go.transform.GetComponent<SpinRewarBorder>();
            spinReward.ShowReward(spinData);
            // Raising the event only when it has subscribers avoids a null delegate call.
            if (receiveSpinReward != null)
            {
                receiveSpinReward(this, new EventArgs());
            }
        }
        else
        {
            GameObject go = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", (transform.parent), BorderShowMode.appear);
            ChestAwardShow spinReward = go.transform.GetComponent<ChestAwardShow>();
            // Subscribed on each chest popup created here, so the event fires once the player
            // takes the chest award.
            spinReward.receiveChestAward += ReceiveChestAwardCallback;
            spinReward.Init(spinData.awardId, GameDataManager.GetMultiStage(), false);
        }
    }

    /// <summary>
    /// Forwards the chest popup's acknowledgement as receiveSpinReward.
    /// </summary>
    private void ReceiveChestAwardCallback(object sender,EventArgs e)
    {
        UpdataResult();
    }

    private void UpdataResult()
    {
        if (receiveSpinReward != null)
        {
            receiveSpinReward(this, new EventArgs());
        }
    }

    //测试free spin 分布概率
    private void TestFreeSpin()
    {
        int[] countArray = new int[10];
        int result = 0;
        for (int i = 0; i < 10000; i++)
        {
            result = LucySpinDataManager.GetInstance().FreeSpin();
            countArray[result]++;
        }
        for (int i = 0; i < countArray.Length; i++)
        {
            Debug.LogWarning("freespinResult:" + i + "=" + countArray[i]);
        }
    }
    /// <summary>
    /// Same distribution check for VipSpin.
    /// </summary>
    private void TestVipSpin()
    {
        int[] countArray = new int[10];
        int result = 0;
        for (int i = 0; i < 10000; i++)
        {
            result = LucySpinDataManager.GetInstance().VipSpin();
            countArray[result]++;
        }
        for (int i = 0; i < countArray.Length; i++)
        {
            Debug.LogWarning("vipspinResult:" + i + "=" + countArray[i]);
        }
    }
    //click free vip switial btn

    public void ClickBtnFreePage()
    {
        // The click sound plays even when the guard below ignores the tab press.
        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem);
        if (isSpanning == true)
        {
            return;
        }
        isSpanning = false;
        lastResut = 0;
        spinResult = -1;
        ShowFreePage();
    }

    public void ClickBtnVipPage()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickItem);
        if (isSpanning == true)
        {
            return;
        }
        ShowVipPage();
    }

    /// <summary>
    /// Resets the shared spin state and the VIP wheel, then swaps the tab sprites to mark VIP as
    /// selected.
    /// </summary>
    private void ShowVipPage()
    {
        isSpanning = false;
        lastResut = 0;
        spinResult = -1;
        ShowVipSpin();
        btnVip.GetComponent<Image>().overrideSprite = Resources.Load(DescManager.GetInstance().GetSelectVipSpinBtnPath(), typeof(Sprite)) as Sprite;
        btnFree.GetComponent<Image>().overrideSprite = Resources.Load(DescManager.GetInstance().GetUnSelectFreeSpinBtnPath(), typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Resets the free wheel and all spin state. It then shows the free spin button if one is left,
    /// otherwise the video button with its current availability or cooldown.
    /// </summary>
    private void ShowFreePage()
    {
        isSpanning = false;
        lastResut = 0;
        spinResult = -1;
        isViewAdv = false;
        vipSpin.gameObject.SetActive(false);
        freeSpin.gameObject.SetActive(true);
        ResetFreeSpin();
        btnVip.GetComponent<Image>().overrideSprite = Resources.Load(DescManager.GetInstance().GetUnSelectVipSpinBtnPath(), typeof(Sprite)) as Sprite;
        btnFree.GetComponent<Image>().overrideSprite = Resources.Load(DescManager.GetInstance().GetSelectFreeSpinBtnPath(), typeof(Sprite)) as Sprite;
        if (LucySpinDataManager.GetInstance().CanFreeSpin())
        {
            ShowFreeSpin();
        }
        else
        {
            ShowVideoSpin();
            ShowViedoTime();
        }
    }

    /// <summary>
    /// The video button has three states: enabled when a video spin is allowed and a video is
    /// available; disabled with the "no video" text when none can be shown; disabled with a running
    /// cooldown countdown while the video spin is unavailable.
    /// </summary>
    private void ShowViedoTime()
    {
        GameObject videoProm = freeSpin.Find("btnViewAdv").Find("btmVideoProm").gameObject;
        if (LucySpinDataManager.GetInstance().IsCanVideoSpin())
        {
            if (GameSDKManager.s_instance.CanShowVideo() != 0)
            {
                videoProm.SetActive(false);
                btnVideoSpin.interactable = true;
            }
            else
            {
                videoProm.SetActive(true);
                videoProm.transform.Find("cutdown").GetComponent<Text>().text = DescManager.GetInstance().NoVideo();
                btnVideoSpin.interactable = false;
            }
        }
        else
        {
            videoProm.SetActive(true);
            btnVideoSpin.interactable = false;
            Transform donwTime = videoProm.transform.Find("cutdown");
            donwTime.GetComponent<Text>().text = LucySpinDataManager.GetInstance().GetVideoCdString();
            donwTime.GetComponent<SpinVideoCutDown>().StartCutDown();
        }
    }
    /// <summary>
    /// Every branch that keeps the screen open clears isBtnLocked before returning.
    /// </summary>
    public override void CloseBorder()
    {
        // While the wheel turns, the close request is dropped, but isBtnLocked is cleared so the
        // close button still works later.
        if (isSpanning == true)
        {
            isBtnLocked = false;
            return;
        }
        // When the manager allows it, closing instead returns to the free page with the video
        // offer popup, and PopFreeSpin is called.
        if (LucySpinDataManager.GetInstance().CanPopVideoBorder())
        {
            isBtnLocked = false;
            ShowFreePage();
            ShowViewVideoBorder();
            LucySpinDataManager.GetInstance().PopFreeSpin();
        }
        else
        {
            base.CloseBorder();
        }
    }

    private void ShowViewVideoBorder()
    {
        palViewVideo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlocks the close button, starts the video spin request, then hides the offer popup.
    /// </summary>
    public void ClickVideoShowBtn()
    {
        isBtnLocked = false;
        ClickBtnViewSpin();
        palViewVideo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Declining the offer closes the screen through the base class, skipping this class's popup
    /// check.
    /// </summary>
    public void ClickCloseVideoShowBtn()
    {
        palViewVideo.gameObject.SetActive(false);
        base.CloseBorder();
    }
    /// <summary>
    /// Only checks the balance. Online, the cost travels in the transaction's cost field; the input
    /// lock is set later by ShowVipSpinResult or GiveVipReward.
    /// </summary>
    public void ClickBtnVipSpin()
    {
        if (isSpanning == true)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // The cost is passed negative here, the same sign used with ChangeDiamondOnline in
        // ClickBtnVipSpin1.
        if (GameDataManager.CheckDimondEnough(-GameConfig.spanCost))
        {
            //中心奖走网络
            VipSpin();
        }
        else
        {
            UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder", null, BorderShowMode.scaleUp);
        }
    }

    /// <summary>
    /// Draw priority: the first-ever VIP spin uses FirstVipSpin and clears its flag; a forced big
    /// prize comes next; otherwise a normal VipSpin.
    /// </summary>
    private void VipSpin()
    {
        if (LucySpinDataManager.GetInstance().isFirstVipSpin == 1)
        {
            spinResult = LucySpinDataManager.GetInstance().FirstVipSpin();
            LucySpinDataManager.GetInstance().SetFristVipSpin();
        }
        else if (LucySpinDataManager.GetInstance().CheckMustBigPrize())
        {
            spinResult = LucySpinDataManager.GetInstance().VipSpinBigPrize();
        }
        else
        {
            spinResult = LucySpinDataManager.GetInstance().VipSpin();
        }
        // Offline, the wheel turns and the reward is granted locally. Online, a "dsp" transaction
        // is sent and nothing turns until the reply arrives.
        if (GameConfig.isOnline == false)
        {
            GiveVipReward();
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
            TransactonData transData = GenenralVipSpinTransData();
            NetManager.GetInstance().SendMsgToWs("dsp", transData, NetVipSpinCallback, SpinTimeout, 15f);
            UIBaseManager.ShowNetWaiting();
        }
    }

    //网络中心奖抽奖回调
    private void NetVipSpinCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        if (ackData.code == ServerRetCode.success)
        {
            ShowVipSpinResult();
        }
        else
        {
            SpinFailedCallback();
        }
    }

    //奖池转盘转效果
    private void ShowVipSpinResult()
    {
        isSpanning = true;
        StartCoroutine(ReleaseSpanning());
        float index = 2160f + (10 - (spinResult - lastResut)) * 36 + 24f;
        Transform sp = vipSpin.Find("spin");
        sp.GetComponent<SpinMove>().StartMove(index);
        lastResut = spinResult;
        SpinData spinData = LucySpinDataManager.GetInstance().GetSpinData(SpinType.vip, spinResult);
        StartCoroutine(ShowRewardLater(spinData));
        StartCoroutine(PlaySoundDelay());
        UmengTrack.Track(UmengTrack.TRACK_ID.spin, 0, "vip", "vip_reward_" + spinResult.ToString(), 0, 0);
        // Records the purchase in both trackers only after the server accepted the spin.
        GameSDKManager.GetInstance().FBLogBuyItem("spin_vip", "diamond", GameConfig.spanCost);
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "spin_vip", string.Empty, GameConfig.spanCost, 0);
    }

    //奖池转盘转网络抽奖
    private TransactonData GenenralVipSpinTransData()
    {
        SpinData spinData = LucySpinDataManager.GetInstance().GetCurSpinData();
        TransactonData transData = new TransactonData();
        transData.cost = GameConfig.spanCost;
        if (spinData.awType == AwardType.diamond)
        {
            transData.diamond = spinData.count;
        }
        else if (spinData.awType == AwardType.gold)
        {
            transData.coin = spinData.count;
        }
        else if (spinData.awType == AwardType.equip)
        {
            transData.equips = new List<EquipTrans>();
            EquipTrans equitTrans = new EquipTrans(spinData.awardId, 1);
            transData.equips.Add(equitTrans);
        }
        else if (spinData.awType == AwardType.chest)
        {
            // Chest contents are generated here, and GenenralTransData then fills the transaction
            // from them.
            GameChestDataManager.GetInstance().GeneralChestAwards(spinData.awardId, GameDataManager.GetMultiStage());
            GameChestDataManager.GetInstance().GenenralTransData(transData, false);
        }
        else if (spinData.awType == AwardType.strength)
        {
            transData.stamina = spinData.count;
        }
        else if (spinData.awType == AwardType.prop)
        {
            // Props are sent as item id in iId and amount in extendIFiled.
            transData.iId = spinData.awardId;
            transData.extendIFiled = spinData.count;
        }
        return transData;
    }

    //奖池转盘转离线
    private void GiveVipReward()
    {
        isSpanning = true;
        StartCoroutine(ReleaseSpanning());
        float index = 2160f + (10 - (spinResult - lastResut)) * 36 + 24f;
        Transform sp = vipSpin.Find("spin");
        sp.GetComponent<SpinMove>().StartMove(index);
        lastResut = spinResult;
        SpinData spinData = LucySpinDataManager.GetInstance().GetSpinData(SpinType.vip, spinResult);
        StartCoroutine(GiveRewardLater(spinData));
        StartCoroutine(PlaySoundDelay());
        UmengTrack.Track(UmengTrack.TRACK_ID.spin, 0, "vip", "vip_reward_" + spinResult.ToString(), 0, 0);
        GameSDKManager.GetInstance().FBLogBuyItem("spin_vip", "diamond", GameConfig.spanCost);
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "spin_vip", string.Empty, GameConfig.spanCost, 0);
    }

}
