/*
 * Runs an in-editor level editor: it loads round level records, shows one level at a time in UI
 * panels, and edits the list in memory before writing it back to a text file as JSON. Every change
 * goes through the same cycle. A Goto method picks the edit mode and unlocks the input panels,
 * CommitData applies the change, and RefreshBorderData locks the panels and repaints them from the
 * data. The shared state is the current 1-based level, the edit mode and a container whose list is
 * changed in place and later serialized whole.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Public methods are meant as UI callbacks; all widgets are found by child name at call time, so
/// renaming a child in the scene breaks the lookups.
/// </summary>
public class RoundLevEditor : MonoBehaviour {
	/// <summary>
	/// Replaced on Start by LoadLocalData; every edit goes through its ToList, which hands back the
	/// live list.
	/// </summary>
	public RoundLevEditData gameLevEditData;
	public Image palLevSelect;
	public Image palBaseInfo;
	public Image palTarget;
	public Image palReadProtect;
	public Image palWriteProtect;
	public Button btnSaveToFile;
	public Button btnLogo;

	/// <summary>
	/// Set by the Goto methods and reset to read by every refresh; CommitData decides what to do
	/// from it alone.
	/// </summary>
	protected GameEditStatus editStatus;
	/// <summary>
	/// 1-based level number, so list index is always curLev-1.
	/// </summary>
	protected int curLev = 1;

	// Use this for initialization
	void Start () {
		// Data must exist before RefreshBorderData indexes into it.
		LoadLocalData ();
		logoCount = -1;
		curLev = 1;
		RefreshBorderData ();

		string json = JsonUtility.ToJson (gameLevEditData);
		Debug.LogWarning ("json:" + json);
	}

	protected void LoadLocalData(){
		List<RoundLevData> tmpLevData = new List<RoundLevData>();
		tmpLevData = JsonUtil.ParseRoundLevDatas();
		gameLevEditData=new RoundLevEditData (tmpLevData);
	}

	protected void RefreshBorderData(){
		// Read mode shows the read-protect panel and hides the write-protect one, the reverse of
		// what the Goto methods do.
		editStatus = GameEditStatus.read;
		palReadProtect.gameObject.SetActive (true);
		palWriteProtect.gameObject.SetActive (false);
		RoundLevData playerData = gameLevEditData.ToList()[curLev-1];
		GetPalCommit ().SetActive (false);
		GetPalOperator ().SetActive (true);
		GetOperatorStatus ().text = "查询...";

		// The last-level check comes first; with a single level neither button is shown.
		if (curLev == gameLevEditData.ToList().Count) {
			palLevSelect.transform.Find ("btnNext").gameObject.SetActive (false);
			palLevSelect.transform.Find ("btnPre").gameObject.SetActive (curLev > 1);
		} else if (curLev == 1) {
			palLevSelect.transform.Find ("btnNext").gameObject.SetActive (true);
			palLevSelect.transform.Find ("btnPre").gameObject.SetActive (false);
		} else {
			palLevSelect.transform.Find ("btnNext").gameObject.SetActive (true);
			palLevSelect.transform.Find ("btnPre").gameObject.SetActive (true);
		}

		palLevSelect.transform.Find ("inputLevel").GetComponent<InputField> ().text = curLev.ToString ();

		palLevSelect.transform.Find ("txtLevMax").GetComponent<Text> ().text = "1-" + gameLevEditData.ToList().Count;

		palBaseInfo.transform.Find ("inputMinWind").GetComponent < InputField> ().text=playerData.minWind.ToString();
		palBaseInfo.transform.Find ("inputMaxWind").GetComponent < InputField> ().text=playerData.maxWind.ToString();
		// Scene is stored 1-based while the dropdown is 0-based, so scene 1 shows as option 0;
		// stage is stored as the raw option index.
		palBaseInfo.transform.Find ("drdSence").GetComponent < Dropdown> ().value=playerData.scene-1;
		palBaseInfo.transform.Find ("drdStage").GetComponent < Dropdown> ().value=playerData.stage;

		// The enum value maps straight to the dropdown index, so option order must match
		// TargetType order.
		palTarget.transform.Find ("drdType").GetComponent < Dropdown> ().value=(int)playerData.bridleMoveType;
		palTarget.transform.Find ("inputDist").GetComponent < InputField> ().text=playerData.distBridle.ToString();
		palTarget.transform.Find ("inputCycle").GetComponent < InputField> ().text=playerData.bridleMoveCycle .ToString();
	}

	protected Text GetOperatorStatus(){
		return palLevSelect.transform.Find ("txtStatus").GetComponent < Text> ();
	}

	protected GameObject GetPalCommit(){
		return palLevSelect.transform.Find ("palCommit").gameObject;
	}

	protected GameObject GetPalOperator(){
		return  palLevSelect.transform.Find ("palOperator").gameObject;
	}


	/// <summary>
	/// No bounds check here; staying in range relies on RefreshBorderData hiding btnNext on the
	/// last level.
	/// </summary>
	public void SelectNextLev(){
		curLev++;
		RefreshBorderData ();
	}

	/// <summary>
	/// Likewise relies on btnPre being hidden on level 1.
	/// </summary>
	public void SelectPreLev(){
		curLev--;
		RefreshBorderData ();
	}

	public void SelectLevByIndex(){
		int curLevBackup = curLev;
		// Non-numeric text makes int.Parse throw before the assignment, so curLev keeps its value.
		curLev=int.Parse(palLevSelect.transform.Find ("inputLevel").GetComponent < InputField> ().text);
		// With 5 levels, typing 0 or 9 restores the previous level and rewrites the field, with no
		// refresh.
		if (curLev <= 0|| curLev>gameLevEditData.ToList().Count) {
			curLev = curLevBackup;
			palLevSelect.transform.Find ("inputLevel").GetComponent < InputField> ().text=curLev.ToString();
			return;
		}

		RefreshBorderData ();
	}

	public void GotoUpdate(){
		editStatus = GameEditStatus.update;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palReadProtect.gameObject.SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		GetOperatorStatus ().text = "修改...";
	}

	public void GotoAdd(){
		editStatus = GameEditStatus.add;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palReadProtect.gameObject.SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		GetOperatorStatus ().text = "添加...";

		// Only the level field is changed; the other inputs keep the shown level's values as the
		// starting point for the new one.
		InitBorderForAdd ();
	}

	public void GotoInsert(){
		editStatus = GameEditStatus.insert;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		palReadProtect.gameObject.SetActive (false);
		GetOperatorStatus ().text = "插入...";

		InitBorderForInsert ();
	}

	public void GotoDelete(){
		editStatus = GameEditStatus.delete;
		GetPalCommit ().SetActive (true);
		GetPalOperator ().SetActive (false);
		palReadProtect.gameObject.SetActive (false);
		palWriteProtect.gameObject.SetActive (true);
		GetOperatorStatus ().text = "删除...";
	}

	/// <summary>
	/// Dropping the pending edit is just a repaint from data, since nothing is written until
	/// commit.
	/// </summary>
	public void CanleOperator(){
		RefreshBorderData();
	}


	public void CommitData(){
		if (editStatus == GameEditStatus.update) {
			UpdateData ();
		} else if (editStatus == GameEditStatus.add) {
			AddData ();
		} else if (editStatus == GameEditStatus.insert) {
			InsertData ();
		} else {
			// Every status other than the three named reaches DeleteData.
			DeleteData ();
		}
		GetPalCommit ().SetActive (false);
		GetPalOperator ().SetActive (true);
		RefreshBorderData ();
	}

	public void InitBorderForAdd(){
		palLevSelect.transform.Find ("inputLevel").GetComponent < InputField> ().text=(gameLevEditData.ToList().Count+1).ToString();
	}

	public void InitBorderForInsert(){
		palLevSelect.transform.Find ("inputLevel").GetComponent < InputField> ().text=curLev.ToString();
	}

	public void UpdateData(){
		// The record is changed in place; assigning to a list element's field elsewhere only
		// compiles for a class, so no write-back is needed.
		RoundLevData playerData = gameLevEditData.ToList()[curLev-1];
        // float.Parse or int.Parse throwing on bad text stops CommitData before the panels are
        // reset.
        playerData.minWind = float.Parse(palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text);
        playerData.maxWind = float.Parse(palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text);
        playerData.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value+1;
        playerData.stage = palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value;

        playerData.bridleMoveType=(TargetType)(palTarget.transform.Find("drdType").GetComponent<Dropdown>().value);
        playerData.distBridle = int.Parse(palTarget.transform.Find("inputDist").GetComponent<InputField>().text);
        playerData.bridleMoveCycle = float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text);
	}

	protected void AddData(){
		RoundLevData playerData = new RoundLevData();
        // Ids match 0-based list positions: with 3 levels the new record gets id 3, lands at index
        // 3, and curLev becomes 4.
        playerData.id = gameLevEditData.ToList().Count;
        playerData.minWind = float.Parse(palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text);
        playerData.maxWind = float.Parse(palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text);
        playerData.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value+1;
        playerData.stage = palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value;

        playerData.bridleMoveType = (TargetType)(palTarget.transform.Find("drdType").GetComponent<Dropdown>().value);
        playerData.distBridle = int.Parse(palTarget.transform.Find("inputDist").GetComponent<InputField>().text);
        playerData.bridleMoveCycle = float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text);

        gameLevEditData.ToList().Add(playerData);
        curLev = gameLevEditData.ToList().Count;
	}

	protected void InsertData(){
        RoundLevData playerData = new RoundLevData();
        // The new record takes the current level's slot, and curLev then points at it.
        playerData.id =curLev-1;
        playerData.minWind = float.Parse(palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text);
        playerData.maxWind = float.Parse(palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text);
        playerData.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value+1;
        playerData.stage = palBaseInfo.transform.Find("drdStage").GetComponent<Dropdown>().value;

        playerData.bridleMoveType = (TargetType)(palTarget.transform.Find("drdType").GetComponent<Dropdown>().value);
        playerData.distBridle = int.Parse(palTarget.transform.Find("inputDist").GetComponent<InputField>().text);
        playerData.bridleMoveCycle = float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text);
        gameLevEditData.ToList().Insert(curLev-1,playerData);
        
        // Records after the insert point moved up one, so their ids are rewritten; with 4 levels
        // and curLev 2, indices 2 to 4 get ids 2 to 4.
        for (int i = curLev; i < gameLevEditData.ToList().Count; i++) {
            gameLevEditData.ToList()[i].id = i;
        }
       
    }

	protected void DeleteData(){

        // The only level stays, since the panel always shows one.
        if (gameLevEditData.ToList().Count == 1) {
            return;
        }
        gameLevEditData.ToList().RemoveAt(curLev - 1);
        // Records after the removed one moved down one; renumbering starts at the freed index.
        for (int i = curLev-1; i < gameLevEditData.ToList().Count; i++) {
            gameLevEditData.ToList()[i].id = i;
        }
        // Deleting the last level of 3 leaves 2, so curLev is pulled back from 3 to 2 to stay a
        // valid index.
        if (curLev > gameLevEditData.ToList().Count) {
            curLev = gameLevEditData.ToList().Count;
        }
    }

	public void SaveToFile(){
		// Writes inside the project's Assets folder, under Resources.
		string path=Application.dataPath+"/Resources/Conf/RoundLevData.txt";
		// JsonUtility writes the container's serialized fields, both the list and the id prefix
		// string.
		string json = JsonUtility.ToJson (gameLevEditData);
		Debug.LogWarning (json);
		// The false flag overwrites the file rather than appending.
		StreamWriter sw = new StreamWriter(path,false);  
		sw.Write(json);  
		sw.Close();
		btnSaveToFile.transform.Find ("btmProm").gameObject.SetActive (false);
		// Cancelling first restarts the 2-second timer, so repeated saves keep the prompt up until
		// 2 seconds after the last one.
		CancelInvoke ("HideSavePromDelay");
		btnSaveToFile.transform.Find ("btmProm").gameObject.SetActive (true);
		Invoke ("HideSavePromDelay",2.0f);

	}

	protected void HideSavePromDelay(){
		btnSaveToFile.transform.Find ("btmProm").gameObject.SetActive (false);
	}

	/// <summary>
	/// Starts at -1 so the first click shows child 0.
	/// </summary>
	protected int logoCount=-1;
	public void ClickLogoCount(){
		logoCount++;
		// Wraps back to the first child after the last, cycling through all prompts in order.
		if (logoCount>=btnLogo.transform.Find ("btmProm").childCount) {
			logoCount = 0;
		}
		btnLogo.transform.Find ("btmProm").gameObject.SetActive (false);
		CancelInvoke ("HideLogoPromDelay");
		// Hides all children so only the chosen one shows.
		for (int i = 0; i < btnLogo.transform.Find ("btmProm").childCount; i++) {
			btnLogo.transform.Find ("btmProm").transform.GetChild(i).gameObject.SetActive (false);
		}
		btnLogo.transform.Find ("btmProm").gameObject.SetActive (true);
		btnLogo.transform.Find ("btmProm").transform.GetChild (logoCount).gameObject.SetActive (true);
		// Each click restarts the 3-second hide, since the pending call was cancelled above.
		Invoke ("HideLogoPromDelay",3.0f);

	}
	protected void HideLogoPromDelay(){
		for (int i = 0; i < btnLogo.transform.Find ("btmProm").childCount; i++) {
			btnLogo.transform.Find ("btmProm").transform.GetChild(i).gameObject.SetActive (false);
		}
		btnLogo.transform.Find ("btmProm").gameObject.SetActive (false);
	}
}

/// <summary>
/// json 序列化容器
/// </summary>
[System.Serializable]
public class RoundLevEditData{
	/// <summary>
	/// The same list object passed in, not a copy, so edits through ToList change what gets saved.
	/// </summary>
	[SerializeField] List<RoundLevData> roundLevData;
	[SerializeField] string umengID="roundlev_";
	public RoundLevEditData(List<RoundLevData> target){
		roundLevData = target;
	}

	/// <summary>
	/// Returns the stored reference; callers add, insert and remove on it directly.
	/// </summary>
	public List<RoundLevData> ToList(){
		return roundLevData;
	}
}
