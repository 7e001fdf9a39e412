/*
 * Test list in which clicking an item moves it to second place. Every item after the first is then
 * animated into a stack below the first. itemOrder holds child indices in display order, and only
 * each item's "show" child is tweened. Spacing adds half the heights of neighbouring items, scaled
 * from the canvas reference height to screen pixels.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TestSlipScrollIem : MonoBehaviour {

    public Transform content;
    public int topSpace;
    public Camera mainCamera;


    protected List<Transform> slipItems;
    /// <summary>
    /// Child index for each display slot; slot 0 never changes because clicks only reorder from
    /// slot 1 onward.
    /// </summary>
    protected List<int> itemOrder;

    // Use this for initialization
    void Start () {
        itemOrder = new List<int>();
        for(int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).Find("show").localPosition = new Vector3(0,0,0);
            itemOrder.Add(i);
        }
    }

    public void ClickBtnClick(int index)
    {
        // Index 0 and out-of-range indices are ignored, as is a click on the item already in slot
        // 1.
        if(index < 1 || index >= itemOrder.Count)
        {
            return;
        }
        if(itemOrder[1] == index)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        itemOrder.Remove(index);
        // Example: order [0,1,2,3] and a click on 3 give [0,3,1,2].
        itemOrder.Insert(1,index);
        ItemMoveForNewOrderCamera();
    }

    // 基于屏幕UI移动
    private void ItemMoveForNewOrder()
    {
        List<Vector3> posArr = new List<Vector3>();
        float y = content.GetChild(0).position.y;
        // Converts reference-resolution sizes to screen pixels: a screen 1920 high with a
        // reference of 960 gives a ratio of 2.
        float ratio = Convert.ToSingle(Screen.height) / transform.parent.GetComponent<CanvasScaler>().referenceResolution.y;
        for (int j = 1; j < itemOrder.Count; j++)
        {
            float heightTop = content.GetChild(itemOrder[j-1]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * ratio;
            float heightDown = content.GetChild(itemOrder[j]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * ratio;
            // Each centre sits half the previous item's height plus half its own below the
            // previous centre.
            y = y - heightTop - heightDown;
            Image image = content.GetChild(itemOrder[j]).Find("show").GetComponent<Image>();
            Tween tween = image.rectTransform.DOMoveY(y, 0.3f);
            tween.SetEase(Ease.InQuad);
        }
    }

    //基于世界坐标移动
    private void ItemMoveForNewOrderCamera()
    {
        List<Vector3> posArr = new List<Vector3>();
        Vector3 pos = content.GetChild(0).position;
        // Stepping is done in screen space, then converted back through the camera so the tweens
        // get world targets.
        Vector3 uiPos = mainCamera.WorldToScreenPoint(pos);
        float ratio = Convert.ToSingle(Screen.height) / transform.parent.GetComponent<CanvasScaler>().referenceResolution.y;
        for (int j = 1; j < itemOrder.Count; j++)
        {
            float heightTop = content.GetChild(itemOrder[j - 1]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * ratio;
            float heightDown = content.GetChild(itemOrder[j]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * ratio;
            uiPos.y = uiPos.y - heightTop - heightDown;
            Image image = content.GetChild(itemOrder[j]).Find("show").GetComponent<Image>();
            Vector3 newPos = mainCamera.ScreenToWorldPoint(uiPos);
            // Each tween runs 0.3 s with ease-in; earlier tweens on the same item are not stopped
            // here.
            Tween tween = image.rectTransform.DOMove(newPos, 0.3f);
            tween.SetEase(Ease.InQuad);
        }
    }
}
