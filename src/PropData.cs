/******************************************
* 继承数据
* **************************
* *****************************************/
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// Config record for one level of a prop, carrying up to two effect values for that level.
/// </summary>
public class PropLevData
{
    public int level;                               // 等级
    public float effectData;                        // 道具效果数据
    public float effectData2;                       // 道具效果数据2
}
/// <summary>
/// Config record naming a prop type, with a description and an upper limit for its effect.
/// </summary>
public class PropTypeData
{
    public int type;                                // 类型
    public string name;                             // 名称
    public string desc;                             // 描述
    public float limitData;                         // 效果上限
}

/// <summary>
/// Pairs a prop type with per-level values; EquipData keeps a list of these in levelDataList.
/// </summary>
public class EquipsPropLevData
{
    public int propType;                            //  装备道具的类型 
    public List<float> effectData;                 // 不同等级所对应的属性值
}
/// <summary>
/// Config record keyed by id with two integer fields, levProp1 and levProp2.
/// </summary>
public class EquipPropLevupData
{
    public int id;
    public int levProp1;
    public int levProp2;
}

/// <summary>
/// Config record for one piece of equipment. At construction the offsets are zero, the shop scale
/// is 1, the top level is 3 and chrctCond is -1.
/// </summary>
public class EquipData
{
    public int id;                                                  // 装备的ID序号
    public EquipType type;                                          // 装备的种类
    public string name;                                             // 装备的名称
    public CurrencyType currency;                                   // 购买装备的货币种类
    public int price;                                               // 购入配件的价格
    public int upgradeCost;                                         // 每次升级单级所需付出的金钱
    public List<string> fileName;                                   // 配件皮肤的文件名串
    public string itemPath;                                         // 加载配件所有皮肤的资源路径
    public Vector3 arrowOffset = new Vector3(0, 0, 0);              // 角色装备弓箭所对应的矩阵偏移量
    public Vector3 armOffset = new Vector3(0f, 0f, 0f);             // 角色装备弓箭所对应的矩阵偏移量
    public List<EquipsPropLevData> levelDataList;                   // 装备属性等级列表
    public string umengID = string.Empty;                           // 友盟ID
    public int isThreshold;                                         // 符卡技能是否为指定弓箭
    public int unlock;                                              // 解锁所需的钻石
    public int levpush;                                             // 第一次购买时使用的等级
    public float shopScale = 1f;                                    // 在商店展示物品的缩放比例

    /// <summary>
    /// Upper level bound, 3 unless the config sets another value.
    /// </summary>
    public int maxLev = 3;                                          // 装备的最高等级
    public int star;                                                // 从大师弓箭先锋弓箭的星级
    public int isSpec;                                              // 特殊弓箭 1 是 0 不是
    public EquipQuality quality;                                    // 品质，大师最好，先锋以下逐级下降
    public EquipUnlockCond unlockCond;                              // 解锁条件
    public int requied;                                             // （1）获取任务指定次数或指定次数都有此属性
    public EquipCharacteristic chrct;                               // 特质属性
    public List<float> chrctChance;                                 // 特质触发概率
    public List<float> chrctEffect;                                 // 特质触发效果
    /// <summary>
    /// Defaults to -1 until the config sets a level.
    /// </summary>
    public int chrctCond = -1;                                      // 能触发装备特质的等级
}

/// <summary>
/// Top-level equipment config: the ids handed to new players and every equipment record.
/// </summary>
public class EquipConfData
{
    public List<int> newPlayerEquipId;                              // 新手奖励装备列表
    public List<EquipData> equipDataList;                           // 装备数据
}
/// <summary>
/// Config record linking a level number to an equipment id.
/// </summary>
public class LevPushData
{
    public int lev;                                                 // 更新前等级
    public int equipId;                                             // 装备id
}
