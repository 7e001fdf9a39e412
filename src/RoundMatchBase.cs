/*
 * Keeps per-level round-match statistics in lists indexed by level minus one, persists them with
 * PlayerPrefsX, and sets up the AI for each game through a shared instance that
 * WinRateStrategyBase also reads. ReadConf must load aiMatchDatas before InitData, which sizes
 * every list from it and may clear win statistics after a stored interval. Each game runs
 * ResetAiPrepareData, which fixes expectResult, and then ResetAiGameData, which builds the AI
 * strategy from that result and counts the play. During play RecordEvaluate gathers scores, and
 * BalanceEvaluate folds their sum into the level average and records the win or loss.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class RoundMatchBase : GameAiMatchBase {

	/// <summary>
	/// Scores of the current game, kept in ascending order by RecordEvaluate and replaced with an
	/// empty list by ResetAiGameData.
	/// </summary>
	protected List<int> evaluateRecord;
	protected int arrowCount;
	/// <summary>
	/// Rolling average game score per level; avgEvaluateCount holds how many games it weighs,
	/// capped at GameConfig.avgEvaluateTotal.
	/// </summary>
	protected List<int> avgEvaluate;
	protected List<int> avgEvaluateCount;
	protected List<ScoreAiLevData> aiMatchDatas;

	protected int curPlayerAvgScore;
	protected int avgCount;
	protected int curPlayerSkillScore;
	protected bool isPlayerFault;
    private int faultType = -1;
    /// <summary>
    /// 刷新一下胜率
    /// </summary>
    protected string lastWinRateRefreshTime = string.Empty;
    /// <summary>
    /// 下一次设置的刷新时间间隔,单位是天
    /// </summary>
    protected int newWinRateRefreshAdd = 1;

    /// <summary>
    /// Set by CheckFirstPlayInThisLev and read by ShouldAiWinOrLose through the shared instance.
    /// </summary>
    public bool isFirstGame = false;
    public RoundExpectResult expectResult;

    private static RoundMatchBase instance = null;
    protected RoundAiStrategyBase aiStrategy;
    protected WinRateStrategyBase winRateStrategy;

    public TargetAndScore targetAndScore;

    /// <summary>
    /// Arrow the AI must miss this game, taken from the strategy's GetAiMustFailedArrow; -1 means
    /// none.
    /// </summary>
    public int aiMustFailedArrow = -1;
    protected int curPlayerTargetIndex;
    protected int curRivalTargetIndex;
	protected RoundMatchBase(){ }

	/// <summary>
	/// Created on first call; the field is private and assigned only here, so the shared instance
	/// is always a plain RoundMatchBase.
	/// </summary>
	public static RoundMatchBase GetInstance(){
		if (instance == null) {
			instance = new RoundMatchBase();
		}
		return instance;
	}

    public RoundAiStrategyBase GetAiStrategy()
    {
        return aiStrategy;
    }

    public virtual AiFaultType GetFaultType()
    {
        return aiStrategy.GetFaultType();
    }

	public void ReadConf(){
		aiMatchDatas = JsonUtil.ParseRoundAiMatchADatas();


	}
    /// <summary>
    /// 初始化算法匹配的数据
    /// </summary>
	public virtual void InitData(){
		
		avgEvaluate = new List<int> ();
		avgEvaluate = PlayerPrefsX.GetIntList ("avgRoundEvaluates");
		avgEvaluateCount = new List<int> ();
		avgEvaluateCount = PlayerPrefsX.GetIntList ("avgRoundEvaluateCount");
		winRate = new List<float> ();
		winRate = PlayerPrefsX.GetFloatList("RoundwinRates");
		playCount = new List<int> ();
		playCount = PlayerPrefsX.GetIntList ("RoundLevPlayCounts");
		winCount = new List<int> ();
        winCount = PlayerPrefsX.GetIntList("RoundLevWinCounts");
		winStreak = new List<int>();
        winStreak = PlayerPrefsX.GetIntList("RoundLevwinStreaks");
		lastRematchNames = new List<string> ();	
		// Only the average list's length is compared with the configured level count; on a
		// mismatch all six lists are rebuilt with one zero per level and saved.
		if (avgEvaluate.Count != aiMatchDatas.Count) {
			avgEvaluate.Clear ();
			avgEvaluateCount.Clear ();
			winRate.Clear ();
			playCount.Clear ();
			winCount.Clear ();
			winStreak.Clear ();
			for (int i=0; i<aiMatchDatas.Count; i++) {
				avgEvaluate.Add (0);
				avgEvaluateCount.Add (0);
				winRate.Add (0);
				playCount.Add (0);
				winCount.Add (0);
				winStreak.Add (0);
			}
			PlayerPrefsX.SetIntList ("avgRoundEvaluates", avgEvaluate);
			PlayerPrefsX.SetIntList ("avgRoundEvaluateCount", avgEvaluateCount);
			PlayerPrefsX.SetFloatList ("RoundwinRates", winRate);
			PlayerPrefsX.SetIntList ("RoundLevPlayCounts", playCount);
			PlayerPrefsX.SetIntList ("RoundLevWinCounts", winCount);
			PlayerPrefsX.SetIntList ("RoundLevwinStreaks", winStreak);
		}
		CheckWinRateRefresh ();
	}

	public ScoreAiLevData GetCurAiMatchData(){
		// Levels are numbered from 1, so level n reads index n-1; every per-level list in this
		// class follows the same rule.
		return aiMatchDatas [curGameLev - 1];
	}

	public int GetCurLevelAvgScore(){
		return avgEvaluate [curGameLev - 1];
	}

    protected override void CheckWinRateRefresh()
    {
        lastWinRateRefreshTime = PlayerPrefs.GetString("lstRdWinRateRfrTm", string.Empty);
        // The interval is kept in days and defaults to 7 when none has been saved.
        newWinRateRefreshAdd = PlayerPrefs.GetInt("newRdWinRateRfrAdd", 7);
        if (lastWinRateRefreshTime == string.Empty)
        {
            lastWinRateRefreshTime = DateTime.Now.ToString();
            PlayerPrefs.SetString("lstRdWinRateRfrTm", lastWinRateRefreshTime);
            PlayerPrefs.SetInt("newRdWinRateRfrAdd", newWinRateRefreshAdd);
            PlayerPrefs.Save();
        }
        else
        {
            // Once a time is stored, no reset is considered until the round play count exceeds 7.
            if (GameDataManager.roundPlayCount <= 7)
            {
                return;
            }
            // Days converted to seconds: 7 days gives 604800.
            float lstCompareRefresh = (float)(newWinRateRefreshAdd * 1.0f * 3600 * 24);
            // The time string is written with DateTime.ToString and read back with
            // DateTime.TryParse, both using the current culture, so a culture change between the
            // two can make the parse fail; the current time is then stamped instead.
            DateTime lastRefresh;
            if (!DateTime.TryParse(lastWinRateRefreshTime, out lastRefresh))
            {
                lastWinRateRefreshTime = DateTime.Now.ToString();
                PlayerPrefs.SetString("lstRdWinRateRfrTm", lastWinRateRefreshTime);
                PlayerPrefs.Save();
                return;
            }
            TimeSpan endRefreshTime = DateTime.Now - lastRefresh;
            if ((float)endRefreshTime.TotalSeconds >= lstCompareRefresh)
            {
                // After the full reset the stored time is restamped, so the next reset waits for
                // another interval.
                ResetWinRateData();
                lastWinRateRefreshTime = DateTime.Now.ToString();
                PlayerPrefs.SetString("lstRdWinRateRfrTm", lastWinRateRefreshTime);
                PlayerPrefs.Save();
            }
        } 
       
    }

    protected void ResetWinRateData()
    {
        // Clears win statistics for every level but leaves the average scores and their counts
        // untouched.
        for (int i = 0; i < playCount.Count; i++)
        {
            winRate[i] = 0.0f;
            playCount[i] = 0;
            winCount[i] = 0;
            winStreak[i] = 0;
        }

        PlayerPrefsX.SetFloatList("RoundwinRates", winRate);
        PlayerPrefsX.SetIntList("RoundLevPlayCounts", playCount);
        PlayerPrefsX.SetIntList("RoundLevWinCounts", winCount);
        PlayerPrefsX.SetIntList("RoundLevwinStreaks", winStreak);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// Resets one 1-based level, restamps the refresh time and draws a new interval of 7 to 9 days,
    /// since Random.Range excludes 10.
    /// </summary>
    protected void ResetLevWinRateDate(int lev)
    {
        winRate[lev - 1] = 0.0f;
        playCount[lev - 1] = 0;
        winCount[lev - 1] = 0;
        winStreak[lev - 1] = 0;

        PlayerPrefsX.SetFloatList("RoundwinRates", winRate);
        PlayerPrefsX.SetIntList("RoundLevPlayCounts", playCount);
        PlayerPrefsX.SetIntList("RoundLevWinCounts", winCount);
        PlayerPrefsX.SetIntList("RoundLevwinStreaks", winStreak);

        lastWinRateRefreshTime = System.DateTime.Now.ToString();
        newWinRateRefreshAdd = UnityEngine.Random.Range(7, 10);
        PlayerPrefs.SetString("lstRdWinRateRfrTm", lastWinRateRefreshTime);
        PlayerPrefs.SetInt("newRdWinRateRfrAdd", newWinRateRefreshAdd);
        PlayerPrefs.Save();
    }

    public virtual void ResetAiPrepareData()
    {
        curGameLev = RoundDataManager.curLevel;
        aiMustFailedArrow = -1;
        RoundDataManager.gameResult = GameResult.fail;
        // Must run before the strategy decides, because ShouldAiWinOrLose reads isFirstGame.
        CheckFirstPlayInThisLev();
        GeneralWinRateStrategy();
        expectResult = winRateStrategy.MatchAiForThisGame();
    }

    public virtual void ResetAiGameData()
    {
        // Needs ResetAiPrepareData first: ResetAiMatch hands expectResult to the strategy built
        // here, and AddPlayCount indexes by curGameLev.
        RoundDataManager.GeneralCurChildLevel ();
        GeneralAiRuleStrategy ();
        ResetAiMatch ();
        // The play is counted at the start of the game, so the later division in UpdatePlayWin
        // already includes it.
        GetInstance ().AddPlayCount ();
        arrowCount = 0;
        evaluateRecord = new List<int>();
        curPlayerAvgScore = 0;
        avgCount = 0;
        curPlayerSkillScore = 0;
    }

    public virtual void ResetAiData()
    {
        ResetAiPrepareData();
        ResetAiGameData();
    }

    protected void GeneralWinRateStrategy()
    {
        winRateStrategy = new WinRateStrategyBase();
    }
    protected void GeneralAiRuleStrategy()
    {
        // The strategy follows the target family of the current level's bridle move type; families
        // without their own branch get NormalRoundAiStrategy.
        TargetFamily targetFamily = TargetsControl.GetTargetFamily(
            RoundDataManager.GetCurRoundLevelData().bridleMoveType);
        if(targetFamily == TargetFamily.classic)
        {
            // Level 1 of the classic family has its own three-arrow strategy.
            if(RoundDataManager.curLevel == 1)
            {
                aiStrategy = new ClassicThreeArrowAiStrategy();
            }
            else
            {
                aiStrategy = new NormalRoundAiStrategy();
            }

        }else if(targetFamily == TargetFamily.people)
        {
            aiStrategy = new PeopleRoundAiStrategy();
        }else if(targetFamily == TargetFamily.bingo)
        {
            aiStrategy = new BingoAiStrategy();
        }else if(targetFamily == TargetFamily.fruit)
        {
            aiStrategy = new FruitAiStrategy();
        }
        else
        {
            aiStrategy = new NormalRoundAiStrategy();
        }
        aiStrategy.Init();
        
    }

	public int GetEvaluteRecord(int index){
		return evaluateRecord [index];
	}

    public  void SetPlayerCurTarget(int paramIndex)
    { 
        curPlayerTargetIndex = paramIndex;
    }
    public void SetRivalCurTarget(int paramIndex)
    {  
        curRivalTargetIndex = paramIndex;
    }
    public int GetPlayerCurTarget(int paramIndex)
    {
        return curPlayerTargetIndex;
    }
    public int GetRivalCurTarget(int paramIndex)
    {
        return curRivalTargetIndex;
    }

    public int GetEvaluteRecordCount(){
		return evaluateRecord.Count;
	}
		
	public void AddPlayCount(){ 
		playCount [curGameLev-1]++;
        PlayerPrefsX.SetIntList("RoundLevPlayCounts", playCount);
    }

    public void ResetAiMatch()
    {
        GeneralAiCharacter();
        MatchAiForThisGame();
        CalAiStatus();

    }

    protected void MatchAiForThisGame()
    {
        aiMustFailedArrow = aiStrategy.GetAiMustFailedArrow(expectResult);
    }

    protected bool CheckFirstPlayInThisLev()
    {
        isFirstGame = false;
        if (GameDataManager.roundPlayCount <=0)
        {
            isFirstGame = true;
            return true;
        }
        return false;
    }
    public bool IsExpectWin()
    {
        return winRateStrategy.IsExpectWin(expectResult);
    }

    protected void CalAiStatus()
    {
        // Random.Range(0, 100) yields 0 to 99, so drop and quitEarly each have a 1% chance and
        // normal the other 98%.
        int result = UnityEngine.Random.Range(0, 100);
        if (result == 99)
        {
            matchStatus = AiMatchStatus.drop;
        }
        else if (result == 98)
        {
            matchStatus = AiMatchStatus.quitEarly;
        }
        else
        {
            matchStatus = AiMatchStatus.normal;
        }

    }
    public bool IsOppotentNew(string name)
    {
        // Only the last five names added by GeneralCountry are held here.
        if (lastRematchNames.IndexOf(name) < 0)
        {
            return true;
        }
        return false;
    }
	public virtual void GeneralCountry(string name){ 
		if (IsOppotentNew (name)) {
            // A repeat opponent among those five keeps the previous countryIndex; a new one draws
            // a country and is appended, dropping the oldest once five are held.
            countryIndex = UnityEngine.Random.Range(0, CountryManager.GetCountryCount());
            if (lastRematchNames.Count < 5) {
				lastRematchNames.Add (name);
			} else {
				lastRematchNames.RemoveAt (0);
				lastRematchNames.Add (name);
			}
		}
	}

    public ScoreAiLevData GetAiMatchData(int lev)
    {
       return aiMatchDatas[lev - 1];
    }

    public int GetAiMatchDataCount()
    {
        return aiMatchDatas.Count;
    }

	public int CalPlayAvgLev(int gameLev){ 
		// Starts at 1 and adds one for each matchData entry, in order, whose minScore the level
		// average reaches, stopping at the first it misses; the result is clamped to the entry
		// count and raised from 1 to 2. With minScores 0, 100, 200 and an average of 150, two
		// entries pass, giving 3.
		int avgPlayLev=1;
	    ScoreAiLevData lev = aiMatchDatas[gameLev - 1];
        for (int i=0;i<lev.matchData.Count;i++){ 
			if (avgEvaluate [gameLev - 1] < lev.matchData [i].minScore) {
				break;
			}else{
				avgPlayLev += 1;
			}		
		}
		if (avgPlayLev > lev.matchData.Count) {
			avgPlayLev = lev.matchData.Count;
		} else if(avgPlayLev==1){
			avgPlayLev = 2;
		}
		return avgPlayLev;
	}

	public float CalPlayerWinRate(int avgPlayLev){
        // The IAP-enough check and the hold-this-level check both lead to CalWinRateWhenIapEnough;
        // only when both fail is the normal rate used.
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
	        
	public virtual void BalanceEvaluate(bool result, bool isUpdateAvg = true){ 
		int fianlEvaluate = 0;
        // The sum of all recorded scores, not their mean, is the game's evaluation; with
        // isUpdateAvg false or no scores the average stays as it is, but the win or loss is still
        // recorded.
        if (isUpdateAvg && evaluateRecord.Count > 0)
        {
            for (int i = 0; i < evaluateRecord.Count; i++)
            {
                fianlEvaluate += evaluateRecord[i];
            }
            UpdateAvgRoundEvaluate(fianlEvaluate);

        }
        UpdatePlayWin(result);
	}
    protected virtual bool IsEquipOverThreshold()
    {
        return false;
    }
	public void RecordEvaluate(int score){ 
		// Keeps the list ascending by inserting before the first equal or larger score: with 3 and
		// 7 recorded, 5 gives 3, 5, 7.
		for (int i=0;i<evaluateRecord.Count;i++){ 
			if (score <= evaluateRecord [i]) {
				evaluateRecord.Insert (i, score);
				return;
			}
		}
            evaluateRecord.Add (score);
        }
		
	public void UpdateAvgRoundEvaluate(int newEvaluate){ 
		// A game below 30% of the current average is ignored, but only when more than three levels
		// are configured, since the count tested is the list length, not the games played.
		if (newEvaluate < avgEvaluate [curGameLev - 1] * 0.3f && avgEvaluate.Count>3) {
			return;
		}
		int market = avgEvaluateCount [curGameLev - 1];
		// Integer running mean: average 100 over 4 games plus a new 150 gives (400 + 150) / 5 =
		// 110. Once the count hits its cap, each new game keeps the same weight, so older games
		// fade.
		avgEvaluate[curGameLev-1] = (avgEvaluate[curGameLev-1] * market + newEvaluate) / (market + 1);
		avgEvaluateCount[curGameLev-1] = market + 1;
		if (avgEvaluateCount [curGameLev - 1] > GameConfig.avgEvaluateTotal) {
			avgEvaluateCount [curGameLev - 1] = GameConfig.avgEvaluateTotal;
		}
        PlayerPrefsX.SetIntList("avgRoundEvaluates", avgEvaluate);
        PlayerPrefsX.SetIntList("avgRoundEvaluateCount", avgEvaluateCount);
	}
	
	public void UpdatePlayWin(bool result){
		if (result) {
			// The streak is positive for consecutive wins and negative for consecutive losses; a
			// result that breaks a streak restarts it at 1 or -1.
			if (winStreak [curGameLev - 1] >= 0) {
				winStreak [curGameLev - 1] += 1;
			} else {
				winStreak [curGameLev - 1] = 1;
			}
			winCount [curGameLev - 1] += 1;
            PlayerPrefsX.SetIntList("RoundLevWinCounts", winCount);
        } else {
			if (winStreak [curGameLev - 1] <=0) {
				winStreak [curGameLev - 1] -= 1;
			} else {
				winStreak [curGameLev - 1] = -1;
			}
		}
		// Floor only turns the counts into floats; with a play count of zero the float division
		// gives NaN or infinity rather than throwing.
		winRate[curGameLev-1] = Mathf.Floor (winCount[curGameLev-1]) / Mathf.Floor (playCount [curGameLev - 1]);
        PlayerPrefsX.SetFloatList("RoundwinRates", winRate);
        PlayerPrefsX.SetIntList("RoundLevwinStreaks", winStreak);
	}

	public void BalanceEvaluateWhenExit(){
		// Leaving the game counts as a loss and does not touch the average score.
		UpdatePlayWin (false);
	}

    public float CalAiOneShootResult()
    {
        // The full result stays in targetAndScore for callers that need the target; only the exact
        // score is returned.
        targetAndScore = aiStrategy.CalAiOneShootResult();
        return  targetAndScore.exactScore;
    }

    public float CalExtraTimeResult()
    {
        targetAndScore = aiStrategy.CalExtraTimeResult();
        return targetAndScore.exactScore;
    }
}
