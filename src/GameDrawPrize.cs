/*
 * Decides per shot whether a prize is won and which one, then grants and shows it. Init sets the
 * gift budget and must run before PrizeDraw, the entry point. PrizeDraw decrements lefGiftCount,
 * returns on a miss, and otherwise asks IsDrawPrize, which applies the guarantee rules, then a
 * per-game cap, then a random roll. Wins go through FirstDraw, MustEquipDraw or RandomPrizeDraw,
 * which build a PrizeInfo, record it in PrizeDataManager and hand it to PrizeResult to grant,
 * display and count.
 */
using UnityEngine;

public class GameDrawPrize : MonoBehaviour {

	private  GameControl gameControl;

	/// <summary>
	/// Wins granted in this game; Init resets it and PrizeResult is its only increment.
	/// </summary>
	public  int winCount;

	public int giftTotalCount;

	/// <summary>
	/// Decremented on every PrizeDraw call, hit or miss, so it can drop below zero; the checks use
	/// &lt;= 0.
	/// </summary>
	public int lefGiftCount;
	
	public void Init (int giftCount, GameControl control)
	{	
		gameControl = control;
		winCount = 0;
		
		giftTotalCount = giftCount;
		lefGiftCount = giftCount;
	}
	
	// 获取概率
	private bool IsDrawPrize ()
	{
		// Guarantees are checked before the per-game cap, so a first-ever win or an end-of-game
		// guarantee wins even past maxDrawTimesInOneGame.
		if (IsFirstWinPrize())
			return true;
		
		if (IsWinAtLast())
			return true;
		
		if (PrizeDataManager.GetPrizeCount() >= GameConfig.maxDrawTimesInOneGame)
			return false;
		
		float randomFloat = Random.Range(0f, 1.0f); 
		
		if (randomFloat <= GameConfig.drawProbabilityInPrizeMode)
		{
			return true;
		}		
		return false;
	}

	private bool IsFirstWinPrize ()
	{			
		// While winPrizeCount is 0, every hit wins and PrizeDraw routes it to FirstDraw.
		if (PrizeDataManager.winPrizeCount == 0)
		{
			return true;
		}

		return false;
	}

	private bool IsWinAtLast ()
	{		
		// Example with 10 gifts: after the tenth call lefGiftCount is 0, so a hit wins if fewer
		// than 3 prizes came so far; at 1 left, fewer than 2 wins also guarantees one.
		if (winCount < 3 && lefGiftCount <= 0)
		{
			return true;
		}		

		if (winCount < 2 && lefGiftCount <= 1)
		{
			return true;
		}

		// Being out of gifts with no equipment prize recorded also guarantees a win, which
		// IsWinEquip then turns into equipment.
		if (lefGiftCount <= 0 && PrizeDataManager.GetEquipPrize() == null)
		{
			return true;
		}
		
		return false;
	}
	
	private bool IsWinEquip ()
	{
		if (lefGiftCount <= 0 && PrizeDataManager.GetEquipPrize() == null)
		{
			return true;
		}

		if (winCount >= 4 && PrizeDataManager.GetEquipPrize() == null)
		{
			return true;
		}

		return false;
	}
	
	// 检测是否必中奖了
	private bool CheckMustPrize ()
	{
		// Grants directly: FirstDraw for a first-ever win, otherwise PrizeDraw, which decrements
		// lefGiftCount again before its own checks.
		if (IsFirstWinPrize())
		{
			FirstDraw();
			return true;
		}
		
		if (IsWinAtLast())
		{
			PrizeDraw();
			return true;
		}
		
		return false;
	}

	// 第一次抽中
	protected PrizeInfo FirstDraw ()
	{
		PrizeInfo prizeInfo = new PrizeInfo();		
		prizeInfo.awardType = AwardType.equip;
		prizeInfo.count = DrawCount(prizeInfo.awardType);
		// The first-ever prize comes straight from the special equipment list, skipping
		// DrawEquipId's 70/30 split.
		prizeInfo.id = DrawSpecialEquip();

		PrizeDataManager.AddNewPrize(prizeInfo);
		
		PrizeResult(prizeInfo);
		return prizeInfo;   
	}
	
	// 必出装备
	protected PrizeInfo MustEquipDraw ()
	{
		PrizeInfo prizeInfo = new PrizeInfo();		
		prizeInfo.awardType = AwardType.equip;
		prizeInfo.count = DrawCount(prizeInfo.awardType);
		prizeInfo.id = DrawId(prizeInfo.awardType);
		
		PrizeDataManager.AddNewPrize(prizeInfo);
		
		PrizeResult(prizeInfo);
		return prizeInfo;   
	}

	public void ShowNoPrize ()
	{
		gameControl.GetGameUi().ShowNoPrize();
	}

	public void ShowPrize (PrizeInfo prizeInfo)
	{
		gameControl.GetGameUi().ShowPrize(prizeInfo);
	}

