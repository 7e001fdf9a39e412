/*
 * Guide version of the chest panel. It shows the title, card total and gold without good-card
 * counts, and its open button closes the panel and returns home without spending diamonds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChestOpenGuid : ChestContentView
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

		SetButtonPrice();
	}



	protected void SetButtonPrice()
	{
	}



	/// <summary>
	/// The click lock stops a second tap from closing the panel twice within 1.5 seconds.
	/// </summary>
	public void ClickBtnOpenNow()
	{
		if(isClickBtn) return;

		LockClick();

		CloseBorder();

		UIBaseManager.BackToHome();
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
