/*
 * Guidance popup that points the player to classic or challenge mode. Each close or play handler
 * first records that guide as finished and pops this border. The play handlers also remove two UI
 * entries, set GameDataManager.gameMode and open that mode's screen. Start runs a looping pulse on
 * the prompt image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameGuid : MonoBehaviour
{
    //popular classical game guidance
    public Button         btnClose;
    public Button         btnPlayClassic;
    public Image imgProm;

    // Use this for initialization
    void Start()
    {
        ShowGuid();
    }

    //classic
    public void ClickBtnClose()
    {
        GameDataManager.FinishClassicGuid();
        UIBaseManager.PopRemoveBorder();
    }

    public void ClickBtnClassic()
    {
        GameDataManager.FinishClassicGuid();
        UIBaseManager.PopRemoveBorder();
        // Two entries are removed and cvsClassicSelect is pushed, so classic selection lies
        // beneath cvsClassicMatch in the stack.
        UIBaseManager.RemoveCurUI();
        UIBaseManager.RemoveCurUI();
        UIBaseManager.PushUiName("cvsClassicSelect");
        // The mode is set before the match screen opens.
        GameDataManager.gameMode = GameMode.classicsolo;
        UIBaseManager.PushAndGotoCvs("cvsClassicMatch");
    }

    public void ClickBtnClassicBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlayClassic, true);
    }

    public void ClickBtnClassicCancel()
    {
        UIBaseManager.MakeBtnScale(btnPlayClassic, false);
    }

    //challenge mode
    public void ClickBtnCloseChallenge()
    {
        GameDataManager.FinishChallengeGuid();
        UIBaseManager.PopRemoveBorder();
    }

    public void ClickBtnChallenge()
    {
        GameDataManager.FinishChallengeGuid();
        UIBaseManager.PopRemoveBorder();

        UIBaseManager.RemoveCurUI();
        UIBaseManager.RemoveCurUI();

        GameDataManager.gameMode = GameMode.mission;
        UIBaseManager.PushAndGotoCvs("cvsMissionSelect");
    }

    public void ClickBtnChallengeBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlayClassic, true);
    }

    public void ClickBtnChallengeCancel()
    {
        UIBaseManager.MakeBtnScale(btnPlayClassic, false);
    }

    void ShowGuid()
    {
        // The pulse is skipped when no prompt image is assigned.
        if (imgProm == null)
        {
            return;
        }

        //effect
        float srcPosY = imgProm.transform.localPosition.y;
        // Each cycle moves the prompt up 30 units while shrinking it to 0.8 over 0.5 s, then
        // returns it to its start position and full size over 1.5 s; SetLoops(-1) repeats this
        // without end.
        float desPosY = srcPosY + 30.0f;
        Tween twMoveUp = imgProm.rectTransform.DOLocalMoveY(desPosY, 0.5f);
        Tween twScaleIn = imgProm.rectTransform.DOScale(0.8f, 0.5f);
        Tween twMoveDown = imgProm.rectTransform.DOLocalMoveY(srcPosY, 1.5f);
        Tween twScaleOut = imgProm.rectTransform.DOScale(1.0f, 1.5f);
        Sequence sqce = DOTween.Sequence();
        sqce.Append(twMoveUp).Join(twScaleIn);
        sqce.Append(twMoveDown).Join(twScaleOut);
        sqce.SetLoops(-1);
    }
}
