/*
 * Passes collisions on this face to the assigned BridleManager.
 */
using UnityEngine;

public class BridleFaceCollision : MonoBehaviour
{
    public BridleManager bridleManager;

    public void OnCollisionEnter(Collision e)
    {
        bridleManager.OnCollisionEnter(e);
    }
}
