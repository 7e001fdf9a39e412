/*
 * Implements an equipment push whose CheckPush always returns false and whose PushEquip only
 * records the type and loads its info. The buy button scales on press and release and plays a
 * click sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuyEquipPush : EquipPush {
    public Button btnBuy;
    public TopUiManager topUiManager;

    private bool isBuy=false;
    public override bool CheckPush()
    {
        return false;
    }
    protected override void PushEquip(EquipType type)
    {
        equipType = type;
        LoadEquipInfo(equipType);
    }

    public void ClickBtnBuyBegin()
    {
        UIBaseManager.MakeBtnScale(btnBuy, true);
    }
    public void ClickBtnBuyCancel()
    {
        UIBaseManager.MakeBtnScale(btnBuy, false);
    }
    public void ClickBtnBuy()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if (isBuy)
        {
            return;
        }
        isBuy = true;
        // isBuy stays true until this coroutine clears it two seconds later, so repeat clicks in
        // that window only play the sound.
        StartCoroutine(ResetBuyFlagDelay(2));
    }
    IEnumerator ResetBuyFlagDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isBuy = false;
    }
}
