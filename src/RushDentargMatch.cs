/*
 * Tracks per-level results in the rush mode and drives its AI opponent, in the same way as the
 * classic match but with its own storage keys and scoring. The class is used as a single shared
 * object. ReadConf has to run before InitData, and ResetAiData has to run before any statistic
 * method, because that call sets curGameLev. The match evaluate is the sum of evaluateRecord times
 * 20, not a per-arrow average. A tier's minEvaluate grows with how many shots fit in the level's
 * total time. CalAiEvaluate also forces minEvaluate to rise from one tier to the next, and
 * CalAiShootInterval rolls the AI's delay between shots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RushDentargMatch : GameDentargBase
{
    /// <summary>
    /// Shared object created on the first GetInstance call. The constructor is protected.
    /// </summary>
    private static RushDentargMatch instance;
    protected RushDentargMatch()
    {
    }

    public static RushDentargMatch GetInstance()
    {
        if (instance == null){
            instance = new RushDentargMatch();
        }
        return instance;
    }
    /// <summary>
    /// Loads the rush AI tier table. InitData and CalAiEvaluate read it, so this must come first.
    /// </summary>
    public void ReadConf()
    {
        aiMatchDatas = JsonUtil.ParseRushAiMatchADatas();
    }

    /// <summary>
    /// Same loading and reset as the classic match, under the rush keys. The configured tier table
    /// must already be loaded, because CalAiEvaluate runs first and the length check compares
    /// against it.
    /// </summary>
    public override void InitData()
    {
        CalAiEvaluate();
        bestEvaluate = new List<int>();
        bestEvaluate = PlayerPrefsX.GetIntList("bestRushEvaluates");
        bestLev = new List<int>();
        bestLev = PlayerPrefsX.GetIntList("bestRushLevs");
        avgEvaluate = new List<int>();
        avgEvaluate = PlayerPrefsX.GetIntList("avgRushEvaluates");
        avgEvaluateCount = new List<int>();
        avgEvaluateCount = PlayerPrefsX.GetIntList("avgRushEvaluateCount");
        winRate = new List<float>();
        winRate = PlayerPrefsX.GetFloatList("rushwinRates");
        playCount = new List<int>();
        playCount = PlayerPrefsX.GetIntList("RushLevPlayCounts");
        winCount = new List<int>();
        winCount = PlayerPrefsX.GetIntList("RushLevWinCounts");
        winStreak = new List<int>();
        winStreak = PlayerPrefsX.GetIntList("RushLevwinStreaks");
        lastLev = new List<int>();
        lastLev = PlayerPrefsX.GetIntList("RushLastLevs");
        lastRematchNames = new List<string>();

        // A stored best-evaluate list whose length differs from the level count triggers the
        // reset. Level fields get 1, the rest get 0, and everything is saved again.
        if (bestEvaluate.Count != aiMatchDatas.Count){
            bestEvaluate.Clear();
            bestLev.Clear();
            avgEvaluate.Clear();
            avgEvaluateCount.Clear();
            winRate.Clear();
            winStreak.Clear();
            lastLev.Clear();
            for (int i = 0; i < aiMatchDatas.Count; i++){
                bestEvaluate.Add(0);
                bestLev.Add(1);
                avgEvaluate.Add(0);
                avgEvaluateCount.Add(0);
                winRate.Add(0);
                playCount.Add(0);
                winCount.Add(0);
                winStreak.Add(0);
                lastLev.Add(1);
            }
            PlayerPrefsX.SetIntList("bestRushEvaluates", bestEvaluate);
            PlayerPrefsX.SetIntList("bestRushLevs", bestLev);
            PlayerPrefsX.SetIntList("avgRushEvaluates", avgEvaluate);
            PlayerPrefsX.SetIntList("avgRushEvaluateCount", avgEvaluateCount);
            PlayerPrefsX.SetFloatList("rushwinRates", winRate);
            PlayerPrefsX.SetIntList("RushLevPlayCounts", playCount);
            PlayerPrefsX.SetIntList("RushLevWinCounts", winCount);
            PlayerPrefsX.SetIntList("RushLevwinStreaks", winStreak);
            PlayerPrefsX.SetIntList("RushLastLevs", lastLev);
        }
    }

    public override void ResetAiData()
    {
        ResetAiPrepareData();
        ResetAiGameData();
    }

    /// <summary>
    /// Sets curGameLev from RushDataManager. ResetAiGameData then indexes playCount with it.
    /// </summary>
    public override void ResetAiPrepareData()
    {
        curGameLev = RushDataManager.curLevel;
        ResetAiMatch();
    }

    public override void ResetAiGameData()
    {
        RushDataManager.GeneralCurChildLevel();
        // The play is counted at match start, so winRate already includes the current match.
        GetInstance().AddPlayCount();
        arrowCount = 0;
        evaluateRecord = new List<int>();
    }

    protected override void SaveLastLevs()
    {
        PlayerPrefsX.SetIntList("RushLastLevs", lastLev);
    }

    public void AddArrowCount()
    {
        arrowCount++;
    }

    public override void ResetAiMatch()
    {
        base.ResetAiMatch();
        PlayerPrefsX.SetIntList("RushLastLevs", lastLev);
    }

    /// <summary>
    /// Unlike the classic mode, nothing is divided by arrow count. Example: evaluateRecord {9, 10,
    /// 8} gives 27 * 20 = 540.
    /// </summary>
    public override void BalanceEvaluate(bool result, bool isUpdateBestEvaluate = true)
    {
        int totalEvaluate = 0;
        for (int i = 0; i < evaluateRecord.Count; i++){
            totalEvaluate += evaluateRecord[i];
        }
        int finalEvaluate = totalEvaluate * 20;
        if (isUpdateBestEvaluate){
            CheckRushEvaluate(finalEvaluate);
        }
        UpdateAvgRushEvaluate(finalEvaluate);

        if (result){
            CheckBestRushLev(curAiLev, finalEvaluate);
        }
        UpdatePlayWin(result);
    }

    /// <summary>
    /// An exit is recorded as a loss. Best and average evaluates stay as they were.
    /// </summary>
    public override void BalanceEvaluateWhenExit()
    {
        UpdatePlayWin(false);
    }

    /// <summary>
    /// id is 1-based, so id 1 writes lastLev[0].
    /// </summary>
    protected override void UpdateLastAiLev(int newLev, int id)
    {
        lastLev[id-1] = newLev;
        PlayerPrefsX.SetIntList("RushLastLevs", lastLev);
    }

    /// <summary>
    /// Stores the evaluate only when it is strictly above the level's best. Returns whether it did.
    /// </summary>
    public bool CheckRushEvaluate(int newEvaluate)
    {
        if (newEvaluate > bestEvaluate[curGameLev-1]){
            bestEvaluate[curGameLev-1] = newEvaluate;
            PlayerPrefsX.SetIntList("bestRushEvaluates", bestEvaluate);
            return true;
        }
        return false;
    }

    public void UpdateAvgRushEvaluate(int newEvaluate)
    {
        // A result under 40% of the current average is dropped when the average list has more than
        // three entries.
        if (newEvaluate < avgEvaluate[curGameLev - 1] * 0.4f && avgEvaluate.Count > 3){
            return;
        }

        // Capping the count at avgEvaluateTotal - 1 keeps the average a sliding mean. Integer
        // division truncates it; for example, average 400, count 1, new result 700 gives 550.
        int count = avgEvaluateCount[curGameLev - 1];
        if (count >= GameConfig.avgEvaluateTotal){
            count = GameConfig.avgEvaluateTotal-1;
        }
        float finalValue = (avgEvaluate[curGameLev - 1] * count + newEvaluate)/(count + 1);
        avgEvaluate[curGameLev - 1] = (int)finalValue;
        avgEvaluateCount[curGameLev - 1]=count+1;
        PlayerPrefsX.SetIntList("avgRushEvaluates", avgEvaluate);

        PlayerPrefsX.SetIntList("avgRushEvaluateCount", avgEvaluateCount);
    }

    public void AddPlayCount()
    {
        playCount[curGameLev - 1] ++;
        PlayerPrefsX.SetIntList("RushLevPlayCounts", playCount);
    }

    /// <summary>
    /// Positive winStreak counts wins in a row and negative counts losses in a row. A result
    /// against the current sign restarts the streak at 1 or -1.
    /// </summary>
    public void UpdatePlayWin(bool result)
    {
        if (result){
            if (winStreak[curGameLev - 1] >= 0){
                winStreak[curGameLev - 1]++;
            }else{
                winStreak[curGameLev - 1] = 1;
            }

            winCount[curGameLev - 1]++;
            PlayerPrefsX.SetIntList("RushLevWinCounts", winCount);
        }else{
            if (winStreak[curGameLev - 1] <= 0){
                winStreak[curGameLev - 1]--;
            }else{
                winStreak[curGameLev - 1] = -1;
            }
        }

        // Win count over play count for this level. Example: 2 wins over 5 plays stores 0.4.
        winRate[curGameLev - 1] = Mathf.Floor(winCount[curGameLev - 1]) / Mathf.Floor(playCount[curGameLev - 1]);

        PlayerPrefsX.SetFloatList("rushwinRates", winRate);

        PlayerPrefsX.SetIntList("RushLevwinStreaks", winStreak);
    }

    /// <summary>
    /// Records a higher best AI tier only when the evaluate reaches the minEvaluate of tier
    /// curAiLev.
    /// </summary>
    public bool CheckBestRushLev(int newLev, int curEvaluate)
    {
        DentargAiData levData = aiMatchDatas[curGameLev-1];
        if (newLev > bestLev[curGameLev-1] && curEvaluate >= levData.matchData[curAiLev-1].minEvaluate){
            bestLev[curGameLev-1] = newLev;
            PlayerPrefsX.SetIntList("bestRushLevs", bestLev);
            return true;
        }
        else{
            return false;
        }
    }

    /// <summary>
    /// shootTimes is the whole number of shots that fit in totoalTime. value = score * wind factor
    /// * distance factor * shootTimes * 20, with move fixed at 1.
    /// </summary>
    protected override int CalAiLevEvaluate(float score, float wind, float distance, float move,
                                          float shootInterval, float totoalTime)
    {
        float windWeight = 0.1f;
        float distaceWeight = 0.3f;
        float avgDistance = 10;
        float moveCoefficient = 0;

        moveCoefficient = 1;
        // Example: 30 / 1.6 = 18.75, which becomes 18. With score 8.5, wind 0 and distance 10,
        // value = 8.5 * 18 * 20 = 3060.
        int shootTimes = (int)(totoalTime / shootInterval);
        float value = score * (1 + windWeight * wind) * (1 + distaceWeight * (distance - avgDistance) / avgDistance) *
            moveCoefficient * shootTimes * 20;
        return (int)value;
    }

    protected override void CalAiEvaluate()
    {
        for (int i = 0; i < aiMatchDatas.Count; i++){
            int soloEvaluate = 0;
            int lastEvaluate = 0;
            RushData rushData = RushDataManager.GetRushData(i+1);
            for (int j = 0; j < aiMatchDatas[i].matchData.Count; j++){
                GameAiMatch gameAiMatch = aiMatchDatas[i].matchData[j];
                // The interval leans toward the slow end (60% of maxShootInterval). Example:
                // interval range 1–2 gives 1.6, and scores 8–10 at 75/25 give 8.5.
                float shootInterval = gameAiMatch.maxShootInterval * 0.6f 
                    + gameAiMatch.minShootInterval * 0.4f;
                float score = gameAiMatch.minScore * 0.75f +
                              gameAiMatch.maxScore * 0.25f;
                // Uses each level's own total time, wind and distance for its tiers.
                soloEvaluate = CalAiLevEvaluate(score, rushData.minWind, rushData.distBridle, 
                                                0f, shootInterval, rushData.totalTime);
                // Keeps minEvaluate strictly rising across tiers. If a tier computes no more than
                // the one before, it gets that value plus rushAiEvaAdjust. Example: 3060, then
                // 3000, gives 3060 + rushAiEvaAdjust.
                if (lastEvaluate >= soloEvaluate){
                    gameAiMatch.minEvaluate = lastEvaluate + GameConfig.rushAiEvaAdjust;
                }else{
                    gameAiMatch.minEvaluate = soloEvaluate;
                }
                lastEvaluate = gameAiMatch.minEvaluate;
            }
        }
    }

    /// <summary>
    /// Rolls the AI's next shot delay between the current tier's minimum and maximum interval.
    /// </summary>
    public float CalAiShootInterval()
    {
        float minInterval = aiMatchDatas[curGameLev-1].matchData[curAiLev-1].minShootInterval;
        float maxInterval = aiMatchDatas[curGameLev-1].matchData[curAiLev-1].maxShootInterval;
        return UnityEngine.Random.Range(minInterval, maxInterval);
    }

    /// <summary>
    /// True once the id of the best bow the player owns reaches the current rush level's threshold.
    /// </summary>
    protected override bool IsEquipOverThreshold()
    {
        if (EquipDataManager.GetBestOwnedEquip(EquipType.bow).id
            >=RushDataManager.GetCurRushData().threshold){
            return true;
        }
        return false;
    }
}
