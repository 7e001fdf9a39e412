/*
 * On a level-up check, opens a gift popup for the equipment tied to the current level, plays the
 * unlock sound after half a second, and ends the levup event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpSubscriber : GameEventSubscriber
{
    public Canvas cvsParent;
    public override void DealWithEventWhenNotice()
    {
    }

    public override void DealWithEventWhenCheck()
    {
        LevPushData body = EquipDataManager.GetEquipLevPushData(GameDataManager.lev);
        var equipData = EquipDataManager.GetEquipData(body.equipId);
        var border = UIBaseManager.PushNewBorder("btmGiveAway", cvsParent.transform, BorderShowMode.scaleUp);
        border.GetComponent<GiveGiftBorder>().equipId = equipData.id;
        border.GetComponent<GiveGiftBorder>().SetContent();
        StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.unlock));
        // The event ends right after the popup is pushed, without waiting for it.
        GameEventManager.OverEvent(GameEventType.levup);
    }
}
