/*
 * Holds the rush mode's static configuration and match state. It loads rush configs, AI difficulty
 * rows and level variants from JSON, and groups the variants by 1-based stage. It adds up both
 * sides' scores, tracks win and loss streaks in PlayerPrefs, and simulates the AI opponent's shot
 * scores and shot timing from the AI row selected by curAiLev.
 */
using System.Collections.Generic;
using UnityEngine;

public class RushData
{
	public int id;
	public int scene = 2;
	public int stage = 2;
	public int reward;
	public int exp;
	public int fee;
	public string mapPath;
	public int minOnline;
	public int maxOnline;
	public int self;
	public int threshold = -1;
	public float totalTime = 45f;

	public float distBridle;
	public float minWind;
	public float maxWind;
	public float diffcult;
	public Vector3 partiOffset;
	public string umengID;
}

[System.Serializable]
public class RushLevData
{
	public int id;
	public int scene = 1;
	public float minWind;
	public float maxWind;
	public float distBridle;
	public TargetType bridleMoveType;
	public float bridleMoveCycle;
	public float degreeOfDifficulty;
	public string umengID = string.Empty;
	public int isDifficult;
	public int stage;
}

public class RushDataManager {

	public static bool isRushDataLoaded = false;

	static List<RushData> rushDatas = new List<RushData>();
	public static int curLevel = 1;
	public static int arrowCount = 0;
	public static int selfScore = 0;
	public static int otherScore = 0;
	public static GameResult gameResult = GameResult.fail;
	public static float rushLastTime = 0f;
	public static int lastGameLev = 1;

	/* AI难度配置 */
	static List<GameAiMatch> rushAiMatchDatas = new List<GameAiMatch>();

	/// <summary>
	/// 1-based row into rushAiMatchDatas, used by every AI calculation here.
	/// </summary>
	static int curAiLev = 1;
	/*连续胜负场数*/
	public static int continuityRushWin = 0;
	public static int continuityRushLose = 0;





	static List<RushLevData> rushLevDatas = new List<RushLevData>();
	/// <summary>
	/// The outer index is stage minus 1; the inner values are indexes into rushLevDatas.
	/// </summary>
	public static List<List<int>> rushLevDataGroupByStage = new List<List<int>>();
	public static RushLevData curLevelData = null;


	/* 初始化狂欢大乱斗 */
	public static void Init()
	{
		lastGameLev = GetLastPlayIndex();
	}

	/// <summary>
	/// Same scan as in round mode, except unlock is checked for stage a+2, one ahead of the rush
	/// level, so rush level 1 needs stage 2 unlocked.
	/// </summary>
	public static int GetLastPlayIndex(){
		int index = 1;
		for(int a=0;a < GetRushDatas().Count;a++){
			if(GameDataManager.gold >=  GetRushData(a + 1).fee  && GameDataManager.IsMutiStageUnlock(a + 2) == true){
				index = a + 1;
			}
			else{
				break; //超出范围 从左向右消除隔断
			}
		}
		return index;
	}


	public static void TestRoundData(GameResult result)
	{
		gameResult = result;
		GameDataManager.userId = 123;
		GameDataManager.showUserId = "palyer123";
		GameDataManager.otherId = 456;
		GameDataManager.otherShowUserId = "player456";
		if(result == GameResult.win)
		{
			selfScore = 50;
			otherScore = 45;
		}
		else if(result == GameResult.fail)
		{
			selfScore = 45;
			otherScore = 50;
		}
		else
		{
			selfScore = 50;
			otherScore = 50;
		}

	}

	public static void InitRushData()
	{
		gameResult = GameResult.fail;
		selfScore = 0;
		otherScore = 0;
		rushLastTime = 0f;
	}

	/*
	 * 读取关卡数据
	 */
	public static void ReadConf(){
		rushDatas = JsonUtil.parseRushSoloDatas();
		rushAiMatchDatas = JsonUtil.ParseRushAiMatchDatas();
		RushDentargMatch.GetInstance ().ReadConf ();

		rushLevDatas = JsonUtil.ParseRushLevDatas();
	}

	public static void LoadRushData(){
		// Runs only while isRushDataLoaded is false. ReadConf has to run first, or the buckets are
		// built from empty lists and never rebuilt.
		if (isRushDataLoaded == false) {
			//初始化 玩家联赛 和 匹配信息
			RushDentargMatch.GetInstance ().InitData ();
			ArrayRushLevDatas ();
			isRushDataLoaded = true;
		}
	}

