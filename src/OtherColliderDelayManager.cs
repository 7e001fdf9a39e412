/*
 * Handles an arrow striking a non-target collider. It plays an impact sound, stops the arrow's
 * rotation, makes it shake and pins it to this object. One frame later it freezes the arrow's
 * physics and, if the shot counts as out of the targets, reports a self or opponent hit to
 * GameControl and ends the arrow's flight. Every step is skipped while gameControl.isEnterBridle
 * is set.
 */
using System;
using UnityEngine;
using System.Collections;

public class OtherColliderDelayManager : MonoBehaviour {
	public GameControl gameControl;
	public bool isGround = false;
	/// <summary>
	/// Static, so every instance shares whichever lookup ran last in Start.
	/// </summary>
	static GameSenceInitor senceInitor;

	void Start () {
		senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
		gameControl = senceInitor.gameController.GetComponent<GameControl>();
	}
	void OnCollisionEnter(Collision e) {
		if (gameControl.isEnterBridle) {
			return;
		}
		if (e.gameObject.tag.CompareTo("Arrow") == 0) {
			if (isGround) {
				MusicManager.PlaySoundWithEvent(SoundEvent.hitGround);
			} else {
				MusicManager.PlaySound("sound/ArrowImpactTarget");
			}
			e.gameObject.GetComponent<ArrowObj>().StopRotaion();
			e.gameObject.GetComponent<ArrowObj>().BeginShake();
			// Parenting the arrow to this collider makes it follow the object if it moves.
			e.gameObject.transform.SetParent(this.transform);
			StartCoroutine(DelayHitProc(e.gameObject));
		}
	}

	void HitOtherBeforeOutTargets(GameObject arrow, bool isSelf) {
		if (isSelf) {
			// For a self hit, fruit targets are checked first, then special targets. Only an
			// ordinary miss plays the miss sound and shows -1 points.
			if (gameControl.targetsControl.family == TargetFamily.fruit) {
				gameControl.HitFruitFramePorc();
			} else if (gameControl.targetsControl.IsSpecialTarget()) {
				gameControl.SelfHitCollisionAfterHitSpecial();
			} else {
				MusicManager.PlaySoundWithEvent(SoundEvent.missTarget);
				gameControl.SelfHitCollision();
				gameControl.GetGameUi().showPoint(-1, false);
			}
		} else {
			if (gameControl.targetsControl.family == TargetFamily.fruit) {
				gameControl.HitFruitFramePorc();
			} else {
				gameControl.OtherHitCollision();
			}
		}
		gameControl.HideArrowEffect(isSelf, arrow);
		// Clearing isEnterBridle after scoring lets later collisions be handled again.
		gameControl.isEnterBridle = false;
		gameControl.cameraManager.NoticeArrowOver();
	}

	IEnumerator DelayHitProc(GameObject arrow) {
		// Waits one frame and then rechecks isEnterBridle, so a change made during that frame
		// cancels the scoring.
		yield return null;
		if (!gameControl.isEnterBridle) {
			Rigidbody arrowRig = arrow.GetComponent<Rigidbody>();
			// Sleeping the body and turning off its collisions stops the stuck arrow from
			// reporting further contacts.
			arrowRig.Sleep();
			arrowRig.detectCollisions = false;
			bool isSelf = gameControl.IsSelf(arrow.GetComponent<ArrowObj>().shooterIdx);
			if (gameControl.IsShootingAndOutTarget(isSelf)) {
				HitOtherBeforeOutTargets(arrow, isSelf);
			}
		}
	}
}
