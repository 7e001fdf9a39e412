/*
 * Handles arrows that strike this non-target object. It plays a ground or impact sound, freezes
 * the arrow and parents it here. If GameControl reports the shot as still in play and outside the
 * targets, the outcome goes to GameControl as a fruit-frame hit, a special-target follow-up or a
 * miss. It then hides the arrow effect, clears isEnterBridle and notifies the camera. Every
 * collision is ignored while isEnterBridle is true.
 */
using UnityEngine;

public class OtherColliderManager : MonoBehaviour {
    public GameControl gameControl;
    public bool isGround;
    /// <summary>
    /// Static, so all instances share one reference, and each Start overwrites it by looking up the
    /// SenceInit object.
    /// </summary>
    static GameSenceInitor senceInitor;

    void Start() {
        senceInitor = 
            GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        // Any inspector-assigned gameControl is replaced here by the scene initializer's
        // controller.
        gameControl = senceInitor.gameController.
            GetComponent<GameControl>();
    }

    void OnCollisionEnter(Collision e) {
        if (gameControl.isEnterBridle) {
            return;
        }

        // CompareTo returns 0 only when the tag equals Arrow under a culture-aware comparison.
        if (e.gameObject.tag.CompareTo("Arrow")==0) {
            if (isGround) {
                MusicManager.PlaySoundWithEvent(SoundEvent.hitGround, -1);
            }
            else {
                MusicManager.PlaySound("sound/ArrowImpactTarget");
            }

            e.gameObject.GetComponent<ArrowObj>().StopRotaion();
            e.gameObject.GetComponent<ArrowObj>().BeginShake();
            // Parenting makes the stuck arrow follow this object.
            e.gameObject.transform.SetParent(transform);
            Rigidbody body = e.gameObject.GetComponent<Rigidbody>();
            // Sleeping the body and turning off collision detection keeps the stuck arrow from
            // moving on or colliding again.
            body.Sleep();
            body.detectCollisions = false;
            bool isSelf = gameControl.IsSelf(e.gameObject.
                GetComponent<ArrowObj>().shooterIdx);

            // The outcome is scored only when GameControl says this shooter's shot counts as
            // outside the targets.
            if (gameControl.IsShootingAndOutTarget(isSelf)) {
                HitOtherBeforeOutTargets(e.gameObject, isSelf);
            }
        }
    }
    
    void HitOtherBeforeOutTargets(GameObject arrow, bool isSelf) {
        // The shooter's own arrows can end as a fruit-frame hit, a special-target follow-up or a
        // miss; other shooters' arrows end only as a fruit-frame hit or OtherHitCollision.
        if (isSelf) {
            if (
                gameControl.targetsControl.family == 
                TargetFamily.fruit) {
                gameControl.HitFruitFramePorc();
            }
            else if (
                gameControl.targetsControl.
                IsSpecialTarget()) {
                gameControl.SelfHitCollisionAfterHitSpecial();
            }
            else {
                MusicManager.PlaySoundWithEvent(SoundEvent.missTarget, -1);
                gameControl.SelfHitCollision();
                gameControl.GetGameUi().showPoint(-1, false);
            }
        }
        else {
            if (gameControl.targetsControl.
                family == TargetFamily.fruit) {
                gameControl.HitFruitFramePorc();
            }
            else {
                gameControl.OtherHitCollision();
            }
        }

        // These three steps run for every branch above, closing out the shot.
        gameControl.HideArrowEffect(isSelf, arrow);
        gameControl.isEnterBridle = false;
        gameControl.cameraManager.NoticeArrowOver();
    }
}
