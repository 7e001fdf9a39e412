/*
 * Keeps the shared state of the simulated AI field: the players, their ids ordered by total rings,
 * the ids still shooting, and the round and game flags that AIManager reads. InitAiData resets
 * everything, and GeneralAiPlayerByLev then creates playerCount players with levels spread around
 * a given ring total. At the start of each round InitDataForNewRound loads the level data and
 * resets per-round counters. Each RefreshRoundArrowData call has every unfinished player shoot one
 * arrow, moves that player up the ranking, and raises the round and game-over flags. GetRank
 * places any total among the AI players by binary search.
 */
using UnityEngine;
using System.Collections.Generic;

//AI玩家数据管理器
public class AIChallegeDataManager 
{
    /// <summary>
    /// Level settings for the current round; RefreshRoundArrowData reads its arrowCount, so
    /// InitDataForNewRound or RerfeshRoundData must set it before the first volley.
    /// </summary>
    public static GameLevData gameLevData;
	public static int playerCount = 24; //ＡＩ玩家总数量
    private static List<AIPlayer> aiPlayerList = new List<AIPlayer> (); //Ai玩家数据列表
	/// <summary>
	/// Player ids sorted by totalRings in ascending order, so the last entry is the leader;
	/// MerchOneRstToSortList keeps this order, and GetRank and GetIdByRank count from the end.
	/// </summary>
	private static List<int> sortResult = new List<int>();//排名排序结果
	/// <summary>
	/// Ids of players who still hold arrows; RefreshRoundArrowData removes each player once they
	/// finish.
	/// </summary>
	private static List<int> uncomplPlayers = new List<int>();//未完成挑战的Ai玩家
    public static int curRoundArrows = 0;//当前回合的比赛箭数
	public static bool isRoundArrowCompelete = false; //一轮箭数发完的标记
	public static bool isRoundCompelete = false; //一回合结束的标记
	public static bool isGameOver = false; //游戏结束的标记
	public static bool isChallengeAIReady = false; //AI完成资源加载可以开始的标记


	public AIChallegeDataManager()
	{
	}

	//初始化数据
	public static void InitAiData()
	{
		// GeneralAiPlayerByLev appends to these lists without clearing them, so this reset must
		// run before it or ids are duplicated.
		aiPlayerList.Clear ();
		sortResult.Clear ();
		uncomplPlayers.Clear ();

		isRoundArrowCompelete = false;
		isGameOver = false;
		isRoundCompelete = false;
		isChallengeAIReady = false;
		curRoundArrows = 0;
	}

	//生成Ai玩家
	private static void GeneralAiPlayer()
	{
		for (int  i = 0; i < playerCount; i++) {
			AIPlayer aiPlayer = new AIPlayer ();
			aiPlayer.InitData (i);
			aiPlayerList.Add (aiPlayer);
			sortResult.Add (i);
			uncomplPlayers.Add (i);
		}
	}

