/*
 * Sells unlimited energy as a one-time purchase. Once sold, the card stays visible with a received
 * badge and a disabled buy button instead of hiding. On success, offline play marks it sold and
 * adds to the purchase total, then a success border opens set to the unlimited-energy type.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoLimitedEnergyIap : IapItemBase {
	public GameObject imgReceived;

	private void OnEnable()
	{
		InitItem ();
	}

	public override void InitItem ()
	{
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		// This card's price label is the child "txtBuy", not "Text".
		Text txtPrice = btnBuy.transform.Find("txtBuy").GetComponent<Text>();
		txtPrice.text = iapData.price;
		SetGiftReceived ();
	}

	/// <summary>
	/// Sold: badge shown and button disabled; otherwise badge hidden and button enabled again.
	/// </summary>
	private void SetGiftReceived()
	{
		if (GameSDKManager.GetInstance().GetIapIns().IsUnlimitSaled()) {
			imgReceived.SetActive (true);
			btnBuy.interactable = false;
		} else {
			imgReceived.SetActive (false);
			btnBuy.interactable = true;
		}
	}

	protected override void BuySuccessCallback()
	{
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		if (!GameConfig.isOnline) {
			GameSDKManager.GetInstance().GetIapIns().SaleUnlimitedEngergy();
			GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
		}
		if (isDestroyAfterBuy) {
			UIBaseManager.PopRemoveABorder();
		}
		GameObject ret = UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder", null, BorderShowMode.scaleUp);
		ret.GetComponent<PurchaseTrainSuccessBorder> ().init (TrainGiftType.unlimitedEnergy);
		CreateGetMoneyParticle ();
    	// Rechecked after the purchase so the card switches to its received state at once.
    	SetGiftReceived ();
		Debug.Log ("iap_for_nolimited: rmb:" + iapData.rmb);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
		GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "nolimitStamina", "buy");
		GameSDKManager.GetInstance().FBLogRecommendPop("nolimitStamina", "buy");
	}
}
