/*
 * Applies the rewards of a completed in-app purchase. Each diamond result class only overrides
 * GetIapData to pick one IapData product. They all share one PurchaseSuccess, which credits the
 * product's first content count as diamonds and adds its price to the running purchase total. It
 * then logs the purchase and reports it through UmengTrack and FBLogPurchase. FirstPurchaseResult
 * reads its product directly and calls SaleFirstPurchase instead of crediting diamonds.
 */
using UnityEngine;

/// <summary>
/// Empty virtual hooks, so a purchase flow can call PurchaseSuccess or PurchaseFailed on any result
/// component; subclasses override only what they handle.
/// </summary>
public class IapResultBase:MonoBehaviour{

    public virtual void PurchaseSuccess()
    {
    }

    public virtual void PurchaseFailed()
    {

    }
}

public class DiamondPurchaseResult : IapResultBase
{
    
    /// <summary>
    /// The base picks product 1, the same product Diamond80PurchaseResult returns.
    /// </summary>
    protected virtual IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(1);
    }

    public override void PurchaseSuccess()
    {
        // Every later step reads this one record, so the credited diamonds, the price added to the
        // total and the tracked values all come from the same product.
        IapData iap = this.GetIapData();
        
        GameDataManager.ChangeDiamondOnline(iap.iapContents[0].count);
        // Diamonds per unit of price, sent as the tracking value: a count of 500 at an rmb of 30
        // gives about 16.67.
        float average = (float)(Mathf.Floor(iap.iapContents[0].count) / iap.rmb);
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(iap.rmb);

        Debug.Log("iap_for_diamond: rmb:"+iap.rmb+",diamond:"+ iap.iapContents[0].count);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iap.umengid, iap.iapContents[0].count.ToString(), iap.rmb, average);
        GameSDKManager.GetInstance().FBLogPurchase(iap.rmb, iap.umengid);
    }
}

public class Diamond80PurchaseResult : DiamondPurchaseResult
{
    protected override IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(1);
    }
}

public class Diamond500PurchaseResult : DiamondPurchaseResult
{

    protected override IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(2);
    }
}

public class Diamond1000PurchaseResult : DiamondPurchaseResult
{

    protected override IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(3);
    }
}

public class Diamond2400PurchaseResult : DiamondPurchaseResult
{

    protected override IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(4);
    }
}

public class Diamond7200PurchaseResult : DiamondPurchaseResult
{

    protected override IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(5);
    }
}

public class Diamond16000PurchaseResult : DiamondPurchaseResult
{

    protected override IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(6);
    }
}

public class FirstPurchaseResult : IapResultBase
{
    protected virtual IapData GetIapData()
    {
        return GameSDKManager.GetInstance().GetIapIns().GetIapData(1);
    }

    public override void PurchaseSuccess()
    {
        IapData iap = GameSDKManager.GetInstance().GetIapIns().GetIapData(19);
        // Unlike the diamond path, nothing is credited or tracked here; only SaleFirstPurchase and
        // the purchase total change.
        GameSDKManager.GetInstance().GetIapIns().SaleFirstPurchase();

        GameSDKManager.GetInstance().GetIapIns().AddIapCount(iap.rmb);

        Debug.Log("iap_for_FirstPurchase: rmb:" + iap.rmb + ",diamond:" + iap.iapContents[0].count);
    }
}
