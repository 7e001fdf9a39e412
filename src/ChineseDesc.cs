/*
 * Supplies the game's Chinese UI text through two DescBase subclasses, one for simplified and one
 * for traditional characters, which are built in parallel. Init must run before ParseDescString:
 * it fills the inherited primitives list from a locale-specific JSON config and then calls
 * InitNetMsgProm. ParseDescString assembles text from '+'-separated tokens that index that list.
 * Most other overrides return fixed phrases, splice numbers or equipment data into sentences, or
 * return locale-specific sprite paths and data field names that callers use to pick the right
 * columns and images.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// Simplified-Chinese text provider; its counterpart TraditionalChinese below has the same layout,
/// so a change to a sentence or a formatting rule here usually needs the matching change there.
/// </summary>
public class SimpleChinese : DescBase
{
    public SimpleChinese()
    {
    }

    /// <summary>
    /// Loads the description primitives from the simplified-Chinese config before initialising
    /// network prompts; the list built here is what ParseDescString indexes, so parsing before Init
    /// has run has nothing to index.
    /// </summary>
    public override void Init() 
    {
        primitives = new List<DsecPrimitive>();
        // The parsed list replaces the empty list created on the previous line, so primitives ends
        // up holding exactly what the config yields.
        primitives = JsonUtil.ParseGameDescDatas("Conf/GameCNDesc");
        InitNetMsgProm();
    }

    /// <summary>
    /// Builds a string from a '+'-separated format such as "3+pd+cd": the literal tokens cd and pd
    /// become the matching integer arguments, and numeric tokens are 1-based indexes into
    /// primitives. With pd=5, cd=2, the result is primitives[2].desc followed by "5" and "2". Any
    /// bad token aborts the whole call.
    /// </summary>
    public override string ParseDescString(string format, int pd = 0, int cd = 0)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // An empty format still yields one empty token, which fails TryParse below, so an empty
        // format logs an error and returns an empty string.
        var strings = format.Split('+');
        for (int i = 0; i < strings.Length; ++i)
        {
            // Token matching is exact and case-sensitive; "CD" or "pd " (with a trailing space)
            // falls through to the numeric parse and fails.
            if (strings[i] == "cd")
                sb.Append(cd.ToString());
            else if (strings[i] == "pd")
                sb.Append(pd.ToString());
            else
            {
                int result = -1;
                // int.TryParse with default styles tolerates leading and trailing whitespace and a
                // sign, so " 3" is accepted while "3a" is not.
                if (int.TryParse(strings[i], out result))
                {
                    // Indexes are 1-based: with 10 primitives, tokens 1..10 map to entries 0..9,
                    // and 0, negatives or 11 are rejected.
                    if(result > 0 && result <= primitives.Count)
                        sb.Append(primitives[result - 1].desc);
                    else
                    {
                        // Failure discards any text already appended and logs the whole format
                        // string, so callers receive an empty string rather than partial text.
                        Debug.LogError("exec ParseDescString failed, format:" + format);
                        return string.Empty;
                    }
                }
                else
                {
                    Debug.LogError("exec ParseDescString failed, format:" + format);
                    return string.Empty;
                }
            }
        }

        // Reached only when every token was valid.
        return sb.ToString();
    }

    /// <summary>
    /// Maps an equipment category to its display name; a type without a case returns an empty
    /// string.
    /// </summary>
    public override string GetEquipTypeString(EquipType type)
    {
        switch(type)
        {
            case EquipType.bow: return "训练弓";
            case EquipType.battleBow: return "竞技弓";
            case EquipType.arrow: return "箭矢";
            case EquipType.gear: return "手套";
            case EquipType.sight: return "瞄准器";
        }

        return string.Empty;
    }

    /// <summary>
    /// Prefixes the unlock value with the phrase for a training stage; the number is appended as
    /// is.
    /// </summary>
    public override string GetSingleEquipUnlockString(int unlockCond)
    {
        return "训练关卡" + unlockCond;
    }

    /// <summary>
    /// Same as the single-player unlock text but with the word for stage, matching GetStageName
    /// without its space.
    /// </summary>
    public override string GetMultiEquipUnlockString(int unlockCond)
    {
        return "阶段" + unlockCond;
    }

    public override string GetEquipUpgradeNeedString(int needCount)
    {
        return "还需要搜集" + needCount + "张卡片以升级!";
    }

    /// <summary>
    /// Formats a property's current value for display, with a different scaling and sign rule per
    /// property type. Inputs here are fractions for the percentage-style types, multiplied by 100,
    /// whereas GetEquipPropUpgradeAddDesc takes values already in display units.
    /// </summary>
    public override string GetEquipPropDataDesc(PropType propType, float propAddtion)
    {
        if(propType == PropType.stability)
        {
            // Stability is shown as a whole level; the cast truncates toward zero, so 2.9 shows as
            // level 2.
            int level = (int)propAddtion;
            return "等级" + level.ToString();
        }else if(propType == PropType.windResistance)
        {
            // Rounds up after scaling, so 0.123 becomes 12.3 and then 13, shown as "-13%".
            int reduceRatio = Mathf.CeilToInt(propAddtion * 100);
            return "-" + reduceRatio.ToString() + "%";
        }else if(propType == PropType.zoomin)
        {
            // The ceiling is taken before multiplying, so 2.1 becomes 3 and gives 55 + 3 * 8 = 79,
            // shown as "+79" followed by the metre unit.
            int zoominValue = 55 + Mathf.CeilToInt(propAddtion) * 8;
            return "+" + zoominValue + "米";
        }else if(propType == PropType.strength)
        {
            // Strength is scaled by 100 and truncated with no sign or unit: 1.239 becomes 123.9
            // and then 123.
            int value = (int)(propAddtion * 100);
            return value.ToString();
        }else
        {
            // Every other property type falls here: scaled by 100, truncated, and shown with a
            // plus sign and percent, e.g. 0.25 gives "+25%".
            int ratio = (int)(propAddtion * 100);
            return "+" + ratio.ToString() + "%";
        }
    }

    /// <summary>
    /// Formats the increase gained from an upgrade; unlike GetEquipPropDataDesc the value is not
    /// multiplied by 100.
    /// </summary>
    public override string GetEquipPropUpgradeAddDesc(PropType propType, float propAddtion)
    {
        if(propType == PropType.stability)
        {
            int addLevel = (int)propAddtion;
            return "等级" + addLevel.ToString();
        }else if(propType == PropType.windResistance)
        {
            // The returned text uses the raw float with default formatting, so 2.5 shows as
            // "+2.5%" rather than a rounded integer.
            int reduceRatio = Mathf.CeilToInt(propAddtion);
            return "+" + propAddtion.ToString() + "%";
        }else if(propType == PropType.zoomin)
        {
            // Rounds up to whole metres: 1.2 shows as "+2" with the metre unit.
            int zoominValue = Mathf.CeilToInt(propAddtion);
            return "+" + zoominValue + "米";
        }else if(propType == PropType.strength)
        {
            // Truncated and shown with a plus sign but, unlike the default branch, no percent.
            int value = (int)propAddtion;
            return "+" + value.ToString();
        }else
        {
            // Default branch truncates: 4.8 shows as "+4%".
            int ratio = (int)propAddtion;
            return "+" + ratio.ToString() + "%";
        }
    }


    public override string GetTrainStageArrowLimit(int data)
    {
        return data + " 箭以内达成目标分数";
    }

    public override string GetTrainStageTimeLimit(int data)
    {
        return data + " 秒以内达成目标分数";
    }

    /// <summary>
    /// Returns the localised chest name per quality tier.
    /// </summary>
    public override string GetChestName(ChestQuality qa)
    {
        switch (qa)
        {
            case ChestQuality.wood: return "木质宝箱";
            case ChestQuality.bronze: return "青铜宝箱";
            case ChestQuality.silver: return "白银宝箱";
            case ChestQuality.golden: return "黄金宝箱";
            case ChestQuality.platinum: return "白金宝箱";
            case ChestQuality.diamonds: return "钻石宝箱";
        }

        // Any quality not matched above falls back to the first tier's name rather than an empty
        // string.
        return "木质宝箱";
    }

    public override string GetChestUnlockProm()
    {
        return "点击打开";
    }

    public override string GetChestLokedProm()
    {
        // The leading spaces are part of the returned text, so callers get an indented label.
        return "    锁住的";
    }

    public override string GetStageName(int stage)
    {
        return "阶段 " + stage;
    }

    public override string WatchNextGiftAdvStr()
    {
        return "看视频领取下一个礼物";
    }

    public override string WatchAllGiftAdvStr()
    {
        return "今天的礼物领完了.";
    }

    /// <summary>
    /// Appends the remaining card count into a sentence; no check on negative values.
    /// </summary>
    public override string GetCardsLeftStr(int left)
    {
        return "还剩" + left + "张卡片!";
    }

    public override string GetMultiStageGiftStr(int stage)
    {
        return "阶段" + stage + "超值宝箱";
    }

    public override string GetRivalReadStr()
    {
        return "我想再来一局!";
    }

    public override string GetRivalLeaveStr()
    {
        return "已经离开!";
    }

    public override string GetStageOffer()
    {
        return "阶段特惠";
    }

    /// <summary>
    /// Describes an equipment characteristic for the try-out case, taking chance and effect values
    /// from the EquipDataManager try-equipment helpers; GetChrctDesc below produces the same
    /// sentences from the regular helpers.
    /// </summary>
    public override string GetTryChrctDesc(EquipData equipData)
    {
        switch (equipData.chrct)
        {
            // The three hit-threshold sentences share one pattern: ring condition, chance string,
            // then effect amount, with only the noun and verb differing.
            case EquipCharacteristic.addArrow:
                return "当你射中" + equipData.chrctCond + "环或以上时有" + EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "几率增加" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "支箭.";
            case EquipCharacteristic.addPoint:
                return "当你射中" + equipData.chrctCond + "环或以上时有" + EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "几率增加" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "点得分.";
            case EquipCharacteristic.addTime:
                return "当你射中" + equipData.chrctCond + "环或以上时有" + EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "几率延长" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "秒游戏时间.";
            case EquipCharacteristic.removePowerLimit:
                return "无视力量限制.";
            case EquipCharacteristic.stopTarget:
                // A condition of 11 selects the bullseye wording; any other value is printed as a
                // ring number with "or above".
                if (equipData.chrctCond == 11)
                    return "射中靶心后停止靶子运动.";
                else
                    return "射中" + equipData.chrctCond + "环或者以上停止靶子运动.";
            case EquipCharacteristic.improvedStability:
                return "提升弓的稳定性.";
            case EquipCharacteristic.moreBulleye:
                return "可以多使用一次命中靶心道具.";
            case EquipCharacteristic.revive:
                return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "几率在训练模式失败后复活.";
            case EquipCharacteristic.addEnergy:
                return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "几率在完成训练关卡后获得一点体力.";
            case EquipCharacteristic.multiCoinBonus:
                // The effect value is placed directly before a literal percent sign, so it is
                // expected in percentage units.
                return "额外获得" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "%1v1胜利奖金.";
            case EquipCharacteristic.multiDimondBonus:
                return "1v1比赛胜利后奖励" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "颗钻石.";
            case EquipCharacteristic.increasePower:
                return "提升" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "%的力量.";
            case EquipCharacteristic.increaseBurst:
                return "竞速模式中爆气持续时间延长" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "秒.";
        }

        // Characteristics without a case, including any added to the enum later, yield an empty
        // string.
        return string.Empty;
    }

    /// <summary>
    /// Same sentences as GetTryChrctDesc, except chance and effect come from GetEquipChrctChanceStr
    /// and GetEquipChrctEffect, so the only difference between the two is which helper pair
    /// supplies the numbers.
    /// </summary>
    public override string GetChrctDesc(EquipData equipData) 
    {
        switch (equipData.chrct)
        {
            case EquipCharacteristic.addArrow:
                return "当你射中" + equipData.chrctCond + "环或以上时有" + EquipDataManager.GetEquipChrctChanceStr(equipData) + "几率增加" + EquipDataManager.GetEquipChrctEffect(equipData) + "支箭.";
            case EquipCharacteristic.addPoint:
                return "当你射中" + equipData.chrctCond + "环或以上时有" + EquipDataManager.GetEquipChrctChanceStr(equipData) + "几率增加" + EquipDataManager.GetEquipChrctEffect(equipData) + "点得分.";
            case EquipCharacteristic.addTime:
                return "当你射中" + equipData.chrctCond + "环或以上时有" + EquipDataManager.GetEquipChrctChanceStr(equipData) + "几率延长" + EquipDataManager.GetEquipChrctEffect(equipData) + "秒游戏时间.";
            case EquipCharacteristic.removePowerLimit:
                return "无视力量限制.";
            case EquipCharacteristic.stopTarget:
                // The same 11 check as in the try-out version; keep both in step.
                if (equipData.chrctCond == 11)
                    return "射中靶心后停止靶子运动.";
                else
                    return "射中" + equipData.chrctCond + "环或者以上停止靶子运动.";
            case EquipCharacteristic.improvedStability:
                return "提升弓的稳定性.";
            case EquipCharacteristic.moreBulleye:
                return "可以多使用一次命中靶心道具.";
            case EquipCharacteristic.revive:
                return EquipDataManager.GetEquipChrctChanceStr(equipData) + "几率在训练模式失败后复活.";
            case EquipCharacteristic.addEnergy:
                return EquipDataManager.GetEquipChrctChanceStr(equipData) + "几率在完成训练关卡后获得一点体力.";
            case EquipCharacteristic.multiCoinBonus:
                return "额外获得" + EquipDataManager.GetEquipChrctEffect(equipData) + "%1v1胜利奖金.";
            case EquipCharacteristic.multiDimondBonus:
                return "1v1比赛胜利后奖励" + EquipDataManager.GetEquipChrctEffect(equipData) + "颗钻石.";
            case EquipCharacteristic.increasePower:
                return "提升" + EquipDataManager.GetEquipChrctEffect(equipData) + "%的力量.";
            case EquipCharacteristic.increaseBurst:
                return "竞速模式中爆气持续时间延长" + EquipDataManager.GetEquipChrctEffect(equipData) + "秒.";
        }

        return string.Empty;
    }

    public override string GetFullLev()
    {
        return "满级";
    }

    public override string NoVideo()
    {
        return "没有视频";
    }

    /// <summary>
    /// Only three game prop types have text; every other type returns an empty string.
    /// </summary>
    public override string GetGamePropDesc(GamePropType type)
    {
        if (type == GamePropType.bullseye)
            return "下一箭100%命中靶心";
        else if (type == GamePropType.nowind)
            return "本回合移除风力影响";
        else if (type == GamePropType.roomin)
            return "放大你的目标.";
        else
            return string.Empty;
    }

    /// <summary>
    /// Returns the loading word followed by as many dots as round for 0, 1 and 2; 3, any larger
    /// value and any negative value all get three dots.
    /// </summary>
    public override string GetLoadString(int round)
    {
        if (round == 0)
            return "加载中";
        if (round == 1)
            return "加载中.";
        if (round == 2)
            return "加载中..";
        return "加载中...";
    }

    /// <summary>
    /// Builds a display id by prefixing the numeric user id; the prefix is the same Latin text in
    /// both locales.
    /// </summary>
    public override string GetPlayerShowId(int userId)
    {
        return "player" + userId;
    }

    public override string GetDaySimp()
    {
        return "天";
    }
    public override string GetHourSimp()
    {
        return "时";
    }

    public override string GetMiniteSimp()
    {
        return "分";
    }

    public override string GetSecondSimp()
    {
        return "秒";
    }

    /// <summary>
    /// Returns the name of the data field holding simplified-Chinese names; the traditional class
    /// returns a different field, so this value selects which column of shared data is read.
    /// </summary>
    public override string GetNameFiedName()
    {
        return "cnname";
    }

    public override string GetTrainStageDesc(int stage)
    {
        return "第 " + stage + " 关";
    }

    public override string GetMissTargetDesc()
    {
        return "脱靶";
    }

    public override string GetReadyDesc()
    {
        return "预备";
    }

    public override string GetGoDesc()
    {
        return "开始!";
    }

    public override string GetCourseDrawBowStepDesc()
    {
        return "按住屏幕来拉开你的弓";
    }

    public override string GetCourseWindStepDesc()
    {
        return "风力风向会影响使箭产生偏移";
    }

    public override string GetCourseShootStepDesc()
    {
        return "松手射击!";
    }

    public override string GetCourseAimStepDesc()
    {
        return "移动手指瞄准目标";
    }

    public override string GetCourseFinishStepDesc()
    {
        return "好样的！你已经完成教程，游戏愉快！";
    }

    public override string GameWinDesc()
    {
        return "你赢了";
    }

    public override string GameLoseDesc()
    {
        return "你输了";
    }

    public override string GameDrawDesc()
    {
        return "平局";
    }

    public override string OverTimeDesc()
    {
        return "加时赛";
    }

    public override string RoundDesc(int round)
    {
        return "第 " + round + " 回合";
    }

    public override string LastRoundDesc()
    {
        return "最后回合";
    }

    public override string YourTurnDesc()
    {
        return "你的回合";
    }

    public override string YouShotFirstDesc()
    {
        return "你先射";
    }

    public override string RivalTurnDesc()
    {
        return "对手回合";
    }

    public override string RivalShotFirstDesc()
    {
        return "对手先射";
    }

    public override string SetDesc(int set)
    {
        return "第 " + set + " 局";
    }

    public override string ExtralPointDesc(int addCount)
    {
        return "+" + addCount  + " 分";
    }

    /// <summary>
    /// Field name for simplified-Chinese descriptions, paired with GetNameFiedName above.
    /// </summary>
    public override string GetDescFiedName()
    {
        return "cndesc";
    }

    /// <summary>
    /// The four spin-button paths differ between the two locales only in their final letter, so
    /// each locale loads its own image variant.
    /// </summary>
    public override string GetSelectFreeSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_f1a");
    }

    public override string GetUnSelectFreeSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_f2a");
    }

    public override string GetSelectVipSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_v1a");
    }

    public override string GetUnSelectVipSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_v2a");
    }

    /// <summary>
    /// Result-banner sprite paths go through UIBaseManager rather than ResourceManager; the win and
    /// draw paths match the traditional class while the lose path differs.
    /// </summary>
    public override string GetGameWinDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2b_1");
    }

    public override string GetGameLoseDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2c_2");
    }

    public override string GetGameDrawDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2a_1");
    }

    /// <summary>
    /// League banners resolve through GetStarUiSpritePath, not GetUiSpritePath as the result
    /// banners do.
    /// </summary>
    public override string GetLeagueRankupDescPath()
    {
        return UIBaseManager.GetStarUiSpritePath("public/txt_2b");
    }

    public override string GetLeagueStayDescPath()
    {
        return UIBaseManager.GetStarUiSpritePath("public/txt_5b");
    }

    public override string GetSearchPlayerDesc()
    {
        return "搜寻玩家...";
    }

    /// <summary>
    /// Both locales return the same map field name, so stage map paths are not localised.
    /// </summary>
    public override string GetStageMapFiledName()
    {
        return "mapPath";
    }

    /// <summary>
    /// Stage is 1-based and is converted to a 0-based index with no range check, so stage 0 or a
    /// stage past the end of cnSenceName throws instead of returning text.
    /// </summary>
    public override string GetStageNickName(int stage)
    {
        return GameConfig.cnSenceName[stage - 1];
    }

    public override string GetOverTimeDesc()
    {
        return "加时局";
    }

    public override string NoUserIdDesc()
    {
        return "连接服务器以获取用户ID!";
    }

    public override string NetTimeoutDesc()
    {
        return "网络超时!";
    }

    public override string UserIdInvalidDesc()
    {
        return "验证码无效!";
    }

    public override string UserIdInputProm()
    {
        // The six-character rule in this message is only text; no length check happens here.
        return "输入错误:验证码必须是6字节的字符";
    }

    public override string SameUserIdProm()
    {
        return "你正在使用该用户ID的数据!";
    }

    public override string ChangeUserIdFailedProm()
    {
        return "修改用户信息失败!";
    }
}

/// <summary>
/// Traditional-Chinese counterpart of SimpleChinese; method behaviour matches it, and only the
/// text, config path, field names and some sprite paths differ.
/// </summary>
public class TraditionalChinese : DescBase
{
    public TraditionalChinese()
    {
    }

    /// <summary>
    /// Loads primitives from the traditional-Chinese config, so ParseDescString indexes this list
    /// rather than the simplified one.
    /// </summary>
    public override void Init()
    {
        primitives = new List<DsecPrimitive>();
        primitives = JsonUtil.ParseGameDescDatas("Conf/GameTCNDesc");
        InitNetMsgProm();
    }

    /// <summary>
    /// Same token rules as the simplified version: cd and pd are substituted, numeric tokens index
    /// primitives from 1, and any invalid token logs and returns an empty string, dropping partial
    /// output.
    /// </summary>
    public override string ParseDescString(string format, int pd = 0, int cd = 0)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        var strings = format.Split('+');
        for (int i = 0; i < strings.Length; ++i)
        {
            if (strings[i] == "cd")
                sb.Append(cd.ToString());
            else if (strings[i] == "pd")
                sb.Append(pd.ToString());
            else
            {
                int result = -1;
                if (int.TryParse(strings[i], out result))
                {
                    // Same 1-based bound: valid tokens run from 1 to primitives.Count inclusive.
                    if (result > 0 && result <= primitives.Count)
                        sb.Append(primitives[result - 1].desc);
                    else
                    {
                        Debug.LogError("exec ParseDescString failed, format:" + format);
                        return string.Empty;
                    }
                }
                else
                {
                    Debug.LogError("exec ParseDescString failed, format:" + format);
                    return string.Empty;
                }
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Unmatched equipment types return an empty string, as in the simplified class.
    /// </summary>
    public override string GetEquipTypeString(EquipType type)
    {
        switch (type)
        {
            case EquipType.bow: return "訓練弓";
            case EquipType.battleBow: return "競技弓";
            case EquipType.arrow: return "箭矢";
            case EquipType.gear: return "手套";
            case EquipType.sight: return "瞄准器";
        }

        return string.Empty;
    }

    public override string GetSingleEquipUnlockString(int unlockCond)
    {
        return "訓練關卡" + unlockCond;
    }

    public override string GetMultiEquipUnlockString(int unlockCond)
    {
        return "階段" + unlockCond;
    }

    public override string GetEquipUpgradeNeedString(int needCount)
    {
        return "還需要搜集" + needCount + "張卡片以升級!";
    }

    /// <summary>
    /// Same scaling as the simplified version: percentage-style types multiply by 100, zoom uses 55
    /// plus 8 per rounded-up unit, e.g. 0.4 gives 55 + 1 * 8 = 63.
    /// </summary>
    public override string GetEquipPropDataDesc(PropType propType, float propAddtion)
    {
        if (propType == PropType.stability)
        {
            int level = (int)propAddtion;
            return "等级" + level.ToString();
        }
        else if (propType == PropType.windResistance)
        {
            int reduceRatio = Mathf.CeilToInt(propAddtion * 100);
            return "-" + reduceRatio.ToString() + "%";
        }
        else if (propType == PropType.zoomin)
        {
            int zoominValue = 55 + Mathf.CeilToInt(propAddtion) * 8;
            return "+" + zoominValue + "米";
        }
        else if (propType == PropType.strength)
        {
            int value = (int)(propAddtion * 100);
            return value.ToString();
        }
        else
        {
            int ratio = (int)(propAddtion * 100);
            return "+" + ratio.ToString() + "%";
        }
    }

    /// <summary>
    /// Upgrade increments arrive in display units and are not scaled, matching the simplified class
    /// branch for branch.
    /// </summary>
    public override string GetEquipPropUpgradeAddDesc(PropType propType, float propAddtion)
    {
        if (propType == PropType.stability)
        {
            int addLevel = (int)propAddtion;
            return "等级" + addLevel.ToString();
        }
        else if (propType == PropType.windResistance)
        {
            // As in the simplified class, the output uses the raw float, so 1.25 shows as
            // "+1.25%".
            int reduceRatio = Mathf.CeilToInt(propAddtion);
            return "+" + propAddtion.ToString() + "%";
        }
        else if (propType == PropType.zoomin)
        {
            int zoominValue = Mathf.CeilToInt(propAddtion);
            return "+" + zoominValue + "米";
        }
        else if (propType == PropType.strength)
        {
            int value = (int)propAddtion;
            return "+" + value.ToString();
        }
        else
        {
            int ratio = (int)propAddtion;
            return "+" + ratio.ToString() + "%";
        }
    }


    public override string GetTrainStageArrowLimit(int data)
    {
        return data + " 箭以內達成目標分數";
    }

    public override string GetTrainStageTimeLimit(int data)
    {
        return data + " 秒以內達成目標分數";
    }

    /// <summary>
    /// Unknown qualities fall back to the wood-tier name, as in the simplified class.
    /// </summary>
    public override string GetChestName(ChestQuality qa)
    {
        switch (qa)
        {
            case ChestQuality.wood: return "木質寶箱";
            case ChestQuality.bronze: return "青銅寶箱";
            case ChestQuality.silver: return "白銀寶箱";
            case ChestQuality.golden: return "黃金寶箱";
            case ChestQuality.platinum: return "白金寶箱";
            case ChestQuality.diamonds: return "鉆石寶箱";
        }

        return "木質寶箱";
    }

    public override string GetChestUnlockProm()
    {
        return "點擊打開";
    }

    public override string GetChestLokedProm()
    {
        // Leading spaces are kept in the returned label, matching the simplified text.
        return "    鎖住的";
    }

    public override string GetStageName(int stage)
    {
        return "階段 " + stage;
    }

    public override string WatchNextGiftAdvStr()
    {
        return "看視頻領取下一個禮物.";
    }

    public override string WatchAllGiftAdvStr()
    {
        return "今天的禮物領完了.";
    }

    public override string GetCardsLeftStr(int left)
    {
        return "還剩" + left + "張卡片!";
    }

    public override string GetMultiStageGiftStr(int stage)
    {
        return "階段" + stage + "特惠寶箱";
    }

    public override string GetRivalReadStr()
    {
        return "我想再來一局!";
    }

    public override string GetRivalLeaveStr()
    {
        return "已經離開!";
    }

    public override string GetStageOffer()
    {
        return "階段特惠";
    }

    /// <summary>
    /// Try-out characteristic text; chance and effect come from the try-equipment helpers, and any
    /// characteristic without a case returns an empty string.
    /// </summary>
    public override string GetTryChrctDesc(EquipData equipData)
    {
        switch(equipData.chrct)
        {
            case EquipCharacteristic.addArrow:
                return "當你射中" + equipData.chrctCond + "環或以上時有" + EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "幾率增加" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "支箭.";
            case EquipCharacteristic.addPoint:
                return "當你射中" + equipData.chrctCond + "環或以上時有" + EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "幾率增加" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "點得分.";
            case EquipCharacteristic.addTime:
                return "當你射中" + equipData.chrctCond + "環或以上時有" + EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "幾率延長" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "秒時間.";
            case EquipCharacteristic.removePowerLimit:
                return "無視力量限制.";
            case EquipCharacteristic.stopTarget:
                // A condition of 11 switches to the bullseye sentence; other values are printed as
                // ring numbers.
                if (equipData.chrctCond == 11)
                    return "射中靶心後停止靶子運動.";
                else
                    return "射中" + equipData.chrctCond + "環或者以上停止靶子運動.";
            case EquipCharacteristic.improvedStability:
                return "提升弓的穩定性.";
            case EquipCharacteristic.moreBulleye:
                return "可以多使用一次命中靶心道具.";
            case EquipCharacteristic.revive:
                return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "幾率在訓練模式失敗後復活.";
            case EquipCharacteristic.addEnergy:
                return EquipDataManager.GetTryEquipChrctChanceStr(equipData) + "幾率在完成訓練關卡後獲得一點體力.";
            case EquipCharacteristic.multiCoinBonus:
                return "額外獲得" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "%1v1勝利獎金.";
            case EquipCharacteristic.multiDimondBonus:
                return "1v1比賽勝利後獎勵" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "顆鉆石.";
            case EquipCharacteristic.increasePower:
                return "提升" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "%的力量.";
            case EquipCharacteristic.increaseBurst:
                return "競速模式中爆氣持續時間延長" + EquipDataManager.GetTryEquipChrctEffect(equipData) + "秒.";
        }

        return string.Empty;
    }

    /// <summary>
    /// Regular characteristic text using GetEquipChrctChanceStr and GetEquipChrctEffect; the
    /// sentences must stay aligned with GetTryChrctDesc above.
    /// </summary>
    public override string GetChrctDesc(EquipData equipData)
    {
        switch (equipData.chrct)
        {
            case EquipCharacteristic.addArrow:
                return "當你射中" + equipData.chrctCond + "環或以上時有" + EquipDataManager.GetEquipChrctChanceStr(equipData) + "幾率增加" + EquipDataManager.GetEquipChrctEffect(equipData) + "支箭.";
            case EquipCharacteristic.addPoint:
                return "當你射中" + equipData.chrctCond + "環或以上時有" + EquipDataManager.GetEquipChrctChanceStr(equipData) + "幾率增加" + EquipDataManager.GetEquipChrctEffect(equipData) + "點得分.";
            case EquipCharacteristic.addTime:
                return "當你射中" + equipData.chrctCond + "環或以上時有" + EquipDataManager.GetEquipChrctChanceStr(equipData) + "幾率延長" + EquipDataManager.GetEquipChrctEffect(equipData) + "秒時間.";
            case EquipCharacteristic.removePowerLimit:
                return "無視力量限制.";
            case EquipCharacteristic.stopTarget:
                if (equipData.chrctCond == 11)
                    return "射中靶心後停止靶子運動.";
                else
                    return "射中" + equipData.chrctCond + "環或者以上停止靶子運動.";
            case EquipCharacteristic.improvedStability:
                return "提升弓的穩定性.";
            case EquipCharacteristic.moreBulleye:
                return "可以多使用一次命中靶心道具.";
            case EquipCharacteristic.revive:
                return EquipDataManager.GetEquipChrctChanceStr(equipData) + "幾率在訓練模式失敗後復活.";
            case EquipCharacteristic.addEnergy:
                return EquipDataManager.GetEquipChrctChanceStr(equipData) + "幾率在完成訓練關卡後獲得一點體力.";
            case EquipCharacteristic.multiCoinBonus:
                return "額外獲得" + EquipDataManager.GetEquipChrctEffect(equipData) + "%1v1勝利獎金.";
            case EquipCharacteristic.multiDimondBonus:
                return "1v1比賽勝利後獎勵" + EquipDataManager.GetEquipChrctEffect(equipData) + "顆鉆石.";
            case EquipCharacteristic.increasePower:
                return "提升" + EquipDataManager.GetEquipChrctEffect(equipData) + "%的力量.";
            case EquipCharacteristic.increaseBurst:
                return "競速模式中爆氣持續時間延長" + EquipDataManager.GetEquipChrctEffect(equipData) + "秒.";
        }

        return string.Empty;
    }

    public override string GetFullLev()
    {
        return "滿級";
    }

    public override string NoVideo()
    {
        return "沒有視頻";
    }

    /// <summary>
    /// Bullseye, no-wind and zoom props have text; any other prop type returns an empty string.
    /// </summary>
    public override string GetGamePropDesc(GamePropType type)
    {
        if (type == GamePropType.bullseye)
            return "下一箭100%命中靶心";
        else if (type == GamePropType.nowind)
            return "本回合移除風力影響";
        else if (type == GamePropType.roomin)
            return "放大你的目標.";
        else
            return string.Empty;
    }

    /// <summary>
    /// Dot count follows round for 0 to 2; every other value, negative ones included, gets three
    /// dots.
    /// </summary>
    public override string GetLoadString(int round)
    {
        if (round == 0)
            return "加載中";
        if (round == 1)
            return "加載中.";
        if (round == 2)
            return "加載中..";
        return "加載中...";
    }

    public override string GetPlayerShowId(int userId)
    {
        return "player" + userId;
    }

    public override string GetDaySimp()
    {
        return "天";
    }
    public override string GetHourSimp()
    {
        return "時";
    }

    public override string GetMiniteSimp()
    {
        return "分";
    }

    public override string GetSecondSimp()
    {
        return "秒";
    }

    /// <summary>
    /// Traditional-Chinese name field; the data lookup reads a different column than the simplified
    /// class does.
    /// </summary>
    public override string GetNameFiedName()
    {
        return "tcnname";
    }

    public override string GetTrainStageDesc(int stage)
    {
        return "第 " + stage + " 關";
    }

    public override string GetMissTargetDesc()
    {
        return "脫靶";
    }

    public override string GetReadyDesc()
    {
        return "準備";
    }

    public override string GetGoDesc()
    {
        return "開始!";
    }

    public override string GetCourseDrawBowStepDesc()
    {
        return "按住屏幕來拉開你的弓";
    }

    public override string GetCourseWindStepDesc()
    {
        return "風力風向會影響使箭產生偏移";
    }

    public override string GetCourseShootStepDesc()
    {
        return "松手射擊!";
    }

    public override string GetCourseAimStepDesc()
    {
        return "移動手指瞄準目標";
    }

    public override string GetCourseFinishStepDesc()
    {
        return "好樣的！你已經完成教程，遊戲愉快！";
    }

    public override string GameWinDesc()
    {
        return "你贏了";
    }

    public override string GameLoseDesc()
    {
        return "你輸了";
    }

    public override string GameDrawDesc()
    {
        return "平局";
    }

    public override string OverTimeDesc()
    {
        return "加時賽";
    }

    public override string RoundDesc(int round)
    {
        return "第 " + round + " 回合";
    }

    public override string LastRoundDesc()
    {
        return "最後回合";
    }

    public override string YourTurnDesc()
    {
        return "你的回合";
    }

    public override string YouShotFirstDesc()
    {
        return "你先射";
    }

    public override string RivalTurnDesc()
    {
        return "對手回合";
    }

    public override string RivalShotFirstDesc()
    {
        return "對手先射";
    }

    public override string SetDesc(int set)
    {
        return "第 " + set + " 局";
    }

    public override string ExtralPointDesc(int addCount)
    {
        return "+" + addCount + " 分";
    }

    /// <summary>
    /// Traditional-Chinese description field, paired with GetNameFiedName.
    /// </summary>
    public override string GetDescFiedName()
    {
        return "tcndesc";
    }

    /// <summary>
    /// Spin-button sprite names here use a different suffix from the simplified class, selecting
    /// this locale's image variants.
    /// </summary>
    public override string GetSelectFreeSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_f1b");
    }

    public override string GetUnSelectFreeSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_f2b");
    }

    public override string GetSelectVipSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_v1b");
    }

    public override string GetUnSelectVipSpinBtnPath()
    {
        return ResourceManager.GetStarUiSpritePath("minigame/UI_zp_an_v2b");
    }

    public override string GetGameWinDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2b_1");
    }

    /// <summary>
    /// The lose banner path differs from the simplified class, while the win and draw paths are
    /// shared.
    /// </summary>
    public override string GetGameLoseDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2c_1");
    }

    public override string GetGameDrawDescPath()
    {
        return UIBaseManager.GetUiSpritePath("public/js_2a_1");
    }

    /// <summary>
    /// League banner paths also differ by suffix from the simplified class.
    /// </summary>
    public override string GetLeagueRankupDescPath()
    {
        return UIBaseManager.GetStarUiSpritePath("public/txt_2a");
    }

    public override string GetLeagueStayDescPath()
    {
        return UIBaseManager.GetStarUiSpritePath("public/txt_5a");
    }

    public override string GetSearchPlayerDesc()
    {
        return "搜尋玩家...";
    }

    public override string GetStageMapFiledName()
    {
        return "mapPath";
    }

    /// <summary>
    /// Same 1-based conversion as the simplified class, but indexing tcnSenceName; stage must lie
    /// between 1 and that collection's length.
    /// </summary>
    public override string GetStageNickName(int stage)
    {
        return GameConfig.tcnSenceName[stage - 1];
    }

    public override string GetOverTimeDesc()
    {
        return "加時局";
    }

    public override string NoUserIdDesc()
    {
        return "連接服務器以獲取用戶ID!";
    }

    public override string NetTimeoutDesc()
    {
        return "網絡超時!";
    }

    public override string UserIdInvalidDesc()
    {
        return "驗證碼無效!";
    }

    /// <summary>
    /// Message text only; the six-character rule is not enforced by this method.
    /// </summary>
    public override string UserIdInputProm()
    {
        return "输入错误:驗證碼必须是6字节的字符";
    }

    public override string SameUserIdProm()
    {
        return "你正在使用该用户ID的数据!";
    }

    public override string ChangeUserIdFailedProm()
    {
        return "修改用戶信息失敗!";
    }
}
