using UnityEngine;

/// <summary>
/// Every field is public static and mutable. A runtime assignment changes the value for every
/// reader in every scene until the app restarts, and Unity does not serialize statics, so none of
/// these values can be set in the Inspector.
/// </summary>
public class GameConfig : MonoBehaviour
{
	/// <summary>
	/// 存放游戏数据的版本 
	/// 部分更新游戏时不需要更新  仅当游戏的存储结构需要进行改变时需要更新版本  同时需要考虑数据兼容与数据清理
	/// </summary>
	public static int dataVersion = 1;  
	
	/// <summary>
	/// Written as month/day/year with a 12-hour clock and AM/PM. Keep the same layout when editing,
	/// since a day-first or 24-hour value would read differently.
	/// </summary>
	public static string gameStartTime = "4/8/2018 8:00:00 PM"; //活动开启时间
	/// <summary>
	/// Same month/day/year, 12-hour AM/PM layout as gameStartTime.
	/// </summary>
	public static string leagueFirstFinishTime = "7/10/2018 11:00:00 AM" ;  //比赛时间公布前的冲级天数
    //游戏名字
	public static string gameName = "Archery0801";

	/// <summary>
	/// 场景名称
	/// </summary>
	public static string[] senceName = new string[] { "Spring Park", "Carnie", "Taining Center", "Seabeach", "Archery Club", "Battlefield", "Maple Grove", "Ice Castle","Summer Flowers" };
	/// <summary>
	/// This array pairs with senceName by position. Keep the same nine scenes in the same order, so
	/// the same index names the same scene in every language.
	/// </summary>
	public static string[] cnSenceName = new string[] { "富士春园", "游乐夜城", "训练中心", "阳光海滩", "射箭俱乐部", "荒野猎场", "秋之郊外", "冰雪古堡", "花海夏园" };
	/// <summary>
	/// Traditional Chinese names, paired with senceName and cnSenceName by position. Adding or
	/// removing a scene means editing all three arrays together.
	/// </summary>
	public static string[] tcnSenceName = new string[] { "富士春園", "遊樂夜城", "訓練中心", "陽光海灘", "射箭俱樂部", "荒野獵場", "秋之郊外", "冰雪古堡", "花海夏園" };
	//分辨率常量
	public static Vector2 designResolution = new Vector2 (640, 1136);

	/// <summary>
	/// 每隔一段时间调整时间
	/// </summary>
	public static float adjustTimeInterval = 60;   

	/// <summary>
	/// 射击镜头的视角
	/// </summary>
	public static float viewOfShootCamare = 60;   

	/// <summary>
	/// 射击时镜头的视角
	/// </summary>
	public static float aimViewOfShootCamare = 40;

	/// <summary>
	/// 镜头能推过去的最远视角
	/// </summary>
	public static float maxAimView = 20;

	/// <summary>
	/// 经典赛的起点
	/// </summary>
	public static Vector3 ClassicStartPos = new Vector3(-3.5f, 1.759471f, 5);

	/// <summary>
	/// 多人的赛道的起点
	/// </summary>
	public static Vector3 SingelModeStartPos = new Vector3(-4, 3, 25);
	/// <summary>
	/// 多人比赛的起点
	/// </summary>
	public static Vector3 RoundStartPos = new Vector3(-3.5f, 1.68f, 15);

	/// <summary>
	/// 转身的时间
	/// </summary>
	public static float timeTurnToPlayer = 2;

	/// <summary>
	/// 经典赛查看其他箭的偏移
	/// </summary>
	public static Vector3 ClassicViewOtherOffset = new Vector3(-0.03f, 0.02f, 0f);
	/// <summary>
	/// 比赛场的转身偏移
	/// </summary>
	public static Vector3 RoundViewOtherOffset = new Vector3(-0.03f, 0.02f, 0f);
	
	/// <summary>
	/// 等待别人射击最大时间
	/// </summary>
	public static float otherMaxAimTime = 5;
	/// <summary>
	/// 等待别人射击最短时间
	/// </summary>
	public static float otherMinAimTime = 2;//也就是空弦弓时间

	/// <summary>
	/// 瞄准剩余时间提示的时间
	/// </summary>
	public static float aimTimeOutPromptTime = 2;

