/*
 * Chest unlock panel whose diamond price comes from the chest's unlock time. Paying pops the
 * panel, raises openSlotArgs and counts the opening.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChestOpenView : ChestContentView
{
	public Transform palLock;
	public Transform palCutDown;
	public event OpenChestNowEventArgs openSlotArgs;
	public delegate void OpenChestNowEventArgs(object sender, EventArgs e);
	public Button btnUnlockFree;
	public Button btnUnlockWithDimonds;

	private int chestId;
	private int stage;

	public void Init(int chest, int stg)
	{
		isClickBtn = false;		
		chestId = chest;
		stage = stg;
		chestData = GameChestDataManager.GetInstance().GetChestData(chest);
		LoadTitle(stage);
		LoadTotal();
		LoadGold();

		if(IsHasGoodEquip() == true)
			LoadGood();

		SetButtonPrice();
	}



	protected void SetButtonPrice()
	{
		Text txtPaid = btnUnlockWithDimonds.transform.Find("txtCost").GetComponent<Text>();
		txtPaid.text = PublicFunction.TimeConverToDimonds(chestData.unlockTime).ToString();
	}


	public void ClickBtnOpenNow()
	{
		if(isClickBtn) return;

		LockClick();

		// The cost is recomputed with the same conversion shown on the button, so the displayed
		// price and the charge match.
		int cost = PublicFunction.TimeConverToDimonds(chestData.unlockTime);
		if(GameDataManager.diamond >= cost)
		{
			GameDataManager.ChangeDiamondOnline(-cost);
			UIBaseManager.PopRemoveABorder();
			// Raised after the pop, so subscribers act with the panel already gone.
			openSlotArgs(this, new EventArgs());
			GameChestDataManager.GetInstance().AddMultiChestCount();
		}
		else
		{
			// The lock is released at once so the player can retry after topping up diamonds.
			isClickBtn = false;

			UIBaseManager.PushANewBorder("common/DimondNotEnoughPushBorder", null, BorderShowMode.scaleUp);	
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
}
