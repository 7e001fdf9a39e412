/*
 * Opens the entry-fee coin offer panel on click and reacts to its purchase. Init takes topUi from
 * the parent's MultiFeeOfferController and the offer control from the grandparent, so the button
 * must sit exactly two levels under MultiLeftOfferControl.
 */
using UnityEngine;

public class MultiFeePushBtn : MonoBehaviour {

	private TopUiManager topUi;
	
	private MultiLeftOfferControl multiLeftOfferControl;

	// Use this for initialization
	void Start () {
		Init();
	}
	
	protected void Init(){
		multiLeftOfferControl = transform.parent.parent.GetComponent<MultiLeftOfferControl>();
		topUi = transform.parent.GetComponent<MultiFeeOfferController>().topUi;
	}

	public void ClickBtnPushBorder()
	{
		GameObject insObj = UIBaseManager.PushANewBorder("shop/CoinOfferBorder");
		insObj.transform.Find("body").GetComponent<EnterFeeIapItem>().InitItem(topUi,true);

		// After a purchase this button plays the diamond fly-down, refreshes gold and diamonds,
		// hides itself and asks the left offer control to choose the next offer.
		insObj.transform.Find("body").GetComponent<EnterFeeIapItem>().buySucessEventHandler+=new IapItemBase.BuySucessEventHandler(BuyOfferCallback);

		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop,0,"enterfee","pop",0f,0f);
		GameSDKManager.GetInstance().FBLogRecommendPop("enterfee","pop");
	}
	
	private void BuyOfferCallback(object sender ,System.EventArgs e){
		multiLeftOfferControl.classicSelectUI.GetComponent<DimondsFlyDown>().StartMove(multiLeftOfferControl.classicSelectUI.imgAwardModel,transform.parent.parent.parent);

		topUi.ReflushGold();
		topUi.ReflushDiamond();
		gameObject.SetActive(false);
		//增加付费系列礼包逻辑
		multiLeftOfferControl.RefreshOffer();
	}
}
