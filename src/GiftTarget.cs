using UnityEngine;

/// <summary>
/// A gift box on a gift table (GiftTargetGroup), the twin of BottleTarget: an arrow entering it
/// opens it, reports a hit of 1 with its colour and frees its slot.
/// </summary>
public class GiftTarget : MonoBehaviour
{
    private GameControl gameControl;
    private GiftTargetGroup giftGroup;
    private GiftTargetType giftType = GiftTargetType.blue;
    int posInGroup = -1;

    public void Init(GameControl gamecontrol, GiftTargetGroup group, GiftTargetType type, int pos)
    {
        this.gameControl = gamecontrol;
        giftGroup = group;
        giftType = type;
        posInGroup = pos;
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.CompareTo("Arrow") == 0)
        {
            ShowHit();
            gameControl.HitGiftTargetProc(1);
            GameLevTargetManager.CheckHitColorGift((int)giftType);
            giftGroup.RemoveGiftAtPos(posInGroup);
        }
    }

    protected void ShowHit()
    {
        GameObject fx = transform.Find("hit").gameObject;
        Vector3 pos = fx.transform.position;
        fx.transform.SetParent(null, false);
        fx.transform.position = pos;
        gameControl.ShowParticle(fx);
        this.gameObject.SetActive(false);
        Destroy(this.gameObject, 1);
    }
}
