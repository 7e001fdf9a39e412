/*
 * Drives a chest Animator from buttons and animation events. Open sets the Open bool, Drop fires
 * the Pop trigger, and the Drop button and ChestOpen both restart the tx_xiangz child effect.
 */
using UnityEngine;

public class TestAnimator : MonoBehaviour {

    public Animator self;

    public void ClickOpen()
    {
        if (self != null)
        {
            self.SetBool("Open", true);
        }
    }

    public void ClickDrop()
    {
        if (self != null)
        {
            self.SetTrigger("Pop");
            var lightTrans = self.transform.Find("tx_xiangz");
            var light = lightTrans.gameObject;
            // Turning the object off and back on in the same call restarts the effect even when it
            // was already active.
            light.SetActive(false);
            light.SetActive(true);
        }
    }

    /// <summary>
    /// 在宝箱打败动画最后一帧执行
    /// </summary>
    public void ChestOpen()
    {
        GameObject light = self.transform.Find("tx_xiangz").gameObject;
        light.SetActive(false);
        light.SetActive(true);
    }

    /// <summary>
    /// 在宝箱打开动画第31帧执行
    /// </summary>
    public void ChestDrop()
    {
        // Looked up under this component's own transform, not under the Animator's.
        GameObject pingmu = this.transform.Find("tx_yanchen").gameObject;
        pingmu.SetActive(true);
    }
}
