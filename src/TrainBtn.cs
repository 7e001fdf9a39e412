/*
 * One training-level button on a map: it keeps its level number and owning TranlevUiManager and
 * picks a sprite by lock state and by whether the level data carries a chest. A click stores the
 * level in GameDataManager.curTrainLevel before the manager opens the level details. SetTrainLevel
 * has to run first, because SetUnlock, ShowLevUnlockAndNoPass and ClickBtn read both fields it
 * sets.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TrainBtn : MonoBehaviour{
	
	private int trainLevel;
	private TranlevUiManager tranlevUiManager;

	public void delete () {
		Object.Destroy (this.gameObject);
	}

	public void SetTrainLevel (int level , TranlevUiManager levUiManager) {
		this.trainLevel = level;
		Text txtLevel = this.transform.Find ("txtLevel").gameObject.GetComponent <Text> ();
		txtLevel.text = level.ToString ();	
		this.tranlevUiManager = levUiManager;
	}

	public void SetUnlock(bool isUnlock){
		GameObject imgLock = transform.Find ("imgLock").gameObject;
		imgLock.SetActive (!isUnlock);
		GameObject txtLevel = this.transform.Find ("txtLevel").gameObject;
		txtLevel.SetActive (isUnlock);
		GameLevData data = GameDataManager.GetTrainLevData(trainLevel);
		// Levels with chestid above zero use map_1a whether locked or not; the rest use map_1b
		// when unlocked and map_1c when locked.
		if (data.chestid <= 0) {
			if(isUnlock)
				this.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1b"),typeof(Sprite))as Sprite;
			else
				this.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1c"),typeof(Sprite))as Sprite;
		} else {
				this.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1a"),typeof(Sprite))as Sprite;

		}
		// Locked buttons cannot be clicked, so ClickBtn runs only for unlocked levels.
		this.GetComponent<Button> ().interactable = isUnlock;



	}

	public void ClickBtn () {//点击某关按钮，弹出关卡详情信息框
		 
		MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
	      
		GameDataManager.curTrainLevel = this.trainLevel;
		tranlevUiManager.ClickBtnLeveBorder();
		
	}

	/// <summary>
	/// Marks the playable level that has not been passed: map_1f or map_1a for chest levels, and
	/// the highlight is shown.
	/// </summary>
	public void ShowLevUnlockAndNoPass(){
		GameLevData data = GameDataManager.GetTrainLevData(trainLevel);
		if (data.chestid <= 0) {
			this.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1f"),typeof(Sprite))as Sprite;
		} else {
			this.transform.GetComponent<Image>().sprite = Resources.Load(UIBaseManager.GetUiSpritePath("trainmap/map_1a"),typeof(Sprite))as Sprite;

		}

		Sequence seq = DOTween.Sequence();
		Image imgHightLight = this.transform.Find ("highlight").GetComponent<Image>();
		imgHightLight.gameObject.SetActive (true);
		// With the manager's isHightlight set, the highlight fades 1 to 0 and back, 1 s each way,
		// and loops without end.
		if (tranlevUiManager.isHightlight) {
			Tween tw1 = imgHightLight.DOFade(0.0f , 1f).SetEase(Ease.InQuad);
			Tween tw2 = imgHightLight.DOFade(1f , 1f).SetEase(Ease.InQuad);
			seq.Append (tw1);
			seq.Append (tw2);
			seq.SetLoops (-1);
		}
	}

	/// <summary>
	/// Press and release scale feedback through UIBaseManager.MakeBtnScale, with true on press and
	/// false on cancel.
	/// </summary>
	public void ClickBegan(){
		UIBaseManager.MakeBtnScale(this.transform.GetComponent<Button> () , true);
	}

	public void ClicCancel(){
		UIBaseManager.MakeBtnScale(this.transform.GetComponent<Button> () , false);
	}

}
