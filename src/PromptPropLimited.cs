/*
 * Prompt shown when the player's power is below a level's requirement; the caller passes itself
 * and an id through SetSelectUi, and the buttons either send the player to the equipment shop or
 * start the game anyway by casting the stored caller to a concrete type chosen by its GameObject
 * name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PromptPropLimited : PopFormBase
{
    private MonoBehaviour selectUi;

    public Button btnGoshop;

    public Button btnPlay;

    /// <summary>
    /// Stays -1 until SetSelectUi stores the id passed in; it is the value sent with the
    /// ThresholdGuid event.
    /// </summary>
    private int threshold = -1;

    private bool isPlay;

    public void SetSelectUi(MonoBehaviour ui , int equipId)
    {
        selectUi = ui;
        threshold = equipId;
    }
    public void ClickBtnGoShopBegan()
    {
        UIBaseManager.MakeBtnScale(btnGoshop, true);
    }

    public void ClickBtnGoShopCancle()
    {
        if (btnGoshop != null)
        {
            UIBaseManager.MakeBtnScale(btnGoshop, false);
        }
    }
    public void ClickBtnGoShop()
    {
        GameEventManager.NoticeTriggerEvent(GameEventType.ThresholdGuid, threshold);
        UIBaseManager.PopRemoveBorder();
        // The caller's name decides the concrete type; only a TRMPUiController caller gets its
        // enter-level view closed before the shop opens.
        if(selectUi.name == "TRMPUiController")
        {
            ((TranlevUiManager)selectUi).CloseEnterLevel();
        }
        UIBaseManager.PushAndGotoCvs("cvsEquipShop", true, false);
    }

    public void ClickBtnPlayBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlay, true);
    }

    public void ClickBtnPlayCancle()
    {
        if (btnPlay != null)
        {
            UIBaseManager.MakeBtnScale(btnPlay,false);
        }
    }
    public void ClickBtnPlay()
    {
        if(isPlay)
        {
            return;
        }
        isPlay = true;
        StartCoroutine(UnlockPlayDelay(1.5f));
        UIBaseManager.PopRemoveBorder();
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // A caller whose name matches none of these branches gets no game start, though the border
        // is already popped and the sound played.
        if(selectUi.name == "TRMPUiController")
        {
            ((TranlevUiManager)selectUi).GoPlayGame();
        }
        else if(selectUi.name == "ClSSLTUiManager" || selectUi.name == "RSSLUiManager" || selectUi.name == "BTLLUiManager")
        {
            ((ClassicSleceUI)selectUi).MatchGame();
        }
        else if(selectUi.name == "MissionUiController")
        {
            ((MissionUIManager)selectUi).GotoGame();
        }
        else if(selectUi.name == "TRFNUiManager")
        {
            ((TrainFinishUi)selectUi).GotoGame();
        }
    }

    IEnumerator UnlockPlayDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        isPlay = false;
    }

    public void SetPromptContent(int playerPower , int requiredPower)
    {
        GameObject txtProm = transform.Find("btmProm").Find("txtProm").gameObject;
        // Values are shown as percentages, for example playerPower 75 becomes "75%".
        txtProm.transform.Find("txtPlayerPower").GetComponent<Text>().text = playerPower.ToString()+"%";
        txtProm.transform.Find("txtNeedPower").GetComponent<Text>().text = requiredPower.ToString()+"%";
    }


}
