/*
 * A single balloon that pops when an arrow enters its trigger and reports one hit to GameControl.
 */
using UnityEngine;

public class BalloonTargets : MonoBehaviour
{
    private GameControl gameControl;
    /// <summary>
    /// Must run before any trigger, because the hit handling uses gameControl.
    /// </summary>
    public void Init(GameControl gamecontrol)
    {
        this.gameControl = gamecontrol;
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag.CompareTo("Arrow") == 0)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.hitBalloon, -1);
            ShowHit();
            gameControl.HitBallonTargetProc(1);
        }
    }

    protected void ShowHit()
    {
        GameObject fx = transform.Find("bomb").gameObject;
        Vector3 pos = fx.transform.position;
        // Detaching without keeping the world position moves the effect, so the line below puts
        // its world position back.
        fx.transform.SetParent(null, false);
        fx.transform.position = pos;
        gameControl.ShowParticle(fx);
        this.gameObject.SetActive(false);
        Destroy(this.gameObject, 1);
    }
}
