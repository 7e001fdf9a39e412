/*
 * Offers the double-reward training gift for real money and shows it as received once sold. Each
 * time the item is enabled, InitItem fills the price label and sets the received state. A purchase
 * result arrives through either BuyCallback or BuySuccessCallback. Both record or read the sale,
 * optionally close the current border, show the double-reward success dialog, update the received
 * state and log the purchase.
 */
using UnityEngine;
using UnityEngine.UI;


public class TrainRewardIap : IapItemBase
{
    public GameObject imgReceived;

    private void OnEnable()
    {
        this.InitItem();
    }

    public override void InitItem()
    {
        this.isClickBuy = false;
        this.isBuying = false;
        IapData data = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        Text txtBuy = this.btnBuy.transform.Find("txtBuy").GetComponent<Text>();
        txtBuy.text = data.price;

        // This runs on every enable, so the button stays disabled after an earlier purchase.
        SetGiftReceived();
    }

    public override void BuyCallback(bool result = false)
    {
        base.isBuying = false;
        if (result)
        {
            // Recording the sale before SetGiftReceived lets that call disable the button at once.
            GameSDKManager.GetInstance().GetIapIns().SaleDoubleReward();
            IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
            if (base.isDestroyAfterBuy)
            {
                UIBaseManager.PopRemoveABorder();
            }
            GameObject popNode = UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder", null
                                                            , BorderShowMode.scaleUp);
            popNode.GetComponent<PurchaseTrainSuccessBorder>().init(TrainGiftType.doubleReward);
            this.CreateGetMoneyParticle();

            SetGiftReceived();

            UnityEngine.Debug.Log("iap_for_traindoublereward: rmb:" + iapData.rmb);
            UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
            GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);

            GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "trainDouble", "buy");
            GameSDKManager.GetInstance().FBLogRecommendPop("trainDouble", "buy");
        }
        else
        {
            // A false result only shows the failure border and records nothing.
            UIBaseManager.PushANewBorder("common/IapFailedBorder");
        }
        base.isBuying = false;
    }

    /// <summary>
    /// State comes solely from IsDoubleSaled. When sold, the received image shows and buying is
    /// disabled; otherwise the image is hidden and buying is enabled.
    /// </summary>
    void SetGiftReceived()
    {
        if (GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled())
        {
            imgReceived.SetActive(true);
            btnBuy.interactable = false;
        }
        else
        {
            imgReceived.SetActive(false);
            btnBuy.interactable = true;
        }
    }

    protected override void BuySuccessCallback()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        // The sale flag and spent amount are recorded here only when offline. Online,
        // SetGiftReceived below reflects whatever IsDoubleSaled reports.
        if (!GameConfig.isOnline)
        {
            GameSDKManager.GetInstance().GetIapIns().SaleDoubleReward();
            GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
        }

        // The pop happens before the push, so the success dialog is not the border that gets
        // removed.
        if (isDestroyAfterBuy)
        {
            UIBaseManager.PopRemoveABorder();
        }


        GameObject popNode = UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder", null
                                                        , BorderShowMode.scaleUp);
        popNode.GetComponent<PurchaseTrainSuccessBorder>().init(TrainGiftType.doubleReward);
        this.CreateGetMoneyParticle();

        SetGiftReceived();

        UnityEngine.Debug.Log("iap_for_traindoublereward: rmb:" + iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);

        GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "trainDouble", "buy");
        GameSDKManager.GetInstance().FBLogRecommendPop("trainDouble", "buy");
    }
}
