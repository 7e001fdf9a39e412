/*
 * Sells stamina for diamonds as a shop entry. InitItem takes the top bar and canvas from the
 * owning stamina border and fills the count and price labels from the IAP data. A click is
 * debounced and then buys in one of two ways: locally, by deducting diamonds and adding stamina,
 * or through a server message whose reply or timeout closes the wait indicator. On success it
 * plays effects and refreshes the stamina and diamond display after 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;



public class StaminaIapItem : IapItemBase
{
    public StaminaShopBorder staminaBorder;

    public GameObject imgAwardModel;

    public override void InitItem()
    {
        this.isClickBuy = false;
        this.isBuying = false;
        // topUi and curCvs must be set here before any buy, because success uses curCvs for the
        // fly-down animation and topUi for the delayed refresh.
        this.topUi = this.staminaBorder.topUi;
        this.curCvs = this.staminaBorder.curCvs;

        IapData data = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        this.transform.Find("txtCount").GetComponent<Text>().text = "X" + data.iapContents[0].count;
        Text txtBuy = btnBuy.transform.Find("Text").GetComponent<Text>();
        txtBuy.text = data.dimond.ToString();
    }

    public override void ClickBtnBuy()
    {
        // isClickBuy ignores repeat taps. It is set before the base ReleaseClickBuy coroutine is
        // started.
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

    void BuyOffline()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        // The deduction's result decides the branch: stamina is added only when the deduction
        // reports success, and otherwise the not-enough prompt shows.
        if (GameDataManager.ChangeDiamond(-iapData.dimond, false))
        {
            GameDataManager.ChangeStrenth(iapData.iapContents[0].count);
            BuySuccessCallback();
        }
        else
        {
            UIBaseManager.ShowDiamondNotEnough();
        }
    }

    protected void BuyCurrencySuccessEvent()
    {
        StartCoroutine(RefreshResultDelay(0.8f));

        this.transform.GetComponent<DimondsFlyDown>().StartMove(imgAwardModel, curCvs);
    }

    protected virtual IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (topUi != null)
        {
            topUi.RereshCurrencyDelay(AwardType.strength);
            topUi.RereshCurrencyDelay(AwardType.diamond);
        }
    }


    void BuyOnline()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        if (GameDataManager.CheckDimondEnough(-iapData.dimond))
        {
            // Only the check is done locally. The message carries cost and stamina, and the result
            // arrives in NetBuyCallback or BuyTimeout.
            TransactonData transData = GenenralTransData(iapData);
            UIBaseManager.ShowNetWaiting();
            NetManager.GetInstance().SendMsgToWs("dbs", transData, NetBuyCallback, BuyTimeout);
        }
        else
        {
            UIBaseManager.ShowDiamondNotEnough();
        }
    }

    protected override TransactonData GenenralTransData(IapData iapData)
    {
        TransactonData ts = new TransactonData();
        ts.cost = iapData.dimond;
        ts.stamina = iapData.iapContents[0].count;
        return ts;
    }

    protected override void NetBuyCallback(NetAckData ackData)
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

    protected override void BuyTimeout()
    {
        UIBaseManager.OverNetWaiting();
        ShowBuyFailed();
    }

    protected override void BuySuccessCallback()
    {
        IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
        this.CreateGetMoneyParticle();
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
        BuyCurrencySuccessEvent();
        // The last value is diamonds per stamina point, e.g. 100 diamonds for 20 stamina gives 5.
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, iapData.iapContents[0].count, "strenth", "", iapData.dimond / iapData.iapContents[0].count);
        GameSDKManager.GetInstance().FBLogBuyItem("strenth", "diamond", iapData.dimond);
    }
}
