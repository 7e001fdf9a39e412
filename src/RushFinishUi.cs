/*
 * Result screen for the rush mode, filling the ClassicFinishUi hooks from RushDataManager and
 * RushDentargMatch: award, fee, reward, scores, stage and trophy values. Its ChangeAiTrophy hook
 * moves the AI's trophies opposite to the player's result, the play-again button is offered
 * against the same opponent when gold covers the fee, and a replay waits for the opponent, charges
 * the fee and starts the next game.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RushFinishUi : ClassicFinishUi
{
    #region UiBaseManager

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

    #endregion

    protected override GameResult GetResult()
    {
        return RushDataManager.gameResult;
    }

    protected override int GetAward()
    {
        // The award is twice the current fee, for example 50 gives 100.
        return RushDataManager.GetCurGameFee()*2;
    }

    protected override int GetSelf()
    {
        return RushDataManager.GetCurRushData().self;
    }

    public override int GetPlayerScore(int index)
    {
        int score = 0;
		// Any index other than self gets the opponent's score.
		if (self == index) {
			score = RushDataManager.selfScore;
		} else {
			score = RushDataManager.otherScore;
		}
        return score;
    }

    public override void ClickBtnPlayAgain()
    {
        UIBaseManager.RemoveCurUI();
        UIBaseManager.PushAndGotoCvs("cvsRushMatch", true, false);
    }

    protected override IEnumerator ShowPlayAgainDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (GetAiMatch().isSameOppent) {
            btnPlayAgain.gameObject.SetActive(true);
            btnPlayAgain.transform.Find("imgFee").Find("txtFee").GetComponent<Text>().text = RushDataManager.GetCurGameFee().ToString();
            // For example a fee of 100 with 99 gold shows the button but leaves it disabled.
            if(GetFee() <= GameDataManager.gold)
			{
				btnPlayAgain.interactable = true;
			}
			else
			{
				btnPlayAgain.interactable = false;
			}
        }
        // The exit button and back are enabled after the delay whatever the opponent check gave.
        btnExit.gameObject.SetActive(true);
		isCanBack = true;
    }

    protected override GameAiMatchBase GetAiMatch()
    {
        return RushDentargMatch.GetInstance();
    }

    protected override int GetReward()
    {
        return RushDataManager.GetCurRushData().reward;
    }

    protected override void ReOrder()
    {
        RushDataManager.GeneneralPlayOrder();
    }

    protected override int GetFee()
    {
        return RushDataManager.GetCurGameFee();
    }

    protected override void CheckEquipPushWhenWin()
    {
        // Checks run in order and stop at the first that returns true: multi-win unlock, then
        // time-win unlock, then the level-up event.
        if(!equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.winMulti))
        {
            if(!equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.winTime))
            {
                GameEventManager.CheckHasEvent(GameEventType.levup, this.GetComponent<LevelUpSubscriber>());
            }
        }
    }

    protected override IEnumerator ReplayDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Polls every 0.1 seconds by starting a new coroutine until the opponent is ready; only
        // then is the fee charged and the next game begun.
        if(isOpponentReady)
        {
            ((RushDentargMatch)GetAiMatch()).ResetAiData();
            UIBaseManager.RemoveCurUI();
            GameDataManager.ChangeGoldOnline(-GetFee());
            btnExit.gameObject.SetActive(false);
            isCanBack = false;
            StartCoroutine(StartGameDelay(2.5f));
			BeginNewGame();
        }
        else
        {
            StartCoroutine(ReplayDelay(0.1f));
        }
    }

    protected override void ChangeAiTrophy()
    {
        if(result == GameResult.win)
        {
            // The stage is curLevel plus one; a player win takes that stage's loseTrophy from the
            // AI, clamped at 0, so 5 minus 8 gives 0.
            GetAiMatch().aiTrophy -= GameDataManager.GetMultiStageTrophyData(RushDataManager.curLevel+1).loseTrophy;
            if(GetAiMatch().aiTrophy < 0)
            {
                GetAiMatch().aiTrophy = 0;
            }
        }
        else if(result == GameResult.fail)
        {
            // A player loss gives the AI the stage's winTrophy, capped at the multi-mode maximum;
            // any other result leaves it unchanged.
            GetAiMatch().aiTrophy += GameDataManager.GetMultiStageTrophyData(RushDataManager.curLevel+1).winTrophy;
            if(GetAiMatch().aiTrophy > GameDataManager.GetMultiMaxTrophy())
            {
                GetAiMatch().aiTrophy = GameDataManager.GetMultiMaxTrophy();
            }
        }
    }


    protected override int GetCurLevWinTrophy()
    {
        return GameDataManager.GetMultiStageTrophyData(RushDataManager.curLevel+1).winTrophy;
    }

    protected override int GetCurLevLoseTrophy()
    {
        return GameDataManager.GetMultiStageTrophyData(RushDataManager.curLevel+1).loseTrophy;
    }

    protected override bool IsPlayerInAdapt()
    {
        //匹配次数达标的话为acdpt状态
        if(RushDataManager.curLevel == 1)
        {
            // Level 1 needs three plays, other levels up to 2 need one, and every level above 2
            // counts as adapted; for example level 2 with no plays returns false.
            if(RushDentargMatch.GetInstance().GetPlayCount() >= 3)
            {
                return true;
            }
            else
            {
                return false;
            }   
        }
        else if(RushDataManager.curLevel <= 2)
        {
            if(RushDentargMatch.GetInstance().GetPlayCount() >= 1)
            {
                return true;
            }
            else
            {
                return false;
            }   
        }
        else
        {
            return true;
        }
    }

    protected override int GetCurStage()
    {
        return RushDataManager.curLevel + 1;
    }

	protected override void StasticWinnings(int bonus)
	{
		GameDataManager.SetStaticDataToServer(GameStasticsType.timeWinGold, GameDataManager.timeWinGold + bonus);
	}
}
