using UnityEngine;


/// <summary>
/// Behaviour with empty Start and Update; attaching it adds no effect.
/// </summary>
public class EncoderBase : MonoBehaviour {



	// Use this for initialization
	void Start () {




	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
