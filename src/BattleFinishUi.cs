/*
 * Battle-mode version of the classic finish screen: it fills the base class's hooks with round
 * data, fees and trophies from RoundDataManager, RoundMatchBase and GameDataManager. The Unity
 * lifecycle methods forward to StartProc, UIBaseManager.OnDisableProc and UpdateProc. After a
 * delay the exit button appears, along with a play-again button when the opponent is the same. A
 * replay waits until the opponent is ready, then charges the fee and starts a new game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;


public class BattleFinishUi : ClassicFinishUi
{
	void OnEnable () 
	{
		StartProc();
	}

	void OnDisable () 
	{
		UIBaseManager.OnDisableProc();
	}

	void Update () 
	{
		UpdateProc();
	}

	protected override GameResult GetResult ()
	{
		return RoundDataManager.gameResult;
	}

	protected override int GetAward ()
	{		
		// The award is twice the entry fee, so a fee of 50 gives 100.
		return RoundDataManager.GetCurGameFee()*2;
	}

	protected override int GetSelf ()
	{
		return RoundDataManager.GetCurRoundData().self;
	}

	public override int GetPlayerScore (int index)
	{
		int tmpScore = 0;
		// Only two scores exist: the self index gets selfScore and every other index gets
		// otherScore.
		if(self == index)
		{
			tmpScore = RoundDataManager.selfScore;
		}
		else
		{
			tmpScore = RoundDataManager.otherScore;
		}
		return tmpScore;
	}

	public override void ClickBtnPlayAgain()
	{
		UIBaseManager.RemoveCurUI();
		ClassicDataManager.GeneneralPlayOrder();

		UIBaseManager.PushAndGotoCvs("cvsBattleMatch", true, false);
	}

	protected override IEnumerator ShowPlayAgainDelay(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Play-again is offered only for the same opponent and is clickable only if gold covers
		// the fee; a fee of 100 with 80 gold shows it disabled.
		if(GetAiMatch().isSameOppent)
		{
			btnPlayAgain.gameObject.SetActive(true);
			btnPlayAgain.transform.Find("imgFee").Find("txtFee").GetComponent<Text>().text = RoundDataManager.GetCurGameFee().ToString();
			if(RoundDataManager.GetCurGameFee() <= GameDataManager.gold)
			{
				btnPlayAgain.interactable = true;
			}
			else
			{
				btnPlayAgain.interactable = false;
			}
		}
		btnExit.gameObject.SetActive(true);
		isCanBack = true;
	}

	protected override GameAiMatchBase GetAiMatch ()
	{
		return RoundMatchBase.GetInstance();
	}

	protected override int GetReward ()
	{
		return RoundDataManager.GetCurRoundData().reward;
	}

	protected override void ReOrder ()
	{
		RoundDataManager.GeneneralPlayOrder();
	}

	protected override int GetFee ()
	{
		return RoundDataManager.GetCurGameFee();
	}

	protected override void CheckEquipPushWhenWin ()
	{
		// The level-up check runs only when neither condition reports a new equip, and winTime is
		// skipped once winMulti succeeds.
		if(!equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.winMulti) &&
			!equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.winTime))
		{
			GameEventManager.CheckHasEvent(GameEventType.levup, gameObject.GetComponent<LevelUpSubscriber>());
		}
	}

	protected override IEnumerator ReplayDelay(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Until the opponent is ready, this restarts itself every 0.1 seconds, with no limit on
		// retries.
		if(isOpponentReady)
		{
			((RoundMatchBase)GetAiMatch()).ResetAiData();
			UIBaseManager.RemoveCurUI();

			// The fee is charged as a negative gold change before the new game begins.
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

	protected override void ChangeAiTrophy ()
	{
		// The opponent's trophies move against the player's result: a win subtracts loseTrophy
		// (floored at 0), a fail adds winTrophy (capped at the maximum), and other results change
		// nothing.
		if(result == GameResult.win)
		{
			GetAiMatch().aiTrophy -= GameDataManager.GetMultiStageTrophyData(RoundDataManager.curLevel).loseTrophy; 
			if(GetAiMatch().aiTrophy < 0)
			{
				GetAiMatch().aiTrophy = 0;
			}
		}
		else if(result == GameResult.fail)
		{
			GetAiMatch().aiTrophy += GameDataManager.GetMultiStageTrophyData(RoundDataManager.curLevel).winTrophy; 
			if(GetAiMatch().aiTrophy > GameDataManager.GetMultiMaxTrophy())
			{
				GetAiMatch().aiTrophy = GameDataManager.GetMultiMaxTrophy();
			}
		}
	}

	protected override int GetCurLevWinTrophy ()
	{
		return GameDataManager.GetMultiStageTrophyData(RoundDataManager.curLevel).winTrophy;
	}

	protected override int GetCurLevLoseTrophy ()
	{
		return GameDataManager.GetMultiStageTrophyData(RoundDataManager.curLevel).loseTrophy;
	}

	protected override bool IsPlayerInAdapt()
	{
		// Level 1 needs four multi-play games, any other level up to 3 needs one play against this
		// match, and higher levels always pass.
		if(RoundDataManager.curLevel == 1)
		{
			if(GameDataManager.GetMultiPlayCount() >= 4)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if( (RoundDataManager.curLevel) <= 3)
		{
			if(RoundMatchBase.GetInstance().GetPlayCount() >= 1)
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

	protected override int GetCurStage ()
	{
		return RoundDataManager.curLevel;
	}

	protected override void StasticWinnings (int bonus)
	{
		// The server receives roundWinGold plus the bonus; this method does not change the local
		// value.
		GameDataManager.SetStaticDataToServer(GameStasticsType.roundWinGold, GameDataManager.roundWinGold + bonus);
	}

}
