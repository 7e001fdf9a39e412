/*
 * Connects one free slot button to its controller. Init stores the slot index and the owning
 * FreeSlotsController, and ClickBtn passes that index to ClickChest. Init must run first, because
 * ClickBtn uses the controller reference without checking it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeSlotItem : MonoBehaviour
{
	private int index;
	private FreeSlotsController freeSlotsController;
	private bool isClick;

	public void Init(int idx,FreeSlotsController controller)
	{
		index = idx;
		freeSlotsController = controller;
	}

	private void testSingalChest()
	{
		for (int i = 0; i < 100; i++) {
			GameChestDataManager.GetInstance ().GeneralChestAwards (GameChestDataManager.GetInstance ().signChest, 1);
			GameChestDataManager.GetInstance ().PrintChestAwards ();
		}
	}

	public void ClickBtn()
	{
		// Further taps are dropped until ReleaseClick clears the flag half a second later, so one
		// press cannot open two popups.
		if (isClick) {
			return;
		}
		isClick = true;
		StartCoroutine (ReleaseClick ());
		freeSlotsController.ClickChest (index);
	}

	IEnumerator ReleaseClick()
	{
		yield return new WaitForSeconds (0.5f);
		isClick = false;
	}
}
