/*
 * Over about two seconds, spawns UI objects created by name under a parent and drops each from a
 * random x position to just below the screen's bottom edge. Each one is destroyed after a second.
 */
using System.Collections;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardsFlyDown : MonoBehaviour
{
	public RewardsFlyDown()
	{
	}

	public void StartMove(string modelName, Transform parent)
	{
		base.StartCoroutine(this.BuyCurrencySuccess(modelName, parent));
	}

	protected IEnumerator BuyCurrencySuccess(string modelName, Transform parent)
	{
		int awardImgCount = 60;
		float lastTime = 0f;
		float showTime = 2f;
		float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;
		float posYRange = -(Screen.height / 2 + 10) / GameDataManager.screenScale.y;
		while (lastTime <= showTime)
		{
			lastTime += Time.deltaTime;
			float curDelta = Time.deltaTime;
			// The count floors and then clamps to at least 1. At 60 frames per second, 60*0.0167/2
			// is about 0.5, so one object spawns per frame, about 120 in total.
			int curCount = (int)(awardImgCount * curDelta / showTime);
			if (curCount < 1)
			{
				curCount = 1;
			}
			for (int i = 0; i < curCount; i++)
			{
				GameObject imgAward = ResourceManager.CreateUiObj(modelName);
				imgAward.transform.SetParent(parent, false);
				imgAward.transform.SetParent(parent, false);
				// The x offset lies within half the screen width minus 10, divided by
				// screenScale.x. Each object falls linearly over a random 0.3 to 0.8 seconds.
				float posX = Random.Range(-posXRange, posXRange);
				imgAward.transform.localPosition = imgAward.transform.localPosition + new Vector3(posX, 0f, 0f);
				float fallTime = Random.Range(0.3f, 0.8f);
				Tween twFall = imgAward.GetComponent<Image>().rectTransform.DOLocalMoveY(posYRange, fallTime, false);
				twFall.SetEase(Ease.Linear);
				Object.Destroy(imgAward.gameObject, 1f);
			}
			yield return null;
		}
	}
}
