/*
 * Rebuilds the Facebook ranking list on each enable. Old rows under content are destroyed, the
 * rank list is sorted by score from high to low, and one prefab row per user is filled with
 * position, name, score and picture.
 */
using UnityEngine;
using System.Collections;
using System;

public class FacebookRankLayer : MonoBehaviour {

	public GameObject itemPrefab;
	public GameObject content;

	void OnEnable()
	{
		// GetComponentsInChildren includes content's own Transform, so that one is skipped to keep
		// the container itself.
		foreach (Transform old in content.GetComponentsInChildren<Transform>())
		{
			if (old != content.transform)
			{
				Destroy(old.gameObject);
			}
		}

		ArrayList rankList = GameSDKManager.s_instance.GetFacebookRankList();

		UserComparer comp = new UserComparer ();//创建一个实例。
		rankList.Sort (comp);//排序

		for (int i = 0; i < rankList.Count; i++) { 
			FacebookUserInfo userInfo = (FacebookUserInfo)rankList[i];
			FacebookRankItem facebookItem = Instantiate(itemPrefab).GetComponent<FacebookRankItem>();
			facebookItem.transform.parent = content.transform;
			facebookItem.transform.localPosition = Vector3.zero;
			facebookItem.transform.localScale = Vector3.one;
			// The rank shown is the zero-based position after sorting.
			facebookItem.SetRanking(i);
			facebookItem.SetName(userInfo.name);
			facebookItem.SetScore(userInfo.score);
			facebookItem.downloadPicture(userInfo.imageSource);
		}
	}
	
	public void CloseBtnCallback()
	{
		gameObject.SetActive(false);
	}
}

// 改造Compare方法，来实现对类对象进行排序  
class UserComparer : System.Collections.IComparer{
	public int Compare(object x, object y){
		// Subtracting x from y sorts in descending order. Comparing scores 5 and 9 gives 9 - 5 =
		// 4, which places the 9 first.
		return ((FacebookUserInfo)y).score - ((FacebookUserInfo)x).score;
	}
}
