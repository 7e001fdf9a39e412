/*
 * Supplies the game's display text by forwarding each request to one language object. That object
 * is chosen once, from a saved preference or, on first run, from the device's system language.
 * Init must run first: it reads or creates the saved language number, builds the matching
 * DescBase, SimpleChinese or TraditionalChinese object into curLanguage, and calls that object's
 * Init. Every text getter afterwards reads curLanguage. ChangeLanguage only rewrites the field and
 * the saved number, so the shown language follows it on the next Init. All state sits in one
 * shared instance reached through GetInstance.
 */
using UnityEngine;

public class DescManager
{
    /// <summary>
    /// Shared instance, created on the first GetInstance call and kept for the rest of the run.
    /// </summary>
    private static DescManager instance = null;
    /// <summary>
    /// The language object that all text requests go to. It stays null until Init calls
    /// CreateLanguage, so a getter called before Init throws a NullReferenceException.
    /// </summary>
    private DescBase curLanguage;
    /// <summary>
    /// Public and writable, but curLanguage is only rebuilt from this value inside Init.
    /// </summary>
    public GameLanguageType gameLanguageType;

    /// <summary>
    /// Protected, so outside code gets the object through GetInstance, though a subclass can still
    /// call it.
    /// </summary>
    protected DescManager()
    {
    }

    /// <summary>
    /// Creates the instance lazily with a plain null check and returns that same object on every
    /// later call.
    /// </summary>
    public static DescManager GetInstance()
    {
        if (instance == null)
        {
            instance = new DescManager();
        }
        return instance;
    }

    private void LoadLanguage()
    {
        // -1 is the default when the key has never been written, which marks a first run. The key
        // string is spelled identically in ChangeLanguage, and both spellings must match for a
        // saved choice to be read back.
        int i = PlayerPrefs.GetInt("gameLanuage", -1);
        if(i == -1)
        {
            // Simplified and generic Chinese both map to SimpleChinese. Example: a device set to
            // French falls to the default case and gets English, which is then saved, so later
            // launches skip this switch.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                    {
                        gameLanguageType = GameLanguageType.SimpleChinese;
                        break;
                    }
                case SystemLanguage.Chinese:
                    {
                        gameLanguageType = GameLanguageType.SimpleChinese;
                        break;
                    }
                case SystemLanguage.ChineseTraditional:
                    {
                        gameLanguageType = GameLanguageType.TraditionalChinese;
                        break;
                    }
                case SystemLanguage.English:
                    {
                        gameLanguageType = GameLanguageType.English;
                        break;
                    }
                default:
                    {
                        gameLanguageType = GameLanguageType.English;
                        break;
                    }
            }

