/*
 * Sells a one-time epic chest gift and hides itself once sold. On success, offline play marks the
 * gift sold, adds to the purchase total and grants the chest from content 0 at the current stage.
 * Listeners are then notified, the parent border is optionally popped, and a nine-slot chest award
 * border opens whose receive event refreshes currencies and hides this card.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiEpicIap : IapItemBase {
	private void OnEnable()
	{
		InitItem ();
	}

	public override void InitItem ()
	{
		// A sold gift keeps the card hidden on every enable.
		if (GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled()) {
			gameObject.SetActive(false);
			return;
		}
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		GameChestData chestData = GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
		Text txtPrice = btnBuy.transform.Find("Text").GetComponent<Text>();
		txtPrice.text = iapData.price;
	}

	private void ReceiveGiftCallback(object sender, EventArgs e)
	{
		topUi.ReflushGold ();
		topUi.ReflushDiamond ();
		gameObject.SetActive (false);
	}

	protected virtual IEnumerator RefreshResultDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		topUi.RereshCurrencyDelay(AwardType.diamond);
	}

	protected override void BuySuccessCallback()
	{
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		if (!GameConfig.isOnline) {
			GameSDKManager.GetInstance().GetIapIns().SaleMultiEpicGift();
			GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
			// The chest is granted for the current stage, the same stage passed to the award
			// border below.
			GameChestDataManager.GetInstance().GiveAChest(iapData.iapContents[0].awId, GameDataManager.GetMultiStage());
		}
		DoBuySuccessCallback();
		if (isDestroyAfterBuy) {
			// Popped before the award border is pushed so that border ends up on top.
			UIBaseManager.PopRemoveABorder();
		}
		GameObject awardShow = UIBaseManager.PushANewBorder("ChestAndCard/palChestAwardNine", null, BorderShowMode.appear);
		ChestAwardShow chestAwardShow = awardShow.transform.GetComponent<ChestAwardShow>();
		// Subscribed before Init so the receive handler is attached when the award is shown.
		chestAwardShow.receiveChestAward += ReceiveGiftCallback;
		chestAwardShow.Init(iapData.iapContents[0].awId, GameDataManager.GetMultiStage(), false);
		Debug.Log ("iap_for_multiepic: rmb:" + iapData.rmb);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
		GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "MultiEpic", "buy");
		GameSDKManager.GetInstance().FBLogRecommendPop("MultiEpic", "buy");
	}
}