	/// <summary>
	/// 比赛的射箭结束后等待力量的时间  
	/// </summary>
	public static float shootForestTime = 0.05f;



	/// <summary>
	/// 最大风力时的随机的角度
	/// </summary>
	public static float maxWindEulerAngle = 45;

	/// <summary>
	/// 最小的弓与弓靶之间距离
	/// </summary>
	public static float minTargetDist = 9;

	/// <summary>
	/// 箭飞行时间，飞行时间不受距离影响
	/// </summary>
	public static float arrowFlyTime = 0.3f;
	/// <summary>
	/// Extra flight time that grows with distance, on top of arrowFlyTime. arrowFlyTime on its own
	/// does not depend on distance.
	/// </summary>
	public static float arrowFlyAddTimeWithDist = 0.075f;//飞行距离增加时的时间增加
	/// <summary>
	/// 瞄准灵敏度
	/// </summary>
	public static float aimMoveSensibility = 1f;
	/// <summary>
	/// 在别人射击时的箭飞行时间
	/// </summary>

	public static float otherArrowFlyTime = 0.8f;
	/// <summary>
	/// 移动靶最小衰减
	/// </summary>
	public static float minAttenuation = 0.1f;
	/// <summary>
	/// 标准距离，9米，超出后前方箭靶才开始大
	/// </summary>
	public static float standardDistance = 9f;
	/// <summary>
	/// 比赛的风系数
	/// </summary>
	public static float windCoefficient = 0.06f;
	/// <summary>
	/// 箭的总数
	/// </summary>
	public static int arrowTotalCount = 5;
	/// <summary>
	/// 总体的一个瞄准时间15
	/// </summary>
	public static float maxAimTime = 15.0f;

	/// <summary>
	/// 消耗钻石得到的额外的箭数
	/// </summary>
	public static int castForExtralArrow = 20;
	/// <summary>
	/// 消费钻石得到额外的箭的数目
	/// </summary>
	public static int extralArrow = 2;
	/// <summary>
	/// 额外的箭的瞄准时间
	/// </summary>
	public static int extralTime = 15;

	/// <summary>
	/// 这个是跳过怒气积蓄消费的金币的总数
	/// </summary>
	public static int skipDimondNeed = 600;

	/// <summary>
	/// 看广告每次的金币数
	/// </summary>
	public static int goldPerAdv = 2;

	/// <summary>
	/// 预赛任务数
	/// </summary>
	public static int prepMissionCount = 15;

	/// <summary>
	/// 进入随机池前的任务数
	/// </summary>
	public static int norandomMissionCOunt = 25;

	/// <summary>
	/// 冷却时间  如果中途退出游戏 游戏存储当前时间 等待此广告的时间 
    /// 减少计算时间  游戏内我们只看时间的差额 不比较真实时间
	/// </summary>
	public static int advCdTimeForGold = 1800; 

	/// <summary>
	/// 体力恢复时间 单位s
	/// </summary>
	public static float strengthRestroreTime = 1800f;
	/// <summary>
	/// 体力上限
	/// </summary>
	public static int maxStrenth = 999;

	/// <summary>
	/// 上线后体力刷新时间
	/// </summary>
	public static int maxStrenthRestroeThreshold = 5;
	/// <summary>
	/// 购买体力的花费
	/// </summary>
	public static int staminaPrice = 8;
	/// <summary>
	/// 计算转换时间时的系数
	/// </summary>
	public static int timeConvertPerDimond = 360;
	/// <summary>
	/// 试用装备的时间总长 s
	/// </summary>
	public static float equipTryTime = 180f;

	/// <summary>
	/// 挑战中转换到新的世界的时间间隔
	/// </summary>
	public static float pushBorderInterval = 300;
	/// <summary>
	/// 匹配时插旗子的时候距离另一个射手的区间
	/// </summary>
	public static float distFlagPosX = 3;

	/// <summary>
	/// 新手引导看说明提示的时间
	/// </summary>
	public static float readGuidTime = 10;


	/// <summary>
	/// 冲级挑战的冷却时间  单位s  30min
	/// </summary>
	public static float challengeCd = 1800;

