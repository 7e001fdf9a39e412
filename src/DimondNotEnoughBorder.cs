/*
 * Prompt shown when diamonds run short: each shop button clears all open borders, pushes the
 * cvsShop canvas and raises callShopDimonds or callShopGolds. The press-began and cancel handlers
 * scale the OK button.
 */
using UnityEngine;
using UnityEngine.UI;


public class DimondNotEnoughBorder : BorderBase {


    public Button btnOk;

    /// <summary>
    /// Set by the first shop click and never cleared here, so repeated taps on one instance open
    /// the shop only once.
    /// </summary>
    private bool isGotoShop;

    public void ClickBtnGotoShop()
    {
        if (isGotoShop) return;
        isGotoShop = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        UIBaseManager.ClearAllBorders();
        UIBaseManager.PushAndGotoCvs("cvsShop", true, false);
        GameEventManager.NoticeTriggerEvent(GameEventType.callShopDimonds);
    }

    public void ClickBtnGotoCoinShop()
    {
        if (isGotoShop) return;
        isGotoShop = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        UIBaseManager.ClearAllBorders();
        UIBaseManager.PushAndGotoCvs("cvsShop", true, false);
        GameEventManager.NoticeTriggerEvent(GameEventType.callShopGolds);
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
