using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One prize won in the current prize-draw game.
/// </summary>
public class PrizeInfo
{
	public AwardType awardType;
	public int id;
	public int count;
	public float orcData1;
	public float orcData2;
	public bool isNew;
}

/// <summary>
/// 抽奖奖品数据管理
/// </summary>
public class PrizeDataManager:MonoBehaviour
{
	/// <summary>
	/// All members are static; InitPrizeData must run first so that prizesThisGame exists.
	/// </summary>
	private static List<GameLevData> prizeDatas = new List<GameLevData> ();
	// 游戏编号
	private static int curIndex = 0;

	public static int drawPrizeCount = 0;
	public static int winPrizeCount = 0;

	/// <summary>
	/// Inits the prize data.
	/// </summary>
	public static void InitPrizeData ()
	{
		prizeDatas = JsonUtil.parseMissionDatas ("Conf/PrizeLevData", "prizeLevData");
		drawPrizeCount = PlayerPrefs.GetInt ("DrawPrizeCount", 0);
		winPrizeCount = PlayerPrefs.GetInt ("winPrizeCount", 0);

		prizesThisGame = new List<PrizeInfo> ();
	}

	/// <summary>
	/// Gets the prize data count.
	/// </summary>
	/// <returns>The prize data count.</returns>
	public static int GetPrizeDataCount ()
	{
		return prizeDatas.Count;
	}

	/// <summary>
	/// Gets the prize data.
	/// </summary>
	/// <returns>The prize data.</returns>
	/// <param name="id">Identifier.</param>
	public static GameLevData GetPrizeData (int id)
	{
		// The id is 1-based; the valid range is 1 to Count, and 0 indexes -1.
		if (prizeDatas.Count == 0 || id > prizeDatas.Count) {
			return null;
		}
		return prizeDatas [id - 1];
	}


	/// <summary>
	/// Adds the prize count.
	/// </summary>
	public static void AddPrizeCount ()
	{
		drawPrizeCount ++;
		PlayerPrefs.SetInt ("DrawPrizeCount", drawPrizeCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Resets the prize game data.
	/// </summary>
	public static void ResetPrizeGameData ()
	{
		// Increments first, so the 1st to 4th draws use levels 0 to 3 in order and later draws
		// pick at random.
		AddPrizeCount ();

		if (drawPrizeCount < 5) {
			curIndex = drawPrizeCount - 1;
		} else {
			// With no prize levels loaded this returns 0 and GetCurLevData fails.
			curIndex = UnityEngine.Random.Range (0, prizeDatas.Count);
		}

		GameLevTargetManager.ResetTargetData ();
		prizesThisGame.Clear ();
	}

	/// <summary>
	/// Gets the current level data.
	/// </summary>
	/// <returns>The current level data.</returns>
	public static GameLevData GetCurLevData ()
	{
		return prizeDatas [curIndex];
	}


	// 获取玩家抽奖成功的结果
	private static List<PrizeInfo> prizesThisGame;

	/// <summary>
	/// Gets the prize count.
	/// </summary>
	/// <returns>The prize count.</returns>
	public static int GetPrizeCount ()
	{
		return prizesThisGame.Count;
	}

	/// <summary>
	/// Gets the prize.
	/// </summary>
	/// <returns>The prize.</returns>
	/// <param name="index">Index.</param>
	public static PrizeInfo GetPrize (int index)
	{
		if (index < 0 || index > prizesThisGame.Count - 1) {
			return null;
		}
		return prizesThisGame [index];
	}


	/// <summary>
	/// Gets the equip prize.
	/// </summary>
	/// <returns>The equip prize.</returns>
	public static PrizeInfo GetEquipPrize ()
	{
		for (int i = 0; i < prizesThisGame.Count; i++) {
			if (prizesThisGame [i].awardType == AwardType.equip) {
				return prizesThisGame [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Adds the new prize.
	/// </summary>
	/// <param name="newPrize">New prize.</param>
	public static void AddNewPrize (PrizeInfo newPrize)
	{
		prizesThisGame.Add (newPrize);
	}

	/// <summary>
	/// Adds the win count.
	/// </summary>
	public static void AddWinCount ()
	{
		winPrizeCount ++;
		PlayerPrefs.SetInt ("winPrizeCount", winPrizeCount);
		PlayerPrefs.Save ();
	}
}
