/*
 * Sells the gift for the stage returned by GetMultiStageGift and hides itself when there is none.
 * Each enable derives iapId from the stage, fills the name, stage, gold and diamond labels and
 * price, then on the next frame starts a countdown whose expiry hides the card. On success,
 * offline play marks that stage's gift sold, adds to the purchase total and grants the chest for
 * that stage; a nine-slot award border then opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiStageIap : IapItemBase {
	public Text txtName;
	public Text txtStage;
	public Text txtGold;
	public Text txtDimond;
	/// <summary>
	/// Set by InitItem and used again in BuySuccessCallback, so the grant matches the stage shown.
	/// </summary>
	protected int stage;

	public MultiStageGiftCutDown multiStageGiftCutDown;
	/// <summary>
	/// Purchase id of the stage-2 gift; later stages follow in order.
	/// </summary>
	protected const int startIap = 22;

	private void OnEnable()
	{
		InitItem ();
	}

	public override void InitItem ()
	{
		stage = GameSDKManager.GetInstance ().GetIapIns ().GetMultiStageGift ();
		// -1 means no stage gift is on offer.
		if (stage == -1) {
			Debug.LogWarning("no stage gift pop");
			gameObject.SetActive(false);
			return;
		}
		Debug.LogWarning("stage " + stage + " gift pop");
		isClickBuy = false;
		isBuying = false;
		// Overwrites any iapId set in the inspector, so it must run before GetIapData below.
		GetIapId ();
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		GameChestData chestData = GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
		txtName.text = DescManager.GetInstance().GetMultiStageGiftStr(stage);
		txtStage.text = DescManager.GetInstance().GetStageName(stage);
		// Amounts are shown through ConvertNumToScientific rather than as plain integers.
		txtGold.text = PublicFunction.ConvertNumToScientific(chestData.cardDatas.minCardCount[0]);
		txtDimond.text = PublicFunction.ConvertNumToScientific(chestData.cardDatas.minCardCount[1]);
		Text txtPrice = btnBuy.transform.Find("Text").GetComponent<Text>();
		txtPrice.text = iapData.price;
		StartCoroutine (CutdownDelay ());
		Debug.LogWarning("InitItem ok");
	}

	IEnumerator CutdownDelay()
	{
		// Waits one frame before starting the countdown and subscribing HideWhenExpire.
		yield return null;
		multiStageGiftCutDown.StartCutDown (stage);
		multiStageGiftCutDown.expireEventHandler += HideWhenExpire;
	}

	protected void GetIapId()
	{
		// Example: stage 2 gives 22 + 0 = 22; stage 5 gives 22 + 3 = 25.
		iapId = startIap + (stage - 2);
	}

	private void ReceiveGiftCallback(object sender, EventArgs e)
	{
		topUi.ReflushGold ();
		topUi.ReflushDiamond ();
		gameObject.SetActive (false);
	}

	private void HideWhenExpire(object sender, EventArgs e)
	{
		gameObject.SetActive (false);
	}

	protected override void BuySuccessCallback()
	{
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		if (!GameConfig.isOnline) {
			GameSDKManager.GetInstance().GetIapIns().SaleStageGift(stage);
			GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
			// Uses the stored stage, not GetMultiStage, so the chest matches the offer shown.
			GameChestDataManager.GetInstance().GiveAChest(iapData.iapContents[0].awId, stage);
		}
		DoBuySuccessCallback();
		if (isDestroyAfterBuy) {
			UIBaseManager.PopRemoveABorder();
		}
		GameObject awardShow = UIBaseManager.PushANewBorder("ChestAndCard/palChestAwardNine", null, BorderShowMode.appear);
		ChestAwardShow chestAwardShow = awardShow.transform.GetComponent<ChestAwardShow>();
		chestAwardShow.receiveChestAward += ReceiveGiftCallback;
		chestAwardShow.Init(iapData.iapContents[0].awId, stage, false);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
		GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "multiStageOffer", "buy");
		GameSDKManager.GetInstance().FBLogRecommendPop("multiStageOffer", "buy");
	}
}
