/*
 * Shows a first-training hint and, once its button is pressed, records training as done and opens
 * the training select canvas in train mode. Unlike the other hints, no level or play order is set
 * before the canvas change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainGuid : MonoBehaviour {

	public Image palPlayTraihGuid;
	public Image imgTrainFinger;
	public Button btnTrain;

	private bool isClick = false;


	/// <summary>
	/// A guidMode of 1, or an unlocked training level above 1, ends the hint at once and returns
	/// false. Otherwise the panel shows only while isGuidTraining is 0.
	/// </summary>
	public bool CheckHasTrainGuid () {
		if (GameConfig.guidMode == 1) {
			GameDataManager.GuidTraingingOver ();
			return false;
		}

		if (GameDataManager.GetUnlockTrainLev() > 1) {
			GameDataManager.GuidTraingingOver ();
			return false;
		}

		if (GameDataManager.isGuidTraining == 0) {
			ShowTrainGuid () ;
			return true;
		}

		return false;
	}


	private void ShowTrainGuid () {
		palPlayTraihGuid.gameObject.SetActive (true);
        imgTrainFinger.GetComponent<FingerTouch>().StartMove();
    }

	public void ClickBtnTrain () {
		OverTrainGuidDelay ();
		GameDataManager.GuidTraingingOver ();
		GotoGame ();
	}

	public void ClickBtnTrainBegan () {
		UIBaseManager.MakeBtnScale (btnTrain, true);
	}

	public void ClickBtnTrainCancel () {
		UIBaseManager.MakeBtnScale (btnTrain, false);
	}


	private void OverTrainGuidDelay () {
		palPlayTraihGuid.gameObject.SetActive (false);
	}

	protected void GotoGame () {
		GameDataManager.gameMode = GameMode.train;
		UIBaseManager.PushAndGotoCvs ("cvsTrainSelect", true);
	}
}
