/*
 * Sells a chest for diamonds. OnEnable fills the labels from the purchase data for iapId: the
 * chest quality name, the diamond price and the current multiplayer stage name. A tap does not
 * charge anything here. It opens a chest sale border, and that border's buyChestArgs event leads
 * to ShowReceiveChestCallback, which shows the award panel. BuyCallback grants the chest, shows
 * the same award panel and records the purchase under an id chosen by chest quality. Closing
 * either award panel refreshes gold and diamonds on the top bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestIapItem : IapItemBase
{
	void OnEnable()
	{
		InitItem();
	}

	public override void InitItem()
	{
		// Both purchase flags are cleared on every enable, so an item re-shown partway through a
		// purchase accepts taps again.
		isClickBuy = false;
		isBuying = false;
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// The first entry of iapContents names the chest through its awId, so this purchase data
		// needs at least one content entry.
		GameChestData gameChestData = GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
		Text txtQua = transform.Find("txtQa").GetComponent<Text>();
		txtQua.text = DescManager.GetInstance().GetChestName(gameChestData.quality);
		Text txtBuy = btnBuy.transform.Find("txtBuy").GetComponent<Text>();
		txtBuy.text = PublicFunction.ConvertNumToScientific(iapData.dimond);
		Text txtStage = transform.Find("txtStage").GetComponent<Text>();
		txtStage.text = DescManager.GetInstance().GetStageName(GameDataManager.GetMultiStage());
	}

	public override void ClickBtnBuy()
	{
		// isClickBuy swallows repeated taps until ReleaseClickBuy, started just below, runs.
		if(isClickBuy)
		{
			return;
		}
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		
		isClickBuy = true;
		StartCoroutine(ReleaseClickBuy());

		ViewChestBorder();
	}

	public override void BuyCallback(bool result = false)
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		GameChestDataManager.GetInstance().GiveAChest(iapData.iapContents[0].awId, GameDataManager.GetMultiStage());
		GameObject uiBorder = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", null, BorderShowMode.appear, null);
		ChestAwardShow chestAwaredShow = uiBorder.transform.GetComponent<ChestAwardShow>();
		// The handler is attached before Init, so the top bar is refreshed whenever the award
		// panel reports that the chest was received.
		chestAwaredShow.receiveChestAward += ReceiveAdvGiftCallback;
		chestAwaredShow.Init(iapData.iapContents[0].awId, GameDataManager.GetMultiStage(), false);

		GameChestData gameChestData = GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
		string umengid;
		// The tracking id follows the chest quality: diamonds gives "diamond_chest", platinum
		// gives "platinum_chest", and every other quality falls back to "golden_chest".
		if(gameChestData.quality == ChestQuality.diamonds)
        {
			umengid = "diamond_chest";
        }
		else if(gameChestData.quality == ChestQuality.platinum)
        {
			umengid = "platinum_chest";
        }
		else
        {
			umengid = "golden_chest";
		}
		UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, umengid, string.Empty, iapData.dimond, 0f);
		GameSDKManager.GetInstance().FBLogBuyItem(umengid, "diamond", iapData.dimond);
	}

	void ReceiveAdvGiftCallback(object sender,System.EventArgs e)
	{
		topUi.ReflushGold();
		topUi.ReflushDiamond();
	}

	void ViewChestBorder()
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		GameObject uiBorder = UIBaseManager.PushANewBorder("ChestAndCard/ChestSaleBorder", null, BorderShowMode.scaleUp, null);
		ChestSaleView chestSaleview = uiBorder.GetComponent<ChestSaleView>();
		chestSaleview.Init(iapId, GameDataManager.GetMultiStage());
		// The sale border raises buyChestArgs when its own purchase completes, and only then is
		// the award panel shown.
		chestSaleview.buyChestArgs += ShowReceiveChestCallback;
	}

	void ShowReceiveChestCallback(object sender,System.EventArgs e)
	{
		IapData iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);
		// Online, the dbb reply has already granted the chest rolled for the purchase (DecustructDiamondChest).
		if(!GameConfig.isOnline)
			GameChestDataManager.GetInstance().GiveAChest(iapData.iapContents[0].awId, GameDataManager.GetMultiStage());
		// This repeats the award-panel setup from BuyCallback but skips the tracking calls.
		GameObject uiBorder = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", null, BorderShowMode.appear, null);
		ChestAwardShow chestAwaredShow = uiBorder.transform.GetComponent<ChestAwardShow>();
		chestAwaredShow.receiveChestAward += ReceiveAdvGiftCallback;
		chestAwaredShow.Init(iapData.iapContents[0].awId, GameDataManager.GetMultiStage(), false);
	}
}
