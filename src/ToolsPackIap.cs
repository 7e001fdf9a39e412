/*
 * Sells a tools pack for diamonds and refreshes its price label each time it is enabled. A
 * debounced click takes one of two paths. It either deducts diamonds locally and calls
 * BuyCallback(true), or it sends a server message whose reply or timeout closes the wait indicator
 * and leads to BuySuccessCallback or a failure prompt. Both success paths show the training gift
 * dialog for the tool pack, spawn a particle, log the purchase and refresh gold and diamonds in
 * the top bar.
 */
using UnityEngine;
using UnityEngine.UI;


public class ToolsPackIap : IapItemBase
{
    private void OnEnable()
    {
        InitItem();
    }

    public override void InitItem()
    {
        this.isClickBuy = false;
        this.isBuying = false;
        IapData data = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        Text txtBuy = btnBuy.transform.Find("txtBuy").GetComponent<Text>();
        txtBuy.text = data.dimond.ToString();
    }

    public override void ClickBtnBuy()
    {
        if (this.isClickBuy)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        this.isClickBuy = true;
        StartCoroutine(ReleaseClickBuy());
        if (GameConfig.isOnline)
        {
            this.BuyOnline();
        }
        else
        {
            this.BuyOffline();
        }
    }

    void BuyOnline()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        if (GameDataManager.CheckDimondEnough(-iapData.dimond))
        {
            TransactonData transData = GenenralTransData(iapData);
            // The request goes out before the wait indicator is shown, and both NetBuyCallback and
            // BuyTimeout close it.
            NetManager.GetInstance().SendMsgToWs("dbt", transData, NetBuyCallback, BuyTimeout);
            UIBaseManager.ShowNetWaiting();
        }
        else
        {
            UIBaseManager.ShowDiamondNotEnough();
        }
    }

    void BuyOffline()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        if (GameDataManager.ChangeDiamondOnline(-iapData.dimond))
        {
            BuyCallback(true);
        }
        else
        {
            UIBaseManager.ShowDiamondNotEnough();
        }
    }

    public override void BuyCallback(bool result = false)
    {
        // isBuying is cleared first so that either outcome leaves the item ready for another
        // purchase.
        isBuying = false;
        if (result)
        {
            // Only this path records the sale through SaleToolsPack. The server-reply path in
            // BuySuccessCallback does not call it.
            GameSDKManager.GetInstance().GetIapIns().SaleToolsPack();
            GameObject dialog = UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder", null);
            dialog.GetComponent<PurchaseTrainSuccessBorder>().init(TrainGiftType.toolPack);
            this.CreateGetMoneyParticle();
            IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
            string gift_name = "toolpack";
            UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, gift_name, "", iapData.dimond);

            GameSDKManager.GetInstance().FBLogBuyItem(gift_name, "diamond", iapData.dimond);

            // topUi is not null-checked here, so it must be assigned before a successful buy.
            topUi.RereshCurrencyDelay(AwardType.gold);
            topUi.RereshCurrencyDelay(AwardType.diamond);
        }
        else
        {
            UIBaseManager.PushANewBorder("common/IapFailedBorder");
        }
    }

    TransactonData GenenralTransData(IapData iapData)
    {
        TransactonData ts = new TransactonData();
        ts.cost = iapData.dimond;
        // Each pack carries fixed amounts, 20 for nowind and 20 for roomin, sent along with the
        // diamond cost.
        ts.nowind = 20;
        ts.roomin = 20;
        return ts;
    }

    void NetBuyCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        if (ackData.code == ServerRetCode.success)
        {
            BuySuccessCallback();
        }
        else
        {
            ShowBuyFailed();
        }
    }

    /// <summary>
    /// Because this is private, NetBuyCallback and BuyTimeout in this class use this version, which
    /// clears isBuying before showing the failure prompt.
    /// </summary>
    void ShowBuyFailed()
    {
        isBuying = false;
        UIBaseManager.ShowPurchaseFailed();
    }

    void BuyTimeout()
    {
        UIBaseManager.OverNetWaiting();
        ShowBuyFailed();
    }

    void BuySuccessCallback()
    {
        isBuying = false;
        GameObject dialog = UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder", null);
        dialog.GetComponent<PurchaseTrainSuccessBorder>().init(TrainGiftType.toolPack);

        this.CreateGetMoneyParticle();

        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        string gift_name = "toolpack";
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, gift_name, "", iapData.dimond);

        GameSDKManager.GetInstance().FBLogBuyItem(gift_name, "diamond", iapData.dimond);

        topUi.RereshCurrencyDelay(AwardType.gold);
        topUi.RereshCurrencyDelay(AwardType.diamond);
    }
}
