/*
 * Shows the finish screen for rush matches by plugging RushDataManager values into
 * ClassicFinishManager's flow. The hooks supply the result, the local slot and each slot's score.
 * Enabling the object starts the flow, and Update drives it. Play again returns to the rush match
 * canvas, and its button appears only when the player's gold covers the match fee.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class RushFinishManager : ClassicFinishManager {

    void OnEnable()
    {
        StartProc();
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    void Update()
    {
        UpdateProc();
    }

    protected override GameResult GetResult()
    {
        return RushDataManager.gameResult;
    }

    protected override int GetSelf()
    {
        return RushDataManager.GetCurRushData().self;
    }

    public override int GetPlayerScore(int index)
    {
        int score = 0;
        // The slot that matches the local player gets selfScore, and any other index gets
        // otherScore.
        if (self == index)
        {
            score = RushDataManager.selfScore;
        }
        else
        {
            score = RushDataManager.otherScore;
        }
        return score;
    }

    public override void ClickBtnPlayAgain()
    {
        // The finish screen is removed before the match canvas is pushed.
        UIBaseManager.RemoveCurUI();
        UIBaseManager.PushAndGotoCvs("cvsRushMatch",true,false);
    }

    protected override IEnumerator ShowPlayAgainDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The fee check allows equality, so gold equal to the fee still shows play again. Back is
        // always enabled after the delay.
        if (RushDataManager.GetCurRushData().fee <= GameDataManager.gold)
        {
            btnPlayAgain.gameObject.SetActive(true);
        }
        btnBack.gameObject.SetActive(true);
        isCanBack = true;
    }
}
