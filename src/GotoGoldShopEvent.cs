/*
 * On check, sets the shop scroll value to 0 and ends the gold-shop event; a notice does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GotoGoldShopEvent : GameEventSubscriber {

	public ArcheryShopUi shopUi;
	
	public override void DealWithEventWhenNotice ()
	{
		
	}
	
	public override void DealWithEventWhenCheck ()
	{
		shopUi.scroll.value = 0;
		GameEventManager.OverEvent (GameEventType.callShopGolds);
	}
}
