/*
 * Unlock popup for rush mode: the label shows the rush online count, and GotoGame starts rush at
 * level 1, builds the play order, pushes the select canvas name and opens the match canvas.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using Random = UnityEngine.Random;

public class UnlockRushBorder : UnlockModeBorder {
    private void OnEnable() {
        Init();
    }

    protected override void InitModeButton() {
        btnMode.transform.Find("txtType").GetComponent<Text>().text = CDManager.GetTotalOnlineCount(GameMode.rush).ToString();
    }
    public override void GotoGame() {
        GameDataManager.PlayRushGuid();
        GameDataManager.gameMode = GameMode.rush;
        RushDataManager.curLevel = 1;
        RushDataManager.GeneneralPlayOrder();
        UIBaseManager.PushUiName("cvsRushSelect");
        UIBaseManager.PushAndGotoCvs("cvsRushMatch");
    }
}
