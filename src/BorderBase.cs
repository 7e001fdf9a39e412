using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Base for pop-up panels: hide or close through UIBaseManager, with a lock against repeated taps.
/// </summary>
public class BorderBase : MonoBehaviour
{
	public delegate void BorderCloseEventHandler(object sender, System.EventArgs e);

    /// <summary>  
    /// close a border 
    /// </summary>
    public event BorderCloseEventHandler closeEvent;

    /// <summary>
    /// close button of this border
    /// </summary>
    public Button btnBorder;

    /// <summary>
    /// protecting button from clicking twice
    /// </summary>
    protected bool isBtnLocked;

    /// <summary>
    /// Removes the panel from the stack first, then notifies listeners of closeEvent.
    /// </summary>
    public virtual void CloseBorder()
    {
        UIBaseManager.PopRemoveABorder();
        if (this.closeEvent != null)
            this.closeEvent.Invoke(this, new System.EventArgs());
    }

    /// <summary>
    /// make a border hide
    /// </summary>
    public void HideBorder()
    {
        UIBaseManager.PopBorder();
    }


    public virtual void ClickBtnHide()
    {
        if (isBtnLocked)
        {
            return;
        }
        isBtnLocked = true;
        // Hiding unlocks again after half a second because the panel can be shown again, while
        // closing keeps the lock for good.
        StartCoroutine(ReleaseClose());
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        HideBorder();
    }

    IEnumerator ReleaseClose()
    {
        // Any tap within 0.5 seconds of a hide is ignored.
        yield return new WaitForSeconds(0.5f);
        isBtnLocked = false;
    }

    /// <summary>
    /// when close button pressed
    /// </summary>
    public virtual void ClickBtnClose()
    {
        if (isBtnLocked)
        {
            return;
        }
        isBtnLocked = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        CloseBorder();

    }

    /// <summary>
    /// change btn scale to offset the effect of button animation 
    /// </summary>
    public void ClickBtnCloseBegan()
    {
        UIBaseManager.MakeBtnScale(btnBorder, true);
    }

    /// <summary>
    /// change btn scale to offset the effect of button animation 
    /// </summary>
    public void ClickBtnCloseCancle()
    {
        UIBaseManager.MakeBtnScale(btnBorder, false);
    }
}