	/// <summary>
	/// 冲级充实刷新消耗钻石
	/// </summary>
	public static int chalengeRefreshPay = 5;

	/// <summary>
	/// 冲级挑战中至少需要失败3次才能增加试用装备的体验
	/// </summary>
	public static int payTryEquip = 3;
	/// <summary>
	/// 冲级挑战中失败的次数达到几次才能推飞 3次
	/// </summary>
	public static int failtimeToPush = 3;
	/// <summary>
	/// 冲级挑战中非推飞状态下 失败次数大于阈值 匹配时多匹配几次玩家
	/// </summary>
	public static int failEquipMultiPush = 3;

	/// <summary>
	/// 商品购买下单出现错误 重复购买次  防止平台端出现未知的问题而发生不能重复购买的情况
	/// </summary>
	public static int iapOrderRepeat = 5;
	/// <summary>
	/// 免费赠送的ID
	/// </summary>
	public static int[] freeEquipGuid = new int[]{2,8,3,48,4,12,6,51,14,31,21,36,53,39,41,26,28,46,72};

	/// <summary>
	/// 训练模式经验数目
	/// </summary>
	public static int expTrain = 150;
	/// <summary>
	/// 预赛和随机池的经验
	/// </summary>
	public static int expMission = 400;
	/// <summary>
	/// 多人的经验
	/// </summary>
	public static int expMuti = 400;
	/// <summary>
	/// 冲级的基础经验  每次冲级增加 的经验
	/// </summary>
	public static int baseExp = 300;

	/// <summary>
	/// 比赛场通过增加的经验数
	/// </summary>
	public static int increaseExp = 200;
	
	/// <summary>
	/// 5次冲级挑战免费
	/// </summary>
	public static int freeTrainStage = 5;
	/// <summary>
	/// 多人比赛解锁
	/// </summary>
	public static int multigameUnlock = 5;
	/// <summary>
	/// 冲级比赛场解锁
	/// </summary>
	public static int challengeUnlock = 12;
	/// <summary>
	/// 巅峰对决
	/// </summary>
	public static int battleUnlock = 5;

	/// <summary>
	/// 冲级
	/// </summary>
	public static int rushUnlock = 12;

	/// <summary>
	/// 经典赛解锁开启
	/// </summary>
	public static int classicUnlock = 42;
	/// <summary>
	/// 试用装备的时间
	/// </summary>
	public static int tryVideoEquipTime = 1;
	/// <summary>
	/// 测试是初始的经验
	/// </summary>
	public static int testInitExp = 0;


	/// <summary>
	/// 是否进服务端
	/// </summary>
	public static bool isNeedServer = false;
	/// <summary>
	/// 是否一直进行数据的测试
	/// </summary>
	public static bool isTestData = false;
	/// <summary>
	/// 是否在android中进行内购测试 仅当终端版本中测试使用
	/// </summary>
	public static bool isTestInAndrior = false;

	/// <summary>
	/// 游戏所在站台类型
	/// </summary>
	public static PlatformType  platformType = PlatformType.andirodRelease;
	
	/// <summary>
	/// 广告总开关:是否打开广告
	/// </summary>
	public static bool isAdvOn = true;
	
	/// <summary>
	/// 设置是否日志打印
	/// </summary>
	public static bool isDebug = false;

	/// <summary>
	/// 是否联网模式
	/// </summary>
	public static bool isOnline = true;

	/// <summary>
	/// 是否更新模式 此模式下角色与装备锁定
	/// </summary>
	public static bool isUpgrade = false;

	/// <summary>
	/// 游戏版本号,大于此版本号下载
	/// </summary>
	public static int gameVersion = 102;
	/// <summary>
	/// 修改新手引导的方式 0:正常情况 非新手引导中 1：新手引导中 2新手引导去掉 可以随便玩
	/// </summary>
	public static int guidMode = 0;
	/// <summary>
	/// 限制玩家的最低等待时间
	/// </summary>
	public static int waitingTimeForSDK = 60;
	/// <summary>
	/// 是否使用谷歌登陆来区分玩家:isUseGoogleHead-》true已经不使用这个方式了
	/// </summary>
	public static bool isUseGoogleHead = false;
	/// <summary>
	/// 是否用畸变
	/// </summary>
	public static bool isDistEffectWind = false;

