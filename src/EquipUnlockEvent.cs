/*
 * Shows an unlock popup for the first newly unlocked equipment item whose unlock condition matches
 * the caller's. It then removes that item from EquipDataManager's new-unlock list, so a later
 * check does not find it again.
 */
using UnityEngine;

/**
 * 装备解锁时间处理，依赖EquipDataManager里的NewUnlockEquip 数据 
 */ 
public class EquipUnlockEvent : MonoBehaviour {

	
	/**
	 * 装备解锁检测 只有满足条件的时候 才会弹出解锁
	 */ 
	public bool CheckNewEquipUnlock(EquipUnlockCond cond)
	{
		int count = EquipDataManager.GetNewUnlockEquipsCount();

		if (EquipDataManager.GetNewUnlockEquipsCount() == 0)
		{
			return false;
		}
		
		bool isHaveValidData = false;
		EquipData curUnlockEquip = null;
		// The scan stops at the first match in list order; any other matching items stay pending
		// for later checks.
		for(int i = 0; i < count; i++)
		{
			curUnlockEquip = EquipDataManager.GetNewUnlockEquip(i);
			if(curUnlockEquip.unlockCond == cond)
			{
				isHaveValidData = true;
				break;
			}
		}
		if(!isHaveValidData)
		{
			return false;
		}
		
		PushUnlock(curUnlockEquip);

		// The item is removed by id even when PushUnlock showed nothing because no border name was
		// found.
		EquipDataManager.RemoveNewUnlockEquips(curUnlockEquip.id);
		
		return true;
	}
	
	/**
	 * 推送解锁
	 */ 
	protected void PushUnlock(EquipData equipData)
	{
		string border = EquipDataManager.GetFreeUnlockBorderName(equipData.unlockCond);
		// An empty border name means no popup is shown for this unlock condition.
		if (border != string.Empty)
		{
			GameObject freeWay = UIBaseManager.PushNewBorder(border, transform.parent, BorderShowMode.scaleUp);
			FreeWayForEquip freeWayForEquip = freeWay.GetComponent<FreeWayForEquip>();
			freeWayForEquip.InitEquipInfoFinish(equipData.id);
		}
	}
	
	
}
