/*
 * Short-diamonds prompt that closes itself and pushes the shop/IapDimondBorder border with a
 * scale-up show mode, rather than moving to the shop canvas; both shop buttons do the same.
 */
using UnityEngine;
using UnityEngine.UI;


public class DimondNotEnoughPushBorder : BorderBase {


    public Button btnOk;

    /// <summary>
    /// Set on the first click so a second tap cannot push another border while this one closes.
    /// </summary>
    private bool isGotoShop;

    public void ClickBtnGotoShop()
    {
        if (isGotoShop) return;
        isGotoShop = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        CloseBorder();
        UIBaseManager.PushANewBorder("shop/IapDimondBorder", null, BorderShowMode.scaleUp, null);
    }

    public void ClickBtnGotoCoinShop()
    {
        if (isGotoShop) return;
        isGotoShop = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        CloseBorder();
        UIBaseManager.PushANewBorder("shop/IapDimondBorder", null, BorderShowMode.scaleUp, null);
    }

    
    public void ClickBtnGotoShopBegan()
    {
        UIBaseManager.MakeBtnScale(btnOk, true);
    }

    public void ClickBtnGotoShopCancel()
    {
        UIBaseManager.MakeBtnScale(btnOk, false);
    }
}
