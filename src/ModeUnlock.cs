/*
 * Handles the training-mode button. Pressing and cancelling scale the button for feedback. A click
 * closes the top border, switches the game mode to training and opens the training selection
 * canvas. A 1.5-second guard ignores repeat clicks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ModeUnlock : MonoBehaviour
{
	public Button btnTraining;

	bool isClicking = false;

	public void ClickBtnTrainingBegan()
	{
		UIBaseManager.MakeBtnScale(btnTraining,true);
	}

	public void ClickBtnTrainingCancle()
	{
		UIBaseManager.MakeBtnScale(btnTraining,false);
	}

	public void ClickBtnTraining()
	{
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

		if(isClicking)
		{
			return;
		}
		isClicking = true;
		StartCoroutine(UnlockClickDelay());


		// The current border is removed before the mode changes and the new canvas is pushed.
		UIBaseManager.PopRemoveBorder();

		GameDataManager.gameMode = GameMode.train;
		UIBaseManager.PushAndGotoCvs("cvsTrainSelect", true, false);
	}

	public void ClickBtnClose()
	{
		UIBaseManager.PopRemoveBorder();
	}

	IEnumerator UnlockClickDelay()
	{
		yield return new WaitForSeconds(1.5f);
		isClicking = false;
	}
}
