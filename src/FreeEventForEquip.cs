/*
 * Unlock panel variant that fills only the description, leaving the play button label untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeEventForEquip : FreeWayForEquip
{
	protected override void SetDiffrentInf(EquipData equipData)
	{
		Text txtDesc = transform.Find ("txtDesc").GetComponent <Text>();
		txtDesc.text = EquipDataManager.GetDescForUnlock (equipData, false);
	}
}
