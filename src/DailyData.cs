/*
 * One daily-task config record. DailyDataManager groups these by task and compares progress
 * against passdata to decide completion.
 */
using System.Collections.Generic;

public class DailyData
{
	public int id;
	public TaskType task;
	public int conddata;
	public int passdata;
	public List<AwardType> awtype;
	public List<int> awId;
	public List<int> award;
	public bool hasChest;
	public string desc = string.Empty;
}
