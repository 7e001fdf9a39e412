/*
 * Shows a one-time real-money chest gift and hides itself once the gift is marked sold. On success
 * it grants the chest locally when offline, optionally closes the current border and opens the
 * chest award dialog. When that dialog reports the award collected, the top bar's gold and
 * diamonds are refreshed and the item hides. Purchase and recommend-pop events are logged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;


public class TrainEpicIap : IapItemBase
{
    private void OnEnable()
    {
        InitItem();
    }

    public override void InitItem()
    {
        // This is checked on every enable, so a sold gift stays hidden and the rest of the setup
        // is skipped.
        if (GameSDKManager.GetInstance().GetIapIns().IsTrainEpicGiftSaled())
        {
            this.gameObject.SetActive(false);
            return;
        }
        this.isClickBuy = false;
        this.isBuying = false;
        IapData data = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        GameChestData chestData = GameChestDataManager.GetInstance().GetChestData(data.iapContents[0].awId);
        Text txtBuy = btnBuy.transform.Find("Text").GetComponent<Text>();
        // The label shows the real-money price string, not a diamond cost.
        txtBuy.text = data.price;
    }

    void ReceiveGiftCallback(object sender, EventArgs e)
    {
        topUi.ReflushGold();
        topUi.ReflushDiamond();
        this.gameObject.SetActive(false);
    }

    protected virtual IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        topUi.RereshCurrencyDelay(AwardType.diamond);
    }

    protected override void BuySuccessCallback()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        // The sale flag, the spent amount and the chest are recorded in this method only when
        // offline.
        if (!GameConfig.isOnline)
        {
            GameSDKManager.GetInstance().GetIapIns().SaleTrainEpicGift();
            GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
            GameChestDataManager.GetInstance().GiveAChest(iapData.iapContents[0].awId, GameDataManager.GetMultiStage());
        }

        if (isDestroyAfterBuy)
        {
            UIBaseManager.PopRemoveABorder();
        }

        GameObject chestAwardDialog = UIBaseManager.PushANewBorder("ChestAndCard/palChestAwardNine"
                                                                   , null
                                                                   , BorderShowMode.appear);
        ChestAwardShow run = chestAwardDialog.transform.GetComponent<ChestAwardShow>();
        // ReceiveGiftCallback runs when the dialog raises receiveChestAward; it refreshes the
        // currencies and hides this item.
        run.receiveChestAward += ReceiveGiftCallback;
        run.Init(iapData.iapContents[0].awId, GameDataManager.GetMultiStage(), false);

        UnityEngine.Debug.Log("iap_for_trainepic: rmb:" + iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);

        GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "TrainEpic", "buy");
        GameSDKManager.GetInstance().FBLogRecommendPop("TrainEpic", "buy");
    }
}
