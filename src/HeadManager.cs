/*
 * Tracks the selectable avatar list, which avatars are unlocked and the player's chosen one, all
 * as static state. The list comes from JSON in ReadConf or from the fixed set in RegitHeadInfo.
 * ReadLocalData then reads the chosen index, a version number and an unlock bitmap sized to the
 * list, and Init copies that bitmap into each HeadInfo.status. So the list must be loaded first,
 * then ReadLocalData must run, then Init. Unlocking writes both the in-memory status and the
 * stored bit.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeadInfo
{
    public int id;
    public string path = string.Empty;
    /// <summary>
    /// 1 means unlocked and 0 locked. LoadHeadUnlock sets it from the bitmap.
    /// </summary>
    public int status;
    public CurrencyType currency;
    public int price;
    public float effect;

    public HeadInfo()
	{}
	public HeadInfo(int idx,string pathConf,int initStatus)
	{
		id = idx;
		path = pathConf;
		status = initStatus;
    }
}

public class HeadManager
{
    public static int selfHead;
	public static int headVersion = 1;
    protected static int[] bitMapHeadUnlock;
    protected static List<HeadInfo> heads;

    public static void ReadConf()
    {
        heads = JsonUtil.ParseHeadDatas();
    }

    public static void ReadLocalData()
    {
        headVersion = PlayerPrefs.GetInt("headVersion", 1);
        selfHead = PlayerPrefs.GetInt("selfHead", 0);
        // heads must already be filled here, because its count sizes the bitmap.
        BitMapManager.LoadLoacalBitmap(heads.Count,out bitMapHeadUnlock,"bitMapHeadUnlock");
    }

    public static void Init()
    {
        LoadHeadUnlock();
    }

	/// <summary>
	/// Replaces any loaded list with twelve entries whose ids match their positions. Only the first
	/// one starts unlocked.
	/// </summary>
	public static void RegitHeadInfo()
	{
		heads = new List<HeadInfo>();        
		heads.Add(new HeadInfo(0,"head_1",1));
        heads.Add(new HeadInfo(1, "head_2", 0));
        heads.Add(new HeadInfo(2, "head_3", 0));
        heads.Add(new HeadInfo(3, "head_4", 0));
        heads.Add(new HeadInfo(4, "head_5", 0));
        heads.Add(new HeadInfo(5, "head_6", 0));
        heads.Add(new HeadInfo(6, "head_7", 0));
        heads.Add(new HeadInfo(7, "head_8", 0));
        heads.Add(new HeadInfo(8, "head_9", 0));
        heads.Add(new HeadInfo(9, "head_10", 0));
        heads.Add(new HeadInfo(10, "head_11", 0));
        heads.Add(new HeadInfo(11, "head_12", 0));
	}

    protected static void LoadHeadUnlock()
    {
        for(int i = 0;i < heads.Count;i++)
        {
            if(BitMapManager.GetBitmap(bitMapHeadUnlock,i))
            {
                heads[i].status = 1;
            }
            else
            {
                heads[i].status = 0;
            }
        }
        // The first avatar is forced unlocked on load, so a fresh save has at least one usable
        // choice.
        if(heads[0].status == 0)
        {
            UnlockHead(0);
        }
    }

    public static void UnlockHead(int index)
    {
        heads[index].status = 1;
        BitMapManager.SetBitmap(bitMapHeadUnlock, index, true, "bitMapHeadUnlock");
    }

	/// <summary>
	/// Writes the pref without calling PlayerPrefs.Save, unlike SetPlayerHead.
	/// </summary>
	public static void AddHeadVersion()
	{
		headVersion++;
		PlayerPrefs.SetInt("headVersion",headVersion);
	}

	public static void SetHeadVersion(int value)
	{
		headVersion = value;
		PlayerPrefs.SetInt("headVersion",headVersion);
	}


    public static bool IsHeadUnlock(int index)
    {
        if (heads[index].status == 1)
        {
            return true;
        }
        return false;
    }

    public static void SetPlayerHead(int index)
    {
        selfHead = index;
        PlayerPrefs.SetInt("selfHead", selfHead);
        PlayerPrefs.Save();
    }

    public static HeadInfo GetSelfHead()
    {
        // selfHead comes from prefs with no range check, so it must be a valid index into heads.
        return heads[selfHead];
    }

    public static HeadInfo GetHeadInfo(int index)
    {
        return heads[index];
    }

	public static string GetSelfPath()
	{		
		return "ArcherySprite/ArcheryStar/head/" + GetSelfHead().path;
	}

    public static string GetHeadPath(int index)
    {
        return "ArcherySprite/ArcheryStar/head/" + GetHeadInfo(index).path;
    }
    
    public static int GetHeadTotal()
    {
        return heads.Count;
    }

    

}
