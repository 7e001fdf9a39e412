/*
 * Defines per-entry settings for special targets and a static lookup over three lists parsed from
 * JSON for balloon, gift and bottle targets. InitData has to run before any GetSpecialData call,
 * since the lookups index those lists directly. Ids are 1-based: id n returns element n - 1, and
 * ids outside 1..Count, or an unlisted target type, return null. Helpers map gift and bottle
 * colour enums to prefab paths for instantiation or to name strings, returning null or an empty
 * string for unmapped values.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecicalTargetData {
    public int id;
    public SpecTargetMoveType moveType;
    public IndicateType indicate;//0为不指示
    public float moveRange;
    public float moveCycle;
    public List<int> color;
    public List<int> scale;
    public int isSupple;
    public float suppleSpeed;
    public TargetArrayType arrayType;//0为纯随机 1为一排 2为两排
    public int isChange;
    public float changeInterval;

    /// <summary>
    /// Field initialisers give 1 row, an indicate interval of 2 and a childArray of 1 to any
    /// instance that does not overwrite them.
    /// </summary>
    public int rowCount = 1;
    public float indicateInterval = 2;
    public int childArray = 1;
}
public class SpecicalTargetsData {
    /// <summary>
    /// Filled by InitData and null until it has run.
    /// </summary>
    static List<SpecicalTargetData> ballonDatas;
    static List<SpecicalTargetData> giftTargetDatas;
    static List<SpecicalTargetData> bottleTargetDatas;

    public static void InitData() {
        ballonDatas = JsonUtil.ParseSpecicalTargetDatas(TargetType.baloon);
        giftTargetDatas = JsonUtil.ParseSpecicalTargetDatas(TargetType.gift);
        bottleTargetDatas = JsonUtil.ParseSpecicalTargetDatas(TargetType.bottlePlat);
    }

    public static SpecicalTargetData GetSpecialData(TargetType targetType, int id) {
        if (targetType == TargetType.baloon) {
            return GetBallonData(id);
        } else if (targetType == TargetType.gift) {
            return GetGiftTargetData(id);
        } else if (targetType == TargetType.bottlePlat || targetType == TargetType.bottleMXN) {
            return GetBottleTargetData(id);
        }
        return null;
    }

    static SpecicalTargetData GetBallonData(int id) {
        // With 3 entries, id 1 gives index 0 and id 3 gives index 2, while id 0 or 4 gives null.
        if (id > 0 && id <= ballonDatas.Count) {
            return ballonDatas[id - 1];
        }
        return null;
    }

    static SpecicalTargetData GetGiftTargetData(int id) {
        if (id > 0 && id <= giftTargetDatas.Count) {
            return giftTargetDatas[id - 1];
        }
        return null;
    }

    static SpecicalTargetData GetBottleTargetData(int id) {
        if (id > 0 && id <= bottleTargetDatas.Count) {
            return bottleTargetDatas[id - 1];
        }
        return null;
    }

    /// <summary>
    /// Each call instantiates a new object via ResourceManager; an unmapped type returns null.
    /// </summary>
    public static GameObject CreateNewGift(GiftTargetType type) {
        GameObject gift = null;
        if (type == GiftTargetType.blue) {
            gift = ResourceManager.CreateGameObj("target/blueGiftbox");
        } else if (type == GiftTargetType.purple) {
            gift = ResourceManager.CreateGameObj("target/purpleGiftBox");
        } else if (type == GiftTargetType.redGiftBox) {
            gift = ResourceManager.CreateGameObj("target/redGiftBox");
        }
        return gift;
    }

    public static string GetGiftName(GiftTargetType type) {
        if (type == GiftTargetType.blue) {
            return "public/lp_003";
        } else if (type == GiftTargetType.purple) {
            return "public/lp_002";
        } else if (type == GiftTargetType.redGiftBox) {
            return "public/lp_001";
        }

        return string.Empty;
    }

    public static string GetBottleName(BottleTargetType type) {
        if (type == BottleTargetType.red) {
            return "public/pz02";
        } else if (type == BottleTargetType.green) {
            return "public/pz01";
        } else if (type == BottleTargetType.blue) {
            return "public/pz03";
        }
        return string.Empty;
    }

    public static GameObject CreateNewBottle(BottleTargetType type) {
        GameObject bottle = null;
        if (type == BottleTargetType.red) {
            bottle = ResourceManager.CreateGameObj("target/bottle_red");
        } else if (type == BottleTargetType.green) {
            bottle = ResourceManager.CreateGameObj("target/bottle_green");
        } else if (type == BottleTargetType.blue) {
            bottle = ResourceManager.CreateGameObj("target/bottle_blue");
        }
        return bottle;
    }
}
