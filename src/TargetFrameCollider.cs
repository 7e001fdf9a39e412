/*
 * Handles arrows colliding with a target frame. If the local player's arrow did not hit their
 * assigned target, it is flagged as a wrong hit. A hit inside the scoring area is then forwarded
 * to BridleManager; any other hit is treated as a frame hit. A frame hit sticks the arrow to this
 * object, stops its physics, plays miss feedback for the local shooter and ends the arrow's flight
 * for the camera. Start looks up gameControl from the SenceInit object, replacing any inspector
 * value.
 */
using UnityEngine;

public class TargetFrameCollider : MonoBehaviour {
    public GameControl gameControl;
    public BridleManager bridleManager;

    GameSenceInitor senceInitor;
    // Start is called before the first frame update
    void Start() {
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameControl = senceInitor.gameController.GetComponent<GameControl>();
    }

    private void OnCollisionEnter(Collision e) {
        // CompareTo returns 0 only when the tag equals "Arrow" exactly.
        if (e.gameObject.tag.CompareTo("Arrow") == 0) {
            bool isSelf = gameControl.IsSelf(e.gameObject.GetComponent<ArrowObj>().shooterIdx);

            if(isSelf)
            {
                if(!bridleManager.IsPlayerHitRightTarget(e.gameObject)){
                    gameControl.SetPlayerHitWrongTarget();
                }
            }

            if (CheckHitScoreSqure(e.gameObject)) {
                bridleManager.OnCollisionEnter(e);
            } else {
                HitOtherBeforeOutTargets(e.gameObject, isSelf);
            }
        }
    }

    private void HitOtherBeforeOutTargets(GameObject arrow, bool isSelf) {
        HitBridleFrameSound();
        arrow.GetComponent<ArrowObj>().BeginShake();
        // Parenting keeps the arrow on the frame as the frame moves; sleeping the body and
        // disabling collisions stops any further hits.
        arrow.gameObject.transform.SetParent(this.transform);
        var rig = arrow.gameObject.GetComponent<Rigidbody>();
        rig.Sleep();
        rig.detectCollisions = false;

        if (isSelf) {
            MusicManager.PlaySoundWithEvent(SoundEvent.missTarget);
            gameControl.SelfHitCollision();
            gameControl.GetGameUi().showPoint(-1, false);
        } else {
            gameControl.OtherHitCollision();
        }
        gameControl.HideArrowEffect(isSelf, arrow);

        gameControl.isEnterBridle = false;
        gameControl.cameraManager.NoticeArrowOver();
    }

    void HitBridleFrameSound() {
        MusicManager.PlaySound("sound/ArrowImpactTarget");
    }

    bool CheckHitScoreSqure(GameObject arrow) {
        // Arrows from shooters not assigned to this bridle never count as scoring hits.
        int shooterIdx = bridleManager.shooters.IndexOf(arrow.gameObject.transform.GetComponent<ArrowObj>().shooterIdx);
        if (shooterIdx == -1) {
            return false;
        }
        var arrowPos = arrow.gameObject.transform.position;
        var bridlePos = bridleManager.transform.position;

        var shootPoint = arrowPos - bridlePos;
        // Distance is measured in the world x-y plane, ignoring depth; a precision of at least 1
        // counts as inside the scoring area.
        shootPoint.z = 0;

        var dedal = shootPoint.magnitude;

        float precisionScore = bridleManager.CalPrecisionScore(dedal, 0);

        if (precisionScore >= 1f) {
            return true;
        }

        return false;
    }
}
