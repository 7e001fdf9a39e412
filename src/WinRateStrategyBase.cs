/*
 * Decides before each game whether the AI should win, reading the match statistics through the
 * shared RoundMatchBase instance, then turns that choice into a concrete RoundExpectResult.
 * ShouldAiWinOrLose applies its guards in order: first game, early adaptation plays, streak
 * checks, and finally a comparison of the level's win rate with the standard from
 * CalPlayerWinRate. GeneralExpectResult then draws the shape at random, and IsExpectWin maps a
 * shape back to win or lose.
 */
using UnityEngine;


public class WinRateStrategyBase  {
	public WinRateStrategyBase(){

	}
	/// <summary>
	/// 计算胜负结果的主方法
	/// </summary>
	public virtual RoundExpectResult MatchAiForThisGame()
    {
		return  MatchInNormal (); 
	}
	/// <summary>
	/// 应该赢的
	/// </summary>
	protected RoundExpectResult MatchInRechargeExpiry(){
		return GeneralExpectResult (true);
	}
	/// <summary>
	/// 正常情况下计算胜负结果，不考虑过期情况
	/// </summary>
	protected RoundExpectResult MatchInNormal()
    {
        if (ShouldAiWinOrLose())
        {
            return GeneralExpectResult(true);
        }
        return GeneralExpectResult(false);
     
	}

    /// <summary>
    /// 根据AI历史胜率和玩家当前水平胜率来判断AI应该胜还是负
    /// </summary>
    public bool ShouldAiWinOrLose()
    {
        // A first game or an adaptation play is always a loss for the AI.
        if (RoundMatchBase.GetInstance().isFirstGame)
        {
            return false;
        }
        else if (IsInGameAdaptionHase())
        {
            return false;
        }
        else if (RoundMatchBase.GetInstance().GetWinStreak() > 0)
        {
            if (IsWinTooMuch())
            {
                return true;
            }
        }else if(IsLoseTooMuch())
        {
            return false;
        }
        int avgPlayLev = RoundMatchBase.GetInstance().CalPlayAvgLev(RoundDataManager.curLevel);
        float playerWinRateStandard = RoundMatchBase.GetInstance().CalPlayerWinRate(avgPlayLev);
        // Reaching the standard, equal included, makes the AI win.
        if (RoundMatchBase.GetInstance().GetWinRate() >= playerWinRateStandard)
        {
            return true;
        }
        return false;
    }