	// 随机抽取
	public void PrizeDraw (bool isHit = true)
	{
		lefGiftCount--;
		if (isHit == false)
			return;
		
		// A hit that loses still pays 500 gold and shows the no-prize screen.
		if (IsDrawPrize() == false)
		{
			GameDataManager.ChangeGold(500, true);
			ShowNoPrize();
			return;
		}
		
		if (IsFirstWinPrize())
		{
			FirstDraw();
			return;
		}

		if (IsWinEquip())
		{
			MustEquipDraw();
			return;
		}
		
		PrizeInfo prizeInfo = RandomPrizeDraw();
		
	}


	// 随机抽取奖品
	public PrizeInfo RandomPrizeDraw ()
	{
		PrizeInfo prizeInfo = new PrizeInfo();		
		prizeInfo.awardType = DrawAwardType();
		prizeInfo.count = DrawCount(prizeInfo.awardType);
		prizeInfo.id = DrawId(prizeInfo.awardType);

		PrizeDataManager.AddNewPrize(prizeInfo);
		
		PrizeResult(prizeInfo);
		
		return prizeInfo;   
	}
	
	// 处理抽奖信息
	private void PrizeResult (PrizeInfo prizeInfo)
	{		
		CollectAward(prizeInfo);
		ShowPrize(prizeInfo);
		
		winCount++;
		
		PrizeDataManager.AddWinCount();
	}

	// 检查是否在抽到时已是最后一次抽取
	private bool IsWinEquipAtLast ()
	{		
		if (winCount < 3  && lefGiftCount <= 0 && PrizeDataManager.GetEquipPrize() == null)
		{
			return true;
		}
		
		return false;
	}
	
	// 计算奖品类型
	private AwardType DrawAwardType ()
	{
		// Thresholds accumulate: with equip 0.1, cash 0.2, strength 0.3 and prop 0.2, a roll of
		// 0.25 gives diamond and any roll above 0.8 gives gold.
		float randomFloat = Random.Range(0f, 1.0f); 
		float prob = GameConfig.equipProbabilityInPrizeMode;

		// 抽中装备
		if (randomFloat <= prob)
		{
			return AwardType.equip;
		}
		
		// 砖石
		prob += GameConfig.cashProbabilityIn;
		if (randomFloat <= prob)
		{
			return AwardType.diamond;
		}
		
		// 药水
		prob += GameConfig.strengthProbabilityInPrizeMode;
		if (randomFloat <= prob)
		{
			return AwardType.strength;
		}
		
		// 道具
		prob += GameConfig.propProbabilityIn;
		if (randomFloat <= prob)
		{
			return AwardType.prop;
		}
		
		// 金币
		return AwardType.gold;
	}
	
	// 计算奖品数量
	private int DrawCount (AwardType awType)
	{
		//装备只有一件		
		if (awType == AwardType.equip)
		{
			return 1;
		}
		
		//计算金币数目		
		if (awType == AwardType.gold)
		{
			// Integer Random.Range excludes its upper bound: 1 to 10 times 1000, so 1000 to 10000
			// gold.
			return Random.Range(1, 11) * 1000;
		}
		
		//计算钻石数目		
		if (awType == AwardType.diamond)
		{
			return Random.Range(1, 6);
		}
		
		//计算力量药水数目		
		if (awType == AwardType.strength)
		{
			return Random.Range(1, 3);
		}
		
		//计算道具数目
		if (awType == AwardType.prop)
		{
			return Random.Range(1, 3);
		}
		
		return 1;
	}
	
	// 计算物件编号
	private int DrawId (AwardType awType)
	{	

		//计算道具编号
		if (awType == AwardType.prop)
		{
			// Prop ids run from 1 to propCount inclusive and are later cast to GamePropType.
			return Random.Range(1, GameDataManager.propCount + 1);
		}
		
		//计算装备编号
		if (awType == AwardType.equip)
		{			
			return DrawEquipId();
		}
		
		return 1;
	}

	// 计算装备编号
	private int DrawEquipId () 
	{
		// A roll of 0 to 99 below 70 (70%) picks special equipment; the other 30% tries the star
		// pool and falls back to special when it returns -1.
		int randomProb = Random.Range(0, 100);
		if (randomProb < 70)
			return DrawSpecialEquip();

		int equipId = DrawPrizeEquip();
		if (equipId == -1)
			return DrawSpecialEquip();

		return equipId;
	}

	// 计算特殊装备编号
	private int DrawSpecialEquip ()
	{
		int index = Random.Range(0, EquipDataManager.GetSpecEquipCount());
		return EquipDataManager.GetSpecEquip(index);
	}

