/******************************************
 * 经典模式的数据管理
 * Time:2016-01-19 15:40:07
 * **************************
 * *****************************************/
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static holder for classic-mode match state. It keeps the solo level list read from config, the
/// current level (curLevel, 1-based), the round (gameRound, 1 to 4), per-round scores and results,
/// and the AI's simulated shots. The getters index lists with these 1-based counters minus one, so
/// the counters must be set before the getters run.
/// </summary>
public class ClassicDataManager {
    /// <summary>
    /// Filled by GeneralCurChildLevel and returned unchanged by GetCurClassicLevelData.
    /// </summary>
    public static ClassicLevData curLevelData;
    /// <summary>
    /// 1-based: the AI scoring helpers read classicAiMatchDatas[curAiLev - 1].
    /// </summary>
    static int curAiLev;

    public ClassicDataManager() {
    }

    // 测试替换
    public static void TestRoundData()
    {
        // Overwrites the round state with fixed values (level 2, round 2, 9 to 8 in every round
        // slot, all marked draw) and also sets a fixed user id and AI trophy count.
        curLevel = 2;
        gameRound = 2;
        arrowCount = 2;
        totalArrowCount = 0;
        gameResult = GameResult.draw;
        curPlayerIndex = 0;

        GameDataManager.userId = 10000001;
        ClassicDentargMatch.GetInstance().aiTrophy = 100;

        for (int i = 0, count = isWin.Length; i < count; i++)
        {
            selfScore[i] = 9;
            otherScore[i] = 8;
            isWin[i] = GameResult.draw;
        }
        for (int i = 0; i < 2; i++) {
            extraDist[i] = -1;
        }
    }

    /// <summary>
    /// Must run after ReadConf, because GetLastPlayIndex walks the solo level list and reads its
    /// fees.
    /// </summary>
    public static void Init() {
        lastGameLev = GetLastPlayIndex();
    }

    /// <summary>
    /// Walks the solo levels from id 1 and stops at the first one whose base fee exceeds the gold
    /// or whose following stage is locked; the result is never below 1. E.g. with enough gold for
    /// levels 1 to 3, stages 2 and 3 unlocked and stage 4 locked: i=0 gives 1, i=1 gives 2, and at
    /// i=2 stage 4 is locked, so it returns 2.
    /// </summary>
    public static int GetLastPlayIndex()
    {
        int lastPlayIndex = 1;
        for (int i = 0; i < GetClassicSoloDatas().Count; i++ )
        {
            if (GameDataManager.gold < GetClassicData(i + 1).fee)
            {
                break;
            }
            // 判断下一关是否解锁
            if (!GameDataManager.IsMutiStageUnlock(i+2))
            {
                break;
            }
            lastPlayIndex = i + 1;
        }
        return lastPlayIndex;
    }
    /// <summary>
    /// Starts a match: round 1, two arrows, every round slot zeroed and marked fail, and both extra
    /// distances set to -1 until round 4 records them.
    /// </summary>
    public static void InitRoundData()
    {
        gameRound = 1;
        arrowCount = 2;
        totalArrowCount = 0;
        gameResult = GameResult.fail;
        curPlayerIndex = 0;
        for (int i = 0, count = isWin.Length; i < count; i++)
        {
            selfScore[i] = 0;
            otherScore[i] = 0;
            isWin[i] = GameResult.fail;
        }
        for (int i = 0; i < 2; i++)
        {
            extraDist[i] = -1;
        }
    }

    /// <summary>
    /// Advances the round, stopping at 4, then reloads the arrow count from that round's config.
    /// The round has to advance first because GetCurRoundClassicData reads gameRound.
    /// </summary>
    public static void ResetRoundData() {
        if (gameRound < 4) {
            // 进行下一轮
            gameRound++;
        }
        for (int i = 0; i < 2; i++) {
            extraDist[i] = -1;
        }
        arrowCount = ClassicDataManager.GetCurRoundClassicData().arrowCount;
        totalArrowCount = 0;
    }

    public static bool isClassicDataLoaded = false;
    // 读取配置文件中的数据.
    static List<ClassicSoloData> classicSoloDatas = new List<ClassicSoloData>();
    static List<ClassicLevData> classicLevDatas = new List<ClassicLevData>();
    /// <summary>
    /// One list per solo level, holding positions in classicLevDatas (not ids). Built by
    /// ArrayClassicLevDatas.
    /// </summary>
    public static List<List<int>> classicLevDataGroupByStage = new List<List<int>>();

    /// <summary>
    /// Loads both config lists. It must run before InitClassicData, which groups the level entries
    /// by the size of the solo list.
    /// </summary>
    public static void ReadConf() {
        classicSoloDatas = JsonUtil.parseClassicSoloDatas();
        ClassicDentargMatch.GetInstance().ReadConf();
        classicLevDatas = JsonUtil.ParseClassicLevDatas();
    }

