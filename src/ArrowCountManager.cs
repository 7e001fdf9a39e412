/*
 * Sets the arrow count on Start and writes it to the UI labels. Outside challenge mode the count
 * comes from the level data and is shown as remaining/total. In challenge mode it is shown alone,
 * next to a round label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowCountManager : MonoBehaviour {
	public int arrowCount;
	public int curRoundArrowCount;
	public Text text;
	public Text txtRoundArrowCount;
	// Use this for initialization
	void Start () {
		arrowCount = GameDataManager.GetGameLevData ().arrowCount;
		curRoundArrowCount = 1;
		if (GameDataManager.gameMode == GameMode.challenge) {
			// The first challenge stage starts from the configured count; each later stage carries
			// over the arrows left from the one before.
			if (ChallengeDataManager.curIndex != 0) {
				arrowCount = ChallengeDataManager.surplusArrowCount;
			} else {
				arrowCount = GameConfig.challengeArrowCount;
			}

			RefreshRoundArrowCount ();
		}
		RefreshArrowCount ();

	}
	
	public void RefreshArrowCount()
	{
	
			int value = arrowCount;
		if (GameDataManager.gameMode == GameMode.challenge) {
			text.text = value + "";
		} else {
			text.text = value + "/" + GameDataManager.GetGameLevData ().arrowCount;
		}
	
	}

	public void RefreshRoundArrowCount()
	{
		if (GameDataManager.gameMode == GameMode.challenge) {
			txtRoundArrowCount.text = "round "+curRoundArrowCount;
		}
	}

}
