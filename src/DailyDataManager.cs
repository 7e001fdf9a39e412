/*
 * Runs the daily task list. Configs are grouped by task type. On each new day, dailyCount - 1
 * distinct types plus completeDaily are drawn, sorted and saved, and one config of each type is
 * picked for play. Each type's position in curTaskTypes is its slot, which indexes dailyInuse, the
 * progress list and the complete and receive bitmaps, all kept in PlayerPrefs. dailyShowOrder
 * arranges the picked config ids for display. Call ReadConf, then Init, then CheckAfterInit before
 * the other methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyDataManager
{

	private static List<DailyData> dailyDatas;
	private static List<List<int>> dailyGrpByType;          // 按task类型分组的日常任务
	/// <summary>
	/// Config id chosen for each slot, in the same order as curTaskTypes.
	/// </summary>
	private static List<int> dailyInuse;
	private static List<int> dailyShowOrder;          // 任务展示的顺序
	public static int dailyCompleteCount;               // 完成的任务数量
	/// <summary>
	/// Time of the last refresh as a string, saved under lastDailyTime and checked by
	/// TimeManager.IsDayRefresh.
	/// </summary>
	private static string lastDailyTime;
    /// <summary>
    /// Slots per day, counting the final completeDaily slot; ResetTaskPool draws dailyCount - 1
    /// other types.
    /// </summary>
    public static int dailyCount = 6;
    /// <summary>
    /// Number of type groups built by GrpByType; task values must fall in 1 to typeCount.
    /// </summary>
    public static int typeCount = 15;

	/// <summary>
	/// One bit per slot, saved under DailyCompleteBitmap and DailyReceiveBitmap.
	/// </summary>
	private static int[] completeBitmap;
	private static int[] receiveBitmap;

	/// <summary>
	/// Today's task types as ints, sorted ascending and saved under curTaskTypes.
	/// </summary>
	private static List<int> curTaskTypes;
	private static List<int> completePercent;          // 不同类型的完成进度
	public static bool isAllReceived = false;
    public static int dailyCompleteTotal = 0;                  // 完成任务总数

	// *************************** 初始化相关 ****************************
	public static void ReadConf()
	{
		dailyDatas = JsonUtil.ParseDailyDatas();
	}
	public static void LoadLocalData()
	{
        dailyCompleteTotal = PlayerPrefs.GetInt("dailyCompleteTotal", 0);
	}
	/// <summary>
	/// Needs ReadConf first, since GrpByType walks dailyDatas.
	/// </summary>
	public static void Init()
	{
        dailyShowOrder = new List<int>();
        dailyCompleteTotal = PlayerPrefs.GetInt("dailyCompleteTotal", 0);
        GrpByType();
	}
	/// <summary>
	/// The order matters: types must be refreshed or loaded before configs are picked for them, the
	/// show order reads those picks and the bitmaps, and the count reads the bitmaps.
	/// </summary>
	public static void CheckAfterInit()
	{
		CheckRefreshDailyTask();
		ReorderDailyDataByType();
		ResetDailyShowOrder();
		CalCompleteCount();
	}
	// 排序
	private static void GrpByType()
	{
		// Group k holds the ids of the configs whose task value is k + 1.
		dailyGrpByType = new List<List<int>>();
		for (int i = 0; i < typeCount; i++)
		{
			List<int> tmp = new List<int>();
			dailyGrpByType.Add(tmp);
		}
		for (int i = 0; i < dailyDatas.Count; i++)
		{
			DailyData data = dailyDatas[i];
			dailyGrpByType[(int)data.task - 1].Add(data.id);
		}
	}

	/// <summary>
	/// 根据刷新出来的类型选择数据
	/// </summary>
	static void ReorderDailyDataByType()
	{
		// Runs on every CheckAfterInit, so the picks are drawn again even when saved types are
		// loaded.
		dailyInuse = new List<int>();
		for (int i = 0; i < curTaskTypes.Count; i++)
		{
			int type = curTaskTypes[i];
			int count = dailyGrpByType[type - 1].Count;                   // 此类型的日常数据有多少种
			int r = UnityEngine.Random.Range(0, count);
			dailyInuse.Add(dailyGrpByType[type - 1][r]);
		}
	}

	// *********************** curTaskTypes任务池相关操作 **********************
	//  重置curTaskTypes
	private static void ResetTaskPool()
	{
		curTaskTypes = new List<int>();
		List<int> pool = new List<int>();
		for (int i = 0; i < dailyDatas.Count; i++)
		{
			pool.Add(i);
		}
		int sum = 0;
		int idx = 0;
		while (sum < dailyCount - 1)      //dailyCount - 1: 最后一条任务是完成所有日常任务领取任务包
		{
			idx = UnityEngine.Random.Range(0, pool.Count);
			int id = pool[idx];
			int type = (int)dailyDatas[id].task;
			// A draw is kept only if it is not completeDaily and its type is new. The drawn entry
			// leaves the pool either way, so each config is tried at most once.
			if (dailyDatas[id].task != TaskType.completeDaily && curTaskTypes.IndexOf(type) < 0)
			{
				curTaskTypes.Add(type);
				sum++;
			}
			pool.RemoveAt(idx);
		}
		// completeDaily is always added, then the list is sorted so that slot order follows type
		// value.
		curTaskTypes.Add((int)TaskType.completeDaily);
		PublicFunction.QSortListInt(ref curTaskTypes, 0, curTaskTypes.Count - 1);
        PlayerPrefsX.SetIntList("curTaskTypes", curTaskTypes);
	}
	private static void LoadTaskPool()
	{
		// Restores the day's saved state instead of drawing new tasks.
		isAllReceived = Convert.ToBoolean(PlayerPrefs.GetInt("isAllDailyReceived", 0));
		curTaskTypes = PlayerPrefsX.GetIntList("curTaskTypes");
		AssignDailyTask();
	}
	private static void ResetCompletePercent()
	{
		// Appends one zero per slot to the existing list, saves it and clears both bitmaps.
		for (int i = 0; i < curTaskTypes.Count; i++)
		{
			completePercent.Add(0);
		}
		PlayerPrefsX.SetIntList("dailyCompPercent", completePercent);
        BitMapManager.ResetBitMap(curTaskTypes.Count, out completeBitmap, "DailyCompleteBitmap");
        BitMapManager.ResetBitMap(curTaskTypes.Count, out receiveBitmap, "DailyReceiveBitmap");
	}
	// 根据本地数据给日常任务赋值
	private static void AssignDailyTask()
	{
		// Restores progress and both bitmaps from PlayerPrefs, sized by the loaded type count.
		completePercent = PlayerPrefsX.GetIntList("dailyCompPercent");
		BitMapManager.LoadLoacalBitmap(curTaskTypes.Count, out completeBitmap, "DailyCompleteBitmap");
		BitMapManager.LoadLoacalBitmap(curTaskTypes.Count, out receiveBitmap, "DailyReceiveBitmap");
	}
	private static void AdjustDailyTask(List<int> compPercentList)
	{
		// Copies the given values position by position over completePercent, appends zeros past
		// the end of that list, reloads the bitmaps and saves the progress.
		for (int i = 0; i < dailyDatas.Count; i++)
		{
			if (i < compPercentList.Count)
			{
				completePercent[i] = compPercentList[i];
			}
			else
			{
				completePercent.Add(0);
			}
		}
		BitMapManager.LoadLoacalBitmap(curTaskTypes.Count, out completeBitmap, "DailyCompleteBitmap");
		BitMapManager.LoadLoacalBitmap(curTaskTypes.Count, out receiveBitmap, "DailyReceiveBitmap");

		PlayerPrefsX.SetIntList("dailyCompPercent", completePercent);
	}

	public static void CalCompleteCount()
	{
		// Counts slots with the complete bit set, whether or not their reward was received.
		dailyCompleteCount = 0;
		for(int i = 0; i < curTaskTypes.Count; i++)
		{
			if (GetTaskBitmap(i))
			{
				dailyCompleteCount++;
			}
		}
	}
	// ************************  逻辑相关  **************************
	// 刷新日常任务
	static void RefreshDailyTask()
	{
		// Starts a new day: stamps the time, draws new types, and clears the bitmaps, the progress
		// and the all-received flag.
		dailyCompleteCount = 0;
		lastDailyTime = TimeManager.GetInstance().Now().ToString();
		PlayerPrefs.SetString("lastDailyTime", lastDailyTime);
		isAllReceived = false;
		ResetTaskPool();
        BitMapManager.ResetBitMap(curTaskTypes.Count, out completeBitmap, "DailyCompleteBitmap");
        BitMapManager.ResetBitMap(curTaskTypes.Count, out receiveBitmap, "DailyReceiveBitmap");
		completePercent = new List<int>();
		for (int i = 0; i < curTaskTypes.Count; i++)
		{
			completePercent.Add(0);
		}
        // PlayerPrefs.Save flushes the bitmaps and progress together with lastDailyTime.
        PlayerPrefsX.SetIntArray("DailyCompleteBitmap", completeBitmap);
        PlayerPrefsX.SetIntArray("DailyReceiveBitmap", receiveBitmap);
		PlayerPrefsX.SetIntList("dailyCompPercent", completePercent);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 检查是否刷新日常
	/// </summary>
	public static void CheckRefreshDailyTask()
	{
		lastDailyTime = PlayerPrefs.GetString("lastDailyTime", string.Empty);
		bool bRefresh = TimeManager.GetInstance().IsDayRefresh(lastDailyTime);
		// A refresh happens on a new day or when GameDataManager.isNeedRefreshData is set;
		// otherwise the saved day is restored.
		if (bRefresh || GameDataManager.isNeedRefreshData)
		{
			RefreshDailyTask();
		}
		else
		{
			LoadTaskPool();
		}
	}

	public static bool CheckDailyRefresh()
	{
		// Uses the cached lastDailyTime and rebuilds only the types, bitmaps and progress, not
		// dailyInuse or the show order.
		if (TimeManager.GetInstance().IsDayRefresh(lastDailyTime))
		{
			RefreshDailyTask();
			return true;
		}
		return false;
	}
	/// <summary>
	/// index is a slot index, not a show position.
	/// </summary>
	public static bool GetTaskBitmap(int index)
	{
		return BitMapManager.GetBitmap(completeBitmap, index);
	}

	public static bool GetTaskReceiveBitMap(int index)
	{
		return BitMapManager.GetBitmap(receiveBitmap, index);
	}
	public static DailyData GetDailyData(int id)
	{
		// id is 1-based; out-of-range ids give null.
		if (id > 0 && id <= dailyDatas.Count)
		{
			return dailyDatas[id - 1];
		}
		return null;
	}
	// 根据日常任务的展示顺序来获取日常任务
	public static DailyData GetDailyDataShow(int index)
	{
		// index is a position in dailyShowOrder, whose entries are config ids.
		if (index >= 0 && index < dailyShowOrder.Count)
		{
			int id = dailyShowOrder[index];
			return dailyDatas[id - 1];
		}
		return null;
	}
	// 根据日常任务的种类选择来获取日常任务
	public static DailyData GetDailyDataInUse(int index)
	{
		if (index >= 0 && index < dailyInuse.Count)
		{
			int id = dailyInuse[index];
			return dailyDatas[id-1];
		}
		return null;
	}
    public static int GetDailyDataCount()
    {
        return dailyDatas.Count;
    }
	public static int GetDailyDataInuseCount()
	{
		return dailyInuse.Count;
	}
	public static DailyData GetDailyDataWithType(TaskType type)
	{
		// Null when the type was not drawn today.
		int index =  GetIndexOfCurTasks(type);
		if (index == -1)
		{
			return null;
		}
		return GetDailyDataInUse(index);
	}
	public static bool IsTaskComplete(TaskType type)
	{
		// With dailyCount 6, the completeDaily slot counts as done once 5 rewards have been
		// received.
		if (type == TaskType.completeDaily)
		{
			int reeciveCount = GetReceiveCount();
			if (reeciveCount >= dailyCount - 1)                    // 因为最后一条是特殊的奖励，所以-1
			{
				return true;
			}
			return false;
		}
		int index = GetIndexOfCurTasks(type);
		if (index == -1)
		{
			Debug.LogError("there is no type of data :"+type);
			return false;
		}
		DailyData data = GetDailyDataInUse(index);
		// Other slots are done once their progress reaches the chosen config's passdata; e.g.
		// progress 3 with passdata 3 counts.
		if (completePercent[index] >= data.passdata)
		{
			return true;
		}
		return false;
	}
	// 根据类型获取当前任务的索引
	private static int GetIndexOfCurTasks(TaskType type)
	{
		return curTaskTypes.IndexOf((int)type);
	}
	// 完成任务
	public static void CompleteTask(int index, TaskType type)
	{
		// The count is raised without checking the bit, so CheckCompleteTask calls this only for
		// bits not yet set.
		dailyCompleteCount++;
		BitMapManager.SetBitmap(completeBitmap, index, true, "DailyCompleteBitmap");
		UmengTrack.Track(UmengTrack.TRACK_ID.dailyTask, 0, GetDailyTypeString(type), "complete", 0f, 0f);
	}

	private static string GetDailyTypeString(TaskType type)
	{
		// Labels for tracking events; any type not listed is sent as none.
		switch(type)
		{
			case TaskType.hitEye:
				return "hitEye";
			case TaskType.completeClassic:
				return "playClassic";
			case TaskType.completeDaily:
				return "allComplete";
			case TaskType.completeRush:
				return "playTimemode";
			case TaskType.completeTraining:
				return "playTraining";
			case TaskType.shootAtRing:
				return "shootAt";
			case TaskType.aboveRing:
				return "shootAbove";
			case TaskType.winGameTimes:
				return "winGame";
			case TaskType.completeRound:
				return "playRound";
			case TaskType.viewVideo:
				return "viewVideo";
			case TaskType.trainningChest:
				return "trainningChest";
			case TaskType.rushBurstCount:
				return "rushBurstCount";
			case TaskType.battlesTotal:
				return "battlesTotal";
			case TaskType.rushTotal:
				return "rushTotal";
			case TaskType.classicTotal:
				return "classicTotal";
			default:
				return "none";
		}
	}

	// 领取完成任务
	public static void ReceiveTask(int index)
	{
		// index is a show position. It is turned into a slot index through the task's type before
		// the receive bit is set.
		TaskType taskType = DailyDataManager.GetDailyDataShow(index).task;

		int tindex = GetIndexOfCurTasks(taskType);
		if (tindex >= 0)
		{
			BitMapManager.SetBitmap(receiveBitmap, tindex, true, "DailyReceiveBitmap");
			UmengTrack.Track(UmengTrack.TRACK_ID.dailyTask, 0, GetDailyTypeString(taskType), "receive", 0f, 0f);
            // The received total spans all days and is saved immediately.
            dailyCompleteTotal ++;
            PlayerPrefs.SetInt("dailyCompleteTotal", dailyCompleteTotal);
            PlayerPrefs.Save();
		}
		else
		{
			Debug.LogError("GetIndexOfCurTasks failed, index = "+tindex);
		}
	}
	public static void AddCompPercetCount(TaskType type, int count)
	{
		// Types not drawn today are logged and ignored. Otherwise the progress is raised and saved
		// at once.
		int index = GetIndexOfCurTasks(type);
		if (index == -1)
		{
			Debug.Log("there is no type of data :" + type);
			return;
		}
		completePercent[index] += count;
		PlayerPrefsX.SetIntList("dailyCompPercent", completePercent);
	}
	public static int GetCompPercetCount(TaskType type)
	{
		int index = GetIndexOfCurTasks(type);
		if (index == -1)
		{
			Debug.LogError("there is no type of data :"+type);
			return 0;
		}
		return completePercent[index];
	}
	// 监测任务是否完成
	public static bool CheckCompleteTask(TaskType type)
	{
		// Returns true only on the call that first finds the slot complete and sets its bit; a
		// slot already flagged returns false.
		bool isComplete = false;
		int index = GetIndexOfCurTasks(type);
		if (index >= 0)
		{
			if (!BitMapManager.GetBitmap(completeBitmap, index))
			{
				isComplete = IsTaskComplete(type);
				if (isComplete)
				{
					CompleteTask(index, type);
				}
			}
		}
		else
		{
			Debug.LogError("GetIndexOfCurTasks failed, index="+index);
		}
		return isComplete;
	}
	public static TaskStatus GetTaskStatus(int index)
	{
		// index is a slot index. The received status requires the complete bit as well.
		if (GetTaskBitmap(index))
		{
			if (!GetTaskReceiveBitMap(index))
			{
				return TaskStatus.completed;
			}
			return TaskStatus.received;
		}
		return TaskStatus.notComplete;
	}

	public static TaskStatus GetShowTaskStatus(int index)
	{
		DailyData data = GetDailyDataShow(index);
		// Converts the show position to a slot index through the task type before reading the
		// bitmaps.
		int tindex = GetIndexOfCurTasks(data.task);
		if (tindex >= 0)
		{
			if (GetTaskBitmap(tindex))
			{
				if (!GetTaskReceiveBitMap(tindex))
				{
					return TaskStatus.completed;
				}
				return TaskStatus.received;
			}
			return TaskStatus.notComplete;
		}
		else
		{
			Debug.LogError("GetShowTaskStatus failed");
         	return TaskStatus.notComplete;
		}
	}

	// ***************************  展示顺序  *****************************
	// 通过大量判断来优化排序问题
	public static void ResetDailyShowOrder()
	{
		// Builds the display order in three blocks: completed-but-unreceived first, then not
		// complete, then received, each block in slot order.
		dailyShowOrder.Clear();
		// 记录插入完成可领取的任务次数
		int completeIndex = 0;
		// 记录插入未完成任务的此信息
		int notCompIndex = 0; 
		// The last slot is left out of the loop and appended after it, so it always shows last.
		for (int i = 0; i < curTaskTypes.Count - 1; i++)
		{

			if (GetTaskStatus(i) == TaskStatus.completed)
			{
				// Trace for statuses [notComplete a, completed b, received c, completed d,
				// notComplete e]: a goes to 0, b to 0, c is appended, d goes to 1 and e to 3,
				// giving [b,d,a,e,c] and then the last slot.
				dailyShowOrder.Insert(completeIndex, dailyInuse[i]);
				completeIndex++;
				notCompIndex++;
            }
            else if (GetTaskStatus(i) == TaskStatus.notComplete)
            {
                dailyShowOrder.Insert(notCompIndex, dailyInuse[i]);
                notCompIndex++;
            }
            else
            {
                dailyShowOrder.Add(dailyInuse[i]);
            }
		}
		dailyShowOrder.Add(dailyInuse[curTaskTypes.Count - 1]);
	}
	// 完成某个任务后刷新顺序
	public static void CompleteRefreshDailyShowOrder(TaskType type)
	{
		if (type == TaskType.completeDaily)
		{
			return;
		}
		// 首先找到当前任务在展示队列中的序号
		int tIndex = GetIndexOfCurTasks(type);
        // Removes this slot's config id from the show order and reinserts it at the first entry
        // that is not completed, or that is a completed task with a higher type value.
        int id = GetDailyDataInUse(tIndex).id;
		int sum = 0;             // 计数器(循环要用到)
		int index = 0;           // 每次循环的索引
        int targetIndex = 0;     // 目标索引，也就是插入社去的索引
		bool isFindCompleted = false;
		bool isFindTarget = false;

		// 首先将该任务移除列表
		while (sum < dailyShowOrder.Count - 1)
		{
            if (!isFindCompleted && id == dailyShowOrder[index])
            {
				isFindCompleted = true;
                // index is not advanced after the removal, so the next pass looks at the entry
                // that slid into this position.
                dailyShowOrder.Remove(dailyShowOrder[index]);
                sum++;
            }
            else
            {
				if (!isFindTarget)
				{
					// 只要没找到合适位置就搜索
					TaskStatus status = GetShowTaskStatus(index);
					if (status == TaskStatus.completed)
					{
                        if ((int)GetDailyData(dailyShowOrder[index]).task > (int)type)
						{
							targetIndex = index;
							isFindTarget = true;
						}
					}
					else
					{
						targetIndex = index;
						isFindTarget = true;
					}
				}
				if (isFindCompleted && isFindTarget)
				{
					break;
				}
				index++;
				sum++;
            }
		}
        // With no suitable position found, targetIndex stays 0 and the id goes to the front.
        dailyShowOrder.Insert(targetIndex, id);
	}
	/// <summary>
	/// 领取某个任务奖励以后刷新任务列表
	/// </summary>
	public static void ReceiveRefreshDailyShowOrder(int index)
	{
		// The target starts at the last position of the list before removal; a received entry with
		// a higher type value moves the target in front of it.
		int targetIdx = dailyShowOrder.Count - 1;          // 目标索引，也就是插入社去的索引
		int curIdx = 0;            // 当前循环的索引
		int count = 0;             // 计数器(循环要用到)
        DailyData data = GetDailyDataShow(index);
		bool isFindCompleted = false;
		bool isFindTarget = false;
		
		// 首先将该任务移除列表
		for (; curIdx < dailyShowOrder.Count - 1; curIdx++)
		{
			if (data.id == dailyShowOrder[count])
			{
				if (!isFindCompleted)
				{
					isFindCompleted = true;
					dailyShowOrder.Remove(dailyShowOrder[count]);

				}
			}
			else
			{
				if (!isFindTarget)
				{
					// 只要没找到合适位置就搜索
					TaskStatus status = GetShowTaskStatus(count);
					if (status == TaskStatus.received)
					{
						if ((int) GetDailyData(dailyShowOrder[count]).task > (int) data.task)
						{
							targetIdx = count;
							isFindTarget = true;
						}
					}
				}
				// count advances only past kept entries, so after the removal it still points into
				// the shortened list.
				count++;
			}
			if (isFindCompleted && isFindTarget)
			{
				break;
			}
		}
		dailyShowOrder.Insert(targetIdx, data.id);
	}

	/// <summary>
	/// Marks the day as fully received and claims the entry at show position dailyCount - 1, which
	/// ResetDailyShowOrder fills from the last slot; the flag is saved under isAllDailyReceived.
	/// </summary>
	public static void SetAllReceive()
	{
		isAllReceived = true;
		int allInUse = dailyCount - 1;
		DailyDataManager.ReceiveTask(allInUse);
		PlayerPrefs.SetInt("isAllDailyReceived", 1);
		PlayerPrefs.Save();
	}
	public static void CheckComplete()
	{
		// Checks every slot in slot order, the completeDaily one included, whose check counts
		// received rewards.
		for (int i = 0; i < curTaskTypes.Count; i++)
		{
			TaskType type = (TaskType) curTaskTypes[i];
			CheckCompleteTask(type);
		}
	}
	public static int GetCompleteCount()
	{
		return BitMapManager.GetCompleteCount(completeBitmap);
	}
	public static int GetReceiveCount()
	{
		return BitMapManager.GetCompleteCount(receiveBitmap);
	}
	public static int GetCanReceiveCount()
	{
		// Completed but not yet received; e.g. 4 complete bits and 1 receive bit give 3.
		return GetCompleteCount() - GetReceiveCount();
	}
}