	/// <summary>
	/// 特殊奖励的概率
	/// </summary>
	public static int specialPrizeProb = 5;
	/// <summary>
	/// 特殊的奖励金币
	/// </summary>
	public static int specialPrizeGold = 500;

	/// <summary>
	/// 特殊的金币数目
	/// </summary>
	public static int specialPrizecash = 1;


	/// <summary>
	/// 箭头进入2环时就会往绿灯区去调整
	/// </summary>
	public static float distGoAheadToBridle = 2;

	/// <summary>
	/// 能与相机的距离
	/// </summary>
	public static Vector3 distBtwSghtAndCame = new Vector3(0, 0, -0.75f);
	/// <summary>
	/// 挑战中命中靶标时 镜头的偏移
	/// </summary>
	public static Vector3 offsetViewAfterHitBridle = new Vector3(-0.02f, 0.02f, -1.61f);

	/// <summary>
	/// 挑战中总票数 每天实际为3次  有2次广告视频产生的抢购次数
	/// </summary>
	public static int challengeArrowCount = 5;
	/// <summary>
	/// 默认的排行榜排名 100
	/// </summary>
	public static int defaultRank = 100;
	/// <summary>
	/// 玩家计算时的最高排位分是80分
	/// </summary>
	public static int maxChallengeRankScroe = 80;
	/// <summary>
	/// 弓的偏移
	/// </summary>
	public static Vector3 bowOffset = new Vector3(0.0379609f,-0.123041f,0.7239507f);
	
	/// <summary>
	/// 满稳定度100%更加稳定
	/// </summary>
	public static float standardStability = 100;
	/// <summary>
	/// 冲量  箭头质量为0.01kg的射出去
	/// </summary>
	public static float arrowImplus = 10;

	/// <summary>
	/// 拉弓动画时间到显示力量的间隔
	/// </summary>
	public static float timeBtwRound = 0.8f;

	/// <summary>
	/// 1s时长显示力量栏
	/// </summary>
	public static float timeWhenMoveCnt = 1f;

	/// <summary>
	/// 延迟销毁外面冲出去的箭的当前箭显示
	/// </summary>
	public static float timeDestoyOutArrow = 2;

	/// <summary>
	/// 这个值禁止情况下只显示镜头错误，上面的结果误报
	///  在显示力量条结束的时候等0.6s显示结果，显示结果后移动镜头 会有bug出现
	///  在打开弓状态下微调，再t时间调整镜头，会出现最后一轮成绩不显示的bug 0.6+0.225+0.05三者之和大于0.8
	/// </summary>
	public static float timeAfterMoveCnt = 0.6f;

	/// <summary>
	/// 拉弓开始 抽箭时拉弓的长度为总长度的0.5
	/// </summary>
	public static float drawDistance = 0.5f;



	/// <summary>
	/// 总比赛时间
	/// </summary>
	public static float rushTotalTime = 45;

	/// <summary>
	/// 拉弓动作时间
	/// </summary>
	public static float timeDrawArrow = 0.5f;
	/// <summary>
	/// shootResult时间
	/// </summary>
	public static float timeWhenshowResult = 0.3f;
	/// <summary>
	/// 镜头向前移动起始时间
	/// </summary>
	public static float timeCameraGoAhead = 0.2f;

    public static float timeCameraMoveToSight = 0.1f;
    /// <summary>
    /// 镜头前进后的偏移 开弓时
    /// </summary>
    public static Vector3 offsetCameraForStartShoot = new Vector3(-0.5f,0.2f,-0.15f);
	/// <summary>
	/// 距离镜头最后的的箭大于后隐藏   保持和视野范围一致
	/// </summary>
	public static float distLastBtwCameraAndArrow = 6;

	/// <summary>
	/// 等待多少时间镜头巅峰
	/// </summary>
	public static float timeWaitWhenOutBridle = 0.7f;

	/// <summary>
	/// p2p兴奋值上线
	/// </summary>
	public static float maxExcetingTime = 5;
	/// <summary>
	/// 对方射击时兴奋值降低的单位  做减法运算
	/// </summary>
	public static float excetingDescUnit = 0.2f;
	/// <summary>
	/// 技能的瞄准时间
	/// </summary>
	public static float skillAimTime = 7.5f;

