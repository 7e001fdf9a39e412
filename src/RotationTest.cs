using UnityEngine;
using UnityEngine.UI;

public class RotationTest : MonoBehaviour {

    public Vector3 rotationPerSecond;

	// Use this for initialization
	void Start () {
        // Sets the value in Start, which overrides any value set in the Inspector: 180 degrees per
        // second about Z.
        rotationPerSecond = new Vector3(0,0,180);
	}

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed frame-rate independent, so one half turn takes one
        // second.
        this.transform.Rotate(rotationPerSecond * Time.deltaTime, Space.Self);
	}
}
