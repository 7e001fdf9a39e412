/*
 * Sells ad removal and hides itself when ads are already off. On success, offline play removes ads
 * locally, then listeners are notified, a confirmation border opens with a particle, the card
 * hides, and the purchase is tracked.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveAdvIap : IapItemBase {
	private void OnEnable()
	{
		InitItem ();
	}

	public override void InitItem ()
	{
		// isAdvOn of 0 means ads are already off, so the card is hidden before anything else is
		// set.
		if (GameDataManager.isAdvOn == 0) {
			gameObject.SetActive(false);
			return;
		}
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		Text txtPrice = btnBuy.transform.Find("Text").GetComponent<Text>();
		txtPrice.text = iapData.price;
	}

	protected override void BuySuccessCallback()
	{
		if (!GameConfig.isOnline) {
			// Only offline is ad removal applied here.
			GameDataManager.RemoveAdv ();
		}
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		DoBuySuccessCallback();
		if (isDestroyAfterBuy) {
			UIBaseManager.PopRemoveABorder();
		}
		GameObject ret = UIBaseManager.PushANewBorder("common/BuyNoAdvBorder", null, BorderShowMode.scaleUp);
		CreateGetMoneyParticle ();
		// Hidden right after success, since ads are gone and there is nothing left to buy.
		gameObject.SetActive(false);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
		GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "RemoveAdv", "buy");
		GameSDKManager.GetInstance().FBLogRecommendPop("RemoveAdv", "buy");
	}
}
