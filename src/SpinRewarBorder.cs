/*
 * Shows a spin-wheel reward card. The public ShowReward stores the data, starts the background
 * light and fills the card, and half a second later turns on an epic or normal highlight. The
 * private ShowReward loads the card and backing sprites by quality, activates the child part
 * matching the award type and fills it through a Load helper, then writes the count. Equipment
 * shows a name, icon and new marker; gold and diamond pick an icon by quality; energy uses a fixed
 * shop icon; props use UIBaseManager's prop path. spinData is shared by every helper and the
 * delayed highlight.
 */
using DG.Tweening;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class SpinRewarBorder : BorderBase {
    /// <summary>
    /// Set by the public ShowReward before any helper or the delayed highlight reads it.
    /// </summary>
    SpinData spinData;
    public RotationZLoop lightBg;
    public Transform awardCard;

    public void ShowReward(SpinData spdata) {
        spinData = spdata;
        lightBg.StartMoveLater();
        ShowReward();
        // The highlight turns on 0.5 seconds after the card appears.
        StartCoroutine(HighLightCardDelay(0.5f));
    }

    private void ShowReward() {
        string cardPath = GameChestDataManager.GetInstance().GetQualityPath(spinData.qa);
        string cardBgPath = GameChestDataManager.GetInstance().GetQualityBgPath(spinData.qa);
        // Resources.Load returns null for a missing path, and the as cast gives null for a
        // non-Sprite asset; a null overrideSprite lets the Image fall back to its own sprite.
        Sprite cardSprite = Resources.Load(cardPath, typeof(Sprite)) as Sprite;
        Sprite bgSprite = Resources.Load(cardBgPath, typeof(Sprite)) as Sprite;

        awardCard.transform.GetComponent<Image>().overrideSprite = cardSprite;
        awardCard.transform.Find("btmShow").GetComponent<Image>().overrideSprite = bgSprite;

        // All five parts are looked up, but only the one matching awType is activated; the rest
        // keep their current active state, and any other award type activates none.
        Transform diamondPart = awardCard.transform.Find("diamondPart");
        Transform goldPart = awardCard.transform.Find("goldPart");
        Transform equipPart = awardCard.transform.Find("equipPart");
        Transform energyPart = awardCard.transform.Find("energyPart");
        Transform propPart = awardCard.transform.Find("propPart");

        if (spinData.awType == AwardType.equip) {
            equipPart.gameObject.SetActive(true);
            LoadEquip(equipPart);
        }
        else if (spinData.awType == AwardType.gold) {
            goldPart.gameObject.SetActive(true);
            LoadGold(goldPart);
        }
        else if (spinData.awType == AwardType.diamond) {
            diamondPart.gameObject.SetActive(true);
            LoadDiamond(diamondPart);
        }
        else if (spinData.awType == AwardType.strength) {
            energyPart.gameObject.SetActive(true);
            LoadEnergy(energyPart);
        }
        else if (spinData.awType == AwardType.prop) {
            propPart.gameObject.SetActive(true);
            LoadProp(propPart);
        }
        // The count is written for every award type; for example, count 3 shows X3.
        awardCard.transform.Find("txtCount").GetComponent<Text>().text = "X" + spinData.count;
        awardCard.gameObject.SetActive(true);
    }

    private void LoadEquip(Transform equipPart) {
        // For equipment awards, awardId is the equipment id.
        EquipData data = EquipDataManager.GetEquipData(spinData.awardId);
        Text txtName = equipPart.Find("txtName").GetComponent<Text>();
        txtName.text = data.name;
        string path = UIBaseManager.GetUiSpritePath("EquipShop/");
        path += data.itemPath;
        Image imgIcon = equipPart.Find("imgIcon").GetComponent<Image>();
        // This part sets sprite rather than overrideSprite, which the other parts use.
        imgIcon.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        GameObject btnNewGo = equipPart.Find("btmNew").gameObject;
        // The new marker shows only while EquipDataManager reports this equipment as new.
        if (EquipDataManager.IsInNewEquip(data.id)) {
            btnNewGo.SetActive(true);
        }
        else {
            btnNewGo.SetActive(false);
        }
    }

    private void LoadGold(Transform goldPart) {
        Image imgIcon = goldPart.Find("imgIcon").GetComponent<Image>();
        StringBuilder builder = new StringBuilder();
        builder.Append(UIBaseManager.GetStarUiSpritePath("shop/"));
        // Epic, excellent and any other quality each map to their own gold icon file.
        if (spinData.qa == CardQuality.epic) {
            builder.Append("sc_jb_03");
        }
        else if (spinData.qa == CardQuality.excellent) {
            builder.Append("sc_jb_02");
        }
        else {
            builder.Append("sc_jb_01");
        }
        imgIcon.overrideSprite = Resources.Load(builder.ToString(), typeof(Sprite)) as Sprite;
    }

    private void LoadDiamond(Transform part) {
        Image imgIcon = part.Find("imgIcon").GetComponent<Image>();
        StringBuilder builder = new StringBuilder();
        builder.Append(UIBaseManager.GetStarUiSpritePath("shop/"));
        // Epic, excellent and any other quality each map to their own diamond icon file.
        if (spinData.qa == CardQuality.epic) {
            builder.Append("sc_zs_06");
        }
        else if (spinData.qa == CardQuality.excellent) {
            builder.Append("sc_zs_02");
        }
        else {
            builder.Append("sc_zs_01");
        }
        imgIcon.overrideSprite = Resources.Load(builder.ToString(), typeof(Sprite)) as Sprite;
    }

    private void LoadEnergy(Transform part) {
        Image imgIcon = part.Find("imgIcon").GetComponent<Image>();
        StringBuilder builder = new StringBuilder();
        builder.Append(UIBaseManager.GetStarUiSpritePath("shop/guanka_9"));
        // Energy always uses the same shop icon, whatever the quality or count.
        imgIcon.overrideSprite = Resources.Load(builder.ToString(), typeof(Sprite)) as Sprite;
    }

    private void LoadProp(Transform part) {
        Image imgIcon = part.Find("imgIcon").GetComponent<Image>();
        StringBuilder builder = new StringBuilder();
        builder.Append(UIBaseManager.GetStarUiSpritePath("shop/guanka_9"));
        // awardId is cast to GamePropType, and UIBaseManager turns it into the icon path.
        imgIcon.overrideSprite = Resources.Load(UIBaseManager.GetPropPath((GamePropType)spinData.awardId), typeof(Sprite)) as Sprite;
    }

    private IEnumerator HighLightCardDelay(float delay) {
        yield return new WaitForSeconds(delay);
        // Only epic quality gets epicEffect; every other quality gets normalEffect.
        if (spinData.qa == CardQuality.epic) {
            awardCard.Find("epicEffect").gameObject.SetActive(true);
        }
        else {
            awardCard.Find("normalEffect").gameObject.SetActive(true);
        }
    }
}
