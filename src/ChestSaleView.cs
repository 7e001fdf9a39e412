/*
 * Chest purchase panel driven by an IAP entry: the chest is the first content's award id, and the
 * price is its diamond amount. Online purchases send a transaction to the server and wait for an
 * acknowledgement or a timeout; offline purchases deduct diamonds locally. Either success raises
 * buyChestArgs after the panel is popped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChestSaleView : ChestContentView
{
	public event BuyChestNowEventArgs buyChestArgs;
	public delegate void BuyChestNowEventArgs(object sender, EventArgs e);
	public Button btnUnlockWithDimonds;

	private IapData iapData;

	public void Init(int iapId, int stg)
	{
		isClickBtn = false;
		iapData = GameSDKManager.GetInstance().GetIapIns().GetIapData(iapId);

		chestData = GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
		// Uses GetMultiStage, the same stage that GenenralTransData uses to generate awards.
		LoadTitle(GameDataManager.GetMultiStage());
		LoadTotal();
		LoadGold();

		if(IsHasGoodEquip() == true)
			LoadGood();

		SetButtonPrice();
	}

	protected void SetButtonPrice()
	{
		Text txtPaid = btnUnlockWithDimonds.transform.Find("txtCost").GetComponent<Text>();
		txtPaid.text = iapData.dimond.ToString();
	}

	public void ClickBtnOpenNow()
	{
		if(isClickBtn) return;

		LockClick();

		if(GameConfig.isOnline)
		{
			BuyOnline();
		}
		else
		{
			BuyOffLine();			
		}
	}

	private void BuyOnline()
	{
		// The amount is passed negated, as it is with ChangeDiamondOnline.
		if(GameDataManager.CheckDimondEnough(-iapData.dimond))
		{
			TransactonData ts = GenenralTransData(iapData);
			// The waiting overlay is cleared by whichever of NetBuyCallback or SpinTimeout runs.
			NetManager.GetInstance().SendMsgToWs("dbb", ts, NetBuyCallback, SpinTimeout);
			UIBaseManager.ShowNetWaiting();
		}
		else
		{
			isClickBtn = false;

			UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder", null, BorderShowMode.scaleUp);
		}
	}

	private void BuyOffLine()
	{
		if(GameDataManager.ChangeDiamondOnline(-iapData.dimond))
		{
			UIBaseManager.PopRemoveABorder();

			buyChestArgs(this, new EventArgs());
		}
		else
		{
			isClickBtn = false;

			UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder", null, BorderShowMode.scaleUp);
		}
	}

	public void ClickBtnOpenNowBegan()
	{
		UIBaseManager.MakeBtnScale(btnUnlockWithDimonds, true);
	}

	public void ClickBtnOpenNowCancel()
	{
		UIBaseManager.MakeBtnScale(btnUnlockWithDimonds, false);
	}

	private TransactonData GenenralTransData(IapData iapData)
	{
		TransactonData t = new TransactonData();
		t.cost = iapData.dimond;
		GameChestDataManager cm = GameChestDataManager.GetInstance();
		// Awards for the chest at the current stage are generated first and then written into the
		// transaction.
		cm.GeneralChestAwards(iapData.iapContents[0].awId,GameDataManager.GetMultiStage());
		cm.GenenralTransData(t);
		return t;
	}

	void NetBuyCallback(NetAckData ackData)
	{
		UIBaseManager.OverNetWaiting();
		UIBaseManager.PopRemoveABorder();
		// Both outcomes pop the panel; only success raises the event.
		if(ackData.code == ServerRetCode.success)
		{
			if(buyChestArgs != null)
			buyChestArgs(this, new EventArgs());
		}
		else
		ShowBuyFailed();
	}

	void ShowBuyFailed()
	{
		UIBaseManager.ShowPurchaseFailed();
	}
	
	void SpinTimeout()
	{
		UIBaseManager.OverNetWaiting();
		UIBaseManager.PopRemoveABorder();
		ShowBuyFailed();
	}
}
