/*
 * Unlock popup for round mode: the label shows the round-mode online count, and GotoGame starts
 * round mode at level 1, builds the play order, pushes the select canvas name and opens the match
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using Random = UnityEngine.Random;

public class UnlockBattleBorder : UnlockModeBorder {
    private void OnEnable() {
        Init();
    }

    protected override void InitModeButton() {
        btnMode.transform.Find("txtType").GetComponent<Text>().text = CDManager.GetTotalOnlineCount(GameMode.round).ToString();
    }
    public override void GotoGame() {
        GameDataManager.PlayBatttleGuid();
        GameDataManager.gameMode = GameMode.round;
        RoundDataManager.curLevel = 1;
        RoundDataManager.GeneneralPlayOrder();
        UIBaseManager.PushUiName("cvsBattleSelect");
        UIBaseManager.PushAndGotoCvs("cvsBattleMatch");
    }
}
