/*
 * Diamond version of the coin shop. Items are built from the diamond recharge list, and a purchase
 * waits in BuyProduct until BuyCallback clears isBuying. A successful callback credits the
 * diamonds, runs the recharge event and reports the purchase; a failed one pushes an error border.
 * The top bar's diamond display is refreshed through RefreshResultDelay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class DiamondShopUi : CoinsShopUi
{

    private void OnEnable()
    {
        this.StartProc();
    }
    private void Update()
    {
        this.UpdateProc();
    }
    /// <summary>
    /// Clears the old items, then adds one per diamond entry; each item is given its index j in the
    /// diamond list.
    /// </summary>
    public override void LoadCoinItems()
    {
        for (int i = 0; i < this.content.transform.childCount; i++)
        {
            GameObject child = this.content.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(child);
        }

        int itemCount = RechargeDataManager.GetDiamondDatasCount();
        for (int j = 0; j < itemCount; j++)
        {
            GameObject itemObj = UnityEngine.Object.Instantiate(this.coinsItem);
            itemObj.transform.SetParent(this.content.transform, false);
            CoinsShopItem csItem = itemObj.GetComponent<CoinsShopItem>();
            csItem.SetCurrencyInfo(CurrencyType.diamond, j);
            csItem.SetItemContent();
        }
    }
    /// <summary>
    /// Starts billing with this shop as the callback target, then yields each frame until isBuying
    /// becomes false.
    /// </summary>
    protected override IEnumerator BuyProduct(string productid)
    {
        GameSDKManager.s_instance.DoBilling(productid, this, 2);
        while (this.isBuying)
        {
            yield return null;
        }
    }
    public override void BuyCallback(bool result = false)
    {
        if (result)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.reward);
            RechargeData diamondData = RechargeDataManager.GetDiamondData(this.selectIndex);
            GameDataManager.ChangeDiamondOnline(diamondData.coins);

            this.RechargeEvent();
            // Diamonds per price unit; for example, 100 diamonds at an rmb of 6 gives about 16.67.
            float iapValue = Mathf.Floor(diamondData.coins) / diamondData.rmb;
            // Reads whoIsDoingIap before it is set to null below.
            CheckHasIapCallback(palTopUi.transform.GetComponent<TopUiManager>().whoIsDoingIap);
            Debug.Log("iap_for_diamond: rmb:" + diamondData.rmb + ",diamond:" + diamondData.coins);
            UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, diamondData.productid, diamondData.coins.ToString(), diamondData.rmb, iapValue);

            GameSDKManager.GetInstance().FBLogPurchase(diamondData.rmb, diamondData.productid);
        }
        else
        {
            UIBaseManager.PushANewBorder("common/IapFailedBorder", null, BorderShowMode.scaleUp);
        }

        this.palTopUi.transform.GetComponent<TopUiManager>().whoIsDoingIap = null;
        // Clearing isBuying ends the wait loop in BuyProduct.
        this.isBuying = false;
    }

    protected override IEnumerator RefreshResultDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.palTopUi.transform.GetComponent<TopUiManager>().RereshCurrencyDelay(AwardType.diamond);
    }
}
