using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gift panel of the gift-box levels; the twin of BottleChange, whose ShowHitErrorGift it repeats.
/// </summary>
public class GiftChange : MonoBehaviour
{
    public void ShowHitErrorGift()
    {
        GameObject errorFlag = transform.Find("btmGift").Find("errorFlag").gameObject;
        errorFlag.SetActive(true);
        StartCoroutine(UIBaseManager.HideObjDelay(1.5f, errorFlag));
        transform.Find("imgProm").gameObject.SetActive(true);
        StartCoroutine(UIBaseManager.HideObjDelay(1.5f, transform.Find("imgProm").gameObject));
        Tween t1 = transform.GetComponent<Image>().rectTransform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), 0.3f);
        Tween t2 = transform.GetComponent<Image>().rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(t1);
        mySequence.Append(t2);
        // Two pulses up to 1.25 and back, 1.2s in total.
        mySequence.SetLoops(2);
    }
}
