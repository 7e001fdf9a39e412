/*
 * Button handlers for a dialog. Like, share and leaderboard go through GameSDKManager.s_instance,
 * which must already exist, and close only deactivates this GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class GoogleDialog : MonoBehaviour 
{
    public void LikeBtnCallback()
    {
        GameSDKManager.s_instance.GameLike();
    }
    public void ShareBtnCallback()
    {
        GameSDKManager.s_instance.GoogleShare();
    }
    public void RankBtnCallback()
    {
        GameSDKManager.s_instance.ShowLeaderBorder(0);
    }
	public void CloseBtnCallback()
    {
        gameObject.SetActive(false);
    }
}
