/*
 * Adds a rewarded-video button to EquipPush. A press plays a click sound, hides palMask if set,
 * passes the CanShowVideo result and itself to GameSDKManager.ShowVideo, then disables the button.
 * The isTry flag ignores repeat presses until ResetTryFlagDelay clears it. On a failed view, a
 * prompt is shown over the button and the border closes; the success callback is virtual and empty
 * here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TryEquipPush : EquipPush
{
    #region NestClass


    #endregion


    #region Field

    public Button btnAdvForTry;
    protected bool isTry = false;

    #endregion



    #region CheckPush
    public override bool CheckPush()
    {
        if (GameSDKManager.s_instance.CanShowVideo() != 0)
        {
            return false;
        }
        else
        {
            return false;
        }
    }
    
    #endregion

    #region PushEquip
    protected override void PushEquip(EquipType type)
    {
    }
    #endregion
    //拦截按钮

    public void ClickBtnAdvForTryBegin()
    {
        UIBaseManager.MakeBtnScale(btnAdvForTry, true);
    }
    public void ClickBtnAdvForTryCancel()
    {
        UIBaseManager.MakeBtnScale(btnAdvForTry, false);
    }
    public void ClickBtnAdv()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if(isTry)
        {
            return;
        }
        else
        {
            isTry = true;
            // The coroutine clears isTry after 2 seconds, so a second tap within that window only
            // plays the sound.
            StartCoroutine(ResetTryFlagDelay(2));
        }
        if (palMask != null)
        {
            palMask.SetActive(false);
        }
        int ads = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTryEquip, this, ads);
        btnAdvForTry.interactable = false;
    }

    public virtual void ViewVideoSuccessCallback()
    {
    }

    public void ViewVideoFailedCallback()
    {
        UIBaseManager.PromptViewAdvFailed(btnAdvForTry.gameObject);
        CloseBorder();
    }


    IEnumerator ResetTryFlagDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isTry = false;
    }
}
