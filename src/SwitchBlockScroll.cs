/*
 * Keeps a vertical stack of blocks under content in a chosen order, with the first child as a
 * fixed anchor. InitScroll builds the order list. ClickBtnClick moves the clicked block to the
 * slot just below the anchor. The camera-based layout method then tweens each block's "show" image
 * into place under the block before it. InitScroll must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using DG.Tweening;

using System;
using System.Linq;
using Random = UnityEngine.Random;

public class SwitchBlockScroll : MonoBehaviour {
    public Transform content;
    public Camera mainCamera;

    protected List<Transform> slipItems;
    /// <summary>
    /// Child indices of content in display order; slot 0 holds the anchor, and a click never moves
    /// it.
    /// </summary>
    protected List<int> itemOrder;

    #region init
    public void InitScroll() {
        itemOrder = new List<int>();
        // Stops at childCount - 1, so the last child gets no entry; with five children the order
        // starts as [0,1,2,3].
        for (int i = 0; i < content.childCount - 1; i++) {
            itemOrder.Add(i);
        }
    }
    #endregion

    #region Click Event
    public void ClickBtnClick(int index) {
        // Out-of-range indices and the anchor are ignored. Example: clicking 3 on [0,1,2,3]
        // removes it and inserts it at slot 1, giving [0,3,1,2].
        if (index < 1 || index >= itemOrder.Count) {
            return;
        }
        if (itemOrder[1] == index) { // select itself nothing changes
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        itemOrder.Remove(index);
        itemOrder.Insert(1, index);
        ItemMoveForNewOrderCamera();
    }
    private void ItemMoveForNewOrder() {
        float y = content.GetChild(0).position.y;

        float coefficient = 1.0f;
        if (PublicFunction.IsWidthMatch()) {
            coefficient = Screen.height / (transform.parent.GetComponent<CanvasScaler>().referenceResolution.x * (Screen.height / (float)Screen.width));
        } else {
            coefficient = Screen.width / (transform.parent.GetComponent<CanvasScaler>().referenceResolution.y * (Screen.width / (float)Screen.height));
        }
        for (int i = 1; i < itemOrder.Count; i++) {
            float yFirst = content.GetChild(itemOrder[i - 1]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * coefficient;
            float ySecond = content.GetChild(itemOrder[i]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * coefficient;
            y = y - yFirst - ySecond;
            Image itemImg = content.GetChild(itemOrder[i]).Find("show").GetComponent<Image>();
            var tween = itemImg.rectTransform.DOMoveY(y, 0.3f);
            tween.SetEase(Ease.InQuad);
        }
    }
    private void ItemMoveForNewOrderCamera() {
        Vector3 worldpos = content.GetChild(0).position;
        Vector3 screenPos = mainCamera.WorldToScreenPoint(worldpos);

        float coefficient = 1.0f;
        if (PublicFunction.IsWidthMatch()) {
            // Turns canvas reference units into screen pixels: this reduces to Screen.width /
            // referenceResolution.x, e.g. 1080 / 720 = 1.5, while the else branch reduces to
            // Screen.height / referenceResolution.y.
            coefficient = Screen.height / (transform.parent.GetComponent<CanvasScaler>().referenceResolution.x * (Screen.height / (float)Screen.width));
        } else {
            coefficient = Screen.width / (transform.parent.GetComponent<CanvasScaler>().referenceResolution.y * (Screen.width / (float)Screen.height));
        }
        for (int i = 1; i < itemOrder.Count; i++) {
            float yFirst = content.GetChild(itemOrder[i - 1]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * coefficient;
            float ySecond = content.GetChild(itemOrder[i]).GetComponent<Image>().rectTransform.rect.size.y * 0.5f * coefficient;
            // Each step drops by half the previous block's height plus half this block's, so the
            // blocks sit edge to edge below the anchor.
            screenPos.y = screenPos.y - yFirst - ySecond;
            Image itemImg = content.GetChild(itemOrder[i]).Find("show").GetComponent<Image>();
            // screenPos keeps the anchor's depth, so the point maps back onto the anchor's plane.
            Vector3 nextWorldPos = mainCamera.ScreenToWorldPoint(screenPos);
            // Only the "show" image moves, over 0.3 with InQuad easing; the block transforms stay
            // put.
            var tween = itemImg.rectTransform.DOMove(nextWorldPos, 0.3f);
            tween.SetEase(Ease.InQuad);
        }
    }
    #endregion
}
