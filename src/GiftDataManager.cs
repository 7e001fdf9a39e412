/*
 * Keeps level-up and win reward progress, plus recharge gift purchase flags, as static state.
 * LoadGiftData parses the gift definitions and recharge gifts from JSON, reads the two claimed
 * counters from PlayerPrefs and loads a purchase bitmap sized to the recharge list. A reward is
 * pending while the player's level or total wins run ahead of the matching counter;
 * CheckCanReceiveGift and GetReceiveGiftCount report this, and ReceiveGift moves the counter up by
 * one and saves it. GetGradeGiftLevData picks the reward tier for the next claim from the counter.
 * Every accessor reads the static lists, so LoadGiftData has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftLevData
{
    /// <summary>
    /// min and max form an inclusive range that GetGradeGiftLevData tests against the number of the
    /// next level claim.
    /// </summary>
    public int min;
    public int max;
    public List<AwardType> awtype;
    public List<int> award;
}
public class RechargeAwardData
{
    public List<AwardType> awtype;
    public List<int> award;
    public List<int> awardId;
}

public class RechargeGiftData
{
    public int id;
    public GiftType type;
    public string desc;
    public string priceDesc;
    public string imgPath;
    public List<RechargeAwardData> awardDatas;
}

public class GiftData
{
    public int id;
    public GiftType type;
    public string desc;
    public List<GiftLevData> levDatas;
}

public class GiftDataManager
{
    private static List<GiftData> giftDatas;

    /// <summary>
    /// Claimed level-reward counter, 1 when nothing is saved yet. A grade reward is pending while
    /// GameDataManager.lev is greater than it.
    /// </summary>
    public static int levCounts; //暂时设计每升一级得到一个奖励
    /// <summary>
    /// Claimed win-reward counter, 0 when nothing is saved. It is compared with classic wins plus
    /// rush wins.
    /// </summary>
    public static int winCounts;

    private static List<RechargeGiftData> rechargeGiftDatas;
    /// <summary>
    /// Holds one bit per entry of rechargeGiftDatas at the same index, stored under the
    /// RechargeBitmap key. A set bit means that gift was bought.
    /// </summary>
    private static int[] rechargeBitmap;   //充值礼包购买信息

    public static void LoadGiftData()
    {
        giftDatas = JsonUtil.ParseGiftDatas();
        LoadLevupGift();

        winCounts = PlayerPrefs.GetInt("giftWinCount", 0);

        LoadRechargeGiftData();
    }

    static void LoadLevupGift()
    {
        levCounts = PlayerPrefs.GetInt("giftLevCounts",1);
    }

    static void LoadRechargeGiftData()
    {
        rechargeGiftDatas = JsonUtil.ParseRechargeGiftDatas();
        // The bitmap is sized by the freshly parsed list, so the two must be loaded together and
        // in this order.
        BitMapManager.LoadLoacalBitmap(rechargeGiftDatas.Count, out rechargeBitmap, "RechargeBitmap");
    }

    /// <summary>
    /// Counts the recharge gifts whose bit is not set. For example, 5 gifts with indexes 1 and 3
    /// bought gives 3.
    /// </summary>
    public static int GetCanRechargeGiftCount()
    {
        int count = 0;
        for (int i = 0; i < rechargeGiftDatas.Count; i++)
        {
            if(IsRechargeGiftBuy(i))
            {
                continue;
            }
            count++;
        }
        return count;
    }

    public static bool IsRechargeGiftBuy(int index)
    {
        return BitMapManager.GetBitmap(rechargeBitmap, index);
    }

    public static void SetRechargeGiftBuy(int index)
    {
        BitMapManager.SetBitmap(rechargeBitmap, index, true, "RechargeBitmap");
    }

    /// <summary>
    /// Returns null for an index outside the list instead of throwing.
    /// </summary>
    public static RechargeGiftData GetRechargetGiftData(int index)
    {
        if(index >= 0 && index < rechargeGiftDatas.Count)
        {
            return rechargeGiftDatas[index];
        }
        return null;
    }

    public static int GetRechargeGiftCount()
    {
        return rechargeGiftDatas.Count;
    }


    public static int GetReceiveGiftCount()
    {
        int count = 0;
        for (int i = 0; i < giftDatas.Count; i++)
        {
            if(CheckCanReceiveGift(giftDatas[i].type))
            {
                count++;
            }
        }
        return count;
    }

    public static bool CheckCanReceiveGift(GiftType type)
    {
        switch(type)
        {
            case GiftType.gradeLev:
                return CheckHasNewGradeGift();
            case GiftType.winGame:
                return CheckHasNewWinGift();
        }
        return false;
    }

    /// <summary>
    /// With lev 4 and levCounts 1 this stays true through three ReceiveGift calls, one claim per
    /// level gained.
    /// </summary>
    static bool CheckHasNewGradeGift()
    {
        if (GameDataManager.lev > levCounts)
        {
            return true;            
        }
        return false;
    }

    static bool IsHasNewWinGift()
    {
        int winCount = GameDataManager.classicWinCount + GameDataManager.rushWinCount;
        if(winCount > winCounts)
        {
            // Once the claimed counter passes GameConfig.maxAwardMultiplayWinCount, extra wins no
            // longer make a gift pending.
            if(winCounts > GameConfig.maxAwardMultiplayWinCount)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    static bool CheckHasNewWinGift()
    {
        if (IsHasNewWinGift())
        {
            return true;            
        }
        return false;
    }


    public static GiftLevData GetGradeGiftLevData(GiftType type)
    {
        GiftData data = GetGiftData(type);
        // The tier is chosen for the next claim, not the last one. With levCounts 4 the code looks
        // for a range holding 5, such as min 5 and max 9. When no range matches, the first tier is
        // returned. The type must have a GiftData, because GetGiftData returns null otherwise.
        int levCount = levCounts + 1;
        GiftLevData gData = data.levDatas[0];
        for (int i = 0; i < data.levDatas.Count; i++)
        {
            if(levCount >= data.levDatas[i].min && levCount <= data.levDatas[i].max)
            {
                gData = data.levDatas[i];
                break;
            }
        }
        return gData;
    }

    static bool NeedRefreshGift()
    {
        return false;
    }

    /// <summary>
    /// Types other than gradeLev and winGame change nothing. Each claim writes and saves the new
    /// counter at once.
    /// </summary>
    public static void ReceiveGift(GiftType type = GiftType.gradeLev)
    {
        switch(type)
        {
            case GiftType.gradeLev:
                levCounts++;
                PlayerPrefs.SetInt("giftLevCounts", levCounts);
                PlayerPrefs.Save();
                break;
            case GiftType.winGame:
                winCounts++;
                PlayerPrefs.SetInt("giftWinCount", winCounts);
                PlayerPrefs.Save();
                break;
        }
    }

	public static GiftData GetGiftData(GiftType type)
	{
		for (int i = 0; i < giftDatas.Count; i++ )
		{
			if (giftDatas[i].type == type)
			{
				return giftDatas[i];
			}
		}
		return null;
	}

    public static GiftData GetGiftData(int index)
    {
        return giftDatas[index];
    }

    public static int GetGiftDataCount()
    {
        return giftDatas.Count;
    }

    /// <summary>
    /// Any type other than gradeLev uses the win counter. Both branches give the number of the next
    /// claim.
    /// </summary>
    public static int GetCurGiftLevCount(GiftType type)
    {
        switch(type)
        {
            case GiftType.gradeLev:
                return levCounts + 1;
            default:
                return winCounts+1;
        }
    }
}
