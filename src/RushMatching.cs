/*
 * Rush-mode matching view that feeds ClassicMatching the current rush data's self index and fee
 * and the rush AI, and hands disable handling to UIBaseManager.
 */
using UnityEngine;

public class RushMatching : ClassicMatching
{
    #region UiBaseManager

    void Update()
    {
        UpdateProc();
    }

    void OnEnable()
    {
        if(!isInit)
        {
            StartProc();
            // Setting isInit sends every later enable down the OnEnableProc path.
            isInit = true;
        }
        else
        {
            OnEnableProc();
        }
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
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

    protected override GameDentargBase GetAiMatch()
    {
        return RushDentargMatch.GetInstance();
    }
}
