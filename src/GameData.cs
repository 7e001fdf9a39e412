using System.Collections.Generic;
using UnityEngine;

public class FindProject
{
}

//闯关关卡数据类
[System.Serializable]
public class GameTargetData
{
    public GameTargetType type;// 游戏达成目标类型
    public int condData = 0;// 游戏达成目标的条件参数
    public int passData = 0;//游戏达成目标的参数
    public bool isNecessary = true;// 是否必须达到的目标；不是则为挑战目标
}
/// <summary>
/// Marked serializable, like GameTargetData, so Unity can store and edit these public fields
/// wherever a serialized field holds this type; level tables are plain data with no behaviour.
/// </summary>
[System.Serializable]
public class GameLevData
{
    public int id = 0;// 关卡标记
    /// <summary>
    /// Each entry's isNecessary decides whether it must be met or only counts as a challenge
    /// target.
    /// </summary>
    public List<GameTargetData> gameTargetList;// 游戏达成目标
    public int reward = 0;// 过关奖励
    public int exp = 0;// 获得的战魂值
    public int awardType = 1;// 奖励的类型，1为金币，2为钻石
    public float minWind = 0;// 风力最强（解决最弱，解决伪随机最强，0.6最弱0.3，有侧风*2）
    public float maxWind = 0;// 风力最弱（解决最弱，解决伪随机最弱，1.5最4.5最强，有侧风*2）
    public int obstacle = 0;// 障碍物（0为无障碍物，1如果一落地就有炸弹那么伤害与击飞都要乡下。如果炸弹是角色死掉，现在是陆地有怪物就不进陆地）
    public float distBridle;// 从out出发的，精灵离箭的距离（大于0则有aim.）
    public TargetType bridleMoveType;// 如果箭上的精灵小于0则这精灵没用（1为向右平移，2为向下平移，3为向左右平移，4为向上下平移,5为随机）
    public float bridleMoveRange;// （单位为屏幕的宽的百分之几，可以保证在摇摆过程中不出屏幕）
    public float bridleMoveCycle;//平移一个来回的时间
    public float bridleDistAdd;
    public int bridleDistLife;// 耗费次数的参数
    /// <summary>
    /// Starts at -1, so a level gets no countdown unless a positive time is configured.
    /// </summary>
    public float cutDownTime = -1;// 倒计时，<=0则无倒计时
    public int bridleCount = 1;// 箭上的生物数量
    public int arrowCount;// 箭矢的数量
    public int difficult = 0;//过关难度,0简单、1 中等、2困难、3专家
    public int scene = 1;// 场景
    public bool isOverAdvance = false;// 超越时进入，可生成一个替换助理
    public int specId;// 指定顶替助理的 hpid
    public int chestid = -1;// 闯关关卡，通过后可获得的装备id
    public string umengID;// 友盟统计的关卡ID，供策划配置
}
/// <summary>
/// Not marked serializable, unlike the level classes, so Unity will not serialize it as a nested
/// field.
/// </summary>
public class MultiStageTrophy//闯关赛，每关的奖杯情况
{
    public int stage;
    public int maxTrophy;//获得最大奖杯数
    public int winTrophy;//胜利给多少
    public int loseTrophy;//失败给多少
    public int unlockTrophy;//解锁显示所用的奖杯（每一关配置的比上一关大）
}
public class GameProcFlow
{
    public ShootStatus type;
    public UnityEngine.Object callbackClass;
    public int NextWhensuccess = -1;// 成功-1是继续射，0才是完成
    public int NextWhenfail = -1;// 失败-1结算失败
    /// <summary>
    /// Parameter defaults match the field initializers, so new GameProcFlow(status) gives -1 for
    /// both next steps and no callback object.
    /// </summary>
    public GameProcFlow(ShootStatus type, int NextWhensuccess = -1, int NextWhenfail = -1, UnityEngine.Object callbackClass = null)
    {
        this.type = type;
        this.NextWhensuccess = NextWhensuccess;
        this.NextWhenfail = NextWhenfail;
        this.callbackClass = callbackClass;
    }
}
public class AwardData
{
    /// <summary>
    /// A new award defaults to gold with id -1 until configured.
    /// </summary>
    public AwardType awType = AwardType.gold;
    public int awData;
    public int id = -1;
}
