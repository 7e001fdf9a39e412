/*
 * Loops a UI image forever with a tap hint: it rises 30 units while shrinking to 0.8, then sinks
 * back while growing to full size.
 */
using System.Collections;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FingerTouch : MonoBehaviour
{
	public FingerTouch()
	{
	}

	public void StartMove()
	{
		this.transform.localScale = new Vector3(1f, 1f, 1f);
		this.transform.localPosition = this.transform.localPosition + new Vector3(0f, 0f, 0f);
		base.StartCoroutine(this.JumpDelay(0f));
	}

	private IEnumerator JumpDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		Image image = this.GetComponent<Image>();
		// The targets are absolute local y values, so the hint bobs between y 0 and 30 wherever it
		// was placed.
		float startPosY = 0f;
		float endPosY = startPosY + 30f;
		Tween twMoveUp = image.rectTransform.DOLocalMoveY(endPosY, 0.5f, false);
		Tween twScaleOut = image.rectTransform.DOScale(0.8f, 0.5f);
		Tween twMoveDown = image.rectTransform.DOLocalMoveY(startPosY, 1f, false);
		Tween twScaleIn = image.rectTransform.DOScale(1f, 1f);
		Sequence seq = DOTween.Sequence();
		seq.Append(twMoveUp);
		seq.Insert(0f, twScaleOut);
		seq.Append(twMoveDown);
		// The scale-in starts at 1s while the move down starts at 0.5s, so one loop lasts 2
		// seconds and the image holds 0.8 scale from 0.5 to 1s.
		seq.Insert(1f, twScaleIn);
		seq.SetLoops(-1);
	}
}
