/*
 * Popup shown after a failed game that offers a piece of equipment to try, either by paying
 * diamonds or by watching a video, or a trip to the shop. SetContent must be called first: it
 * stores the equipment and the optional caller, picks which try button to show and loads the
 * equipment info. A successful try equips the item and replaces this popup with
 * palCompleteSuccess.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FailedEquipPush : TryEquipPush
{
    public Button btnTryWithDimond;
    public Button btnGoShop;

    private bool isPay;
    private bool isGoShop;

    /// <summary>
    /// Optional opener; ClickBtnGotoShop compares its name to tell a mission UI apart from the
    /// default path.
    /// </summary>
    private Object callbackClass;

    // Use this for initialization
    public void SetContent(EquipData equip, Object callback = null)
    {
		equipData = equip;
		callbackClass = callback;
		int videoState = GameSDKManager.s_instance.CanShowVideo();
		// A nonzero video state shows the video button in place of the diamond one. Otherwise the
		// diamond button shows, but it is disabled when the balance is below
		// GameConfig.payTryEquip.
		if (videoState != 0){
			btnTryWithDimond.gameObject.SetActive(false);
			btnAdvForTry.gameObject.SetActive(true);
		} else {
			btnTryWithDimond.gameObject.SetActive(true);
			btnAdvForTry.gameObject.SetActive(false);
			if (GameDataManager.diamond < GameConfig.payTryEquip)
			{
				btnTryWithDimond.interactable = false;
			}
		}

        equipType = equip.type;

        LoadEquipInfo(equipType);

        // Opening the offer clears the failed-game counter.
        GameDataManager.gameFailedTime = 0;

        UIBaseManager.HideParticles();
    }

    public void ClickBtnDiamondForTry()
    {
        // isPay and isGoShop block repeated taps, so one press spends diamonds or navigates only
        // once.
        if (isPay)
        {
            return;
        }
        isPay = true;

        MusicManager.PlaySoundWithEvent(SoundEvent.sale);

        if (equipData != null)
        {
            GameDataManager.ChangeDiamondOnline(-GameConfig.payTryEquip);
            EquipDataManager.SetCurEquipId(equipType, equipData.id);
        }

        //umeng
        UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "pay", equipData.umengID);

        //close border
        CloseBorder();
        UIBaseManager.PushNewBorder("palCompleteSuccess", transform.parent);
    }

    public void ClickBtnDiamondForTryBegin()
    {
        UIBaseManager.MakeBtnScale(btnTryWithDimond, true);
    }

    public void ClickBtnDiamondForTryCancel()
    {
        UIBaseManager.MakeBtnScale(btnTryWithDimond, false);
    }

    public override void ViewVideoSuccessCallback()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.collectACoin);

        if (equipData != null)
        {
            EquipDataManager.SetCurEquipId(equipType, equipData.id);
        }

        //umeng
        UmengTrack.Track(UmengTrack.TRACK_ID.tryEquip, 0, "view", equipData.umengID);

        //close border
        CloseBorder();
        UIBaseManager.PushNewBorder("palCompleteSuccess", transform.parent);
    }

    public void ClickBtnGoshopBegin()
    {
        UIBaseManager.MakeBtnScale(btnGoShop, true);
    }

    public void ClickBtnGoshopCancel()
    {
        UIBaseManager.MakeBtnScale(btnGoShop, false);
    }

    public void ClickBtnGotoShop()
    {
        if (isGoShop)
        {
            return;
        }
        isGoShop = true;

        GameEventManager.NoticeTriggerEvent(GameEventType.ShopGuid, equipData.id);

        UIBaseManager.PopRemoveBorder();

        if (callbackClass == null)
        {
            // From the training finish screen, the current UI is swapped for cvsTrainSelect in the
            // stack before the shop is pushed, so cvsTrainSelect sits beneath the shop.
            if (transform.parent.name == "cvsTrainFinish")
            {
                UIBaseManager.RemoveCurUI();
                UIBaseManager.PushUiName("cvsTrainSelect");
            }
            UIBaseManager.PushAndGotoCvs("cvsEquipShop");
        }
        else if (callbackClass.name == "MissionUiController(Clone)")
        {
            ((MissionUiControl)(object)callbackClass).ClickGotoShop();
        }
    }

    protected override void GetEquip(EquipType type)
    {
    }
}
