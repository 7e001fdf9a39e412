/*
 * Forwards a list item's button clicks to the ClassicSleceUI given through SetSelectUi, blocks
 * item selection when NetManager says play or reconnect isn't possible, and animates the item's
 * scale.
 */
using UnityEngine;
using System.Collections;
public class ClassicSoloItem : MonoBehaviour
{
    private ClassicSleceUI classicSlecetUI;
    public void SetSelectUi(ClassicSleceUI selectUi)
    {
        classicSlecetUI = selectUi;
    }

    public void ClickItemBtn()
    {
        if(!NetManager.GetInstance().CouldPlayOrReconnect())
        {
            return;
        }
        classicSlecetUI.ClickItemBtn();
    }
    public void ClickRulesBtn()
    {
        classicSlecetUI.ClickRulesBtn();
    }
    public void ClickBackBtn()
    {
        classicSlecetUI.ClickBackBtn();
    }

    /// <summary>
    /// Eases the uniform scale from start to end with SmoothStep, clamping the last frame so it
    /// ends exactly on end. If scaleTime is zero or less, the loop never runs and the scale stays
    /// unchanged.
    /// </summary>
    public IEnumerator ChangeItemScale(int index, float start, float end, float scaleTime)
    {
        float curTime = 0f;
        while (curTime < scaleTime)
        {
            curTime += Time.deltaTime;
            if (curTime > scaleTime)
            {
                curTime = scaleTime;
            }
            float value = Mathf.SmoothStep(start, end, curTime / scaleTime);
            transform.localScale = new Vector3(value, value, value);
            yield return null;
        }
    }

    public void ClickBtnPlayMultiGame()
    {
        classicSlecetUI.ClickBtnToPlayWithAdv();
    }
}
