/*
 * One row of the achievement list that forwards its two claim buttons to the owning AchieveUi by
 * row index. A shared 1.5 s lock ignores repeated taps on either button, and the press handlers
 * scale the buttons for feedback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
/// <summary>
/// Achieve item.
/// </summary>
public class AchieveItem : MonoBehaviour
{
    /// <summary>
    /// Row position, which AchieveUi uses for both the child index and the achievement type order.
    /// </summary>
    public int index;
    /// <summary>
    /// Shared by both claim buttons, so a tap on one also blocks the other until the lock is
    /// released.
    /// </summary>
    public bool isReceiving;
    public AchieveUi achieveUi;
    public Button btnReceive;
    public Button btnReceiveX2;
    /// <summary>
    /// 领取按钮委托.
    /// </summary>
    public void ClickBtnReceive()
    {
        if (isReceiving)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.compeleteOnmeMission, -1);
        isReceiving = true;
        StartCoroutine(ReleaseReceiveLock());
        achieveUi.ClickBtnReceive(index);
    }

    /// <summary>
    /// The Began and Cancel handlers call MakeBtnScale with true and false to give press feedback.
    /// </summary>
    public void ClickBtnReceiveBegan()
    {
        UIBaseManager.MakeBtnScale(btnReceive, true);
    }
    public void ClickBtnReceiveCancel()
    {
        UIBaseManager.MakeBtnScale(btnReceive, false);

    }

    public void ClickBtnReceiveX2Began()
    {
        UIBaseManager.MakeBtnScale(btnReceiveX2, true);
    }
    public void ClickBtnReceiveX2Cancel()
    {
        UIBaseManager.MakeBtnScale(btnReceiveX2, false);
    }

    public void ClickBtnReceiveX2()
    {
        if (isReceiving)
        {
            return;
        }
        isReceiving = true;
        StartCoroutine(ReleaseReceiveLock());
        MusicManager.PlaySoundWithEvent(SoundEvent.compeleteOnmeMission, -1);
        achieveUi.ClickBtnReceiveX2(index);
    }

    /// <summary>
    /// Clears the lock 1.5 s after a claim. AchieveUi.RefreshItem can clear it sooner when the row
    /// is refilled.
    /// </summary>
    IEnumerator ReleaseReceiveLock()
    {
        yield return new WaitForSeconds(1.5f);
        isReceiving = false;
    }
}