	static void ArrayRushLevDatas()
	{
		rushLevDataGroupByStage = new List<List<int>>();
		for(int j =0; j < rushDatas.Count; j++)
		{
			rushLevDataGroupByStage.Add(new List<int> ());
		}
		for(int i=0;i<rushLevDatas.Count;i++)
		{
			// Stage is 1-based here, unlike round mode: stage 1 goes to bucket 0, and stages
			// outside 1..count are dropped.
			if(rushLevDatas[i].stage >= 1 &&  rushLevDatas[i].stage < rushDatas.Count + 1)
				rushLevDataGroupByStage [rushLevDatas [i].stage-1].Add (i);
		}
	}
	
	/*
	 * 获得关卡数
	 */
	public static int GetRushDataCount(){
		return rushDatas.Count;
	}
	
	/*
	 * 获得当前关卡
	 */
	public static RushData GetCurRushData()
	{
		if(rushDatas.Count == 0)
		{
			return null;
		}
		return rushDatas[curLevel - 1];
	}

	public static RushLevData GetCurRushLevelData()
	{
		return curLevelData;
	}

	/*
	 * 获得当前游戏的报名费
	 */
	public static int GetCurGameFee(){
		// Returns 0 before configs load. Doubling is capped at 3 (8x) and turned off above level
		// 4. Example: fee 50, samePlayCount 2 and level 3 give 200.
		if(rushDatas.Count == 0)
		{
			return 0;
		}
		int doublingCount = RushDentargMatch.GetInstance ().samePlayCount;
		int limitCount = 3;
		if(curLevel > 4){
			limitCount = 0;
		}
		if(doublingCount > limitCount){
			doublingCount = limitCount;
		}
		return rushDatas [curLevel - 1].fee * Mathf.RoundToInt (Mathf.Pow (2, doublingCount));
	}

	
	/*
	 * 获得不同id的关卡
	 */
	public static RushData GetRushData(int id)
	{
		// Ids are 1-based: id 1 is rushDatas[0].
		if(rushDatas.Count == 0 || id > rushDatas.Count)
		{
			return null;
		}
		return rushDatas[id - 1];
	}

	public static RushLevData GetRushLevelData(int lev){
		// Out-of-range levels fall back to the first variant, e.g. lev 0 returns rushLevDatas[0].
		if (lev <= 0 || lev > rushLevDatas.Count) {
			return rushLevDatas[0];
		}
		return rushLevDatas[lev - 1];
	}


	/*
	 * 记录分数
	 */
	public static void RecordScore(bool isSelf, int score)
	{
		// Unlike round mode, scores are not floored at 0.
		if(isSelf)
		{
			selfScore += score;
		}
		else
		{
			otherScore += score;
		}
	}
	
	
	/*
	 * 获取成绩
	 */
	public static int GetScore(bool isSlef)
	{
		if(isSlef)
		{
			return selfScore;
		}
		else
		{
			return otherScore;
		}
	}
	
	
	/*
	 * 计算游戏结果
	 */
	public static GameResult CalRushResult()
	{
		if (selfScore > otherScore)
		{
			return GameResult.win;
		}
		else if(selfScore < otherScore)
		{
			return GameResult.fail;
		}
		else
		{
			return GameResult.draw;
		}
	}

	
	public static List<RushData> GetRushDatas()
	{
		return rushDatas;
	}

	/*
	 * 获取连胜计算累积奖励
	*/
	static int GetContunuityAward(int count)
	{
		// There is no award under 2 wins. Counts 2 to 7 give (count-1)*50, so 2 gives 50 and 7
		// gives 300, and anything above 7 gives a flat 500.
		if (count < 2) {
			return 0;
		} else {
			if(count>7)
			{
				return 500;
			}
			else
			{
				return (count - 1) * 50;
			}
		}
	}

	/*
	 * 连胜(失败)计数
	 */
	public static void AddContinuityClassicCount(bool isWin){
		// A win resets the loss streak and a loss resets the win streak; both counts are saved on
		// every call.
		if (isWin) {
			continuityRushWin++;
			continuityRushLose = 0;
		} else {
			continuityRushLose++;
			continuityRushWin = 0;
		}
		PlayerPrefs.SetInt ("continuityRushWin", continuityRushWin);
		PlayerPrefs.SetInt ("continuityRushLose", continuityRushLose);
	}

	/*
	 * 计算ai的射击结果, 规则更改, 分正常和人为操作失误 
	 */
	public static int CalAiOneShootResult()
	{
		// Chooses between a normal shot and a low-scoring mistake shot, using the AI row's
		// normal-play probability.
		if (IsNormPlay ()) {
			return CalNormPalyResult();
		}
		return CalFaultPalyResult ();
	}