    public static void InitClassicData() {
        // 初始化段位赛数据
        ClassicDentargMatch.GetInstance().InitData();
        ArrayClassicLevDatas();
    }

    /// <summary>
    /// Builds one group per solo level and files each level entry under group stage - 1, storing
    /// its list position. E.g. the entry at position 5 with stage 2 lands in group 1. Entries with
    /// a stage below 1 are skipped.
    /// </summary>
    private static void ArrayClassicLevDatas()
    {
        classicLevDataGroupByStage = new List<List<int>>();
        for (int i = 0; i < classicSoloDatas.Count; i++ )
        {
            classicLevDataGroupByStage.Add(new List<int>());
        }
        for (int i = 0; i < classicLevDatas.Count; i++)
        {
            // The upper bound is checked against classicSoloDatas.Count, the number of entries in
            // the group list.
            if (classicLevDatas[i].stage < 1 || classicLevDatas[i].stage >= classicSoloDatas.Count+1)
            {
                continue;
            }
            classicLevDataGroupByStage[classicLevDatas[i].stage-1].Add(i);
        }


    }
    public static int GetClassicSoloCount() {
        return classicSoloDatas.Count;
    }

    /// <summary>
    /// 1-based id of the selected solo level; the getters read classicSoloDatas[curLevel - 1].
    /// </summary>
    public static int curLevel = 1;
    // 游戏轮数
    public static int gameRound = 1;
    // 游戏箭数
    public static int arrowCount = 0;
    public static int totalArrowCount = 0;
    // 记录当前选手得分和轮得分
    public static int[] selfScore = new int[4];
    /// <summary>
    /// Both score arrays hold one slot per round, indexed by gameRound - 1.
    /// </summary>
    public static int[] otherScore = new int[4];
    // 记录是否获胜
    public static GameResult[] isWin = new GameResult[4];

    // 当前进攻的玩家索引
    public static int curPlayerIndex = 0;

    // 当前轮得分中该成员得分
    public static int curRoundScore = 10;
    /// <summary>
    /// Slot 0 belongs to whoever shoots first and slot 1 to the other, following the current
    /// level's self value.
    /// </summary>
    public static float[] extraDist = new float[2]; // 额外距离，用来计算第四轮的结果

    // 游戏结果
    public static GameResult gameResult = GameResult.fail;

    // 段位赛设置一个上次游戏的关卡，让玩家能玩上次游戏的关卡
    public static int lastGameLev = 1;

    // 随机生成一个顺序
    public static void GeneneralPlayOrder() {
        // The very first classic game always gives the player the first turn (self 1). Later games
        // draw 1 or 2, because the int overload of Random.Range excludes its upper bound.
        if (GameDataManager.classicPlayCount == 0) {
            GetCurClassicData().self = 1;
        } else {
            GetCurClassicData().self = UnityEngine.Random.Range(1, 3);
        }
    }
    public static void SetPlayOrder(int order) {
        GetCurClassicData().self = order;
    }

    public static ClassicSoloData GetCurClassicData() {
        if (classicSoloDatas.Count == 0) {
            return null;
        }
        return classicSoloDatas[curLevel - 1];
    }
    public static int GetCurGameFee()
    {
        if (classicSoloDatas.Count == 0)
        {
            return 0;
        }
        // The fee doubles with each count in samePlayCount, capped at three doublings for levels 1
        // to 4 and none above. E.g. fee 100 with samePlayCount 5 at level 2 caps at 3 and costs
        // 100 × 8 = 800, while at level 5 it stays 100.
        int multiple = 3;
        // 修改为倍增两倍
        if (curLevel > 4)
        {
            multiple = 0;
        }
        int samePlay = ClassicDentargMatch.GetInstance().samePlayCount;
        if (samePlay > multiple)
        {
            samePlay = multiple;
        }
        return classicSoloDatas[curLevel - 1].fee * Mathf.RoundToInt(Mathf.Pow(2, samePlay));
    }
    // 获取当前轮的数据
    public static ClassicRoundData GetCurRoundClassicData() {
        // Returns null when no config is loaded or no round has started; otherwise the round entry
        // at gameRound - 1 of the current level.
        if (classicSoloDatas.Count == 0 || gameRound <= 0) {
            return null;
        }
        return classicSoloDatas[curLevel - 1].roundDatas[gameRound - 1];
    }

    // 根据id获取经典游戏数据
    public static ClassicSoloData GetClassicData(int id) {
        // id is 1-based; ids above the list size give null.
        if (classicSoloDatas.Count == 0 || id > classicSoloDatas.Count) {
            return null;
        }
        return classicSoloDatas[id - 1];
    }

