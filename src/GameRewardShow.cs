/*
 * Shows a single reward card: the public ShowReward stores the RewardData, starts the rotating
 * light behind the card, fills the card by quality and award type, and half a second later
 * switches on an epic or normal highlight effect. The card's look comes from quality sprites that
 * GameChestDataManager supplies, and one child part per award type gets its icon and, for
 * equipment, its name and new badge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Text;

/// <summary>
/// Plain data for one reward; awardId is read as an equipment id for equip rewards and cast to
/// GamePropType for prop rewards.
/// </summary>
public class RewardData {
    public AwardType awType;
    public CardQuality qa;
    public int awardId; //预设量
    public int count; //数量
}


public class GameRewardShow : BorderBase {
    private RewardData rewardData;
    public RotationZLoop lightBg;
    public Transform awardCard;
    
    /// <summary>
    /// path, when given, replaces the quality-based diamond icon name and has no effect for other
    /// award types.
    /// </summary>
    public void ShowReward(RewardData rwData, string path = null) {
        rewardData = rwData;
        lightBg.StartMoveLater();
        ShowReward(path);
        StartCoroutine(HighLightCardDelay(0.5f));
    }

    /// <summary>
    /// Expects children btmShow, txtCount and one part per award type under awardCard; if a child
    /// is missing, Find returns null and the GetComponent call that follows throws.
    /// </summary>
    private void ShowReward(string path) {
        string rwPath = GameChestDataManager.GetInstance().GetQualityPath(rewardData.qa);
        string bgPath = GameChestDataManager.GetInstance().GetQualityBgPath(rewardData.qa);

        awardCard.transform.GetComponent<Image>().overrideSprite =
            Resources.Load(rwPath, typeof(Sprite)) as Sprite;

        awardCard.transform.Find("btmShow").GetComponent<Image>().overrideSprite =
            Resources.Load(bgPath, typeof(Sprite)) as Sprite;

        Transform diaPar = awardCard.transform.Find("diamondPart");
        Transform goldPar = awardCard.transform.Find("goldPart");
        Transform equipPar = awardCard.transform.Find("equipPart");
        Transform energyPar = awardCard.transform.Find("energyPart");
        Transform propPar= awardCard.transform.Find("propPart");

        // Only the part that matches awType is switched on and filled; an award type not listed
        // here shows just the quality card and the count.
        if (rewardData.awType == AwardType.equip) {
            equipPar.gameObject.SetActive(true);
            LoadEquip(equipPar);
        } else if (rewardData.awType == AwardType.gold) {
            goldPar.gameObject.SetActive(true);
            LoadGold(goldPar);
        } else if (rewardData.awType == AwardType.diamond) {
            diaPar.gameObject.SetActive(true);
            LoadDiamond(diaPar, path);
        } else if (rewardData.awType == AwardType.strength) {
            energyPar.gameObject.SetActive(true);
            LoadEnergy(energyPar);
        } else if (rewardData.awType == AwardType.prop) {
            propPar.gameObject.SetActive(true);
            LoadProp(propPar);
        }
        // The count text is X followed by the number, for example X5 for five items.
        awardCard.transform.Find("txtCount").GetComponent<Text>().text =
                    "X" + rewardData.count.ToString();
        awardCard.gameObject.SetActive(true);
    }


    private void LoadEquip(Transform equipPart) {
        EquipData eqData = EquipDataManager.GetEquipData(rewardData.awardId);
        Text txtName = equipPart.Find("txtName").GetComponent<Text>();
        txtName.text = eqData.name;
        string str = UIBaseManager.GetUiSpritePath("EquipShop/"); //圖集
        str += eqData.itemPath;
        Image imgIcon = equipPart.Find("imgIcon").GetComponent<Image>();//圖片
        imgIcon.sprite = Resources.Load(str, typeof(Sprite)) as Sprite;
        GameObject goNew = equipPart.Find("btmNew").gameObject;
        // The new badge follows EquipDataManager's list of new equipment for this id.
        if (EquipDataManager.IsInNewEquip(eqData.id)) {
            goNew.SetActive(true);
        } else {
            goNew.SetActive(false);
        }
    }

    private void LoadGold(Transform goldPart) {
        Image imgIcon = goldPart.Find("imgIcon").GetComponent<Image>();
        StringBuilder strBuder = new StringBuilder();
        strBuder.Append(UIBaseManager.GetStarUiSpritePath("shop/"));
        // The gold icon depends on quality: epic uses sc_jb_03, excellent sc_jb_02 and every other
        // quality sc_jb_01; diamonds below follow the same pattern.
        if (rewardData.qa == CardQuality.epic) {
            strBuder.Append("sc_jb_03");
        } else if (rewardData.qa == CardQuality.excellent) {
            strBuder.Append("sc_jb_02");
        } else {
            strBuder.Append("sc_jb_01");
        }
        imgIcon.overrideSprite = Resources.Load(strBuder.ToString(), typeof(Sprite)) as Sprite;
    }

    private void LoadDiamond(Transform part,string path) {
        Image imgIcon = part.Find("imgIcon").GetComponent<Image>();
        StringBuilder strBuder = new StringBuilder();
        strBuder.Append(UIBaseManager.GetStarUiSpritePath("shop/"));
        // A name passed in by the caller takes precedence over the choice by quality.
        if(path != null) {
            strBuder.Append(path);
        } else if (rewardData.qa == CardQuality.epic) {
            strBuder.Append("sc_zs_06");
        } else if (rewardData.qa == CardQuality.excellent) {
            strBuder.Append("sc_zs_02");
        } else {
            strBuder.Append("sc_zs_01");
        }
        imgIcon.overrideSprite = Resources.Load(strBuder.ToString(), typeof(Sprite)) as Sprite;
    }

    private void LoadEnergy(Transform part) {
        Image imgIcon = part.Find("imgIcon").GetComponent<Image>();
        StringBuilder strBuder = new StringBuilder();
        strBuder.Append(UIBaseManager.GetStarUiSpritePath("shop/guanka_9"));
        imgIcon.overrideSprite = Resources.Load(strBuder.ToString(), typeof(Sprite)) as Sprite;
    }

    private void LoadProp(Transform part) {
        Image imgIcon = part.Find("imgIcon").GetComponent<Image>();
        StringBuilder strBuder = new StringBuilder();
        strBuder.Append(UIBaseManager.GetStarUiSpritePath("shop/guanka_9"));
        // The icon comes from UIBaseManager.GetPropPath for the prop type held in awardId.
        imgIcon.overrideSprite = Resources.Load(UIBaseManager.GetPropPath((GamePropType)rewardData.awardId), typeof(Sprite)) as Sprite;
    }


    private IEnumerator HighLightCardDelay(float delay) {
        yield return new WaitForSeconds(delay);
        // ShowReward delays this by 0.5 s, until after the card is filled; epic gets epicEffect
        // and every other quality gets normalEffect.
        if(rewardData.qa == CardQuality.epic) {
            awardCard.Find("epicEffect").gameObject.SetActive(true);
        } else {
            awardCard.Find("normalEffect").gameObject.SetActive(true);
        }
    }
}//class
