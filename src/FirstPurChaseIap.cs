/*
 * Shows the first-purchase offer with its gold and diamond amounts, the current stage name and a
 * live countdown. Each enable refills the card and starts a countdown that reruns every 0.2
 * seconds while the sale lasts, and hides the card once it ends. On a successful purchase the
 * chest is granted locally when offline, then a chest award border opens whose receive event
 * refreshes currencies and hides this card.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FirstPurchaseIap : IapItemBase {
	public Text txtGold;
	public Text txtDimond;
	public Text txtStage;
	public Text txtCutdown;

	private void OnEnable()
	{
		InitItem ();
		CheckFirstPurchaseCutDown ();
	}

	public override void InitItem ()
	{
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		GameChestData chestData = GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
		// Entries 0 and 1 of minCardCount are displayed as the gold and diamond amounts
		// respectively.
		txtGold.text = chestData.cardDatas.minCardCount[0].ToString();
		txtDimond.text = chestData.cardDatas.minCardCount[1].ToString();
		txtStage.text = DescManager.GetInstance().GetStageName(GameDataManager.GetMultiStage());
		Text txtPrice = btnBuy.transform.Find("Text").GetComponent<Text>();
		txtPrice.text = iapData.price;
	}

	//检查首冲剩余时间
	private void CheckFirstPurchaseCutDown()
	{
		// Expiry is updated first so the IsFirstPurchaseSaling check below sees the current state.
		GameSDKManager.GetInstance().GetIapIns().CheckFirstPurchaseExpire();
		if (GameSDKManager.GetInstance().GetIapIns().IsFirstPurchaseSaling()) {
			txtCutdown.text = TimeManager.CalCutdownTimeString(GameSDKManager.GetInstance().GetIapIns().GetFirstPurchaseLeftTime(), string.Empty);
			StartCoroutine(CheckFirstPurchaseCutDownLoop());
		} else {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Loops by re-entering CheckFirstPurchaseCutDown, which starts a fresh coroutine each pass;
	/// the chain ends when the sale ends and the object is deactivated, since deactivation stops
	/// its coroutines.
	/// </summary>
	IEnumerator CheckFirstPurchaseCutDownLoop()
	{
		yield return new WaitForSeconds(0.2f);
		CheckFirstPurchaseCutDown();
	}

	private void ReceiveGiftCallback(object sender, EventArgs e)
	{
		topUi.ReflushGold ();
		topUi.ReflushDiamond ();
		gameObject.SetActive (false);
	}

	protected override void BuySuccessCallback()
	{
		IapData iapData = GameSDKManager.GetInstance ().GetIapIns ().GetIapData (iapId);
		// Offline only: marks the offer sold and grants the chest for the current stage locally;
		// online these steps are not taken here.
		if (!GameConfig.isOnline) {
			GameSDKManager.GetInstance().GetIapIns().SaleFirstPurchase();
			GameChestDataManager.GetInstance().GiveAChest(iapData.iapContents[0].awId, GameDataManager.GetMultiStage());
		}
		Debug.Log ("iap_for_FirstPurchase: rmb:" + iapData.rmb + ",diamond:" + iapData.iapContents [0].count);
		// The current border is popped before the award border is pushed so the award shows on top
		// of what lay beneath.
		if (isDestroyAfterBuy) {
			UIBaseManager.PopRemoveABorder();
		}
		GameObject awardShow = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", null, BorderShowMode.appear);
		ChestAwardShow chestAwardShow = awardShow.transform.GetComponent<ChestAwardShow>();
		// Subscribed before Init so the receive event cannot fire without this handler attached.
		chestAwardShow.receiveChestAward += ReceiveGiftCallback;
		chestAwardShow.Init(iapData.iapContents[0].awId, GameDataManager.GetMultiStage(), false);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid, "1", iapData.rmb, iapData.rmb);
		GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb, iapData.umengid);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "FirstPurchase", "buy");
		GameSDKManager.GetInstance().FBLogRecommendPop("FirstPurchase", "buy");
	}
}
