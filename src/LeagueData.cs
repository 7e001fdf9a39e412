/*
 * Defines plain data holders for league tiers and league members, plus a serializable wrapper so a
 * member list can pass through Unity's serializer as one object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LeagueData
{
    public LeagueLevel lev;
    public int maxWinning;
    public string icon = string.Empty;
    public string name = string.Empty;
    public int minWinning1;
    public int minWinning3;
    public int minWinningProm;
    public List<AwardData> awDatas;
}


[Serializable]
public class LeagueMemberInfo
{
    public string name;
    public int winning;
    public int country;
    public int head;
    public int lastWinning;//上赛季积分
    public int maxWinning;//历史最大积分

    public LeagueMemberInfo()
    { }

    public LeagueMemberInfo(string nm, int wng, int cntry, int hd)
    {
        name = nm;
        winning = wng;
        country = cntry;
        head = hd;
    }
}

[Serializable]    
public class LeagueMemberInfolist{
    /// <summary>
    /// A private field needs SerializeField for Unity's serializer to include the list.
    /// </summary>
    [SerializeField]
    private List<LeagueMemberInfo> memberDatas;

    public LeagueMemberInfolist(List<LeagueMemberInfo> target)
    {
        // Keeps the caller's list by reference, so ToList and Clear act on that same list.
        memberDatas=target;
    }
    public List<LeagueMemberInfo> ToList()
    {
        return memberDatas;
    }

    public void Clear(){
        memberDatas.Clear();
    }
}
