/*
 * Sells a diamond pack for real money, with the store price string shown on the button. In
 * BuySuccessCallback, offline play credits the diamonds and adds the money amount to the purchase
 * total. Online play credits nothing locally. Both then play the reward effects and the fly-down
 * animation, call DoBuySuccessCallback and record the purchase.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DimaondIapItem : IapItemBase
{
	public GameObject imgAwardModel;
	
	void OnEnable()
	{
		InitItem();
	}
	
	public override void InitItem()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		Text txtTicket = transform.Find("txtTicket").GetComponent<Text>();
		txtTicket.text = PublicFunction.ConvertNumToScientific(iapData.iapContents[0].count);
		Text txtBuy = btnBuy.transform.Find("txtBuy").GetComponent<Text>();
		txtBuy.text = iapData.price;
	}

	protected void BuyCurrencySuccessEvent()
	{
		// The delayed label refresh is skipped when there is no top bar; the fly-down still plays
		// on the current canvas.
		if(topUi != null)
		{
			StartCoroutine(RefreshResultDelay(0.8f));
		}
		transform.GetComponent<DimondsFlyDown>().StartMove(imgAwardModel, UIBaseManager.GetCurCvs().GetUiCvs().transform);
	}

	protected virtual IEnumerator RefreshResultDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		topUi.RereshCurrencyDelay(AwardType.diamond);
	}

	protected override void BuySuccessCallback()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);

		if(!GameConfig.isOnline)
		{
			GameDataManager.ChangeDiamond(iapData.iapContents[0].count, false);
			GameSDKManager.GetInstance().GetIapIns().AddIapCount(iapData.rmb);
		}
		// Diamonds per money unit: 600 diamonds for rmb 6 gives 100.
		float iapMoney = ((float)Mathf.Floor(iapData.iapContents[0].count))/ iapData.rmb;

		MusicManager.PlaySoundWithEvent(SoundEvent.reward);

		CreateGetMoneyParticle();

		BuyCurrencySuccessEvent();

		DoBuySuccessCallback();

		Debug.Log("iap_for_diamond: rmb:"+iapData.rmb + ",diamond:"+iapData.iapContents[0].count);
		UmengTrack.Track(UmengTrack.TRACK_ID.Iap, 1, iapData.umengid,iapData.iapContents[0].count.ToString(), iapData.rmb, iapMoney);
			
	}
	
}
