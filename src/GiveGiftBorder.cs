using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "btmGiveAway" panel pushed on level up (LevelUpSubscriber): it shows the equipment of the
/// level and gives it to the player for watching a video (viewAdvForTryUnlockEquip). Escape does
/// not close it; its close button does.
/// </summary>
public class GiveGiftBorder : BorderBase
{
    public Button btnViewVideo;

    public int equipId;

    private bool isViewVideo;

    public void SetContent()
    {
        isViewVideo = false;
        EquipData equipData = EquipDataManager.GetEquipData(equipId);

        Text txtEquipName = transform.Find("btmEquip").Find("txtName").GetComponent<Text>();
        txtEquipName.text = equipData.name;

        Image imgEquip = transform.Find("btmEquip").Find("imgEquip").GetComponent<Image>();
        string totalPath = UIBaseManager.GetUiSpritePath("EquipShop/");
        totalPath += equipData.itemPath;
        imgEquip.sprite = Resources.Load(totalPath, typeof(Sprite)) as Sprite;
    }

    public void ClickBtnViewVideo()
    {
        if (isViewVideo)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        int showType = GameSDKManager.s_instance.CanShowVideo();
        if (showType == (int)VideoType.NULL_VIDEO)
        {
            UIBaseManager.PromptViewAdvFailed(btnViewVideo.gameObject);
            return;
        }
        isViewVideo = true;
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryUnlockEquip, this, showType);
    }

    /// <summary>
    /// The video was watched: the equipment is the player's, and the panel closes.
    /// </summary>
    public void TryUnlockEquipCallback()
    {
        isViewVideo = false;
        EquipData equipData = EquipDataManager.GetEquipData(equipId);
        EquipDataManager.ObtainNewEquip(equipData);
        MusicManager.PlaySoundWithEvent(SoundEvent.reward, -1);
        HideBorder();
    }

    public void ViewVideoFailedCallback()
    {
        isViewVideo = false;
        UIBaseManager.PromptViewAdvFailed(btnViewVideo.gameObject);
    }

    /// <summary>
    /// The panel was pushed with PushNewBorder, which registers no owner, so it closes through
    /// PopBorder (HideBorder), which destroys it.
    /// </summary>
    public override void ClickBtnClose()
    {
        if (isBtnLocked || isViewVideo)
        {
            return;
        }
        isBtnLocked = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        HideBorder();
    }
}
