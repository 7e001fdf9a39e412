/*
 * Chest reward panel that shows a chest's title with its stage, card total, gold and good-card
 * counts. Init stores the stage in acv before loading, so LoadGold uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChestAwardView : ChestContentView
{
	private int chestId;
	public event OpenChestNowEventArgs openSlotArgs;
	public delegate void OpenChestNowEventArgs(object sender, EventArgs e);
	
	public void Init(int chest, int stg)
	{
		isClickBtn = false;	
		chestId = chest;	
		acv = stg;

		chestData = GameChestDataManager.GetInstance().GetChestData(chest);
		LoadTitle(acv);
		LoadTotal();
		LoadGold();

		if(IsHasGoodEquip() == true)
			LoadGood();
	}

	protected override void LoadTitle(int stage)
	{
		ImgChestShow();
		Text txtName = palTitle.Find("txtChestName").GetComponent<Text>();
		txtName.text = DescManager.GetInstance().GetChestName(chestData.quality);

		// Unlike the base version, the stage label is optional here.
		if(palTitle.Find("txtStage") != null)
		{
			Text txtStage = palTitle.Find("txtStage").GetComponent<Text>();
			txtStage.text = DescManager.GetInstance().GetStageName(stage);
		}
	}
}
