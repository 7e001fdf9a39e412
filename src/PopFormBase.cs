/*
 * Base for popup forms with a confirm button: the press and release handlers scale that button,
 * and confirm and the overridable close both pop the current border.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopFormBase : MonoBehaviour
{
    public Button btnConfirm;
    public void ClickBtnAfterBuyConfirmBegin()
    {
        UIBaseManager.MakeBtnScale(btnConfirm, true);
    }


    public void ClickBtnAfterBuyConfirmCancel()
    {
        if (btnConfirm != null)
        {
            UIBaseManager.MakeBtnScale(btnConfirm, false);
        }
    }

    public void ClickBtnAfterBuyConfirm()
    {
        UIBaseManager.PopRemoveBorder();
    }

    public virtual void ClickBtnClose()
    {
        UIBaseManager.PopRemoveBorder();
    }
}
