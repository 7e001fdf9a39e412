/*
 * Pushes a rigidbody with a force taken from the MoveX and MoveY input axes and capped at
 * maxForce, and can reset the body to rest at the world origin.
 */
using UnityEngine;
using GameInput;
using DG.Tweening;


public class RockerControl : MonoBehaviour {
	public Rigidbody rockerCapsule;
	public float maxForce = 5.0f;
	
	protected void UpdateForce() {
		 float x = GameInputManager.GetAxis("MoveX");
         float y = GameInputManager.GetAxis("MoveY");

		Vector3 force = new Vector3(x,y,0);

		// An input of (4, 4) has a length of about 5.66, so with the default cap of 5 it is scaled
		// to about (3.54, 3.54).
		if(force.magnitude > maxForce){
			force = force.normalized * maxForce;
		}

		// The force goes to rockerCapsule, which StopForce resets.
		rockerCapsule.AddForce(force);
	}
	protected void StopForce() {
		rockerCapsule.velocity = new Vector3(0,0,0);
		rockerCapsule.transform.position = new Vector3(0,0,0);
	}
}
