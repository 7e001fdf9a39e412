/*
 * Plays a pop-out on a UI image. It starts at half size, grows to full size while rising over 0.4
 * seconds, then drops back to its original height in 0.2 seconds.
 */
using System.Collections;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChestJumpOut : MonoBehaviour
{
	public ChestJumpOut()
	{
	}

	public void StartMove()
	{
		this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		// Both targets are read before the downward shift, so from y 0 the image starts at -30,
		// rises to 25 and lands at 0.
		float endPosY = this.transform.localPosition.y + 25f;
		float startPosY = this.transform.localPosition.y;
		this.transform.localPosition = this.transform.localPosition + new Vector3(0f, -30f, 0f);
		base.StartCoroutine(this.JumpDelay(0f, endPosY, startPosY));
	}

	private IEnumerator JumpDelay(float delay, float step1Y, float step2Y)
	{
		yield return new WaitForSeconds(delay);
		Image image = this.GetComponent<Image>();
		Tween twScale = image.rectTransform.DOScale(1f, 0.4f);
		Tween twMoveUp = image.rectTransform.DOLocalMoveY(step1Y, 0.4f, false);
		Tween twMoveDown = image.rectTransform.DOLocalMoveY(step2Y, 0.2f, false);
		Sequence seq = DOTween.Sequence();
		seq.Append(twScale);
		seq.Insert(0f, twMoveUp);
		seq.Append(twMoveDown);
	}
}
