/*
 * Shows one piece of equipment with its upgrade controls and handles the coin-paid upgrade.
 * LoadEquipInfo loads the equipment by id and keeps the optional shop manager, then runs the same
 * fill steps as the trial panel. The overrides show either a disabled button with "Full Level!" or
 * a requirement text, or an upgrade button whose price is colored by the current gold.
 * ClickUpgradeEquip uses isBuy to block repeat taps for two seconds. It spends the gold, raises
 * the level only if enough cards are held, then closes and opens the upgrade result border. When
 * shopUi is set, borders go under the shop's parent and the shop is notified.
 */
using UnityEngine;
using UnityEngine.UI;


/*
 * 选择装备界面。
 * */
public class SelectEquipPush : EquipPushBase {
    //装备Shop界面
    protected EquipShopUiManager shopUi;

    /// <summary>
    /// Exactly one of these two buttons is left active by each level override.
    /// </summary>
    public Button btnUpdate;
    public Button btnNoUpdate;

    //---------------------------------------------------------
    public void LoadEquipInfo(int equipId,EquipShopUiManager equipshopUi)
    {
        // Resets the purchase guard inherited from the base class, so a reloaded panel accepts a
        // tap.
        isBuy = false;
        GetEquip(equipId);
        // Stored before the setters run; null is allowed and sends later borders to the default
        // parent.
        shopUi = equipshopUi;
        SetEquipSkillInfo();
        SetEuipProp();
        SetEquipLevInfo();
        StartCoroutine(StartEquipShowDelay(0.1f));
        SetName();
    }

    protected override void SetEquipMaxLev(Transform levParent)
    {
        // The base sets the maxed bar first, then the button shows the full-level text.
        base.SetEquipMaxLev(levParent);
        btnNoUpdate.gameObject.SetActive(true);
        btnNoUpdate.transform.Find("Text").GetComponent<Text>().text = "Full Level!";
        btnUpdate.gameObject.SetActive(false);
    }

    protected override void SetEquipCanUpgrade(Transform levParent, bool canUpgrade, int gradeNeed = 0)
    {
        base.SetEquipCanUpgrade(levParent, canUpgrade, gradeNeed);
        //设置升级按钮
        if (canUpgrade == false)
        {
            btnNoUpdate.gameObject.SetActive(true);
            // The requirement text comes from gradeNeed, which defaults to 0 when the caller omits
            // it.
            btnNoUpdate.transform.Find("Text").GetComponent<Text>().text = DescManager.GetInstance().GetEquipUpgradeNeedString(gradeNeed);
            btnUpdate.gameObject.SetActive(false);
        }
        else
        {
            btnNoUpdate.gameObject.SetActive(false);
            btnUpdate.gameObject.SetActive(true);
            Text txtPrice = btnUpdate.transform.Find("txtPrice").GetComponent<Text>();
            int goldNeed = EquipDataManager.GetUpdateGoldNeed(equipData);
            txtPrice.text = PublicFunction.ConvertNumToScientific(goldNeed);
            // The comparison uses >=, so exact funds count as affordable: 500 gold for a 500 cost
            // shows white, 499 shows red.
            if (GameDataManager.gold >= goldNeed)
            {
                txtPrice.color = new Color(1, 1, 1);
            }
            //否则
            else
            {
                txtPrice.color = new Color(1, 0, 0);
            }
        }
    }

    public void ClickUpgradeEquip()
    {
        if (isBuy)
        {
            return;
        }

        isBuy = true;
        // The guard is released after two seconds even if the purchase fails.
        StartCoroutine(ReleaseBuyDelay(2f));
        // The cost is recomputed at tap time, because gold may have changed since the price was
        // drawn.
        int goldNeed = EquipDataManager.GetUpdateGoldNeed(equipData);
        if (GameDataManager.gold>= goldNeed)
        {
            //升级了
            //扣钱
            if (shopUi != null)
            {
                // If ChangeGoldOnline returns false, nothing else happens and no prompt is shown.
                if(GameDataManager.ChangeGoldOnline(-goldNeed))
                {
                    //如果卡片碎片足够，直接升级
                    int cardPercent = EquipDataManager.GetNextLevPercentCard(equipData.id);
                    int cardNeed = EquipDataManager.GetNextLevNeedCard(equipData.id);
                    // Gold is spent either way, but the level rises only when the cards reach the
                    // requirement: with 8 of 10 cards, the coins are taken and the result border
                    // still opens, without an upgrade.
                    if (cardPercent >= cardNeed)
                    {
                        EquipDataManager.UpgradeEquipLevs(equipData.id);//升级装备
                    }
                    // This border closes before the result border is pushed under the shop's
                    // parent.
                    CloseBorder();
                    GameObject complete = UIBaseManager.PushANewBorder("EquipShop/EquipUpGradeBorder", shopUi.transform.parent);
                    complete.GetComponent<EquipUpgradeBorder>().LoadEquipInfo(equipData.id);
                    // The shop is told which equipment changed, after the result border has
                    // loaded.
                    shopUi.UpgradeAEquipCallBack(equipData.id);

                    // The tracked amount is the cost divided by 100: 2500 coins report 25.
                    UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "equip_upgrade", string.Empty, goldNeed / 100f);
                    GameSDKManager.GetInstance().FBLogBuyItem("equip_upgrade", "coin", goldNeed);
                }
            }
            else
            {
                // Same flow without a shop: default parent, no shop callback and no tracking.
                if (GameDataManager.ChangeGoldOnline(-goldNeed))
                {
                    //如果卡片碎片足够，直接升级
                    int cardPercent = EquipDataManager.GetNextLevPercentCard(equipData.id);
                    int cardNeed = EquipDataManager.GetNextLevNeedCard(equipData.id);
                    if (cardPercent >= cardNeed)
                    {
                        EquipDataManager.UpgradeEquipLevs(equipData.id);//升级装备
                    }
                    CloseBorder();
                    GameObject complete = UIBaseManager.PushANewBorder("EquipShop/EquipUpGradeBorder");
                    complete.GetComponent<EquipUpgradeBorder>().LoadEquipInfo(equipData.id);
                }
            }
        }
        //金币不足，提示
        else
        {
            if (shopUi != null)
            {
                // When gold is short, only a notice opens, and no coins are touched.
                UIBaseManager.PushANewBorder("common/CoinsNotEnoughBorder", shopUi.transform.parent);
            }
            else
            {
                UIBaseManager.PushANewBorder("common/CoinsNotEnoughBorder");
            }
        }
    }

    public void ClickUpgradeEquipBegan()
    {
        // Press and release scale the upgrade button as touch feedback.
        UIBaseManager.MakeBtnScale(btnUpdate, true);
    }

    public void ClickUpgradeEquipCancel()
    {
        UIBaseManager.MakeBtnScale(btnUpdate, false);
    }
}
