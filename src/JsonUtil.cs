/*
 * Loads JSON text assets from Unity's Resources folder with SimpleJSON and turns the array under a
 * key into lists of game configuration objects: levels, equipment, shop and in-app purchase items,
 * gifts, tasks, AI match tuning, league tiers, chests, heads and spin rewards. Most methods follow
 * the same path: Resources.Load a TextAsset, JSON.Parse its text, index the array by key, build
 * one object per element in file order, and return the new list. ParseLeagueMenberString and
 * ParseFreeSlots take JSON text as a parameter instead, and ParseGameDescDatas takes the resource
 * path. Every method is static and keeps no state between calls, so they can run in any order; the
 * only outside input is the localized field names that some methods fetch from DescManager on each
 * call. Optional keys are tested with != null, which SimpleJSON makes true only for a key that
 * exists, and each absent optional key falls back to a hard-coded default or leaves the field as
 * the data class initializes it.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

// json解析工具类
public class JsonUtil {

    /// <summary>
    /// Builds one GameLevData per element of the array under dataKey in the text asset at path,
    /// keeping file order. Unlike the challenge and olympics readers below, it also reads award
    /// type, countdown, obstacle, special id, multi-target settings, chest, experience and the list
    /// of level goals, and gives optional keys defaults: difficult 0, cutDownTime -1, scene 1,
    /// chestid -1, exp 0 and bridleCount 1.
    /// </summary>
    public static List<GameLevData> parseMissionDatas(string path, string dataKey) {

        // The asset must sit under a Resources folder and load as a TextAsset; otherwise the
        // as-cast gives null and reading t.text throws a NullReferenceException. Every asset-based
        // reader in this class has the same requirement.
        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameLevData> gameLevDataList = new List<GameLevData>();

        // The root node j is kept alongside the level array because umengID is read once from the
        // top level of the file, not from each level entry.
        JSONNode gameDataJSON = j[dataKey];

        // The loop bound is the element count of the level array; if dataKey is absent, that count
        // is 0 and the method returns an empty list.
        for (int i = 0; i < gameDataJSON.Count; ++i) {

            GameLevData tempLevData = new GameLevData();

            tempLevData.id = gameDataJSON[i]["id"].AsInt;

            tempLevData.reward = gameDataJSON[i]["reward"].AsInt;

            // awardType is written only when the entry has it; without the key, the field keeps
            // whatever GameLevData starts with rather than a value chosen here.
            if (gameDataJSON[i]["awardType"] != null)
            {
                tempLevData.awardType = gameDataJSON[i]["awardType"].AsInt;
            }

            tempLevData.arrowCount = gameDataJSON[i]["arrowCount"].AsInt;

            // A level without a difficult key is treated as difficulty 0.
            if (gameDataJSON[i]["difficult"] != null) {
                tempLevData.difficult = gameDataJSON[i]["difficult"].AsInt;
            } else {
                tempLevData.difficult = 0;
            }

            // A level without cutDownTime gets -1.0, which keeps "no countdown given" distinct
            // from an explicit 0 in the file.
            if (gameDataJSON[i]["cutDownTime"] != null) {
                tempLevData.cutDownTime = gameDataJSON[i]["cutDownTime"].AsFloat;
            } else {
                tempLevData.cutDownTime = -1.0f;
            }

            tempLevData.minWind = gameDataJSON[i]["minWind"].AsFloat;

            tempLevData.maxWind = gameDataJSON[i]["maxWind"].AsFloat;

            tempLevData.distBridle = gameDataJSON[i]["distBridle"].AsFloat;

            // The integer is cast straight to TargetType with no range check, so a number outside
            // the enum produces a value with no named member, and the range and cycle branch below
            // then treats it as a moving type.
            tempLevData.bridleMoveType = (TargetType)gameDataJSON[i]["bridleMoveType"].AsInt;

            tempLevData.obstacle = gameDataJSON[i]["obstacle"].AsInt;

            tempLevData.isOverAdvance = gameDataJSON[i]["isOverAdvance"].AsBool;

            tempLevData.specId = gameDataJSON[i]["specId"].AsInt;

            // Only moving target types read a range and a cycle. stationary and olympics targets
            // always get range 0 and cycle 1, and whatever the JSON holds for them is ignored.
            if ( (tempLevData.bridleMoveType != TargetType.stationary) && (tempLevData.bridleMoveType != TargetType.olympics) ) {
                tempLevData.bridleMoveRange = gameDataJSON[i]["bridleMoveRange"].AsFloat;
                
                tempLevData.bridleMoveCycle = gameDataJSON[i]["bridleMoveCycle"].AsFloat;
                
            } else {
                tempLevData.bridleMoveRange = 0.0f;
                
                tempLevData.bridleMoveCycle = 1.0f;
            }

            // The key spelled bridleCout gates all multi-target data: only when it exists are
            // bridleDistAdd (default 10.0) and bridleDistLife (default 1) read. Without it the
            // level has one target and those two fields are not touched.
            if (gameDataJSON[i]["bridleCout"] != null) {

                tempLevData.bridleCount = gameDataJSON[i]["bridleCout"].AsInt;

                if (gameDataJSON[i]["bridleDistAdd"] != null) {
                    tempLevData.bridleDistAdd = gameDataJSON[i]["bridleDistAdd"].AsFloat;    
                } else {
                    tempLevData.bridleDistAdd = 10.0f;
                }

                if (gameDataJSON[i]["bridleDistLife"] != null) {
                    tempLevData.bridleDistLife = gameDataJSON[i]["bridleDistLife"].AsInt;    
                } else {
                    tempLevData.bridleDistLife = 1;
                }

            } else {
                tempLevData.bridleCount = 1;
            }

            // Missing scene means scene 1 for missions; parseChallengeDatas uses 2 instead.
            if (gameDataJSON[i]["scene"] != null) {

                tempLevData.scene = gameDataJSON[i]["scene"].AsInt;

            } else {

                tempLevData.scene = 1;

            }

            // -1 marks a level with no chest id in the file.
            if (gameDataJSON[i]["chestid"] != null)
            {
                tempLevData.chestid = gameDataJSON[i]["chestid"].AsInt;
            } else {
				tempLevData.chestid = -1;
			}

            if (gameDataJSON[i]["exp"] != null)
            {
                tempLevData.exp = gameDataJSON[i]["exp"].AsInt;
            }
            else
            {
                tempLevData.exp = 0;
            }

            // A new list is created for every level even if gameTargetList is absent, so the field
            // is an empty list rather than null when there are no goals.
            tempLevData.gameTargetList = new List<GameTargetData>();

            JSONNode gameTargetDataJson = gameDataJSON[i]["gameTargetList"];

            // Each goal reads type, condData, passData and isNecessary and is appended in file
            // order.
            for (int j1 = 0; j1 < gameTargetDataJson.Count; ++j1) {
                GameTargetData tempGameTargetData = new GameTargetData();

                tempGameTargetData.type = (GameTargetType)gameTargetDataJson[j1]["type"].AsInt;

                tempGameTargetData.condData = gameTargetDataJson[j1]["condData"].AsInt;

                tempGameTargetData.passData = gameTargetDataJson[j1]["passData"].AsInt;

                // AsBool already yields a bool, so Convert.ToBoolean passes the value through
                // unchanged.
                tempGameTargetData.isNecessary = System.Convert.ToBoolean(gameTargetDataJson[j1]["isNecessary"].AsBool);

                tempLevData.gameTargetList.Add(tempGameTargetData);
            }

            // umengID is the top-level umengID text with id + 1 appended. The parentheses make the
            // +1 numeric before the concatenation, so with a root value P and id 4 the result is P
            // followed by 5, not P followed by 41.
            tempLevData.umengID = j["umengID"] + (tempLevData.id + 1);

            gameLevDataList.Add(tempLevData);
        }

        return gameLevDataList;
    }

    // 解析装备属性
    public static List<PropTypeData> parsePropTypeDatas() {
        // Reads equipment property types from a fixed path and key. Each entry keeps its integer
        // type, a name, a desc and a float limitData.
        string path = "Conf/EquipPropertyConf";

        string key = "propTypeDatas";
		
		// The name is read from whichever key DescManager returns at call time, not from a fixed
		// key, while desc below always comes from the fixed key desc.
		string nameFileName = DescManager.GetInstance().GetNameFiedName();

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<PropTypeData> propTypeData = new List<PropTypeData>();

        JSONNode gameDataJSON = j[key];

        for (int i = 0; i < gameDataJSON.Count; ++i) {
            PropTypeData tempPropTypeData = new PropTypeData();

            tempPropTypeData.type = gameDataJSON[i]["type"].AsInt;

            tempPropTypeData.name = (string)gameDataJSON[i][nameFileName];

            tempPropTypeData.desc = (string)gameDataJSON[i]["desc"];

            tempPropTypeData.limitData = gameDataJSON[i]["limitData"].AsFloat;

            propTypeData.Add(tempPropTypeData);
        }
        
        return propTypeData;
    }

    // 解析装备
    public static EquipConfData parseEquipDatas() {
      // Builds one EquipConfData from a single parsed file: the EquipDatas array becomes
      // equipDataList, and the newPlayerEquips array, read from the same root afterwards, becomes
      // newPlayerEquipId.
      string path = "Conf/EquipConf";

      string equipKey = "EquipDatas";

      string newPlayerEquipKey = "newPlayerEquips";
		
	    // As in parsePropTypeDatas, the equipment name key comes from DescManager on each call.
	    string nameFieldName = DescManager.GetInstance().GetNameFiedName();

      TextAsset t = Resources.Load(path) as TextAsset;

      JSONNode j = JSON.Parse(t.text);

      EquipConfData equipConfData = new EquipConfData();

      equipConfData.equipDataList = new List<EquipData>();

      JSONNode equipDataJSON = j[equipKey];

      for (int i = 0; i < equipDataJSON.Count; ++i) {
        EquipData tempEquipData = new EquipData();

        tempEquipData.id = equipDataJSON[i]["id"].AsInt;

        // The file key equipType fills the field type, upCost fills upgradeCost and spec fills
        // isSpec; the config must use these spellings.
        tempEquipData.type = (EquipType)equipDataJSON[i]["equipType"].AsInt;

        tempEquipData.name = (string)equipDataJSON[i][nameFieldName];

        tempEquipData.price = equipDataJSON[i]["price"].AsInt;

        tempEquipData.upgradeCost = equipDataJSON[i]["upCost"].AsInt;

        tempEquipData.isThreshold = equipDataJSON[i]["isThreshold"].AsInt;

        tempEquipData.unlock = equipDataJSON[i]["unlock"].AsInt;

        tempEquipData.levpush = equipDataJSON[i]["levpush"].AsInt;

        tempEquipData.isSpec = equipDataJSON[i]["spec"].AsInt;

        tempEquipData.star = equipDataJSON[i]["star"].AsInt;

        tempEquipData.quality = (EquipQuality)equipDataJSON[i]["quality"].AsInt;

        // An equipment entry without maxLev gets 8.
        if (equipDataJSON[i]["maxLev"] != null) {
          tempEquipData.maxLev = equipDataJSON[i]["maxLev"].AsInt;
        } else {
          tempEquipData.maxLev = 8;
        }

        // unlockCond, chrct and chrctCond are each written only when present, so an absent key
        // leaves the EquipData initial value, and chrct's value decides the next branch.
        if (equipDataJSON[i]["unlockCond"] != null) {
          tempEquipData.unlockCond = (EquipUnlockCond)equipDataJSON[i]["unlockCond"].AsInt;
        }

        tempEquipData.requied = equipDataJSON[i]["requied"].AsInt;

        if (equipDataJSON[i]["chrct"] != null) {
          tempEquipData.chrct = (EquipCharacteristic)equipDataJSON[i]["chrct"].AsInt;
        }

        if (equipDataJSON[i]["chrctCond"] != null) {
          tempEquipData.chrctCond = equipDataJSON[i]["chrctCond"].AsInt;
        }

        // The characteristic lists are built only when chrct is not none; for none, chrctChance
        // and chrctEffect are not assigned here. Each built list gets exactly
        // EquipDataManager.maxEquipLev values, one per level index; a missing chrctChance or
        // chrctEffect array fills its list with zeros, so if maxEquipLev were 8 and chrctEffect
        // absent, chrctEffect would hold eight 0.0 values.
        if (tempEquipData.chrct != EquipCharacteristic.none) {
        tempEquipData.chrctChance = new List<float>();

          JSONNode chrctChanceJSON = equipDataJSON[i]["chrctChance"];

          tempEquipData.chrctEffect = new List<float>();

          JSONNode chrctEffectJSON = equipDataJSON[i]["chrctEffect"];

          // The loop count comes from maxEquipLev, not from the JSON array length, so both
          // per-level lists always have one value for each equipment level.
          for (int j1 = 0; j1 < EquipDataManager.maxEquipLev; ++j1) {
            if (chrctChanceJSON != null) {
              tempEquipData.chrctChance.Add(chrctChanceJSON[j1].AsFloat);
            } else {
              tempEquipData.chrctChance.Add(0.0f);
            }

            if (chrctEffectJSON != null) {
              tempEquipData.chrctEffect.Add(chrctEffectJSON[j1].AsFloat);
            } else {
              tempEquipData.chrctEffect.Add(0.0f);
            }
          }
        }

        tempEquipData.fileName = new List<string>();

        JSONNode fileNameDataJSON = equipDataJSON[i]["fileName"];

        for (int j1 = 0; j1 < fileNameDataJSON.Count; ++j1) {
            string tempFileName = (string)fileNameDataJSON[j1];
            // The literal none becomes an empty string instead of being dropped, so each position
            // in fileName still lines up with its position in the JSON array.
            if (tempFileName == "none") {
              tempFileName = string.Empty;
            }
            tempEquipData.fileName.Add(tempFileName);
        }

        tempEquipData.itemPath = (string)equipDataJSON[i]["itemPath"];

        // currency is written only when present; otherwise the EquipData initial value stays.
        if (equipDataJSON[i]["currency"] != null) {
            tempEquipData.currency = (CurrencyType)equipDataJSON[i]["currency"].AsInt;
        }
            
        tempEquipData.shopScale = equipDataJSON[i]["shopScale"].AsFloat;

        // umengID is taken directly from the entry, with no suffix added as the level readers do.
        tempEquipData.umengID = equipDataJSON[i]["umengID"];

        // The offset components are written only when the arrowOffset object exists, and the same
        // holds for armOffset below; absent objects leave the offsets as EquipData starts them.
        if (equipDataJSON[i]["arrowOffset"] != null) {
            tempEquipData.arrowOffset.x = equipDataJSON[i]["arrowOffset"]["x"].AsFloat;
            tempEquipData.arrowOffset.y = equipDataJSON[i]["arrowOffset"]["y"].AsFloat;
            tempEquipData.arrowOffset.z = equipDataJSON[i]["arrowOffset"]["z"].AsFloat;
        }

        if (equipDataJSON[i]["armOffset"] != null) {
            tempEquipData.armOffset.x = equipDataJSON[i]["armOffset"]["x"].AsFloat;
            tempEquipData.armOffset.y = equipDataJSON[i]["armOffset"]["y"].AsFloat;
            tempEquipData.armOffset.z = equipDataJSON[i]["armOffset"]["z"].AsFloat;
        }

        // Each element of the array under Propetys becomes one EquipsPropLevData with its integer
        // type and an effectData list holding the element's floats in file order.
        tempEquipData.levelDataList = new List<EquipsPropLevData>();

        JSONNode equipLevDataJSON = equipDataJSON[i]["Propetys"];

        for (int j1 = 0; j1 < equipLevDataJSON.Count; ++j1) {
          EquipsPropLevData levData = new EquipsPropLevData();
          levData.propType = equipLevDataJSON[j1]["type"].AsInt;
            
          levData.effectData = new List<float>();

          JSONNode effectDataJSON = equipLevDataJSON[j1]["effectData"];

          for (int k = 0; k < effectDataJSON.Count; ++k) {
            float effectData = effectDataJSON[k].AsFloat;
            levData.effectData.Add(effectData);
          }

          tempEquipData.levelDataList.Add(levData);
        }

        equipConfData.equipDataList.Add(tempEquipData);
      }


      // Only the id of each newPlayerEquips element is kept, in file order.
      equipConfData.newPlayerEquipId = new List<int>();
      JSONNode newPlayerEquipDataJSON = j[newPlayerEquipKey];

      for (int i = 0; i < newPlayerEquipDataJSON.Count; ++i) {
        int tempId = newPlayerEquipDataJSON[i]["id"].AsInt;
        equipConfData.newPlayerEquipId.Add(tempId);
      }
      
      return equipConfData;
    }

    // 解析课程数据
    public static List<GameCourseData> parseCourseDatas() {
        // Reads tutorial courses; each course keeps its id and a steps list built from stepDatas,
        // where every step has a number and a desc string, in file order.
        string path = "Conf/GameCourse";

        string courseKey = "CourseDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameCourseData> gameCourseDataList = new List<GameCourseData>();

        JSONNode courseDataJSON = j[courseKey];

        for (int i = 0; i < courseDataJSON.Count; ++i) {
            GameCourseData tempCourseData = new GameCourseData();

            tempCourseData.id = courseDataJSON[i]["id"].AsInt;

            tempCourseData.steps = new List<CourseStep>();

            JSONNode stepDataJSON = courseDataJSON[i]["stepDatas"];

            for (int j1 = 0; j1 < stepDataJSON.Count; ++j1) {
                CourseStep tempStep = new CourseStep();

                tempStep.step = stepDataJSON[j1]["step"].AsInt;

                tempStep.desc = (string)stepDataJSON[j1]["desc"];

                tempCourseData.steps.Add(tempStep);
            }

            gameCourseDataList.Add(tempCourseData);
        }

        return gameCourseDataList;
    }

    // 解析充值数据
    public static List<RechargeData> ParseRechargeDatas() {
        // Reads recharge offers into RechargeData: id, optional currency type, a float rmb price,
        // coins, desc, coinPath and productid, with orgcount, bonus and gift id written only under
        // their checks.
        string path = "Conf/RechargeConf";

        string courseKey = "RechargeDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<RechargeData> rechargeDataList = new List<RechargeData>();

        JSONNode rechargeDatasJSON = j[courseKey];

        for (int i = 0; i < rechargeDatasJSON.Count; ++i) {
            RechargeData tempRechargeData = new RechargeData();

            tempRechargeData.id = rechargeDatasJSON[i]["id"].AsInt;

            // Without a type key the field keeps the RechargeData initial value.
            if (rechargeDatasJSON[i]["type"] != null) {
                tempRechargeData.type = (CurrencyType)rechargeDatasJSON[i]["type"].AsInt;
            }

            tempRechargeData.rmb = rechargeDatasJSON[i]["rmb"].AsFloat;

            tempRechargeData.coins = rechargeDatasJSON[i]["coins"].AsInt;

            // orgcount is read whenever the entry has a coins key, not when it has an orgcount
            // key.
            if (rechargeDatasJSON[i]["coins"] != null) {
                tempRechargeData.orgcount = rechargeDatasJSON[i]["orgcount"].AsInt;
            }

            tempRechargeData.desc = (string)rechargeDatasJSON[i]["desc"];

            if (rechargeDatasJSON[i]["bonus"] != null) {
                tempRechargeData.bonus = rechargeDatasJSON[i]["bonus"].AsInt;
            }

            tempRechargeData.coinPath = (string)rechargeDatasJSON[i]["coinPath"];

            tempRechargeData.productid = (string)rechargeDatasJSON[i]["productid"];

            // The file key gift fills giftId.
            if (rechargeDatasJSON[i]["gift"] != null) {
                tempRechargeData.giftId = rechargeDatasJSON[i]["gift"].AsInt;
            }

            rechargeDataList.Add(tempRechargeData);
        }

        return rechargeDataList;
    }


    // 解析体力数据
    public static List<StrengthData> ParseStrengthDatas() {
        // Reads strength packages: id, float price and count are always read; orgcount and bonus
        // are written only when present and otherwise stay as StrengthData starts them.
        string path = "Conf/StrengthConf";

        string courseKey = "StrengthDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<StrengthData> strengthDataList = new List<StrengthData>();

        JSONNode strengthDatasJSON = j[courseKey];

        for (int i = 0; i < strengthDatasJSON.Count; ++i) {
            StrengthData tempStrengthData = new StrengthData();

            tempStrengthData.id = strengthDatasJSON[i]["id"].AsInt;

            tempStrengthData.price = strengthDatasJSON[i]["price"].AsFloat;

            tempStrengthData.count = strengthDatasJSON[i]["count"].AsInt;

            if (strengthDatasJSON[i]["orgcount"] != null)
            {
                tempStrengthData.orgcount = strengthDatasJSON[i]["orgcount"].AsInt;
            }

            tempStrengthData.desc = (string)strengthDatasJSON[i]["desc"];

            if (strengthDatasJSON[i]["bonus"] != null) {
                tempStrengthData.bonus = strengthDatasJSON[i]["bonus"].AsInt;
            }

            tempStrengthData.coinPath = (string)strengthDatasJSON[i]["coinPath"];

            strengthDataList.Add(tempStrengthData);
        }

        return strengthDataList;
    }

    /// <summary>
    /// A reduced form of parseMissionDatas that reads wind, distance, movement type and
    /// isOverAdvance but no award type, countdown, obstacle, special id, multi-target, chest, exp
    /// or goal data. Its missing scene default is 2, not 1, and gameTargetList is always an empty
    /// list.
    /// </summary>
    public static List<GameLevData> parseChallengeDatas(string path, string dataKey) {

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameLevData> gameLevDataList = new List<GameLevData>();

        JSONNode gameDataJSON = j[dataKey];

        for (int i = 0; i < gameDataJSON.Count; ++i) {

            GameLevData tempLevData = new GameLevData();

            tempLevData.id = gameDataJSON[i]["id"].AsInt;

            tempLevData.reward = gameDataJSON[i]["reward"].AsInt;
            
            if (gameDataJSON[i]["difficult"] != null) {
                tempLevData.difficult = gameDataJSON[i]["difficult"].AsInt;
            } else {
                tempLevData.difficult = 0;
            }

            tempLevData.arrowCount = gameDataJSON[i]["arrowCount"].AsInt;

            tempLevData.minWind = gameDataJSON[i]["minWind"].AsFloat;

            tempLevData.maxWind = gameDataJSON[i]["maxWind"].AsFloat;

            tempLevData.distBridle = gameDataJSON[i]["distBridle"].AsFloat;

            tempLevData.bridleMoveType = (TargetType)gameDataJSON[i]["bridleMoveType"].AsInt;

            tempLevData.isOverAdvance = gameDataJSON[i]["isOverAdvance"].AsBool;
           
            // Same rule as in parseMissionDatas: only moving types read range and cycle, while
            // stationary and olympics get range 0 and cycle 1.
            if ( (tempLevData.bridleMoveType != TargetType.stationary) && (tempLevData.bridleMoveType != TargetType.olympics) ) {
                tempLevData.bridleMoveRange = gameDataJSON[i]["bridleMoveRange"].AsFloat;
                
                tempLevData.bridleMoveCycle = gameDataJSON[i]["bridleMoveCycle"].AsFloat;
                
            } else {
                tempLevData.bridleMoveRange = 0.0f;
                
                tempLevData.bridleMoveCycle = 1.0f;
            }

            if (gameDataJSON[i]["scene"] != null) {

                tempLevData.scene = gameDataJSON[i]["scene"].AsInt;;

            } else {

                tempLevData.scene = 2;

            }

            tempLevData.gameTargetList = new List<GameTargetData>();

            // umengID uses the same id + 1 suffix scheme as parseMissionDatas.
            tempLevData.umengID = j["umengID"] + (tempLevData.id + 1);
            
            gameLevDataList.Add(tempLevData);
        }

        return gameLevDataList;
    }

    /// <summary>
    /// The narrowest level reader: it sets neither scene nor umengID, so those fields keep their
    /// GameLevData initial values, and gameTargetList is always empty.
    /// </summary>
    public static List<GameLevData> parseOlympicsDatas(string path, string dataKey) {

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameLevData> gameLevDataList = new List<GameLevData>();

        JSONNode gameDataJSON = j[dataKey];

        for (int i = 0; i < gameDataJSON.Count; ++i) {

            GameLevData tempLevData = new GameLevData();

            tempLevData.id = gameDataJSON[i]["id"].AsInt;

            tempLevData.reward = gameDataJSON[i]["reward"].AsInt;
            
            if (gameDataJSON[i]["difficult"] != null) {
                tempLevData.difficult = gameDataJSON[i]["difficult"].AsInt;
            } else {
                tempLevData.difficult = 0;
            }

            tempLevData.arrowCount = gameDataJSON[i]["arrowCount"].AsInt;

            tempLevData.minWind = gameDataJSON[i]["minWind"].AsFloat;

            tempLevData.maxWind = gameDataJSON[i]["maxWind"].AsFloat;

            tempLevData.distBridle = gameDataJSON[i]["distBridle"].AsFloat;

            tempLevData.bridleMoveType = (TargetType)gameDataJSON[i]["bridleMoveType"].AsInt;

            tempLevData.isOverAdvance = gameDataJSON[i]["isOverAdvance"].AsBool;
            
            if ( (tempLevData.bridleMoveType != TargetType.stationary) && (tempLevData.bridleMoveType != TargetType.olympics) ) {
                tempLevData.bridleMoveRange = gameDataJSON[i]["bridleMoveRange"].AsFloat;
                
                tempLevData.bridleMoveCycle = gameDataJSON[i]["bridleMoveCycle"].AsFloat;
                
            } else {
                tempLevData.bridleMoveRange = 0.0f;
                
                tempLevData.bridleMoveCycle = 1.0f;
            }
            
            tempLevData.gameTargetList = new List<GameTargetData>();

            gameLevDataList.Add(tempLevData);
        }

        return gameLevDataList;
    }
    
    // 解析经典单人比赛
    public static List<ClassicSoloData> parseClassicSoloDatas() {

        // Reads classic solo matches. Each entry has reward, exp, a float difficulty, fee, map
        // path, online player range, threshold, target count and scene settings, plus a roundDatas
        // list giving each round's wind range, target distance, arrow count and diffcult.
        string path = "Conf/ClassicSoloData";

        string dataKey = "classicSoloDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<ClassicSoloData> classicDataList = new List<ClassicSoloData>();

        JSONNode gameDataJson = j[dataKey];

        for (int i = 0; i < gameDataJson.Count; ++i) {
            ClassicSoloData tempClassicData = new ClassicSoloData();

            tempClassicData.id = gameDataJson[i]["id"].AsInt;

            tempClassicData.reward = gameDataJson[i]["reward"].AsInt;

            tempClassicData.exp = gameDataJson[i]["exp"].AsInt;

            tempClassicData.degreeOfDifficulty = gameDataJson[i]["degreeOfDifficulty"].AsFloat;

            tempClassicData.fee = gameDataJson[i]["fee"].AsInt;

            tempClassicData.mapPath = (string)gameDataJson[i]["mapPath"];

            tempClassicData.minOnline = gameDataJson[i]["minOnline"].AsInt;

            tempClassicData.maxOnline = gameDataJson[i]["maxOnline"].AsInt;

            tempClassicData.threshold = gameDataJson[i]["threshold"].AsInt;

            tempClassicData.bridleCount = gameDataJson[i]["bridleCount"].AsInt;

            // Defaults when keys are missing: scene 1, stage 2 and self 1.
            if (gameDataJson[i]["scene"] != null) {
                tempClassicData.scene = gameDataJson[i]["scene"].AsInt;
            } else {
                tempClassicData.scene = 1;
            }

            if (gameDataJson[i]["stage"] != null) {
              tempClassicData.stage = gameDataJson[i]["stage"].AsInt;
            } else {
              tempClassicData.stage = 2;
            }

            if (gameDataJson[i]["self"]  != null) {
                tempClassicData.self = gameDataJson[i]["self"].AsInt;
            } else {
                tempClassicData.self = 1;
            }

            tempClassicData.integration = gameDataJson[i]["integration"].AsInt;

            // partiOffset is read with no presence check, unlike arrowOffset and armOffset in
            // parseEquipDatas.
            tempClassicData.partiOffset.x = gameDataJson[i]["partiOffset"]["x"].AsFloat;
          
            tempClassicData.partiOffset.y = gameDataJson[i]["partiOffset"]["y"].AsFloat;
          
            tempClassicData.partiOffset.z = gameDataJson[i]["partiOffset"]["z"].AsFloat;
          
            tempClassicData.roundDatas = new List<ClassicRoundData>();

            JSONNode roundDataJson = gameDataJson[i]["roundDatas"];

            for (int j1 = 0; j1 < roundDataJson.Count; ++j1) {
                ClassicRoundData roundData = new ClassicRoundData();
             
                roundData.minWind = roundDataJson[j1]["minWind"].AsFloat;

                roundData.maxWind = roundDataJson[j1]["maxWind"].AsFloat;

                roundData.distBridle = roundDataJson[j1]["distBridle"].AsFloat;

                roundData.arrowCount = roundDataJson[j1]["arrowCount"].AsInt;

                roundData.diffcult = roundDataJson[j1]["diffcult"].AsFloat;

                tempClassicData.roundDatas.Add(roundData);
            }
				
		    // This umengID appends the id itself, without the +1 the level readers add, so id 4
		    // gives the suffix 4.
		    tempClassicData.umengID = j["umengID"] + tempClassicData.id;

            classicDataList.Add(tempClassicData);
        }

        return classicDataList;
    }

    // 解析经典单人比赛Ai数据
    public static List<GameAiMatch> ParseClassicAiMatchDatas() {
        // Reads a flat list of AI tuning rows for classic matches; minScore and maxScore are read
        // as integers here, while the A variants below read them as floats.
        string path = "Conf/ClassicAiMatch";

        string dataKey = "ClassicAiMatchData";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameAiMatch> aiMatchList = new List<GameAiMatch>();

        JSONNode aiMatchDataJson = j[dataKey];

        for (int i = 0; i < aiMatchDataJson.Count; ++i) {
            GameAiMatch aiMatch = new GameAiMatch();

            aiMatch.id = aiMatchDataJson[i]["id"].AsInt;

            aiMatch.minScore = aiMatchDataJson[i]["minScore"].AsInt;

            aiMatch.maxScore = aiMatchDataJson[i]["maxScore"].AsInt;

            aiMatch.normPlayProb = aiMatchDataJson[i]["normPlayProb"].AsFloat;

            aiMatch.diffcultResistance = aiMatchDataJson[i]["diffcultResistance"].AsFloat;

            aiMatch.grow = aiMatchDataJson[i]["grow"].AsInt;

            aiMatch.needIntegration = aiMatchDataJson[i]["needIntegration"].AsInt;

            aiMatchList.Add(aiMatch);
        }

        return aiMatchList;
    }

    // 解析经典对战配置数据
    public static List<DentargAiData> ParseClassicAiMatchADatas() {
        // Two-level structure: each DentargAiData has an id and a matchData list built from its
        // levData array, where an element's level key becomes the GameAiMatch id and the other
        // fields are score range, minEvaluate and reWinRate.
        string path = "Conf/ClassicAiMatchA";

        string dataKey = "ClassicAiMatchData";

        TextAsset t = Resources.Load(path) as TextAsset;
        JSONNode j = JSON.Parse(t.text);
        List<DentargAiData> aiMatchDataList = new List<DentargAiData>();
        JSONNode aiMatchDataJson = j[dataKey];

        for (int i = 0; i < aiMatchDataJson.Count; ++i) {
            DentargAiData aiMatchData = new DentargAiData();
            aiMatchData.id = aiMatchDataJson[i]["id"].AsInt;
            aiMatchData.matchData = new List<GameAiMatch>();

            JSONNode aiMatchJson = aiMatchDataJson[i]["levData"];
            for (int am = 0; am < aiMatchJson.Count; ++am)
            {
                GameAiMatch aiMatch = new GameAiMatch();
                aiMatch.id = aiMatchJson[am]["level"].AsInt;
                aiMatch.minScore = aiMatchJson[am]["minScore"].AsFloat;
                aiMatch.maxScore = aiMatchJson[am]["maxScore"].AsFloat;
                aiMatch.minEvaluate = aiMatchJson[am]["minEvaluate"].AsInt;
                aiMatch.reWinRate = aiMatchJson[am]["reWinRate"].AsFloat;
                
                aiMatchData.matchData.Add(aiMatch);
            }
		
		    aiMatchDataList.Add(aiMatchData);
        }

        return aiMatchDataList;
    }

    // 解析速求对战配置数据
    public static List<DentargAiData> ParseRushAiMatchADatas() {
        // Same shape as ParseClassicAiMatchADatas with the rush file and key, plus
        // minShootInterval and maxShootInterval on every level row.
        string path = "Conf/RushAiMatchA";

        string dataKey = "RushAiMatchData";

        TextAsset t = Resources.Load(path) as TextAsset;
        JSONNode j = JSON.Parse(t.text);
        List<DentargAiData> aiMatchDataList = new List<DentargAiData>();
        JSONNode aiMatchDataJson = j[dataKey];

        for (int i = 0; i < aiMatchDataJson.Count; ++i) {
            DentargAiData aiMatchData = new DentargAiData();
            aiMatchData.id = aiMatchDataJson[i]["id"].AsInt;
            aiMatchData.matchData = new List<GameAiMatch>();

            JSONNode aiMatchJson = aiMatchDataJson[i]["levData"];
            for (int am = 0; am < aiMatchJson.Count; ++am)
            {
                GameAiMatch aiMatch = new GameAiMatch();
                aiMatch.id = aiMatchJson[am]["level"].AsInt;
                aiMatch.minScore = aiMatchJson[am]["minScore"].AsFloat;
                aiMatch.maxScore = aiMatchJson[am]["maxScore"].AsFloat;
                aiMatch.minEvaluate = aiMatchJson[am]["minEvaluate"].AsInt;
                aiMatch.reWinRate = aiMatchJson[am]["reWinRate"].AsFloat;
                aiMatch.minShootInterval = aiMatchJson[am]["minShootInterval"].AsFloat;
                aiMatch.maxShootInterval = aiMatchJson[am]["maxShootInterval"].AsFloat;
                
                aiMatchData.matchData.Add(aiMatch);
            }
		
		    aiMatchDataList.Add(aiMatchData);
        }

        return aiMatchDataList;
    }

    // 解析速求比赛配置数据
    public static List<RushData> parseRushSoloDatas() {

        // Reads rush matches: reward, exp, distance, wind range, totalTime, fee, map path, online
        // range, threshold, participant offset, scene, stage and self.
        string path = "Conf/RushData";

        string dataKey = "RushDataDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<RushData> rushDataList = new List<RushData>();

        JSONNode gameDataJson = j[dataKey];

        for (int i = 0; i < gameDataJson.Count; ++i) {
            RushData tempRushData = new RushData();

            tempRushData.id = gameDataJson[i]["id"].AsInt;

            tempRushData.reward = gameDataJson[i]["reward"].AsInt;

            tempRushData.exp = gameDataJson[i]["exp"].AsInt;

            tempRushData.distBridle = gameDataJson[i]["distBridle"].AsFloat;

            tempRushData.minWind = gameDataJson[i]["minWind"].AsFloat;

            tempRushData.maxWind = gameDataJson[i]["maxWind"].AsFloat;

            tempRushData.totalTime = gameDataJson[i]["totalTime"].AsFloat;

            tempRushData.fee = gameDataJson[i]["fee"].AsInt;

            tempRushData.mapPath = (string)gameDataJson[i]["mapPath"];

            tempRushData.minOnline = gameDataJson[i]["minOnline"].AsInt;

            tempRushData.maxOnline = gameDataJson[i]["maxOnline"].AsInt;

            tempRushData.threshold = gameDataJson[i]["threshold"].AsInt;

            tempRushData.partiOffset.x = gameDataJson[i]["partiOffset"]["x"].AsFloat;
          
            tempRushData.partiOffset.y = gameDataJson[i]["partiOffset"]["y"].AsFloat;
          
            tempRushData.partiOffset.z = gameDataJson[i]["partiOffset"]["z"].AsFloat;
          
            // scene has no presence check here, while stage and self below default to 1 when
            // absent.
            tempRushData.scene = gameDataJson[i]["scene"].AsInt;

            if (gameDataJson[i]["stage"] != null) {
                tempRushData.stage = gameDataJson[i]["stage"].AsInt;
            } else {
                tempRushData.stage = 1;
            }

            if (gameDataJson[i]["self"] != null) {
                tempRushData.self = gameDataJson[i]["self"].AsInt;
            }  else {
                tempRushData.self = 1;
            }

            // As in parseClassicSoloDatas, the suffix is the id itself without +1.
            tempRushData.umengID = j["umengID"] + tempRushData.id;

            rushDataList.Add(tempRushData);
        }

        return rushDataList;
    }

    // 解析速求Ai数据
    public static List<GameAiMatch> ParseRushAiMatchDatas() {
        // Flat AI tuning rows for rush matches, like ParseClassicAiMatchDatas but with shoot
        // interval bounds added.
        string path = "Conf/RushAiMatch";

        string dataKey = "RushAiMatchData";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameAiMatch> aiMatchList = new List<GameAiMatch>();

        JSONNode aiMatchDataJson = j[dataKey];

        for (int i = 0; i < aiMatchDataJson.Count; ++i) {
            GameAiMatch aiMatch = new GameAiMatch();

            aiMatch.id = aiMatchDataJson[i]["id"].AsInt;

            aiMatch.minScore = aiMatchDataJson[i]["minScore"].AsInt;

            // maxScore is read from the key spelled maxSocre, so the rush AI file must use that
            // spelling for the value to load.
            aiMatch.maxScore = aiMatchDataJson[i]["maxSocre"].AsInt;

            aiMatch.normPlayProb = aiMatchDataJson[i]["normPlayProb"].AsFloat;

            aiMatch.diffcultResistance = aiMatchDataJson[i]["diffcultResistance"].AsFloat;

            aiMatch.grow = aiMatchDataJson[i]["grow"].AsInt;

            aiMatch.needIntegration = aiMatchDataJson[i]["needIntegration"].AsInt;

            aiMatch.minShootInterval = aiMatchDataJson[i]["minShootInterval"].AsFloat;

            aiMatch.maxShootInterval = aiMatchDataJson[i]["maxShootInterval"].AsFloat;

            aiMatchList.Add(aiMatch);
        }

        return aiMatchList;
    }

    // 解析礼品信息
    public static List<GiftData> ParseGiftDatas() {
        // Keeps only gradeLev and winGame gifts from the gift file. ParseRechargeGiftDatas reads
        // the same file and key and keeps every other type, so the two lists split the entries
        // between them.
        string path = "Conf/GiftData";

        string courseKey = "GiftDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GiftData> giftDataList = new List<GiftData>();

        JSONNode giftDatasJSON = j[courseKey];

        for (int i = 0; i < giftDatasJSON.Count; ++i) {
            GiftData tempGiftData = new GiftData();

            tempGiftData.id = giftDatasJSON[i]["id"].AsInt;

            tempGiftData.desc = (string)giftDatasJSON[i]["desc"];

            tempGiftData.type = (GiftType)giftDatasJSON[i]["type"].AsInt;

            // id, desc and type are filled before this check, but skipped entries are never added
            // to the list.
            if ( (tempGiftData.type != GiftType.gradeLev) && (tempGiftData.type != GiftType.winGame) ) {
                continue;
            }

            JSONNode levDataJson = giftDatasJSON[i]["levData"];

            // Each levData element is a band from min to max with its own award types and amounts.
            int levCount = levDataJson.Count;

            List<GiftLevData> levDatas = new List<GiftLevData>();

            for (int j1 = 0; j1 < levCount; ++j1) {
                GiftLevData levData = new GiftLevData();

                levData.min = levDataJson[j1]["min"].AsInt;

                levData.max = levDataJson[j1]["max"].AsInt;

                JSONNode awTypeJson = levDataJson[j1]["awtype"];

                JSONNode awardJson = levDataJson[j1]["award"];

                // awtype and award are paired by index and the pairing stops at the shorter array:
                // with three types and two amounts, awCount drops from 3 to 2 and the third type
                // is not used.
                int awCount = awTypeJson.Count;

                if (awCount > awardJson.Count) {
                    awCount = awardJson.Count;
                }

                List<AwardType> awtype = new List<AwardType>();

                List<int> award = new List<int>();

                for (int k = 0; k < awCount; ++k) {
                    AwardType atype = (AwardType)awTypeJson[k].AsInt;
                    int aw = awardJson[k].AsInt;
                    
                    awtype.Add(atype);

                    award.Add(aw);
                }

                levData.awtype = awtype;

                levData.award = award;

                levDatas.Add(levData);
            }

            tempGiftData.levDatas = levDatas;

            giftDataList.Add(tempGiftData);
        }

        return giftDataList;
    }

    // 解析充值礼品信息
    public static List<RechargeGiftData> ParseRechargeGiftDatas() {
        // Reads the same GiftDatas array as ParseGiftDatas but keeps the entries it skips, adding
        // priceDesc, an image path from the key img and a list of award groups.
        string path = "Conf/GiftData";

        string courseKey = "GiftDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<RechargeGiftData> giftDataList = new List<RechargeGiftData>();

        JSONNode giftDatasJSON = j[courseKey];

        for (int i = 0; i < giftDatasJSON.Count; ++i) {
            RechargeGiftData tempGiftData = new RechargeGiftData();

            tempGiftData.id = giftDatasJSON[i]["id"].AsInt;

            tempGiftData.desc = (string)giftDatasJSON[i]["desc"];

            tempGiftData.priceDesc = (string)giftDatasJSON[i]["priceDesc"];

            tempGiftData.imgPath = (string)giftDatasJSON[i]["img"];

            tempGiftData.type = (GiftType)giftDatasJSON[i]["type"].AsInt;

            // The type check comes after the text fields are read; gradeLev and winGame entries
            // are left out of this list.
            if ( (tempGiftData.type == GiftType.gradeLev) || (tempGiftData.type == GiftType.winGame) ) {
                continue;
            }

            JSONNode awardDataJson = giftDatasJSON[i]["awardDatas"];

            int awCount = awardDataJson.Count;

            List<RechargeAwardData> awDatas = new List<RechargeAwardData>();

            for (int j1 = 0; j1 < awCount; ++j1) {
                RechargeAwardData awardData = new RechargeAwardData();

                JSONNode awTypeJson = awardDataJson[j1]["awtype"];

                JSONNode awardJson = awardDataJson[j1]["award"];

                JSONNode awardIdJson = awardDataJson[j1]["awardId"];

                // Pairs awtype and award by index up to the shorter of the two, as ParseGiftDatas
                // does; awardId is read at the same indices.
                int count = awTypeJson.Count;

                if (count > awardJson.Count) {
                    count = awardJson.Count;
                }

                List<AwardType> awtype = new List<AwardType>();

                List<int> award = new List<int>();

                List<int> awardId = new List<int>();

                for (int k = 0; k < count; ++k) {
                    AwardType atype = (AwardType)awTypeJson[k].AsInt;
                    int aw = awardJson[k].AsInt;
                    int awId = awardIdJson[k].AsInt;
                    
                    awtype.Add(atype);

                    award.Add(aw);

                    awardId.Add(awId);
                }

                awardData.awtype = awtype;

                awardData.award = award;

                awardData.awardId = awardId;

                awDatas.Add(awardData);
            }

            tempGiftData.awardDatas = awDatas;

            giftDataList.Add(tempGiftData);
        }

        return giftDataList;
    }

    // 游戏描述
    public static List<DsecPrimitive> ParseGameDescDatas(string filedName) {
        // The Resources path comes from the parameter while the key DescDatas is fixed, so one
        // method serves any description file laid out this way; each entry maps an id to a desc
        // string.
        string courseKey = "DescDatas";

        TextAsset t = Resources.Load(filedName) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<DsecPrimitive> descDataList = new List<DsecPrimitive>();

        JSONNode descDatasJSON = j[courseKey];

        for (int i = 0; i < descDatasJSON.Count; ++i) {
            DsecPrimitive data = new DsecPrimitive();

            data.id = descDatasJSON[i]["id"].AsInt;

            data.desc = (string)descDatasJSON[i]["desc"];

            descDataList.Add(data);
        }

        return descDataList;
    }

    // 解析日常任务
    public static List<DailyData> ParseDailyDatas() {
        // Reads daily tasks; the description is read from the key DescManager.GetDescFiedName
        // returns at call time.
        string path = "Conf/DailyTask";

        string courseKey = "DailyDatas";

		string descFiledName = DescManager.GetInstance().GetDescFiedName();
		
        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<DailyData> dailyDataList = new List<DailyData>();

        JSONNode dailyDatasJSON = j[courseKey];

        for (int i = 0; i < dailyDatasJSON.Count; ++i) {
            DailyData tempDayData = new DailyData();

            tempDayData.id = dailyDatasJSON[i]["id"].AsInt;

            tempDayData.desc = (string)dailyDatasJSON[i][descFiledName];

            // conddata is written only when present; passdata and task below are always read.
            if (dailyDatasJSON[i]["conddata"] != null) {
                tempDayData.conddata = dailyDatasJSON[i]["conddata"].AsInt;
            }

            tempDayData.passdata = dailyDatasJSON[i]["passdata"].AsInt;

            tempDayData.task = (TaskType)dailyDatasJSON[i]["task"].AsInt;

            // hasChest is an integer in the file; Convert.ToBoolean maps 0 to false and any other
            // value to true.
            tempDayData.hasChest = System.Convert.ToBoolean(dailyDatasJSON[i]["hasChest"].AsInt);

            JSONNode awardTypeJson = dailyDatasJSON[i]["awtype"];

            JSONNode awardJson = dailyDatasJSON[i]["award"];

            JSONNode awIdJson = dailyDatasJSON[i]["awId"];

            // awCount is the larger of the awtype and award counts, the opposite of the gift
            // readers, which take the smaller; the loop therefore reads both arrays up to the
            // longer one.
            int awCount = awardTypeJson.Count;

            if (awCount < awardJson.Count) {
                awCount = awardJson.Count;
            }

            tempDayData.awtype = new List<AwardType>();

            tempDayData.award = new List<int>();

            tempDayData.awId = new List<int>();
            
            for (int j1 = 0; j1 < awCount; ++j1) {

                tempDayData.awtype.Add((AwardType)awardTypeJson[j1].AsInt);

                tempDayData.award.Add(awardJson[j1].AsInt);

                // When the entry has no awId array, -1 is added for each award, so awId always has
                // the same length as awtype and award.
                if (awIdJson != null) {
                    tempDayData.awId.Add(awIdJson[j1].AsInt);
                } else {
                    tempDayData.awId.Add(-1);
                }
            }

            dailyDataList.Add(tempDayData);
        }

        return dailyDataList;
    }

    // 解析签到系统
    public static List<SignInData> ParseSignDatas() {
        // One reward per sign-in entry: id, award type and amount, in file order.
        string path = "Conf/SignInData";

        string courseKey = "SignInDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<SignInData> signDataList = new List<SignInData>();

        JSONNode signDatasJSON = j[courseKey];

        for (int i = 0; i < signDatasJSON.Count; ++i) {
            SignInData tempSignData = new SignInData();

            tempSignData.id = signDatasJSON[i]["id"].AsInt;

            tempSignData.awtype = (AwardType)signDatasJSON[i]["awtype"].AsInt;

            tempSignData.award = signDatasJSON[i]["award"].AsInt;

            signDataList.Add(tempSignData);
        }

        return signDataList;
    }

    // 解析成就系统任务列表
    public static List<AchievementData> ParseAchievementDatas() {
        // Works like ParseDailyDatas, with achiev in place of task, hasChest written only when
        // present, and no award id list.
        string path = "Conf/achievement";

        string courseKey = "AchievementDatas";

		    string descFiledName = DescManager.GetInstance().GetDescFiedName();

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<AchievementData> achievementData = new List<AchievementData>();

        JSONNode achievementDatasJSON = j[courseKey];

        for (int i = 0; i < achievementDatasJSON.Count; ++i) {
            AchievementData tempAchievementData = new AchievementData();

            tempAchievementData.id = achievementDatasJSON[i]["id"].AsInt;

            tempAchievementData.desc = (string)achievementDatasJSON[i][descFiledName];

            if (achievementDatasJSON[i]["conddata"] != null) {
                tempAchievementData.conddata = achievementDatasJSON[i]["conddata"].AsInt;
            }

            tempAchievementData.passdata = achievementDatasJSON[i]["passdata"].AsInt;

            tempAchievementData.achiev = (AchievementType)achievementDatasJSON[i]["achiev"].AsInt;

            if (achievementDatasJSON[i]["hasChest"] != null) {
                tempAchievementData.hasChest = System.Convert.ToBoolean(achievementDatasJSON[i]["hasChest"].AsInt);
            }

            JSONNode awardTypeJson = achievementDatasJSON[i]["awtype"];

            JSONNode awardJson = achievementDatasJSON[i]["award"];

            // Same rule as in ParseDailyDatas: the loop runs to the larger of the two array
            // counts.
            int awCount = awardTypeJson.Count;

            if (awCount < awardJson.Count) {
                awCount = awardJson.Count;
            }

            tempAchievementData.awtype = new List<AwardType>();

            tempAchievementData.award = new List<int>();

            for (int j1 = 0; j1 < awCount; ++j1) {

                tempAchievementData.awtype.Add((AwardType)awardTypeJson[j1].AsInt);

                tempAchievementData.award.Add(awardJson[j1].AsInt);
            }

            achievementData.Add(tempAchievementData);
        }

       return achievementData;
    }

    // 解析投刺靶 气球 奖瓶 数据
    public static List<SpecicalTargetData> ParseSpecicalTargetDatas(TargetType type) {
        // The target type chooses both file and key: baloon and gift have their own, and every
        // other TargetType value falls through to the bottle data.
        string key;
        string path;
        if (type == TargetType.baloon) {
            key = "ballonDatas";
            path = "Conf/BallonData";
        } else if (type == TargetType.gift) {
            key = "giftTargetDatas";
            path = "Conf/GiftTargetData";
        } else {
            key = "bottleTargetDatas";
            path = "Conf/BottleTargetData";
        }

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<SpecicalTargetData> ballonList = new List<SpecicalTargetData>();

        JSONNode ballonDataJson = j[key];

        for (int i = 0; i < ballonDataJson.Count; ++i) {
            SpecicalTargetData ballonData = new SpecicalTargetData();

            ballonData.id = ballonDataJson[i]["id"].AsInt;

            ballonData.indicate = (IndicateType)ballonDataJson[i]["indicate"].AsInt;

            // The file key indInterval fills indicateInterval, and suppleInterval below fills
            // suppleSpeed.
            ballonData.indicateInterval = ballonDataJson[i]["indInterval"].AsFloat;

            ballonData.rowCount = ballonDataJson[i]["rowCount"].AsInt;

            ballonData.moveType = (SpecTargetMoveType)ballonDataJson[i]["moveType"].AsInt;

            ballonData.moveRange = ballonDataJson[i]["moveRange"].AsFloat;

            ballonData.moveCycle = ballonDataJson[i]["moveCycle"].AsFloat;

            ballonData.isSupple = ballonDataJson[i]["isSupple"].AsInt;

            ballonData.suppleSpeed = ballonDataJson[i]["suppleInterval"].AsFloat;

            // Defaults when keys are missing: childArray 1 and arrayType regular.
            if (ballonDataJson[i]["childArray"] != null) {
                ballonData.childArray = ballonDataJson[i]["childArray"].AsInt;
            } else {
                ballonData.childArray = 1;
            }

            if (ballonDataJson[i]["arrayType"] != null)
            {
                ballonData.arrayType = (TargetArrayType)ballonDataJson[i]["arrayType"].AsInt;
            }
            else
            {
                ballonData.arrayType = TargetArrayType.regular;
            }

            // changeInterval is read only together with isChange; when isChange is absent, both
            // are set to zero.
            if (ballonDataJson[i]["isChange"] != null) {
                ballonData.isChange = ballonDataJson[i]["isChange"].AsInt;

                ballonData.changeInterval = ballonDataJson[i]["changeInterval"].AsFloat;
            } else {
                ballonData.isChange = 0;

                ballonData.changeInterval = 0.0f;
            }

            // color and scale are integer lists copied in file order; a missing array leaves an
            // empty list.
            ballonData.color = new List<int>();

            JSONNode colorJson = ballonDataJson[i]["color"];

            for (int j1 = 0; j1 < colorJson.Count; ++j1) {
                ballonData.color.Add(colorJson[j1].AsInt);
            }

            ballonData.scale = new List<int>();

            JSONNode scaleJson = ballonDataJson[i]["scale"];

            for (int k = 0; k < scaleJson.Count; ++k ) {
                ballonData.scale.Add(scaleJson[k].AsInt);
            }

            ballonList.Add(ballonData);
            
        }
        
        return ballonList;
    }
    
    // 解析休闲模式数据
    public static List<RoundData> parseRoundDatas() {
        // Reads casual-mode rooms; the map path comes from the key
        // DescManager.GetStageMapFiledName returns at call time, not from a fixed key.
        string path = "Conf/RoundModeData";

        string courseKey = "RoundDatas";

		string stageMapFiledName = DescManager.GetInstance().GetStageMapFiledName();
		
        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<RoundData> roundDataList = new List<RoundData>();

        JSONNode roundDatasJSON = j[courseKey];

        for (int i = 0; i < roundDatasJSON.Count; ++i) {
            RoundData tempRoundData = new RoundData();

            tempRoundData.id = roundDatasJSON[i]["id"].AsInt;

            tempRoundData.reward = roundDatasJSON[i]["reward"].AsInt;

            tempRoundData.exp = roundDatasJSON[i]["exp"].AsInt;
            
			tempRoundData.fee = roundDatasJSON[i]["fee"].AsInt;
			
			tempRoundData.mapPath = (string)roundDatasJSON[i][stageMapFiledName];

            tempRoundData.minOnline = roundDatasJSON[i]["minOnline"].AsInt;

            tempRoundData.maxOnline = roundDatasJSON[i]["maxOnline"].AsInt;
			
			tempRoundData.threshold = roundDatasJSON[i]["threshold"].AsInt;
            
			tempRoundData.partiOffset.x = roundDatasJSON[i]["partiOffset"]["x"].AsFloat;

			tempRoundData.partiOffset.y = roundDatasJSON[i]["partiOffset"]["y"].AsFloat;

			tempRoundData.partiOffset.z = roundDatasJSON[i]["partiOffset"]["z"].AsFloat;

			// self defaults to 1; useSkill is written only when present.
			if (roundDatasJSON[i]["self"] != null) {
                tempRoundData.self = roundDatasJSON[i]["self"].AsInt;
            } else {
              tempRoundData.self = 1;
            }

            if (roundDatasJSON[i]["useSkill"] != null) {
                tempRoundData.useSkill = roundDatasJSON[i]["useSkill"].AsInt;
            }

            // The suffix is the id itself, without +1.
            tempRoundData.umengID = j["umengID"] + tempRoundData.id;

            roundDataList.Add(tempRoundData);
        }

        return roundDataList;
    }

    // 解析休闲模式Ai数据
    public static List<ScoreAiLevData> ParseRoundAiMatchADatas() {
        // Each casual-mode AI entry has an id, optional loseStreak and winStreak that keep their
        // initial values when absent, and a matchData list from levData with integer score bounds
        // and a float reWinRate.
        string path = "Conf/RoundAiMatch";

        string dataKey = "RoundAiMatchData";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<ScoreAiLevData> scoreAiList = new List<ScoreAiLevData>();

        JSONNode aiMatchDataJson = j[dataKey];

        for (int i = 0; i < aiMatchDataJson.Count; ++i) {
            ScoreAiLevData scoreAiData = new ScoreAiLevData();

            scoreAiData.id = aiMatchDataJson[i]["id"].AsInt;

            if (aiMatchDataJson[i]["loseStreak"] != null) {
                scoreAiData.loseStreak = aiMatchDataJson[i]["loseStreak"].AsInt;
            }

            if (aiMatchDataJson[i]["winStreak"] != null) {
                scoreAiData.winStreak = aiMatchDataJson[i]["winStreak"].AsInt;
            }

            scoreAiData.matchData = new List<AiScoreLevMatch>();

            JSONNode aiMatchJson = aiMatchDataJson[i]["levData"];

            for (int k = 0; k < aiMatchJson.Count; ++k) {
                AiScoreLevMatch aiMatch = new AiScoreLevMatch();
                aiMatch.id = aiMatchJson[k]["level"].AsInt;
                aiMatch.minScore = aiMatchJson[k]["minScore"].AsInt;
                aiMatch.maxScore = aiMatchJson[k]["maxScore"].AsInt;
                aiMatch.reWinRate = aiMatchJson[k]["reWinRate"].AsFloat;
                
                scoreAiData.matchData.Add(aiMatch);
            }

            scoreAiList.Add(scoreAiData);
        }

        return scoreAiList;
    }

    // 解析休闲模式积分难度数据
    public static List<RoundLevData> ParseRoundLevDatas() {
        // Reads casual-mode difficulty rows from an inline path and key. Only bridleMoveCycle is
        // read for moving types, with no range, and stationary and olympics get cycle 1; scene and
        // stage default to 1.
        TextAsset t = Resources.Load("Conf/RoundLevData") as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<RoundLevData> roundDataList = new List<RoundLevData>();

        JSONNode roundDatasJSON = j["roundLevData"];

        for (int i = 0; i < roundDatasJSON.Count; ++i) {
            RoundLevData tempRoundData = new RoundLevData();

            tempRoundData.id = roundDatasJSON[i]["id"].AsInt;

            tempRoundData.degreeOfDifficulty = roundDatasJSON[i]["degreeOfDifficulty"].AsFloat;

            tempRoundData.minWind = roundDatasJSON[i]["minWind"].AsFloat;

            tempRoundData.maxWind = roundDatasJSON[i]["maxWind"].AsFloat;

            tempRoundData.distBridle = roundDatasJSON[i]["distBridle"].AsFloat;

            tempRoundData.bridleMoveType = (TargetType)roundDatasJSON[i]["bridleMoveType"].AsInt;

            if ( (tempRoundData.bridleMoveType != TargetType.stationary) && (tempRoundData.bridleMoveType != TargetType.olympics)) {
                tempRoundData.bridleMoveCycle = roundDatasJSON[i]["bridleMoveCycle"].AsFloat;
            } else {
                tempRoundData.bridleMoveCycle = 1.0f;
            }

            if (roundDatasJSON[i]["scene"] != null) {
                tempRoundData.scene = roundDatasJSON[i]["scene"].AsInt;
            } else {
                tempRoundData.scene = 1;
            }

            if(roundDatasJSON[i]["stage"] != null) {
                tempRoundData.stage = roundDatasJSON[i]["stage"].AsInt;
            } else {
                tempRoundData.stage = 1;
            }
			
			// This umengID uses the id + 1 suffix, unlike parseRoundDatas, which appends the id
			// alone.
			tempRoundData.umengID = j["umengID"] + (tempRoundData.id + 1);
			
            roundDataList.Add(tempRoundData);
        }

        return roundDataList;
    }

    /// <summary>
    /// Same layout as ParseRoundLevDatas for rush rows, plus isDifficult, which defaults to 0.
    /// </summary>
    public static List<RushLevData> ParseRushLevDatas() {
        TextAsset t = Resources.Load("Conf/RushLevData") as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<RushLevData> rushDataList = new List<RushLevData>();

        JSONNode rushDatasJSON = j["rushLevData"];

        for (int i = 0; i < rushDatasJSON.Count; ++i) {
            RushLevData tempRushData = new RushLevData();

            tempRushData.id = rushDatasJSON[i]["id"].AsInt;

            tempRushData.degreeOfDifficulty = rushDatasJSON[i]["degreeOfDifficulty"].AsFloat;

            tempRushData.minWind = rushDatasJSON[i]["minWind"].AsFloat;

            tempRushData.maxWind = rushDatasJSON[i]["maxWind"].AsFloat;

            tempRushData.distBridle = rushDatasJSON[i]["distBridle"].AsFloat;

            tempRushData.bridleMoveType = (TargetType)rushDatasJSON[i]["bridleMoveType"].AsInt;

            if ( (tempRushData.bridleMoveType != TargetType.stationary) && (tempRushData.bridleMoveType != TargetType.olympics)) {
                tempRushData.bridleMoveCycle = rushDatasJSON[i]["bridleMoveCycle"].AsFloat;
            } else {
                tempRushData.bridleMoveCycle = 1.0f;
            }

            if (rushDatasJSON[i]["scene"] != null) {
                tempRushData.scene = rushDatasJSON[i]["scene"].AsInt;
            } else {
                tempRushData.scene = 1;
            }

            if(rushDatasJSON[i]["stage"] != null) {
                tempRushData.stage = rushDatasJSON[i]["stage"].AsInt;
            } else {
                tempRushData.stage = 1;
            }

            if (rushDatasJSON[i]["isDifficult"] != null) {
                tempRushData.isDifficult = rushDatasJSON[i]["isDifficult"].AsInt;
            } else {
                tempRushData.isDifficult = 0;
            }
			
			tempRushData.umengID = j["umengID"] + (tempRushData.id + 1);
			
            rushDataList.Add(tempRushData);
        }

        return rushDataList;
    }

	/// <summary>
	/// Reads classic difficulty rows with movement type, cycle, scene, stage and isDifficult; it
	/// reads no wind, distance or difficulty factor and sets no umengID.
	/// </summary>
	public static List<ClassicLevData> ParseClassicLevDatas() {
        TextAsset t = Resources.Load("Conf/ClassicLevData") as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<ClassicLevData> classicDataList = new List<ClassicLevData>();

        JSONNode classicDatasJSON = j["classicLevData"];

        for (int i = 0; i < classicDatasJSON.Count; ++i) {
            ClassicLevData tempClassicData = new ClassicLevData();

            tempClassicData.id = classicDatasJSON[i]["id"].AsInt;

            tempClassicData.bridleMoveType = (TargetType)classicDatasJSON[i]["bridleMoveType"].AsInt;

            if ( (tempClassicData.bridleMoveType != TargetType.stationary) && (tempClassicData.bridleMoveType != TargetType.olympics)) {
                tempClassicData.bridleMoveCycle = classicDatasJSON[i]["bridleMoveCycle"].AsFloat;
            } else {
                tempClassicData.bridleMoveCycle = 1.0f;
            }

            if (classicDatasJSON[i]["scene"] != null) {
                tempClassicData.scene = classicDatasJSON[i]["scene"].AsInt;
            } else {
                tempClassicData.scene = 1;
            }

            if(classicDatasJSON[i]["stage"] != null) {
                tempClassicData.stage = classicDatasJSON[i]["stage"].AsInt;
            } else {
                tempClassicData.stage = 1;
            }

            if (classicDatasJSON[i]["isDifficult"] != null) {
                tempClassicData.isDifficult = classicDatasJSON[i]["isDifficult"].AsInt;
            } else {
                tempClassicData.isDifficult = 0;
            }
			
            classicDataList.Add(tempClassicData);
        }

        return classicDataList;
    }

    /// <summary>
    /// Each row gives one stage's trophy limits: maximum, amount needed to unlock, and trophies
    /// gained on a win or lost on a loss.
    /// </summary>
    public static List<MultiStageTrophy> parseMultiTrophyDatas() {

        string path = "Conf/MultiTrophyData";

        string dataKey = "MultiTrophyDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<MultiStageTrophy> multiTrophyList = new List<MultiStageTrophy>();

        JSONNode multiDataJson = j[dataKey];

        for (int i = 0; i < multiDataJson.Count; ++i) {
            MultiStageTrophy multiTrophy = new MultiStageTrophy();

            multiTrophy.stage = multiDataJson[i]["stage"].AsInt;

            multiTrophy.maxTrophy = multiDataJson[i]["maxTrophy"].AsInt;

            multiTrophy.unlockTrophy = multiDataJson[i]["unlockTrophy"].AsInt;

            multiTrophy.winTrophy = multiDataJson[i]["winTrophy"].AsInt;

            multiTrophy.loseTrophy = multiDataJson[i]["loseTrophy"].AsInt;

            multiTrophyList.Add(multiTrophy);
        }
        
        return multiTrophyList;
    }

    public static List<LeagueData> ParseLeagueDatas() {

        string path = "Conf/LeagueLevData";

        string dataKey = "leagueDatas";
		
		// The league name key comes from DescManager at call time.
		string nameFiledName = DescManager.GetInstance().GetNameFiedName();

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<LeagueData> leagueDataList = new List<LeagueData>();

        JSONNode leagueDataJson = j[dataKey];

        for (int i = 0; i < leagueDataJson.Count; ++i) {
            LeagueData leagueData = new LeagueData();

            leagueData.lev = (LeagueLevel)leagueDataJson[i]["lev"].AsInt;

            // The icon name comes from the entry's position, not from lev: the first entry gets
            // dwtb_1, the second dwtb_2, so reordering the file changes icons.
            leagueData.icon = "dwtb_" + (i + 1);

            leagueData.name = (string)leagueDataJson[i][nameFiledName];

            leagueData.maxWinning = leagueDataJson[i]["maxWinning"].AsInt;

            leagueData.minWinning1 = leagueDataJson[i]["minWinning1"].AsInt;

            leagueData.minWinning3 = leagueDataJson[i]["minWinning3"].AsInt;

            leagueData.minWinningProm =leagueDataJson[i]["minWinningProm"].AsInt;

            leagueData.awDatas = new List<AwardData>();

            JSONNode awards = leagueDataJson[i]["awardDatas"];

            for (int j1 = 0; j1 < awards.Count; ++j1) {
                AwardData data = new AwardData();

                data.awType = (AwardType)awards[j1]["type"].AsInt;

                data.awData = awards[j1]["data"].AsInt;

                // An award without an id key gets -1.
                if (awards[j1]["id"] != null) {
                    data.id = awards[j1]["id"].AsInt;
                } else {
                    data.id = -1;
                }

                leagueData.awDatas.Add(data);
            }

            leagueDataList.Add(leagueData);
        }
        
        return leagueDataList;
    }

    /// <summary>
    /// Parses league members from JSON text passed in by the caller instead of a resource; each
    /// element of memberDatas gives a name, win counts, country and head numbers.
    /// </summary>
    public static List<LeagueMemberInfo> ParseLeagueMenberString(string classJosn)
    {
        
        JSONNode j = JSON.Parse(classJosn);

        List<LeagueMemberInfo> mebrerDataList = new List<LeagueMemberInfo>();

        JSONNode dataJson = j["memberDatas"];

        for (int i = 0; i < dataJson.Count; ++i) {
            LeagueMemberInfo data = new LeagueMemberInfo();

            data.name = (string)dataJson[i]["name"];

            data.winning = dataJson[i]["winning"].AsInt;

            data.lastWinning = dataJson[i]["lastWinning"].AsInt;

            data.maxWinning = dataJson[i]["maxWinning"].AsInt;

            data.country = dataJson[i]["country"].AsInt;

            data.head = dataJson[i]["head"].AsInt;

            mebrerDataList.Add(data);
        }
        
        return mebrerDataList;
    }

    /// <summary>
    /// Reads chests; each chest's cardDatas object is turned into five parallel lists, one index
    /// per card slot.
    /// </summary>
    public static List<GameChestData> ParseGameChestDatas() {
        string path = "Conf/StarChestData";

        string courseKey = "ChestDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<GameChestData> chestDataDataList = new List<GameChestData>();

        JSONNode chestDataDatasJSON = j[courseKey];

        for (int i = 0; i < chestDataDatasJSON.Count; ++i) {
            GameChestData tempchestData = new GameChestData();

            tempchestData.id = chestDataDatasJSON[i]["id"].AsInt;

            tempchestData.type = (ChestType)chestDataDatasJSON[i]["type"].AsInt;

            tempchestData.quality = (ChestQuality)chestDataDatasJSON[i]["quality"].AsInt;

            tempchestData.totalCard = chestDataDatasJSON[i]["total"].AsInt;

            tempchestData.unlockTime = chestDataDatasJSON[i]["unlockTime"].AsFloat;

            // The file key extral fills extal.
            tempchestData.extal = chestDataDatasJSON[i]["extral"].AsInt;

            JSONNode cardDataJSON = chestDataDatasJSON[i]["cardDatas"];

            tempchestData.cardDatas = new ChestCardData();

            tempchestData.cardDatas.cardType = new List<ChestAwardType>();

            tempchestData.cardDatas.minCardCount = new List<int>();

            tempchestData.cardDatas.maxCardCount = new List<int>();

            tempchestData.cardDatas.qa = new List<CardQuality>();

            tempchestData.cardDatas.cardId = new List<int>();

            JSONNode typeJson = cardDataJSON["cardType"];

            JSONNode minJson = cardDataJSON["minCardCount"];

            JSONNode maxJson = cardDataJSON["maxCardCount"];

            JSONNode qaJson = cardDataJSON["qa"];

            JSONNode cardIdJson = cardDataJSON["cardId"];

            // The cardType count drives the loop, so minCardCount, maxCardCount and qa are read at
            // every index cardType has. cardId gets -1 per slot when its array is absent, keeping
            // all five lists the same length.
            for (int j1 = 0; j1 < typeJson.Count; ++j1) {
                tempchestData.cardDatas.cardType.Add((ChestAwardType)typeJson[j1].AsInt);

                tempchestData.cardDatas.minCardCount.Add(minJson[j1].AsInt);

                tempchestData.cardDatas.maxCardCount.Add(maxJson[j1].AsInt);

                tempchestData.cardDatas.qa.Add((CardQuality)qaJson[j1].AsInt);

                if (cardIdJson != null) {
                    tempchestData.cardDatas.cardId.Add(cardIdJson[j1].AsInt);
                } else {
                    tempchestData.cardDatas.cardId.Add(-1);
                }
            }

            chestDataDataList.Add(tempchestData);
        }

        return chestDataDataList;
    }

    /// <summary>
    /// Parses chest slot state from JSON text passed in by the caller; each freeSlots element gives
    /// chest id, status, stage and a start time.
    /// </summary>
    public static List<FreeSolt> ParseFreeSlots(string classJson) {
        JSONNode j = JSON.Parse(classJson);

        List<FreeSolt> slotDataList = new List<FreeSolt>();
		
		// An empty input string returns the empty list before any slot is read.
		if (classJson == string.Empty)
		{
			return slotDataList;
		}

        JSONNode freeSlotsJson = j["freeSlots"];

        for (int i = 0; i < freeSlotsJson.Count; ++i) {
            FreeSolt slotData = new FreeSolt();
            
            slotData.chestId = freeSlotsJson[i]["chestId"].AsInt;

            slotData.status = (FreeSlotStatus)freeSlotsJson[i]["status"].AsInt;

            slotData.stage = freeSlotsJson[i]["stage"].AsInt;

            // starTime is assigned from the node directly, with no numeric conversion.
            slotData.starTime = freeSlotsJson[i]["starTime"];

            slotDataList.Add(slotData);
        }
        
        return slotDataList;
    }

    // 解析限时优惠礼包
    public static List<AdvGiftData> ParseAdvGiftDatas() {
        // Each limited-time gift row gives an award type, award id and count.
        string path = "Conf/advgift";

        string courseKey = "AdvGiftDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<AdvGiftData> advGiftDataList = new List<AdvGiftData>();

        JSONNode advGiftJSON = j[courseKey];

        for (int i = 0; i < advGiftJSON.Count; ++i) {
            AdvGiftData tempAdvGiftData = new AdvGiftData();

            tempAdvGiftData.id = advGiftJSON[i]["id"].AsInt;

            tempAdvGiftData.type = (AwardType)advGiftJSON[i]["type"].AsInt;

            tempAdvGiftData.awardId = advGiftJSON[i]["awardId"].AsInt;

            tempAdvGiftData.count = advGiftJSON[i]["count"].AsInt;

            advGiftDataList.Add(tempAdvGiftData);
        }

        return advGiftDataList;
    }

    // 解析新内购数据
    public static List<IapData> ParseIapDatas() {
        // Reads in-app purchase items: id, type, rmb price, coinPath, productid, umengid and a
        // list of contents; useIap, desc, msgId and bonus are written only when present.
        string path = "Conf/IapDataConf";

        string courseKey = "IapDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<IapData> rechargeDataList = new List<IapData>();

        JSONNode rechargeDatasJSON = j[courseKey];

        for (int i = 0; i < rechargeDatasJSON.Count; ++i) {
            IapData tempRechargeData = new IapData();

            tempRechargeData.id = rechargeDatasJSON[i]["id"].AsInt;

            tempRechargeData.type = (IapType)rechargeDatasJSON[i]["type"].AsInt;

            tempRechargeData.rmb = rechargeDatasJSON[i]["rmb"].AsFloat;

            if (rechargeDatasJSON[i]["useIap"] != null) {
                tempRechargeData.useIap = rechargeDatasJSON[i]["useIap"].AsInt;

                // dimond is read only when useIap is present and equals 0; for any other useIap
                // value or an absent useIap, the field is not touched.
                if (tempRechargeData.useIap == 0) {
                    if (rechargeDatasJSON[i]["dimond"] != null) {
                        tempRechargeData.dimond = rechargeDatasJSON[i]["dimond"].AsInt;
                    }
                }
            }

            if (rechargeDatasJSON[i]["desc"] != null) {
                tempRechargeData.desc = (string)rechargeDatasJSON[i]["desc"];
            }

            if (rechargeDatasJSON[i]["msgId"] != null) {
                tempRechargeData.msgId = (string)rechargeDatasJSON[i]["msgId"];
            }

            if (rechargeDatasJSON[i]["bonus"] != null) {
                tempRechargeData.bonus = rechargeDatasJSON[i]["bonus"].AsInt;
            }

            tempRechargeData.coinPath = (string)rechargeDatasJSON[i]["coinPath"];

            tempRechargeData.productid = (string)rechargeDatasJSON[i]["productid"];

            tempRechargeData.umengid = (string)rechargeDatasJSON[i]["umengid"];

            // Each content element gives an award type and count; awId and orgcount are written
            // only when present.
            JSONNode contents = rechargeDatasJSON[i]["iapContents"];

            tempRechargeData.iapContents = new List<IapContentData>();

            for (int j1 = 0; j1 < contents.Count; ++j1) {
                IapContentData content = new IapContentData();

                content.awType = (AwardType)contents[j1]["awType"].AsInt;

                content.count = contents[j1]["count"].AsInt;

                if (contents[j1]["awId"] != null) {
                    content.awId = contents[j1]["awId"].AsInt;
                }

                if (contents[j1]["orgcount"] != null) {
                    content.orgcount = contents[j1]["orgcount"].AsInt;
                }

                tempRechargeData.iapContents.Add(content);
            }

            rechargeDataList.Add(tempRechargeData);
        }

        return rechargeDataList;
    }

    // 解析头像数据
    public static List<HeadInfo> ParseHeadDatas() {
        string path = "Conf/HeadConf";

        string courseKey = "HeadtDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<HeadInfo> headInfoList = new List<HeadInfo>();

        JSONNode headDatasJSON = j[courseKey];

        for (int i = 0; i < headDatasJSON.Count; ++i) {
            HeadInfo headInfo = new HeadInfo();
            // The image path is built from the id, so id 3 gives head_3; status always starts at 0
            // whatever the file holds.
            headInfo.id = headDatasJSON[i]["id"].AsInt;
            headInfo.path = "head_" + headInfo.id;
            headInfo.currency = (CurrencyType)headDatasJSON[i]["currency"].AsInt;
            headInfo.price = headDatasJSON[i]["price"].AsInt;
            headInfo.effect = headDatasJSON[i]["effect"].AsFloat;
            headInfo.status = 0;
            headInfoList.Add(headInfo);
        }

        return headInfoList;
    }

    // 幸运转盘数据
    public static List<SpinData> ParsLuckySpinDatas() {
        // Reads lucky spin slots: type, award type, award id, card quality, count and a weight
        // read from the key prob into the field prop.
        string path = "Conf/LuckSpin";

        string courseKey = "LuckySpinDatas";

        TextAsset t = Resources.Load(path) as TextAsset;

        JSONNode j = JSON.Parse(t.text);

        List<SpinData> spinDataList = new List<SpinData>();

        JSONNode spinDatasJSON = j[courseKey];

        for (int i = 0; i < spinDatasJSON.Count; ++i) {
            SpinData spinData = new SpinData();

            spinData.id = spinDatasJSON[i]["id"].AsInt;

            spinData.type = (SpinType)spinDatasJSON[i]["type"].AsInt;

            spinData.awType = (AwardType)spinDatasJSON[i]["awtype"].AsInt;

            spinData.awardId = spinDatasJSON[i]["awardId"].AsInt;

            spinData.prop = spinDatasJSON[i]["prob"].AsInt;

            spinData.qa = (CardQuality)spinDatasJSON[i]["qa"].AsInt;
 
            spinData.count = spinDatasJSON[i]["count"].AsInt;

            spinDataList.Add(spinData);
        }

        return spinDataList;
    }

}
