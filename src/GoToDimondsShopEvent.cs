/*
 * On check, sets the shop scroll to 80% of the coin block's height over the content height minus
 * the screen height, then ends the diamonds event.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToDimondsShopEvent : GameEventSubscriber {

	public ArcheryShopUi shopUi;
	
	public override void DealWithEventWhenNotice ()
	{
		
	}
	
	public override void DealWithEventWhenCheck ()
	{
		float scrollHeight = shopUi.content.rectTransform.rect.height - Screen.height;
		float dimondsPosY = shopUi.btmCoins.rectTransform.rect.height * 0.8f;
		shopUi.scroll.value = dimondsPosY / scrollHeight;
		GameEventManager.OverEvent (GameEventType.callShopDimonds);
	}
}
