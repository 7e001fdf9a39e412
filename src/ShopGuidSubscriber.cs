/*
 * On check, runs the equip shop's guide step, then ends the shop-guide event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGuidSubscriber : GameEventSubscriber {
		
	public EquipShopUiManager equipShopUi;
	public override void DealWithEventWhenCheck ()
	{
		equipShopUi.EquipShopGuidEvent ();
		GameEventManager.OverEvent (GameEventType.ShopGuid);
	}
}
