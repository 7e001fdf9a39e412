/*
 * On check, runs the equip shop's threshold guide step, then ends that event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TresholdGuidSubscriber : GameEventSubscriber {
	
	public EquipShopUiManager equipShopUi;
	public override void DealWithEventWhenCheck ()
	{
		equipShopUi.ThresholdGuidEvent ();
		GameEventManager.OverEvent (GameEventType.ThresholdGuid);
	}
}
