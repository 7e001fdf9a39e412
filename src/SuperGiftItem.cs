/*
 * Gift-pack item that overrides SetEquipContent to fill the pack's title, description and the
 * contents of its first award set. Equipment names are joined into one line, and diamond and gold
 * amounts go to their own text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// rechareItem.
/// </summary>
public class SuperGiftItem : RechargetGiftItem
{
    protected override void SetEquipContent(RechargeGiftData data)
    {
        Text txtDesc = this.transform.Find("txtDesc").GetComponent<Text>();
        txtDesc.text = DescManager.GetInstance().ParseDescString(data.priceDesc);
        Image imgTitle = this.transform.Find("imgTitle").GetComponent<Image>();
        // Pack id 5 gets its own title sprite. Every other id shares the second one.
        if (data.id == 5)
        {
            imgTitle.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("rechargeGift/libao_14"), typeof(Sprite)) as Sprite;
        }
        else
        {
            imgTitle.sprite = Resources.Load(UIBaseManager.GetUiSpritePath("rechargeGift/libao_13"), typeof(Sprite)) as Sprite;
        }
        GameObject btmContentGo = this.transform.Find("btmContent").gameObject;
        GameObject contentLoayoutGo = btmContentGo.transform.Find("contentLayout").gameObject;
        Text txtEquip = contentLoayoutGo.transform.Find("txtEquipContents").GetComponent<Text>();
        GameObject palCurrencyLayout = contentLoayoutGo.transform.Find("btmCurrency").gameObject;
        Text txtCoin = palCurrencyLayout.transform.Find("txtCoins").GetComponent<Text>();
        Text txtCach = palCurrencyLayout.transform.Find("txtCashs").GetComponent<Text>();


        // Only the first award set is shown.
        RechargeAwardData awardData = data.awardDatas[0];
        string equipName = string.Empty;
        int lastEquipCount = 0;
        // Equipment names are joined with "  +  ", so two items A and B read "A  +  B". If a
        // diamond or gold type appears more than once, the last amount wins. If a type is absent,
        // its text keeps its previous value.
        for (int i = 0; i < awardData.awtype.Count; i++)
        {
            if (awardData.awtype[i] == AwardType.equip)
            {
                EquipData equipData = EquipDataManager.GetEquipData(awardData.awardId[i]);

                if (lastEquipCount > 0)
                {
                    equipName += "  +  " + equipData.name;
                }
                else
                {
                    equipName += equipData.name;
                }
                lastEquipCount++;
            }
            else if (awardData.awtype[i] == AwardType.diamond)
            {
                txtCach.text = awardData.award[i].ToString();
            }
            else if (awardData.awtype[i] == AwardType.gold)
            {
                txtCoin.text = awardData.award[i].ToString();
            }
        }
        txtEquip.text = equipName;
    }
}
