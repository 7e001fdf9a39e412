/*
 * Subscriber that, on check, shows the training stage border for the current training level, slid
 * in from the top, and then ends the callNextTrainStage event.
 */
using UnityEngine;

public class CallTrainStageEvent : GameEventSubscriber {

	public TrainSelectUi trainSelectUi;

	public override void DealWithEventWhenNotice () {}

	public override void DealWithEventWhenCheck (){

		GameObject border = UIBaseManager.PushANewBorder("training/TrainStageBorder", transform.parent,BorderShowMode.flyFromTop);
		border.transform.GetComponent<TrainStageBorder>().InitBorder(GameDataManager.curTrainLevel, trainSelectUi);
		GameEventManager.OverEvent (GameEventType.callNextTrainStage);
	}
}
