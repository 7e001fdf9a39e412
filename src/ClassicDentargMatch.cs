/*
 * Tracks per-level results in the classic mode and drives the AI opponent there: it loads and
 * saves win, streak and evaluate statistics, derives a minimum evaluate for each AI tier and rolls
 * the AI's shot scores and behaviour. The class is used as a single shared object. ReadConf must
 * run before InitData, because InitData and CalAiEvaluate read aiMatchDatas. A match runs
 * ResetAiData first, which sets curGameLev and counts the play. Then AddArrowCount and
 * evaluateRecord fill during play, and BalanceEvaluate or BalanceEvaluateWhenExit closes the
 * match. Every statistic list is indexed by curGameLev - 1 and is written back through
 * PlayerPrefsX after each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClassicDentargMatch:GameDentargBase
{
    /// <summary>
    /// Shared object created on the first GetInstance call. The protected constructor keeps outside
    /// code from making a second one.
    /// </summary>
    private static ClassicDentargMatch instance;
    protected ClassicDentargMatch()
    {
    }

    /// <summary>
    /// Creates the object on the first call and returns that same object on every later call.
    /// </summary>
    public static ClassicDentargMatch GetInstance()
    {
        if (instance == null){
            instance = new ClassicDentargMatch();
        }
        return instance;
    }
	/// <summary>
	/// Loads the per-level AI tier table. InitData depends on it, so this has to run first.
	/// </summary>
	public void ReadConf()
	{
        aiMatchDatas = JsonUtil.ParseClassicAiMatchADatas();
    }
    
    /// <summary>
    /// Works out each tier's minEvaluate, then loads the stored statistics. Each list constructed
    /// here is replaced at once by the list PlayerPrefsX returns.
    /// </summary>
    public override void InitData()
    {
        CalAiEvaluate();
        bestEvaluate = new List<int>();
        bestEvaluate = PlayerPrefsX.GetIntList("bestClassicEvaluates");
        bestLev = new List<int>();
        bestLev = PlayerPrefsX.GetIntList("bestClassicLevs");
        avgEvaluate = new List<int>();
        avgEvaluate = PlayerPrefsX.GetIntList("avgClassicEvaluates");
        avgEvaluateCount = new List<int>();
        avgEvaluateCount = PlayerPrefsX.GetIntList("avgClassicEvaluateCount");
        winRate = new List<float>();
        winRate = PlayerPrefsX.GetFloatList("classicwinRates");
        playCount = new List<int>();
        playCount = PlayerPrefsX.GetIntList("ClassicLevPlayCounts");
        winCount = new List<int>();
        winCount = PlayerPrefsX.GetIntList("ClassicLevWinCounts");
        winStreak = new List<int>();
        winStreak = PlayerPrefsX.GetIntList("ClassicLevwinStreaks");
        lastLev = new List<int>();
        lastLev = PlayerPrefsX.GetIntList("ClassicLastLevs");
        lastRematchNames = new List<string>();

        // The stored best-evaluate list's length is the only check made against the configured
        // level count. On a mismatch, the cleared lists get one entry per level (level fields
        // start at 1, the rest at 0) and are saved, so every later curGameLev - 1 index lands
        // inside the lists.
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
            PlayerPrefsX.SetIntList("bestClassicEvaluates", bestEvaluate);
            PlayerPrefsX.SetIntList("bestClassicLevs", bestLev);
            PlayerPrefsX.SetIntList("avgClassicEvaluates", avgEvaluate);
            PlayerPrefsX.SetIntList("avgClassicEvaluateCount", avgEvaluateCount);
            PlayerPrefsX.SetFloatList("classicwinRates", winRate);
            PlayerPrefsX.SetIntList("ClassicLevPlayCounts", playCount);
            PlayerPrefsX.SetIntList("ClassicLevWinCounts", winCount);
            PlayerPrefsX.SetIntList("ClassicLevwinStreaks", winStreak);
            PlayerPrefsX.SetIntList("ClassicLastLevs", lastLev);
        }
    }

    /// <summary>
    /// Prepare comes first because it sets curGameLev, which AddPlayCount inside ResetAiGameData
    /// uses as its index.
    /// </summary>
    public override void ResetAiData()
    {
        ResetAiPrepareData();
        ResetAiGameData();
    }

    public override void ResetAiPrepareData()
    {
        // curGameLev is 1-based. Level 1 maps to list index 0 in every statistic list.
        curGameLev = ClassicDataManager.curLevel;
        ResetAiMatch();
    }

    public override void ResetAiGameData()
    {
        // The play is counted when the match starts, so winRate's denominator already includes the
        // match being played.
        ClassicDataManager.GeneralCurChildLevel();
        GetInstance().AddPlayCount();
        arrowCount = 0;
        // Starts a fresh list for this match. BalanceEvaluate sums it, and arrowCount is its
        // divisor.
        evaluateRecord = new List<int>();
    }

    /// <summary>
    /// Writes lastLev under the same key that UpdateLastAiLev and ResetAiMatch use.
    /// </summary>
    protected override void SaveLastLevs()
    {
        PlayerPrefsX.SetIntList("ClassicLastLevs", lastLev);
    }

    public void AddArrowCount()
    {
        arrowCount++;
    }

    public override void ResetAiMatch()
    {
        // The base class may change lastLev, so the list is saved after the base call returns.
        base.ResetAiMatch();
        PlayerPrefsX.SetIntList("ClassicLastLevs", lastLev);
    }

    /// <summary>
    /// Int Random.Range excludes its maximum, so baseNum is 0–99 and 85% of matches stay normal. If
    /// the AI wins, the other 15% splits 1/8 provocation, 1/8 provocation ahead and 6/8 normal,
    /// about 1.9% of matches for each provocation. If the AI loses, half of the 15% (7.5%) becomes
    /// giving up.
    /// </summary>
    protected override void GeneralAiBehavio(bool isAiWin)
    {
        int baseNum = UnityEngine.Random.Range(0, 100);
        if (baseNum < 85){
            behavio = AiBehavior.normal;
            return;
        }

        if(isAiWin){
            int randNum = UnityEngine.Random.Range(0, 8);
            if (randNum == 0){
                behavio = AiBehavior.winWithProvocation;
            }
            else if (randNum == 3){
                behavio = AiBehavior.winWithProvocationAhead;
            }
            else{
                behavio = AiBehavior.normal;
            }
        }
        else{
            int randNum = UnityEngine.Random.Range(0, 2);
            if (randNum == 0){
                behavio = AiBehavior.loseGiveUp;
            }
            else{
                behavio = AiBehavior.normal;
            }
        }
    }

    public AiBehavior GetAiBehavior()
    {
        return behavio;
    }

    /// <summary>
    /// Example: evaluateRecord {9, 8, 10} over arrowCount 3 gives 27 * 100 / 3 = 900. That value
    /// feeds the best and average checks, and the best-level check only when the player won.
    /// </summary>
    public override void BalanceEvaluate(bool result, bool isUpdateBestEvaluate = true)
    {
        int totalEvaluate = 0;
        for (int i = 0; i < evaluateRecord.Count; i++){
            totalEvaluate += evaluateRecord[i];
        }
        // Integer division, so the per-arrow average is truncated. For instance, 28 * 100 / 3 =
        // 933.
        int finalEvaluate = totalEvaluate * 100 / arrowCount;
        if (isUpdateBestEvaluate){
            CheckBestClassicEvaluate(finalEvaluate);
        }
        UpdateAvgClassicEvaluate(finalEvaluate);

        if (result){
            CheckBestClassicLev(curAiLev, finalEvaluate);
        }
        UpdatePlayWin(result);
    }

    /// <summary>
    /// Leaving a match counts as a loss for streak and win rate. Best and average evaluates are
    /// left as they are.
    /// </summary>
    public override void BalanceEvaluateWhenExit()
    {
        UpdatePlayWin(false);
    }

    protected override void UpdateLastAiLev(int newLev, int id)
    {
        // id is 1-based like curGameLev.
        lastLev[id-1] = newLev;
        PlayerPrefsX.SetIntList("ClassicLastLevs", lastLev);
    }

    /// <summary>
    /// Compares the id of the best bow the player owns against the current classic level's
    /// threshold. Reaching the threshold counts as over.
    /// </summary>
    protected override bool IsEquipOverThreshold()
    {
        if (EquipDataManager.GetBestOwnedEquip(EquipType.bow).id
            >=ClassicDataManager.GetCurClassicData().threshold){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the evaluate only when it is strictly higher than the level's stored best. Returns
    /// whether it did.
    /// </summary>
    public bool CheckBestClassicEvaluate(int newEvaluate)
    {
        if (newEvaluate > bestEvaluate[curGameLev-1]){
            bestEvaluate[curGameLev-1] = newEvaluate;
            PlayerPrefsX.SetIntList("bestClassicEvaluates", bestEvaluate);
            return true;
        }
        return false;
    }

    public void UpdateAvgClassicEvaluate(int newEvaluate)
    {
        // Rejects a result below 40% of the current average. The check applies only when the
        // average list has more than three entries.
        if (newEvaluate < avgEvaluate[curGameLev - 1] * 0.4f && avgEvaluate.Count > 3){
            return;
        }

        // The count is capped at avgEvaluateTotal - 1, so the average behaves like a window of at
        // most avgEvaluateTotal results. Each new result then weighs at least 1/avgEvaluateTotal.
        int count = avgEvaluateCount[curGameLev - 1];
        if (count >= GameConfig.avgEvaluateTotal){
            count = GameConfig.avgEvaluateTotal-1;
        }
        // All operands are int, so the division truncates before the float assignment. Example:
        // average 500, count 2, new result 800 gives (1000 + 800) / 3 = 600, and the count becomes
        // 3.
        float finalValue = (avgEvaluate[curGameLev - 1] * count + newEvaluate)/(count + 1);
        avgEvaluate[curGameLev - 1] = (int)finalValue;
        avgEvaluateCount[curGameLev - 1]=count+1;
        PlayerPrefsX.SetIntList("avgClassicEvaluates", avgEvaluate);

        PlayerPrefsX.SetIntList("avgClassicEvaluateCount", avgEvaluateCount);
    }

    public void AddPlayCount()
    {
        playCount[curGameLev - 1] ++;
        PlayerPrefsX.SetIntList("ClassicLevPlayCounts", playCount);
    }

    /// <summary>
    /// winStreak keeps its sign as the streak type: positive is consecutive wins, negative is
    /// consecutive losses. A win after -2 sets 1, and a loss after 3 sets -1.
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
            PlayerPrefsX.SetIntList("ClassicLevWinCounts", winCount);
        }else{
            if (winStreak[curGameLev - 1] <= 0){
                winStreak[curGameLev - 1]--;
            }else{
                winStreak[curGameLev - 1] = -1;
            }
        }

        // Wins divided by plays for this level. Example: 3 wins over 4 plays stores 0.75. Plays
        // are counted at match start, so an unfinished match lowers the rate.
        winRate[curGameLev - 1] = Mathf.Floor(winCount[curGameLev - 1]) / Mathf.Floor(playCount[curGameLev - 1]);
        
        PlayerPrefsX.SetFloatList("classicwinRates", winRate);

        PlayerPrefsX.SetIntList("ClassicLevwinStreaks", winStreak);
    }

    /// <summary>
    /// Records a new best AI tier only when it beats the stored one and the evaluate meets the
    /// minEvaluate of tier curAiLev. BalanceEvaluate passes curAiLev as newLev.
    /// </summary>
    public bool CheckBestClassicLev(int newLev, int curEvaluate)
    {
        DentargAiData levData = aiMatchDatas[curGameLev-1];
        if (newLev > bestLev[curGameLev-1] && curEvaluate >= levData.matchData[curAiLev-1].minEvaluate){
            bestLev[curGameLev-1] = newLev;
            PlayerPrefsX.SetIntList("bestClassicLevs", bestLev);
            return true;
        }
        else{
            return false;
        }
    }

    /// <summary>
    /// For each level, every AI tier gets a minEvaluate. The tier's score uses 65% of minScore and
    /// 35% of maxScore, measured against the level's second round (roundDatas[1]). Example: scores
    /// 8 and 10 give 5.2 + 3.5 = 8.7.
    /// </summary>
    protected override void CalAiEvaluate()
    {
        for (int i = 0; i < aiMatchDatas.Count; i++){
            ClassicSoloData classicSoloData = ClassicDataManager.GetClassicData(i+1);
            ClassicRoundData roundData = classicSoloData.roundDatas[1];

            for (int j = 0; j < aiMatchDatas[i].matchData.Count; j++){
                GameAiMatch gameAiMatch = aiMatchDatas[i].matchData[j];
                float score = gameAiMatch.minScore * 0.65f +
                    gameAiMatch.maxScore * 0.35f;
                // Wind is the midpoint of that round's wind range. Distance comes from distBridle,
                // and move, interval and time are passed as zero.
                gameAiMatch.minEvaluate = CalAiLevEvaluate(score, (roundData.minWind + roundData.maxWind) * 0.5f,
                                                           roundData.distBridle, 0f, 0f, 0f);
            }
        }
    }

    /// <summary>
    /// value = score * (1 + 0.1 * wind) * (1 + 0.3 * (distance - 10) / 10) * 100. Example: score
    /// 8.7, wind 2, distance 20 gives 8.7 * 1.2 * 1.3 * 100 = 1357.2, which truncates to 1357.
    /// </summary>
    protected override int CalAiLevEvaluate(float score, float wind, float distance, float move, float shootInterval = 0,
                                          float totoalTime = 0)
    {
        float windWeight = 0.1f;
        float distaceWeight = 0.3f;
        float avgDistance = 10;
        float moveCoefficient = 0;

        // The coefficient is fixed at 1, so move has no effect. shootInterval and totoalTime are
        // not read in this mode.
        moveCoefficient = 1;
        float value = score * (1 + windWeight * wind) * (1 + distaceWeight * (distance - avgDistance) / avgDistance) *
            moveCoefficient * 100;
        return (int)value;
    }

    /// <summary>
    /// Rolls one AI arrow within the current tier's score range, with isWin choosing the outcome
    /// branch.
    /// </summary>
    public override float CalAiOneShootResult()
    {
        DentargAiData levData = aiMatchDatas[curGameLev-1];
        GameAiMatch aiMatchData = levData.matchData[curAiLev-1];
        float result = 0;
        //胜利
        if (isWin){
            result = UnityEngine.Random.Range(aiMatchData.minScore, aiMatchData.maxScore);
            // Above 10, one roll in ten (roll == 1 out of 0–9) takes 0.5–1 off, so a winning AI
            // still misses the top now and then.
            if (result > 10){
                int roll = UnityEngine.Random.Range(0, 10);
                if (roll == 1){
                    result -= UnityEngine.Random.Range(0.5f, 1f);
                }
            }
        }
        //输了
        else{
            result = UnityEngine.Random.Range(aiMatchData.minScore, aiMatchData.maxScore);
            // Within 1 of the tier's maxScore, one roll in four takes 0.7–2 off. A losing AI
            // rarely lands its best shots.
            if (result > aiMatchData.maxScore - 1){
                int roll = UnityEngine.Random.Range(0, 4);
                if (roll == 1){
                    float increment = UnityEngine.Random.Range(0.7f, 2f);
                    result -= increment;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Rolls an AI score for a deciding shot. A winning AI gets at least 10.2 and at most 10.95,
    /// raised from the tier's minScore. A losing AI gets the plain tier range.
    /// </summary>
    public float CalAiDecvShootResult()
    {
        DentargAiData levData = aiMatchDatas[curGameLev-1];
        GameAiMatch aiMatchData = levData.matchData[curAiLev-1];
        float result = 0;
        //胜利
        if (isWin){
            float minValue = aiMatchData.minScore;
            if (minValue < 10.2f){
                minValue = 10.2f;
            }
            result = UnityEngine.Random.Range(minValue, 10.95f);
        }
        //输了
        else{
            result = UnityEngine.Random.Range(aiMatchData.minScore, aiMatchData.maxScore);
        }

        return result;
    }

}
