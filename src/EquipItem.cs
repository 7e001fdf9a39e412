/*
 * An equipment grid cell. InitItem sets the type, the index into EquipDataManager's shown group
 * for that type, and the shop UI. A click clears the new badge, then opens the single-equipment
 * border when the cell is the current equipment, or the compare border otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipItem : MonoBehaviour
{
    public int index;
    private EquipType equipType;
    private EquipShopUiManager equipShopUi;

    public void InitItem(EquipType type, int idx, EquipShopUiManager shopUi)
    {
        this.equipType = type;
        this.index = idx;
        this.equipShopUi = shopUi;
    }
    public void SetEquipShopUI(EquipShopUiManager shopUi)
    {
        this.equipShopUi = shopUi;
    }

    public void ClickBtnItem()
    {
        int curEuipId = EquipDataManager.GetCurEquipId(this.equipType);
        // index must lie within GetEquipGrpShow for equipType, both of which InitItem sets.
        int itemEquipId = EquipDataManager.GetEquipGrpShow(this.equipType)[this.index];
        if (EquipDataManager.IsInNewEquip(itemEquipId))
        {
            this.transform.Find("scaleShow").Find("imgNew").gameObject.SetActive(false);
            EquipDataManager.RemoveNewEquips(itemEquipId);
            // The bottom bar rechecks its badge after the new mark is removed.
            this.equipShopUi.bottomUi.CheckHasNewEquip();
        }
        if (curEuipId == itemEquipId)
        {
            this.equipShopUi.ShowAEquipBorder(this.equipType, this.index);
            return;
        }
        this.equipShopUi.ShowCompareEquipBorder(this.equipType, this.index);

    }
    public void ClickBtnItemBegan()
    {
        UIBaseManager.MakeBtnScale(this.transform.GetComponent<Button>(), true);
    }

    public void ClickBtnItemCancle()
    {
        UIBaseManager.MakeBtnScale(this.transform.GetComponent<Button>(), false);
    }
}
