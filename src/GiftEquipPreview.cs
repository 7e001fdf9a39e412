using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The "palPushGiftEquip" panel: previews the equipment of a recharge gift (RechargetGiftItem),
/// one row per equipment id with its name and picture. It was pushed with PushNewBorder, so the
/// inherited ClickBtnHide closes and destroys it.
/// </summary>
public class GiftEquipPreview : BorderBase
{
    //预设条目
    public GameObject palEquipItem;

    public void InitContent(List<int> equipIds)
    {
        Transform parent = transform.Find("body").Find("palEquips");
        // Old rows are cleared first so that a second call does not stack duplicates.
        for (int i = 0; i < parent.childCount; ++i)
        {
            Destroy(parent.GetChild(i).gameObject);
        }

        for (int i = 0; i < equipIds.Count; ++i)
        {
            EquipData equipData = EquipDataManager.GetEquipData(equipIds[i]);
            GameObject item = Instantiate(palEquipItem);
            item.transform.SetParent(parent, false);

            Text txtName = item.transform.Find("txtName").GetComponent<Text>();
            txtName.text = equipData.name;

            Image imgEquip = item.transform.Find("imgEquip").GetComponent<Image>();
            string totalPath = UIBaseManager.GetUiSpritePath("EquipShop/");
            totalPath += equipData.itemPath;
            imgEquip.sprite = Resources.Load(totalPath, typeof(Sprite)) as Sprite;
        }
    }
}