    /// <summary>
    /// Builds playerCount players around the level that ring falls into. A random tenth of the
    /// players go one level higher, a random group gets lower levels, and the rest keep the level
    /// (one lower if it is the top level). With 24 players, integer division gives 24 / 10 = 2
    /// higher and 24 / 2 = 12 at level, which leaves 10 lower.
    /// </summary>
    public static void GeneralAiPlayerByLev(int ring)
    {
        //根据玩家的环数　划分玩家所属等级
        int level1Player = 1;
        int level2Player = 1;
        int levelMinPlayer = playerCount / 10;//较优秀的玩家默认占比10%
        int levelMiddlePlayer = playerCount / 2;//中等玩家占比50%
        int levelMinPlayer2 = playerCount - levelMinPlayer - levelMiddlePlayer;//最下等的玩家默认占比40%

        int level = GetPlayerLev(ring);
        level2Player = level - 2;
        level1Player = level + 1;
        // The top level has no band above it, so the strong group stays at the top level.
        if(level == GameConfig.challegeLevValue.Length)
        {
            level1Player = level;
        }
        // Keeps the lower bound at level 1 or above.
        if(level <= 2)
        {
            level2Player = 1; 
        }

        List<int> minLevelPlayerIndexList = new List<int>();
        List<int> minLevelPlayerIndexList2 = new List<int>();

        int playerIndex = levelMinPlayer;
        int checKNum = 0;
        // Draws random ids until enough distinct ones are found. Both loops end because the two
        // groups together need playerCount minus the middle share, which is never more than
        // playerCount.
        while (playerIndex > 0)
        {
            checKNum = Random.Range(0, playerCount);
            if (minLevelPlayerIndexList.IndexOf(checKNum) < 0)
            {
                minLevelPlayerIndexList.Add(checKNum);
                playerIndex--;
            }
        }
        playerIndex = levelMinPlayer2;

        while (playerIndex > 0)
        {
            checKNum = Random.Range(0, playerCount);
            if ((minLevelPlayerIndexList.IndexOf(checKNum) < 0) && (minLevelPlayerIndexList2.IndexOf(checKNum) < 0))
            {
                minLevelPlayerIndexList2.Add(checKNum);
                playerIndex--;
            }
        }

        for (int i = 0; i < playerCount; i++)
        {
            AIPlayer aiPlayer = new AIPlayer();
            aiPlayer.InitData(i);
            aiPlayerList.Add(aiPlayer);
            sortResult.Add(i);
            uncomplPlayers.Add(i);
            // Ordinary players are pulled down one step at the top level, so only the strong group
            // reaches the top band.
            int currentLev = level;
            if(GameConfig.challegeLevValue.Length == level)
            {
                currentLev = level - 1;
            }
            if (minLevelPlayerIndexList.IndexOf(i) >= 0)
            {//把此玩家添加进比较优秀的等级
                currentLev = level1Player;              
            }else if(minLevelPlayerIndexList2.IndexOf(i) >= 0)
            {
                if (level2Player < level - 2)
                {
                    currentLev = level2Player;
                }
                else
                {
                    // Unity's integer Random.Range excludes its upper bound, so weaker players
                    // land between level2Player and level - 1.
                    currentLev = Random.Range(level2Player, level);
                }
            }
            aiPlayer.level = currentLev;
        }
        
    }

    /// <summary>
    /// Maps a ring total to a 1-based level: the index of the first threshold in challegeLevValue
    /// that ring is below, plus one, or the array length when ring reaches every threshold. For
    /// example, with thresholds {300, 500, 700}, 450 gives 2 and 800 gives 3.
    /// </summary>
    private static int GetPlayerLev(int ring)
    {
        for(int i = 0; i < GameConfig.challegeLevValue.Length;i++)
        {
            if(ring < GameConfig.challegeLevValue[i])
            {
                return i+1;
            }
        }
        return GameConfig.challegeLevValue.Length;
    }

	//初始化为了新一波ｎ轮次挑战　做数据处理
	public static void InitDataForNewRound()
	{
		curRoundArrows = 0;
		isRoundCompelete = false;
		// Only players still in play get their per-round counters reset.
		for (int i = 0; i < uncomplPlayers.Count; i++) {
			aiPlayerList [uncomplPlayers [i]].RefreshAiRoundData ();
		}
        gameLevData = GameDataManager.GetGameLevData();
    }
    //更新数据
    public static void RerfeshRoundData()
    {
        gameLevData = GameDataManager.GetGameLevData();
        isRoundArrowCompelete = false;
    }


    //提供AIPlayer数据
    public static AIPlayer GetAiPlayerData(int id)
	{
		return aiPlayerList [id];
	}


	public static int GetAiPlayerCount()
	{
		return aiPlayerList.Count;
	}


