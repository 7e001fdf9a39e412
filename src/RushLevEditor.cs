/*
 * Runs an in-game editor for the rush level table. It loads the levels through JsonUtil and shows
 * one level at a time in UI panels. The user can update, add, insert or delete levels, then
 * SaveToFile writes the whole table back as JSON. The Goto methods set editStatus and swap the
 * operator and commit panels and the read and write overlays; CommitData then dispatches on
 * editStatus, and RefreshBorderData returns the screen to read mode. curLev counts from 1, while
 * list indices and level ids count from 0.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class RushLevEditor : MonoBehaviour
{
	public RushLevEditData gameLevEditData;
	public Image palLevSelect;
	public Image palBaseInfo;
	public Image palTarget;
	public Image palReadProtect;
	public Image palWriteProtect;
	public Button btnSaveToFile;
	public Button btnLogo;

	/// <summary>
	/// Set by the Goto methods and read by CommitData; RefreshBorderData resets it to read.
	/// </summary>
	protected GameEditStatus editStatus;
	/// <summary>
	/// Position of the shown level counting from 1; its list index is curLev - 1.
	/// </summary>
	protected int curLev = 1;
	/// <summary>
	/// Index of the logo prompt child last shown; starting at -1 makes the first click show child
	/// 0.
	/// </summary>
	protected int logoCount = -1;

	void Start ()
	{
		LoadLocalData ();
		logoCount = -1;
		curLev = 1;
		RefreshBorderData ();
		// Logs the loaded table in the same JSON form that SaveToFile writes.
		string json = JsonUtility.ToJson(gameLevEditData);
		Debug.LogWarning ("json:"+json);
	}

	protected void LoadLocalData()
	{
		List<RushLevData> levDatas = new List<RushLevData> ();
		levDatas = JsonUtil.ParseRushLevDatas ();
		gameLevEditData = new RushLevEditData (levDatas);
	}
		
	protected void RefreshBorderData()
	{
		editStatus = GameEditStatus.read;
		palReadProtect.gameObject.SetActive (true);
		palWriteProtect.gameObject.SetActive (false);
		// Requires curLev within 1..Count, or the list index throws.
		RushLevData curdata = gameLevEditData.ToList () [curLev - 1];
		GetPalCommit ().SetActive (false);
		GetPalOperator ().SetActive (true);
		GetOperatorStatus ().text = "查询...";
		// With a single level, this branch wins and shows neither button, since curLev is also
		// 1.
		if (curLev == gameLevEditData.ToList ().Count) {
			palLevSelect.transform.Find ("btnNext").gameObject.SetActive (false);
			palLevSelect.transform.Find ("btnPre").gameObject.SetActive (curLev > 1);
		}
		else if (curLev == 1) {
			palLevSelect.transform.Find ("btnNext").gameObject.SetActive (true);
			palLevSelect.transform.Find ("btnPre").gameObject.SetActive (false);
		}
		else {
			palLevSelect.transform.Find ("btnNext").gameObject.SetActive (true);
			palLevSelect.transform.Find ("btnPre").gameObject.SetActive (true);
		}

		palLevSelect.transform.Find ("inputLevel").GetComponent<InputField> ().text = curLev.ToString();
		palLevSelect.transform.Find ("txtLevMax").GetComponent<Text> ().text = "1-"+gameLevEditData.ToList().Count;
		palBaseInfo.transform.Find ("inputMinWind").GetComponent<InputField> ().text = curdata.minWind.ToString();
		palBaseInfo.transform.Find ("inputMaxWind").GetComponent<InputField> ().text = curdata.maxWind.ToString();
		// Scene numbers start at 1 and dropdown options at 0, so scene 3 shows option 2; the write
		// methods add the 1 back.
		palBaseInfo.transform.Find ("drdSence").GetComponent<Dropdown> ().value = curdata.scene-1;
		palBaseInfo.transform.Find ("drdStage").GetComponent<Dropdown> ().value = curdata.stage;
		// The dropdown option order must match the TargetType values, since the index is cast in
		// both directions.
		palTarget.transform.Find ("drdType").GetComponent<Dropdown> ().value = (int)curdata.bridleMoveType;
		palTarget.transform.Find ("inputDist").GetComponent<InputField> ().text = curdata.distBridle.ToString();
		palTarget.transform.Find ("inputCycle").GetComponent<InputField> ().text = curdata.bridleMoveCycle.ToString();
		palTarget.transform.Find ("drdDiff").GetComponent<Dropdown> ().value = curdata.isDifficult;
	}
		
	protected Text GetOperatorStatus()
	{
		return palLevSelect.transform.Find ("txtStatus").GetComponent<Text> ();
	}

	protected GameObject GetPalCommit()
	{
		return palLevSelect.transform.Find ("palCommit").gameObject;
	}

	protected GameObject GetPalOperator()
	{
		return palLevSelect.transform.Find ("palOperator").gameObject;
	}

	/// <summary>
	/// There is no bound check here; the range relies on RefreshBorderData hiding btnNext on the
	/// last level and btnPre on the first.
	/// </summary>
	public void SelectNextLev()
	{
		curLev++;
		RefreshBorderData ();
	}

	public void SelectPreLev()
	{
		curLev--;
		RefreshBorderData ();
	}

	public void SelectLevByIndex()
	{
		int preLev = curLev;
		// int.Parse throws FormatException on empty or non-numeric text, before curLev is
		// assigned, so the level stays unchanged.
		curLev = int.Parse (palLevSelect.transform.Find ("inputLevel").GetComponent<InputField> ().text);
		// Out-of-range input such as 0 or Count + 1 restores the previous number in the field and
		// skips the refresh.
		if (curLev <= 0 || curLev>gameLevEditData.ToList ().Count) {
			curLev = preLev;
			palLevSelect.transform.Find ("inputLevel").GetComponent<InputField> ().text = curLev.ToString();
			return;
		}

		RefreshBorderData ();
	}

	public void GotoUpdate()
	{
		editStatus = GameEditStatus.update;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palReadProtect.gameObject.SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		GetOperatorStatus ().text = "修改...";
	}

	public void GotoAdd()
	{
		editStatus = GameEditStatus.add;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palReadProtect.gameObject.SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		GetOperatorStatus ().text = "添加...";
		// Fills the level field with the number the new level will get, Count + 1.
		InitBorderForAdd ();
	}

	public void GotoInsert()
	{
		editStatus = GameEditStatus.insert;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		palReadProtect.gameObject.SetActive (false);
		GetOperatorStatus ().text = "插入...";
		// Shows curLev because the inserted level takes the current position.
		InitBorderForInsert ();
	}

	public void GotoDelete()
	{
		editStatus = GameEditStatus.delete;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palReadProtect.gameObject.SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		GetOperatorStatus ().text = "删除...";
	}

	public void CanleOperator()
	{
		RefreshBorderData ();
	}

	/// <summary>
	/// Every status other than update, add and insert falls through to DeleteData. The refresh
	/// afterwards reloads the fields from whichever level curLev now points to.
	/// </summary>
	public void CommitData()
	{
		if (editStatus == GameEditStatus.update) {
			UpdateData ();
		} 
		else if (editStatus == GameEditStatus.add) {
			AddData ();
		}
		else if (editStatus == GameEditStatus.insert) {
			InsertData ();
		}
		else {
			DeleteData ();
		}
		GetPalCommit ().SetActive (false);
		GetPalOperator ().SetActive (true);
		RefreshBorderData ();
	}

	public void InitBorderForAdd()
	{
		palLevSelect.transform.Find ("inputLevel").GetComponent<InputField> ().text = (gameLevEditData.ToList ().Count+1).ToString();
	}

	public void InitBorderForInsert()
	{
		palLevSelect.transform.Find ("inputLevel").GetComponent<InputField> ().text = curLev.ToString();
	}

	public void UpdateData()
	{
		// Changes the stored object in place through the shared list, so no write-back is needed.
		RushLevData levData = gameLevEditData.ToList () [curLev - 1];
		levData.minWind = float.Parse (palBaseInfo.transform.Find ("inputMinWind").GetComponent<InputField> ().text);
		levData.maxWind = float.Parse (palBaseInfo.transform.Find ("inputMaxWind").GetComponent<InputField> ().text);
		levData.scene = palBaseInfo.transform.Find ("drdSence").GetComponent<Dropdown> ().value+1;
		levData.stage = palBaseInfo.transform.Find ("drdStage").GetComponent<Dropdown> ().value;
		levData.bridleMoveType = (TargetType)palTarget.transform.Find ("drdType").GetComponent<Dropdown> ().value;
		levData.distBridle = int.Parse(palTarget.transform.Find ("inputDist").GetComponent<InputField> ().text);
		levData.bridleMoveCycle = float.Parse(palTarget.transform.Find ("inputCycle").GetComponent<InputField> ().text);
		levData.isDifficult = palTarget.transform.Find ("drdDiff").GetComponent<Dropdown> ().value;
	}

	protected void AddData()
	{
		RushLevData levData = new RushLevData ();
		// Ids are list positions: with 10 levels, the new one gets id 10 and curLev becomes 11, so
		// the refresh shows it.
		levData.id = gameLevEditData.ToList().Count;
		levData.minWind = float.Parse (palBaseInfo.transform.Find ("inputMinWind").GetComponent<InputField> ().text);
		levData.maxWind = float.Parse (palBaseInfo.transform.Find ("inputMaxWind").GetComponent<InputField> ().text);
		levData.scene = palBaseInfo.transform.Find ("drdSence").GetComponent<Dropdown> ().value+1;
		levData.stage = palBaseInfo.transform.Find ("drdStage").GetComponent<Dropdown> ().value;
		levData.bridleMoveType = (TargetType)palTarget.transform.Find ("drdType").GetComponent<Dropdown> ().value;
		levData.distBridle = int.Parse(palTarget.transform.Find ("inputDist").GetComponent<InputField> ().text);
		levData.bridleMoveCycle = float.Parse(palTarget.transform.Find ("inputCycle").GetComponent<InputField> ().text);
		levData.isDifficult = palTarget.transform.Find ("drdDiff").GetComponent<Dropdown> ().value;

		gameLevEditData.ToList ().Add (levData);
		curLev = gameLevEditData.ToList ().Count;
	}

	protected void InsertData()
	{
		RushLevData levData = new RushLevData ();
		// The new level takes the current position: with 5 levels and curLev 3, it goes in at
		// index 2 with id 2.
		levData.id = curLev-1;
		levData.minWind = float.Parse (palBaseInfo.transform.Find ("inputMinWind").GetComponent<InputField> ().text);
		levData.maxWind = float.Parse (palBaseInfo.transform.Find ("inputMaxWind").GetComponent<InputField> ().text);
		levData.scene = palBaseInfo.transform.Find ("drdSence").GetComponent<Dropdown> ().value+1;
		levData.stage = palBaseInfo.transform.Find ("drdStage").GetComponent<Dropdown> ().value;
		levData.bridleMoveType = (TargetType)palTarget.transform.Find ("drdType").GetComponent<Dropdown> ().value;
		levData.distBridle = int.Parse(palTarget.transform.Find ("inputDist").GetComponent<InputField> ().text);
		levData.bridleMoveCycle = float.Parse(palTarget.transform.Find ("inputCycle").GetComponent<InputField> ().text);
		levData.isDifficult = palTarget.transform.Find ("drdDiff").GetComponent<Dropdown> ().value;

		gameLevEditData.ToList ().Insert(curLev-1,levData);

		// Renumbers the levels pushed back one place: the old levels at indices 2 to 4 now sit at
		// 3 to 5 and get ids 3 to 5. curLev is unchanged, so the refresh shows the new level.
		for (int i = curLev; i < gameLevEditData.ToList ().Count; i++) {
			gameLevEditData.ToList ()[i].id = i;
		}
	}

	/// <summary>
	/// Removes the current level and renumbers the ids from that point on; the only level is kept.
	/// </summary>
	protected void DeleteData()
	{
		// The only level stays, since the panel always shows one.
		if (gameLevEditData.ToList ().Count == 1) {
			return;
		}
		gameLevEditData.ToList ().RemoveAt (curLev-1);
		// Deleting level 2 of 4 moves the old ids 2 and 3 to indices 1 and 2, and this loop
		// renumbers them to match.
		for (int i = curLev-1; i < gameLevEditData.ToList ().Count; i++) {
			gameLevEditData.ToList ()[i].id = i;
		}
		// If the last level was removed, step back to the new last one.
		if (curLev > gameLevEditData.ToList ().Count && curLev > 1) {
			curLev = gameLevEditData.ToList ().Count;
		}
	}

	public void SaveToFile()
	{
		// Writes under Application.dataPath and overwrites the file, since the StreamWriter is
		// opened with append set to false.
		string path = Application.dataPath + "/Resources/Conf/RushLevData.txt";
		string txt = JsonUtility.ToJson (gameLevEditData);
		Debug.LogWarning (txt);
		StreamWriter sw = new StreamWriter (path,false);
		sw.Write (txt);
		sw.Close ();

		btnSaveToFile.transform.Find ("btmProm").gameObject.SetActive (false);
		// Cancelling the pending hide keeps an earlier save's timer from hiding this prompt early,
		// so it stays up for 2 seconds after the last save.
		CancelInvoke ("HideSavePromDelay");
		btnSaveToFile.transform.Find ("btmProm").gameObject.SetActive (true);
		Invoke ("HideSavePromDelay", 2.0f);
	}

	protected void HideSavePromDelay()
	{
		btnSaveToFile.transform.Find ("btmProm").gameObject.SetActive (false);
	}

	public void ClickLogoCount()
	{
		logoCount++;
		// Wraps to 0 after the last child, so with 3 children successive clicks show 0, 1, 2, 0
		// and so on.
		if (logoCount >= btnLogo.transform.Find ("btmProm").childCount) {
			logoCount = 0;
		}
		btnLogo.transform.Find ("btmProm").gameObject.SetActive (false);
		// As in SaveToFile, the old timer is cancelled so each click keeps its prompt for a full 3
		// seconds.
		CancelInvoke ("HideLogoPromDelay");
		for(int i=0;i<btnLogo.transform.Find ("btmProm").childCount;i++)
		{
			btnLogo.transform.Find ("btmProm").transform.GetChild(i).gameObject.SetActive (false);
		}
		btnLogo.transform.Find ("btmProm").gameObject.SetActive (true);
		btnLogo.transform.Find ("btmProm").transform.GetChild (logoCount).gameObject.SetActive (true);
		Invoke ("HideLogoPromDelay", 3.0f);
	}

	protected void HideLogoPromDelay()
	{
		for(int i=0;i<btnLogo.transform.Find ("btmProm").childCount;i++)
		{
			btnLogo.transform.Find ("btmProm").transform.GetChild(i).gameObject.SetActive (false);
		}

		btnLogo.transform.Find ("btmProm").gameObject.SetActive (false);
	}
}

/// <summary>
/// JsonUtility writes the private [SerializeField] fields, so the saved JSON holds rushLevData and
/// umengID. ToList returns the wrapped list itself, so the editor's changes go straight into the
/// table it saves.
/// </summary>
[Serializable]
public class RushLevEditData
{
	[SerializeField]
	private List<RushLevData> rushLevData;
	[SerializeField]
	private string umengID = "rushlev_";

	public RushLevEditData(List<RushLevData> target)
	{
		rushLevData = target;
	}

	public List<RushLevData> ToList()
	{
		return rushLevData;
	}
}
