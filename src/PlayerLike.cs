/*
 * Rating prompt: the like button records the rating through PopDataManager, starts the platform
 * like flow and closes the border, while both close paths dismiss it without rating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerLike : BorderBase
{
    public Button btnLike;
    /// <summary>
    /// Set on the first like and never cleared here, so later presses on the same instance return
    /// at once.
    /// </summary>
    private bool isRate;
    public void ClickLike()
    {
        if (isRate)
        {
            return;
        }
        Debug.LogWarning("GoogleLike now");
        isRate = true;
        PopDataManager.GetInstance().SetRate();
        GameSDKManager.s_instance.GameLike();
        UIBaseManager.PopRemoveABorder();
    }

    IEnumerator GotoLikeDelay()
    {
        yield return new WaitForSeconds(0.5f);
        GameSDKManager.s_instance.GameLike();
    }

    public void ClickLikeBegan()
    {
        UIBaseManager.MakeBtnScale(btnLike, true);
    }

    public void ClickLikeCancel()
    {
        UIBaseManager.MakeBtnScale(btnLike, false);
    }

    public void ClickClose()
    {
        RateOrNot();
    }

    public override void ClickBtnClose()
    {
        // isBtnLocked guards close the same way isRate guards like.
        if (isBtnLocked)
            return;

        isBtnLocked = true;
        // The lock is taken before the sound and close, so a second tap during the close does
        // nothing.
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        CloseBorder();
    }

    void RateOrNot()
    {
        UIBaseManager.PopRemoveABorder();
    }
}
