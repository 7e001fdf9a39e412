/*
 * Shows a first-rush hint when the rush unlock flag equals 2 and no rush game has been played. The
 * panel is found by the child name "palPlayRushGuid" rather than through the Image field. Pressing
 * the rush button hides it, records the hint as done, and starts rush mode at level 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RushGuid : MonoBehaviour {
	public Image palPlayRushGuid;
	public Image imgRushFinger;
	public Button btnRush;


	private bool isClick = false;


	public bool CheckHasRushGuid () {
		if (GameDataManager.isUnlockRush == 2  &&  GameDataManager.rushPlayCount == 0) {
			ShowRushGuid ();
			return true;
		}

		return false;
	}


	private void ShowRushGuid () {
		transform.Find ("palPlayRushGuid").gameObject.SetActive (true);
        imgRushFinger.GetComponent<FingerTouch>().StartMove();
    }


	public void ClickBtnRush () {
		OverRushGuidDelay ();
		GameDataManager.PlayRushGuid ();
        GotoGame ();
	}

    public void ClickBtnRushBegan() {
        UIBaseManager.MakeBtnScale(btnRush, true);
    }

    public void ClickBtnRushCancel() {
        UIBaseManager.MakeBtnScale(btnRush, false);
    }


    private void OverRushGuidDelay () {
		transform.Find ("palPlayRushGuid").gameObject.SetActive (false);
	}

	protected void GotoGame () {
		GameDataManager.gameMode = GameMode.rush;

		RushDataManager.curLevel = 1;
		RushDataManager.GeneneralPlayOrder ();

        // The select canvas name is pushed before going to the match canvas, so it is stacked
        // beneath it.
        UIBaseManager.PushUiName ("cvsRushSelect");
        UIBaseManager.PushAndGotoCvs ("cvsRushMatch", true);
	}

}
