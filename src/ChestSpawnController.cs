/*
 * Plain data holders for chest rewards: a chest record with type, quality, card total, unlock time
 * and card settings held in lists, plus single awards with type, quality, id and count.
 */
using System.Collections.Generic;

public class ChestAward
{
	public int awardId = -1;

	public ChestAwardType awType;

	public CardQuality carQa;

	public int count;

	public ChestAward()
	{
	}

	/// <summary>
	/// Copies each of the four fields by assignment from the given award.
	/// </summary>
	public ChestAward(ChestAward clone)
	{
		awType = clone.awType;
		carQa = clone.carQa;
		awardId = clone.awardId;
		count = clone.count;
	}
}

public class GameChestData
{
	public int id = -1;

	public ChestType type;

	public ChestQuality quality;

	public int totalCard;

	public float unlockTime;

	public ChestCardData cardDatas;

	public int extal;

	public GameChestData()
	{
	}
}

public class ChestCardData
{
	public List<ChestAwardType> cardType;

	public List<CardQuality> qa;

	public List<int> minCardCount;

	public List<int> maxCardCount;

	public List<int> cardId;

	public ChestCardData()
	{
	}
}