    /// <summary>
    /// AI skill entries, read through curAiLev - 1 by the scoring helpers.
    /// </summary>
    private static List<GameAiMatch> classicAiMatchDatas = new List<GameAiMatch>();
    //  数据处理函数
    // 记录某一轮的得分
    public static void RecordScore(bool isSelf, int score) {
        if (isSelf) {
            // Adds to the current round's running total, so several arrows in one round sum into
            // one slot.
            selfScore[ClassicDataManager.gameRound - 1] += score;
        } else {
            otherScore[ClassicDataManager.gameRound - 1] += score;
        }
    }
    // 获取分数
    public static int GetScore(bool isSlef) {
        if (isSlef) {
            return selfScore[gameRound - 1];
        } else {
            return otherScore[gameRound - 1];
        }
    }
    // 计算该轮结果
    public static GameResult CalRoundResult() {
        // Rounds 1 to 3 compare the scores. Round 4 compares the extra distances, where the
        // smaller distance wins.
        if (gameRound < 4) {
            // 前三轮
            if (selfScore[gameRound - 1] > otherScore[gameRound - 1]) {
                isWin[gameRound - 1] = GameResult.win;
            } else if (selfScore[gameRound - 1] == otherScore[gameRound - 1]) {
                isWin[gameRound - 1] = GameResult.draw;
            } else {
                isWin[gameRound - 1] = GameResult.fail;
            }
        } else {
            // 第四轮最终局
            int curSelf = GetCurClassicData().self; // 1 自己先， 2 对方先
            // With self = 2 the player's distance is slot 1 and the opponent's is slot 0. E.g.
            // player 0.4 against opponent 0.7 gives a win.
            if (extraDist[curSelf - 1] < extraDist[2 - curSelf]) {
                isWin[gameRound - 1] = GameResult.win;
            } else if (extraDist[curSelf - 1] > extraDist[2 - curSelf]) {
                isWin[gameRound - 1] = GameResult.fail;
            } else {
                isWin[gameRound - 1] = GameResult.draw;
            }
        }
        return isWin[gameRound - 1];
    }

    // 获取当前轮的游戏结果
    public static GameResult GetRoundResult() {
        return isWin[gameRound - 1];
    }

    // 计算每一个局点的得分
    public static void CalAiRoundScores() {
        // 计算每一个得分，因为最后一局只有10分， 其它为20分
        if (gameRound == 4) {
			// The int bound is exclusive, so round 4 yields 1 to 10 and the other rounds yield 2
			// to 20.
			curRoundScore = UnityEngine.Random.Range(1, 11);
		} else {
			curRoundScore = UnityEngine.Random.Range(2,21);
		}
        UnityEngine.Debug.LogWarning ("curRoundScore="+curRoundScore);
    }
    // 记录额外距离
    public static void SetExtalDist(bool isSelf, float extralDist) {
        // Maps player or opponent onto the shooting-order slot. With self = 1 the player uses slot
        // 0 and the opponent slot 1; with self = 2 it is the reverse.
        int curSelf = GetCurClassicData().self; // 1 自己先， 2 对方先
        if (isSelf) {
            ClassicDataManager.extraDist[curSelf - 1] = extralDist;
        } else {
            ClassicDataManager.extraDist[2 - curSelf] = extralDist;
        }
    }
    public static float GetExtalDist(bool isSelf) {
        int curSelf = GetCurClassicData().self; // 1 自己先， 2 对方先
        if (isSelf) {
            return extraDist[curSelf - 1];
        } else {
            return extraDist[2 - curSelf];
        }
    }

    public static List<ClassicSoloData> GetClassicSoloDatas() {
        return classicSoloDatas;
    }
    /// <summary>
    /// Streak bonus: below 2 it gives 0, from 2 to 7 it gives (count - 1) × 50 (e.g. 4 gives 150, 7
    /// gives 300), and above 7 it gives a flat 500.
    /// </summary>
    static int GetContunuityAward(int count)
    {
        if (count < 2) {
            return 0;
        }
        if (count > 7) {
            return 500;
        }
        return (count - 1) * 50;
    }

