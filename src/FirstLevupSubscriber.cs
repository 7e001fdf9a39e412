/*
 * On check, grants equipment id 2 online, makes it the current bow, shows the give-away border and
 * ends the firstLevup event.
 */
using UnityEngine;

public class FirstLevupSubscriber : GameEventSubscriber
{
    public Canvas cvsParent;

    public override void DealWithEventWhenNotice()
    {}

    public override void DealWithEventWhenCheck()
    {
        int id = 2;
        EquipDataManager.ObtainEquipOnline(id,1);
        EquipDataManager.SetCurEquipId(EquipType.bow, id, true);
		UIBaseManager.PushNewBorder("btmGiveAway", cvsParent.transform,BorderShowMode.scaleUp);

        GameEventManager.OverEvent(GameEventType.firstLevup);
    }
}
