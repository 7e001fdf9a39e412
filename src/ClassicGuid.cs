/*
 * Shows a first-classic hint when the classic unlock flag equals 2 and no classic game has been
 * played. Pressing the classic button hides the panel and records the hint as done. It then starts
 * classic solo mode at level 1, pushing the select canvas ahead of the match canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClassicGuid : MonoBehaviour {
	public Image palPlayClassicGuid;
	public Image imgClassicFinger;
	public Button btnClassic;

	private bool isClick = false;


	/// <summary>
	/// Both conditions must hold, and the method returns true only when it showed the panel.
	/// </summary>
	public bool CheckHasClassicGuid () {
		if (GameDataManager.isUnlockClassic == 2  &&  GameDataManager.classicPlayCount == 0) {
			ShowClassicGuid ();
			return true;
		}

		return false;
	}


	private void ShowClassicGuid () {
		palPlayClassicGuid.gameObject.SetActive (true);
        imgClassicFinger.GetComponent<FingerTouch>().StartMove();
    }


	public void ClickBtnClassic () {
		OverClassicGuidDelay ();
		GameDataManager.PlayClassicGuid ();
		GotoGame ();
	}

	public void ClickBtnClassicBegan () {
		UIBaseManager.MakeBtnScale (btnClassic, true);
	}

	public void ClickBtnClassicCancel () {
		UIBaseManager.MakeBtnScale (btnClassic, false);
	}


	private void OverClassicGuidDelay () {
		palPlayClassicGuid.gameObject.SetActive (false);
	}

	protected void GotoGame () {
		GameDataManager.gameMode = GameMode.classicsolo;

		ClassicDataManager.curLevel = 1;
		ClassicDataManager.GeneneralPlayOrder ();

		UIBaseManager.PushUiName ("cvsClassicSelect");
        UIBaseManager.PushAndGotoCvs ("cvsClassicMatch", true);
	}




}
