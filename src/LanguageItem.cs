/*
 * One row in the language picker. Clicking an unselected row turns its toggle on and reports its
 * index to the border, which then sets every row's toggle.
 */
using UnityEngine;

public class LanguageItem : MonoBehaviour {
	//语言管理界面
	public LanguageBorder languageBorder;
	//语言所对应下标
	public int index;
	#region button event
    /// <summary>
    /// 选中回调
    /// </summary>
	public void ClickBtnSelect(){
		MusicManager.PlaySoundWithEvent(SoundEvent.clickItem,-1);

		//如果并没有当前语言选项，则更换语言
		if (!transform.Find("Toggle").GetComponent<UnityEngine.UI.Toggle>().isOn) {
			transform.Find("Toggle").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			languageBorder.ChangeSelectLanguage (index);
		}
	}
	#endregion
}
