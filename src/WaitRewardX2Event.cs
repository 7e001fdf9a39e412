/*
 * On check, pushes the training double-reward border, ends its event and records the popup. It
 * then logs the popup through both tracking calls, using the same trainDouble and pop tags.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitRewardX2Event : GameEventSubscriber
{
	public override void DealWithEventWhenNotice ()
	{

	}
	
	public override void DealWithEventWhenCheck ()
	{			
		UIBaseManager.PushANewBorder("shop/TrainDoubleBorder");
		GameEventManager.OverEvent(GameEventType.waitRewardDouble);
		PopDataManager.GetInstance().AddDoubleRewardPop();
		GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "trainDouble", "pop");
		GameSDKManager.GetInstance().FBLogRecommendPop("trainDouble", "pop");
	}
}
