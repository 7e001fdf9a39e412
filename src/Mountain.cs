/*
 * Sets this object's material render queue to 2800, just before the transparent queue (3000).
 */
using UnityEngine;

public class Mountain : MonoBehaviour {

    void Start() {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        // Reading .material gives this renderer its own material instance, so the shared material
        // asset is not changed.
        mr.material.renderQueue = 2800;
    }

    void Update() {

    }
}
