/*
 * Matching screen for the rush mode that supplies ClassicMatchUi with the current rush data's self
 * index, fee, award, stage and AI, and forces a match only before the first rush play.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RushMatchUi : ClassicMatchUi
{
    #region UiBaseManager

    void OnEnable()
    {
        // The first enable runs StartProc and later ones run OnEnableProc, chosen by isInit.
        if(!isInit)
        {
            StartProc();
        }
        else
        {
            OnEnableProc();
        }
    }

    void Update()
    {
        UpdateProc();
    }

    #endregion

    protected override int GetSelf()
    {
        return RushDataManager.GetCurRushData().self;
    }

    protected override int GetFee()
    {
        return RushDataManager.GetCurRushData().fee;
    }

    protected override void SetAward()
    {
        // The award shown is twice the fee, passed through ConvertNumToScientific.
        txtAward.text = PublicFunction.ConvertNumToScientific(RushDataManager.GetCurRushData().fee * 2);
    }

    protected override GameDentargBase GetAiMatch()
    {
        return RushDentargMatch.GetInstance();
    }

    protected override int GetCurStage()
    {
        return RushDataManager.curLevel + 1;
    }

    protected override bool IsMatchForce()
    {
        if(GameDataManager.rushPlayCount == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
