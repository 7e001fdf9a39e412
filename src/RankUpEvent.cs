/*
 * On check, pushes a rank-up border under this object's parent and initialises it, then plays a
 * sound after 0.1 seconds and ends the rank-up event.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankUpEvent : GameEventSubscriber
{
	public override void DealWithEventWhenNotice ()
	{
		
	}
	
	public override void DealWithEventWhenCheck ()
	{			
		GameObject border = UIBaseManager.PushANewBorder("LeagueRankUpBorder",transform.parent);
		border.GetComponent<LeagueRankUpBorder>().InitRankUp();
		StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.showFace));
		GameEventManager.OverEvent(GameEventType.rankUp);
	}
}