            // Once saved, the system language is not consulted again; the stored number wins even
            // if the device language later changes.
            PlayerPrefs.SetInt("gameLanuage", (int)gameLanguageType);
            PlayerPrefs.Save();
        }
        else
        {
            // The stored int is cast without a range check, so any saved number becomes the enum
            // value. A number with no matching case in CreateLanguage ends up using DescBase.
            gameLanguageType = (GameLanguageType)i;
        }
        
    }

    /// <summary>
    /// Maps a numeric index straight onto GameLanguageType and saves it under the same key
    /// LoadLanguage reads. curLanguage is left untouched, so text keeps its old language until Init
    /// runs again; then LoadLanguage finds the new saved value and CreateLanguage builds the
    /// matching object.
    /// </summary>
    public void ChangeLanguage(int index)
    {
        gameLanguageType = (GameLanguageType)index;
        PlayerPrefs.SetInt("gameLanuage", (int)gameLanguageType);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Order matters: the language type must be known before CreateLanguage picks a class, and the
    /// object must exist before its own Init is called.
    /// </summary>
    public void Init()
    {
        LoadLanguage();

        CreateLanguage();

        curLanguage.Init();
    }

    /// <summary>
    /// Looks up a network message by id in the current language's netMsgProm table. A missing id
    /// yields string.Empty rather than an exception, so callers should treat an empty result as not
    /// found.
    /// </summary>
    public string GetNetMsgDesc(string msgId)
    {
        if(curLanguage.netMsgProm.ContainsKey(msgId))
        {
            return curLanguage.netMsgProm[msgId];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Builds a new language object on each call. English and any unlisted type share the DescBase
    /// class, while each Chinese variant has its own class.
    /// </summary>
    private void CreateLanguage()
    {
        switch (gameLanguageType)
        {
            case GameLanguageType.SimpleChinese:
                {
                    curLanguage = new SimpleChinese();
                    break;
                }
            case GameLanguageType.TraditionalChinese:
                {
                    curLanguage = new TraditionalChinese();
                    break;
                }
            case GameLanguageType.English:
                {
                    curLanguage = new DescBase();
                    break;
                }
            default:
                {
                    curLanguage = new DescBase();
                    break;
                }
        }
    }

    /// <summary>
    /// pd and cd default to 0 and are passed through unchanged; how the format string is expanded
    /// is left to the current language object.
    /// </summary>
    public string ParseDescString(string format, int pd = 0, int cd = 0)
    {
        return curLanguage.ParseDescString(format, pd, cd);
    }

    public string GetEquipTypeString(EquipType type)
    {
        return curLanguage.GetEquipTypeString(type);
    }

    //单一解锁文案
    public string GetSingleEquipUnlockString(int unlockCond)
    {
        return curLanguage.GetSingleEquipUnlockString(unlockCond);
    }

    //多个一起解锁文案
    public string GetMultiEquipUnlockString(int unlockCond)
    {
        return curLanguage.GetMultiEquipUnlockString(unlockCond);
    }

    /// <summary>
    /// Declared virtual, unlike the other forwarders, so a subclass of DescManager can replace this
    /// one text.
    /// </summary>
    public virtual string GetEquipUpgradeNeedString(int needCount)
    {
        return curLanguage.GetEquipUpgradeNeedString(needCount);
    }

    /// <summary>
    /// propAddtion is passed on as a float, and turning it into text is left to curLanguage.
    /// </summary>
    public string GetEquipPropDataDesc(PropType propType, float propAddtion)
    {
        return curLanguage.GetEquipPropDataDesc(propType, propAddtion);
    }

    public string GetEquipPropUpgradeAddDesc(PropType propType, float propAddtion)
    {
        return curLanguage.GetEquipPropUpgradeAddDesc(propType, propAddtion);
    }

    public string GetTrainStageArrowLimit(int data)
    {
        return curLanguage.GetTrainStageArrowLimit(data);
    }

    public string GetTrainStageTimeLimit(int data)
    {
        return curLanguage.GetTrainStageTimeLimit(data);
    }

    public string GetChestName(ChestQuality qa)
    {
        return curLanguage.GetChestName(qa);
    }

    public string GetChestUnlockProm()
    {
        return curLanguage.GetChestUnlockProm();
    }

    public string GetChestLokedProm()
    {
        return curLanguage.GetChestLokedProm();
    }

    /// <summary>
    /// From here on, each method only returns curLanguage's result and adds no logic of its own.
    /// The text therefore depends entirely on which class CreateLanguage chose.
    /// </summary>
    public string GetStageName(int stage)
    {
        return curLanguage.GetStageName(stage);
    }

    public string WatchNextGiftAdvStr()
    {
        return curLanguage.WatchNextGiftAdvStr();
    }

    public string WatchAllGiftAdvStr()
    {
        return curLanguage.WatchAllGiftAdvStr();
    }

    public string GetCardsLeftStr(int left)
    {
        return curLanguage.GetCardsLeftStr(left);
    }

    public string GetMultiStageGiftStr(int stage)
    {
        return curLanguage.GetMultiStageGiftStr(stage);
    }

    public string GetRivalReadStr()
    {
        return curLanguage.GetRivalReadStr();
    }

    public string GetRivalLeaveStr()
    {
        return curLanguage.GetRivalLeaveStr();
    }

    public string GetStageOffer()
    {
        return curLanguage.GetStageOffer();
    }

    public string GetTryChrctDesc(EquipData equipData)
    {
        return curLanguage.GetTryChrctDesc(equipData);
    }

    public string GetChrctDesc(EquipData equipData)
    {
        return curLanguage.GetChrctDesc(equipData);
    }

    public string GetFullLev()
    {
        return curLanguage.GetFullLev();
    }

    public string NoVideo()
    {
        return curLanguage.NoVideo();
    }

    public string GetGamePropDesc(GamePropType type)
    {
        return curLanguage.GetGamePropDesc(type);
    }

    public string GetLoadString(int round)
    {
        return curLanguage.GetLoadString(round);
    }

    /// <summary>
    /// Returns whatever display string curLanguage builds from the numeric user id.
    /// </summary>
    public string GetPlayerShowId(int userId)
    {
        return curLanguage.GetPlayerShowId(userId);
    }

    /// <summary>
    /// The short unit labels for days, hours, minutes and seconds come from curLanguage like every
    /// other text, so time displays follow the chosen language.
    /// </summary>
    public string GetDaySimp()
    {
        return curLanguage.GetDaySimp();
    }

    public string GetHourSimp()
    {
        return curLanguage.GetHourSimp();
    }

    public string GetMiniteSimp()
    {
        return curLanguage.GetMiniteSimp();
    }

    public string GetSecondSimp()
    {
        return curLanguage.GetSecondSimp();
    }
    #region ClimbStage

    public string GetNameFiedName()
    {
        return curLanguage.GetNameFiedName();
    }

    public string GetTrainStageDesc(int stage)
    {
        return curLanguage.GetTrainStageDesc(stage);
    }
    #endregion//ClimbStage
    #region StageGamePlay

    //miss target
    public string GetMissTargetDesc()
    {
        return curLanguage.GetMissTargetDesc();
    }
    //ready
    public string GetReadyDesc()
    {
        return curLanguage.GetReadyDesc();
    }
    //Go
    public string GetGoDesc()
    {
        return curLanguage.GetGoDesc();
    }

    public string GetCourseDrawBowStepDesc()
    {
        return curLanguage.GetCourseDrawBowStepDesc();
    }

    public string GetCourseWindStepDesc()
    {
        return curLanguage.GetCourseWindStepDesc();
    }

    public string GetCourseShootStepDesc()
    {
        return curLanguage.GetCourseShootStepDesc();
    }

    public string GetCourseAimStepDesc()
    {
        return curLanguage.GetCourseAimStepDesc();
    }

    public string GetCourseFinishStepDesc()
    {
        return curLanguage.GetCourseFinishStepDesc();
    }

    public string GameWinDesc()
    {
        return curLanguage.GameWinDesc();
    }

    public string GameLoseDesc()
    {
        return curLanguage.GameLoseDesc();
    }

    public string GameDrawDesc()
    {
        return curLanguage.GameDrawDesc();
    }

    public string OverTimeDesc()
    {
        return curLanguage.OverTimeDesc();
    }

    public string RoundDesc(int round)
    {
        return curLanguage.RoundDesc(round);
    }

    public string LastRoundDesc()
    {
        return curLanguage.LastRoundDesc();
    }

    public string YourTurnDesc()
    {
        return curLanguage.YourTurnDesc();
    }

    public string YouShotFirstDesc()
    {
        return curLanguage.YouShotFirstDesc();
    }

    public string RivalTurnDesc()
    {
        return curLanguage.RivalTurnDesc();
    }

    public string RivalShotFirstDesc()
    {
        return curLanguage.RivalShotFirstDesc();
    }

    public string SetDesc(int set)
    {
        return curLanguage.RoundDesc(set);
    }

    public string ExtralPointDesc(int addCount)
    {
        return curLanguage.ExtralPointDesc(addCount);
    }

    #endregion

    public string GetDescFiedName()
    {
        return curLanguage.GetDescFiedName();
    }

    #region Summon

    public string GetSelectFreeSpinBtnPath()
    {
        // These return strings named as paths rather than display text, but they still come from
        // curLanguage, so the result can differ per language.
        return curLanguage.GetSelectFreeSpinBtnPath();
    }

    public string GetUnSelectFreeSpinBtnPath()
    {
        return curLanguage.GetUnSelectFreeSpinBtnPath();
    }

    public string GetSelectVipSpinBtnPath()
    {
        return curLanguage.GetSelectVipSpinBtnPath();
    }

    public string GetUnSelectVipSpinBtnPath()
    {
        return curLanguage.GetUnSelectVipSpinBtnPath();
    }

    #endregion//SummonPage

    #region LeagueMatch

    public string GetGameWinDescPath()
    {
        return curLanguage.GetGameWinDescPath();
    }

    public string GetGameLoseDescPath()
    {
        return curLanguage.GetGameLoseDescPath();
    }

    public string GetGameDrawDescPath()
    {
        return curLanguage.GetGameDrawDescPath();
    }

    #endregion//LeagueMatch

    #region LeagueCheck
    public string GetLeagueRankupDescPath()
    {
        return curLanguage.GetLeagueRankupDescPath();
    }

    public string GetLeagueStayDescPath()
    {
        return curLanguage.GetLeagueStayDescPath();
    }
    #endregion//LeagueCheck

    #region RandomMap

    public string GetSearchPlayerDesc()
    {
        return curLanguage.GetSearchPlayerDesc();
    }

    public string GetStageMapFiledName()
    {
        return curLanguage.GetStageMapFiledName();
    }

    public string GetStageNickName(int stage)
    {
        return curLanguage.GetStageNickName(stage);
    }

    public string GetOverTimeDesc()
    {
        return curLanguage.GetOverTimeDesc();
    }
    #endregion//RandomMap

    #region NickName

    public string NoUserIdDesc()
    {
        return curLanguage.NoUserIdDesc();
    }

    public string NetTimeOutDesc()
    {
        // This method is spelled NetTimeOutDesc while the language object's method is
        // NetTimeoutDesc; callers of DescManager use the capital O spelling.
        return curLanguage.NetTimeoutDesc();
    }

    public string UserIdInvalidDesc()
    {
        return curLanguage.UserIdInvalidDesc();
    }

    public string UserIdInputProm()
    {
        return curLanguage.UserIdInputProm();
    }

    public string SameUserIdProm()
    {
        return curLanguage.SameUserIdProm();
    }

    public string ChangeUserIdFailedProm()
    {
        return curLanguage.ChangeUserIdFailedProm();
    }
    #endregion
}
