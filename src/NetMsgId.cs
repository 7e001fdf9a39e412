/// <summary>
/// Holds the string codes that identify network messages. They are grouped under comments into
/// account queries and updates, currency and item saves, chest and video rewards, diamond
/// purchases, in-app purchase products, multiplayer matching and league handling. Each code is a
/// public const string, so C# compiles its literal into every calling assembly. Changing a value
/// therefore means rebuilding those callers, or the old and new codes will disagree at runtime.
/// Most codes are three lowercase characters, but the league section uses four, such as qatr and
/// fwlg, so no caller should assume a fixed length. The class only stores these codes and does not
/// validate or convert them.
/// </summary>
public static class NetMsgId
{
    //上线登录
    public const string playerLogin = "lgn";
    //创建玩家账户
    public const string createAccount = "cac";
    //查询帐号信息
    public const string queryAccout = "qac";
    //查询训练记录
    public const string queryTrainRec = "qtr";
    //查询玩家头像
    public const string queryHead = "qhd";
    //查询成就列表
    public const string queryAchieve = "qav";
    //查询奖杯
    public const string queryTrophies = "qtp";
    //查询装备信息
    public const string queryAllEquips = "qes";
    //查询支付纪录
    public const string queryIapRec = "qir";
    //查询比赛统计
    public const string queryUserStats = "qus";
    //更新账户信息
    public const string updateUserAccount = "uac";
    //更新训练纪录信息
    public const string updateTrainRec = "utr";
    //更新头像信息
    public const string updateUserHead = "uuh";
    //更新成就信息
    public const string updateUserAchieve = "uua";
    //更新奖杯信息
    public const string updateUserTrophies = "utp";
    //更新装备信息
    public const string updateUserAllEquips = "uae";
    //玩家充值记录更新
    public const string updateIapRec = "uir";
    //更新用户的游戏统计数据
    public const string updateUserStats = "uus";
    //检查是否用户的账户已经存在
    public const string checkAccountExist = "fac";
    //保存金币
    public const string saveGold = "sgd";
    //保存钻石
    public const string saveDimond = "sdm";
    //保存体力
    public const string saveStamina = "ssm";
    //保存道具
    public const string saveProps = "spr";
    //（仅服务端接口）更新玩家等级
    public const string updateLev = "ulv";
    //更新道具
    public const string updateUserProps = "upr";
    //更新充值记录且自动增加所有相关物品
    public const string updateIapAdd = "uia";
    //更新玩家联赛等级
    public const string updateLeagueLev = "ull";
    //更新玩家单个装备
    public const string updateUserOneEquip = "uoe";
    //验证账户有效性
    public const string checkAccountValid = "cav";
    //更换账户
    public const string changeAccount = "gac";
    //纪录平台账号
    public const string bindPlatAccount = "bpa";
    //主动激活账户
    public const string activeAccCode = "acd";
    //调整服务器时间
    public const string adjustServerTime = "ast";
    //查询服务器状态
    public const string queryServerStatus = "qss";
    //解决服务器hangbloking
    public const string releaseHBBlock = "rhb";
    //检查游戏是否有效
    public const string checkGameVersion = "cgv";
    //领取免费宝箱
    public const string rewardFreeChest = "rfc";
    //视频翻倍宝箱
    public const string videoDoubleChest = "vdc";
    //看视频领取宝箱
    public const string videoForChest = "vfc";
    //领取每日宝箱
    public const string dailyChest = "rdc";
    //训练地颁发阶段宝箱
    public const string rewardTrainChest = "rtc";
    //奖励单抽卡宝箱
    public const string rewardSpinChest = "rsc";
    //视频抽卡
    public const string videoSpinChest = "vsc";
    //领取不了宝箱钻石时时判断余量
    public const string dimondPurchaseTest = "dpt";
    //内购结算前再次验证是否合法
    public const string iapPurchaseTest = "ipt";


    //转盘
    public const string dimondSpin = "ipt";
    //钻石兑换转盘
    public const string diamondSpinTrans = "dsp";
    //钻石购买商品
    public const string diamonsBuyEquip = "dbe";
    //钻石购买金币
    public const string diamonsBuyCoin = "dbc";
    //钻石购买宝箱
    public const string diamonsBuyChest = "dbb";
    //钻石购买工具包
    public const string diamonsBuyToolPack = "dbt";
    //钻石购买头像
    public const string diamonsBuyHead = "dbh";
    //钻石购买打开游戏
    public const string diamonsBuyEnter = "dbn";
    //钻石购买体力
    public const string diamonsBuyStamina = "dbs";

    //视频领取训练完美宝箱
    public const string rewardTrainPerfChest = "tpc";


    //充值给秒的道具礼包1-6
    public const string iapDimondOne = "id1";
    /// <summary>
    /// The digit at the end of each code matches the ordinal in the member name, so iapDimondTow is
    /// id2 and iapDimondSix is id6.
    /// </summary>
    public const string iapDimondTow = "id2";
    public const string iapDimondThree = "id3";
    public const string iapDimondFour = "id4";
    public const string iapDimondFive = "id5";
    /// <summary>
    /// id6 ends this run, and the next constant, iapFirst, goes back to a letters-only code.
    /// </summary>
    public const string iapDimondSix = "id6";
    //首次充值礼包
    public const string iapFirst = "ifs";

    //多人快速获取史诗
    public const string iapMultiEpic = "ime";
    //训练快速获取史诗
    public const string iapTrainEpic = "ite";

    //划分关卡2-8
    public const string iapStage2 = "is2";
    /// <summary>
    /// Each stage code ends in its stage number, from iapStage3 as is3 up to iapStage8 as is8,
    /// following iapStage2 as is2 above.
    /// </summary>
    public const string iapStage3 = "is3";
    public const string iapStage4 = "is4";
    public const string iapStage5 = "is5";
    public const string iapStage6 = "is6";
    public const string iapStage7 = "is7";
    /// <summary>
    /// is8 closes the stage run, and the purchase codes after it go back to letters only.
    /// </summary>
    public const string iapStage8 = "is8";
    //移除广告
    public const string iapRemoveAdv = "ira";
    //体力无上限
    public const string iapNoLimitStamina = "ius";
    //双倍奖励
    public const string iapDoubleReward = "idr";
    //玩家头像包
    public const string iapHeadPack = "ihp";



    //多人匹配─────────────────────────────────────────────────────────────────────────────────────────
    //匹配一个对手 
    public const string matchPlayer = "mcp";
    //取消匹配
    public const string cancelMatch = "cmc";
    //服务器匹配成功
    public const string matchSame = "mcs";



    //联赛框架───────────────────────────────────────────────────────────────────────────────────
    //查询周联赛信息
    public const string queryWeekLeague = "qwl";
    //更新战绩信息
    public const string updateMemWinning = "umw";
    //查询奖杯排名
    public const string qeuryTrophiesRanks = "qatr";

    //同步玩家的周成绩
    public const string uploadWeekWinnings = "upwn";


    //服务器自动向数据库完成周排名奖励
    public const string finishWeekLeague = "fwlg";
    //查询历史联赛经纪
    public const string queryHistoryLeague = "qhlg";
}
