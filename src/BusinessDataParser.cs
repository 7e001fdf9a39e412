/*
 * Builds the JSON payloads the client sends to its server for each short message id, and applies
 * the server's replies back to the game's static data managers. The first ConstructData overload
 * reads current state from managers such as GameDataManager, NetManager and EquipDataManager; the
 * second copies a TransactonData that describes a purchase, reward or account action.
 * DeconstructData receives both the reply and the request payload for the same id: query and
 * reward handlers read the reply, while the diamond and in-app purchase handlers re-read the
 * request and grant what it lists. Several list fields are serialized to JSON text and sent as
 * string values, and their query handlers parse that text back with JSONNode.Parse. One shared
 * instance is reached through GetInstance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class BusinessDataParser
{
    //-------------static data-----------------
    static BusinessDataParser instance;
    //临时中的计数器
    static Dictionary<string, int> acr;
    static Dictionary<string, int> acs;
    static Dictionary<string, int> act;

    /// <summary>
    /// Protected so outside code obtains the parser through GetInstance rather than constructing
    /// its own; the parser keeps no per-instance state of its own.
    /// </summary>
    protected BusinessDataParser()
    {

    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call. Every builder and handler reads or writes static managers, so which instance is used
    /// does not change any payload.
    /// </summary>
    public static BusinessDataParser GetInstance()
    {
        if (instance == null)
        {
            instance = new BusinessDataParser();
        }
        return instance;
    }

    /// <summary>
    /// Maps a message id to the builder for a request that needs no transaction data. The item
    /// argument is read only by "uoe", where it is the equip id to report; every other id ignores
    /// it, and it defaults to -1. Unknown ids return null, so callers must be ready for a null
    /// payload. Several ids share one builder: the eight chest-reward ids below all send the same
    /// chest body, and "qwl" and "upwn" send the same week-winnings body.
    /// </summary>
    public JSONClass ConstructData(string msgId, int item = -1)
    {
        switch (msgId)
        {
            case "lgn":
                return CustructLogin();
            case "cac":
                return CustructCreateAccount();
            case "qac":
                return CustructQueryAccout();
            case "qtr":
                return CustructQueryTrainRec();
            case "qhd":
                return CustructQueryHead();
            case "qav":
                return CustructQueryAchieve();
            case "qtp":
                return CustructQueryTrophies();
            case "qes":
                return CustructQueryAllEquips();
            case "qir":
                return CustructQueryIapRec();
            case "qus":
                return CustructQueryUserStats();
            case "uac":
                return CustructUpdateAccount();
            case "utr":
                return CustructUpdateTrainRec();
            case "uuh":
                return CustructUpdateHead();
            case "uua":
                return CustructUpdateAchieve();
            case "utp":
                return CustructUpdateTrophies();
            case "uae":
                return CustructUpdateAllEquips();
            case "uir":
                return CustructUpdateIapRec();
            case "uus":
                return CustructUpdateUserStats();
            case "fac":
                return CustructQueryAccountExist();
            case "sgd":
                return CustructSaveGold();
            case "sdm":
                return CustructSaveDiamond();
            case "ssm":
                return CustructSaveStamina();
            case "ulv":
                return CustructUpdateLev();
            case "upr":
                return CustructUpdateProps();
            case "uia":
                return CustructUpdateIapAdd();
            case "ull":
                return CustructUpdateLeagueLev();
            case "uoe":
                return CustructUpdateOneEquip(item);
            case "bpa":
                return CustructBindPlatAcc();
            case "ast":
                return CustructAdjustTime();
            case "qss":
                return QueryServerStatus();
            case "rhb":
                return ReleaseHeartbeatBlock();
            case "cgv":
                return CustructCheckGameVersion();

            // These eight ids build an identical request from the current chest award list plus
            // the time; they differ only in which DeconstructData handler processes the reply,
            // which decides the follow-up bookkeeping after the award is received.
            case "rfc":
            case "vdc":
            case "vfc":
            case "rdc":
            case "rtc":
            case "rsc":
            case "vsc":
            case "tpc":
                return CustructRewardFreeChest();
            case "mcp":
                return CustructMatchPlayer();
            case "qwl":
                return CustructUploadWeekWinnings();
            case "upwn":
                return CustructUploadWeekWinnings();
            case "fwlg":
                return CustructQueryHistoryWeekLeague();
            case "qatr":
                return CustructQueryTrophiesRanks();
            default:
                return null;
        }
    }

    /// <summary>
    /// Maps purchase and account ids to builders that copy values from transData instead of reading
    /// game state. "dbc" and "dbn" share the coin-purchase body and id1 through id6 share the
    /// diamond-pack body; is2 to is8 pass their stage number so the sale flag is named stage2 to
    /// stage8. Unknown ids return null.
    /// </summary>
    public JSONClass ConstructData(string msgId, TransactonData transData)
    {
        switch (msgId)
        {
            case "dsp":
                return CustructDiamondSpinChest(transData);
            case "dbe":
                return CustructDiamondBuyEquip(transData);
            case "dbc":
            case "dbn":
                return CustructDiamondBuyCoin(transData);
            case "dbb":
                return CustructDiamondBuyChest(transData);
            case "dbt":
                return CustructDiamondBuyToolPack(transData);
            case "dbh":
                return CustructDiamondBuyHeads(transData);
            case "dbs":
                return CustructDiamondStamina(transData);
            case "id1":
            case "id2":
            case "id3":
            case "id4":
            case "id5":
            case "id6":
                return CustructIapDiamond(transData);
            case "ifs":
                return CustructIapFirst(transData);
            case "ira":
                return CustructIaRmAdv(transData);
            case "ihp":
                return CustructIapHeadPack(transData);
            case "ime":
                return CustructIapMultiEpic(transData);
            case "ite":
                return CustructIapTrainEpic(transData);
            case "ius":
                return CustructIapUnlimitStamina(transData);
            case "idr":
                return CustructIapDoubleReward(transData);
            case "is2":
                return CustructIapStage(transData, 2);
            case "is3":
                return CustructIapStage(transData, 3);
            case "is4":
                return CustructIapStage(transData, 4);
            case "is5":
                return CustructIapStage(transData, 5);
            case "is6":
                return CustructIapStage(transData, 6);
            case "is7":
                return CustructIapStage(transData, 7);
            case "is8":
                return CustructIapStage(transData, 8);
            case "cav":
                return CustructCheckAccountValid(transData);
            case "gac":
                return CustructChangeAccount(transData);
            case "acd":
                return CustructActiveUserCode(transData);
            default:
                return null;
        }
    }

    /// <summary>
    /// Applies a server reply for msgId. Query and reward handlers read msgData, the reply body.
    /// Diamond and in-app purchase handlers read reqMsgData, the payload this parser built when the
    /// request was sent, so the amounts granted are those the client put in the request, and they
    /// are granted only once a reply for that id arrives. The update, save and status ids at the
    /// end have nothing to apply and fall through, as do unknown ids.
    /// </summary>
    public void DeconstructData(string msgId, JSONClass msgData, JSONClass reqMsgData)
    {
        switch (msgId)
        {
            case "lgn":
                DecustructLogin(msgData);
                break;
            case "cac":
                DecustructCreateAccount(msgData);
                break;
            case "qac":
                DecustructQueryAccout(msgData);
                break;
            case "qtr":
                DecustructQueryTrainRec(msgData);
                break;
            case "qhd":
                DecustructQueryHead(msgData);
                break;
            case "qav":
                DecustructQueryAchieve(msgData);
                break;
            case "qtp":
                DecustructQueryTrophies(msgData);
                break;
            case "qes":
                DecustructQueryAllEquips(msgData);
                break;
            case "qir":
                DecustructQueryIapRec(msgData);
                break;
            case "qus":
                DecustructQueryUserStat(msgData);
                break;
            case "ast":
                DecustructAdjustTime(msgData);
                break;
            case "cgv":
                DecustructCheckGameVersion(msgData);
                break;
            case "rfc":
                DecustructRewardFreeChest(msgData);
                break;
            case "vsc":
                DecustructRewardVideoSpinChest(msgData);
                break;
            // From here the purchase handlers take reqMsgData. For example a "dbc" request built
            // with coin 500 and cost 20 adds 500 gold and removes 20 diamonds when its reply
            // arrives, whatever the reply body contains.
            case "dsp":
                DecustructDiamondSpin(reqMsgData);
                break;
            case "dbe":
                DecustructDiamondBuyEquip(reqMsgData);
                break;
            case "dbc":
                DecustructDimondBuyCoin(reqMsgData);
                break;
            case "dbn":
                DecustructDimondBuyEnter(reqMsgData);
                break;
            case "dbs":
                DecustructDimondBuyStamina(reqMsgData);
                break;
            case "dbb":
                DecustructDiamondChest(reqMsgData);
                break;
            case "dbt":
                DecustructDiamondBuyToolPack(reqMsgData);
                break;
            case "dbh":
                DecustructDiamondBuyHeads(reqMsgData);
                break;
            case "rsc":
                DecustructRewardFreeSpinChest(msgData);
                break;
            case "vdc":
                DecustructVideoDoubleChest(msgData);
                break;
            case "vfc":
                DecustructRewardVideoChest(msgData);
                break;
            case "rdc":
                DecustructDailyChest(msgData);
                break;
            case "rtc":
                DecustructRewardTrainChest(msgData);
                break;
            case "tpc":
                DecustructTrainPerfChest(msgData);
                break;
            case "id1":
            case "id2":
            case "id3":
            case "id4":
            case "id5":
            case "id6":
                DecustructIapDiamond(reqMsgData);
                break;
            case "ifs":
                DecustructIapFirst(reqMsgData);
                break;
            case "ira":
                DecustructIapRmadv(reqMsgData);
                break;
            case "ihp":
                DecustructHeadPack(reqMsgData);
                break;
            case "ime":
                DecustructIapMultiEpic(reqMsgData);
                break;
            case "ite":
                DecustructIapTrainEpic(reqMsgData);
                break;
            case "ius":
                DecustructIapUnlimitStamina(reqMsgData);
                break;
            case "idr":
                DecustructIapDoubleReward(reqMsgData);
                break;
            case "is2":
                DecustructIapStage(reqMsgData, 2);
                break;
            case "is3":
                DecustructIapStage(reqMsgData, 3);
                break;
            case "is4":
                DecustructIapStage(reqMsgData, 4);
                break;
            case "is5":
                DecustructIapStage(reqMsgData, 5);
                break;
            case "is6":
                DecustructIapStage(reqMsgData, 6);
                break;
            case "is7":
                DecustructIapStage(reqMsgData, 7);
                break;
            case "is8":
                DecustructIapStage(reqMsgData, 8);
                break;
            case "mcp":
                DecustructMatchPlayer(msgData);
                break;
            case "upwn":
                DecustructUploadWeekWinnings(msgData);
                break;
            case "fwlg":
                DecustructFinishWeekLeague(msgData);
                break;
            case "qatr":
                DecustructQueryTrophiesRanks(msgData);
                break;
            // Replies to these ids are not read; the request alone carries the change to the
            // server.
            case "uac":
            case "uuh":
            case "uua":
            case "utp":
            case "uae":
            case "uir":
            case "uus":
            case "utr":
            case "fac":
            case "sgd":
            case "sdm":
            case "ssm":
            case "ulv":
            case "upr":
            case "uia":
            case "ull":
            case "uoe":
            case "qss":
            case "rhb":
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Login body: device mac, selected country index, player name, platform code, platform id,
    /// game version and the connection time NetManager recorded. The two Facebook id fields are
    /// always sent as empty strings.
    /// </summary>
    JSONClass CustructLogin()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("mac", new JSONData(GameDataManager.macaddr));
        msgData.Add("country", new JSONData(CountryManager.selectIndex));
        msgData.Add("nickname", new JSONData(GameDataManager.GetPlayerName()));
        // Platform code is 1 when the build is either Android platform type and 2 for every other
        // PlatformType value; the same rule is repeated in CustructActiveUserCode and
        // CustructBindPlatAcc, so a change here should be made in all three.
        int type = 2;
        if (GameConfig.platformType == PlatformType.andirodDebug || GameConfig.platformType == PlatformType.andirodRelease)
        {
            type = 1;
        }
        msgData.Add("platform", new JSONData(type));
        msgData.Add("platid", new JSONData(GameSDKManager.s_instance.GetGameSelfInfo().id));
        msgData.Add("facebookid", new JSONData(string.Empty));
        msgData.Add("gameversion", new JSONData(GameConfig.gameVersion));
        msgData.Add("fbid", new JSONData(string.Empty));
        msgData.Add("conntime", new JSONData(NetManager.GetInstance().connectTime));
        return msgData;
    }

    /// <summary>
    /// Account creation sends the account name held by NetManager together with the local train
    /// version under "trainver" and the mac; the reply handler ignores the reply body.
    /// </summary>
    JSONClass CustructCreateAccount()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("trainver", new JSONData(GameDataManager.trainVersion));
        msgData.Add("mac", new JSONData(GameDataManager.macaddr));
        return msgData;
    }

    JSONClass CustructQueryAccout()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        return msgData;
    }

    /// <summary>
    /// This body and the train update body use the key "trainsver", whereas account creation and
    /// the existence check use "trainver"; the query reply handler reads "trainsver".
    /// </summary>
    JSONClass CustructQueryTrainRec()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("trainsver", new JSONData(GameDataManager.trainVersion));
        return msgData;
    }

    JSONClass CustructQueryHead()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        return msgData;
    }

    JSONClass CustructQueryAchieve()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        return msgData;
    }

    JSONClass CustructQueryTrophies()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        return msgData;
    }

    /// <summary>
    /// lcount tells the server how many equips the client knows about, taken from EquipDataManager
    /// at call time.
    /// </summary>
    JSONClass CustructQueryAllEquips()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("lcount", new JSONData(EquipDataManager.GetEquipTotalCount()));
        return msgData;
    }

    /// <summary>
    /// Full account snapshot read at call time: currencies, exp, level, stamina, the three prop
    /// counts, the purchase total and league level. The keys match what DecustructQueryAccout reads
    /// back, so a later query restores these values, except that prop counts are only restored when
    /// no offline prop change is pending.
    /// </summary>
    JSONClass CustructUpdateAccount()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("coin", new JSONData(GameDataManager.gold));
        msgData.Add("diamond", new JSONData(GameDataManager.diamond));
        msgData.Add("exp", new JSONData(GameDataManager.exp));
        msgData.Add("level", new JSONData(GameDataManager.lev));
        msgData.Add("stamina", new JSONData(GameDataManager.strenth));
        msgData.Add("nowind", new JSONData(GameDataManager.GetPropCount(GamePropType.nowind)));
        msgData.Add("roomin", new JSONData(GameDataManager.GetPropCount(GamePropType.roomin)));
        msgData.Add("bullseye", new JSONData(GameDataManager.GetPropCount(GamePropType.bullseye)));
        msgData.Add("iapTotal", new JSONData(GameSDKManager.GetInstance().GetIapIns().iapAddCount));
        msgData.Add("leagueLev", new JSONData(LeagueLevDataManager.GetInstance().leagueLevel));
        return msgData;
    }

    JSONClass CustructQueryIapRec()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        return msgData;
    }

    JSONClass CustructQueryUserStats()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        return msgData;
    }

    /// <summary>
    /// Same fields as account creation without the mac.
    /// </summary>
    JSONClass CustructQueryAccountExist()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("trainver", new JSONData(GameDataManager.trainVersion));
        return msgData;
    }

    /// <summary>
    /// Each of the save and update bodies below sends the account plus one slice of the
    /// CustructUpdateAccount snapshot under the same key names, so the server can store one field
    /// without the others.
    /// </summary>
    JSONClass CustructSaveGold()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("coin", new JSONData(GameDataManager.gold));
        return msgData;
    }

    JSONClass CustructSaveDiamond()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("diamond", new JSONData(GameDataManager.diamond));
        return msgData;
    }

    JSONClass CustructSaveStamina()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("stamina", new JSONData(GameDataManager.strenth));
        return msgData;
    }

    JSONClass CustructUpdateLev()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("exp", new JSONData(GameDataManager.exp));
        msgData.Add("level", new JSONData(GameDataManager.lev));
        return msgData;
    }

    JSONClass CustructUpdateProps()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("nowind", new JSONData(GameDataManager.GetPropCount(GamePropType.nowind)));
        msgData.Add("roomin", new JSONData(GameDataManager.GetPropCount(GamePropType.roomin)));
        msgData.Add("bullseye", new JSONData(GameDataManager.GetPropCount(GamePropType.bullseye)));
        return msgData;
    }

    /// <summary>
    /// iapTotal is the running purchase total from the IAP instance; the query reply reads it back
    /// as a float.
    /// </summary>
    JSONClass CustructUpdateIapAdd()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("iapTotal", new JSONData(GameSDKManager.GetInstance().GetIapIns().iapAddCount));
        return msgData;
    }

    JSONClass CustructUpdateLeagueLev()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("leagueLev", new JSONData(LeagueLevDataManager.GetInstance().leagueLevel));
        return msgData;
    }

    /// <summary>
    /// Sends the train record. Stars are collected for levels 1 to TrainStar.Length by calling
    /// GetTrainStar with a 1-based level, so with a length of 3 the array holds the stars of levels
    /// 1, 2 and 3 in that order. The array is serialized to text and sent as a string, which
    /// DecustructQueryTrainRec parses back. The train version is sent twice, under "trainsver" and
    /// "version".
    /// </summary>
    JSONClass CustructUpdateTrainRec()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("trainsver", new JSONData(GameDataManager.trainVersion));
        msgData.Add("trainscore", new JSONData(GameDataManager.bestTrainBP));
        msgData.Add("newlev", new JSONData(GameDataManager.GetUnlockTrainLev()));
        msgData.Add("version", new JSONData(GameDataManager.trainVersion));
        // perfRecv is restored by the query handler only when it is nonzero, so sending 0 never
        // clears the local count.
        msgData.Add("perfRecv", new JSONData(GameDataManager.trainPerfCountRecv));
        JSONArray levs = new JSONArray();
        for (int i = 0; i < GameDataManager.TrainStar.Length; i++)
        {
            levs.Add(new JSONData(GameDataManager.GetTrainStar(i + 1)));
        }
        msgData.Add("stars", new JSONData(levs.ToString()));
        return msgData;
    }


    /// <summary>
    /// Lists the indices of unlocked heads, scanning 0 to GetHeadTotal() - 1; for example with five
    /// heads where 0 and 3 are unlocked the array holds 0 and 3. The list goes out as text with the
    /// head version, which DecustructQueryHead compares before unlocking anything.
    /// </summary>
    JSONClass CustructUpdateHead()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        JSONArray ids = new JSONArray();
        for (int i = 0; i < HeadManager.GetHeadTotal(); i++)
        {
            if (HeadManager.IsHeadUnlock(i))
            {
                ids.Add(new JSONData(i));
            }

        }
        msgData.Add("owned", new JSONData(ids.ToString()));
        msgData.Add("version", new JSONData(HeadManager.headVersion));
        return msgData;
    }

    /// <summary>
    /// One completion level per achievement type, in index order from 0; DecustructQueryAchieve
    /// reads them back in the same order and hands the list to SetCompleteLevs, so index positions
    /// must stay stable.
    /// </summary>
    JSONClass CustructUpdateAchieve()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        JSONArray levs = new JSONArray();
        for (int i = 0; i < AchievementDataManager.achieveTypeCount; i++)
        {
            levs.Add(new JSONData(AchievementDataManager.GetCompleteLevByIndex(i)));
        }
        msgData.Add("achievelevs", new JSONData(levs.ToString()));
        msgData.Add("version", new JSONData(AchievementDataManager.achieveVersion));
        return msgData;
    }

    /// <summary>
    /// Trophies are read with 1-based stage numbers 1 to GetMultiTrophyCount(), while lock status
    /// is copied from index 0 of unlockStageStatus. Both lists go out as text with the league
    /// version. Total trophies, country, name and selected head are sent alongside.
    /// </summary>
    JSONClass CustructUpdateTrophies()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        JSONArray trophies = new JSONArray();
        for (int i = 0; i < GameDataManager.GetMultiTrophyCount(); i++)
        {
            trophies.Add(new JSONData(GameDataManager.GetMultiTrophy((i + 1))));
        }
        JSONArray lockStatus = new JSONArray();
        for (int i = 0; i < GameDataManager.unlockStageStatus.Count; i++)
        {
            lockStatus.Add(new JSONData(GameDataManager.unlockStageStatus[i]));
        }
        msgData.Add("trophies", new JSONData(trophies.ToString()));
        msgData.Add("lockstatus", new JSONData(lockStatus.ToString()));
        msgData.Add("version", new JSONData(GameDataManager.leagueVersion));
        msgData.Add("total", new JSONData(GameDataManager.GetMultiTotalTrophy()));
        msgData.Add("country", new JSONData(CountryManager.selectIndex));
        msgData.Add("name", new JSONData(GameDataManager.GetPlayerName()));
        msgData.Add("head", new JSONData(HeadManager.selfHead));
        return msgData;
    }

    /// <summary>
    /// Three parallel arrays: position k in equipIds, equiplevs and equipcounts all describe equip
    /// number k + 1, so any change to one loop must keep the three aligned. GetEquipTotalCount is
    /// both sent as lcount and used as the loop bound, so the arrays always have lcount entries.
    /// </summary>
    JSONClass CustructUpdateAllEquips()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("lcount", new JSONData(EquipDataManager.GetEquipTotalCount()));
        JSONArray ids = new JSONArray();
        JSONArray levs = new JSONArray();
        JSONArray counts = new JSONArray();
        for (int i = 0; i < EquipDataManager.GetEquipTotalCount(); i++)
        {
            ids.Add(new JSONData(EquipDataManager.GetEquipData(i + 1).id));
            levs.Add(new JSONData(EquipDataManager.GetEquipLev(i + 1)));
            counts.Add(new JSONData(EquipDataManager.GetEquipCardCount(i + 1)));
        }
        msgData.Add("equipIds", new JSONData(ids.ToString()));
        msgData.Add("equipcounts", new JSONData(counts.ToString()));
        msgData.Add("equiplevs", new JSONData(levs.ToString()));
        return msgData;
    }

    /// <summary>
    /// Reports the card count and level of a single equip. equipId comes from ConstructData's item
    /// argument; when a caller omits it the value -1 is passed straight to EquipDataManager and
    /// sent.
    /// </summary>
    JSONClass CustructUpdateOneEquip(int equipId)
    {
        JSONClass msgData = new JSONClass();
        int count = EquipDataManager.GetEquipCardCount(equipId);
        int lev = EquipDataManager.GetEquipLev(equipId);
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("equipId", new JSONData(equipId));
        msgData.Add("count", new JSONData(count));
        msgData.Add("lev", new JSONData(lev));
        return msgData;
    }


    /// <summary>
    /// Purchase flags are sent as the integer values of their status enums. Stage sale flags are
    /// keyed stage2, stage3 and so on: list index 0 becomes "stage2", so a list of seven entries
    /// yields stage2 through stage8, the same names CustructIapStage writes and
    /// DecustructQueryIapRec reads.
    /// </summary>
    JSONClass CustructUpdateIapRec()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("first", new JSONData((int)GameSDKManager.GetInstance().GetIapIns().firstPurchaseStatus));
        msgData.Add("tepic", new JSONData((int)GameSDKManager.GetInstance().GetIapIns().trainEpicStatus));
        msgData.Add("mepic", new JSONData((int)GameSDKManager.GetInstance().GetIapIns().multiEpicStatus));
        msgData.Add("dblreward", new JSONData((int)GameSDKManager.GetInstance().GetIapIns().doubleRewardEngergy));
        msgData.Add("stamina", new JSONData((int)GameSDKManager.GetInstance().GetIapIns().unlimitedEngergy));
        msgData.Add("headgift", new JSONData((int)GameSDKManager.GetInstance().GetIapIns().magicHeadStatus));
        msgData.Add("rmadv", new JSONData(GameDataManager.isAdvOn));
        for (int i = 0; i < GameSDKManager.GetInstance().GetIapIns().multiStageSaleStatus.Count; i++)
        {
            string name = "stage" + (i + 2);
            msgData.Add(name, new JSONData(GameSDKManager.GetInstance().GetIapIns().multiStageSaleStatus[i]));
        }
        msgData.Add("version", new JSONData(GameSDKManager.GetInstance().GetIapIns().iapRecVersion));
        return msgData;
    }

    /// <summary>
    /// Keys match DecustructQueryUserStat one for one, including shortened names such as "bulleye"
    /// and "bestwinsteak"; renaming a key on either side stops that statistic from being restored.
    /// </summary>
    JSONClass CustructUpdateUserStats()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("winnings", new JSONData(GameDataManager.winGold));
        msgData.Add("clswinnings", new JSONData(GameDataManager.classicWinGold));
        msgData.Add("rshwinnings", new JSONData(GameDataManager.timeWinGold));
        msgData.Add("rndwinnings", new JSONData(GameDataManager.roundWinGold));
        msgData.Add("classicWin", new JSONData(GameDataManager.classicWinCount));
        msgData.Add("rushWin", new JSONData(GameDataManager.rushWinCount));
        msgData.Add("roundWin", new JSONData(GameDataManager.roundWinCount));
        msgData.Add("classicCount", new JSONData(GameDataManager.classicPlayCount));
        msgData.Add("rushCount", new JSONData(GameDataManager.rushPlayCount));
        msgData.Add("roundCount", new JSONData(GameDataManager.roundPlayCount));
        msgData.Add("bestwinsteak", new JSONData(GameDataManager.bestWinSteakCount));
        msgData.Add("bulleye", new JSONData(GameDataManager.hitEyeCount));
        return msgData;
    }

    /// <summary>
    /// Builds the same full-equip body as CustructUpdateAllEquips; the "uoe" case in ConstructData
    /// calls the int overload, not this one.
    /// </summary>
    JSONClass CustructUpdateOneEquip()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("lcount", new JSONData(EquipDataManager.GetEquipTotalCount()));
        JSONArray ids = new JSONArray();
        JSONArray levs = new JSONArray();
        JSONArray counts = new JSONArray();
        for (int i = 0; i < EquipDataManager.GetEquipTotalCount(); i++)
        {
            ids.Add(new JSONData(EquipDataManager.GetEquipData(i + 1).id));
            levs.Add(new JSONData(EquipDataManager.GetEquipLev(i + 1)));
            counts.Add(new JSONData(EquipDataManager.GetEquipCardCount(i + 1)));
        }
        msgData.Add("equipIds", new JSONData(ids.ToString()));
        msgData.Add("equipcounts", new JSONData(counts.ToString()));
        msgData.Add("equiplevs", new JSONData(levs.ToString()));
        return msgData;
    }

    /// <summary>
    /// Time adjustment and version checks send an empty body; all useful data comes back in the
    /// reply.
    /// </summary>
    JSONClass CustructAdjustTime()
    {
        JSONClass msgData = new JSONClass();
        return msgData;
    }

    JSONClass CustructCheckGameVersion()
    {
        JSONClass msgData = new JSONClass();
        return msgData;
    }

    /// <summary>
    /// Sends the server id NetManager reports as current.
    /// </summary>
    JSONClass QueryServerStatus()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("serverId", new JSONData(NetManager.GetInstance().GetWsServerId()));
        return msgData;
    }

    JSONClass ReleaseHeartbeatBlock()
    {
        JSONClass msgData = new JSONClass();
        return msgData;
    }

    /// <summary>
    /// Shared by all eight chest-reward ids. The award list is read from GameChestDataManager while
    /// building, so that manager must already hold the chest's awards when the request is built;
    /// the reply handlers then call ReceiveChestAward on the same manager to grant them.
    /// </summary>
    JSONClass CustructRewardFreeChest()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        CustructChestBody(msgData);
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Reward fields are included only when positive, so a spin that gave only 50 coins sends just
    /// account, coin, cost and time. A prop reward is sent when iId is positive, with extendIFiled
    /// as its count. Cost comes from GameConfig.spanCost rather than transData, and
    /// DecustructDiamondSpin deducts that same config value.
    /// </summary>
    JSONClass CustructDiamondSpinChest(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        if (transData.coin > 0)
        {
            msgData.Add("coin", new JSONData(transData.coin));
        }
        if (transData.diamond > 0)
        {
            msgData.Add("diamond", new JSONData(transData.diamond));
        }
        if (transData.equips != null && transData.equips.Count > 0)
        {
            JSONArray equips = new JSONArray();
            for (int i = 0; i < transData.equips.Count; i++)
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(transData.equips[i].equipId));
                equip.Add("count", new JSONData(transData.equips[i].count));
                equips.Add(equip);
            }
            msgData.Add("equips", equips);
        }
        if (transData.stamina > 0)
        {
            msgData.Add("stamina", new JSONData(transData.stamina));
        }
        if (transData.iId > 0)
        {
            msgData.Add("propId", new JSONData(transData.iId));
            msgData.Add("propCount", new JSONData(transData.extendIFiled));
        }
        msgData.Add("cost", new JSONData(GameConfig.spanCost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Builds a single-equip diamond purchase. DecustructDiamondBuyEquip reads only the first
    /// element of equips, so one equip per request is what gets granted from this body.
    /// </summary>
    JSONClass CustructDiamondBuyEquip(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("cost", new JSONData(transData.cost));
        if (transData.equips != null && transData.equips.Count > 0)
        {
            JSONArray equips = new JSONArray();
            for (int i = 0; i < transData.equips.Count; i++)
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(transData.equips[i].equipId));
                equip.Add("count", new JSONData(transData.equips[i].count));
                equips.Add(equip);
            }
            msgData.Add("equips", equips);
        }
        msgData.Add("cost", new JSONData(transData.cost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Used for both "dbc" and "dbn". Coin is sent only when positive while cost is always sent;
    /// the "dbn" reply additionally marks the stage fee offer as sold.
    /// </summary>
    JSONClass CustructDiamondBuyCoin(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        if (transData.coin > 0)
        {
            msgData.Add("coin", new JSONData(transData.coin));
        }
        msgData.Add("cost", new JSONData(transData.cost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

   
    /// <summary>
    /// Builds a chest-style body from the current award list and the time, the same shape as
    /// CustructRewardFreeChest.
    /// </summary>
    JSONClass CustructDiamondSpinReward()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        CustructChestBody(msgData);
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Coin, diamond and equips are optional and sent only when present; cost is always sent, and
    /// DecustructDiamondChest deducts it after granting whichever contents the request carries.
    /// </summary>
    JSONClass CustructDiamondBuyChest(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        if (transData.coin > 0)
        {
            msgData.Add("coin", new JSONData(transData.coin));
        }
        if (transData.diamond > 0)
        {
            msgData.Add("diamond", new JSONData(transData.diamond));
        }
        if (transData.equips != null && transData.equips.Count > 0)
        {
            JSONArray equips = new JSONArray();
            for (int i = 0; i < transData.equips.Count; i++)
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(transData.equips[i].equipId));
                equip.Add("count", new JSONData(transData.equips[i].count));
                equips.Add(equip);
            }
            msgData.Add("equips", equips);
        }
        msgData.Add("cost", new JSONData(transData.cost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Diamond packs id1 to id6 share this body with no sale flag; their reply handler applies only
    /// the diamond amount and adds the price to the purchase total.
    /// </summary>
    JSONClass CustructIapDiamond(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        CustructIapBody(transData, msgData);
        return msgData;
    }

    /// <summary>
    /// Each special-offer body nests its sale flag in an "iapRec" object, set to the saled status
    /// value, beside the common purchase fields that CustructIapBody appends.
    /// </summary>
    JSONClass CustructIapFirst(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("first", new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    /// <summary>
    /// The ad-removal flag is sent as 0 rather than as the saled status value used by the other
    /// offers.
    /// </summary>
    JSONClass CustructIaRmAdv(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("rmadv", new JSONData(0));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    JSONClass CustructIapUnlimitStamina(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("stamina", new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    JSONClass CustructIapDoubleReward(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("dblreward", new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    JSONClass CustructIapHeadPack(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("headgift", new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    JSONClass CustructIapMultiEpic(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("mepic", new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    JSONClass CustructIapTrainEpic(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        isSaleFlags.Add("tepic", new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }


    /// <summary>
    /// stage is 2 to 8 from ConstructData, giving flag names stage2 to stage8 that match the stage
    /// keys of CustructUpdateIapRec.
    /// </summary>
    JSONClass CustructIapStage(TransactonData transData, int stage)
    {
        JSONClass msgData = new JSONClass();
        JSONClass isSaleFlags = new JSONClass();
        string name = "stage" + stage;
        isSaleFlags.Add(name, new JSONData((int)IapSaleStatus.saled));
        msgData.Add("iapRec", isSaleFlags);
        CustructIapBody(transData, msgData);
        return msgData;
    }

    /// <summary>
    /// The account is taken from extendSFiled, so this checks an account name the caller supplies
    /// rather than the one NetManager currently holds.
    /// </summary>
    JSONClass CustructCheckAccountValid(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(transData.extendSFiled));
        return msgData;
    }

    /// <summary>
    /// Like the validity check, the target account comes from extendSFiled; the mac is sent so the
    /// server can tie that account to this device.
    /// </summary>
    JSONClass CustructChangeAccount(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(transData.extendSFiled));
        msgData.Add("mac", new JSONData(GameDataManager.macaddr));
        return msgData;
    }

    /// <summary>
    /// Sends the entered code and the mac. When the platform SDK reports at least one platform
    /// login, hasPlatAcc is true and the platform code (1 for Android builds, otherwise 2) and
    /// platform id follow; with zero logins only hasPlatAcc false is added.
    /// </summary>
    JSONClass CustructActiveUserCode(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("code", new JSONData(transData.extendSFiled));
        msgData.Add("mac", new JSONData(GameDataManager.macaddr));
        if (GameSDKManager.GetInstance().GetPlatLoginTimes() >= 1)
        {
            msgData.Add("hasPlatAcc", new JSONData(true));
            int type = 2;
            if (GameConfig.platformType == PlatformType.andirodDebug || GameConfig.platformType == PlatformType.andirodRelease)
            {
                type = 1;
            }
            msgData.Add("platform", new JSONData(type));
            msgData.Add("platid", new JSONData(GameSDKManager.s_instance.GetGameSelfInfo().id));
        }
        else
        {
            msgData.Add("hasPlatAcc", new JSONData(false));
        }

        return msgData;
    }

    /// <summary>
    /// Binds the current account to the platform identity, using the same platform code rule as
    /// login.
    /// </summary>
    JSONClass CustructBindPlatAcc()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        int type = 2;
        if (GameConfig.platformType == PlatformType.andirodDebug || GameConfig.platformType == PlatformType.andirodRelease)
        {
            type = 1;
        }
        msgData.Add("platform", new JSONData(type));
        msgData.Add("platid", new JSONData(GameSDKManager.s_instance.GetGameSelfInfo().id));
        return msgData;
    }

    /// <summary>
    /// Fills the common purchase fields into msgData in place, after any iapRec flag the caller
    /// added. Coin, diamond and equips appear only when positive or non-empty; heads is added
    /// unless it equals string.Empty; price and time are always written. The purchase reply
    /// handlers read these same keys back from the request.
    /// </summary>
    void CustructIapBody(TransactonData transData, JSONClass msgData)
    {
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        if (transData.coin > 0)
        {
            msgData.Add("coin", new JSONData(transData.coin));
        }
        if (transData.diamond > 0)
        {
            msgData.Add("diamond", new JSONData(transData.diamond));
        }
        if (transData.equips != null && transData.equips.Count > 0)
        {
            JSONArray equips = new JSONArray();
            for (int i = 0; i < transData.equips.Count; i++)
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(transData.equips[i].equipId));
                equip.Add("count", new JSONData(transData.equips[i].count));
                equips.Add(equip);
            }
            msgData.Add("equips", equips);
        }

        if (transData.heads != string.Empty)
        {
            msgData.Add("heads", new JSONData(transData.heads));
        }
        msgData.Add("price", new JSONData(transData.price));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
    }


    /// <summary>
    /// The pack body carries only nowind and roomin counts, each when positive; the reply handler
    /// adds them with ChangePropOffline and deducts cost.
    /// </summary>
    JSONClass CustructDiamondBuyToolPack(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        if (transData.nowind > 0)
        {
            msgData.Add("nowind", new JSONData(transData.nowind));
        }
        if (transData.roomin > 0)
        {
            msgData.Add("roomin", new JSONData(transData.roomin));
        }
        msgData.Add("cost", new JSONData(transData.cost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Stamina is sent only when positive; cost is always sent and deducted by
    /// DecustructDimondBuyStamina.
    /// </summary>
    JSONClass CustructDiamondStamina(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        if (transData.stamina > 0)
        {
            msgData.Add("stamina", new JSONData(transData.stamina));
        }
        msgData.Add("cost", new JSONData(transData.cost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// heads is sent as given, so it must already be JSON array text: DecustructDiamondBuyHeads
    /// parses it with JSONNode.Parse before unlocking each id.
    /// </summary>
    JSONClass CustructDiamondBuyHeads(TransactonData transData)
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("heads", new JSONData(transData.heads));
        msgData.Add("cost", new JSONData(transData.cost));
        msgData.Add("time", new JSONData(TimeManager.GetInstance().Now().ToString()));
        return msgData;
    }

    /// <summary>
    /// Walks the current award list by index and splits it by type: coin and diamond awards become
    /// top-level fields, and every other award type is treated as an equip with its awardId and
    /// count. The equips array is attached only when at least one such award exists, so a
    /// coins-only chest has no equips key.
    /// </summary>
    void CustructChestBody(JSONClass msgData)
    {
        JSONArray equips = new JSONArray();
        for (int i = 0; i < GameChestDataManager.GetInstance().GetAwardCount(); i++)
        {
            ChestAward chestAward = GameChestDataManager.GetInstance().GetAwardData(i);
            if (chestAward.awType == ChestAwardType.coins)
            {
                msgData.Add("coin", new JSONData(chestAward.count));
            }
            else if (chestAward.awType == ChestAwardType.diamonds)
            {
                msgData.Add("diamond", new JSONData(chestAward.count));
            }
            else
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(chestAward.awardId));
                equip.Add("count", new JSONData(chestAward.count));
                equips.Add(equip);
               
            }
        }

        if (equips.Count > 0)
        {
            msgData.Add("equips", equips);
        }
    }

    /// <summary>
    /// Same type split as CustructChestBody over the same award list.
    /// </summary>
    void CustructSpinBody(JSONClass msgData)
    {
        JSONArray equips = new JSONArray();
        for (int i = 0; i < GameChestDataManager.GetInstance().GetAwardCount(); i++)
        {
            ChestAward chestAward = GameChestDataManager.GetInstance().GetAwardData(i);
            if (chestAward.awType == ChestAwardType.coins)
            {
                msgData.Add("coin", new JSONData(chestAward.count));
            }
            else if (chestAward.awType == ChestAwardType.diamonds)
            {
                msgData.Add("diamond", new JSONData(chestAward.count));
            }
            else
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(chestAward.awardId));
                equip.Add("count", new JSONData(chestAward.count));
                equips.Add(equip);

            }
        }

        if (equips.Count > 0)
        {
            msgData.Add("equips", equips);
        }
    }


    /// <summary>
    /// Describes the player for matchmaking, with the mode sent as its integer value. Classic solo
    /// and rush send curLevel + 1 as the stage while every other mode sends
    /// RoundDataManager.curLevel unchanged; for example classic level index 2 is sent as stage 3.
    /// The win field is 0 when IsAiWin or IsExpectWin returns true and 1 otherwise.
    /// </summary>
    JSONClass CustructMatchPlayer()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("mode", new JSONData((int)GameDataManager.gameMode));
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            msgData.Add("stage", new JSONData(ClassicDataManager.curLevel + 1));
            if (ClassicDentargMatch.GetInstance().IsAiWin())
            {
                msgData.Add("win", new JSONData(0));
            }
            else
            {
                msgData.Add("win", new JSONData(1));
            }
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            msgData.Add("stage", new JSONData(RushDataManager.curLevel + 1));
            if (RushDentargMatch.GetInstance().IsAiWin())
            {
                msgData.Add("win", new JSONData(0));
            }
            else
            {
                msgData.Add("win", new JSONData(1));
            }
        }
        else
        {
            msgData.Add("stage", new JSONData(RoundDataManager.curLevel));
            if (RoundMatchBase.GetInstance().IsExpectWin())
            {
                msgData.Add("win", new JSONData(0));
            }
            else
            {
                msgData.Add("win", new JSONData(1));
            }
        }
        msgData.Add("name", new JSONData(GameDataManager.GetPlayerName()));
        msgData.Add("country", new JSONData(CountryManager.selectIndex));
        msgData.Add("head", new JSONData(HeadManager.selfHead));
        msgData.Add("trophies", new JSONData(GameDataManager.GetMultiTotalTrophy()));
        JSONArray equips = new JSONArray();
        // i runs from 0 to 4, so the current equip of EquipType values 1 to 5 is read, five ids in
        // all, and the list is serialized to text.
        for (int i = 0; i <= 4; i++)
        {
            equips.Add(new JSONData(EquipDataManager.GetCurEquipData((EquipType)(i + 1)).id));
        }
        msgData.Add("equips ", new JSONData(equips.ToString()));
        return msgData;
    }

    /// <summary>
    /// Reports this week's added winnings with the current week and league number; the reply
    /// handler checks those two values before deciding between the rank-up check and a
    /// finish-league query.
    /// </summary>
    JSONClass CustructUploadWeekWinnings()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("week", new JSONData(LeagueLevDataManager.GetInstance().gameWeek));
        msgData.Add("leagueno", new JSONData(LeagueLevDataManager.GetInstance().leagueno));
        msgData.Add("country", new JSONData(CountryManager.selectIndex));
        msgData.Add("name", new JSONData(GameDataManager.GetPlayerName()));
        msgData.Add("winning", new JSONData(LeagueLevDataManager.GetInstance().playerWeekAdd));
        return msgData;
    }

    /// <summary>
    /// Asks about the previous league week using lastGameWeek and lastLeagueno. It is sent as
    /// "fwlg" from the adjust-time and week-winnings replies when leagueStatus is 1, and its reply
    /// goes to DecustructFinishWeekLeague.
    /// </summary>
    JSONClass CustructQueryHistoryWeekLeague()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("week", new JSONData(LeagueLevDataManager.GetInstance().lastGameWeek));
        msgData.Add("leagueno", new JSONData(LeagueLevDataManager.GetInstance().lastLeagueno));
        return msgData;
    }

    /// <summary>
    /// The rank window bounds are fixed in code; the reply is handed whole to
    /// LeagueLevDataManager.LoadTrophiesRanks.
    /// </summary>
    JSONClass CustructQueryTrophiesRanks()
    {
        JSONClass msgData = new JSONClass();
        msgData.Add("account", new JSONData(NetManager.GetInstance().userAccount));
        msgData.Add("min", new JSONData(0));
        msgData.Add("max", new JSONData(51));
        return msgData;
    }

    /// <summary>
    /// Stores the account in both GameDataManager and NetManager, then sets the game clock from the
    /// "mtime" text parsed with Convert.ToDateTime under the current culture. Text that cannot be
    /// parsed throws FormatException, and the mac check and week check after it do not run.
    /// </summary>
    public void DecustructLogin(JSONClass msgData)
    {
        GameDataManager.account = msgData["account"];
        NetManager.GetInstance().SetAccount(msgData["account"]);
        string dataStr = (string)msgData["mtime"];
        DateTime time = Convert.ToDateTime(dataStr);
        TimeManager.GetInstance().SetGameTimeStamp(TimeManager.ConvertDateTimeToLong(time));
        //check mac
        GameDataManager.CheckNewMac((string)msgData["mac"]);
        LeagueLevDataManager.GetInstance().CheckWeekChange(msgData["week"].AsInt);
    }

    /// <summary>
    /// The reply body is ignored; any reply to account creation leads to NetManager.CreateAccout.
    /// </summary>
    public void DecustructCreateAccount(JSONClass msgData)
    {
        NetManager.GetInstance().CreateAccout();
    }
    /// <summary>
    /// Overwrites currencies, exp, level and stamina with the server's values unconditionally. The
    /// three prop counts are replaced only when propsOfflineChanged is 0, so counts changed locally
    /// since the last sync are kept. iapTotal is read as a float, matching AddIapCount's float
    /// price.
    /// </summary>
    public void DecustructQueryAccout(JSONClass msgData)
    {

        GameDataManager.SetGold(msgData["coin"].AsInt);
        GameDataManager.SetDiamond(msgData["diamond"].AsInt);
        GameDataManager.SetExp(msgData["exp"].AsInt);
        GameDataManager.SetLev(msgData["level"].AsInt);
        GameDataManager.SetStamina(msgData["stamina"].AsInt);
        if (GameDataManager.propsOfflineChanged == 0)
        {
            GameDataManager.SetProp(GamePropType.nowind, msgData["nowind"].AsInt);
            GameDataManager.SetProp(GamePropType.roomin, msgData["roomin"].AsInt);
            GameDataManager.SetProp(GamePropType.bullseye, msgData["bullseye"].AsInt);
        }
        GameSDKManager.GetInstance().GetIapIns().SetIapAddCount(msgData["iapTotal"].AsFloat);
        LeagueLevDataManager.GetInstance().SetPlayerLeagueLev(msgData["leagueLev"].AsInt);
    }

    /// <summary>
    /// A reply without a version is ignored. If the local version is higher the reply is dropped
    /// with a warning; otherwise, equal versions included, the server version is adopted and its
    /// level list replaces the local one. For example local 4 and server 4 applies the list, local
    /// 5 and server 4 does not. achievelevs arrives as text and is parsed back into an array.
    /// </summary>
    public void DecustructQueryAchieve(JSONClass msgData)
    {
        if (msgData["version"] == null)
        {
            return;
        }
        if (AchievementDataManager.achieveVersion > msgData["version"].AsInt)
        {
            Debug.LogWarning("local achieve is new than server!");
            return;
        }
        else
        {
            AchievementDataManager.SetAchieveVersion(msgData["version"].AsInt);
        }
        List<int> levs = new List<int>();
        JSONNode ids = JSONNode.Parse(msgData["achievelevs"]);
        for (int i = 0; i < ids.Count; i++)
        {
            levs.Add(ids[i].AsInt);
        }
        AchievementDataManager.SetCompleteLevs(levs);
    }

    /// <summary>
    /// Same version rule as achievements, without the missing-version check. Trophies and lock
    /// status are each applied only when their text is present and non-empty, so one reply may
    /// update one list and leave the other untouched.
    /// </summary>
    public void DecustructQueryTrophies(JSONClass msgData)
    {
        if (GameDataManager.leagueVersion > msgData["version"].AsInt)
        {
            Debug.LogWarning("local Trophoes is new than server!");
            return;
        }
        else
        {
            GameDataManager.SetLeagueVersion(msgData["version"].AsInt);
        }
        if (msgData["trophies"] != null && msgData["trophies"] != string.Empty)
        {
            List<int> trophies = new List<int>();
            JSONNode ids = JSONNode.Parse(msgData["trophies"]);
            for (int i = 0; i < ids.Count; i++)
            {
                trophies.Add(ids[i].AsInt);
            }
            GameDataManager.SetMultiTrophy(trophies);
        }
        if (msgData["lockstatus"] != null && msgData["lockstatus"] != string.Empty)
        {
            List<int> lockStatus = new List<int>();
            JSONNode allStatus = JSONNode.Parse(msgData["lockstatus"]);
            for (int i = 0; i < allStatus.Count; i++)
            {
                lockStatus.Add(allStatus[i].AsInt);
            }
            GameDataManager.SetMultiUnlockStatus(lockStatus);
        }
    }

    /// <summary>
    /// Each of equipcounts and equiplevs, when present and non-empty, is copied in index order into
    /// a list for EquipDataManager; equipIds is not read, so position in each list identifies the
    /// equip.
    /// </summary>
    public void DecustructQueryAllEquips(JSONClass msgData)
    {
        if (msgData["equipcounts"] != null && msgData["equipcounts"] != string.Empty)
        {
            List<int> equips = new List<int>();
            JSONNode ids = msgData["equipcounts"];
            for (int i = 0; i < ids.Count; i++)
            {
                equips.Add(ids[i].AsInt);
            }
            EquipDataManager.SetEquipCardCount(equips);
        }
        if (msgData["equiplevs"] != null && msgData["equiplevs"] != string.Empty)
        {
            List<int> levs = new List<int>();
            JSONNode ids = msgData["equiplevs"];
            for (int i = 0; i < ids.Count; i++)
            {
                levs.Add(ids[i].AsInt);
            }
            EquipDataManager.SetEquipLevs(levs);
        }
    }

    /// <summary>
    /// Applies purchase flags only when the server version is strictly newer: equal or older
    /// versions are skipped with a warning and a missing version is logged as an error. For example
    /// local 3 and server 3 change nothing, while server 4 replaces every flag and the ad status.
    /// </summary>
    void DecustructQueryIapRec(JSONClass msgData)
    {
        if (msgData["version"] == null)
        {
            Debug.LogError("iap rec version should not be null!");
            return;
        }
        if (msgData["version"].AsInt <= GameSDKManager.GetInstance().GetIapIns().iapRecVersion)
        {
            Debug.LogWarning("server iap rec not changed!");
            return;
        }
        GameSDKManager.GetInstance().GetIapIns().SetIapRecVersion(msgData["version"].AsInt);
        GameSDKManager.GetInstance().GetIapIns().SetFirstPurchaseStatus(msgData["first"].AsInt);
        GameSDKManager.GetInstance().GetIapIns().SetMultiEpicStatus(msgData["mepic"].AsInt);
        GameSDKManager.GetInstance().GetIapIns().SetTrainEpicStatus(msgData["tepic"].AsInt);
        GameSDKManager.GetInstance().GetIapIns().SetUnlimitedEngergyStatus(msgData["stamina"].AsInt);
        GameSDKManager.GetInstance().GetIapIns().SetDoubleRewardEngergy(msgData["dblreward"].AsInt);
        GameSDKManager.GetInstance().GetIapIns().SetMagicHeadStatus(msgData["headgift"].AsInt);
        GameDataManager.SetAdvStatus(msgData["rmadv"].AsInt);
        List<int> stages = new List<int>();
        // Builds GetMultiTrophyCount() - 1 stage entries named from stage2 upward; with 8 trophies
        // that is stage2 to stage8. A missing key becomes waitSale, so the list always has that
        // many entries in stage order.
        for (int i = 0; i < GameDataManager.GetMultiTrophyCount() - 1; i++)
        {
            string name = "stage" + (i + 2);
            if (msgData[name] != null)
            {
                stages.Add(msgData[name].AsInt);
            }
            else
            {
                stages.Add((int)IapSaleStatus.waitSale);
            }
        }
        GameSDKManager.GetInstance().GetIapIns().SetMultiStageListStatus(stages);
    }

    /// <summary>
    /// Applies only when the server train version is strictly newer than the local one; a missing
    /// version is ignored with a warning, and equal versions are skipped as well.
    /// </summary>
    public void DecustructQueryTrainRec(JSONClass msgData)
    {
        if (msgData["trainsver"] == null)
        {
            Debug.LogWarning("server version is null!");
            return;
        }
        if (msgData["trainsver"].AsInt <= GameDataManager.trainVersion)
        {
            Debug.LogWarning("local train version is new than server!");
            return;
        }
        // perfRecv is applied only when present and nonzero, so a zero from the server leaves the
        // local count as it is.
        if (msgData["perfRecv"] != null && msgData["perfRecv"].AsInt != 0)
        {
            GameDataManager.SetTrainPerfRecv(msgData["perfRecv"].AsInt);
        }
        GameDataManager.SetTrainBestScore(msgData["trainscore"].AsInt);
        // The unlocked level is taken from the server unless the server sends exactly 360 while
        // the local value is above 360. Examples: server 360, local 400 keeps 400; server 360,
        // local 300 sets 360; server 200, local 400 sets 200.
        if (msgData["newlev"].AsInt != 360 || GameDataManager.GetUnlockTrainLev() <= 360)
        {
            GameDataManager.SetUnlockTrainLev(msgData["newlev"].AsInt);
        }
        // stars arrives as the text written by CustructUpdateTrainRec and is parsed back into an
        // array for SetAllTrainStar.
        JSONNode rec = JSONNode.Parse(msgData["stars"]);
        GameDataManager.SetAllTrainStar(rec);
    }

    /// <summary>
    /// Ignored when the version is missing, older than the local head version, or the owned list is
    /// missing or empty; equal versions pass. Listed heads are unlocked one by one and none is
    /// locked, so a head unlocked locally but absent from the server list stays unlocked. The
    /// version is stored only after every unlock.
    /// </summary>
    public void DecustructQueryHead(JSONClass msgData)
    {
        if (msgData["version"] == null)
        {
            return;
        }
        if (msgData["version"].AsInt < HeadManager.headVersion)
        {
            return;
        }
        if (msgData["owned"] == null || msgData["owned"] == string.Empty)
        {
            return;
        }
        JSONNode ids = JSONNode.Parse(msgData["owned"]);
        for (int i = 0; i < ids.Count; i++)
        {
            HeadManager.UnlockHead(ids[i].AsInt);
        }
        HeadManager.SetHeadVersion(msgData["version"].AsInt);
    }

    /// <summary>
    /// If the reply lacks winnings, the local winGold is inserted into the reply so the write below
    /// stores the current value back; the other statistics have no such default and are written
    /// from whatever the reply holds.
    /// </summary>
    void DecustructQueryUserStat(JSONClass msgData)
    {
        if (msgData["winnings"] == null)
        {
            msgData.Add("winnings", new JSONData(GameDataManager.winGold));
        }

        GameDataManager.SetStaticData(GameStasticsType.winTotalGold, msgData["winnings"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.classicWinGold, msgData["clswinnings"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.timeWinGold, msgData["rshwinnings"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.roundWinGold, msgData["rndwinnings"].AsInt);

        GameDataManager.SetStaticData(GameStasticsType.classicWin, msgData["classicWin"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.rushsWin, msgData["rushWin"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.roundWin, msgData["roundWin"].AsInt);

        GameDataManager.SetStaticData(GameStasticsType.classicRecord, msgData["classicCount"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.rushRecord, msgData["rushCount"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.roundRecord, msgData["roundCount"].AsInt);

        GameDataManager.SetBestWinSteak(msgData["bestwinsteak"].AsInt);
        GameDataManager.SetStaticData(GameStasticsType.hitEyeCounts, msgData["bulleye"].AsInt);
    }

    /// <summary>
    /// Resets the game clock from "stime", then runs the week check. leagueStatus is read after
    /// CheckWeekChange, so it reflects whatever that check left; when it is 1 a "fwlg" request is
    /// sent with null payload arguments and 20f last, and its reply reaches
    /// DecustructFinishWeekLeague.
    /// </summary>
    public void DecustructAdjustTime(JSONClass msgData)
    {
        string dataStr = (string)msgData["stime"];
        DateTime time = Convert.ToDateTime(dataStr);
        TimeManager.GetInstance().SetGameTimeStamp(TimeManager.ConvertDateTimeToLong(time));
        LeagueLevDataManager.GetInstance().CheckWeekChange(msgData["week"].AsInt);
        //league end query
        if (LeagueLevDataManager.GetInstance().leagueStatus == 1)
        {
            NetManager.GetInstance().SendMsgToWs("fwlg", null, null, 20f);
        }
    }

    /// <summary>
    /// Stores the server's game version for comparison elsewhere; nothing is compared here.
    /// </summary>
    public void DecustructCheckGameVersion(JSONClass msgData)
    {
        GameDataManager.newGameVersion = msgData["gameversion"].AsInt;
    }

    /// <summary>
    /// Every chest reply starts with ReceiveChestAward to grant the awards the request listed; the
    /// handlers differ only in the bookkeeping that follows, here marking the sign chest received.
    /// </summary>
    public void DecustructRewardFreeChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
        GameChestDataManager.GetInstance().ReceiveSignChest();
    }

    /// <summary>
    /// After the award, one free spin is consumed through UsFreeSpin.
    /// </summary>
    public void DecustructRewardFreeSpinChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
        LucySpinDataManager.GetInstance().UsFreeSpin();
    }

    /// <summary>
    /// Consumes a spin and starts the video cooldown; SetFristSpin runs only when isFirstSpin is 1,
    /// so it fires once.
    /// </summary>
    public void DecustructRewardVideoSpinChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
        LucySpinDataManager.GetInstance().UsFreeSpin();
        LucySpinDataManager.GetInstance().SetVideoCd();
        if (LucySpinDataManager.GetInstance().isFirstSpin == 1)
        {
            LucySpinDataManager.GetInstance().SetFristSpin();
        }
    }

    /// <summary>
    /// Applies each reward key only when present in the request, matching the positive-only fields
    /// CustructDiamondSpinChest writes, then always deducts GameConfig.spanCost. Stamina goes
    /// through ChangeStrenthOnline and the prop through ChangeProp with propId cast to
    /// GamePropType. For example diamond 10 with a spin cost of 30 changes diamonds by -20 overall.
    /// </summary>
    public void DecustructDiamondSpin(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        if (msgData["equips"] != null)
        {
            for (int i = 0; i < msgData["equips"].Count; i++)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][i]["equipId"].AsInt, msgData["equips"][i]["count"].AsInt);
            }
        }
        if (msgData["stamina"] != null)
        {
            GameDataManager.ChangeStrenthOnline(msgData["stamina"].AsInt);
        }
        if (msgData["propId"] != null)
        {
            GameDataManager.ChangeProp((GamePropType)msgData["propId"].AsInt, msgData["propCount"].AsInt);
        }
        GameDataManager.ChangeDiamond(-GameConfig.spanCost);
    }

    /// <summary>
    /// Requires a non-empty equips list with a non-empty first entry; only that first equip is
    /// granted and cost deducted. Otherwise an error is logged and neither equips nor diamonds
    /// change.
    /// </summary>
    public void DecustructDiamondBuyEquip(JSONClass msgData)
    {
        if (msgData["equips"] != null && msgData["equips"] != string.Empty)
        {
            if (msgData["equips"][0] != null && msgData["equips"][0] != string.Empty)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][0]["equipId"].AsInt, msgData["equips"][0]["count"].AsInt);
                GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
                return;
            }
        }
        Debug.LogError("not found equip info");
    }

    /// <summary>
    /// Gold and diamond changes are each applied only when their key is present in the request.
    /// </summary>
    public void DecustructDimondBuyCoin(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["cost"] != null)
        {
            GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
        }
    }

    /// <summary>
    /// Same currency changes as the coin purchase, followed by marking the stage fee offer sold,
    /// which happens even when coin or cost is missing.
    /// </summary>
    public void DecustructDimondBuyEnter(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["cost"] != null)
        {
            GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
        }
        PopDataManager.GetInstance().SetStageFeeOfferFeeSaled();
    }

    /// <summary>
    /// Stamina is added through ChangeStrenth, not the online variant the spin handler uses; cost
    /// is deducted only when present.
    /// </summary>
    public void DecustructDimondBuyStamina(JSONClass msgData)
    {
        if (msgData["stamina"] != null)
        {
            GameDataManager.ChangeStrenth(msgData["stamina"].AsInt);
        }
        if (msgData["cost"] != null)
        {
            GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
        }
    }

    /// <summary>
    /// Grants optional coin, diamond and equips, then deducts cost unconditionally, so a chest that
    /// included diamonds nets diamond minus cost.
    /// </summary>
    public void DecustructDiamondChest(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        if (msgData["equips"] != null)
        {
            for (int i = 0; i < msgData["equips"].Count; i++)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][i]["equipId"].AsInt, msgData["equips"][i]["count"].AsInt);
            }
        }
        GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
    }

    /// <summary>
    /// Props are added through ChangePropOffline, each only when present; cost is deducted
    /// unconditionally.
    /// </summary>
    public void DecustructDiamondBuyToolPack(JSONClass msgData)
    {
        if (msgData["nowind"] != null)
        {
            GameDataManager.ChangePropOffline(GamePropType.nowind, msgData["nowind"].AsInt);
        }
        if (msgData["roomin"] != null)
        {
            GameDataManager.ChangePropOffline(GamePropType.roomin, msgData["roomin"].AsInt);
        }
        GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
    }

    /// <summary>
    /// heads is parsed from its request text and each id unlocked before the cost is deducted.
    /// </summary>
    public void DecustructDiamondBuyHeads(JSONClass msgData)
    {
        JSONNode ids = JSONNode.Parse(msgData["heads"]);
        for (int i = 0; i < ids.Count; i++)
        {
            HeadManager.UnlockHead(ids[i].AsInt);
        }
        GameDataManager.ChangeDiamond(-msgData["cost"].AsInt);
    }

    /// <summary>
    /// After the award, the ad gift is marked received.
    /// </summary>
    public void DecustructRewardVideoChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
        AdvGiftDataManager.GetInstance().ReceiveGift();
    }

    /// <summary>
    /// After the award: marks the chest of the current train level open, adds 1 to the
    /// training-chest daily task, increments the train chest count and submits the train score, in
    /// that order.
    /// </summary>
    public void DecustructRewardTrainChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
        GameDataManager.SetTrainChestOpen(GameDataManager.curTrainLevel);
        DailyDataManager.AddCompPercetCount(TaskType.trainningChest, 1);
        GameChestDataManager.GetInstance().AddTrainChestCount();
        GameDataManager.SumbitTrainGGPScore();
    }

    /// <summary>
    /// After the award, the received performance chest count is incremented, the value sent as
    /// perfRecv in train updates.
    /// </summary>
    public void DecustructTrainPerfChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
        GameDataManager.AddTrainPerfRecv();
    }

    public void DecustructDailyChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
    }

    public void DecustructVideoDoubleChest(JSONClass msgData)
    {
        GameChestDataManager.GetInstance().ReceiveChestAward();
    }

    public void DecustructUpdateAccount(JSONClass msgData)
    {
    }

    /// <summary>
    /// Only the diamond amount is applied for id1 to id6; coin and equips in the request are not
    /// read. The price is added to the purchase total as a float.
    /// </summary>
    public void DecustructIapDiamond(JSONClass msgData)
    {
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Grants optional coin, diamond and equips, marks the first-purchase offer sold, then adds the
    /// price to the purchase total.
    /// </summary>
    public void DecustructIapFirst(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        if (msgData["equips"] != null)
        {
            for (int i = 0; i < msgData["equips"].Count; i++)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][i]["equipId"].AsInt, msgData["equips"][i]["count"].AsInt);
            }
        }
        GameSDKManager.GetInstance().GetIapIns().SaleFirstPurchase();
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Only removes ads; this handler adds no price to the purchase total.
    /// </summary>
    public void DecustructIapRmadv(JSONClass msgData)
    {
        GameDataManager.RemoveAdv();
    }

    public void DecustructIapUnlimitStamina(JSONClass msgData)
    {
        GameSDKManager.GetInstance().GetIapIns().SaleUnlimitedEngergy();
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    public void DecustructIapDoubleReward(JSONClass msgData)
    {
        GameSDKManager.GetInstance().GetIapIns().SaleDoubleReward();
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Grants optional coin and diamond, parses heads as array text and unlocks each id, marks the
    /// head gift sold and adds the price.
    /// </summary>
    public void DecustructHeadPack(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        JSONNode ids = JSONNode.Parse(msgData["heads"]);
        for (int i = 0; i < ids.Count; i++)
        {
            HeadManager.UnlockHead(ids[i].AsInt);
        }
        GameSDKManager.GetInstance().GetIapIns().SaleMagicHeadGift();
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Same grant steps as the first-purchase handler, then marks the multi epic gift sold and adds
    /// the price.
    /// </summary>
    public void DecustructIapMultiEpic(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        if (msgData["equips"] != null)
        {
            for (int i = 0; i < msgData["equips"].Count; i++)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][i]["equipId"].AsInt, msgData["equips"][i]["count"].AsInt);
            }
        }
        GameSDKManager.GetInstance().GetIapIns().SaleMultiEpicGift();
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Same grant steps, then marks the train epic gift sold and adds the price.
    /// </summary>
    public void DecustructIapTrainEpic(JSONClass msgData)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        if (msgData["equips"] != null)
        {
            for (int i = 0; i < msgData["equips"].Count; i++)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][i]["equipId"].AsInt, msgData["equips"][i]["count"].AsInt);
            }
        }
        GameSDKManager.GetInstance().GetIapIns().SaleTrainEpicGift();
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Same grant steps, then marks the given stage gift (2 to 8) sold and adds the price.
    /// </summary>
    public void DecustructIapStage(JSONClass msgData, int stage)
    {
        if (msgData["coin"] != null)
        {
            GameDataManager.ChangeGold(msgData["coin"].AsInt);
        }
        if (msgData["diamond"] != null)
        {
            GameDataManager.ChangeDiamond(msgData["diamond"].AsInt);
        }
        if (msgData["equips"] != null)
        {
            for (int i = 0; i < msgData["equips"].Count; i++)
            {
                EquipDataManager.ObtainEquip(msgData["equips"][i]["equipId"].AsInt, msgData["equips"][i]["count"].AsInt);
            }
        }
        GameSDKManager.GetInstance().GetIapIns().SaleStageGift(stage);
        GameSDKManager.GetInstance().GetIapIns().AddIapCount(msgData["price"].AsFloat);
    }

    /// <summary>
    /// Builds a standalone chest payload with the same type split as CustructChestBody. The loop
    /// count comes from chestAwards.Count while each award is read by position from
    /// GameChestDataManager, so the two must hold the same awards in the same order.
    /// </summary>
    public JSONClass CustructChestData(List<ChestAward> chestAwards)
    {
        JSONClass msgData = new JSONClass();
        JSONArray equips = new JSONArray();
        for (int i = 0; i < chestAwards.Count; i++)
        {
            ChestAward chestAward = GameChestDataManager.GetInstance().GetAwardData(i);
            if (chestAward.awType == ChestAwardType.coins)
            {
                msgData.Add("coin", new JSONData(chestAward.count));
            }
            else if (chestAward.awType == ChestAwardType.diamonds)
            {
                msgData.Add("diamond", new JSONData(chestAward.count));
            }
            else
            {
                JSONClass equip = new JSONClass();
                equip.Add("equipId", new JSONData(chestAward.awardId));
                equip.Add("count", new JSONData(chestAward.count));
                equips.Add(equip);

            }
        }
        if (equips.Count > 0)
        {
            msgData.Add("equips", equips);
        }
        return msgData;
    }

    /// <summary>
    /// Logs a warning when the player list is missing, empty or "{}", then picks the first row
    /// whose account differs from the local account; for rows [self, other] that is index 1. If
    /// every row is the local player, it warns and returns; otherwise that row is passed to
    /// OnlineMatchOnePlayer.
    /// </summary>
    public void DecustructMatchPlayer(JSONClass msgData)
    {
        if (msgData["playsers"] == null || msgData["playsers"] == string.Empty || msgData["playsers"] == "{}")
        {
            Debug.LogWarning("DecustructMatchPlayer failed: msgdata is null");
        }
        int index = -1;
        JSONNode rows = msgData["playsers"];
        for (int i = 0; i < rows.Count; i++)
        {
            string account = (string)rows[i]["account"];
            if (account != NetManager.GetInstance().userAccount)
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            Debug.LogWarning("DecustructMatchPlayer failed: not have other");
            return;
        }
        GameSDKManager.GetInstance().OnlineMatchOnePlayer(rows[index]);
    }

    /// <summary>
    /// Updates the week and league number first, then branches on leagueStatus: 0 runs the rank-up
    /// check with the reply, 1 sends "fwlg" to fetch the finished week, and any other value does
    /// nothing further.
    /// </summary>
    public void DecustructUploadWeekWinnings(JSONClass msgData)
    {
        LeagueLevDataManager.GetInstance().CheckWeekLeagueNo(msgData["week"].AsInt, msgData["leagueno"].AsInt);
        //up pass
        if (LeagueLevDataManager.GetInstance().leagueStatus == 0)
        {
            LeagueLevDataManager.GetInstance().CheckRankup(msgData);
        }
        else if (LeagueLevDataManager.GetInstance().leagueStatus == 1)
        {
            NetManager.GetInstance().SendMsgToWs("fwlg", null, null, 20f);
        }
    }
    /// <summary>
    /// Acts only while leagueStatus is 1: the rank-up check runs on the reply before FinishLeague
    /// closes the week.
    /// </summary>
    public void DecustructFinishWeekLeague(JSONClass msgData)
    {
        if (LeagueLevDataManager.GetInstance().leagueStatus == 1)
        {
            LeagueLevDataManager.GetInstance().CheckRankup(msgData);
            LeagueLevDataManager.GetInstance().FinishLeague();
        }
    }

    /// <summary>
    /// Loads the rank list from the reply, then records the update time.
    /// </summary>
    public void DecustructQueryTrophiesRanks(JSONClass msgData)
    {
        LeagueLevDataManager.GetInstance().LoadTrophiesRanks(msgData);
        LeagueLevDataManager.GetInstance().UpdateTrophiesRankTime();
    }
}