	// 计算装备编号
	private int DrawPrizeEquip ()
	{
		// Star odds out of 1000: 0-19 gives 4 stars (2%), 20-79 three (6%), 80-249 two (17%),
		// 250-399 one (15%), the rest 0 (60%).
		int starRate = Random.Range(0, 1000);
		int star = -1;
		
		if (starRate < 20)
		{
			star = 4;
		}			
		else if (starRate < 80)
		{
			star = 3;
		}			
		else if (starRate < 250)
		{
			star = 2;
		}			
		else if (starRate < 400)
		{
			star = 1;
		}			
		else
		{
			star = 0;
		}
		
		int equipIndex = Random.Range(0, EquipDataManager.GetPrizeStarEquipCount(star));
		
		int equipId = EquipDataManager.GetPrizeEquip(star, equipIndex);
		
		// An already owned pick returns -1 so DrawEquipId substitutes a special item.
		if (EquipDataManager.IsOwnedThisEquip(equipId))
		{
			equipId = -1;
		}	
		return equipId;
	}

	// 处理获得的奖励
	private void CollectAward (PrizeInfo prizeInfo)
	{
		//金币
		if (prizeInfo.awardType == AwardType.gold)
		{
			GameDataManager.ChangeGold(prizeInfo.count);
			UmengTrack.Track(UmengTrack.TRACK_ID.miniGame, 0, "gold", "", prizeInfo.count);
			
		}
		
		//钻石		
		if (prizeInfo.awardType == AwardType.diamond)
		{
			GameDataManager.ChangeDiamond(prizeInfo.count);
			UmengTrack.Track(UmengTrack.TRACK_ID.miniGame, 0, "diamond", "", prizeInfo.count);
			
		}
		
		//道具
		if (prizeInfo.awardType == AwardType.prop)
		{
			GameDataManager.ChangeProp((GamePropType)prizeInfo.id, prizeInfo.count);
			UmengTrack.SendBonusPropToUmeng ((GamePropType)prizeInfo.id, prizeInfo.count);
		}
		
		// 药水
		if (prizeInfo.awardType == AwardType.strength)
		{
			GameDataManager.ChangeStrenth(prizeInfo.count);
			
			UmengTrack.Track(UmengTrack.TRACK_ID.miniGame, 0, "strength", "", prizeInfo.count);
			
		}
		
		// 装备
		if (prizeInfo.awardType == AwardType.equip)
		{
			CollectEquip(prizeInfo);			
		}
	}
	
	// 收集装备
	private void CollectEquip (PrizeInfo prizeInfo)
	{
		EquipData equipData = EquipDataManager.GetEquipData(prizeInfo.id);
		
		Debug.LogWarning("CollectEquip: equipId=:" + prizeInfo.id);
		// The first level entry is read unconditionally; the second property is filled only when
		// at least two entries exist.
		prizeInfo.orcData1 = EquipDataManager.GetEquipPropData(equipData, (PropType)equipData.levelDataList[0].propType);
		
		if (equipData.levelDataList.Count >= 2)
			prizeInfo.orcData2 = EquipDataManager.GetEquipPropData(equipData, (PropType)equipData.levelDataList[1].propType);


		if (EquipDataManager.IsOwnedThisEquip(prizeInfo.id))
		{
			prizeInfo.isNew = false;
		}
		else
		{			
			EquipDataManager.ObtainNewEquipNoequip(equipData);
			prizeInfo.isNew = true;
			
			
		}

		// Special items roll extra levels whether new or a duplicate.
		CheckSpecEquipLevup(equipData);
		UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem, 2, "system", EquipDataManager.GetEquipData(prizeInfo.id).name, prizeInfo.count, 1f);
	}

	// 检查是否有特殊装备
	protected void CheckSpecEquipLevup (EquipData equipData)
	{
		if (equipData.isSpec != 1)
			return;

		// Splits a total of 1 to 3 levels between two properties: a total of 3 with first 1 gives
		// second 2.
		int propTotalLevel = Random.Range(1, 4);
		int propFirstLevel = Random.Range(0, propTotalLevel + 1);
		int propSecondLevel = propTotalLevel -  propFirstLevel;

		// If IsSpecLevupMax is true for one share, the whole total goes to the other; if true for
		// both, both become 0.
		if (EquipDataManager.IsSpecLevupMax(equipData.id, 0, propFirstLevel) && 
		    EquipDataManager.IsSpecLevupMax(equipData.id, 1, propSecondLevel))
		{
			//全部满级了
			propFirstLevel = 0;
			propSecondLevel = 0;
		}
		else if (EquipDataManager.IsSpecLevupMax(equipData.id, 0, propFirstLevel))
		{
			//第一个满级了
			propFirstLevel = 0;
			propSecondLevel = propTotalLevel;
		}
		else if (EquipDataManager.IsSpecLevupMax(equipData.id, 1, propSecondLevel))
		{
			//第二个满级了
			propFirstLevel = propTotalLevel;
			propSecondLevel = 0;
		}

		EquipDataManager.AddSpecEquipProp(equipData.id, 0, propFirstLevel);
		EquipDataManager.AddSpecEquipProp(equipData.id, 1, propSecondLevel);
	}
}
