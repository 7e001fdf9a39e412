/*
 * Offers gold for watching a video ad. When the SDK's CanShowVideo does not return 0, the button
 * shows the gold amount; a click asks the SDK to play a video, and the success callback grants the
 * gold. A result of 0 counts as unavailable and hides the offer, and a failed view hides it too. A
 * repeatable offer stays up after a reward as long as videos remain available.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class ViewVideoForGold : MonoBehaviour {
	public int reward = 500;
	public bool isRepeat = false;
	/// <summary>
	/// Blocks repeat clicks; it is cleared by either callback or 1.5 seconds after the click,
	/// whichever comes first.
	/// </summary>
	private bool isViewVedio = false;
	public Transform bottom;
	
	void OnEnable () {
		int canLookType = GameSDKManager.GetInstance().CanShowVideo();
		if (0 == canLookType) {
			HideSelf();
		} else {
			this.transform.Find("txtGold").GetComponent<UnityEngine.UI.Text>().text = reward.ToString();
		}
	}

	void HideSelf() {
		// When bottom is assigned, bottom is activated and this object stays active.
		if (bottom != null) {
			bottom.gameObject.SetActive(true);
		} else {
			this.gameObject.SetActive(false);
		}
	}
	
	public void ClickViewVideoForGold() {
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
		if (isViewVedio) {
			return;
		}
		isViewVedio = true;
		StartCoroutine(ReleaseVideoDleay());
		int canLookType = GameSDKManager.GetInstance().CanShowVideo();
		if (0 == canLookType) {
			// Reuses the failure path, so the prompt appears and the offer hides without calling
			// ShowVideo.
			ViewAdvForGameFailedCallback();
			return;
		}
		GameSDKManager.GetInstance().ShowVideo(SDKEventType.viewAdvForExtralGold, this, canLookType);
	}

	IEnumerator ReleaseVideoDleay() {
		yield return new WaitForSeconds(1.5f);
		isViewVedio = false;
	}

	public void ViewAdvForGoldCallback() {
		isViewVedio = false;
		ClassicDataManager.SetLastGameLev();
		GameDataManager.ChangeGoldOnline(reward);
		RewardData rd = new RewardData();
		rd.awType = AwardType.gold;
		rd.awardId = -1;
		rd.qa = CardQuality.normal;
		// The reward panel shows count equal to reward, which is 500 unless set in the Inspector.
		rd.count = reward;
		GameObject goBoEar = UIBaseManager.PushANewBorder("common/GameRewardBorder");
		GameRewardShow grs = goBoEar.transform.GetComponent<GameRewardShow>();
		grs.ShowReward(rd, null);
		UIBaseManager.RefreshGold();
		if (isRepeat) {
			int canLookType = GameSDKManager.GetInstance().CanShowVideo();
			if (0 == canLookType) {
				HideSelf();
			}
		} else {
			HideSelf();
		}
	}

	public void ViewAdvForGameFailedCallback() {
		isViewVedio = false;
		UIBaseManager.PromptViewAdvFailed();
		HideSelf();
	}
}
