/*
 * On check, scrolls the shop to the chest: the chest's height above the bottom marker over the
 * full span, so 300 of 1200 gives 0.25; then the event ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToChestSaleEvent : GameEventSubscriber {

	public ArcheryShopUi shopUi;
	
	public override void DealWithEventWhenNotice ()
	{
		
	}
	
	public override void DealWithEventWhenCheck ()
	{
		float scrollHeight = shopUi.topPos.position.y - shopUi.buttomPos.position.y;
		float chestPosY = shopUi.chestPos.position.y - shopUi.buttomPos.position.y;
		shopUi.scroll.value = chestPosY / scrollHeight;
		GameEventManager.OverEvent (GameEventType.callShopChest);
	}
}
