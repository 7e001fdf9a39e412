/*
 * Each frame pushes its Rigidbody with a force built from the MoveX and MoveY input axes, capped
 * at maxForce in length.
 */
using GameInput;
using UnityEngine;

public class TestRocker : MonoBehaviour {

    public float maxForce = 5;

	// Update is called once per frame
	void Update () {
        float x = GameInputManager.GetAxis("MoveX");
        float y = GameInputManager.GetAxis("MoveY");
        Vector3 pos = new Vector3(x, y , 0);
        if (pos.magnitude > maxForce)
        {
            pos = pos.normalized * maxForce;
        }
        transform.GetComponent<Rigidbody>().AddForce(pos);
	}
}
