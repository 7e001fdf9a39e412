/*
 * Keeps the challenge missions in static state. InitMissionData loads the mission list from
 * config, then restores a completion bitmap saved under "mapsetMission", then rebuilds the
 * ascending list of unfinished mission indices from it. It then restores the offered pool from
 * "MissionPool", or generates a new one. The order matters: the bitmap must exist before the
 * unfinished list is rebuilt, and pool generation draws from that list. Finishing a mission sets
 * its bit and drops it from the unfinished list. curIndex selects the current mission inside the
 * pool, and skips are counted separately.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using UnityEngine.UI;
using DG.Tweening;
using Debug = UnityEngine.Debug;

/// <summary>
/// 挑战任务，关于任务数据的管理
/// </summary>
public class MissionDataManager
{
	/// <summary>
	/// Bit i (word i/32, bit i%32) is set once mission i is finished; both the local bitmap methods
	/// and the BitMapManager calls read and write this array.
	/// </summary>
	private static int[] mapsetMission;

	public static bool isMissionDataLoaded = false;
	/// <summary>
	/// A position within curMissions, not a mission index; GetCurMissionDataId maps it through the
	/// pool.
	/// </summary>
	public static int curIndex = 0;

	private static List<GameLevData> missionDatas = new List<GameLevData>();

	/// <summary>
	/// Ascending order matters, because the tiered draws in GenerateBitchMission only take from the
	/// front of this list.
	/// </summary>
	private static	List<int> uncompeleteMissions = new List<int>(); // 未完成挑战对应的missionData下标

	private static List<int> curMissions = new List<int>();// 玩家可选关卡

	public static int skipMissionCount = 0;

	public MissionDataManager()
	{
	}

	/// <summary>
	/// 初始化任务(玩家每次通关任务都会得到一个新的任务，这是系统提供的玩家可选的任务编号，
	/// 一一对应任务库中任务的编号，即uncompeleteMissions)
	/// </summary>
	public static void InitMissionData ()
	{
		// 读取关卡数据文件
		missionDatas = JsonUtil.parseMissionDatas ("Conf/MissionsData", "missionData");
		BitMapManager.LoadLoacalBitmap(missionDatas.Count, out mapsetMission, "mapsetMission");
		ResetUncompeleteMissions();
		// Must follow ResetUncompeleteMissions, since an empty saved pool triggers
		// GenerateBitchMission, which reads the unfinished list.
		ReadLocalMissionsPool ();
		skipMissionCount = PlayerPrefs.GetInt ("skipMissionCount", 0);
	}

	/// <summary>
	/// 存取某关卡n是否做了
	/// </summary>
	public static void LoadLoacalMapsetMission()
	{
		int bitsPerInt = 32;
		// With 70 missions this gives 70/32+1 = 3 ints, covering bits 0 to 95.
		int length = missionDatas.Count / bitsPerInt + 1;

		mapsetMission = new int[length];
		for (int i = 0; i < length; i++) 
		{
			mapsetMission[i] = 0;
		}
		int[] mapsetMissioned = PlayerPrefsX.GetIntArray ("mapsetMission");
		for (int i = 0; i < mapsetMissioned.Length; i++) 
		{
			// ORing keeps every saved finished bit in the freshly zeroed array before it is
			// written back.
			mapsetMission[i] = mapsetMission[i] | mapsetMissioned[i];
		}
		PlayerPrefsX.SetIntArray ("mapsetMission", mapsetMission);
	}

	public static int[] GetBitMaps(){
		return mapsetMission;
	}

	public static void SaveLoacalMapsetMission()
	{
		PlayerPrefsX.SetIntArray ("mapsetMission", mapsetMission);
	}    

	public static bool GetBitmapMission (int id)
	{
		int bitsPerInt = 32;
		// For id 37: word 1, bit 5, mask 32.
		int i = id / bitsPerInt;
		int bit = id % bitsPerInt;
		int mask = 0;
		mask = 1 << bit;
		// Any nonzero AND result is true, including bit 31, whose mask is negative.
		return Convert.ToBoolean( mapsetMission[i] & mask );
	}

	/// <summary>
	/// 设置第n个任务完成
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="isFinish">If set to <c>true</c> is finish.</param>
	public static void SetBitmapMission (int id, bool isFinish)
	{
		int bitsPerInt = 32;
		int i = id / bitsPerInt;
		int bit = id % bitsPerInt;
		int mask = 0;
		mask = 1 << bit;
		// Setting or clearing the bit both persist the whole array right away.
		if (isFinish)
		{
			mapsetMission[i] = mapsetMission[i] | mask;
		}
		else 
		{
			mapsetMission [i] = mapsetMission [i] & ~mask;
		}
		PlayerPrefsX.SetIntArray ("mapsetMission", mapsetMission);
	}


	/// <summary>
	/// Gets the mission count.
	/// </summary>
	/// <returns>The mission count.</returns>
	public static int GetMissionCount ()
	{
		return missionDatas.Count;
	}

	/// <summary>
	/// 获取关卡数据
	/// </summary>
	/// <returns>The mission data.</returns>
	public static GameLevData GetMissionData (int id)
	{
		// Returns null on empty data or an id past the end.
		if (missionDatas.Count == 0 || id >= missionDatas.Count) {
			return null;
		}
		return missionDatas [id];
	}


	/// <summary>
	/// 获取未完成任务的数量
	/// </summary>
	/// <returns>The uncomplete mission count.</returns>
	public static int GetUncompleteMissionCount ()
	{
		return uncompeleteMissions.Count;
	}

	/// <summary>
	/// Resets the uncompelete missions.
	/// </summary>
	public static void ResetUncompeleteMissions ()
	{
		uncompeleteMissions.Clear ();
		for (int i = 0; i < missionDatas.Count; i++) {
			if (!BitMapManager.GetBitmap(mapsetMission, i))
				uncompeleteMissions.Add (i);
		}
	}

	/// <summary>
	/// Checks the mission finish.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void CheckMissionFinish (int id)
	{
		// 如果已完成，从uncompelete列表中删除
		if (BitMapManager.GetBitmap(mapsetMission, id)) {
			// Removes the id only if its bit is already set; ids that are absent leave the list
			// unchanged.
			int index = uncompeleteMissions.IndexOf (id);
			if (index != -1) {
				uncompeleteMissions.RemoveAt (index);
			}
		}
	}

	/// <summary>
	/// Finishs the one mission.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void FinishOneMission (int id)
	{
		BitMapManager.SetBitmap(mapsetMission, id, true, "mapsetMission");

		// Calling this twice with the same id is harmless, because the second IndexOf returns -1.
		int index = uncompeleteMissions.IndexOf (id);
		if (index != -1) {
			uncompeleteMissions.RemoveAt (index);
		}
	}

	/// <summary>
	/// 检测是否可以生成新任务
	/// </summary>
	/// <returns><c>true</c>, if can reflush mission was caned, <c>false</c> otherwise.</returns>
	public static bool CanReflushMission ()
	{
		// 如果未完成任务数大于(总任务数-3), 只能获取未完成数的任务
		if (uncompeleteMissions.Count > missionDatas.Count - GameConfig.prepMissionCount) {
			// Reached while fewer than GameConfig.prepMissionCount missions are complete.
			return false;
		}

		// 如果未完成数小于5, 不需刷新任务
		if (uncompeleteMissions.Count <= 5) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Gets the complete count.
	/// </summary>
	/// <returns>The complete count.</returns>
	public static int GetCompleteCount ()
	{
		return missionDatas.Count - uncompeleteMissions.Count;
	}

	public static int GenerateBitchMission ()
	{
		// 清空
		curMissions.Clear ();

		// 5个关卡
		int setCount = 5;
		// 如果未完成任务数少于5, 取所有未完成数的任务
		if (uncompeleteMissions.Count <= setCount) {
			// With five or fewer left, it offers all of them and returns that real count, which
			// can be 0.
			for (int i = 0; i < uncompeleteMissions.Count; i++) {
				curMissions.Add (uncompeleteMissions [i]);
			}
			PlayerPrefsX.SetIntList ("MissionPool", curMissions);
			return uncompeleteMissions.Count;
		}

		int normalCnt = GameConfig.norandomMissionCOunt;
		int complete_limit1 = 50;
		int complete_limit2 = 75;
		int complete_limit3 = 100;
		int complete_limit4 = 130;

		int complete_recruit1 = 35;
		int complete_recruit2 = 65;
		int complete_recruit3 = 90;
		int complete_recruit4 = 120;
		int alreadyComplete = missionDatas.Count - uncompeleteMissions.Count;

		// 如果小于3, 则优先完成
		if (uncompeleteMissions.Count > missionDatas.Count- normalCnt) {
			// While fewer than norandomMissionCOunt missions are complete, it offers the first
			// five unfinished missions in order, with no randomness.
			for (int i = 0; i < setCount; i++) {
				curMissions.Add (uncompeleteMissions [i]);
			}
		}
		// 随机抽出5个未完成的关卡
		else if (uncompeleteMissions.Count > missionDatas.Count - complete_recruit1)
		{
			// Each tier caps the random draw to the first (limit - completed) unfinished entries,
			// so players see low-numbered missions first.
			GeneralCurMissisonWithLimit (complete_limit1 - alreadyComplete);
		}
		else if (uncompeleteMissions.Count > missionDatas.Count - complete_recruit2)
		{
			// With 200 missions and 40 completed, 160 > 135, so max = 75 - 40 = 35 and the picks
			// come from the first 35 unfinished entries.
			GeneralCurMissisonWithLimit (complete_limit2 - alreadyComplete);
		}
		else if (uncompeleteMissions.Count > missionDatas.Count - complete_recruit3)
		{
			GeneralCurMissisonWithLimit (complete_limit3 - alreadyComplete);
		}
		else if (uncompeleteMissions.Count > missionDatas.Count - complete_recruit4)
		{
			GeneralCurMissisonWithLimit (complete_limit4 - alreadyComplete);
		}
		else {
			for (int i = 0; i < setCount; i++) {
				// 获取随机的任务编号
				int tempIndex = -1;// 随机任务数组的下标
				int index = -1; // 任务数据的下标
				do {
					// Retries until it draws an index not yet in the pool; more than five
					// unfinished entries exist here, so five distinct picks are possible.
					tempIndex = UnityEngine.Random.Range (0, uncompeleteMissions.Count);
					index = uncompeleteMissions [tempIndex];
				} while (curMissions.IndexOf (index) >= 0);

				curMissions.Add (index);
			}
		}
		PlayerPrefsX.SetIntList ("MissionPool", curMissions);
		// Five missions were picked in this branch.
		return setCount;
	}

	private static void GeneralCurMissisonWithLimit(int max)
	{
		int setCount = 5;
		for (int i = 0; i < setCount; i++) {
			// 获取随机的任务编号
			int tempIndex = -1;// 随机任务数组的下标
			int index = -1; // 任务数据的下标
			do {
				// Random.Range with ints excludes max, so picks land in entries 0 to max-1; this
				// needs at least five distinct entries in that range.
				tempIndex = UnityEngine.Random.Range (0, max);
				index = uncompeleteMissions [tempIndex];
			} while (curMissions.IndexOf (index) >= 0);

			curMissions.Add (index);
		}
	}



	/// <summary>
	/// Removes the mission after award.
	/// </summary>
	/// <param name="index">Index.</param>
	public static void RemoveMissionAfterAward (int index)
	{
	
		// The index is a position in the pool, and the shortened pool is saved at once.
		curMissions.RemoveAt (index);
		PlayerPrefsX.SetIntList ("MissionPool", curMissions);
	}

	public static	List<int> GetCurMissionsPool ()
	{
		return curMissions;
	}

	/// <summary>
	/// Reads the local missions pool.
	/// </summary>
	private static void ReadLocalMissionsPool ()
	{
		// An empty or missing saved pool leads to regeneration, which also saves the new pool.
		curMissions = PlayerPrefsX.GetIntList ("MissionPool");
		if (curMissions.Count == 0) {
			GenerateBitchMission ();
		}
	}

	/// <summary>
	/// Reads the local missions awards.
	/// </summary>
	private static void ReadLocalMissionsAwards ()
	{
		if (curMissions.Count == 0) {
			GenerateBitchMission ();
		}
	}

	public static int GetCurMissionDataId ()
	{
		// curIndex must be a valid pool position.
		return curMissions [curIndex];
	}

	/// <summary>
	/// 获取当前任务数据
	/// </summary>
	/// <returns>The current mission data.</returns>
	public static GameLevData GetCurMissionData (int index)
	{
		// Maps the pool position to a mission index, then to its data.
		GameLevData data = missionDatas [curMissions [index]];
		return data;
	}

	public static GameLevData GetCurMissionLevData()
	{
		return missionDatas [GetCurMissionDataId ()];
	}

	/// <summary>
	/// 跳过一个任务
	/// </summary>
	public static void SkipAMission ()
	{
		skipMissionCount++;
		PlayerPrefs.SetInt ("skipMissionCount", skipMissionCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// 获取已经完成挑战的数量
	/// </summary>
	/// <returns>The finish challenge count.</returns>
	public static int GetFinishChallengeCount ()
	{
		// With 100 missions, 30 unfinished and 5 skips, this gives 65.
		return GetMissionCount () - GetUncompleteMissionCount () - skipMissionCount;
	}
}
