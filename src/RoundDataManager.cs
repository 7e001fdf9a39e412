/*
 * Holds the classic round mode's configuration and live match state in statics. Round configs and
 * their level variants are read from JSON, and the variants are grouped by stage. Callers set
 * curLevel, InitData starts a match, ResetRoundData advances rounds, RecordScore and SetExtalDist
 * record outcomes, and CalRoundResult decides the result. Round configs are addressed by 1-based
 * level id, while the lists are 0-based.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundData
{
	public int id;
	/// <summary>
	/// InitData copies this into totalRound.
	/// </summary>
	public int roundCount = 5;
	public int reward;
	public int exp;
	public int fee;
	public string mapPath;
	public int minOnline;
	public int maxOnline;
	public int threshold = -1;
	/// <summary>
	/// Shooting order of the player, 1 or 2. It also selects the player's slot in extraDist: slot
	/// self-1 for the player and slot 2-self for the rival.
	/// </summary>
	public int self;
	public Vector3 partiOffset;
	public int useSkill;
	public string umengID;
}

[System.Serializable]
public class RoundLevData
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
	public int stage;
}

public class RoundDataManager {

	public static bool isRoundDataLoaded = false;

	static List<RoundData> roundDatas = new List<RoundData>();
	static List<RoundLevData> roundLevDatas = new List<RoundLevData>();
	/// <summary>
	/// The outer index is the stage, 0-based, with one list per round config; the inner values are
	/// indexes into roundLevDatas.
	/// </summary>
	public static List<List<int>> roundLevDataGroupByStage = new List<List<int>>();

	static List<int> roundTrophy = new List<int>();

	/* 当前关卡 */
	public static int curLevel = 1;
	/* 当前轮次 */
	public static int gameRound = 1;
	/* 游戏总轮次 */
	public static int totalRound = 0;
	/* 玩家比分 */
	public static int selfScore = 0;	
	/* 对方比分 */
	public static int otherScore = 0;
	/* 当前射箭者 */
	public static int curPlayerIndex = 0;
	/* 当轮得分 */
	public static int curRoundScore = 10;
	/* 额外距离 */
	public static float[] extraDist = new float[2];
	/* 游戏结果 */
	public static GameResult gameResult = GameResult.fail;
	/* 上次游戏关卡 */
	public static int lastGameLev = 1;

	public static RoundSkillType selfSkillStatus = RoundSkillType.none;
	public static int selfSkillRound = -1;
	public static RoundSkillType rivalSkillStatus = RoundSkillType.none;
	public static int rivalSkillRound = -1;
	public static int skillCount = 5;

	public static RoundLevData curLevelData = null;
	static int curAiLev = 1;

	/*******************************************************************************************/

	/**
	 * 测试用
	 */ 	
	public static void TestRoundData()
	{
		gameRound = 1;
		totalRound = 5;
		gameResult = GameResult.win;
		curPlayerIndex = 0;
		GameDataManager.userId = 10000001;
		selfScore = 9;
		otherScore = 8;
		for(int a=0;a <2; a++){
			extraDist[a] = -1;
		}

	}

	public static void Init()
	{
		lastGameLev = GetLastPlayIndex();
	}

	/// <summary>
	/// Scans levels from 1 upward and stops at the first one the player cannot afford or has not
	/// unlocked, returning the last level that qualified. For example, with gold 300, fees 100, 200
	/// and 500, and all levels unlocked, it returns 2. It returns 1 even when level 1 fails.
	/// </summary>
	public static int GetLastPlayIndex(){
		int index = 1;
		for(int a=0;a < GetRoundDatas().Count;a++){
			if(GameDataManager.gold >=  GetRoundData(a+1).fee && GameDataManager.IsMutiStageUnlock(a+1) == true){
				index = a + 1;
			}
			else{
				break; //超出范围 从左向右消除隔断
			}
		}
		return index;
	}

	/*
	 * 读取关卡数据
	 */
	public static void ReadConf()
	{

		// Only loads configs; the grouping by stage is done in InitRoundDatas, which has to run
		// after this.
		roundDatas = JsonUtil.parseRoundDatas();
		RoundMatchBase.GetInstance().ReadConf();
		roundLevDatas = JsonUtil.ParseRoundLevDatas();
	}

	/*
	 * 初始化玩家联赛数据
	 */
	public static void InitRoundDatas(){
		RoundMatchBase.GetInstance ().InitData ();

		ArrayRoundLevDatas ();
	}

	/*
	 * 转换数据，方便玩家关卡匹配随机
	 */
	static void ArrayRoundLevDatas()
	{
		// Rebuilt from scratch so repeated calls do not duplicate indexes; there is one empty
		// bucket per round config.
		roundLevDataGroupByStage = new List<List<int>>();
		for(int j =0; j < roundDatas.Count; j++)
		{
			roundLevDataGroupByStage.Add(new List<int> ());
		}
		for(int i=0;i<roundLevDatas.Count;i++)
		{
			// Stage is 0-based here, so stage 0 goes to bucket 0; stages outside 0..count-1 are
			// dropped.
			if(roundLevDatas[i].stage >=0 && roundLevDatas[i].stage < roundDatas.Count)
				roundLevDataGroupByStage [roundLevDatas [i].stage].Add (i);
		}
	}

	/* 初始化经典模式数据 */
	public static void InitData()
	{
		gameRound = 1;
		// Needs configs loaded and curLevel set, since the round count comes from that level's
		// config.
		totalRound = GetCurRoundData().roundCount;
		gameResult = GameResult.fail;
		curPlayerIndex = 0;
		selfSkillStatus = RoundSkillType.none;
		rivalSkillStatus = RoundSkillType.none;
		selfSkillRound = -1;
		rivalSkillRound = -1;


		selfScore = 0;
		otherScore = 0;

		for(int a=0;a <2; a++){
			extraDist[a] = -1f;
		}
	}
	
	/*重置经典模式数据*/
	public static void ResetRoundData()
	{
		// Moves to the next round; scores carry over while both extra distances go back to -1.
		gameRound++;
		for(int a=0;a <2; a++){
			extraDist[a] = -1f;
		}
	}
	
	/* 获取当前关卡 */
	public static RoundData GetCurRoundData()
	{
		// Returns null before configs load or when gameRound is 0 or less; otherwise the config is
		// picked by the 1-based curLevel.
		if(roundDatas.Count == 0 || gameRound <= 0)
		{
			return null;
		}
		return roundDatas[curLevel - 1];
	}

	public static RoundLevData GetCurRoundLevelData()
	{
		return curLevelData;
	}
	
	/* 获取不同id的关卡 */
	public static RoundData GetRoundData(int id)
	{
		// Ids are 1-based: id 1 is roundDatas[0].
		if(roundDatas.Count == 0 || id > roundDatas.Count)
		{
			return null;
		}
		return roundDatas[id - 1];
	}
	
	/**
	 * 记录分数
	 */ 
	public static void RecordScore(bool isSelf, int score)
	{
		if(isSelf)
		{
			selfScore += score;
			// Scores are floored at 0, e.g. 3 plus a score of -5 gives 0.
			if(selfScore < 0){
				selfScore = 0;
			}
		}
		else
		{
			otherScore += score;
			if(otherScore < 0){
				otherScore = 0;
			}
		}
	}
	
	
	/**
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
	 * 设置额外距离 
	 */
	public static void SetExtalDist(bool isSelf, float extralDist)
	{
		// Example: with self 2, the player writes slot 1 and the rival writes slot 0.
		int selfOrder = GetCurRoundData ().self;
		if(isSelf)
		{
			extraDist[selfOrder -1] = extralDist;
		}
		else
		{
			extraDist[2 - selfOrder] = extralDist;
		}
	}

	public static float GetExtalDist(bool isSelf)
	{
		int selfOrder = GetCurRoundData ().self;
		if(isSelf)
		{
			return extraDist[selfOrder - 1];
		}
		else
		{
			return extraDist[2 - selfOrder];
		}
	}

	public static List<RoundData> GetRoundDatas()
	{
		return roundDatas;
	}


	/* 设置上一个游戏关卡 */
	public static void SetLastGameLev()
	{
		lastGameLev = curLevel;
	}

	/* 
	 * 计算游戏结果 
	 */
	public static GameResult CalRoundResult(bool isJudgeByDistance = true, int totalRound = 5)
	{
		// The totalRound parameter shadows the static field and defaults to 5. While gameRound has
		// not passed it, the result is the current score comparison. Once it has, the smaller
		// extra distance wins when isJudgeByDistance is true; otherwise scores decide.
		if(gameRound <= totalRound) //还没有结束
		{
			if (selfScore > otherScore)
			{
				gameResult = GameResult.win;
			}
			else if(selfScore == otherScore)
			{
				gameResult = GameResult.draw;
			}
			else
			{
				gameResult = GameResult.fail;
			}
		}
		else //一局结束
		{
			if(isJudgeByDistance){
				int selfOrder = GetCurRoundData ().self;

					// Example: player 0.4 against rival 0.9 gives a win, and equal distances give
					// a draw.
					if(extraDist[selfOrder -1] < extraDist[2 - selfOrder])
					{
						gameResult = GameResult.win;
					}
					else if(extraDist[selfOrder -1] > extraDist[2 - selfOrder])
					{
						gameResult = GameResult.fail;
					}
					else
					{
						gameResult = GameResult.draw;
					}
			}
			else{  //只看回合得分
				if (selfScore > otherScore)
				{
					gameResult = GameResult.win;
				}
				else if(selfScore == otherScore)
				{
					gameResult = GameResult.draw;
				}
				else
				{
					gameResult = GameResult.fail;
				}
			}
		}
		return gameResult;
	}
	
	/* 
	 * 玩家是否先射 
	 * return true 自己先射, false 对方先射
	 */
	public static bool IsPlayerOnTheOffensive()
	{
		if(GetCurRoundData ().self == 1) {
			return true;
		} else {
			return false;
		}

	}

	/* 重置轮次 */
	public static void GeneneralPlayOrder()
	{
		// When roundPlayCount is 0 the player shoots first. Otherwise Random.Range(1, 3) picks 1
		// or 2, because its integer upper bound is exclusive. The order is stored in the shared
		// level config.
		if(GameDataManager.roundPlayCount == 0)
		{
			GetCurRoundData().self = 1;
		}
		else
		{
			int val = UnityEngine.Random.Range(1, 3);
			GetCurRoundData().self = val;
		}
	}

	public static void SetSelfOrder(int order){
		GetCurRoundData().self = order;
	}

	/*
	 * 随机游戏关卡校准的 风速和准星偏移 
	 */
	public static void GeneralCurChildLevel()
	{
		// While the match play count is under 3, the variant at that position in the current stage
		// bucket is used, or the bucket's first entry if the bucket is shorter. After that the
		// variant is picked at random. Example: count 1 with bucket [4, 7, 9] picks variant 7.
		if(curLevel <= 0 || curLevel > roundDatas.Count)
		{
			return;
		}
		int index = 0;
		int endIndex1 = 3;
		if(RoundMatchBase.GetInstance ().GetPlayCount () < endIndex1)
		{  
			int temp = RoundMatchBase.GetInstance ().GetPlayCount ();
			if(temp >= roundLevDataGroupByStage [curLevel - 1].Count)
			{
				index = roundLevDataGroupByStage [curLevel - 1] [0];
			}else{
				index = roundLevDataGroupByStage [curLevel - 1] [temp];
			}
		}else{
			int val = UnityEngine.Random.Range(0, roundLevDataGroupByStage [curLevel - 1].Count);
			index = roundLevDataGroupByStage [curLevel - 1] [val];
		}

		curLevelData = roundLevDatas[index];

	}


	/*
	 * 获得当前比赛的报名费
	 */
	public static int GetCurGameFee(){
		// The fee doubles per repeat of the same level, capped at 3 doublings (8x), with no
		// doubling above level 5. Example: fee 100, samePlayCount 5 and level 2 give 800.
		int doublingCount = RoundMatchBase.GetInstance ().samePlayCount;
		int limitCount = 3;
		if(curLevel > 5){
			limitCount = 0;
		}
		if(doublingCount > limitCount){
			doublingCount = limitCount;
		}
		return GetCurRoundData().fee * Mathf.RoundToInt (Mathf.Pow (2, doublingCount));
	}
}
