/*
 * Keeps a running score in a static field and shows it in a text field. The score is reset when
 * the component wakes and, in challenge mode, seeded from ChallengeDataManager.curRings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using DG.Tweening;

public class RingsManager : MonoBehaviour {
	/** 靶的数量 **/
	public static int totalScore = 0;
	public static int curRing;
	public UnityEngine.UI.Text text;
	public UnityEngine.UI.Text txtTargetScore;
	// Use this for initialization
	void Awake () {
		totalScore = 0;
		curRing = 0;
	}

	void Start () {
		curRing = 0;
		if(GameDataManager.gameMode == GameMode.challenge){
			totalScore = ChallengeDataManager.curRings;
		}else{
			totalScore = 0;
		}
		RefreshUi ();
	}

	public void RefreshUi(){
		text.text = totalScore.ToString ();
		if (GameDataManager.gameMode == (int)GameMode.train) {
			this.txtTargetScore.text = "/"+ GameLevTargetManager.GetTargetConf(2).passData;
		}
	}
	/// <summary>
	/// Only adds to the static total. RefreshUi must be called afterwards to show the new value.
	/// </summary>
	public void AddScore(int socre){
		totalScore += socre;
	}
}
