/*
 * Unlock popup for classic solo mode: the label shows that mode's online count, and GotoGame
 * starts it at level 1, builds the play order, pushes the select canvas name and opens the match
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using Random = UnityEngine.Random;

public class UnlockClassicBorder : UnlockModeBorder {
    private void OnEnable() {
        Init();
    }

    protected override void InitModeButton() {
        btnMode.transform.Find("txtType").GetComponent<Text>().text = CDManager.GetTotalOnlineCount(GameMode.classicsolo).ToString();
    }
    public override void GotoGame() {
        GameDataManager.PlayClassicGuid();
        GameDataManager.gameMode = GameMode.classicsolo;
        ClassicDataManager.curLevel = 1;
        ClassicDataManager.GeneneralPlayOrder();
        UIBaseManager.PushUiName("cvsClassicSelect");
        UIBaseManager.PushAndGotoCvs("cvsClassicMatch");
    }
}
