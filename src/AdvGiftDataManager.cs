/*
 * Hands out a daily ladder of configured gifts one at a time. receiveCount is both the number
 * claimed today and the index of the next gift, and it resets to 0, together with the saved
 * timestamp, when TimeManager reports a day change. ReadConf must run before the count-based
 * methods, and LoadLocalData before CheckAfterInit, because the refresh check reads the loaded
 * timestamp.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvGiftData
{
    public int id = -1;
    public AwardType type;
    public int count;
    /// <summary>
    /// id and awardId stay -1 unless the config sets them.
    /// </summary>
    public int awardId = -1;
}

/// <summary>
/// 礼包数据管理器
/// </summary>
public class AdvGiftDataManager {

    private static AdvGiftDataManager instance;
    private List<AdvGiftData> advGiftDatas;     //礼包
    private string advGiftDateTime;         //最后领取时间
    public int receiveCount;                //领取了几个礼包

    protected AdvGiftDataManager()
    {

    }

    public static AdvGiftDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new AdvGiftDataManager();
        }
        return instance;
    }

    public void LoadLocalData()
    {
        LoadGiftDateTime();
    }

    public void Init()
    {
    }

    /// <summary>
    /// 执行依赖gameperf接口的初始化
    /// </summary>
    public void CheckAfterInit()
    {
        CheckGiftRefresh();
    }

    public void ReadConf()
    {
        advGiftDatas = JsonUtil.ParseAdvGiftDatas();
    }

    private void LoadGiftDateTime()
    {
        advGiftDateTime = PlayerPrefs.GetString("advGiftDateTime");
        receiveCount = PlayerPrefs.GetInt("advReceiveCount", 0);
        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run starts a
        // fresh day here.
        if (advGiftDateTime == string.Empty || advGiftDateTime == null)
        {
            ResetGift();
        }
    }

    private void ResetGift()
    {
        advGiftDateTime = TimeManager.GetInstance().Now().ToString();
        PlayerPrefs.SetString("advGiftDateTime", advGiftDateTime);
        receiveCount = 0;
        PlayerPrefs.SetInt("advReceiveCount", receiveCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 跨天重置领取状态
    /// </summary>
    public void CheckGiftRefresh()
    {
        if (TimeManager.GetInstance().IsDayRefresh(advGiftDateTime))
        {
            ResetGift();
        }
    }

    /// <summary>
    /// 是否都领完了
    /// </summary>
    public bool IsReceiveAll()
    {
        if(receiveCount >= advGiftDatas.Count)
        {
            return true;
        }
        return false;
    }

    public void ReceiveGift()
    {
        // Callers check IsReceiveAll first, because GetCurAdvGiftData indexes the list with this
        // count.
        receiveCount++;
        PlayerPrefs.SetInt("advReceiveCount", receiveCount);
        PlayerPrefs.Save();
    }

    public AdvGiftData GetCurAdvGiftData()
    {
        // Valid only while receiveCount is below the gift count; once every gift is claimed, the
        // index is past the end of the list.
        return advGiftDatas[receiveCount];
    }

    public AdvGiftData GetAdvGiftData(int index)
    {
        // An out-of-range index logs an error and returns null instead of throwing.
        if(index >=0 && index < advGiftDatas.Count)
        {
            return advGiftDatas[index];
        }
        Debug.LogError("not found adv gift:" + index);
        return null;
    }

    public int GetAdvGiftDataCount()
    {
        return advGiftDatas.Count;
    }
}
