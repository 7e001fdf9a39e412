using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The "palAdvForDouble" panel: after an award is received (sign-in, daily task) it offers a video
/// that pays the same award a second time. The SDK answers through ShowAward or
/// ViewVideoForDoubleFailed (PlatformSdkBase, viewAdvForDoubleSign/viewAdvForDoubleDaily).
/// </summary>
public class ViewAdvForDouble : MonoBehaviour
{
    public Button btnViewVideo;

    private const string borderName = "palAdvForDouble";

    private List<AwardType> awTypes;
    private List<int> awards;
    private SDKEventType eventType;
    private FreeEquipGuid freeEquipGuid;
    private int videoType;
    private bool isViewVideo;

    /// <summary>
    /// Shows the panel for these awards when a video can be shown, and returns whether it did.
    /// </summary>
    public bool CheckHasAdv(List<AwardType> types, List<int> awardList, SDKEventType evnType, FreeEquipGuid equipGuid)
    {
        videoType = GameSDKManager.s_instance.CanShowVideo();
        if (videoType == (int)VideoType.NULL_VIDEO)
        {
            return false;
        }
        awTypes = types;
        awards = awardList;
        eventType = evnType;
        freeEquipGuid = equipGuid;
        isViewVideo = false;

        // The top and bottom bars stay banned while the panel shows; Escape on it lifts the ban.
        UIBaseManager.isTopBan = true;
        UIBaseManager.isBottomBan = true;
        UIBaseManager.PushSpecicalBorder(gameObject, borderName, BorderShowMode.scaleUp, this);
        return true;
    }

    public void ClickBtnViewVideo()
    {
        if (isViewVideo)
        {
            return;
        }
        isViewVideo = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        GameSDKManager.s_instance.ShowVideo(eventType, this, videoType);
    }

    /// <summary>
    /// The video was watched: the awards are paid once more and the panel closes.
    /// </summary>
    public void ShowAward()
    {
        isViewVideo = false;
        for (int i = 0; i < awTypes.Count; i++)
        {
            if (awTypes[i] == AwardType.gold)
            {
                GameDataManager.ChangeGoldOnline(awards[i]);
                UIBaseManager.RefreshGold();
            }
            else if (awTypes[i] == AwardType.diamond)
            {
                GameDataManager.ChangeDiamondOnline(awards[i]);
                UIBaseManager.RefreshDiamond();
            }
            else if (awTypes[i] == AwardType.strength)
            {
                GameDataManager.ChangeStrenth(awards[i]);
                UIBaseManager.RefreshStamina();
            }
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.reward, -1);
        if (freeEquipGuid != null)
        {
            freeEquipGuid.RefreshBtnEquipGuid();
        }
        CloseBorder();
    }

    public void ViewVideoForDoubleFailed()
    {
        isViewVideo = false;
        UIBaseManager.PromptViewAdvFailed(btnViewVideo.gameObject);
    }

    public void ClickBtnClose()
    {
        if (isViewVideo)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        CloseBorder();
    }

    /// <summary>
    /// Closes the panel and gives back the bars and the particles that the award screen left hidden
    /// for it.
    /// </summary>
    private void CloseBorder()
    {
        UIBaseManager.isTopBan = false;
        UIBaseManager.isBottomBan = false;
        UIBaseManager.RemoveBorder(borderName);
        StartCoroutine(UIBaseManager.HideObjDelay(0.5f, gameObject));
        UIBaseManager.ShowParticles();
    }
}
