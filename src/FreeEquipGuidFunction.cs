/*
 * Component whose public methods each set the global game mode and then push and open the matching
 * mode-selection canvas, passing two extra flags to PushAndGotoCvs. There is one method each for
 * training, mission, classic solo and rush.
 */
using UnityEngine;

public class FreeEquipGuidFunction : MonoBehaviour {

    public void GotoPlayTraining()
    {
		GameDataManager.gameMode = GameMode.train;
		UIBaseManager.PushAndGotoCvs("cvsTrainSelect", true, false);
    }
	public void GotoPlayChallenge()
	{
		GameDataManager.gameMode = GameMode.mission;
		UIBaseManager.PushAndGotoCvs("cvsMissionSelect", true, false);
	}
	public void GotoPlayClassic()
	{
		GameDataManager.gameMode = GameMode.classicsolo;
		UIBaseManager.PushAndGotoCvs("cvsClassicSelect", true, false);
	}
	public void GotoPlayRush()
	{
		GameDataManager.gameMode = GameMode.rush;
		UIBaseManager.PushAndGotoCvs("cvsRushSelect", true, false);
	}
}
