/*
 * Sells a pack of gold coins for diamonds. A tap is guarded against repeats and then goes one of
 * two ways. Offline, diamonds are deducted locally and BuyCallback adds the gold. Online, the
 * balance is checked, a "dbc" request carrying the cost and coin count is sent, and a code-0 reply
 * runs BuySuccessCallback, which changes no gold locally. Failure and timeout both close the
 * waiting overlay and show the failure message. Both success paths play the reward effects and
 * start a fly-down animation, then refresh the gold and diamond labels 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinsIapItem : IapItemBase
{
	public GameObject imgAwardModel;

	void OnEnable()
	{
		InitItem();
	}

	public override void InitItem()
	{
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		Text txtTicket = transform.Find("txtTicket").GetComponent<Text>();
		txtTicket.text = PublicFunction.ConvertNumToScientific(iapData.iapContents[0].count);
		Text txtBuy = btnBuy.transform.Find("txtBuy").GetComponent<Text>();
		txtBuy.text = PublicFunction.ConvertNumToScientific(iapData.dimond);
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
			BuyOffLine();
		}
	}
	
	void BuyOffLine()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// The price is passed as a negative change. A false result means the balance was too low
		// and nothing was bought.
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
		// This only checks the balance; the actual deduction is left to the "dbc" request.
		bool isCostEnough = GameDataManager.CheckDimondEnough(-iapData.dimond);
		if(isCostEnough)
		{
			TransactonData transData = GenenralTransData(iapData);
			// The waiting overlay opens before sending, and both NetBuyCallback and BuyTimeout
			// close it again.
			UIBaseManager.ShowNetWaiting();
			NetManager.GetInstance().SendMsgToWs("dbc", transData, NetBuyCallback,BuyTimeout);
		}
		else
		{
			UIBaseManager.ShowDiamondNotEnough();
		}
	}

	public override void BuyCallback(bool result = false)
	{
		CreateGetMoneyParticle();
		MusicManager.PlaySoundWithEvent(SoundEvent.reward);
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// Gold is credited locally only on this path. The online success path in
		// BuySuccessCallback skips it.
		GameDataManager.ChangeGoldOnline(iapData.iapContents[0].count);
		BuyCurrencySuccessEvent();

		float iapMoney = iapData.iapContents[0].count / (float)iapData.dimond;
		string umengid = iapData.iapContents[0] +"_coin";

		// The value sent is diamonds per coin. For example, 100 diamonds for 5000 coins gives 100
		// / 5000 = 0.02.
		UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, iapData.iapContents[0].count, umengid,string.Empty,(float)iapData.dimond/iapData.iapContents[0].count,0f);
		GameSDKManager.GetInstance().FBLogBuyItem(umengid, "diamond", iapData.dimond);
	}

	protected void BuyCurrencySuccessEvent()
	{
		// The labels refresh 0.8 seconds after the fly-down animation starts, not at once.
		StartCoroutine(RefreshResultDelay(0.8f));

		transform.GetComponent<DimondsFlyDown>().StartMove(imgAwardModel, curCvs);
	}

	protected virtual IEnumerator RefreshResultDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		topUi.RereshCurrencyDelay(AwardType.gold);
		topUi.RereshCurrencyDelay(AwardType.diamond);

	}

	protected override TransactonData GenenralTransData(IapData iapData)
	{
		// The request body holds the diamond cost and the number of coins granted, both taken from
		// the pack data.
		TransactonData effData = new TransactonData
		{
			cost = iapData.dimond,
			coin = iapData.iapContents[0].count
		};
		return effData;
	}
	
	/// <summary>
	/// Online success path. It matches BuyCallback except that it does not call ChangeGoldOnline.
	/// </summary>
	protected override void BuySuccessCallback()
	{
		CreateGetMoneyParticle();
		MusicManager.PlaySoundWithEvent(SoundEvent.reward);
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);

		BuyCurrencySuccessEvent();

		float iapMoney = iapData.iapContents[0].count / (float)iapData.dimond;
		string umengid = iapData.iapContents[0] +"_coin";

		UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, iapData.iapContents[0].count, umengid,string.Empty,(float)iapData.dimond/iapData.iapContents[0].count,0f);
		GameSDKManager.GetInstance().FBLogBuyItem(umengid, "diamond", iapData.dimond);
	}

	protected override void NetBuyCallback(NetAckData ackData)
	{
		UIBaseManager.OverNetWaiting();
		// A code of 0 counts as success; any other code shows the purchase-failed message.
		if(ackData.code == 0)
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
}
