/*
 * Drives a guide button that points the player at the next free equipment to earn, or hands over
 * one already earned. A click is locked out for two seconds, then either grants the first newly
 * unlocked item or starts a game mode chosen by the unlock condition of the first unowned guide
 * item. Granting flies a copy of the item icon to the shop button, fades the guide button out
 * after half a second and calls RefreshBtnEquipGuid two seconds later. Both refresh methods fill
 * the shared icon, description and progress texts through RefreshPublicInfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeEquipGuid : MonoBehaviour
{
    public Button btnEquipGuid;
    public Button btnEquipShop;

    /// <summary>
    /// Set on each accepted click and cleared by ReleaseStartDelay two seconds later, so repeated
    /// clicks in that window do nothing.
    /// </summary>
    protected bool isStart = false;

    public FreeEquipGuidFunction guidFunction;

    public void RefreshBtnEquipGuid()
    {
    }

    public void RefreshEquipGuidFinish()
    {
        // Index 0 of the newly unlocked list is the same item ReceiveEquip grants on the next
        // click.
        EquipData equipData = EquipDataManager.GetNewUnlockEquip(0);
        Text txtMission = btnEquipGuid.transform.Find("txtMission").GetComponent<Text>();
        txtMission.text = "Finish";
        btnEquipGuid.transform.Find("btmFinish").gameObject.SetActive(true);

        RefreshPublicInfo(equipData);

        SpriteAnimation animation = btnEquipGuid.transform.Find("btmFinish").Find("imgEffect").GetComponent<SpriteAnimation>();
        animation.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1f);
        animation.play();
    }

    public void RefreshEquipGuidGame()
    {
        // Null when every valid guide id is already owned, in which case the button is hidden and
        // nothing else is filled.
        EquipData equipData = GetFirstGuidEquip();
        if (equipData == null)
        {
            btnEquipGuid.gameObject.SetActive(false);
            return;
        }
        
        Text txtMission = btnEquipGuid.transform.Find("txtStatus").GetComponent<Text>();
        txtMission.text = "In progress...";

        RefreshPublicInfo(equipData);
        btnEquipGuid.transform.Find("btmFinish").gameObject.SetActive(false);
    }

    private void RefreshPublicInfo(EquipData equipData)
    {
        Image imgMission = btnEquipGuid.transform.Find("imgMission").GetComponent<Image>();
        // The mission image appears only for the perfect-training condition and is hidden for
        // every other one.
        if (equipData.unlockCond == EquipUnlockCond.passTrainingPerfect)
        {
            imgMission.gameObject.SetActive(true);
        }
        else
        {
            imgMission.gameObject.SetActive(false);
        }

        Text txtMission = btnEquipGuid.transform.Find("txtMission").GetComponent<Text>();
        txtMission.text = EquipDataManager.GetSmplDescForUnlock(equipData);

        Text txtPercent = btnEquipGuid.transform.Find("btmTarget").Find("txtPercent").GetComponent<Text>();
        Text txtTarget = btnEquipGuid.transform.Find("btmTarget").Find("txtTarget").GetComponent<Text>();
        
        // Progress shows as two texts, for example a percent value of 3 and a requirement of 5
        // display as "3" and " / 5".
        txtPercent.text = EquipDataManager.GetUnlockPercent(equipData.unlockCond).ToString();
        txtTarget.text = " / " + equipData.requied;

        Image imgEquip = btnEquipGuid.transform.Find("imgEquip").GetComponent<Image>();
        // The sprite comes from Resources under the UI sprite folder for EquipShop plus the item's
        // path, and the cast yields null if no sprite loads there.
        string path = UIBaseManager.GetUiSpritePath("EquipShop/");
        path += equipData.itemPath;
        imgEquip.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    public void ClickBtnStartGame()
    {
        if (isStart)
            return;

        isStart = true;

        // Started before branching so the lock is released whichever path the click takes.
        StartCoroutine(ReleaseStartDelay());

        // Pending unlocked items are handed over before any game is started.
        if (EquipDataManager.GetNewUnlockEquipsCount() > 0)
        {
            ReceiveEquip();
        }
        else
        {
            StartGame();
        }
    }

    IEnumerator ReleaseStartDelay()
    {
        yield return new WaitForSeconds(2f);
        isStart = false;
    }

    private void StartGame()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);

        EquipData equipData = GetFirstGuidEquip();

        // Conditions not listed here start no game.
        if (equipData.unlockCond == EquipUnlockCond.passTraining ||
            equipData.unlockCond == EquipUnlockCond.passTrainingPerfect)
        {
            guidFunction.GotoPlayTraining();
        }
        else if (equipData.unlockCond == EquipUnlockCond.passChallenge)
        {
            guidFunction.GotoPlayChallenge();
        }
        else if (equipData.unlockCond == EquipUnlockCond.winClassic)
        {
            guidFunction.GotoPlayClassic();
        }
        else if (equipData.unlockCond == EquipUnlockCond.winTime)
        {
            guidFunction.GotoPlayRush();
        }
        else if (equipData.unlockCond == EquipUnlockCond.winMulti ||
            equipData.unlockCond == EquipUnlockCond.winMultiGold)
        {
            // The integer overload excludes the upper bound, so this is 0 or 1 and classic and
            // rush are equally likely.
            int random = Random.Range(0, 2);
            if (random == 0)
            {
                guidFunction.GotoPlayClassic();
            }
            else
            {
                guidFunction.GotoPlayRush();
            }
        }
    }

    private void ReceiveEquip()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.compeleteOnmeMission, -1);
        StartCoroutine(MusicManager.PlaySoundWithEvent(1f, SoundEvent.collectACoin, -1));

        EquipData equipData = EquipDataManager.GetNewUnlockEquip(0);
        // Granting and then removing the id moves the next pending item to index 0.
        EquipDataManager.ReceiveNewEquip(equipData.id);
        EquipDataManager.RemoveNewUnlockEquips(equipData.id);

        GameObject equip = btnEquipGuid.transform.Find("imgEquip").gameObject;
        UIBaseManager.CloneEquipFlyToEquip(equip, btnEquipShop.gameObject, this, 1f, true);

        // The fade begins at 0.5 seconds and lasts 0.5 seconds, so it has ended before
        // RefreshDelay fires at 2 seconds.
        StartCoroutine(MoveOut());
        StartCoroutine(RefreshDelay());
    }

    public void ClickStartGameBegan()
    {
        UIBaseManager.MakeBtnScale(btnEquipGuid, true);
    }

    public void ClickStartGameCancel()
    {
        UIBaseManager.MakeBtnScale(btnEquipGuid, false);
    }

    IEnumerator MoveOut()
    {
        yield return new WaitForSeconds(0.5f);
        UIBaseManager.ArrFideOut(btnEquipGuid.gameObject, 0.5f, DG.Tweening.Ease.Linear);
    }

    IEnumerator RefreshDelay()
    {
        yield return new WaitForSeconds(2f);
        RefreshBtnEquipGuid();
    }

    #region Util

    protected EquipData GetFirstGuidEquip()
    {
        // Config order decides priority, and owned ids or ids outside the equipment count are
        // skipped.
        for (int i = 0; i < GameConfig.freeEquipGuid.Length; i++)
        {
            if (!EquipDataManager.IsOwnedEquip(GameConfig.freeEquipGuid[i]) &&
                GameConfig.freeEquipGuid[i] >= 0 &&
                GameConfig.freeEquipGuid[i] < EquipDataManager.GetEquipTotalCount())
            {
                return EquipDataManager.GetEquipData(GameConfig.freeEquipGuid[i]);
            }
        }

        return null;
    }

    protected void CheckHasNewEquip()
    {
        
    }

    #endregion
}
