/*
 * Guides the player through opening the chest in free slot zero and then pressing the battle
 * button. The chest panel appears only while the pop flag is 0 and that slot holds a chest with an
 * id above 0. Tapping opens the chest, marks the hint as shown, and after 0.3 seconds swaps in the
 * battle panel. The battle button hides that panel and opens the battle select canvas in round
 * mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChestGuid : MonoBehaviour {

	public FreeSlotsController freeSlotsController;
	public Image imgChest;
	public Image imgFinger;
	public Image palPlayBattleGuid;
	public Image imgBattleFinger;
	public Button btnBattle;


	private bool isClick = false;


	public bool CheckHasChestGuid () {
		if (PopDataManager.GetInstance().isPopChestGuid == 0  &&  GameChestDataManager.GetInstance().GetFreeSlotData (FreeSlotsController.FREE_ZERO_SLOT).chestId > 0) {
			ShowChestGuid ();
			return true;
		}

		return false;
	}

	private void ShowChestGuid () {
		// Both panels are looked up by child name under this transform, not through the Image
		// fields, so renaming the children breaks these Find calls.
		transform.Find ("palChestGuid").gameObject.SetActive (true);
		imgChest.GetComponent<JumpAndBack> ().StartMoveLater ();
        imgFinger.GetComponent<FingerTouch>().StartMove();
	}

	public void ClickBtn () {
		// isClick drops repeat taps until ReleaseClick clears it 0.5 seconds later, so the chest
		// is not clicked twice.
		if (isClick) {
			return;
		}

		isClick = true;
		StartCoroutine (ReleaseClick ());

		freeSlotsController.ClickChest (FreeSlotsController.FREE_ZERO_SLOT);
		// Guards against marking the hint as shown more than once: PopChestGuid runs only while
		// the flag is still 0.
		if (PopDataManager.GetInstance().isPopChestGuid == 0) {
			PopDataManager.GetInstance().PopChestGuid();
		}

		// The 0.3 second delay lets the chest click take effect before the chest panel is hidden
		// and the battle panel is shown.
		StartCoroutine (OverGuidDelay ());
	}

	private IEnumerator ReleaseClick () {
		yield return new WaitForSeconds (0.5f);
		isClick = false;
	}

	private IEnumerator OverGuidDelay () {
		yield return new WaitForSeconds (0.3f);
		transform.Find ("palChestGuid").gameObject.SetActive (false);

		ShowBattleGuid ();
	}

	private void ShowBattleGuid () {
		transform.Find ("palPlayBattleGuid").gameObject.SetActive (true);
        imgBattleFinger.GetComponent<FingerTouch>().StartMove();
    }

	private void OverBattleGuidDelay () {
		transform.Find ("palPlayBattleGuid").gameObject.SetActive (false);
	}

	public void ClickBtnBattle () {
		OverBattleGuidDelay ();
		GameDataManager.gameMode = GameMode.round;
        UIBaseManager.PushAndGotoCvs("cvsBattleSelect", true);
    }

	public void ClickBtnBattleBegan () {
		UIBaseManager.MakeBtnScale (btnBattle, true);
	}

	public void ClickBtnBattleCancel () {
		UIBaseManager.MakeBtnScale (btnBattle, false);
	}

}
