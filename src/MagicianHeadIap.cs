/*
 * Sells a one-time head pack and hides itself once it has been sold. On success, offline play
 * grants gold from content 0 and diamonds from content 1, unlocks the head in content 2, adds to
 * the purchase total and marks the pack sold. In every case the head from content 2 is then set as
 * the player's head, listeners are notified, the purchase is tracked, the card is closed or
 * refreshed and hidden, and a confirmation border opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MagicianHeadIap : IapItemBase {
	private void OnEnable()
	{
		InitItem ();
	}

	public override void InitItem ()
	{
		// Checked before the flags reset, so an already-sold pack never enables its buy button.
		if (GameSDKManager.GetInstance().GetIapIns().IsMagicHeadSaled()) {
			gameObject.SetActive(false);
			return;
		}
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		Text txtPrice = btnBuy.transform.Find("Text").GetComponent<Text>();
		txtPrice.text = iapData.price;
	}

	private void ReceiveGiftCallback(object sender, EventArgs e)
	{
		topUi.ReflushGold ();
		topUi.ReflushDiamond ();
		gameObject.SetActive (false);
	}

	private void ReceiveGift()
	{
		// topUi may be unset here, so the refresh is skipped and the card is still hidden.
		if (topUi != null) {
			topUi.ReflushGold ();
			topUi.ReflushDiamond ();
			topUi.RefreshGoogleSelfLB ();
		}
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
			GameDataManager.ChangeGold(iapData.iapContents[0].count, false);
			GameDataManager.ChangeDiamond(iapData.iapContents[1].count, false);
			HeadManager.UnlockHead(iapData.iapContents[2].awId);
			GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
			GameSDKManager.GetInstance().GetIapIns().SaleMagicHeadGift();
		}
		// Runs online too, so the purchased head is applied however the rewards were granted.
		HeadManager.SetPlayerHead(iapData.iapContents[2].awId);
		DoBuySuccessCallback();
		CreateGetMoneyParticle ();
		Debug.Log ("iap_for_magicianheadpack: rmb:" + iapData.rmb);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
		GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "MagicHead", "buy");
		GameSDKManager.GetInstance().FBLogRecommendPop("MagicHead", "buy");
		// With isDestroyAfterBuy the border closes; otherwise currencies are refreshed and the
		// card hidden.
		if (isDestroyAfterBuy) {
			CloseBorder();
		} else {
			ReceiveGift ();
		}
		// The confirmation border opens after either branch above.
		UIBaseManager.PushANewBorder("common/BuyMaigcheadBorder", null, BorderShowMode.scaleUp);
	}
}
