/*
 * An entry-fee offer whose pack follows the current multiplayer stage. InitItem works out iapId
 * from the stage, so iapId is only valid after InitItem has run. No OnEnable here calls it.
 * Offline, a tap deducts diamonds and BuyCallback adds the gold and marks the offer as sold.
 * Online, a "dbn" request is sent, and a code-0 reply goes straight to BuySuccessCallback. Both
 * paths end in BuySuccessCallback, which records the purchase and closes the border.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class EnterFeeIapItem :IapItemBase
{
	public GameObject imgAwardModel;

	public override void InitItem()
	{
		isClickBuy = false;
		isBuying = false;
		int stage = GameDataManager.GetMultiStage();
		// The id is offset from the stage: stage 3 gives 34 and stage 5 gives 36.
		iapId = 34 + stage -3;
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// Integer division, so a bonus of 250 gives 2 and any bonus below 100 gives 0.
		int bonusIn = iapData.bonus/100;
		Text txtBuy = btnBuy.transform.Find("txtBuy").GetComponent<Text>();
		txtBuy.text = PublicFunction.ConvertNumToScientific(iapData.dimond);
		Text txtOrg = btnBuy.transform.Find("txtOrg").GetComponent<Text>();
		// The crossed-out original price is the real price times the multiplier, for example 50 ×
		// 2 = 100.
		txtOrg.text = PublicFunction.ConvertNumToScientific(iapData.dimond*bonusIn);

		Text txtStage = transform.Find("palDesc").Find("txtStage").GetComponent<Text>();
		txtStage.text = "Stage "+stage;
		Text txtBonus = transform.Find("btmBounds").Find("txtBonus").GetComponent<Text>();
		txtBonus.text = "X"+bonusIn;

		Text txtTicket = transform.Find("content").Find("txtTicket").GetComponent<Text>();
		txtTicket.text = PublicFunction.ConvertNumToScientific(iapData.iapContents[0].count);
	}

	public override void ClickBtnBuy()
	{
		if(isClickBuy)
		{
			return;
		}
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		
		isClickBuy = true;
		StartCoroutine(ReleaseClickBuy());
		if(GameConfig.isOnline)
		{
			BuyOnline();
		}
		else
		{
			BuyOffline();
		}
	}

	public override void BuyCallback(bool result = false)
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		GameDataManager.ChangeGoldOnline(iapData.iapContents[0].count);
		// The offer is marked as sold only on the offline path. The online success path skips this
		// step.
		PopDataManager.GetInstance().SetStageFeeOfferFeeSaled();
		BuySuccessCallback();
	}

	void BuySuccessCallback()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		CreateGetMoneyParticle();
		MusicManager.PlaySoundWithEvent(SoundEvent.reward);
		DoBuySuccessCallback();

		string umengid = iapData.iapContents[0] +"_coin";
		UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, iapData.iapContents[0].count, umengid,string.Empty, (float)iapData.dimond/iapData.iapContents[0].count,0f);
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "enterfee","buy", 0,0);
		GameSDKManager.GetInstance().FBLogBuyItem(umengid, "diamond", iapData.dimond);
		GameSDKManager.GetInstance().FBLogRecommendPop("enterfee", "buy");
		// The border closes after the tracking calls, so every success path dismisses the offer.
		CloseBorder();
	}

	protected void BuyCurrencySuccessEvent()
	{
		StartCoroutine(RefreshResultDelay(0.8f));
		transform.GetComponent<DimondsFlyDown>().StartMove(imgAwardModel, curCvs);
	}
	
	virtual protected IEnumerator RefreshResultDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		topUi.RereshCurrencyDelay(AwardType.gold);
		topUi.RereshCurrencyDelay(AwardType.diamond);
		
	}

	void BuyOffline()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// The price is passed as a negative change. A false result shows the not-enough-diamonds
		// message and nothing is granted.
		bool changeResult = GameDataManager.ChangeDiamondOnline(-iapData.dimond);
		if(changeResult)
		{
			BuyCallback(true);
		}
		else
		{
			UIBaseManager.ShowDiamondNotEnough();
		}
	}
	
	void BuyOnline()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		bool isCanbuy = GameDataManager.CheckDimondEnough(-iapData.dimond);
		
		if(isCanbuy)
		{
			TransactonData transData = GenenralTransData(iapData);
			// Unlike the coin pack, this sends the request first and then opens the waiting
			// overlay. Both reply handlers close the overlay.
			NetManager.GetInstance().SendMsgToWs("dbn", transData, NetBuyCallback,BuyTimeout);
			UIBaseManager.ShowNetWaiting();
		}
		else
		{
			UIBaseManager.ShowDiamondNotEnough();
		}
	}
	
	
	void NetBuyCallback(NetAckData ackData)
	{
		UIBaseManager.OverNetWaiting();
		if(ackData.code == 0)
		{
			BuySuccessCallback();
			
		}
		else
		{
			ShowBuyFailed();
		}
	}
	
	void ShowBuyFailed()
	{
		
		UIBaseManager.ShowPurchaseFailed();
	}
	
	void BuyTimeout()
	{
		UIBaseManager.OverNetWaiting();
		ShowBuyFailed();
	}
	
	TransactonData GenenralTransData(IapData iapData)
	{
		// The request body holds the diamond cost and the number of coins the pack grants.
		TransactonData effData = new TransactonData
		{
			cost = iapData.dimond,
			coin = iapData.iapContents[0].count
		};
		
		return effData;
	}
}
