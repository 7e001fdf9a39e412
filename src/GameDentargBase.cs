/*
 * Chooses the AI level for a mode whose table, aiMatchDatas, holds one DentargAiData per game
 * level and one GameAiMatch per AI level. ResetAiMatch is the main path. On a level's first play
 * (bestEvaluate <= 0) it sets a starting AI level directly. Otherwise it derives reference levels
 * from the player's best and average evaluations and draws a target rate through CalPlayerWinRate.
 * It compares the stored winRate with that target to set isWin and winRateAdjust and to rewrite
 * the lastLev entry, then clamps that entry into range, copies it to curAiLev and calls
 * SaveLastLevs. CalAiOneShootResult then draws shot scores from the chosen entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDentargBase : GameAiMatchBase
{
    /// <summary>
    /// Per-arrow evaluation values appended by RecordEvaluate.
    /// </summary>
    protected List<int> evaluateRecord;
    protected int arrowCount = 0;
    /// <summary>
    /// These per-level lists are indexed by curGameLev - 1. A bestEvaluate of zero or below marks a
    /// level as not yet played for CheckFirstPlayInThisLev.
    /// </summary>
    protected List<int> bestEvaluate;
    protected List<int> bestLev;
    protected List<int> avgEvaluate;
    protected List<int> avgEvaluateCount;

    /// <summary>
    /// The last chosen AI level for each game level. ResetAiMatch rewrites the current entry, and
    /// CorrectLastAiLev clamps it to 1..matchData.Count.
    /// </summary>
    protected List<int> lastLev;
    /// <summary>
    /// Indexed by game level minus one; each entry's matchData is indexed by AI level minus one.
    /// </summary>
    protected List<DentargAiData> aiMatchDatas;
    protected bool isExpectWin;

    public virtual void InitData()
    {

    }

    public virtual void ResetAiData()
    {

    }

    public virtual void ResetAiPrepareData()
    {

    }

    public virtual void ResetAiGameData()
    {

    }

    protected virtual void CalAiEvaluate()
    {

    }

    /// <summary>
    /// IndexOf compares names by string equality, so a name is new exactly when it is absent from
    /// lastRematchNames.
    /// </summary>
    public bool IsOppotentNew(string name)
    {
        if (lastRematchNames.IndexOf(name) < 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only a new name gets a random country index (the integer Range excludes the upper bound,
    /// giving 0 to count - 1) and is recorded. The list acts as a queue of five: once full, the
    /// oldest name at index 0 is dropped before the new one is appended. A repeated name leaves
    /// countryIndex unchanged.
    /// </summary>
    public virtual void GeneralCountry(string name)
    {
        if (IsOppotentNew(name))
        {
            countryIndex = Random.Range(0, CountryManager.GetCountryCount());
            if (lastRematchNames.Count < 5)
            {
                lastRematchNames.Add(name);
            }
            else
            {
                lastRematchNames.RemoveAt(0);
                lastRematchNames.Add(name);
            }
        }
    }

    /// <summary>
    /// lev is 1-based, matching curGameLev.
    /// </summary>
    public DentargAiData GetAiMatchData(int lev)
    {
        return aiMatchDatas[lev - 1];
    }

    public int GetAiMatchDataCount()
    {
        return aiMatchDatas.Count;
    }

    protected virtual int CalAiLevEvaluate(float score, float wind, float distance, float move, float shootInterval = 0.0f, float totoalTime = 0.0f)
    {
        return 0;
    }

    /// <summary>
    /// Scales score by wind, adding 10% per unit, and by distance relative to 10, adding 3% per
    /// unit above 10 and removing 3% per unit below. The cast then truncates toward zero. For
    /// example, score 9, wind 2 and distance 20 give 9 × 1.2 × 1.3 = 14.04, which becomes 14.
    /// </summary>
    protected virtual int CalOneArrowEvaluate(float score, float wind, float distance, float move)
    {
        float windParam = 0.1f;
        float distParam = 0.3f;
        float scoreAdd = 10;
        float moveParam = 1.0f;
        float oneArrowScore = score * (1.0f + windParam * wind) * (1.0f + distParam * (distance - scoreAdd) / scoreAdd) * moveParam;
        return (int)oneArrowScore;
    }

    protected virtual void UpdateLastAiLev(int newLev, int id)
    {
    }

    /// <summary>
    /// Walks matchData in order and adds one for each entry whose minEvaluate is at or below the
    /// player's best evaluation, stopping at the first entry above it. The result is then held
    /// between 2 and Count - 1. For example, with minEvaluate values 0, 50, 100, 150, 200 and a
    /// best of 120, three entries pass, giving 4, which equals Count - 1.
    /// </summary>
    protected virtual int CalPlayPreBestLev(int gameLev)
    {
        int preBestLev = 1;
        DentargAiData curData = aiMatchDatas[gameLev - 1];
        for (int i = 0; i < curData.matchData.Count; i++)
        {
            if (bestEvaluate[gameLev - 1] < curData.matchData[i].minEvaluate)
            {
                break;
            }
            preBestLev++;
        }

        if (preBestLev > curData.matchData.Count - 1)
        {
            preBestLev = curData.matchData.Count - 1;
        }
        else if (preBestLev == 1)
        {
            preBestLev = 2;
        }
        return preBestLev;
    }

    /// <summary>
    /// This is the same walk and clamp as CalPlayPreBestLev, but it runs against avgEvaluate and is
    /// public.
    /// </summary>
    public virtual int CalPlayAvgLev(int gameLev)
    {
        int avgPlayLev = 1;
        DentargAiData curData = aiMatchDatas[gameLev - 1];
        for (int i = 0; i < curData.matchData.Count; i++)
        {
            if (avgEvaluate[gameLev - 1] < curData.matchData[i].minEvaluate)
            {
                break;
            }
            avgPlayLev++;
        }

        if (avgPlayLev > curData.matchData.Count - 1)
        {
            avgPlayLev = curData.matchData.Count - 1;
        }
        else if (avgPlayLev == 1)
        {
            avgPlayLev = 2;
        }
        return avgPlayLev;
    }

    /// <summary>
    /// When the level has no best evaluation, curAiLev is set directly. Level 1 draws 1 or 2, level
    /// 2 draws 3 to 5 (the integer Range excludes the upper bound), and higher levels use 4.
    /// Returning true makes ResetAiMatch skip clamping and saving.
    /// </summary>
    protected bool CheckFirstPlayInThisLev()
    {
        if (bestEvaluate[curGameLev - 1] <= 0)
        {
            if (curGameLev == 1)
            {
                curAiLev = Random.Range(1, 3);
            }
            else if (curGameLev <= 2)
            {
                curAiLev = Random.Range(3, 6);
            }
            else
            {
                curAiLev = 4;
            }
            UpdateLastAiLev(curAiLev, curGameLev);
            return true;
        }
        return false;
    }

    public virtual void ResetAiMatch()
    {
        if (CheckFirstPlayInThisLev())
        {
            return;
        }

        int prePlayBestLev = CalPlayPreBestLev(curGameLev);
        int avgPlayLev = CalPlayAvgLev(curGameLev);
        // The target rate is random on each call, so each reset compares against a fresh draw.
        float playWinRate = CalPlayerWinRate(avgPlayLev);


        // A stored rate at or above the target counts as a win. winRateAdjust must be assigned
        // before the generator runs, because the generator compares winStreak with it.
        if (winRate[curGameLev - 1] >= playWinRate)
        {
            isWin = true;
            winRateAdjust = GetMaxLoseCount();
            GeneralAiBehavio(true);
            GenerateAiLevOverExpectWinRate(prePlayBestLev, avgPlayLev);
        }
        else
        {
            isWin = false;
            winRateAdjust = GetMaxWinCount();
            GeneralAiBehavio(false);
            GenerateAiLevBellowExpectWinRate(prePlayBestLev, avgPlayLev);
        }


        // The clamp must follow generation, because the random subtractions can push lastLev below
        // 1 and the increments can push it past the table. The clamp also syncs curAiLev, and only
        // then is the result saved.
        CorrectLastAiLev();
        SaveLastLevs();
    }

    /// <summary>
    /// Unlike the base, level 1 also needs a purchase amount, and each threshold moves one level
    /// earlier. Level 2 doubles entry 1, levels 3 to 6 map to entries 2 to 5, and level 7 and up
    /// use entry 6 times 1.5.
    /// </summary>
    public override bool CheckIapIsEnough()
    {
        float needRmb = 0.0f;
        if (curGameLev == 1)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(1).rmb;
        }
        else if (curGameLev == 2)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(1).rmb * 2.0f;
        }
        else if (curGameLev == 3)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(2).rmb;
        }
        else if (curGameLev == 4)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(3).rmb;
        }
        else if (curGameLev == 5)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(4).rmb;
        }
        else if (curGameLev == 6)
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(5).rmb;
        }
        else
        {
            needRmb = GameSDKManager.GetInstance().GetIapIns().GetIapData(6).rmb * 1.5f;
        }

        if (GameSDKManager.GetInstance().GetIapIns().iapAddCount >= needRmb)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The margins are one wider than in the base. maxLev up to 3 holds only level 1, maxLev 4
    /// holds levels 1 and 2, and a larger maxLev holds up to maxLev - 3. For example, maxLev 6
    /// holds levels 1 to 3.
    /// </summary>
    public override bool CheckIsHoldThisLev()
    {
        int maxLev = GameDataManager.GetMultiStage();
        if (maxLev <= 3)
        {
            if (curGameLev == 1)
            {
                return true;
            }
        }
        else if (maxLev <= 4)
        {
            if (curGameLev <= maxLev - 2)
            {
                return true;
            }
        }
        else
        {
            if (curGameLev <= maxLev - 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a positive streak threshold that shrinks at higher levels and is lower still without
    /// enough Iap spend. For example, level 3 gives 20 when spend is enough and 4 when it is not.
    /// </summary>
    protected virtual int GetMaxWinCount()
    {
        if (CheckIapIsEnough())
        {
            if (GetCurGameLev() <= 3)
            {
                return 20;
            }
            else if (GetCurGameLev() == 4)
            {
                return 6;
            }
            else
            {
                return 4;
            }
        }
        else
        {
            if (GetCurGameLev() < 2)
            {
                return 20;
            }
            else if (GetCurGameLev() == 2)
            {
                return 6;
            }
            else if (GetCurGameLev() == 3)
            {
                return 4;
            }
            else
            {
                return 3;
            }
        }

    }

    /// <summary>
    /// Returns a negative threshold that the over-target branch compares winStreak against. It
    /// moves from -2, -3 or -4 to -6 or -7 once samePlayCount passes a per-level limit. For
    /// example, level 2 with enough spend and a samePlayCount of 3 gives -7.
    /// </summary>
    protected virtual int GetMaxLoseCount()
    {
        if (CheckIapIsEnough())
        {
            if (GetCurGameLev() <= 1)
            {
                if (samePlayCount <= 3)
                {
                    return -2;
                }
                else
                {
                    return -6;
                }
            }
            else if (GetCurGameLev() <= 4)
            {
                if (samePlayCount <= 2)
                {
                    return -2;
                }
                else
                {
                    return -7;
                }
            }
            else
            {
                if (samePlayCount <= 1)
                {
                    return -3;
                }
                else
                {
                    return -7;
                }
            }
        }
        else
        {
            if (GetCurGameLev() == 1)
            {
                if (samePlayCount <= 3)
                {
                    return -2;
                }
                else
                {
                    return -6;
                }
            }
            else if (GetCurGameLev() <= 3)
            {
                if (samePlayCount <= 2)
                {
                    return -3;
                }
                else
                {
                    return -7;
                }
            }
            else
            {
                if (samePlayCount <= 1)
                {
                    return -4;
                }
                else
                {
                    return -7;
                }
            }
        }

    }

    /// <summary>
    /// Clamps the current level's lastLev into 1..matchData.Count and then copies it into curAiLev.
    /// </summary>
    protected void CorrectLastAiLev()
    {
        DentargAiData curData = aiMatchDatas[curGameLev - 1];
        if (lastLev[curGameLev - 1] < 1)
        {
            lastLev[curGameLev - 1] = 1;
        }
        else if (lastLev[curGameLev - 1] > curData.matchData.Count)
        {
            lastLev[curGameLev - 1] = curData.matchData.Count;
        }
        curAiLev = lastLev[curGameLev - 1];
    }

    /// <summary>
    /// In a level's first plays (fewer than two at level 1, none at higher levels) the level
    /// becomes avgPlayLev minus 1 or 2. After that it defers to CalCommonAiLevAfterWinOverExpect.
    /// </summary>
    private void CalAiLevAfterWinOverExpect(int prePlayBestLev, int avgPlayLev)
    {
        if (curGameLev <= 1)
        {
            if (playCount[curGameLev - 1] < 2)
            {
                int winAdd = 3;
                lastLev[curGameLev - 1] = avgPlayLev - Random.Range(1, winAdd);
            }
            else
            {
                CalCommonAiLevAfterWinOverExpect(prePlayBestLev);
            }
        }
        else
        {
            if (playCount[curGameLev - 1] < 1)
            {
                int winAdd = 3;
                lastLev[curGameLev - 1] = avgPlayLev - Random.Range(1, winAdd);
            }
            else
            {
                CalCommonAiLevAfterWinOverExpect(prePlayBestLev);
            }
        }
    }

    /// <summary>
    /// Raises lastLev to prePlayBestLev if it is below it, or otherwise steps it up by one.
    /// CorrectLastAiLev later caps any overshoot.
    /// </summary>
    private void CalCommonAiLevAfterWinOverExpect(int prePlayBestLev)
    {
        if (lastLev[curGameLev - 1] < prePlayBestLev)
        {
            lastLev[curGameLev - 1] = prePlayBestLev;
        }
        else
        {
            lastLev[curGameLev - 1]++;
        }
    }

    /// <summary>
    /// winRateAdjust is negative here, because it comes from GetMaxLoseCount. While winStreak stays
    /// above it (for example -1 against -2), the level is kept. Once winStreak reaches it or falls
    /// below, the level resets to avgPlayLev minus 1 or 2.
    /// </summary>
    private void CalAiLevAfterFailedOverExpect(int prePlayBestLev, int avgPlayLev)
    {
        if (winStreak[curGameLev - 1] > winRateAdjust)
        {
            lastLev[curGameLev - 1] = lastLev[curGameLev - 1];
        }
        else
        {
            int failedSub = 3;
            lastLev[curGameLev - 1] = avgPlayLev - Random.Range(1, failedSub);
        }
    }

    /// <summary>
    /// Runs when the stored rate meets the target; a positive winStreak takes the win path, and
    /// zero or below takes the failed path.
    /// </summary>
    protected void GenerateAiLevOverExpectWinRate(int prePlayBestLev, int avgPlayLev)
    {
        if (winStreak[curGameLev - 1] > 0)
        {
            CalAiLevAfterWinOverExpect(prePlayBestLev, avgPlayLev);
        }
        else
        {
            CalAiLevAfterFailedOverExpect(prePlayBestLev, avgPlayLev);
        }
    }

    /// <summary>
    /// winRateAdjust is positive here, because it comes from GetMaxWinCount. Once winStreak reaches
    /// it, the level jumps to prePlayBestLev. Before that, the level is avgPlayLev minus 1-3 at
    /// levels 1-3, or minus 0-3 at higher levels.
    /// </summary>
    private void CalAiLevAfterWinBellow(int prePlayBestLev, int avgPlayLev)
    {
        if (winStreak[curGameLev - 1] >= winRateAdjust)
        {
            lastLev[curGameLev - 1] = prePlayBestLev;
        }
        else
        {
            if (curGameLev >= 1 && curGameLev <= 3)
            {
                int winSubMax = 4;
                int winSub = Random.Range(1, winSubMax);
                lastLev[curGameLev - 1] = avgPlayLev - winSub;
            }
            else
            {
                int winSubMax = 4;
                int winSub = Random.Range(0, winSubMax);
                lastLev[curGameLev - 1] = avgPlayLev - winSub;
            }
        }
    }

    /// <summary>
    /// If lastLev is above avgPlayLev, it is pulled down to avgPlayLev minus 1-3 at levels 1-2, or
    /// minus 0-3 at higher levels. Otherwise it drops by 1-3 from where it is. For example, lastLev
    /// 2 and avgPlayLev 5 give 1, 0 or -1, and CorrectLastAiLev turns 0 or -1 into 1.
    /// </summary>
    private void CalAiLevAfterFailBellow(int prePlayBestLev, int avgPlayLev)
    {
        if (lastLev[curGameLev - 1] > avgPlayLev)
        {
            if (curGameLev >= 1 && curGameLev <= 2)
            {
                int winSubMax = 4;
                int winSub = Random.Range(1, winSubMax);
                lastLev[curGameLev - 1] = avgPlayLev - winSub;
            }
            else
            {
                int charSearchIdx = 4;
                int winSub = Random.Range(0, charSearchIdx);
                lastLev[curGameLev - 1] = avgPlayLev - winSub;
            }
        }
        else
        {
            int failedSubMax = 4;
            int failedSub = Random.Range(1, failedSubMax);
            lastLev[curGameLev - 1] -= failedSub;
        }
    }

    /// <summary>
    /// Runs when the stored rate is below the target and is split on winStreak in the same way as
    /// GenerateAiLevOverExpectWinRate.
    /// </summary>
    protected void GenerateAiLevBellowExpectWinRate(int prePlayBestLev, int avgPlayLev)
    {
        if (winStreak[curGameLev - 1] > 0)
        {
            CalAiLevAfterWinBellow(prePlayBestLev, avgPlayLev);
        }
        else
        {
            CalAiLevAfterFailBellow(prePlayBestLev, avgPlayLev);
        }
    }

    protected virtual void SaveLastLevs()
    {
    }

    /// <summary>
    /// Uses the same base-plus-plays formula, cap, ±0.05 jitter and samePlayCount penalty as the
    /// base version, but with lower bases. Levels 5 and up share one branch, and the floor is 0.1
    /// instead of 0.15. For example, level 2 with 20 plays gives 0.58 + 0.04 = 0.62, drawn within
    /// 0.57-0.67.
    /// </summary>
    protected override float CalWinRateWhenIapEnough()
    {
        float ret = 0.5f;
        if (curGameLev == 1)
        {
            ret = 0.6f + playCount[curGameLev - 1] * 0.005f;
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
        else if (curGameLev == 2)
        {
            ret = 0.58f + playCount[curGameLev - 1] * 0.002f;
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
        else if (curGameLev <= 3)
        {
            ret = 0.55f + playCount[curGameLev - 1] * 0.0015f;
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
        else if (curGameLev <= 4)
        {
            ret = 0.52f + playCount[curGameLev - 1] * 0.0015f;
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
        else
        {
            ret = 0.51f + playCount[curGameLev - 1] * 0.001f;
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


        if (ret < 0.1f)
        {
            ret = 0.1f;
        }
        else if (ret > 0.9f)
        {
            ret = 0.9f;
        }
        return ret;
    }

    /// <summary>
    /// Uses lower bases than the Iap-enough formula, with a downward-skewed jitter from level 2
    /// onward. Level 5 and up cap at 0.475 and lose 0.075 for each same play beyond one, with a
    /// floor of 0.1. For example, level 5 with a samePlayCount of 3 draws at most 0.515 and then
    /// subtracts 0.15.
    /// </summary>
    protected override float CalNormalWinRate()
    {
        float ret = 0.5f;
        if (curGameLev == 1)
        {
            ret = 0.55f + playCount[curGameLev - 1] * 0.008f;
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
        else if (curGameLev == 2)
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
        else if (curGameLev <= 3)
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
        else if (curGameLev <= 4)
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
                ret -= (samePlayCount - 1) * 0.075f;
            }
        }

        if (ret < 0.1f)
        {
            ret = 0.1f;
        }
        else if (ret > 0.9f)
        {
            ret = 0.9f;
        }
        return ret;
    }

    /// <summary>
    /// Uses the Iap-enough formula when spend suffices or when CheckIsHoldThisLev holds, and the
    /// normal formula otherwise. All four calls are virtual, so subclass overrides apply.
    /// </summary>
    private float CalPlayerWinRate(int avgPlayLev)
    {
        if (CheckIapIsEnough())
        {
            return CalWinRateWhenIapEnough();
        }
        else if (CheckIsHoldThisLev())
        {
            return CalWinRateWhenIapEnough();
        }
        else
        {
            return CalNormalWinRate();
        }
    }

    protected virtual bool IsEquipOverThreshold()
    {
        return false;
    }

    public void RecordEvaluate(float score, float wind, float dist, float move)
    {
        // evaluateRecord must already be allocated, or the Add call throws.
        evaluateRecord.Add(CalOneArrowEvaluate(score, wind, dist, move));
    }

    public virtual void BalanceEvaluate(bool result, bool isUpdateBestEvaluate = true)
    {

    }

    public virtual void BalanceEvaluateWhenExit()
    {

    }

    /// <summary>
    /// Picks the GameAiMatch for curGameLev and curAiLev, both 1-based, and draws a float between
    /// minScore and maxScore with both ends inclusive. Call this after ResetAiMatch so that
    /// curAiLev lies within matchData.
    /// </summary>
    public virtual float CalAiOneShootResult()
    {
        DentargAiData curAiDate = aiMatchDatas[curGameLev - 1];
        GameAiMatch curMatch = curAiDate.matchData[curAiLev - 1];
        float oneShootScore = Random.Range(curMatch.minScore, curMatch.maxScore);
        return oneShootScore;
    }
}