    public static int continuityClassicWin = 0;
    public static int continuityClassicLose = 0;
    /// <summary>
    /// The two streak counters exclude each other: a win resets the loss streak and the reverse.
    /// Both are saved at once under their own keys.
    /// </summary>
    public static void AddContinuityClassicCount(bool isWin)
    {
        if (isWin)
        {
            continuityClassicWin++;
            continuityClassicLose = 0;
        }
        else
        {
            continuityClassicLose++;
            continuityClassicWin = 0;
        }
        PlayerPrefs.SetInt("continuityClassicWin", continuityClassicWin);
        PlayerPrefs.SetInt("continuityClassicLose", continuityClassicLose);
        PlayerPrefs.Save();
    }
    #region ai算成绩
    /// <summary>
    /// Simulates one AI arrow. A roll chooses between normal play, scored from the round
    /// difficulty, and fault play, scored at or below the AI's minScore.
    /// </summary>
    public static int CalAiOneShootResult()
    {
        if (IsNormPlay())
        {
            return CalNormPalyResult();
        }
        else
        {
            return CalFaultPalyResult();
        }
    }
    private static bool IsNormPlay()
    {
        GameAiMatch ai = classicAiMatchDatas[curAiLev - 1];
        // normPlayProb is a fraction turned into a whole percent. E.g. 0.6 becomes 60, while 0.05
        // becomes 5 and is raised to 9.
        int normRate = (int)(ai.normPlayProb * 100);
        if (normRate < 9)
        {
            normRate = 9;          // 职业比赛中可以忽略不计的失误率
        }
        // r runs from 0 to 99 because the int upper bound is exclusive.
        int r = Random.Range(0, 100);
        if (r <= normRate)          // 条件成立则在正常水平发挥
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    private static int CalNormPalyResult()
    {
        ClassicRoundData curRound = GetCurRoundClassicData();
        GameAiMatch ai = classicAiMatchDatas[curAiLev - 1];
        float diffcult = curRound.diffcult;
        if (diffcult < 1.0f)
        {
            diffcult = 1.0f;
        }
        // 计算标准得分
        int min = (int)ai.minScore;
        int max = (int)ai.maxScore;
        // Worked case: minScore 7, maxScore 10, resistance 0.5, difficulty 3. min drops by
        // floor(0.5×3×2)=3 to 4 and max drops by floor(0.5×1×2)=1 to 9, so the score is 4 to 9.
        float minDelSub = 3.0f;
        float maxDelSub = 1.0f;
        // This uses the clamped local value, so a difficulty below 1 counts as 1.
        min -= Mathf.FloorToInt((1 - ai.diffcultResistance) * minDelSub * (diffcult - 1));
        min = min > 1 ? min : 1;
        max -= Mathf.FloorToInt((1 - ai.diffcultResistance) * maxDelSub * (diffcult - 1));
        max = max >= min ? max : min;
        // Adding 1 makes max itself reachable, since the int upper bound is exclusive.
        int score = Random.Range(min, max + 1);
        return score;
    }
    private static int CalFaultPalyResult()
    {
        GameAiMatch ai = classicAiMatchDatas[curAiLev - 1];
        // Yields 1 to minScore inclusive; a minScore below 1 is treated as 1.
        int max = (int)ai.minScore;
        if (max < 1)
        {
            max = 1;
        }
        return UnityEngine.Random.Range(1, max + 1);
    }
    #endregion

    // 设置剩余游戏关卡
    public static void SetLastGameLev() {
        // Points lastGameLev, which Init first seeds from GetLastPlayIndex, at the level just
        // played.
        lastGameLev = curLevel;
    }

    /// <summary>
    /// True only when the current level's self value is 1.
    /// </summary>
    public static bool IsPlayerOnTheOffensive()
    {
        // 获取当前先手
        if (GetCurClassicData().self == 1)
        {
            return true;
        }
        return false;
    }

	public static ClassicLevData GetClassicLevelData(int lev)
	{
		// lev is 1-based. Zero, negative or too large values fall back to the first entry.
		if (lev <= 0 || lev > classicLevDatas.Count)
		{
			return classicLevDatas[0];
		}
		return classicLevDatas[lev - 1];
	}

    public static void GeneralCurChildLevel()
    {
        // Out-of-range levels return early and leave curLevelData as it was.
        if (curLevel <= 0 || curLevel > classicSoloDatas.Count)
        {
            return;
        }
        int index = 0;
        int gmaeFree = 3;
        // Up to the fourth game (play counts 0 to 3), the entry at position playCount in the stage
        // group is used, or the first one if the group is shorter. E.g. group [4,7,9]: count 1
        // gives 7, and count 3 gives 4.
        if (GameDataManager.classicPlayCount <= gmaeFree)
        {
            int levCount = GameDataManager.classicPlayCount;
            if (levCount >= classicLevDataGroupByStage[curLevel - 1].Count)
            {
                index = classicLevDataGroupByStage[curLevel - 1][0];
            }
            else
            {
                index = classicLevDataGroupByStage[curLevel - 1][levCount];
            }
        }
        else
        {
            // After the first games, any entry of the stage group is picked at random.
            int r = Random.Range(0, classicLevDataGroupByStage[curLevel - 1].Count);
            index = classicLevDataGroupByStage[curLevel - 1][r];
        }
        // index is a position in classicLevDatas, as stored by ArrayClassicLevDatas.
        curLevelData = classicLevDatas[index];
    }
    public static ClassicLevData GetCurClassicLevelData()
    {
        return curLevelData;
    }
}
