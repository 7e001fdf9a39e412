/*
 * Over about two seconds, fills a parent with copies of a model image that fall from random x
 * positions to just below the screen's bottom edge. Each copy is destroyed after one second.
 */
using System.Collections;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DimondsFlyDown : MonoBehaviour
{
	public DimondsFlyDown()
	{
	}

	public void StartMove(GameObject imgAwardModel, Transform parent)
	{
		base.StartCoroutine(this.BuyCurrencySuccess(imgAwardModel, parent));
	}

	protected IEnumerator BuyCurrencySuccess(GameObject imgAwardModel, Transform parent)
	{
		int awardImgCount = 60;
		float lastTime = 0f;
		float showTime = 2f;
		// Half the screen width minus 10 (integer division), scaled by screenScale, bounds the
		// random x offset. The y target sits 10 below the bottom edge.
		float posXRange = (Screen.width / 2 - 10) / GameDataManager.screenScale.x;
		float posYRange = -(Screen.height / 2 + 10) / GameDataManager.screenScale.y;
		while (lastTime <= showTime)
		{
			lastTime += Time.deltaTime;
			float curDelta = Time.deltaTime;
			// This aims at 60 copies in 2 seconds, but the count floors. At 60 frames per second,
			// 60*0.0167/2 is about 0.5 and becomes 0, then rises to 1, so about 120 copies spawn.
			int curCount = (int)(awardImgCount * curDelta / showTime);
			if (curCount < 1)
			{
				curCount = 1;
			}
			for (int i = 0; i < curCount; i++)
			{
				GameObject imgAward = Object.Instantiate<GameObject>(imgAwardModel);
				imgAward.transform.SetParent(parent, false);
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
