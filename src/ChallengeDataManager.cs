/*
 * Holds the state of a single-player challenge run against AI players. Level configs and personal
 * bests are loaded once, ResetChallengeData resets the per-run counters, and CheckBreakRecord
 * compares a run with the saved bests. curRankList is a ten-row leaderboard view, rebuilt by
 * UpdateRank around the rank that AIManager computes; the player's row carries the id
 * AIChallegeDataManager.playerCount. A separate path turns a better Google leaderboard rank into
 * gold by counting the ring-threshold levels gained since the last payout.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurRoundRankRst{
    public int id;
    public int rank;
    public bool isUpdate;
}

public class ChallengeRankData
{
    public string id;
    public string name;
    public int rank;
    public string head;
    public int points;
}

/// <summary>
/// 挑战模式数据管理，玩家游戏AI对战数据等数据
/// </summary>
public class ChallengeDataManager
{
    public static bool isChallengeDataLoaded = false;               // 单机挑战模式题库是否已加载
    public static int curIndex = 0;                                 // 单机挑战模式当前处于第几关卡
    private static List<GameLevData> challengeDatas = new List<GameLevData>();        // 挑战模式关卡数据
    public static int surplusArrowCount = 0;                        // 单机挑战模式的箭数
    public static int curRings = 0;                                 // 单机挑战模式的环数
    public static int totalArrowCounts = 0;                         // 单机挑战之前箭数
    public static int fullRings = 0;	                            // 单机挑战模式完美的环数
    public static int fullArrowCounts = 0;                          // 单机挑战模式的全部箭数
    /// <summary>
    /// Set by CheckBreakRecord and read through IsBreakRecord.
    /// </summary>
    private static bool isNewRecord = false;                        // 单机挑战是否在破纪录
    public static int rank = 100;                                   //单机模式最后记录的排名
    public static int lastRank = 100;                               //上次游戏的所处的位置
    public static List<CurRoundRankRst> curRankList = new List<CurRoundRankRst>();     //当局的玩家排行
    public static List<ChallengeRankData> challengeRankList = new List<ChallengeRankData>();   //挑战模式的排行数据
    public static List<GooglePlayScoreInfo> googleChallengeRankList = new List<GooglePlayScoreInfo>();  //google排行数据
    public static int googleRank = -1;      //google服务器排行
    public static int googleHistRank = -1;  //google历史最高排名记录
    private static int historyRingsRecord;          //单机挑战历史环数
    /// <summary>
    /// The best rings already paid out by CheckRewardGold, so a later payout counts only the levels
    /// gained beyond it.
    /// </summary>
    private static int historyOldRingsRecord;
    /// <summary>
    /// Stored as a count (the last reached index plus one), not as a zero-based index.
    /// </summary>
    private static int historyRoundRecord;          //单机挑战历史轮数
    private static int historyRankRecord;           //单机挑战历史排名

    public static void InitChallengeData()
    {
        challengeDatas = JsonUtil.parseChallengeDatas("Conf/ChallengeData", "challengeDatas");
        ReadLocalChallengeRecord();
        // After the loop, fullRings is ten times the arrow count summed over all levels.
        for (int i = 0; i < challengeDatas.Count; i++)
        {
            fullArrowCounts += challengeDatas[i].arrowCount;
            fullRings = fullArrowCounts * 10;
        }
    }

    private static void ReadLocalChallengeRecord()
    {
        string key = "ChallengeBestRings";
        historyRingsRecord = PlayerPrefs.GetInt(key, 0);

        key = "ChallengeOldBestRings";
        historyOldRingsRecord = PlayerPrefs.GetInt(key, 0);

        key = "ChallengeBestRound";
        historyRoundRecord = PlayerPrefs.GetInt(key, 0);

        key = "ChallengeBestRank";
        historyRankRecord = PlayerPrefs.GetInt(key, 0);

        key = "googleHistRank";
        googleHistRank = PlayerPrefs.GetInt(key, -1);
    }

    public static int GetGoogleHistRank()
    {
        return googleHistRank;
    }

    public static void SaveGoogleHistRank(int rank)
    {
        googleHistRank = rank;
        string key = "googleHistRank";
        PlayerPrefs.SetInt(key, googleHistRank);
        PlayerPrefs.Save();
    }

    public static int GetChallengeBestRings()
    {
        return historyRingsRecord;
    }

    public static void SaveGoogleOldRecord(int rank)
    {
        historyOldRingsRecord = rank;
        string key = "ChallengeOldBestRings";
        PlayerPrefs.SetInt(key, historyOldRingsRecord);
        PlayerPrefs.Save();
    }

    public static int GetChallengeOldRecord()
    {
        return historyOldRingsRecord;
    }

    public static void SaveChallengeBestRings(int rings)
    {
        historyRingsRecord = rings;
        string key = "ChallengeBestRings";
        PlayerPrefs.SetInt(key, historyRingsRecord);
        PlayerPrefs.Save();
    }

    public static int GetChallengeBestRank()
    {
        return historyRankRecord;
    }

    public static void SaveChallengeBestRank(int rank)
    {
        historyRankRecord = rank;
        string key = "ChallengeBestRank";
        PlayerPrefs.SetInt(key, historyRankRecord);
        PlayerPrefs.Save();
    }

    public static int GetChallengeBestRound()
    {
        return historyRoundRecord;
    }

    public static void SaveChallengeBestRound(int round)
    {
        // Stores round + 1, so the saved value is a count; CheckBreakRecord compares it with a
        // zero-based index.
        historyRoundRecord = round + 1;
        string key = "ChallengeBestRound";
        PlayerPrefs.SetInt(key, historyRoundRecord);
        PlayerPrefs.Save();
    }

    public static GameLevData GetCurRoundData()
    {
        return challengeDatas[curIndex];
    }

    public static int GetRoundDataCount()
    {
        return challengeDatas.Count;
    }

    /// <summary>
    /// 重置挑战模式数据
    /// </summary>
    public static void ResetChallengeData()
    {
        totalArrowCounts = 0;
        curIndex = 0;
        surplusArrowCount = GameConfig.challengeArrowCount;
        curRings = 0;
        // The player starts below all AI players, at rank playerCount + 1.
        rank = AIChallegeDataManager.playerCount + 1;
        lastRank = rank;
        curRankList.Clear();
        // Builds the ten starting rows. Rows 0 to 2 are ranks 1 to 3, rows 3 to 8 are the six
        // ranks just above the player, and row 9 is the player; each row's id is its rank minus
        // one. Example: playerCount 99 gives rank 100, rows 3 to 8 with ranks 94 to 99, and row 9
        // with rank 100 and id 99.
        for (int i = 0; i < 10; i++)
        {
            CurRoundRankRst rst = new CurRoundRankRst();
            rst.isUpdate = false;
            if (i < 3)  //展示前三名
            {
                rst.id = i;
                rst.rank = i + 1;
                curRankList.Add(rst);
            }
            else if(i == 9)   //如果i = 9，id等于自己的名字
            {
                rst.id = rank - 1;
                rst.rank = rank;
                curRankList.Add(rst);
            }
            else
            {
                rst.id = rank - (9 - i) - 1;
                rst.rank = rank - (9 - i);
                curRankList.Add(rst);
            }
        }  
    }

    /// <summary>
    /// 计算最终奖励的金币
    /// </summary>
    public static int BalanceReward()
    {
        // Half the rings, rounded by Mathf.Round, which sends .5 to the even number: 7 rings give
        // 4 gold and 5 rings give 2.
        int reward = (int)Mathf.Round(curRings * 1.0f / 2);
        return reward;
    }

    /// <summary>
    /// 破纪录
    /// </summary>
    public static bool IsBreakRecord()
    {
        return isNewRecord;
    }

    public static void CheckBreakRecord()
    {
        int lastRound = GetChallengeBestRound();
        isNewRecord = false;
        // curIndex is zero-based while the saved round is a count, so the test means that curIndex
        // + 1 beats the saved count. Example: with 3 saved, curIndex 3 sets a record and saves 4.
        // Both checks always run, so either one can set the flag.
        if (curIndex > lastRound - 1)
        {
            isNewRecord = true;
            SaveChallengeBestRound(curIndex);
        }
        int lastRings = GetChallengeBestRings();
        if(curRings > lastRings)
        {
            isNewRecord = true;
            SaveChallengeBestRings(curRings);
        }
    }

    /// <summary>
    /// 刷新排行数据
    /// </summary>
    public static void UpdateRank(int rings,AIManager aiManager)
    {
        curRankList.Clear();
        rank = aiManager.CalRank(RingsManager.totalScore);

        int endRank = 0;
        int startRank = 0;
        bool isFirtTen = false;
        // A rank up to 7 shows ranks 1 to 10 directly. A deeper rank shows the top three plus a
        // window that ends two places below the player, capped at last place (playerCount + 1),
        // and starts six ranks earlier. Example: playerCount 99 and rank 50 give a window from 46
        // to 52.
        if (rank <= 7)
        {
            startRank = 1;
            endRank = 10;
            isFirtTen = true;
        }
        else
        {
            endRank = rank + 2;
            if (endRank > AIChallegeDataManager.playerCount + 1)
            {
                endRank = AIChallegeDataManager.playerCount + 1;
            }
            startRank = endRank - 6;
        }

        if (isFirtTen){
            UpdateRankListWhenFirstSeven();
        }else{
            UpdateRankListWhenMiddle(startRank);
        }
        //前九名补充一个自己的记录
        if (curRankList.Count == 9)
        {
            CurRoundRankRst rst = new CurRoundRankRst();
            rst.id = AIChallegeDataManager.playerCount;
            rst.rank = rank;
            rst.isUpdate = false;
            curRankList.Add(rst);
        }
    }

    /// <summary>
    /// 前TOP7刷新5名玩家机器人数据，Top2到Top7数据
    /// </summary>
    private static void UpdateRankListWhenFirstSeven()
    {
        // Walks AI positions 1 to 9. The player's row goes in before the AI holding the player's
        // rank, and that AI and every later one are shown one place lower, which gives ten rows.
        // Example: rank 3 gives AI 1, AI 2, the player at 3, then AI positions 3 to 9 shown as 4
        // to 10.
        for (int i = 0; i < 9; i++)
        {
            int showRank = i + 1;
            if (showRank == rank)   //此时是玩家
            {
                CurRoundRankRst rst = new CurRoundRankRst();
                rst.id = AIChallegeDataManager.playerCount;
                rst.rank = rank;
                rst.isUpdate = false;
                curRankList.Add(rst);
            }
            int realRank = showRank;
            if (showRank >= rank)
            {
                showRank++;
            }
            // AI players are looked up by their position among the AI alone, which is why realRank
            // keeps the unshifted value.
            int id = AIChallegeDataManager.GetIdByRank(realRank);
            CurRoundRankRst rst1 = new CurRoundRankRst();
            rst1.id = id;
            rst1.rank = showRank;
            rst1.isUpdate = false;
            curRankList.Add(rst1);
        }
    }

    private static void UpdateRankListWhenMiddle(int minRank)
    {
        for (int i = 0; i < 9; i++)
        {
            int showRank = i + 1;
            // Rows 0 to 2 are fixed to the top three. Rows 3 to 8 walk six AI positions from
            // minRank and shift by one after the player, as in UpdateRankListWhenFirstSeven.
            if(showRank <= 3)
            {
                int id = AIChallegeDataManager.GetIdByRank(showRank);
                CurRoundRankRst rst = new CurRoundRankRst();
                rst.id = id;
                rst.rank = showRank;
                rst.isUpdate = false;
                curRankList.Add(rst);
            }
            else
            {
                showRank = minRank + (i - 3);
                if (showRank == rank)   //此时是玩家
                {
                    CurRoundRankRst rst = new CurRoundRankRst();
                    rst.id = AIChallegeDataManager.playerCount;
                    rst.rank = rank;
                    rst.isUpdate = false;
                    curRankList.Add(rst);
                }
                int realRank = showRank;
                if (realRank >= rank)
                {
                    showRank++;
                }
                int id = AIChallegeDataManager.GetIdByRank(realRank);
                CurRoundRankRst rst1 = new CurRoundRankRst();
                rst1.id = id;
                rst1.rank = showRank;
                rst1.isUpdate = false;
                curRankList.Add(rst1);
            }
        }
    }

    /// <summary>
    /// Parses a fixed JSON sample into googleChallengeRankList and replaces any earlier entries;
    /// each item of the data array supplies a user id and name, headUri, score and rank.
    /// </summary>
    public static void TestLoadLB()
    {
        string testData = @"{""data"":[{""headUri"":""content://com.google.android.gms.games.background/images/69d0b273/164"",""score"":11,""user"":{""id"":""g00000000000000000001"",""name"":""SamplePlayer00001""},""rank"":1}]}";
        SimpleJSON.JSONNode jsonNode = SimpleJSON.JSONNode.Parse(testData);
        SimpleJSON.JSONNode arrayNode = jsonNode["data"];
        googleChallengeRankList.Clear();
        for (int i = 0; i < arrayNode.Count; i++)
        {
            GooglePlayScoreInfo info = new GooglePlayScoreInfo();
            info.id = (string)arrayNode[i]["user"]["id"];
            info.name = (string)arrayNode[i]["user"]["name"];
            info.headUri = (string)arrayNode[i]["headUri"];
            info.score = arrayNode[i]["score"].AsInt;
            info.rank = arrayNode[i]["rank"].AsInt;
            googleChallengeRankList.Add(info);
        }
    }

    public static int CheckRewardGold(int newRank)
    {
        int reward = 0;
        // Pays only when the new Google rank is positive and either beats the saved best rank or
        // no best rank is saved (-1). googleHistRank itself is not updated here;
        // SaveGoogleHistRank does that.
        if(newRank > 0)
        {
            int currRing = GetChallengeBestRings();
            if (newRank < googleHistRank || googleHistRank < 0)
            {
                //结算等级
                int currLev = GetPlayerLev(currRing);
                int lastLev = GetPlayerLev(GetChallengeOldRecord());
                int count = GameConfig.challegeLevValue.Length;
                // The reward sums the challegeLevReward entries from lastLev to currLev - 1.
                // Example: going from level 2 to level 4 pays entries 2 and 3. Saving the current
                // best rings afterwards keeps the same levels from being paid twice.
                if(currLev > lastLev)
                {
                    for (int i = lastLev; i < currLev; i++)
                    {
                        reward += GameConfig.challegeLevReward[i];
                    }
                }
                SaveGoogleOldRecord(currRing);
            }
        }
        return reward;
    }

    public static int GetPlayerLev(int ring)
    {
        // Returns one plus the index of the first threshold that the rings are below, or the
        // threshold count when the rings are below none. Example with thresholds [100, 200, 300]:
        // 50 gives 1, 150 gives 2 and 350 gives 3.
        for (int i = 0; i < GameConfig.challegeLevValue.Length; i++)    
        {
            if (ring < GameConfig.challegeLevValue[i])
            {
                return i + 1;
            }
        }
        return GameConfig.challegeLevValue.Length;
    }

}
