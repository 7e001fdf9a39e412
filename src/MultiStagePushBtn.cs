/*
 * Drives the multi-stage gift button and its countdown. When online, Start expires stale gifts and
 * reads the active stage, hiding the button when it is -1; otherwise it sets the name, starts the
 * countdown and hides again when the countdown reports expiry. A click pushes the multi-stage
 * purchase panel, subscribes to its purchase event and logs a recommend-pop event, and a finished
 * purchase refreshes gold and diamonds and hides the button.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public class MultiStagePushBtn : GiftPushBtnBase {

	public MultiStageGiftCutDown multiStageGiftCutDown;

	private TopUiManager topUi;

	protected int stage;

	// Use this for initialization
	void Start () {
		Init();
	}

	protected override void Init(){
		if(!NetManager.GetInstance().CanPlayOnline()){
			return;
		}

		GameSDKManager.GetInstance().GetIapIns().CheckHasStageGiftExpire();
		stage = GameSDKManager.GetInstance().GetIapIns().GetMultiStageGift();
		if(stage == -1){
			gameObject.SetActive(false);
			return;
		}
		// topUi comes from the parent MultiOfferControl, so this button must be created directly
		// under it.
		topUi = transform.parent.GetComponent<MultiOfferControl>().topUi;
		SetName();
		multiStageGiftCutDown.StartCutDownWithLastProm(stage,true);
		multiStageGiftCutDown.expireEventHandler+=
			new MultiStageGiftCutDown.MultiStageExpireEventHandler(HideWhenExpire);
	}

	protected override void SetName(){
		txtName.text = DescManager.GetInstance().GetStageOffer();
	}

	private void HideWhenExpire(object sender,EventArgs e){
		gameObject.SetActive(false);
	}

	public override void ClickBtnPushBorder()
	{
		if(!NetManager.GetInstance().CouldPlayOrReconnect())
		{
			return;
		}
		
		// topUi is still null when Init returned early while offline, so it is fetched here before
		// the panel needs it.
		if(topUi == null){
			topUi = transform.parent.GetComponent<MultiOfferControl>().topUi;
		}
		GameObject insObj = UIBaseManager.PushANewBorder("shop/IapMultiStageBorder");
		insObj.transform.Find("body").GetComponent<MultiStageIap>().InitItem(topUi,true);
		insObj.transform.Find("body").GetComponent<MultiStageIap>().buySucessEventHandler+=new IapItemBase.BuySucessEventHandler(BuyOfferCallback);

		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop,0,"multiStageOffer","pop",0f,0f);
		GameSDKManager.GetInstance().FBLogRecommendPop("multiStageOffer","pop");
	}

	private void BuyOfferCallback(object sender ,EventArgs e){
		topUi.ReflushGold();
		topUi.ReflushDiamond();
		gameObject.SetActive(false);
	}
}
