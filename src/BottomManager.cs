/*
 * Drives a screen's bottom button bar. On every enable it finds whichever named child buttons
 * exist and sets their badges from the data managers: bouncing "new" flags driven by JumpAndBack,
 * and count bubbles under imgReceive/txtCount. Most click handlers first return early when the
 * network check fails, then update pop-up bookkeeping and ask UIBaseManager to go to a canvas or
 * push a border. The settings panel shares UIBaseManager.isBottomBan with palMask, so the panel
 * can only be opened once before it is closed. A self-restarting coroutine rechecks the daily
 * reset once a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// bottom controller
/// </summary>
public class BottomManager : MonoBehaviour
{

    /// <summary>
    ///  gfit button
    /// </summary>
    Button btnGiftBox;

    /// <summary>
    /// back button
    /// </summary>
    Button btnBack;

    /// <summary>
    /// video button
    /// </summary>
    Button btnVideo;

    /// <summary>
    /// shop button
    /// </summary>
    Button btnShop;

    /// <summary>
    /// daily button
    /// </summary>
    Button btnDaily;

    /// <summary>
    /// ranking button
    /// </summary>
    Button btnRank;

    /// <summary>
    /// equipment button
    /// </summary>
    Button btnEquipment;

    /// <summary>
    /// just a test button
    /// </summary>
    Button btnTest;

    /// <summary>
    /// when a cvs doesn't responsible for these bottom button , activate this cover
    /// </summary>
    public GameObject palMask;

    // icon in setting
    public Button btnMusicInSet;
    public Button btnSoundInSet;

    // gift button ui
    public RechargetGiftUi rechargetGiftUi; 
    static bool isGoneEquipShop = false;

    /// <summary>
    /// init the ui of bottom gameobject 
    /// </summary>
    void OnEnable()
    {
        // Runs on each enable rather than once, so badges are re-read every time the bar is shown
        // again.
        InitUi();        
    }

    /// <summary>
    /// init all buttons
    /// </summary>
    void InitUi()
    {
        Transform trsBtn;
        // Each lookup is by direct child name. A missing child leaves its field unchanged (null on
        // the first enable) and skips that badge, so the same script can serve bars with different
        // sets of buttons.
        trsBtn = transform.Find("btnGiftBox");
        if (trsBtn != null)
        {
            btnGiftBox = trsBtn.GetComponent<Button>();
        }

        trsBtn = transform.Find("btnBack");
        if (trsBtn != null)
        {
            btnBack = trsBtn.GetComponent<Button>();
        }
        trsBtn = transform.Find("btnShop");
        if (trsBtn != null)
        {
            btnShop = trsBtn.GetComponent<Button>();
            // The badge checks dereference their button without a null test, so they are only
            // called inside the branch where that button was found.
            CheckHasNewSale();
        }
        trsBtn = transform.Find("btnDaily");
        if (trsBtn != null)
        {
            btnDaily = trsBtn.GetComponent<Button>();
            // The count bubble is refreshed before the flag check, and the polling coroutine makes
            // its first check one second later.
            RefreshReceiveData();
            CheckHasNewDaily();
            StartCoroutine(CheckDailyRefresh(1f)); // change cvs will call this too
        }
        trsBtn = transform.Find("btnEquipment");
        if (trsBtn != null)
        {
            btnEquipment = trsBtn.GetComponent<Button>();
            CheckHasNewEquip();
        }
        trsBtn = transform.Find("btnRank");
        if (trsBtn != null)
        {
            btnRank = trsBtn.GetComponent<Button>();
        }

        /// these button is based on the preset tag , they should be set automatic
        if (btnMusicInSet != null)
        {
            // The settings icons are drawn from the current MusicManager state, so they match it
            // even if it was toggled elsewhere.
            SetBtnMask(btnMusicInSet, MusicManager.isMusicEnable);

        }
        if (btnSoundInSet != null)
        {
            SetBtnMask(btnSoundInSet, MusicManager.isSoundEnable);
        }
    }

    /// <summary>
    /// The flag and count bubble appear only while new equipment exists and
    /// GameDataManager.isGoneEquipShop is false. ClickBtnEquipShop sets that flag, and after that
    /// both stay hidden even if the count grows. Example: count 3 and shop not visited, so the flag
    /// bounces and txtCount reads "3".
    /// </summary>
    public void CheckHasNewEquip()
    {
        GameObject objNewMission = btnEquipment.transform.Find("flagNewEquip").gameObject;
        GameObject objReceiveEquip = btnEquipment.transform.Find("imgReceive").gameObject;
        if (EquipDataManager.GetNewEquipCount() > 0)
        {
            if (GameDataManager.isGoneEquipShop == true)
            {
                objNewMission.SetActive(false);
                objReceiveEquip.SetActive(false);
            }
            else
            {
                objNewMission.SetActive(true);
                objNewMission.GetComponent<JumpAndBack>().StartMoveLater();
                objReceiveEquip.SetActive(true);
                objReceiveEquip.transform.Find("txtCount").GetComponent<Text>().text = EquipDataManager.GetNewEquipCount().ToString();
            }
        }
        else
        {
            objNewMission.SetActive(false);
            objReceiveEquip.SetActive(false);
        }
    }

    /// <summary>
    /// An isPopNewSale value of 0 means the new-sale notice is still pending and the flag shows.
    /// Any other value hides it. ClickBtnArcheryShop changes the value through SetPopNewSale.
    /// </summary>
    public void  CheckHasNewSale()
    {
        GameObject objNewMission = btnShop.transform.Find("flagNewEquip").gameObject;
        if (PopDataManager.GetInstance().isPopNewSale == 0)
        {
            objNewMission.SetActive(true);
            objNewMission.GetComponent<JumpAndBack>().StartMoveLater();
        }
        else
        {
            objNewMission.SetActive(false);
        }
    }

    /// <summary>
    /// The flag follows PopDataManager.IsPopDaily. ClickBtnDaily calls AddPopDailyCount while that
    /// is true, which is how the flag can be cleared.
    /// </summary>
    public void  CheckHasNewDaily()
    {
        GameObject objNewMission = btnDaily.transform.Find("flagNewMission").gameObject;
        if (PopDataManager.GetInstance().IsPopDaily())
        {
            objNewMission.SetActive(true);
            objNewMission.GetComponent<JumpAndBack>().StartMoveLater();
        }
        else
        {
            objNewMission.SetActive(false);
        }

    }

    // change cvs will call this too
    IEnumerator CheckDailyRefresh(float delay)
    {
        // After the delay, the daily receive badge is rebuilt only if DailyDataManager reports a
        // refresh. A new copy of the coroutine is then started with a one-second delay, so polling
        // repeats as a chain of coroutines rather than a loop.
        yield return new WaitForSeconds(delay);
        if (DailyDataManager.CheckDailyRefresh() == true)
        {
            RefreshReceiveData();
        }
        StartCoroutine(CheckDailyRefresh(1));
    }

    public void RefreshReceiveData()
    {
		// CheckComplete runs first so the receivable count includes tasks completed since the last
		// check. Example: 2 receivable shows "2", and 0 hides the bubble.
		DailyDataManager.CheckComplete();
        int canReceiveCount = DailyDataManager.GetCanReceiveCount();
        GameObject objBack = btnDaily.transform.Find("imgReceive").gameObject;
        if (canReceiveCount > 0)
        {
            objBack.SetActive(true);
            Text txtCount = objBack.transform.Find("txtCount").GetComponent<Text>();
            txtCount.text = canReceiveCount.ToString();
        }
        else
        {
            objBack.SetActive(false);

        }
    }

    /// <summary>
    /// Same badge pattern as the daily button, for the gift box. InitUi never calls it, so a caller
    /// must, and btnGiftBox must already have been found.
    /// </summary>
    public void RefreshGiftData()
    {
        GameObject objBack = btnGiftBox.transform.Find("imgReceive").gameObject;
        int canReceiveCount = GiftDataManager.GetReceiveGiftCount();
        if (canReceiveCount > 0)
        {
            objBack.SetActive(true);
            Text txtCount = objBack.transform.Find("txtCount").GetComponent<Text>();
            txtCount.text = canReceiveCount.ToString();
        }
        else
        {
            objBack.SetActive(false);
        }
    }

    public void ClickBtnEquipShop()
    {
        if (NetManager.GetInstance().CouldPlayOrReconnect() == false)
        {
            return;
        }
        // The visited flag is set before navigating, so CheckHasNewEquip hides the equipment
        // badges on its next run.
        GameDataManager.isGoneEquipShop = true;
        UIBaseManager.PushAndGotoCvs("cvsEquipShop", true, false);
    }

  

    public  void ClickGiftBoxEnd()
    {
        UIBaseManager.PushAndGotoCvs("cvsGift", true, false);
    }


    public void ClickBtnBackBegan()
    {
        // The Began/Cancel pairs pass true on press and false on cancel to UIBaseManager's scaling
        // helpers.
        UIBaseManager.ChangeBtnStatusScale(btnBack,true);
    }
    public void ClickBtnBackCancel()
    {
        UIBaseManager.ChangeBtnStatusScale(btnBack, false);
    }

    /// <summary>
    /// video button clicked  and open , no use at present
    /// </summary>
    public void ClickBtnVideo()
    {
        UIBaseManager.PushANewBorder("common/FreeAdvBorder",null,BorderShowMode.scaleUp);
    }

    public void ClickBtnGiftBoxBegan()
    {
        UIBaseManager.ChangeBtnStatusScale(btnGiftBox,true);
    }
    public void ClickGiftBoxCancel()
    {
        UIBaseManager.ChangeBtnStatusScale(btnGiftBox, false);
    }

    public void ClickBackBtn()
    {
        // ClearUi runs before the main menu canvas is pushed. ClickBackToLastBtn instead calls
        // BackAndHideCvs without clearing.
        UIBaseManager.ClearUi();
        UIBaseManager.PushAndGotoCvs("cvsMainMenu", true, false);
    }

    public void ClickBackToLastBtn()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    /// <summary>
    /// show the palinset game when setting button clicked
    /// </summary>
    public void ClickBtnSetting()
    {
        // isBottomBan works as the panel-open flag. A second open is ignored here, and
        // ClickCloseSetting ignores a close unless the flag is set. palMask covers the bottom
        // buttons while the panel is up.
        if (UIBaseManager.isBottomBan == true)
        {
            return;
        }
        palMask.SetActive(true);

        UIBaseManager.isBottomBan = true;
        UIBaseManager.PushBorder("palSetting", BorderShowMode.flyFromTop);
    }

    /// <summary>
    /// hide the palinset game when setting button closed
    /// </summary>
    public void ClickCloseSetting()
    {
        if (UIBaseManager.isBottomBan != true)
        {
            return;
        }
        // The flag is cleared, particles are restored and the mask is removed before the border is
        // popped.
        UIBaseManager.isBottomBan = false;
        UIBaseManager.ShowParticles(true);
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        palMask.SetActive(false);
        UIBaseManager.PopBorder();

    }

    #region sound and music setting
    /// <summary>
    /// btnsound clicked
    /// </summary>
    public void ClickBtnSoundInSet()
    {
        // The setting is toggled first, so the icon is redrawn from the new state.
        MusicManager.ChangeSoundEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        SetBtnMask(btnSoundInSet, MusicManager.isSoundEnable);
    }
    /// <summary>
    /// btnmusic clicked
    /// </summary>
    public void ClickBtnMusicInSet()
    {
        MusicManager.ChangeMusicEnable();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        SetBtnMask(btnMusicInSet, MusicManager.isMusicEnable);
    }

    /// <summary>
    /// change the btn mask 
    /// </summary>
    public void SetBtnMask(Button button,bool isOn)
    {
        // shezhi_2 is used when the setting is on and shezhi_1 when it is off. overrideSprite
        // leaves the button's own sprite untouched.
        string path = null;
        if (isOn == true)
        {
            path = UIBaseManager.GetUiSpritePath("public/shezhi_2");
        }
        else
        {
            path = UIBaseManager.GetUiSpritePath("public/shezhi_1");
        }
        button.GetComponent<Image>().overrideSprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        
    }
    public void ClickBtnFaceBook()
    {
        Application.OpenURL("https://www.facebook.com/SampleStudio/");
    }
    #endregion
    /// <summary>
    /// when shop clicked
    /// </summary>
    public void ClickBtnShopEnd()
    {
        UIBaseManager.PushAndGotoCvs("cvsArchieve",true,false);
    }
    /// <summary>
    /// display the border
    /// </summary>
    public void ShowRechargeGift()
    {
        UIBaseManager.PushAndGotoCvs("cvsShop",true,false);
    }

    /// <summary>
    /// try the right time to display the gift
    /// </summary>
    public void CheckPushRechargeGift()
    {
        // A gift is pushed only when at least one recharge gift is available and CDManager allows
        // it. The UI is prepared before the border flies in, and RefreshPushGift then restarts the
        // cooldown so it is not pushed again right away.
        if (GiftDataManager.GetCanRechargeGiftCount() > 0 && CDManager.CanPushGift() == true)
        {
            rechargetGiftUi.AutoPushUi();
            UIBaseManager.PushBorder("palRechargeGift", BorderShowMode.flyFromTop);
            UIBaseManager.HideParticles();
            CDManager.RefreshPushGift();
        }
    }

    public bool  CheckHasRechargeGift()
    {
        if (GiftDataManager.GetCanRechargeGiftCount() > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// gift shine animation
    /// </summary>
    public void  TellPlayerOpenGift()
    {
        Image imgFrenulum = btnGiftBox.transform.Find("imgFrenulum").GetComponent<Image>();

        // Each cycle scales the image to 1.1 over 0.5 s and back to 1 over 0.5 s. SetLoops(-1)
        // repeats it without end, after a 2 s start delay. Every call builds another sequence on
        // the same image.
        Tween tween1 = (imgFrenulum.rectTransform).DOScale(1.1f, 0.5f);
        Tween tween2 = (imgFrenulum.rectTransform).DOScale(1, 0.5f);

        Sequence sequence0 = DOTween.Sequence();
        sequence0.Append(tween1);
        sequence0.Append(tween2);
        sequence0.SetLoops(-1);
        sequence0.SetDelay(2);
    }

    /// <summary>
    /// transfer to the shop , no use at present
    /// </summary>
    public void ClickBtnArcheryShop()
    {
        if (NetManager.GetInstance().CouldPlayOrReconnect() == false)
        {
            return;
        }

        // The first visit acknowledges the new-sale notice, so CheckHasNewSale hides the shop flag
        // afterwards.
        if(PopDataManager.GetInstance().isPopNewSale == 0)
        {
            PopDataManager.GetInstance().SetPopNewSale();
        }

        UIBaseManager.PushAndGotoCvs("cvsShop", true, false);
    }
    public void ClickBtnArcheryShopBegan()
    {
        UIBaseManager.ChangeBtnStatusScale(btnShop, false);
    }
    public void ClickBtnArcheryShopCancle()
    {
        UIBaseManager.ChangeBtnStatusScale(btnShop, false);
    }

    /// <summary>
    /// daily button pressed
    /// </summary>
    public void ClickBtnDaily()
    {
        if (NetManager.GetInstance().CouldPlayOrReconnect() == false)
        {
            return;
        }
        // The daily pop-up is counted before going to cvsDaily, and only while it is still due.
        if (PopDataManager.GetInstance().IsPopDaily())
        {
            PopDataManager.GetInstance().AddPopDailyCount();
        }


        UIBaseManager.PushAndGotoCvs("cvsDaily",true,false);
    }
    public void ClickBtnDailyBegan()
    {
        UIBaseManager.ChangeBtnStatusScale(btnDaily, false);
    }
    public void ClickBtnDailyCancle()
    {
        UIBaseManager.ChangeBtnStatusScale(btnDaily, false);
    }

    /// <summary>
    /// rank button pressed 
    /// </summary>
    public void ClickBtnRank()
    {
        if (NetManager.GetInstance().CouldPlayOrReconnect() == false)
        {
            return;
        }

        // With zero real league members, the no-rank border is shown instead of the ranking
        // canvas.
        if (LeagueLevDataManager.GetInstance().GetRealMemCount() == 0)
        {
            UIBaseManager.PopNoRankBorder();
        }
        else
        {
            UIBaseManager.PushAndGotoCvs("cvsMutiRank",true,false);
        }
    }
    public void ClickBtnRankBegan()
    {
        UIBaseManager.MakeBtnScale(btnRank,true);
    }
    public void ClickBtnRankCancel()
    {
        UIBaseManager.MakeBtnScale(btnRank, false);
    }
}
