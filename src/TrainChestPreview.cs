/*
 * Opens the training chest preview for one stage. Init stores the stage, and stage stays -1 until
 * it does. ClickBtnPreview pushes the TrainChestView border and fills it with that stage's chest
 * id, then ignores further taps for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrainChestPreview : MonoBehaviour
{
	private bool isPreview;
	private int stage=-1;
	
	public void Init(int stg)
	{
		stage = stg;
	}
	
	public void ClickBtnPreview()
	{
		if (isPreview) {
			return;
		}
		isPreview = true;
		StartCoroutine (ReleasePreviewDelay ());
		GameObject chestborder = UIBaseManager.PushANewBorder ("ChestAndCard/TrainChestView",null,BorderShowMode.scaleUp,null);
		ChestAwardView cav = chestborder.GetComponent<ChestAwardView> ();
		cav.Init (GameDataManager.GetTrainLevData (stage).chestid, stage);
	}
	
	IEnumerator ReleasePreviewDelay()
	{
		yield return new WaitForSeconds (0.5f);
		isPreview = false;
	}
}
