/*
 * Language picker border. The toggle rows under contents mirror selectIndex, which starts at the
 * current language and changes through item clicks. Confirming a different index switches the
 * language and reloads through the Loading scene.
 */
using UnityEngine;
using System.Collections;

public class LanguageBorder : BorderBase {
	//获得语言内容框
	public Transform contents;
	//选中的语言
	public int selectIndex =0;
	//是否正在确认语言
	private bool isSummit;

	// Use this for initialization
	void Start () {
		isSummit = false;
		selectIndex = (int)DescManager.GetInstance ().gameLanguageType;
		ResetSelectLanguageShow ();
	}

	/// <summary>
    /// 改变选中语言
    /// </summary>
    /// <param name="index">Index.</param>
	public void ChangeSelectLanguage(int index){
		selectIndex = index;
		ResetSelectLanguageShow ();
	}

	/// <summary>
    /// 重置选中语言显示
    /// </summary>
	private void ResetSelectLanguageShow(){
		// Assumes child i of contents is the row for language index i. Every row's Toggle is set,
		// so only the matching one is on.
		for (int i =0; i<contents.childCount;i++) {
			if (selectIndex == i) {
				contents.GetChild (i).Find ("Toggle").GetComponent<UnityEngine.UI.Toggle> ().isOn = true;
			} else {
				contents.GetChild (i).Find ("Toggle").GetComponent<UnityEngine.UI.Toggle> ().isOn = false;
			}
		}
	}
	#region button event
    /// <summary>
    /// 确定回调
    /// </summary>
	public void ClickBtnSummit(){
		MusicManager.PlaySoundWithEvent(SoundEvent.clickItem,-1);
		// isSummit blocks repeat confirms for 1.5 seconds once a change has started.
		if (isSummit) {
			return;
		}
		
		//如果语言没有更改，则直接关闭语言界面
		if(selectIndex == (int)DescManager.GetInstance ().gameLanguageType) {
			CloseBorder ();
			return;
		}
		
		isSummit = true;
		StartCoroutine (ReleaseSummitDelay(1.5f));
		DescManager.GetInstance ().ChangeLanguage (selectIndex);

		GameDataManager.isSettingLang = true;
		CloseBorder ();
		UIBaseManager.ClearAllBorders();

		SceneOperator.GotoScene ("Loading");

	}
	#endregion
	#region 延迟
	IEnumerator ReleaseSummitDelay(float delay){
		yield return new WaitForSeconds (delay);
		isSummit = false;
	}
	#endregion
}
