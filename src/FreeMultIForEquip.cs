/*
 * Unlock panel variant with two play buttons. Its description leaves the button label as it is,
 * button 1 opens classic selection and button 2 opens rush selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeMultIForEquip : FreeWayForEquip
{
	protected override void SetDiffrentInf(EquipData equipData)
	{
		Text txtDesc = transform.Find ("txtDesc").GetComponent <Text>();
		txtDesc.text = EquipDataManager.GetDescForUnlock (equipData, false);
	}
		
	public override void ClickBtnPlay1()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

		// Taps that arrive while the half-second lock set by ReleasePlay is still held are
		// ignored, but the click sound above still plays.
		if (isPlay) 
		{
			return;
		}

		isPlay = true;
		StartCoroutine (ReleasePlay ());

		EquipData equipData = EquipDataManager.GetEquipData (equipId);
		UIBaseManager.PopRemoveBorder();
		GotoPlayClassic ();
	}

	public override void ClickBtnPlay2()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

		if (isPlay) 
		{
			return;
		}

		isPlay = true;
		StartCoroutine (ReleasePlay ());

		EquipData equipData = EquipDataManager.GetEquipData (equipId);
		UIBaseManager.PopRemoveBorder();
		GotoPlayRush ();
	}
}
