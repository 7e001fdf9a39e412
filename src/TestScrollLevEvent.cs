/*
 * Subscribes on Start to the scroll slider's scrollLevs event and logs a warning each time it
 * fires.
 */
using UnityEngine;

public class TestScrollLevEvent : MonoBehaviour {

    public ScrollSlider scrollSlider;

	// Use this for initialization
	void Start () {
        Init();
	}

    private void Init()
    {
        scrollSlider.scrollLevs += HostHandleScroll;
    }

    // 宿主捕获释放新的档数时的委托事件
    private void HostHandleScroll(object sender, System.EventArgs e)
    {
        Debug.LogWarning("scroll end");
    }
}
