/*
 * On check, pushes the rate border, ends the wait-rate event and records the popup with the pop
 * data manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitForRateEvent : GameEventSubscriber
{
	public override void DealWithEventWhenNotice ()
	{

	}
	
	public override void DealWithEventWhenCheck ()
	{			
		UIBaseManager.PushANewBorder("common/RateBorder");
		GameEventManager.OverEvent(GameEventType.waitRatePop);
		PopDataManager.GetInstance().AddRatePop();
	}
}
