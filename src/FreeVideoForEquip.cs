/*
 * Unlock panel variant offering a rewarded video. Button 1 appears only while the SDK reports a
 * video available, and tapping it starts the video.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeVideoForEquip : FreeWayForEquip
{
	protected override void SetDiffrentInf(EquipData equipData)
	{
		Text txtDesc = transform.Find ("txtDesc").GetComponent <Text>();
		txtDesc.text = EquipDataManager.GetDescForUnlock (equipData, false);

		int isCanVedio = GameSDKManager.s_instance.CanShowVideo ();
		// CanShowVideo returns a VideoType code; any value other than NULL_VIDEO counts as
		// available.
		if(isCanVedio != (int)VideoType.NULL_VIDEO)
		{
			btnPlayGame1.gameObject.SetActive (true);
		}
		else
		{
			btnPlayGame1.gameObject.SetActive(false);
		}
	}
		
	public override void ClickBtnPlay1()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

		if (isPlay) 
		{
			return;
		}

		isPlay = true;
		StartCoroutine (ReleasePlay ());

		EquipData equipData = EquipDataManager.GetEquipData (equipId);
        // Unlike the other variants, the popup closes two seconds later through PopBorderDelay,
        // and the video request starts right away.
        StartCoroutine(PopBorderDelay());
        ViewVedioForEquip();
	}
    
}
