/*
 * Runs an in-game Unity editor for the list of classic levels. On start it loads the list through
 * JsonUtil into a ClassicLevEditData wrapper and shows level 1. Every handler shares curLev
 * (1-based) and editStatus. The Goto methods only record a mode and switch the panels to write
 * mode, and CommitData then applies the matching list change and redraws through
 * RefreshBorderData. Changes stay in memory until SaveToFile serializes the wrapper with
 * JsonUtility and overwrites the text file under Resources/Conf.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;


/// <summary>
/// JsonUtility serializes objects rather than bare lists, so the level list is held as a field of
/// this wrapper.
/// </summary>
[System.Serializable]
public class ClassicLevEditData
{
	[SerializeField]
	private List<ClassicLevData> classicLevData;

	[SerializeField]
	private string umengID = "classiclev_";

	public ClassicLevEditData(List<ClassicLevData> target)
	{
		this.classicLevData = target;
	}
	/// <summary>
	/// Returns the field itself, not a copy, so Add, Insert and RemoveAt on the result change the
	/// data that SaveToFile writes.
	/// </summary>
	public List<ClassicLevData> ToList()
	{
		return classicLevData;
	}
}

public class ClassicLevEditor : MonoBehaviour {

	// 游戏数据
	public ClassicLevEditData gameLevEditData;
	public Image palLevSelect;
	public Image palBaseInfo;
	public Image palTarget;
	public Image palReadProtect;
	public Image palWriteProtect;
	public Button btnSaveToFile;
	public Button btnLogo;
	protected GameEditStatus editStatus;

	// 编辑器当前的操作基础数据
	protected int curLev = 1;
	/// <summary>
	/// Starts at -1 so the first ClickLogoCount increments it to 0 and shows the first child.
	/// </summary>
	protected int logoCount=-1;


	void Start () {
		LoadLocalData();
		logoCount = -1;
		curLev = 1;
		RefreshBorderData();

		string json = JsonUtility.ToJson(gameLevEditData);
		Debug.LogWarning("json:"+json);
	}

	#region 初始化加载

	protected void LoadLocalData()
	{
		List<ClassicLevData> temList = new List<ClassicLevData>();
		temList = JsonUtil.ParseClassicLevDatas();
		gameLevEditData = new ClassicLevEditData(temList);
	}

	#endregion

	#region 基础界面刷新

	/// <summary>
	/// Resets to read mode and fills every panel from the entry at index curLev - 1, so curLev must
	/// lie between 1 and Count. Every edit path ends here.
	/// </summary>
	protected void RefreshBorderData()
	{		
		editStatus = GameEditStatus.read;
		palReadProtect.gameObject.SetActive(true);
		palWriteProtect.gameObject.SetActive(false);

		ClassicLevData data = gameLevEditData.ToList()[curLev - 1];
		GetPalCommit().SetActive(false);
		GetPalOperator().SetActive(true);

		GetOperatorStatus().text = "查询...";
		// 关卡选择
		if (curLev == gameLevEditData.ToList().Count)
		{
			palLevSelect.transform.Find("btnNext").gameObject.SetActive(false);
			palLevSelect.transform.Find("btnPre").gameObject.SetActive(curLev > 1);
		}
		else if (curLev == 1)
		{
			palLevSelect.transform.Find("btnNext").gameObject.SetActive(true);
			palLevSelect.transform.Find("btnPre").gameObject.SetActive(false);
		}
		else
		{
			palLevSelect.transform.Find("btnNext").gameObject.SetActive(true);
			palLevSelect.transform.Find("btnPre").gameObject.SetActive(true);
		}
		palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = curLev.ToString();
		palLevSelect.transform.Find("txtLevMax").GetComponent<Text>().text = "1-" + gameLevEditData.ToList().Count;

		// 基础设置
		palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value = data.scene-1 ;
		palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value =data.stage ;


		// 目标设置
		palTarget.transform.Find("drdType").GetComponent<Dropdown>().value=(int)data.bridleMoveType ;
		palTarget.transform.Find("inputCycle").GetComponent<InputField>().text =data.bridleMoveCycle.ToString() ;


		palTarget.transform.Find("drdDiff").GetComponent<Dropdown>().value =data.isDifficult ;

	}

	protected Text GetOperatorStatus()
	{
		return palLevSelect.transform.Find("txtStatus").GetComponent<Text>();
	}

	protected GameObject GetPalCommit()
	{
		return palLevSelect.transform.Find("palCommit").gameObject;
	}
	protected GameObject GetPalOperator()
	{
		return palLevSelect.transform.Find("palOperator").gameObject;
	}
	#endregion



	#region 编辑器按钮事件
	/// <summary>
	/// No bound check here; it relies on RefreshBorderData hiding btnNext on the last level.
	/// </summary>
	public void SelectNextLev()
	{
		curLev++;
		RefreshBorderData();
	}

	public void SelectPreLev()
	{
		curLev--;
		RefreshBorderData();

	}
	public void SelectLevByIndex()
	{
		int temLev = curLev;
		// On failed parsing TryParse writes 0 into curLev, which lands in the out-of-range branch.
		// For example, with 10 levels, "abc" or "11" restores the previous level and its text.
		int.TryParse(palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text, out curLev);		
		if (curLev <= 0 || curLev>gameLevEditData.ToList().Count)
		{
			curLev = temLev;
			palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = curLev.ToString();
		}
		else
		{
			RefreshBorderData();
		}

	}

	/// <summary>
	/// Only records the mode and swaps the panels; nothing changes until CommitData.
	/// </summary>
	public void GotoUpdate()
	{		
		editStatus = GameEditStatus.update;
		GetPalCommit().SetActive(true);
		GetPalOperator().SetActive(false);
		palReadProtect.gameObject.SetActive(false);
		palWriteProtect.gameObject.SetActive(true);
		GetOperatorStatus().text = "修改...";
	}
	public void GotoAdd()
	{
		editStatus = GameEditStatus.add;
		GetPalCommit().SetActive(true);
		GetPalOperator().SetActive(false);
		palReadProtect.gameObject.SetActive(false);
		palWriteProtect.gameObject.SetActive(true);
		GetOperatorStatus().text = "添加...";
		InitBorderForAdd();
	}
	public void GotoInsert()
	{
		editStatus = GameEditStatus.insert;
		GetPalCommit().SetActive(true);
		GetPalOperator().SetActive(false);
		palWriteProtect.gameObject.SetActive(true);
		palReadProtect.gameObject.SetActive(false);
		GetOperatorStatus().text = "插入...";
		InitBorderForInsert();
	}
	public void GotoDelete()
	{		
		editStatus = GameEditStatus.delete;
		GetPalCommit().SetActive(true);
		GetPalOperator().SetActive(false);
		palReadProtect.gameObject.SetActive(false);
		palWriteProtect.gameObject.SetActive(true);
		GetOperatorStatus().text = "删除...";
	}
	/// <summary>
	/// Leaves the pending mode by returning to read mode and redrawing the panels from the stored
	/// level, which discards unsubmitted panel edits.
	/// </summary>
	public void CanleOperator()
	{
		RefreshBorderData();
	}

	/// <summary>
	/// Any status other than update, add or insert runs DeleteData.
	/// </summary>
	public void CommitData()
	{
		if (editStatus == GameEditStatus.update)
		{
			UpdateData();

		}
		else if (editStatus == GameEditStatus.add)
		{
			AddData();

		}
		else if (editStatus == GameEditStatus.insert)
		{
			InsertData();
		}
		else
		{
			DeleteData();
		}

		GetPalCommit().SetActive(false);
		GetPalOperator().SetActive(true);
		RefreshBorderData();
	}
	#endregion

	#region 数据操作

	public void InitBorderForAdd()
	{	

		// Shows the number the appended level will get, Count + 1.
		palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = (gameLevEditData.ToList().Count + 1).ToString();
	}

	public void InitBorderForInsert()
	{	

		palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = curLev.ToString();
	}

	public void UpdateData()
	{
		// Edits the stored object in place, so ids and order stay unchanged.
		ClassicLevData target = gameLevEditData.ToList()[curLev - 1];

		target.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value + 1;
		target.stage =palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value ;

		target.bridleMoveType = (TargetType)palTarget.transform.Find("drdType").GetComponent<Dropdown>().value ;
		// float.Parse throws on text that is not a number, so CommitData stops before it redraws
		// the panels.
		target.bridleMoveCycle =float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text) ;

		target.isDifficult =palTarget.transform.Find("drdDiff").GetComponent<Dropdown>().value ;
	}
	protected void AddData()
	{
		ClassicLevData target = new ClassicLevData();
		// The new entry's id equals its zero-based index after Add. With 5 levels it gets id 5,
		// and curLev becomes 6 so the redraw shows it.
		target.id = gameLevEditData.ToList().Count;
		target.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value + 1;
		target.stage =palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value ;

		target.bridleMoveType = (TargetType)palTarget.transform.Find("drdType").GetComponent<Dropdown>().value ;
		target.bridleMoveCycle =float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text) ;
		target.isDifficult =palTarget.transform.Find("drdDiff").GetComponent<Dropdown>().value ;

		gameLevEditData.ToList().Add(target);

		curLev = gameLevEditData.ToList().Count;
	}

	protected void InsertData()
	{
		ClassicLevData target = new ClassicLevData();
		target.id = curLev - 1;
		target.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value + 1;
		target.stage =palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value ;

		target.bridleMoveType = (TargetType)palTarget.transform.Find("drdType").GetComponent<Dropdown>().value ;
		target.bridleMoveCycle =float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text) ;
		target.isDifficult =palTarget.transform.Find("drdDiff").GetComponent<Dropdown>().value ;
		// Puts the new level at the current position and pushes the old one down. With curLev 3,
		// the new entry takes index 2 with id 2, and the loop renumbers indexes 3 onward. curLev
		// stays 3, so the new level is shown.
		gameLevEditData.ToList().Insert(curLev - 1, target);
		for (int i = curLev; i < gameLevEditData.ToList().Count; i++)
		{
			gameLevEditData.ToList()[i].id = i;
		}
	}

	protected void DeleteData()
	{
		// The only level stays, since the panel always shows one.
		if (gameLevEditData.ToList().Count == 1)
		{
			return;
		}
		gameLevEditData.ToList().RemoveAt(curLev - 1);
		// Entries after the removed one shift down by one index. With 5 levels and curLev 2,
		// indexes 1 to 3 get ids 1 to 3.
		for (int i = curLev - 1; i < gameLevEditData.ToList().Count; i++)
		{
			gameLevEditData.ToList()[i].id = i;
		}
		// Deleting the last level leaves curLev one past the end, so it is clamped to the new last
		// level.
		if (curLev > gameLevEditData.ToList().Count && gameLevEditData.ToList().Count > 0)
		{
			curLev = gameLevEditData.ToList().Count;
		}
	}

	public void SaveToFile()
	{
		// Application.dataPath makes this write into the project's Assets folder when run in the
		// Unity editor. The false argument overwrites the file instead of appending.
		string path = Application.dataPath + "/Resources/Conf/ClassicLevData.txt";
		string json = JsonUtility.ToJson(gameLevEditData);
		Debug.LogWarning(json);
		StreamWriter st = new StreamWriter(path, false);
		st.Write(json);
		st.Close();


		// Hiding the prompt and cancelling the pending hide restarts the prompt, so repeated saves
		// keep it visible for 2 seconds after the last one.
		btnSaveToFile.transform.Find("btmProm").gameObject.SetActive(false);

		CancelInvoke("HideSavePromDelay");
		btnSaveToFile.transform.Find("btmProm").gameObject.SetActive(true);
		// Invoke finds the method by name, so renaming HideSavePromDelay breaks the delayed hide.
		Invoke("HideSavePromDelay", 2.0f);

	}

	protected void HideSavePromDelay()
	{
		btnSaveToFile.transform.Find("btmProm").gameObject.SetActive(false);
	}


	/// <summary>
	/// Each click shows the next child of btmProm and wraps to the first. With 3 children, clicks
	/// show 0, 1, 2, 0 and so on, each for 3 seconds.
	/// </summary>
	public void ClickLogoCount()
	{

		logoCount++;
		if (logoCount >= btnLogo.transform.Find("btmProm").childCount)
		{
			logoCount = 0;
		}
		btnLogo.transform.Find("btmProm").gameObject.SetActive(false);
		// Cancelling the pending hide stops an earlier click's timer from hiding the newly shown
		// child early.
		CancelInvoke("HideLogoPromDelay");
		for (int i = 0; i < btnLogo.transform.Find("btmProm").childCount; i++)
		{
			(btnLogo.transform.Find("btmProm").transform.GetChild(i)).gameObject.SetActive(false);
		}

		btnLogo.transform.Find("btmProm").gameObject.SetActive(true);
		(btnLogo.transform.Find("btmProm").transform.GetChild(logoCount)).gameObject.SetActive(true);

		Invoke("HideLogoPromDelay", 3.0f);
	}

	/// <summary>
	/// Hides every child first and then the container, so the next click starts from all children
	/// hidden.
	/// </summary>
	protected void HideLogoPromDelay()
	{
		for (int i = 0; i < btnLogo.transform.Find("btmProm").childCount; i++)
		{
			(btnLogo.transform.Find("btmProm").transform.GetChild(i)).gameObject.SetActive(false);
		}
		btnLogo.transform.Find("btmProm").gameObject.SetActive(false);

	}
	#endregion
}
