/*
 * Shows a first-battle hint panel with a moving finger when the battle unlock flag equals 2 and no
 * round has been played yet. If a round has already been played, it records the hint as done
 * instead of showing it. Pressing the battle button hides the panel, records the hint as done, and
 * starts round mode at level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleGuid : MonoBehaviour {

	public Image palPlayBattleGuid;
	public Image imgBattleFinger;
	public Button btnBattle;

	private bool isClick = false;


	/// <summary>
	/// Returns true only when it put the panel on screen, so the caller can hold back other
	/// prompts; every other case returns false.
	/// </summary>
	public bool CheckHasGuid () {
		if (GameDataManager.isUnlockBattle == 2) {
			if (GameDataManager.roundPlayCount == 0) {
				ShowBattleGuid ();
				return true;
			} else {
                //如果玩家第一局就成功，主动把新手引导关闭
				GameDataManager.PlayBatttleGuid ();
			}
		}

		return false;
	}


	private void ShowBattleGuid () {
		palPlayBattleGuid.gameObject.SetActive (true);
        imgBattleFinger.GetComponent<FingerTouch>().StartMove();
	}


	public void ClickBtnBattle () {
		OverBattleGuidDelay ();
		GameDataManager.PlayBatttleGuid ();
		GotoGame ();
	}

	public void ClickBtnBattleBegan () {
		UIBaseManager.MakeBtnScale (btnBattle, true);
	}

	public void ClickBtnBattleCancel () {
		UIBaseManager.MakeBtnScale (btnBattle, false);
	}


	private void OverBattleGuidDelay () {
		palPlayBattleGuid.gameObject.SetActive (false);
	}

	protected void GotoGame () {
		GameDataManager.gameMode = GameMode.round;

		RoundDataManager.curLevel = 1;
		RoundDataManager.GeneneralPlayOrder ();

		// The select canvas name is pushed ahead of the match canvas, so it is stacked beneath the
		// match screen.
		UIBaseManager.PushUiName ("cvsBattleSelect");
		UIBaseManager.PushAndGotoCvs ("cvsBattleMatch", true);
	}

}
