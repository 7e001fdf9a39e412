using UnityEngine;

public class ExtraObjManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs the same message for trigger and solid contacts, so the log alone cannot tell the two
    /// apart.
    /// </summary>
    void OnTriggerEnter(Collider e)
    {
        Debug.Log("something hit me!");
    }

    void OnCollisionEnter(Collision e)
    {
        Debug.Log("something hit me!");
    }
}