	// 正常操作概率时间
	private static bool IsNormPlay(){
		GameAiMatch gameAi = rushAiMatchDatas [curAiLev - 1];
		// normPlayProb is scaled by 100 and raised to at least 9. Random.Range(0, 100) gives 0..99
		// and the check uses <=, so prob 60 passes on 61 of the 100 values and prob 100 always
		// passes.
		int prob = (int)(gameAi.normPlayProb * 100);
		if (prob < 9) {
			prob = 9;
		}
		int temp = UnityEngine.Random.Range (0, 100);
		if (temp <= prob) {
			return true;
		}
		return false;
	}

	/*
	 * 正常射击的结果
	 */
	private static int CalNormPalyResult(){
		RushData rush = GetCurRushData ();
		GameAiMatch gameAi = rushAiMatchDatas [curAiLev - 1];
		
		// Difficulty is clamped to at least 1 before the penalties below use it.
		float diffcult = rush.diffcult;
		if(diffcult < 1f){
			diffcult = 1f;
		}
		int minScore = (int)gameAi.minScore;
		int maxScore = (int)gameAi.maxScore;
		float minWind = 3f;
		float maxWind = 1f;
		// Difficulty lowers both bounds by (1 - resistance) × weight × (difficulty - 1), with
		// weight 3 for the minimum and 1 for the maximum. Example: min 8, max 10, resistance 0.5
		// and difficulty 3 give min 5 and max 9.
		minScore -= Mathf.FloorToInt ((1 - gameAi.diffcultResistance) * minWind * (diffcult - 1f));
		if(minScore < 1){
			minScore = 1;
		}
		maxScore -= Mathf.FloorToInt ((1 -gameAi.diffcultResistance) * maxWind * (diffcult - 1f));
		// Keeps the range non-empty; the +1 below makes maxScore reachable, because the integer
		// Random.Range excludes its upper bound.
		if(maxScore < minScore){
			maxScore = minScore;
		}
		// 打成绩
		int score = UnityEngine.Random.Range(minScore,maxScore + 1);

		return score;
	}

	/*
	 * 失败射击的结果
	 */
	private static int CalFaultPalyResult(){
		GameAiMatch gameAi = rushAiMatchDatas [curAiLev - 1];
		int minScore = (int)gameAi.minScore;
		if(minScore < 1){
			minScore = 1;
		}
		// A mistake shot scores from 1 up to the AI's minScore, inclusive, e.g. minScore 4 gives
		// 1..4.
		return UnityEngine.Random.Range(1,minScore + 1);
	}

	/*
	 * 计算对手射击间隔
	 */
	public static float CalAiShootInterval()
	{
		float minInterval = rushAiMatchDatas[curAiLev - 1].minShootInterval;
		float maxInterval = rushAiMatchDatas[curAiLev - 1].maxShootInterval;

		// The float Random.Range can return either bound.
		return UnityEngine.Random.Range(minInterval, maxInterval);
	}
	
	/*
	 * 重置游戏
	 */
	public static void GeneneralPlayOrder()
	{
		// The player always shoots first in rush mode; the order is written into the level config.
		rushDatas [curLevel - 1].self = 1;
	}

	/* 设置上一个游戏关卡 */
	public static void SetLastGameLev()
	{
		lastGameLev = curLevel;
	}


	// 产生下一次游戏的子关卡
	public static void GeneralCurChildLevel()
	{
		// Same variant choice as in round mode, but driven by rushPlayCount and compared with <=,
		// so play counts 0 to 3 follow the fixed order before random picks begin.
		if(curLevel <= 0 || curLevel > rushDatas.Count)
		{
			return;
		}
		int index = 0;
		int endIndex1 = 3;
		// 前几场 为简单练习场
		if(GameDataManager.rushPlayCount <= endIndex1)
		{  
			int temp = GameDataManager.rushPlayCount;
			if(temp >= rushLevDataGroupByStage [curLevel - 1].Count)
			{
				index = rushLevDataGroupByStage [curLevel - 1] [0];
			}else{
				index = rushLevDataGroupByStage [curLevel - 1] [temp];
			}
		}else{
			int val = UnityEngine.Random.Range(0, rushLevDataGroupByStage [curLevel - 1].Count);
			index = rushLevDataGroupByStage [curLevel - 1] [val];
		}
		curLevelData = rushLevDatas[index];
	}
}
