/*
 * Facebook dialog panel: each enable requests friends' scores, and the buttons trigger like or
 * share, open the ranking layer, or close the panel.
 */
using UnityEngine;

public class FacebookDialog : MonoBehaviour {

	public GameObject facebookRankingLayer;

	void OnEnable()
	{
		GameSDKManager.s_instance.FacebookGetFriendsScore();
	}
	
	#region btns
	public void LikeBtnCallback()
	{
		GameSDKManager.s_instance.FacebookLike();
	}
	
	public void ShareBtnCallback()
	{
		GameSDKManager.s_instance.FacebookShare();
	}
	
	public void RankBtnCallback()
	{
		facebookRankingLayer.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void CloseBtnCallback()
	{
		gameObject.SetActive(false);
	}
	
	#endregion
}
