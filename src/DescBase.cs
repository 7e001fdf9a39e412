/*
 * Supplies the game's player-facing English text: fixed labels, messages built from numbers,
 * equipment and chest wording, and sprite paths for UI images. Init loads a list of description
 * primitives from the "Conf/GameDesc" config and fills a table from three-letter network message
 * codes to readable names. ParseDescString reads that list, so Init must run before any format
 * that uses numeric tokens. Every public method is virtual, so a subclass can replace any single
 * string and inherit the rest. Most methods join their arguments into a fixed template; a few pick
 * text by enum value or by numeric range.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class DescBase
{
    /// <summary>
    /// Entries are addressed 1-based by numeric tokens in ParseDescString, so token "1" reads
    /// element 0; it stays null until Init assigns it.
    /// </summary>
    protected List<DsecPrimitive> primitives;

    /// <summary>
    /// Maps short message codes to readable names; it is null until Init runs, and it is public and
    /// mutable, so any holder of this object can change it.
    /// </summary>
    public Dictionary<string, string> netMsgProm = null;

    /// <summary>
    /// Nothing is set up here; primitives and netMsgProm stay null until Init is called.
    /// </summary>
    public DescBase()
    {
    }

    /// <summary>
    /// Loads the primitives first, then builds the message table; calling it again replaces both
    /// with fresh instances.
    /// </summary>
    public virtual void Init()
    {
        // This empty list is replaced on the next line, so ParseDescString sees whatever the JSON
        // parser returns.
        primitives = new List<DsecPrimitive>();
        primitives = JsonUtil.ParseGameDescDatas("Conf/GameDesc");

        InitNetMsgProm();
    }

    protected void InitNetMsgProm()
    {
        // A new dictionary is created on every call, so a repeated call does not throw on keys
        // already added; within one call, Dictionary.Add throws ArgumentException on a duplicate
        // key, so each code below must stay unique.
        netMsgProm = new Dictionary<string, string>();

        // Codes that start with "q" name query messages and those that start with "u" name update
        // messages; the groups that follow cover saves, rewards, diamond spending and in-app
        // purchases.
        netMsgProm.Add("lgn", "login");
        netMsgProm.Add("cac", "create account");
        netMsgProm.Add("qac", "query account");
        netMsgProm.Add("qtr", "query train lev info");
        netMsgProm.Add("qhd", "query user head info");
        netMsgProm.Add("qav", "query user achievement");
        netMsgProm.Add("qtp", "query user trophies");
        netMsgProm.Add("qes", "query all equips");
        netMsgProm.Add("qir", "query iap record");
        netMsgProm.Add("qus", "query user statstics");

        netMsgProm.Add("uac", "update account");
        netMsgProm.Add("utr", "update train info");
        netMsgProm.Add("uuh", "update user head info");
        netMsgProm.Add("uua", "update user achievement");
        netMsgProm.Add("utp", "update user trophies");
        netMsgProm.Add("uae", "update all user equips");
        netMsgProm.Add("uir", "update iap rec");
        netMsgProm.Add("uus", "update user statstics");

        netMsgProm.Add("fac", "check account exist");
        netMsgProm.Add("sgd", "save gold");
        netMsgProm.Add("sdm", "save diamond");
        netMsgProm.Add("ssm", "save stamina");
        netMsgProm.Add("spr", "save tools");

        netMsgProm.Add("ulv", "update user lev");
        netMsgProm.Add("upr", "update user tool");
        netMsgProm.Add("uia", "update user iaptotal");
        netMsgProm.Add("ull", "update user league lev");
        netMsgProm.Add("uoe", "update user one equip");

        netMsgProm.Add("ast", "adjust system time");
        netMsgProm.Add("rfc", "reward free chest");
        netMsgProm.Add("vdc", "view video for double chest");
        netMsgProm.Add("vfc", "view video for chest");
        netMsgProm.Add("rdc", "reward daily chest");
        netMsgProm.Add("rtc", "train chest");
        netMsgProm.Add("rsc", "free spin chest");
        netMsgProm.Add("vsc", "video spin chest");

        netMsgProm.Add("dsp", "diamond for spin");
        netMsgProm.Add("dbc", "diamond for coind");
        netMsgProm.Add("dbb", "diamond for chest");
        netMsgProm.Add("dbt", "diamond for toolpack");
        netMsgProm.Add("dbh", "diamond for head");
        netMsgProm.Add("dbn", "diamond for stage enter");
        netMsgProm.Add("dbs", "diamond for stamina");

        netMsgProm.Add("id1", "iap for diamond 1");
        netMsgProm.Add("id2", "iap for diamond 2");
        netMsgProm.Add("id3", "iap for diamond 3");
        netMsgProm.Add("id4", "iap for diamond 4");
        netMsgProm.Add("id5", "iap for diamond 5");
        netMsgProm.Add("id6", "iap for diamond 6");
        netMsgProm.Add("ifs", "iap for first purcharse");
        netMsgProm.Add("ime", "iap for multi epic");
        netMsgProm.Add("ite", "iap for train epic");
        netMsgProm.Add("is2", "iap for stage 2");
        netMsgProm.Add("is3", "iap for stage 3");
        netMsgProm.Add("is4", "iap for stage 4");
        netMsgProm.Add("is5", "iap for stage 5");
        netMsgProm.Add("is6", "iap for stage 6");
        netMsgProm.Add("is7", "iap for stage 7");
        netMsgProm.Add("is8", "iap for stage 8");
        netMsgProm.Add("ira", "iap for remove adv");
        netMsgProm.Add("ius", "iap for unlimit stamina");
        netMsgProm.Add("idr", "iap for double reward");
        netMsgProm.Add("ihp", "iap for head gift");
    }

	/// <summary>
	/// Splits format on '+' and appends the text for each token in order: "cd" appends cd, "pd"
	/// appends pd, and a positive integer n appends primitives[n-1].desc. For example, "3+pd+1"
	/// with pd = 5 gives desc of entry 3, then "5", then desc of entry 1. Tokens must match
	/// exactly, so "cd " or "CD" counts as invalid. An empty format splits into one empty token,
	/// which fails to parse and returns an empty string. A format made only of "cd"/"pd" tokens
	/// works even before Init.
	/// </summary>
	public virtual string ParseDescString(string format, int pd = 0, int cd = 0)
	{
		StringBuilder rtStr = new StringBuilder();
		string[] stepStr = format.Split('+');
		for (int i = 0; i < stepStr.Length; ++i) {
			if (stepStr [i] == "cd") {
				rtStr.Append (cd.ToString ());
				continue;
			}
			if (stepStr [i] == "pd") {
				rtStr.Append (pd.ToString ());
				continue;
			}
			// The -1 is only a starting value; TryParse overwrites it.
			int oper = -1;
			if (int.TryParse (stepStr [i], out oper)) {
				// Accepts 1 through Count; with 10 primitives, "10" reads index 9, while "0", "-2"
				// and "11" all take the error branch.
				if (oper > 0 && oper <= primitives.Count) {
					rtStr.Append (primitives [oper - 1].desc);
					continue;
				} else {
					// Any bad token discards the text built so far and returns an empty string
					// rather than partial output.
					Debug.LogError ("exec ParseDescString failed, format:" + format);
					return string.Empty;
				}
			} else {
				Debug.LogError ("exec ParseDescString failed, format:" + format);
				return string.Empty;
			}
		}
		return rtStr.ToString ();
	}

    /// <summary>
    /// Enum values not listed below fall through to an empty string.
    /// </summary>
    public virtual string GetEquipTypeString(EquipType type)
    {
        switch (type) {
            case EquipType.bow:return "Training Bow";    
            case EquipType.battleBow:return "Battle Bow";    
            case EquipType.arrow:return "Arrow";    
            case EquipType.gear:return "Glove";    
            case EquipType.sight:return "Bow Sight";    
            default: break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Single-player equipment unlocks at a training level and multi-player equipment at a stage
    /// number, so the two methods differ only in the prefix.
    /// </summary>
    public virtual string GetSingleEquipUnlockString(int unlockCond)
    {
        return "Training "+ unlockCond;
    }

    public virtual string GetMultiEquipUnlockString(int unlockCond)
    {
        return "Stage " + unlockCond;
    }
    
    public virtual string GetEquipUpgradeNeedString(int needCount)
    {
        return "Collect " + needCount + " more to upgrade!";
    }
    
    /// <summary>
    /// Formats a stored property value for display, scaling by type. Stability truncates: 3.75
    /// becomes "lev.3". Wind resistance is a fraction scaled by 100 and rounded up: 0.125 gives
    /// 12.5, then 13, then "-13%". Strength is scaled by 100 and truncated with no sign or unit:
    /// 0.5 gives "50". Any other type is scaled by 100 and truncated: 0.25 gives "+25%". The int
    /// casts truncate toward zero, so negative inputs round up in magnitude terms.
    /// </summary>
    public virtual string GetEquipPropDataDesc(PropType propType, float propAddtion)
    {
        if(propType == PropType.stability)
        {
            int value = (int)propAddtion;
            return "lev."+value.ToString();
        }else if(propType == PropType.windResistance)
        {
            int value = Mathf.CeilToInt(propAddtion*100);
            return "-"+value.ToString()+"%";
        }else if(propType == PropType.zoomin)
        {
            // The ceiling is taken before multiplying, so the distance grows in steps of 8: 1.2
            // becomes 2, and 55 + 16 gives "+71m".
            int value = 55 + Mathf.CeilToInt(propAddtion)*8;
            return "+"+value+"m";
        }else if(propType == PropType.strength)
        {
            return ((int)(propAddtion*100)).ToString();
        }
        else
        {
            int value = (int) (propAddtion*100);
            return "+"+value.ToString()+"%";
        }
    }
    
    /// <summary>
    /// Unlike GetEquipPropDataDesc, this treats the input as already in display units and never
    /// scales by 100. Stability truncates ("lev.2" from 2.9). Strength and other types truncate
    /// with a "+" prefix: 4.9 gives "+4" or "+4%".
    /// </summary>
    public virtual string GetEquipPropUpgradeAddDesc(PropType propType, float propAddtion)
    {
        if(propType == PropType.stability)
        {
            int value = (int)propAddtion;
            return "lev."+value.ToString();
        }else if(propType == PropType.windResistance)
        {
            int value = Mathf.CeilToInt(propAddtion);
            // The raw float is printed as is, so 2.5 shows as "+2.5%" and fractions are kept.
            return "+" + propAddtion.ToString() + "%";
        }else if(propType == PropType.zoomin)
        {
            // Rounds up, so 2.1 gives "+3m".
            int value = Mathf.CeilToInt(propAddtion);
            return "+"+value+"m";
        }else if(propType == PropType.strength)
        {
            int value = (int)propAddtion;
            return "+" + value.ToString ();
        }
        else
        {
            int value = (int)propAddtion;
            return "+" + value.ToString() + "%";
        }
    }

    public virtual string GetTrainStageArrowLimit(int data)
    {
        return "Achieve the target score with " + data + " arrows";
    }
    
    public virtual string GetTrainStageTimeLimit(int data)
    {
        return "Achieve the target score in " + data + " s";
    }
    
    #region Chest
    
    /// <summary>
    /// Unlisted qualities fall back to the wooden chest name rather than an empty string, unlike
    /// the other enum switches in this class.
    /// </summary>
    public virtual string GetChestName(ChestQuality qa)
    {
        switch (qa) {
            case ChestQuality.wood:return "Wooden Chest";    
            case ChestQuality.bronze:return "Bronze Chest";    
            case ChestQuality.silver:return "Silver Chest";    
            case ChestQuality.golden:return "Golden Chest";    
            case ChestQuality.platinum:return "Platinum Chest";    
            case ChestQuality.diamonds:return "Diamond Chest";    
            default : return "Wooden Chest";
        }
    }
    
    public virtual string GetChestUnlockProm()
    {
        return "Tab to unlock";
    }
    
    public virtual string GetChestLokedProm()
    {
        // The leading spaces are part of the returned text.
        return "    Locked";
    }
    
    #endregion
    
    #region stage

    public virtual string GetStageName(int stage)
    {
        return "Stage " + stage;
    }
    
    public virtual string WatchNextGiftAdvStr()
    {
        return "Watch for next gift";
    }
    
    public virtual string WatchAllGiftAdvStr()
    {
        return "No more gifts today";
    }
    
    #endregion
    
    #region spin

    /// <summary>
    /// Only counts above 1 get the plural; 1, 0 and negative counts use "card", so 0 gives "0 card
    /// left!".
    /// </summary>
    public virtual string GetCardsLeftStr(int left)
    {
        if (left > 1) {
            return left + " cards left!";
        }
        return left + " card left!";
    }

    public virtual string GetMultiStageGiftStr(int stage)
    {
        return "Stage " + stage + " Value Chest";
    }
    
    #endregion

    #region match

    public virtual string GetRivalReadStr()
    {
        return "Let's play again!";
    }

    public virtual string GetRivalLeaveStr()
    {
        return "Sorry,I'm busy!";
    }

    #endregion

    #region ShopOfferModel

    public virtual string GetStageOffer()
    {
        return "Stage offer";
    }
    
    #endregion

    #region Equip

    /// <summary>
    /// Builds the effect text for an equipment characteristic. Chance-based cases put the chance
    /// string from EquipDataManager directly before "chance", with no space added here. Effect
    /// amounts come from GetEquipChrctEffect, and the hit threshold comes from chrctCond.
    /// Characteristics not listed return an empty string.
    /// </summary>
    public virtual string GetChrctDesc(EquipData equipData)
    {
        switch (equipData.chrct) {
            case EquipCharacteristic.addArrow:return EquipDataManager.GetEquipChrctChanceStr(equipData) + "chance to add " +EquipDataManager.GetEquipChrctEffect(equipData) + " arrow when hit " + equipData.chrctCond + " or above in trainning.";
            case EquipCharacteristic.addPoint:return EquipDataManager.GetEquipChrctChanceStr(equipData) + "chance to add " +EquipDataManager.GetEquipChrctEffect(equipData) + " points when hit " + equipData.chrctCond + " or above.";
            case EquipCharacteristic.addTime:return EquipDataManager.GetEquipChrctChanceStr(equipData) + "chance to add " +EquipDataManager.GetEquipChrctEffect(equipData) + " seconds when hit " + equipData.chrctCond + " or above.";
            case EquipCharacteristic.removePowerLimit:return "Remove power limit.";
            case EquipCharacteristic.stopTarget:
                // A condition of exactly 11 uses the bull's-eye wording instead of a number; any
                // other value, such as 9, reads "hit 9 or above".
                if(equipData.chrctCond == 11)
                    return "Stop the target movement when hit bull's eye in Single game.";
                return "Stop the target movement when hit " + equipData.chrctCond  + " or above in single game.";
            case EquipCharacteristic.improvedStability:return "Improved stability of your bow.";
            case EquipCharacteristic.moreBulleye:return "Use bull's eye prop once more in single game.";
            case EquipCharacteristic.revive:return EquipDataManager.GetEquipChrctChanceStr(equipData) + "chance to revive for free in trainning.";
            case EquipCharacteristic.addEnergy:return EquipDataManager.GetEquipChrctChanceStr(equipData) + "chance to recover 1 energy.";
            case EquipCharacteristic.multiCoinBonus:return "Bonus " + EquipDataManager.GetEquipChrctEffect(equipData) + "% 1v1 winnings.";
            case EquipCharacteristic.multiDimondBonus:return "Bonus " + EquipDataManager.GetEquipChrctEffect(equipData) + " dimond when win 1v1 game.";
            case EquipCharacteristic.increasePower:return "Increases your power by " + EquipDataManager.GetEquipChrctEffect(equipData) + "%.";
            case EquipCharacteristic.increaseBurst:return "Extended " + EquipDataManager.GetEquipChrctEffect(equipData) + "s burst-time in time mode.";
            default: break;
        }
        return string.Empty;
    }
    
    /// <summary>
    /// Mirrors GetChrctDesc case by case, but takes the chance and effect from EquipDataManager's
    /// Try variants, and spells "training" where GetChrctDesc has "trainning". A wording change in
    /// one method has to be repeated in the other to keep them consistent.
    /// </summary>
    public virtual string GetTryChrctDesc(EquipData equipData)
    {
        switch (equipData.chrct) {
			case EquipCharacteristic.addArrow:return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "chance to add " +EquipDataManager.GetTryEquipChrctEffect(equipData) + " arrow when hit " + equipData.chrctCond + " or above in training.";
			case EquipCharacteristic.addPoint:return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "chance to add " +EquipDataManager.GetTryEquipChrctEffect(equipData) + " points when hit " + equipData.chrctCond + " or above.";
			case EquipCharacteristic.addTime:return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "chance to add " +EquipDataManager.GetTryEquipChrctEffect(equipData) + " seconds when hit " + equipData.chrctCond + " or above.";
            case EquipCharacteristic.removePowerLimit:return "Remove power limit.";
            case EquipCharacteristic.stopTarget:
                // The same special case as in GetChrctDesc: 11 gives the bull's-eye wording.
                if(equipData.chrctCond == 11)
                    return "Stop the target movement when hit bull's eye in Single game.";
                return "Stop the target movement when hit " + equipData.chrctCond  + " or above in single game.";
            case EquipCharacteristic.improvedStability:return "Improved stability of your bow.";
            case EquipCharacteristic.moreBulleye:return "Use bull's eye prop once more in single game.";
			case EquipCharacteristic.revive:return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "chance to revive for free in training.";
			case EquipCharacteristic.addEnergy:return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "chance to recover 1 energy.";
			case EquipCharacteristic.multiCoinBonus:return "Bonus " + EquipDataManager.GetTryEquipChrctEffect(equipData) + "% 1v1 winnings.";
			case EquipCharacteristic.multiDimondBonus:return "Bonus " + EquipDataManager.GetTryEquipChrctEffect(equipData) + " dimond when win 1v1 game.";
			case EquipCharacteristic.increasePower:return "Increases your power by " + EquipDataManager.GetTryEquipChrctEffect(equipData) + "%.";
			case EquipCharacteristic.increaseBurst:return "Extended " + EquipDataManager.GetTryEquipChrctEffect(equipData) + "s burst-time in time mode.";
            default: break;
        }
        return string.Empty;
    }
    
    public virtual string GetFullLev()
    {
        return "full lev";
    }
    
    #endregion

    #region Ads 

    public virtual string NoVideo()
    {
        return "No Video";
    }
    
    #endregion

    #region prop
    /// <summary>
    /// Checks the three prop types in turn; any other type returns an empty string.
    /// </summary>
    public virtual string GetGamePropDesc(GamePropType type)
    {
        if (type == GamePropType.bullseye) {
            return "This shoot will 100% hit the Bull's Eye";
        } if (type == GamePropType.nowind) {
            return "Remove wind effect for this shoot.";   
        } if (type == GamePropType.roomin) {
            return "Bring the target closer for this shoot.";    
        }
        return string.Empty;
    }
    
    #endregion

    /// <summary>
    /// Rounds 0, 1 and 2 get that many dots; 3 and every other value, negatives included, get three
    /// dots.
    /// </summary>
    public virtual string GetLoadString(int round)
    {
        if (round == 0) {
            return "Connecting";
        }
        if (round == 1) {
            return "Connecting.";
        }
        if (round == 2) {
            return "Connecting..";
        }
        return "Connecting...";
    }

    /// <summary>
    /// Joins the id with no separator, so 42 gives "player42".
    /// </summary>
    public virtual string GetPlayerShowId(int userId)
    {
        return "player" + userId;
    }

    #region TimeFormat

    /// <summary>
    /// These single letters are the unit suffixes for day, hour, minute and second.
    /// </summary>
    public virtual string GetDaySimp()
    {
        return "D";
    }

    public virtual string GetHourSimp()
    {
        return "H";
    }

    public virtual string GetMiniteSimp()
    {
        return "M";
    }

    public virtual string GetSecondSimp()
    {
        return "S";
    }

    #endregion
    
    #region NameEdit

    public virtual string GetNameFiedName()
    {
        return "name";
    }

    #endregion

    #region TrainStage
    
    public virtual string GetTrainStageDesc(int stage)
    {
        return "STAGE " + stage;   
    }

    #endregion

    #region course
    public virtual string GetMissTargetDesc()
    {
        return "MISS";
    }

    public virtual string GetReadyDesc()
    {
        return "READY";
    }

    public virtual string GetGoDesc()
    {
        return "GO!";
    }

    public virtual string GetCourseDrawBowStepDesc()
    {
        return "Touch & hold to draw the bo";
    }

    public virtual string GetCourseWindStepDesc()
    {
        return "Wind speed will affect arrows";
    }

    public virtual string GetCourseShootStepDesc()
    {
        return "Release and shoot!";
    }

    public virtual string GetCourseAimStepDesc()
    {
        return "Move your finger to aim";
    }

    public virtual string GetCourseFinishStepDesc()
    {
    	return "good! you have passed the course,enjoy the game please!";
    }
    #endregion

    #region Match

    public virtual string GameWinDesc()
    {
        return "YOU WIN";
    }
    
    public virtual string GameLoseDesc()
    {
        return "YOU LOSE";
    }
    
    public virtual string GameDrawDesc()
    {
        return "YOU DRAW";
    }
    
    public virtual string OverTimeDesc()
    {
        return "OVER TIME";
    }
    
    public virtual string RoundDesc(int round)
    {
        return "Round " + round;
    }

    public virtual string LastRoundDesc()
    {
        return "Last Round";
    }

    public virtual string YourTurnDesc()
    {
        return "Your Turn";
    }

    public virtual string YouShotFirstDesc()
    {
        return "You Shot First";
    }

    public virtual string RivalTurnDesc()
    {
        return "Opponent's Turn";
    }

    public virtual string RivalShotFirstDesc()
    {
        return "Opponent Shot First";
    }

    public virtual string SetDesc(int set)
    {
        return "SET " + set;
    }

    /// <summary>
    /// The word stays singular for every count, so 3 gives "+3 point".
    /// </summary>
    public virtual string ExtralPointDesc(int addCount)
    {
        return "+" +addCount +" point";
    }

    #endregion

    #region maintain

    public virtual string GetDescFiedName()
    {
        return "desc";
    }

    #endregion

    #region uiPath

    /// <summary>
    /// The spin button sprites come in selected and unselected pairs: the "1" suffix is the
    /// selected image and "2" the unselected one. All four paths are resolved through
    /// ResourceManager.GetStarUiSpritePath.
    /// </summary>
    public virtual string GetSelectFreeSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_f1");
    }

    public virtual string GetUnSelectFreeSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_f2");
    }

    public virtual string GetSelectVipSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_v1");
    }

    public virtual string GetUnSelectVipSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_v2");
    }

    /// <summary>
    /// The win, lose and draw images are resolved through UIBaseManager.GetUiSpritePath, while the
    /// league images below use UIBaseManager.GetStarUiSpritePath.
    /// </summary>
    public virtual string GetGameWinDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2");
    }

    public virtual string GetGameLoseDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_1");
    }
    
    public virtual string GetGameDrawDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2a");
    }
    
    public virtual string GetLeagueRankupDescPath()
    {
        return UIBaseManager.GetStarUiSpritePath("public/txt_2");    
    }

    public virtual string GetLeagueStayDescPath()
    {
        return UIBaseManager.GetStarUiSpritePath("public/txt_6");
    }

    public virtual string GetSearchPlayerDesc()
    {
        return "Searching...";
    }

    #endregion

    #region mapPath

    public virtual string GetStageMapFiledName()
    {
        return "mapPath";
    }

    /// <summary>
    /// The stage number is 1-based: stage 1 reads GameConfig.senceName[0]. A stage of 0 or one past
    /// the end of that collection throws an out-of-range exception instead of returning text.
    /// </summary>
    public virtual string GetStageNickName(int stage)
    {
        return GameConfig.senceName[stage-1];
    }

    #endregion

    #region OverTime

    public virtual string GetOverTimeDesc()
    {
        return "Over Time";
    }

    #endregion

    #region User Id Desc

    public virtual string NoUserIdDesc()
    {
        return "Connet server to get your userid!";
    }

    public virtual string NetTimeoutDesc()
    {
        return "Network timeout!";
    }

    public virtual string UserIdInvalidDesc()
    {
        return "Illegal Key Code!";
    }

    /// <summary>
    /// Returns the message only; no length check on the input happens here.
    /// </summary>
    public virtual string UserIdInputProm()
    {
        return "Input error:must be 6 characters long!";
    }

    public virtual string SameUserIdProm()
    {
        return "You are using this user id now!";
    }

    public virtual string ChangeUserIdFailedProm()
    {
        return "Load user id failed!";
    }

    #endregion
}
