/*
 * Shakes a transform's local position for a set time: BeginShake loads a countdown and records the
 * rest position, and Update offsets the transform from that position each frame, then snaps it
 * back once the countdown runs out.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameObjShake : MonoBehaviour {
    public Transform camTransform;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    public float frame = 1;
    public float shake;
    Vector3 originalPos;
    //   声明相机默认的Transform
    void Awake() {
        if (camTransform == null) {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }
    void OnEnable() {
        originalPos = camTransform.localPosition;
    }
    public void BeginShake(float duration) {
        // The rest position is re-captured here only when no shake is running, so calling this
        // mid-shake keeps the existing rest position.
        if (shake <= 0f) {
            originalPos = camTransform.localPosition;
        }
        shake = duration;
    }
    void Update() {
        if (shake > 0) {
            // Each axis offset is -1 + value * shakeAmount, times frame, so with 0.7 and 1 it lies
            // between -1 and -0.3; a shake of 0.5 with decreaseFactor 1 lasts half a second.
            Vector3 ransform = new Vector3(-1f + Random.value * shakeAmount, -1f + Random.value * shakeAmount, 0) * frame;
            camTransform.localPosition = originalPos + ransform;
            shake -= Time.deltaTime * decreaseFactor;
        } else {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