	/// <summary>
	/// 每个环的半径近似单位  根据1.2m箭靶的环进行刷子单位设置
	/// </summary>
	public static float radiusPerRing = 0.06f;

	/// <summary>
	/// 最小半径的靶子半径
	/// </summary>
	public static float minBullEye = 10.5f;


	/// <summary>
	/// 比赛场忽略距离 超过这个距离就不计算了
	/// </summary>
	public static float outTargetBuffer = 0.2f;

	/// <summary>
	/// 瓶子的衰减距离
	/// </summary>
	public static float bottleScale = 1500f;
	/// <summary>
	/// 每日任务送鸟最终天数 免费送鸟的最长天数
	/// </summary>
	public static float lastGiftPromDay = 1;

	/// <summary>
	/// 1天是86400s
	/// </summary>
	public static float secondsOfDay = 86400;


	/// <summary>
	/// 判定时间太少了玩家一次抢购够不了
	/// </summary>
	public static float judgeWhoWinTime = 3;
	/// <summary>
	/// 另一个玩家比正常玩家多判定的时间
	/// </summary>
	public static float judgeWhoWinOverTime = 1.5f;
	/// <summary>
	/// 风的改变时间间隔
	/// </summary>
	public static float rushWindChangeTime = 15;
	/// <summary>
	/// 抢要操作之前的等待时间
	/// </summary>
	public static float rushReadyTime = 2.2f;
	/// <summary>
	/// 抢购时刷新风的时间
	/// </summary>
	public static float rushRefreshWindTime = 15;
	/// <summary>
	/// 镜头回复定位到绿灯区的单位s
	/// </summary>

	public static float rushBridleRestoreTime = 0.5f;
	/// <summary>
	/// 对方选择机器人的后续射击评价 <=3用5次射击 0.6^5=0.02xx
	/// </summary>
	public static int avgEvaluateTotal = 3;
	/// <summary>
	/// 对战匹配中 刷新完毕后的第几次刷新 机器人进来与自己匹配
	/// </summary>
	public static int rushAiEvaAdjust = 100;


	/// <summary>
	/// 经典赛庆祝场的粒子系统起始位置偏移
	/// </summary>
	public static Vector3 ClassicParitlePos = new Vector3(0, 87.5f, -274.9998f);

	/// <summary>
	/// 游戏中获取最大的奖励现金次数是5
	/// </summary>
	public static int maxAwardMultiplayWinCount = 5;
	/// <summary>
	/// 一次奖励的上限
	/// </summary>
	public static int maxAwardOnceMulti = 750000;
	/// <summary>
	/// 最低匹配间隔时间
	/// </summary>
	public static int minMultiInterval = 30;
	/// <summary>
	/// 正常玩家的概率
	/// </summary>
	public static int minNormPlayProb = 30;
	/// <summary>
	/// Upper bound paired with minNormPlayProb, on the same 0–100 scale as the other integer
	/// chances here. Keep it at or above the minimum.
	/// </summary>
	public static int maxNormPlayProb = 95;

	/// <summary>
	/// 正常玩家输赢的幅度
	/// </summary>
	public static int minNormFluctuateRange = 0;

	/// <summary>
	/// 正常玩家输赢幅度的最大值
	/// </summary>
	public static int maxNormFluctuateRange = 6;

	/// <summary>
	/// 玩家抵挡作弊玩家的概率
	/// </summary>
	public static int minDiffcultResistance = 0;
	/// <summary>
	/// 玩家抵抗力的最大值
	/// </summary>
	public static int maxDiffcultResistance = 95;

	/// <summary>
	/// 预赛每次刷新的玩家数
	/// </summary>
	public static int rankItemCount = 10;

	/// <summary>
	/// 每次提高2次机会
	/// </summary>
	public static int addArrowWhenPerf = 2;

	/// <summary>
	/// 看视频减少预赛票数1次
	/// </summary>
	public static int addArrowWhenGood = 1;
	/// <summary>
	/// 预赛阶段3张票
	/// </summary>
	public static int ticketCount = 3;
	/// <summary>
	/// 1.8倍的预赛奖励池为随机池  超过这个值则为over
	/// </summary>
	public static float minDiffAwardTicket = 1.8f;
	/// <summary>
	/// 任务的钻石奖励计算系数
	/// </summary>
	public static int awardDiamPerMissionPool = 5;
	/// <summary>
	/// 冲级比赛中风的最大值
	/// </summary>
	public static int maxWindInChallenge = 8;

