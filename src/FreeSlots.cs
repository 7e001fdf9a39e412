/*
 * Serializable chest slot state, and a wrapper that keeps a list of slots as a serialized private
 * field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FreeSolt
{
	public FreeSlotStatus status;

	public int chestId = -1;

	public int stage = 1;

	public string starTime = string.Empty;

	public FreeSolt()
	{
	}

	public FreeSolt(int id, FreeSlotStatus stts = FreeSlotStatus.empty, string time = "")
	{
		chestId = -1;
		status = stts;
		starTime = time;
	}
}

[Serializable]
public class FreeSoltlist
{
	[SerializeField]
	private List<FreeSolt> freeSlots;

	/// <summary>
	/// Stores the caller's list reference, so ToList returns that same list and Clear empties it
	/// for the caller too.
	/// </summary>
	public FreeSoltlist(List<FreeSolt> target)
	{
		freeSlots = target;
	}

	public List<FreeSolt> ToList()
	{
		return freeSlots;
	}

	public void Clear()
	{
		freeSlots.Clear();
	}
}
