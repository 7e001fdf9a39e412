/*
 * Edits a list of training levels in a Unity UI panel and writes the list back to a JSON text
 * file. Start loads the levels into a GameLevEditData wrapper and calls RefreshBorderData.
 * RefreshBorderData copies the level at the 1-based curLev into input fields, dropdowns and
 * toggles, and puts the panel in read mode. A Goto method picks an edit mode and swaps the
 * operator panel for the commit panel. CommitData then runs the matching update, add, insert or
 * delete against the wrapper's live list and refreshes. SaveToFile serializes the whole wrapper,
 * and the logo and save buttons show timed prompts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Every widget is reached by child name through transform.Find. If a child such as inputArrowCount
/// is renamed in the scene, Find returns null and the GetComponent call that follows throws.
/// </summary>
public class GameLevEditor : MonoBehaviour
{
    /// <summary>
    /// Holds the level list being edited. ToList hands back the same list object, so every edit
    /// lands directly in what SaveToFile writes.
    /// </summary>
    public GameLevEditData gameLevEditData;
    public Image palLevSelect;
    public Image palBaseInfo;
    public Image palAward;
    public Image palTarget;
    public Image palPassCond;
    /// <summary>
    /// Active only in read mode; the Goto methods turn it off and RefreshBorderData turns it back
    /// on.
    /// </summary>
    public Image palReadProtect;
    /// <summary>
    /// Active only while an edit mode is chosen, the reverse of palReadProtect.
    /// </summary>
    public Image palWriteProtect;
    public Button btnSaveToFile;
    public Button btnLogo;

    /// <summary>
    /// Set by the Goto methods and read by CommitData to pick the operation; RefreshBorderData
    /// resets it to read.
    /// </summary>
    protected GameEditStatus editStatus;
    /// <summary>
    /// 1-based number of the shown level, so the list index is always curLev - 1.
    /// </summary>
    protected int curLev = 1;
    /// <summary>
    /// Starts at -1 so that the first ClickLogoCount raises it to 0 and shows the first prompt
    /// child.
    /// </summary>
    protected int logoCount = -1;

	// Use this for initialization
	void Start () 
    {
        // Must run before RefreshBorderData, which indexes into the loaded list.
        LoadLocalData();
        logoCount = -1;
        curLev = 1;
        RefreshBorderData();
	}

    protected void LoadLocalData()
    {
        List<GameLevData> missionDatas = new List<GameLevData>();
        // The second argument equals the private field name that JsonUtility writes as the list's
        // key in SaveToFile output.
        missionDatas = JsonUtil.parseMissionDatas("Conf/TrainLevData", "trainLevData");
        gameLevEditData = new GameLevEditData(missionDatas);
    }

    protected void RefreshBorderData()
    {
        // Any refresh drops an unfinished edit mode, which is how CanleOperator and CommitData
        // return to read mode.
        editStatus = GameEditStatus.read;
        palReadProtect.gameObject.SetActive(true);
        palWriteProtect.gameObject.SetActive(false);
        // Indexing throws if curLev is outside 1..Count, so callers must keep it in range before
        // refreshing.
        GameLevData curLevObj = gameLevEditData.ToList()[curLev-1];


        GetPalCommit().SetActive(false);
        GetPalOperator().SetActive(true);
        palLevSelect.transform.Find("inputLevel").GetComponent<InputField> ().text = curLev.ToString ();
        GetOperatorStatus().text = "查询...";


        // The last-level check runs before the first-level check; with a single level neither
        // button is shown.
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

        palBaseInfo.transform.Find("inputArrowCount").GetComponent<InputField>().text = curLevObj.arrowCount.ToString();
        palBaseInfo.transform.Find("inputTimeLimit").GetComponent<InputField>().text = curLevObj.cutDownTime.ToString();
        palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text = curLevObj.minWind.ToString();
        palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text = curLevObj.maxWind.ToString();
        // Dropdown indices are 0-based while scene and awardType are stored 1-based, so 1 is
        // subtracted here and added back when saving. For example, scene 2 shows as index 1.
        // Difficulty and the enum fields map index for index.
        palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value = curLevObj.scene-1;
        palBaseInfo.transform.Find("drdDifficult").GetComponent<Dropdown>().value = curLevObj.difficult;

        palTarget.transform.Find("drdType").GetComponent<Dropdown>().value = (int)curLevObj.bridleMoveType;
        palTarget.transform.Find("inputDist").GetComponent<InputField>().text = curLevObj.distBridle.ToString();
        palTarget.transform.Find("inputCycle").GetComponent<InputField>().text = curLevObj.bridleMoveCycle.ToString();
        palTarget.transform.Find("inputSpecial").GetComponent<InputField>().text = curLevObj.specId.ToString();

        palAward.transform.Find("drdAwardType").GetComponent<Dropdown>().value = curLevObj.awardType-1;
        palAward.transform.Find("inputAward").GetComponent<InputField>().text = curLevObj.reward.ToString();
        palAward.transform.Find("inputExp").GetComponent<InputField>().text = curLevObj.exp.ToString();

        int index = 0;
        // Only chest ids 7 to 12 have dropdown entries, at indices 1 to 6; for example, chestid 9
        // shows as index 3. Any other id shows as index 0, and committing an update then stores 0.
        if (curLevObj.chestid > 6 && curLevObj.chestid <= 12)
        {
            index = curLevObj.chestid - 6;
        }
        palAward.transform.Find("drdChest").GetComponent<Dropdown>().value = index;

        // Hides all three target panels first so that a level with fewer targets shows no panel
        // left over from the previously shown level.
        for (int i = 0; i < 3; i++)
        {
            string palGameTargetName = "palGameTarget" + (i + 1);
            palPassCond.transform.Find(palGameTargetName).gameObject.SetActive(false);
        }

        // Shows one panel per target in list order: target 0 goes to palGameTarget1, and so on.
        for(int i=0;i<curLevObj.gameTargetList.Count;i++)
        {
            string palGameTargetName = "palGameTarget" + (i + 1);
            Transform palGaleTarget = palPassCond.transform.Find(palGameTargetName).transform;
            palGaleTarget.gameObject.SetActive(true);
            GameTargetData gameTarget = curLevObj.gameTargetList [i];
            palGaleTarget.Find("drdType").GetComponent<Dropdown>().value = (int)gameTarget.type;
            palGaleTarget.transform.Find("inputTargetVale").GetComponent<InputField>().text = gameTarget.passData.ToString();
            palGaleTarget.transform.Find("tgNecessary").GetComponent<Toggle>().isOn = gameTarget.isNecessary;
        }
    }

    protected InputField GetArrowCount()
    {
        return palBaseInfo.transform.Find("inputArrowCount").GetComponent<InputField>();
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

    public void SelectNextLev()
    {
        // There is no bound check here. RefreshBorderData hides btnNext on the last level and
        // btnPre on the first, which keeps curLev within 1..Count.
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
        int preLev = curLev;
        // Text that is not an integer makes int.Parse throw before the range check runs.
        curLev = int.Parse(palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text);
        // Out-of-range input restores the previous level and its text without refreshing. For
        // example, with 10 levels, typing 12 puts the old number back.
        if(curLev<=0 || curLev>gameLevEditData.ToList().Count)
        {
            curLev = preLev;
            palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = curLev.ToString();
            return;
        }
        RefreshBorderData();
    }

    public void GotoUpdate()
    {
        // Update leaves the fields as they are, so the shown level's values are the starting point
        // for the edit.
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
        // Add also keeps the shown level's fields as defaults. It only changes the level box to
        // one past the end and the chest to none.
        InitBorderForAdd();
    }

    public void GotoInsert()
    {
        editStatus = GameEditStatus.insert;
        GetPalCommit().SetActive(true);
        GetPalOperator().SetActive(false);
        // The two protect panels are toggled in the opposite order from the other Goto methods,
        // but the end state is the same.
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

    public void CanleOperator()
    {
        // Edits are discarded because RefreshBorderData rewrites every field from the stored
        // level.
        RefreshBorderData();
    }

    public void CommitData()
    {
        // The commit panel is only shown after a Goto call, so in practice the final else branch
        // handles delete.
        if(editStatus == GameEditStatus.update)
        {
            UpdateData();
        }
        else if(editStatus == GameEditStatus.add)
        {
            AddData();
        }
        else if(editStatus == GameEditStatus.insert)
        {
            InsertData();
        }
        else
        {
            DeleteData();
        }
        GetPalCommit().SetActive(false);
        GetPalOperator().SetActive(true);
        // Shows the result in read mode. After an add, curLev already points at the new last
        // level.
        RefreshBorderData();
    }

    public void InitBorderForAdd()
    {
        palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = (gameLevEditData.ToList().Count + 1).ToString();
        palAward.transform.Find("drdChest").GetComponent<Dropdown>().value = 0;
    }

    public void InitBorderForInsert()
    {
        palLevSelect.transform.Find("inputLevel").GetComponent<InputField>().text = curLev.ToString();
        palAward.transform.Find("drdChest").GetComponent<Dropdown>().value = 0;
    }

    public void UpdateData()
    {
        // The stored object is changed in place, so nothing has to be put back into the list.
        GameLevData curLevObj = gameLevEditData.ToList()[curLev - 1];
        curLevObj.arrowCount = int.Parse(palBaseInfo.transform.Find("inputArrowCount").GetComponent<InputField>().text);
        curLevObj.cutDownTime = float.Parse(palBaseInfo.transform.Find("inputTimeLimit").GetComponent<InputField>().text);
        curLevObj.minWind = float.Parse(palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text);
        curLevObj.maxWind = float.Parse(palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text);
        curLevObj.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value + 1;
        curLevObj.difficult = palBaseInfo.transform.Find("drdDifficult").GetComponent<Dropdown>().value;

        curLevObj.bridleMoveType = (TargetType)palTarget.transform.Find("drdType").GetComponent<Dropdown>().value;
        curLevObj.distBridle = int.Parse(palTarget.transform.Find("inputDist").GetComponent<InputField>().text);
        curLevObj.bridleMoveCycle = float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text);
        curLevObj.specId = int.Parse(palTarget.transform.Find("inputSpecial").GetComponent<InputField>().text);

        curLevObj.awardType = palAward.transform.Find("drdAwardType").GetComponent<Dropdown>().value+1;
        curLevObj.reward = int.Parse(palAward.transform.Find("inputAward").GetComponent<InputField>().text);
        curLevObj.exp = int.Parse(palAward.transform.Find("inputExp").GetComponent<InputField>().text);

        if (palAward.transform.Find("drdChest").GetComponent<Dropdown>().value == 0)
        {
            curLevObj.chestid = 0;
        }
        else
        {
            // Reverses the chest mapping: for example, index 3 becomes chestid 9.
            curLevObj.chestid = palAward.transform.Find("drdChest").GetComponent<Dropdown>().value + 6;
        }

        // Walks only the level's existing targets, so an update never changes how many targets the
        // level has.
        for (int i = 0; i < curLevObj.gameTargetList.Count; i++)
        {
            string palGameTargetName = "palGameTarget" + (i + 1);
            Transform palGaleTarget = palPassCond.transform.Find(palGameTargetName).transform;
            palGaleTarget.gameObject.SetActive(true);
            GameTargetData gameTarget = curLevObj.gameTargetList[i];
            gameTarget.type = (GameTargetType)palGaleTarget.Find("drdType").GetComponent<Dropdown>().value;
            gameTarget.passData = int.Parse(palGaleTarget.transform.Find("inputTargetVale").GetComponent<InputField>().text);
            gameTarget.isNecessary = palGaleTarget.transform.Find("tgNecessary").GetComponent<Toggle>().isOn;
        }
    }

    protected void AddData()
    {
        GameLevData curLevObj = new GameLevData();
        // The id equals the index the level will have after the append. For example, with 10
        // levels the new level gets id 10 and is shown as level 11.
        curLevObj.id = gameLevEditData.ToList().Count;
        curLevObj.arrowCount = int.Parse(palBaseInfo.transform.Find("inputArrowCount").GetComponent<InputField>().text);
        curLevObj.cutDownTime = float.Parse(palBaseInfo.transform.Find("inputTimeLimit").GetComponent<InputField>().text);
        curLevObj.minWind = float.Parse(palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text);
        curLevObj.maxWind = float.Parse(palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text);
        curLevObj.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value + 1;
        curLevObj.difficult = palBaseInfo.transform.Find("drdDifficult").GetComponent<Dropdown>().value;

        curLevObj.bridleMoveType = (TargetType)palTarget.transform.Find("drdType").GetComponent<Dropdown>().value;
        curLevObj.distBridle = int.Parse(palTarget.transform.Find("inputDist").GetComponent<InputField>().text);
        curLevObj.bridleMoveCycle = float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text);
        curLevObj.specId = int.Parse(palTarget.transform.Find("inputSpecial").GetComponent<InputField>().text);

        curLevObj.awardType = palAward.transform.Find("drdAwardType").GetComponent<Dropdown>().value + 1;
        curLevObj.reward = int.Parse(palAward.transform.Find("inputAward").GetComponent<InputField>().text);
        curLevObj.exp = int.Parse(palAward.transform.Find("inputExp").GetComponent<InputField>().text);

        if (palAward.transform.Find("drdChest").GetComponent<Dropdown>().value == 0)
        {
            curLevObj.chestid = 0;
        }
        else
        {
            curLevObj.chestid = palAward.transform.Find("drdChest").GetComponent<Dropdown>().value + 6;
        }

        curLevObj.gameTargetList = new List<GameTargetData>();

        // Always builds exactly three targets, read from all three panels. This includes panels
        // the shown level had hidden, and they are made visible here. condData starts at 0.
        for (int i = 0; i < 3; i++ )
        {
            string palGameTargetName = "palGameTarget" + (i + 1);
            Transform palGaleTarget = palPassCond.transform.Find(palGameTargetName).transform;
            palGaleTarget.gameObject.SetActive(true);
            GameTargetData gameTarget = new GameTargetData();
            gameTarget.type = (GameTargetType)palGaleTarget.Find("drdType").GetComponent<Dropdown>().value;
            gameTarget.passData = int.Parse(palGaleTarget.transform.Find("inputTargetVale").GetComponent<InputField>().text);
            gameTarget.isNecessary = palGaleTarget.transform.Find("tgNecessary").GetComponent<Toggle>().isOn;
            gameTarget.condData = 0;
            curLevObj.gameTargetList.Add(gameTarget);
        }
        gameLevEditData.ToList().Add(curLevObj);
        // Moves to the new level so the refresh after the commit shows it.
        curLev = gameLevEditData.ToList().Count;
    }

    protected void InsertData()
    {
        GameLevData curLevObj = new GameLevData();
        // The new level takes the place of the shown one and pushes it down one position.
        curLevObj.id = curLev-1;
        curLevObj.arrowCount = int.Parse(palBaseInfo.transform.Find("inputArrowCount").GetComponent<InputField>().text);
        curLevObj.cutDownTime = float.Parse(palBaseInfo.transform.Find("inputTimeLimit").GetComponent<InputField>().text);
        curLevObj.minWind = float.Parse(palBaseInfo.transform.Find("inputMinWind").GetComponent<InputField>().text);
        curLevObj.maxWind = float.Parse(palBaseInfo.transform.Find("inputMaxWind").GetComponent<InputField>().text);
        curLevObj.scene = palBaseInfo.transform.Find("drdSence").GetComponent<Dropdown>().value + 1;
        curLevObj.difficult = palBaseInfo.transform.Find("drdDifficult").GetComponent<Dropdown>().value;

        curLevObj.bridleMoveType = (TargetType)palTarget.transform.Find("drdType").GetComponent<Dropdown>().value;
        curLevObj.distBridle = int.Parse(palTarget.transform.Find("inputDist").GetComponent<InputField>().text);
        curLevObj.bridleMoveCycle = float.Parse(palTarget.transform.Find("inputCycle").GetComponent<InputField>().text);
        curLevObj.specId = int.Parse(palTarget.transform.Find("inputSpecial").GetComponent<InputField>().text);

        curLevObj.awardType = palAward.transform.Find("drdAwardType").GetComponent<Dropdown>().value + 1;
        curLevObj.reward = int.Parse(palAward.transform.Find("inputAward").GetComponent<InputField>().text);
        curLevObj.exp = int.Parse(palAward.transform.Find("inputExp").GetComponent<InputField>().text);

        if (palAward.transform.Find("drdChest").GetComponent<Dropdown>().value == 0)
        {
            curLevObj.chestid = 0;
        }
        else
        {
            curLevObj.chestid = palAward.transform.Find("drdChest").GetComponent<Dropdown>().value + 6;
        }

        curLevObj.gameTargetList = new List<GameTargetData>();

        for (int i = 0; i < 3; i++)
        {
            string palGameTargetName = "palGameTarget" + (i + 1);
            Transform palGaleTarget = palPassCond.transform.Find(palGameTargetName).transform;
            palGaleTarget.gameObject.SetActive(true);
            GameTargetData gameTarget = new GameTargetData();
            gameTarget.type = (GameTargetType)palGaleTarget.Find("drdType").GetComponent<Dropdown>().value;
            gameTarget.passData = int.Parse(palGaleTarget.transform.Find("inputTargetVale").GetComponent<InputField>().text);
            gameTarget.isNecessary = palGaleTarget.transform.Find("tgNecessary").GetComponent<Toggle>().isOn;
            gameTarget.condData = 0;
            curLevObj.gameTargetList.Add(gameTarget);
        }
        gameLevEditData.ToList().Insert(curLev - 1, curLevObj);
        // Renumbers the shifted levels so each id equals its index again. For example, with 5
        // levels and curLev 3, the new level lands at index 2, and the old indices 2 to 4 move to
        // 3 to 5 and get ids 3, 4 and 5.
        for (int i = curLev; i < gameLevEditData.ToList().Count; i++ )
        {
            gameLevEditData.ToList() [i].id = i;
        }
    }

    protected void DeleteData()
    {
        // The only level stays, since the panel always shows one.
        if (gameLevEditData.ToList().Count == 1)
        {
            return;
        }
        // Levels after the removed one move up one index and are renumbered starting from the
        // vacated index.
        gameLevEditData.ToList().RemoveAt(curLev - 1);
        for (int i = curLev - 1; i < gameLevEditData.ToList().Count;i++ )
        {
            gameLevEditData.ToList()[i].id = i;
        }
        // Clamps after deleting the last level. For example, with 5 levels and curLev 5, the list
        // shrinks to 4 and curLev becomes 4.
        if (curLev > gameLevEditData.ToList().Count)
        {
            curLev = gameLevEditData.ToList().Count;
        }
    }

    public void SaveToFile()
    {
        // In the Editor, Application.dataPath is the project's Assets folder, so the file is
        // written under Assets/Resources/Conf.
        string path = Application.dataPath + "/Resources/Conf/TrainLevData.txt";
        // JsonUtility writes the wrapper's SerializeField private fields, so the text holds both
        // trainLevData and umengID.
        string data = JsonUtility.ToJson(gameLevEditData);
        Debug.LogWarning(data);
        // The false argument overwrites the whole file instead of appending to it.
        StreamWriter s = new StreamWriter(path, false);
        s.Write(data);
        s.Close();//输出说明，其实这东西就是把你输出的内容保存到了一个指定的txt文档里面
        btnSaveToFile.transform.Find("btmProm").gameObject.SetActive(false);
        // Cancelling the pending hide restarts the 2-second timer, so repeated saves keep the
        // prompt visible for 2 seconds after the last click.
        CancelInvoke("HideSavePromDelay");
        btnSaveToFile.transform.Find("btmProm").gameObject.SetActive(true);
        // Invoke finds the method by its name string, so renaming HideSavePromDelay stops the
        // prompt from hiding, with no compile error.
        Invoke("HideSavePromDelay", 2.0f);
    }

    protected void HideSavePromDelay()
    {
        btnSaveToFile.transform.Find("btmProm").gameObject.SetActive(false);
    }

    public void ClickLogoCount()
    {
        logoCount++;
        // Cycles through the prompt's children. For example, with 3 children, clicks show child 0,
        // 1, 2 and then 0 again.
        if(logoCount>=btnLogo.transform.Find("btmProm").childCount)
        {
            logoCount = 0;
        }
        btnLogo.transform.Find("btmProm").gameObject.SetActive(false);
        CancelInvoke("HideLogoPromDelay");

        // Hides every child first so that exactly one prompt child is visible after this call.
        for(int i=0;i<btnLogo.transform.Find("btmProm").childCount;i++)
        {
            btnLogo.transform.Find("btmProm").transform.GetChild(i).gameObject.SetActive(false);
        }
        btnLogo.transform.Find("btmProm").gameObject.SetActive(true);
        btnLogo.transform.Find("btmProm").transform.GetChild(logoCount).gameObject.SetActive(true);

        // Together with the CancelInvoke above, each click restarts the 3-second hide timer.
        Invoke("HideLogoPromDelay", 3.0f);
    }

    protected void HideLogoPromDelay()
    {
        for (int i = 0; i < btnLogo.transform.Find("btmProm").childCount; i++)
        {
            btnLogo.transform.Find("btmProm").transform.GetChild(i).gameObject.SetActive(false);
        }
        btnLogo.transform.Find("btmProm").gameObject.SetActive(false);
    }
}

/// <summary>
/// JsonUtility serializes an object at top level, not a bare list, so the level list is wrapped in
/// this class.
/// </summary>
[System.Serializable]
public class GameLevEditData
{
    [SerializeField]
    List<GameLevData> trainLevData;
    [SerializeField]
    string umengID = "training_";
    public GameLevEditData(List<GameLevData> target)
    {
        trainLevData = target;
    }
    /// <summary>
    /// Returns the held list itself rather than a copy, so the editor's Add, Insert and RemoveAt
    /// calls change this wrapper's data.
    /// </summary>
    public List<GameLevData> ToList()
    {
        return trainLevData;
    }
}