	/// <summary>
	/// 冲级每一关的失败扣分
	/// </summary>
	public static int[] challegeLevValue = new int[]{200,300,375,425,475,500,525};
	/// <summary>
	/// 经典赛等级对应的奖励
	/// </summary>
	public static int[] challegeLevReward = new int[]{800,1200,1500,2000,3000,3000,3000};

	/// <summary>
	/// 多次掉分后 此概率小于min才会获奖
	/// </summary>
	public static float winRateWhenOverThreshold = 0.38f;
	/// <summary>
	/// 在线刷新时间3min
	/// </summary>
	public static float refreshOnlineTime = 180f;

	/// <summary>
	/// 奖励翻倍的概率
	/// </summary>
	public static float achieveDoubleProbability = 0.4f;
	/// <summary>
	/// 跨服的钻石花费
	/// </summary>
	public static int spanCost = 100;
	/// <summary>
	/// 瞄准视角模式  1:有放大  2无放大
	/// </summary>
	public static int aimViewMode = 1;
	/// <summary>
	/// 瞄准时镜头旋转角度
	/// </summary>
	public static float maxUpAimRotation = 341;
	/// <summary>
	/// These are Euler angles on Unity's 0–360 scale, so limits above 180 stand for negative
	/// angles: 341 is -19° up and 9 is 9° down. Clamp logic has to allow for the wrap at 0/360,
	/// because a plain min/max on 341 and 9 would reject every angle in between. The range is not
	/// symmetric: 19° up and 9° down.
	/// </summary>
	public static float maxDownAimRotation = 9;
	/// <summary>
	/// 345 is -15°, so the camera turns 15° left but 18° right.
	/// </summary>
	public static float maxLeftRotation = 345;
	public static float maxRightAimRotation = 18;

	/// <summary>
	/// 静止时镜头旋转角度
	/// </summary>
	public static float maxUpAimStaticRotation = 357.5f;
	/// <summary>
	/// Same wrapped scale as the aiming limits. 357.5 is -2.5°, so the resting camera gets a
	/// symmetric ±2.5° on both axes. Keep each pair mirrored around 0/360 if symmetry should hold.
	/// </summary>
	public static float maxDownAimStaticRotation = 2.5f;
	public static float maxLeftStaticRotation = 357.5f;
	public static float maxRightAimStaticRotation = 2.5f;

	/// <summary>
	/// 付费之后游戏次数
	/// </summary>
	public static int payForGiftGameOnce = 5;

	#region 抽奖活动

	/// <summary>
	/// 单局游戏最多抽奖次数
	/// </summary>
	public static int maxDrawTimesInOneGame = 5;
	/// <summary>
	/// 奖品派发概率
	/// </summary>
	public static float drawProbabilityInPrizeMode = 0.34f;

	/// <summary>
	/// The gold, cash, stamina, prop and equipment chances add up to exactly 1.0 (0.25 + 0.2 + 0.2
	/// + 0.25 + 0.1). Keep that total when changing any one of them. drawProbabilityInPrizeMode and
	/// specialEquipProbability are separate and not part of the sum.
	/// </summary>
	public static float goldProbabilityInPrizeMode = 0.25f;

	public static float cashProbabilityIn = 0.2f;

	public static float strengthProbabilityInPrizeMode = 0.2f;

	public static float propProbabilityIn = 0.25f;

	public static float equipProbabilityInPrizeMode = 0.1f;

	/// <summary>
	/// This is not part of the 1.0 split above, so changing it leaves the other prize shares
	/// unchanged.
	/// </summary>
	public static float specialEquipProbability = 0.5f;
	/// <summary>
	/// 每天可免费抽取次数
	/// </summary>
	public static int maxFreePrizeTimeEveryDay = 5;
	/// <summary>
	/// 抽奖CD 秒
	/// </summary>
	public static float freePrizeCD = 5 * 60f;
	#endregion
}
