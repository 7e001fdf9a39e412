/*
 * Shared state and win-rate helpers for AI opponents. Per-game-level statistics live in lists
 * (winRate, playCount, winCount, winStreak) indexed by curGameLev - 1, so curGameLev is 1-based
 * and must fall within the list sizes before any getter is called. CheckIapIsEnough compares
 * iapAddCount with a per-level amount read from GameSDKManager. CalWinRateWhenIapEnough and
 * CalNormalWinRate each build a randomized target rate that rises with plays in the level and
 * falls with samePlayCount. The constructor allocates nothing, so the lists must be filled by a
 * subclass before use.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameAiMatchBase
{
    /// <summary>
    /// AI difficulty level, 1-based; GameDentargBase uses curAiLev - 1 to pick an entry of
    /// matchData.
    /// </summary>
    protected int curAiLev;
    protected int curGameLev;
    /// <summary>
    /// Threshold that GameDentargBase compares winStreak against: it is negative when taken from
    /// GetMaxLoseCount and positive when taken from GetMaxWinCount, and it is assigned before the
    /// AI level is generated.
    /// </summary>
    protected int winRateAdjust;
    /// <summary>
    /// Each per-level list is indexed by curGameLev - 1.
    /// </summary>
    protected List<float> winRate;
    protected List<int> playCount;
    protected List<int> winCount;
    protected List<int> winStreak;
    public bool isSameOppent;
    /// <summary>
    /// In the win-rate formulas, each unit above a per-level threshold lowers the result by 0.05,
    /// 0.075 or 0.1, and it also selects the harsher GetMaxLoseCount values.
    /// </summary>
    public int samePlayCount;
    public int countryIndex;
    public int aiTrophy;
    public int lastAiTrophy;
    /// <summary>
    /// Recent opponent names; GeneralCountry in GameDentargBase keeps at most five.
    /// </summary>
    public List<string> lastRematchNames;
    protected AiBehavior behavio;
    public AiCharacter character;

    /// <summary>
    /// Set by ResetAiMatch and read back through IsAiWin.
    /// </summary>
    protected bool isWin;
    protected AiMatchStatus matchStatus;

    /// <summary>
    /// The constructor is protected, so only subclasses can create instances.
    /// </summary>
    protected GameAiMatchBase()
    {
    }

    public int GetAiLev()
    {
        return curAiLev;
    }

    /// <summary>
    /// The default ignores the outcome flag and always sets normal behaviour.
    /// </summary>
    protected virtual void GeneralAiBehavio(bool isAiWin)
    {
        behavio = AiBehavior.normal;
    }

    /// <summary>
    /// The integer Range excludes 100, so it draws values from 0 to 99. Values 0-49 give normal
    /// (50%), 50-74 give Publicity (25%), and 75-99 give Conservative (25%).
    /// </summary>
    protected virtual void GeneralAiCharacter()
    {
        int randomValue = UnityEngine.Random.Range(0, 100);
        if (randomValue < 50)
        {
            character = AiCharacter.normal;
        }
        else if (randomValue < 75)
        {
            character = AiCharacter.Publicity;
        }
        else
        {
            character = AiCharacter.Conservative;
        }
    }

    protected virtual void CheckWinRateRefresh()
    {

    }

    public bool IsAiWin()
    {
        return isWin;
    }

    /// <summary>
    /// Returns the stored rate for the current level; List indexing throws
    /// ArgumentOutOfRangeException if curGameLev is below 1 or past the list.
    /// </summary>
    public float GetWinRate()
    {
        return winRate[curGameLev - 1];
    }

    public int GetPlayCount()
    {
        return playCount[curGameLev - 1];
    }

    public int GetWinCount()
    {
        return winCount[curGameLev - 1];
    }

    public int GetWinStreak()
    {
        return winStreak[curGameLev - 1];
    }

    public int GetCurGameLev()
    {
        return curGameLev;
    }

    /// <summary>
    /// Level 1 passes without a check. Every other level needs a purchase amount taken from the rmb
    /// of an Iap data entry chosen by level. Level 3 doubles entry 1, levels 4 to 7 map to entries
    /// 2 to 5, and level 8 and up use entry 6 times 1.5. For example, if entry 1's rmb is 6, level
    /// 3 needs 12.
    /// </summary>
    public virtual bool CheckIapIsEnough()
    {
        float needRmb = 0.0f;
        if (curGameLev == 1)
        {
            return true;
        }
        else if (curGameLev <= 2)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(1).rmb;
        }
        else if (curGameLev <= 3)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(1).rmb * 2.0f;
        }
        else if (curGameLev == 4)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(2).rmb;
        }
        else if (curGameLev == 5)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(3).rmb;
        }
        else if (curGameLev == 6)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(4).rmb;
        }
        else if (curGameLev == 7)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(5).rmb;
        }
        else
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(6).rmb * 1.5f;
        }

        // The comparison uses >=, so an exact match counts as enough.
        if (GameSDKManager.GetInstance().GetIapIns().iapAddCount >= needRmb)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when the current level is far enough below the highest stage from
    /// GetMultiStage. With maxLev up to 2 only level 1 qualifies; up to 4 the margin is one level;
    /// beyond that the margin is two. For example, maxLev 3 holds levels 1 and 2, and maxLev 6
    /// holds levels 1 to 4.
    /// </summary>
    public virtual bool CheckIsHoldThisLev()
    {
        int maxLev = GameDataManager.GetMultiStage();
        if (maxLev <= 2)
        {
            if (curGameLev == 1)
            {
                return true;
            }
        }
        else if (maxLev <= 4)
        {
            if (curGameLev <= maxLev - 1)
            {
                return true;
            }
        }
        else
        {
            if (curGameLev <= maxLev - 2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only level 3 can be near an update. It is near when stage 4 is still locked and the total
    /// trophies exceed stage 4's unlockTrophy minus three times stage 3's winTrophy. For example,
    /// with unlockTrophy 300 and winTrophy 20, any total above 240 returns true.
    /// </summary>
    public bool CheckIsNearUpdate()
    {
        if (curGameLev == 3)
        {
            if (GameDataManager.IsMutiStageUnlock(4))
            {
                return false;
            }
            if (GameDataManager.GetTotalTrophy() <= GameDataManager.GetMultiStageTrophyData(4).unlockTrophy - 3 * GameDataManager.GetMultiStageTrophyData(3).winTrophy)
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each branch starts from a base plus a per-play increment, caps that value, and jitters it
    /// with a float Range of ±0.05. It then subtracts a penalty for samePlayCount above a
    /// threshold, and the final clamp keeps the result within 0.15 to 0.9. For example, level 1
    /// with 5 plays gives 0.66 + 0.05 = 0.71, drawn within 0.66-0.76. A samePlayCount of 5 then
    /// subtracts 0.2.
    /// </summary>
    protected virtual float CalWinRateWhenIapEnough()
    {
        float ret = 0.5f;
        if (curGameLev == 1)
        {
            ret = 0.66f + playCount[curGameLev - 1] * 0.01f;
            if (ret > 0.75f)
            {
                ret = 0.75f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 3)
            {
                ret -= (samePlayCount - 3) * 0.1f;
            }
        }
        else if (curGameLev == 2)
        {
            ret = 0.6f + playCount[curGameLev - 1] * 0.01f;
            if (ret > 0.7f)
            {
                ret = 0.7f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev == 3)
        {
            // The index 2 is used directly; in this branch it equals curGameLev - 1.
            ret = 0.58f + playCount[2] * 0.002f;
            if (ret > 0.7f)
            {
                ret = 0.7f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev <= 4)
        {
            ret = 0.55f + playCount[curGameLev - 1] * 0.002f;
            if (ret > 0.66f)
            {
                ret = 0.66f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev <= 5)
        {
            ret = 0.53f + playCount[curGameLev - 1] * 0.002f;
            if (ret > 0.63f)
            {
                ret = 0.63f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev <= 6)
        {
            ret = 0.52f + playCount[curGameLev - 1] * 0.0015f;
            if (ret > 0.6f)
            {
                ret = 0.6f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else
        {
            ret = 0.52f + playCount[curGameLev - 1] * 0.001f;
            if (ret > 0.6f)
            {
                ret = 0.6f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 1)
            {
                ret -= (samePlayCount - 1) * 0.05f;
            }
        }

        // The clamp is applied after the penalty, so a large samePlayCount can never push the rate
        // below 0.15.
        if (ret < 0.15f)
        {
            ret = 0.15f;
        }
        else if (ret > 0.9f)
        {
            ret = 0.9f;
        }
        return ret;
    }

    /// <summary>
    /// This has the same shape as CalWinRateWhenIapEnough but uses lower bases. From level 3 the
    /// upper jitter is smaller than the lower one (for example -0.05/+0.04), so the drawn rate
    /// leans downward. For example, level 4 with 10 plays gives 0.43 + 0.02 = 0.45, drawn from 0.40
    /// to 0.48.
    /// </summary>
    protected virtual float CalNormalWinRate()
    {
        float ret = 0.5f;
        if (curGameLev == 1)
        {
            ret = 0.6f + playCount[curGameLev - 1] * 0.01f;
            if (ret > 0.75f)
            {
                ret = 0.75f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 3)
            {
                ret -= (samePlayCount - 3) * 0.1f;
            }
        }
        else if (curGameLev == 2)
        {
            ret = 0.55f + playCount[curGameLev - 1] * 0.008f;
            if (ret > 0.66f)
            {
                ret = 0.66f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.05f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev == 3)
        {
            ret = 0.51f + playCount[curGameLev - 1] * 0.003f;
            if (ret > 0.6f)
            {
                ret = 0.6f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.04f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev <= 4)
        {
            ret = 0.43f + playCount[curGameLev - 1] * 0.002f;
            if (ret > 0.6f)
            {
                ret = 0.6f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.03f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev <= 5)
        {
            ret = 0.41f + playCount[curGameLev - 1] * 0.0015f;
            if (ret > 0.55f)
            {
                ret = 0.55f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.03f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else if (curGameLev <= 6)
        {
            ret = 0.41f + playCount[curGameLev - 1] * 0.001f;
            if (ret > 0.53f)
            {
                ret = 0.53f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.04f);
            if (samePlayCount > 2)
            {
                ret -= (samePlayCount - 2) * 0.05f;
            }
        }
        else
        {
            ret = 0.4f + playCount[curGameLev - 1] * 0.001f;
            if (ret > 0.475f)
            {
                ret = 0.475f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.04f);
            if (samePlayCount > 1)
            {
                ret -= (samePlayCount - 1) * 0.05f;
            }
        }

        if (ret < 0.15f)
        {
            ret = 0.15f;
        }
        else if (ret > 0.9f)
        {
            ret = 0.9f;
        }

        return ret;
    }

    /// <summary>
    /// Only level 3 is computed, from 0.45 plus 0.002 per play, capped at 0.6 and then drawn from
    /// -0.05/+0.04. That gives 0.40 to 0.64. Other levels return the fixed 0.475. Neither a
    /// samePlayCount penalty nor a clamp is applied here.
    /// </summary>
    protected float CalNearUpdateWinRate()
    {
        float ret = 0.475f;
        if (curGameLev == 3)
        {
            ret = 0.45f + playCount[2] * 0.002f;
            if (ret > 0.6f)
            {
                ret = 0.6f;
            }
            ret = Random.Range(ret - 0.05f, ret + 0.04f);
        }
        return ret;
    }
}
