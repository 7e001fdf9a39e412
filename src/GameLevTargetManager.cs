/*
 * Tracks a level's targets and the player's progress on each in static state. ResetTargetData
 * loads the current level's target list from GameDataManager and builds one progress record and
 * one pass flag per target. It must run before any other call, because everything else indexes
 * these lists by target number. Gameplay hooks for ring scores, bullseye hits, misses and gift or
 * bottle hits loop over every target, and each changes the record only for the target types it
 * handles. Pass, failure, star and early-end queries then compare each record with its target's
 * passData, and reward helpers compute the payouts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameLevTargetManager
{
	static GameLevData gameLevData;
	/// <summary>
	/// Stars needed by IsFinishTargets; ResetTargetData sets it to the target count, so every
	/// target must pass.
	/// </summary>
	public static int passNeedStar = 1;
	/// <summary>
	/// Number of targets loaded by ResetTargetData; the loops below use it rather than the list's
	/// own count.
	/// </summary>
	static int targetCount = 0;
	public static int award = 0;
	static List<GameTargetData> gameTargetList = new List<GameTargetData>();//关卡配置
		/// <summary>
		/// Progress per target, parallel to gameTargetList. By target type it holds a running
		/// score, a count of qualifying hits or misses, or the number of gifts or bottles left.
		/// </summary>
		static List<int> gameTargetRecord      = new List<int>();			//关卡进度
		  /// <summary>
		  /// Pass flags that callers keep through SetPassed and IsPassed; IsPassTarget neither
		  /// reads nor writes them.
		  /// </summary>
		  static List<bool> isPass          =new List<bool>();
	public static int starCount = 0;
	public static bool result = false;

	public static void ResetTargetData()
	{
		// Clearing first stops the lists from growing across resets, since fresh entries are
		// appended below.
		gameTargetRecord.Clear ();
		isPass.Clear();
		award = 0;
		result = false;
		starCount = 0;
		
		gameLevData = GameDataManager.GetGameLevData ();
		gameTargetList = gameLevData.gameTargetList;
		passNeedStar    = gameTargetList.Count;
		targetCount = gameTargetList.Count;
		
		for (int i = 0; i < gameTargetList.Count; i++) {
			gameTargetRecord.Add (0);
			isPass.Add(false);
		}
	}
         
	//获取关卡说明
	public static string GetTargetDesc(GameTargetData targetData)
		{
				// Returns only the label and leaves the pass value off, unlike
				// GetTargetDescForMission, which appends passData.
				switch (targetData.type)
				{
						case GameTargetType.RequireSocre:
								return "Minimum point required: ";
						case GameTargetType.JustSocre:		  //最后正好为某个数
								return "Making the final score to: ";
						case GameTargetType.MoreTanRings:		//打中几环以上
								return "Hit " + targetData.condData + " point or above: ";
						case GameTargetType.MissArrowLessThan:  //脱靶次数少于x次
								return "Missed arrows less than: ";
						case GameTargetType.HitBullEye:		 //打中红心
								return "Hit The Bull's Eye: ";
						case GameTargetType.AtRing:		  //击中几环
						return "Hit at " + targetData.condData + " point: ";
		case GameTargetType.RushShoot:
				return "Rush in " + targetData.condData + " seconds,point above:";
						case GameTargetType.hitColorGift:																  
								string giftColor = string.Empty;
								// condData picks the gift colour: 1 is blue, 2 is purple and any
								// other value is red.
								if (targetData.condData == 1) {		   						
										giftColor = " blue gift ";	
								} else if (targetData.condData == 2) {		   	
										giftColor = " purple gift ";			   	
								} else {							   	
										giftColor = " red gift ";		 		   	
								}														   	
								return "hit" + giftColor + "above:"; // 击中任意 xx 色礼包 icon
						case GameTargetType.giftNotMoreThan:											
								return "gift on the table less than:"; // 未被击中的礼包个数少于 xx 个
						case GameTargetType.hitColorBottle:											   
								string bottleColor = string.Empty;
								// Bottle colours map differently: 1 is red, 2 is green and any
								// other value is blue.
								if (targetData.condData == 1) {		   						
										bottleColor = " red bottle ";	
								} else if (targetData.condData == 2) {		   	
										bottleColor = " green bottle ";			   	
								} else {							   	
										bottleColor = " blue bottle ";		 		   	
								}														   	
								return "hit" + bottleColor + "above:";
						case GameTargetType.bottleNotMoreThan:											
								return "bottle on the table less than:";
						default:
								return string.Empty;
				}
		}
	
	/// <summary>
	/// Uses the same labels as GetTargetDesc but works in the target's passData; for example,
	/// passData 3 on a gift-left target gives "no more than 3 gift on the table".
	/// </summary>
	public static string GetTargetDescForMission(GameTargetData targetData)
	{
		switch (targetData.type)
		{
			case GameTargetType.RequireSocre:
				return "Minimum point required: " + targetData.passData;
			case GameTargetType.JustSocre:		  //最后正好为某个数
				return "Making the final score to: " + targetData.passData;
			case GameTargetType.MoreTanRings:		//打中几环以上
				return "Hit " + targetData.condData + " point or above: " + targetData.passData;
			case GameTargetType.MissArrowLessThan:  //脱靶次数少于x次
				return "Missed arrows less than: " + targetData.passData;
			case GameTargetType.HitBullEye:		 //打中红心
				return "Hit The Bull's Eye: " + targetData.passData;
			case GameTargetType.AtRing:		  //击中几环
				return "Hit at " + targetData.condData + " point: " + targetData.passData;
			case GameTargetType.RushShoot:
				return "Rush point above " + targetData.passData + " in " + targetData.condData + " seconds";
			case GameTargetType.hitColorGift:																   
				string giftColor = string.Empty;
				if (targetData.condData == 1) {		   						
					giftColor = " blue gift ";	
				} else if (targetData.condData == 2) {		   	
					giftColor = " purple gift ";			   	
				} else {							   	
					giftColor = " red gift ";		 		   	
				}														   	
				return "hit" + giftColor + "above: " + targetData.passData; // 击中任意 xx 色礼包 icon
			case GameTargetType.giftNotMoreThan:											
				return "no more than " + targetData.passData + " gift on the table"; // 未被击中的礼包个数少于 xx 个
			case GameTargetType.hitColorBottle:											   
				string bottleColor = string.Empty;
				if (targetData.condData == 1) {		   						
					bottleColor = " red bottle ";	
				} else if (targetData.condData == 2) {		   	
					bottleColor = " green bottle ";			   	
				} else {							   	
					bottleColor = " blue bottle ";		 		   	
				}														   	
				return "hit" + bottleColor + "above: " + targetData.passData;
			case GameTargetType.bottleNotMoreThan:											
				return "no more than " + targetData.passData + " bottle left";
			default:
				return string.Empty;
		}
	}
	
	public static int GetTargetCount()
		{
				return targetCount;
		}

	public static GameTargetData GetTargetConf(int targetNum)
		{
				// Throws if targetNum is outside the loaded list.
				return gameTargetList[targetNum];
		}

		public static void AddUpTarget (int targetNum)
		{
				// Plain increment that ignores the target's type.
				gameTargetRecord [targetNum]++;
		}

	public static bool IsPassTarget(int targetNum, bool isFinishGame = true)
	{
		bool Pass = false;
		// A miss-count target passes only at game end, and only with fewer misses than passData;
		// for example, passData 3 passes with 2 misses. Mid-game it always counts as unpassed.
		if (gameTargetList [targetNum].type == GameTargetType.MissArrowLessThan) {
			if(isFinishGame){
				if (gameTargetRecord [targetNum] < gameTargetList [targetNum].passData) {
					Pass = true;
				} else {
					Pass = false;
				}
			}
			else{
				Pass = false;
			}
			
		} else if (gameTargetList [targetNum].type == GameTargetType.JustSocre) {
			// An exact-score target needs the record to equal passData exactly.
			if (gameTargetRecord [targetNum] == gameTargetList [targetNum].passData) {
				Pass = true;
			} else {
				Pass = false;
			}
		} else if ((gameTargetList [targetNum].type == GameTargetType.giftNotMoreThan)
				|| (gameTargetList [targetNum].type == GameTargetType.bottleNotMoreThan)) {
						// A leftover-count target passes when fewer than passData remain; for
						// example, passData 2 passes with 1 left.
						if (gameTargetRecord [targetNum] < gameTargetList [targetNum].passData) {
								Pass = true;
						} else {
								Pass = false;
						}
		} else {
			// Every other type passes on reaching at least passData; for example, RequireSocre
			// with passData 50 passes at 52.
			if (gameTargetRecord [targetNum] >= gameTargetList [targetNum].passData) {
				Pass = true;
			} else {
				Pass = false;
			}
		}
		return Pass;
	}

	public static bool CheckGameSuccessAdvance()
		{
				if (gameLevData.isOverAdvance) {
						// Passing false here means a necessary miss-count target blocks early
						// success.
						return IsPassThisLev (false);
				}
				return false;
		}

	public static bool CheckFinishTrainAllTarget(int scores){
		// Reads the third target's passData, so the level needs at least three targets or the
		// index throws.
		if (scores >= gameLevData.gameTargetList[2].passData) {
			return true;
		} else {
			return false;
		}
	}
	
		public static bool CheckGameFailedAdvance()
		{
				if (gameLevData.isOverAdvance) {
						return IsFailedThisLev ();
				}
				return false;
		}

	//检查关卡是否须提前结束
	public static bool IsFailedThisLev()
		{
				// Only necessary targets can end the level early as failed.
				for (int i = 0; i < targetCount; i++) {
						if (gameTargetList [i].isNecessary) {
								if (IsFailedAdvance (i)) {
										return true;
								}
						}
				}
				return false;
		}
	
	public static bool IsFailedAdvance(int targetNum)
		{
				bool fail= false;
				if (gameTargetList [targetNum].type == GameTargetType.MissArrowLessThan) {
						// The miss count has reached the limit; for example, passData 3 fails on
						// the third miss, because OutObjTargetProc only ever adds to it.
						if (gameTargetRecord [targetNum] >= gameTargetList [targetNum].passData) {
								fail= true;
						}
				} if (gameTargetList [targetNum].type == GameTargetType.JustSocre) {
						// The exact-score target fails once the running score exceeds passData;
						// for example, passData 20 fails at 21.
						if (gameTargetRecord [targetNum] > gameTargetList [targetNum].passData) {
								fail= true;
						}
				}
		return fail;
		}
	
	//检查关卡是否通过
	public static bool IsPassThisLev(bool isFinishGame = true)
		{
				// Optional targets are skipped, so a level with no necessary targets counts as
				// passed.
				for (int i = 0; i < targetCount; i++) {
						if (gameTargetList [i].isNecessary) {
								if (!IsPassTarget (i, isFinishGame)) {
										return false;
								}
						}
				}
				return true;
		}

	//检查关卡完成星级是否通过
		public static bool IsFinishTargets()
		{
			int finishStar = 0;
			// Counts every target, necessary or not, judged at game end.
			for (int i = 0; i < targetCount; i++) {
				if (IsPassTarget (i)) {
					finishStar += 1;
				}
			}
			if (finishStar >= passNeedStar) {
				return true;
			}
			return false;
		}
	
		public static int GetFinishStar(bool isFinish = true)
		{
			int star = 0;
			// With isFinish set to false, miss-count targets never add a star.
			for (int i = 0; i < targetCount; i++) {
				if (IsPassTarget (i,isFinish)) {
					star += 1;
				}
			}
			return star;
		}
	
	//检查训练关卡是否完毕
		public static bool IsFinishTrain()
		{
				// Training completion depends on the first target alone.
				if (IsPassTarget (0)) {
						return true;
				}
				return false;
		}
	
		public static void CheckChangeTargetRecWithRing(int rings)
		{
		for (int i = 0; i < targetCount; i++) {
			// Every target sees the ring value, and ScoreTargetProc filters by type.
			ScoreTargetProc (rings,i);
			}
		}
		
		private static void ScoreTargetProc(int rings,int targetNum)
		{
		switch (gameTargetList [targetNum].type) {
		case GameTargetType.RequireSocre:    
		case GameTargetType.JustSocre:  
		case GameTargetType.RushShoot: 
				// Score-type targets add up the rings; for example, hits of 8 and 10 give 18.
				gameTargetRecord [targetNum] += rings;
				break;
		case GameTargetType.MoreTanRings:
			// Counts one for each hit at or above condData; for example, condData 8 counts a 9 but
			// not a 7.
			if (rings >= gameTargetList [targetNum].condData) {
				gameTargetRecord [targetNum]++;
			}
				break;
		case GameTargetType.AtRing:
			// Counts only hits exactly equal to condData.
			if (rings == gameTargetList [targetNum].condData) {
				gameTargetRecord [targetNum]++;
			}
				break;
		default:
				break;
		}
}



		public static void CheckChangeTargetRecHitSomeThing()
		{
		for (int i = 0; i < targetCount; i++) {
			HitSomethingTargetProc (i);
		}
}

		private static void HitSomethingTargetProc(int targetNum)
		{
		GameTargetType type = gameTargetList [targetNum].type;
		switch (type) {
		// Only bullseye targets count this hit.
		case GameTargetType.HitBullEye:
			gameTargetRecord[targetNum]++;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Checks the change target rec out object.
	/// </summary>
	public static void CheckChangeTargetRecOutObj()
		{
			for (int i = 0; i < targetCount; i++) {
					OutObjTargetProc (i);
				}
		}
	
		private static void OutObjTargetProc(int targetNum)
		{
		GameTargetType type = gameTargetList [targetNum].type;
		switch (type) {
		case GameTargetType.MissArrowLessThan:
    		// Each arrow that leaves the target adds one miss.
    		gameTargetRecord[targetNum]++;
				break;
		default:
				break;
		}
	}

	/// <summary>
	/// Checks the hit gift target rec.
	/// 当玩家击中礼包的时候
	/// </summary>
	private static void CheckTargetWhenHitGift(int data)
	{
			for (int i = 0; i < targetCount; i++) {
					GiftTargetProc (i, data);
			}
	}

	private static void CheckTargetLeftWhenHitGift(int data)
	{
			for (int i = 0; i < targetCount; i++) {
					GiftLeftProc (i, data);
			}
	}
	
	public static void CheckHitColorGift(int data)
	{
			// Gift and bottle hits share one handler, and the target's type decides which record
			// moves.
			CheckTargetWhenHitGift (data);
	}
	
	public static void CheckHitColorBottle(int data)
	{
			CheckTargetWhenHitGift (data);
	}
	
	public static void CheckGiftLeft(int data)
	{
			CheckTargetLeftWhenHitGift (data);
	}
	
	public static void CheckBottleLeft(int data)
	{
			CheckTargetLeftWhenHitGift (data);
	}

	private static void GiftLeftProc(int targetNum,int data)
		{
				switch (gameTargetList [targetNum].type) {
				case GameTargetType.giftNotMoreThan:            
				case GameTargetType.bottleNotMoreThan:
						// Overwrites rather than adds, because data is the number currently left.
						gameTargetRecord [targetNum] = data;
						break;
				default:
						break;
				}
		}
	
		private static void GiftTargetProc (int targetNum, int data)
		{
				switch (gameTargetList [targetNum].type) {
				case GameTargetType.hitColorGift: 
				case GameTargetType.hitColorBottle:     
						// data is the colour code of the hit and must match condData; for example,
						// data 2 counts only for targets with condData 2.
						if (data == gameTargetList [targetNum].condData) {
								gameTargetRecord [targetNum]++;
						}
						break;
				default:
						break;
				}
		}

		public static void CheckHitBridleEyes()
		{
		for (int i = 0; i < targetCount; i++) {
				}
		}

		public static void BalanceAwardWhenFinish(bool isSuccess)
		{
				if (isSuccess) {
						// The training payout depends on the current training level and starCount,
						// which ResetTargetData sets to zero; other modes and failures pay 0.
						if (GameDataManager.gameMode == GameMode.train) {
								//教学奖励
								award = GameDataManager.GetTrainStageAward (GameDataManager.curTrainLevel,starCount);
						} else {
								//任务模式奖励
								award = 0;
						}           
				} else {
						award = 0;
				}	
		}
	
		public static bool IsPassed(int index)
		{
				return isPass [index];
		}
	
		public static void SetPassed(int index,bool value)
	{
				isPass [index] = value;
		}
		
		public static int BalanceMissionReward(float degreeOfDifficulty)
		{		
				// Rounds 50 times the difficulty; for example, 1.3 gives 65.
				return (int)Mathf.Round(50 * degreeOfDifficulty);
		} 	

	
	public static int BalanceMissionReward(int index)
	{
		GameLevData gameLevData = MissionDataManager.GetCurMissionData (index);
		// awardType 1 scales the reward by the bounds prop bonus and floors it, so 100 at a bonus
		// of 1.255 gives 125; other award types pay the raw reward.
		if (gameLevData.awardType == 1)
		{
			return Mathf.FloorToInt(gameLevData.reward*EquipDataManager.GetPropAdd(PropType.bounds));
		}
		else{
			return gameLevData.reward;
		}
	}
	
	public static int BalanceMissionAward(int index)
	{
		GameLevData gameLevData = MissionDataManager.GetCurMissionData (index);
		if (gameLevData.awardType == 1)
		{
			int value = Mathf.FloorToInt (gameLevData.reward*EquipDataManager.GetPropAdd(PropType.bounds));
			return value;
		}
		else{
			return gameLevData.reward;
		}
	}

	public static float GetRushTargetTime ()
	{
		// Reads level data directly instead of the cached list, and returns the first RushShoot
		// target's condData, or 0 if there is none.
		GameLevData gameLevData = GameDataManager.GetGameLevData ();
		for (int i = 0; i < gameLevData.gameTargetList.Count; i++) {
			if (gameLevData.gameTargetList [i].type == GameTargetType.RushShoot) {
				return gameLevData.gameTargetList [i].condData;
			}
		}
		return 0;
	}

	public static float GetPercentData (int index)
	{
		// Returns the raw record value as a float, not a ratio.
		return gameTargetRecord [index];
	}
}