    protected bool IsInGameAdaptionHase()
    {
        // Levels up to 1 adapt at play counts 0 to 2, levels 2 and 3 at 0 and 1, and higher levels
        // only at a play count of zero.
        if (RoundMatchBase.GetInstance().GetCurGameLev() <= 1)
        {
            if (RoundMatchBase.GetInstance().GetPlayCount() <= 2)
            {
                return true;
            }
        }
        else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 3)
        {
            if (RoundMatchBase.GetInstance().GetPlayCount() <= 1)
            {
                return true;
            }

        }
        else  if (RoundMatchBase.GetInstance().GetCurGameLev() <= 7)
        {
            if (RoundMatchBase.GetInstance().GetPlayCount() <= 0)
            {
                return true;
            }
        }
        else
        {
            if (RoundMatchBase.GetInstance().GetPlayCount() <= 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 连胜次数是否过多
    /// </summary>
    protected bool IsWinTooMuch()
    {
        // With IAP enough, levels up to 3 never trip, level 5 needs a streak of 4, and level 4 and
        // levels 6 and up need 3. Otherwise levels below 3 never trip, level 3 needs 6, level 4
        // needs 5, and level 5 and up need 3.
        if (RoundMatchBase.GetInstance().CheckIapIsEnough())
        {
            if (RoundMatchBase.GetInstance().GetCurGameLev() <= 3)
            {
                return false;
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() == 5)
            {
                if (RoundMatchBase.GetInstance().GetWinStreak() >= 4)
                {
                    return true;
                }
            }
            else
            {
                if (RoundMatchBase.GetInstance().GetWinStreak() >= 3)
                {
                    return true;
                }
            }
        }
        else
        {
            if (RoundMatchBase.GetInstance().GetCurGameLev() < 3)
            {
                return false;
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() == 3)
            {
                if (RoundMatchBase.GetInstance().GetWinStreak() >= 6)
                {
                    return true;
                }
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() == 4)
            {
                if (RoundMatchBase.GetInstance().GetWinStreak() >= 5)
                {
                    return true;
                }
            }
            else
            {
                if (RoundMatchBase.GetInstance().GetWinStreak() >= 3)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    protected bool IsLoseTooMuch()
    {
        // The negated streak is the run of losses, and both it and samePlayCount must meet the
        // level's bounds. With IAP enough: up to level 1, samePlayCount up to 3 and 1 loss; up to
        // 3, up to 2 and 2 losses; up to 5, up to 2 and 3; level 6, up to 2 and 4; above that, up
        // to 1 and 4.
        if (RoundMatchBase.GetInstance().CheckIapIsEnough())
        {
            if (RoundMatchBase.GetInstance().GetCurGameLev() <= 1)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 3 && -RoundMatchBase.GetInstance().GetWinStreak() >= 1)
                {
                    return true;
                }
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 3)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 2 && -RoundMatchBase.GetInstance().GetWinStreak() >= 2)
                {
                    return true;
                }
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 5)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 2 && -RoundMatchBase.GetInstance().GetWinStreak() >= 3)
                {
                    return true;
                }
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 6)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 2 && -RoundMatchBase.GetInstance().GetWinStreak() >= 4)
                {
                    return true;
                }
            }
            else
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 1 && -RoundMatchBase.GetInstance().GetWinStreak() >= 4)
                {
                    return true;
                }
            }
        }
        else
        {
            // Without it: level 1 needs samePlayCount up to 3 and 1 loss; up to 3, up to 2 and 2;
            // up to 6, up to 2 and 3; above that, up to 1 and 3. A level below 1 lands in the
            // second branch.
            if (RoundMatchBase.GetInstance().GetCurGameLev() == 1)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 3 && -RoundMatchBase.GetInstance().GetWinStreak() >= 1)
                {
                    return true;
                }
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 3)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 2 && -RoundMatchBase.GetInstance().GetWinStreak() >= 2)
                {
                    return true;
                }
            }
            else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 6)
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 2 && -RoundMatchBase.GetInstance().GetWinStreak() >= 3)
                {
                    return true;
                }
            }
            else
            {
                if (RoundMatchBase.GetInstance().samePlayCount <= 1 && -RoundMatchBase.GetInstance().GetWinStreak() >= 3)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True for the shapes GeneralExpectResult draws when the AI should win.
    /// </summary>
    public virtual bool IsExpectWin(RoundExpectResult expectResult)
    {
        // smallLose, which GeneralExpectResult forces for early multi-play counts, is not a win,
        // so a requested win can still end up here as a loss.
        if (expectResult == RoundExpectResult.smallWin
            || expectResult == RoundExpectResult.Suppress || expectResult == RoundExpectResult.turnedWin)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 计算跳出来的期望结果
    /// </summary>
    public RoundExpectResult GeneralExpectResult(bool isWin)
    {
        // With a multi-play count of 2 or less, isWin is ignored and smallLose is returned.
        if (GameDataManager.GetMultiPlayCount() <= 2)
        {
            return RoundExpectResult.smallLose;
        }
        int randomNum = UnityEngine.Random.Range(0, 100);
        if (isWin)
        {
            // Range(0, 100) gives 0 to 99: 0 to 59 is smallWin (60%), 60 to 84 Suppress (25%), and
            // 85 to 99 turnedWin (15%).
            if (randomNum < 60)
            {
                return RoundExpectResult.smallWin;
            }
            else if (randomNum < 85)
            {
                return RoundExpectResult.Suppress;
            }
            else
            {
                return RoundExpectResult.turnedWin;
            }
        }
        else
        {
            // Lose shapes: smallLose 65%, debacle 13%, turnedLose 12%, faultAndPursue 5%,
            // lastFault 5%; only the last two make RoundAiStrategyBase.GetAiMustFailedArrow pick
            // an arrow to miss.
            if (randomNum < 65)
            {
                return RoundExpectResult.smallLose;
            }
            else if (randomNum < 78)
            {
                return RoundExpectResult.debacle;
            }
            else if (randomNum < 90)
            {
                return RoundExpectResult.turnedLose;
            }
            else if(randomNum < 95)
            {
                return RoundExpectResult.faultAndPursue;
            }
            else
            {
                return RoundExpectResult.lastFault;
            }
        }
    }

    protected bool IsInRechargeExpiry()
    {
        return false;
    }
}