	//刷新一轮数据
	public static void RefreshRoundArrowData()
	{
	        curRoundArrows ++;
		int i = 0;
		// i advances only when the current player stays, because RemoveAt shifts the next id into
		// slot i.
		while (i < uncomplPlayers.Count) 
		{
			int playerIndex = uncomplPlayers[i];
			//模拟一箭
			aiPlayerList[playerIndex].SimulateOneShoot (1);
			//归并一次排序
			MerchOneRstToSortList (playerIndex);

			if (aiPlayerList [playerIndex].aiChallengeData.isFinish) 
			{
				uncomplPlayers.RemoveAt (i);
				aiPlayerList [playerIndex].aiChallengeData.curArrowRing = 0;
			}else
			{
				i++;
			}
		}
		isRoundArrowCompelete = true;
		// A round ends after gameLevData.arrowCount volleys. The game ends when that happens on
		// the last round index, or earlier once every player has finished.
		if (curRoundArrows >= gameLevData.arrowCount) 
		{
			isRoundCompelete = true;
			if (ChallengeDataManager.curIndex >= ChallengeDataManager.GetRoundDataCount () - 1)
				isGameOver = true;
		}

		if (uncomplPlayers.Count == 0)
			isGameOver = true;
	}


	//将一个玩家的新成绩插入排序结果
	public static void MerchOneRstToSortList(int index)
	{
		// Totals only grow, so a player can only move toward the end. The code scans right for the
		// first entry whose total is at least the new one, steps back one, shifts the entries in
		// between left by one, and drops the id there. Example: ids a, b, c, d with totals 5, 8,
		// 12, 20, and a rising to 15. The scan stops at 20 (right = 3), right becomes 2, b and c
		// shift down, and the order becomes b, c, a, d. A player who ties another stays below it.
		int cirTotalRing = aiPlayerList [index].aiChallengeData.totalRings;
		int sortListIndex = sortResult.IndexOf (index);
		int right = sortListIndex + 1;

		// The bound uses aiPlayerList.Count, which equals sortResult.Count because both lists are
		// filled together.
		for (; right < aiPlayerList.Count; right++) 
		{
			if(cirTotalRing <= aiPlayerList[sortResult[right]].aiChallengeData.totalRings)
			{
				break;
			}
		}
		right--;
		for (int i = sortListIndex; i < right; i++) 
		{
		      sortResult [i] = sortResult [i + 1];
		}
		sortResult [right] = index;
	}


	//获取排名
	public static int GetRank(int rings)
	{
		 // Rank counts down from the top of the ascending list. A search result of Count - 1 means
		 // rank 1, and -1 becomes Count + 1. With 24 players, a total between positions 20 and 21
		 // gives mid 20 and rank 4.
		 int rst = BinarySearchOrder (rings,0,sortResult.Count - 1);
		 int realRank = sortResult.Count - rst;

		return realRank;
	}

	//二分法查找位置
	private static int BinarySearchOrder(int rings,int low,int high )
	{
		// Compares the totals at mid and mid + 1, so the list needs at least two players. It
		// returns mid when rings lies between those two totals and handles the top two slots
		// separately once the upper half runs out.
		int mid = (low + high) / 2;
		int curRings = aiPlayerList [sortResult [mid]].aiChallengeData.totalRings;
		int nextRings = aiPlayerList [sortResult [mid+1]].aiChallengeData.totalRings;
		if(rings >= curRings && rings <= nextRings)
		{
			return mid;
		}else if(rings > nextRings)
		{
			low = mid+2;
			if(low > sortResult.Count - 2)
			{
				curRings = aiPlayerList [sortResult [low]].aiChallengeData.totalRings;
				if(rings >= curRings)
				{//此人成绩是最好的
					return sortResult.Count-1;
				}else
				{
					return sortResult.Count-2;
				}
			}
		}else
		{
			high = mid-1;
			if(high <= 0)
			{
				return -1;
			}
		}
		return BinarySearchOrder (rings, low, high);
	}

    //通过排名获取玩家的Id
    public static int GetIdByRank(int rank)
    {
        // Rank 1 maps to the last, highest-scoring entry, and rank Count maps to index 0.
        int sortIndex = sortResult.Count - rank;
        return sortResult[sortIndex];
    }
}
