/*
 * Keeps the player's weekly league state and saves nearly every change to PlayerPrefs as soon as
 * it happens. Offline, it simulates a 20-seat league. Nineteen generated members each get a target
 * winning based on their position. They grow toward it each time another tenth of the week passes,
 * and they are ordered through an index list that the player's rank is read against. Online,
 * server JSON is merged with the top generated members into a 20-entry list, and the week and
 * league numbers drive leagueStatus. ReadConf must run before anything that calls GetLeagueData,
 * and InitData must run before CheckAfterInit, which builds the first league or reloads the saved
 * one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using SimpleJSON;

public class LeagueLevDataManager
{
    /// <summary>
    /// Single instance, created lazily; the constructor is protected, so GetInstance is the way in.
    /// </summary>
    static LeagueLevDataManager instance;
    /// <summary>
    /// Seconds in seven days (7 * 24 * 3600); GetLeagueFinishPercent measures week progress against
    /// it.
    /// </summary>
    public const float secondsCountsOfWeek = 604800.0f;
    /// <summary>
    /// Per-level configuration, read as leagueDatas[leagueLevel - 1]; it stays null until ReadConf
    /// runs.
    /// </summary>
    private List<LeagueData> leagueDatas;
    /// <summary>
    /// Season end as DateTime.ToString text; it is parsed back with Convert.ToDateTime wherever it
    /// is used.
    /// </summary>
    public string seasonFinishTime = string.Empty;
    /// <summary>
    /// The 19 generated members; null until they are generated on first open or loaded from
    /// PlayerPrefs.
    /// </summary>
    private LeagueMemberInfolist leagueMemberInfos;
    /// <summary>
    /// Indexes into leagueMemberInfos sorted by winning, highest first; OrderMemberInfo rebuilds it
    /// and it is never saved.
    /// </summary>
    private List<int> leagueMemberOrdered;
    /// <summary>
    /// Online ranking of 20 entries built by MergeRanks.
    /// </summary>
    private List<LeagueMemberInfo> realList = new List<LeagueMemberInfo>();
    private List<LeagueMemberInfo> trophiesRanks = new List<LeagueMemberInfo>();
    public int leagueLevel = 1;
    public int maxLeaguCount = 7;
    /// <summary>
    /// Stays 1 until the first league has been generated and saved.
    /// </summary>
    private int isFirstLoad = 1;
    public int isLeagueInBalance= 0;
    /// <summary>
    /// Number of tenth-of-week ticks already applied to member winnings; 11 is reached only once
    /// the week's percent hits 1.0.
    /// </summary>
    private int refreshTimes = 0;
    /// <summary>
    /// Committed weekly winnings; only this total is ranked.
    /// </summary>
    public int playerWeekWinning= 0;
    /// <summary>
    /// Pending winnings, moved into playerWeekWinning by AddPlayerWeekWinnings.
    /// </summary>
    public int playerWeekAdd=0;
    public int leagueno = 0;
    public int lastLeagueno = 0;
    public int leagueStatus = 0;
    public int gameWeek = 1;
    public int lastGameWeek = 1;
    /// <summary>
    /// Player's online seat; 20 is the last seat.
    /// </summary>
    public int rank = 20;
    /// <summary>
    /// Zero means the trophies ranking has not been loaded in this run.
    /// </summary>
    public long lastLoadTrophiesRankTime = 0;
    public int trophiesRank = 0;
    protected LeagueLevDataManager()
    {

    }
    public static LeagueLevDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new LeagueLevDataManager();
        }
        return instance;
    }
    public void ReadConf()
    {
        leagueDatas = JsonUtil.ParseLeagueDatas();
    }

    public void InitData()
    {
        // Restores every saved counter; the member list itself is loaded later by CheckAfterInit.
        isFirstLoad = PlayerPrefs.GetInt("isFirstLoad", 1);
        leagueLevel= PlayerPrefs.GetInt("PlayerLeagueLevel", 1);
        refreshTimes= PlayerPrefs.GetInt("LeagueRankRefreshTimes",0);
        playerWeekWinning= PlayerPrefs.GetInt("playerWeekWinning", 0);
        playerWeekAdd = PlayerPrefs.GetInt("playerWeekAdd", 0);
        gameWeek = PlayerPrefs.GetInt("gameWeek", 0);
        leagueno = PlayerPrefs.GetInt("leagueno", 0);
        lastGameWeek = PlayerPrefs.GetInt("lastGameWeek", 0);
        lastLeagueno = PlayerPrefs.GetInt("lastLeagueno", 0);
        leagueStatus = PlayerPrefs.GetInt("leagueStatus", 0);
        rank = PlayerPrefs.GetInt("weekWinningRank", 20);
        lastLoadTrophiesRankTime = 0;
        // With no week stored yet, the pending amount is set equal to the whole committed total.
        if(gameWeek==0){
            playerWeekAdd= playerWeekWinning;
            PlayerPrefs.SetInt("playerWeekAdd", playerWeekAdd);
            PlayerPrefs.Save();
        }
    }
    public void CheckAfterInit()
    {
        // The first run builds a league from scratch; later runs reload the saved members and,
        // online, ask the server for the state matching leagueStatus.
        if (isFirstLoad == 1)
        {
            GenearalLeagueMemberForFirstOpen();
        }
        else
        {
            LoadLocalLeagueMember();
            if (leagueStatus == 1)
            {
                // Status 1 sends "fwlg" and status 0 sends "upwn"; any other status sends nothing.
                NetManager.GetInstance().SendMsgToWs("fwlg", null, null, 20, 0);
            }else if(leagueStatus == 0)
            {
                NetManager.GetInstance().SendMsgToWs("upwn", null, null, 20, 0);
            }
        }
    }
    /// <summary>
    /// The order matters. The finish time must exist before RefreshMemberWinnings reads the week
    /// percent, and targets must be set before winnings grow toward them. Passing false skips Clear
    /// because no member list exists yet on first open.
    /// </summary>
    protected void GenearalLeagueMemberForFirstOpen()
    {
        AdjustLeagueFinishTime();
        GeneralNewLeagueMembers(false);
        InitMemberLastWinnings();
        RefreshMemberWinnings();
        OrderMemberInfo();
        SaveMemberInfo();
        isFirstLoad = 0;
        PlayerPrefs.SetInt("isFirstLoad", isFirstLoad);
        playerWeekWinning = 0;
        PlayerPrefs.SetInt("playerWeekWinning", playerWeekWinning);
        playerWeekAdd = 0;
        PlayerPrefs.SetInt("playerWeekAdd",0);
        leagueStatus = 0;
        PlayerPrefs.SetInt("leagueStatus", leagueStatus);
        realList.Clear();
        rank = 20;
        PlayerPrefs.SetInt("weekWinningRank", rank);
        PlayerPrefs.Save();

        // Reports reaching the first league level to the tracker.
        UmengTrack.Track(UmengTrack.TRACK_ID.leagueLevel, 0, "level1", string.Empty);
    }

    /// <summary>
    /// The level change must come first. ResetPlayerLeagueLev ranks the player against the old
    /// ordered list and the old weekly winnings, and the new members then get targets from the new
    /// level's data. Resetting the refresh count to 0 makes the first refresh apply every tick
    /// since the week began.
    /// </summary>
    public void ResetLeagueRankMemberInfo()
    {
        ResetPlayerLeagueLev();
        AdjustLeagueFinishTime();
        ResetNextRefreshTimes();
        GeneralNewLeagueMembers(true);
        InitMemberLastWinnings();
        RefreshMemberWinnings();
        OrderMemberInfo();
        SaveMemberInfo();
        playerWeekWinning = 0;
        PlayerPrefs.SetInt("playerWeekWinning", playerWeekWinning);
        rank = 20;
        PlayerPrefs.SetInt("weekWinningRank", rank);
        leagueStatus = 0;
        PlayerPrefs.SetInt("leagueStatus", leagueStatus);
        realList.Clear();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Top five seats promote, except at the last configured level.
    /// </summary>
    public bool IsPlayerLeagueUpgrade()
    {
        int rank = GetPlayerLeagueRank();
        if (leagueLevel < GetLeagueLevCount() && rank <= 5)
        {
            return true;
        }
        return false;
    }
    protected void ResetPlayerLeagueLev()
    {
        if (IsPlayerLeagueUpgrade())
        {
            leagueLevel++;
            // Keeps leagueLevel within leagueDatas so GetLeagueData stays in range.
            leagueLevel = leagueLevel <= leagueDatas.Count ? leagueLevel : leagueDatas.Count;
            // Sends "ull" only when the level rose; the level is saved either way.
            NetManager.GetInstance().SendMsgToWs("ull", null, null, 30, 2);
        }
        PlayerPrefs.SetInt("PlayerLeagueLevel", leagueLevel);
        PlayerPrefs.Save();
    }
    public void SetPlayerLeagueLev(int value){
        // Rejects zero and negatives because GetLeagueData reads leagueDatas[leagueLevel - 1].
        if (value <= 0)
        {
            Debug.LogError("SetPlayerLeagueLev failed:value=" + value);
            return;
        }
        leagueLevel = value;
        PlayerPrefs.SetInt("PlayerLeagueLevel", leagueLevel);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Regrows, reorders and saves members at most once per new tenth of the week; returns whether
    /// anything changed.
    /// </summary>
    public bool CheckLeagueRankRefresh()
    {
        // refreshTimes goes above 10 only after a refresh at 100% of the week, so later calls do
        // nothing.
        if (refreshTimes > 10)
        {
            return false;
        }
        if (IsRefreshLeagueRank())
        {
            RefreshMemberWinnings();
            OrderMemberInfo();
            SaveMemberInfo();
            return true;
        }
        return false;
    }
    public bool IsLeagueWeekFinish()
    {
        // Offline, the local clock decides; online, only the status set by FinishLeague counts.
        if (!GameConfig.isOnline)
        {
            float percent = GetLeagueFinishPercent();
            if (percent >= 1.0f)
            {
                return true;
            }
        }else if(leagueStatus == (int)LeagueStatus.finish)
        {
            return true;
        }
        return false;
    }

    public void AddPlayerWeekWinningsCatch(int count)
    {
        // Pending amount; it does not affect rank until AddPlayerWeekWinnings commits it.
        playerWeekAdd += count;
        PlayerPrefs.SetInt("playerWeekAdd", playerWeekAdd);
        PlayerPrefs.Save();
    }

    public void AddPlayerWeekWinnings()
    {
        // Commits the pending amount and clears it, so each caught amount is counted once.
        playerWeekWinning += playerWeekAdd;
        PlayerPrefs.SetInt("playerWeekWinning", playerWeekWinning);
        playerWeekAdd = 0;
        PlayerPrefs.SetInt("playerWeekAdd", playerWeekAdd);
        PlayerPrefs.Save();
    }

    public void ResetPlayerWeekWinningsCatch()
    {
        playerWeekAdd = 0;
        PlayerPrefs.SetInt("playerWeekAdd", playerWeekAdd);
        PlayerPrefs.Save();
    }
    public void ResetPlayerWeekWinnings()
    {
        playerWeekWinning = 0;
        PlayerPrefs.SetInt("playerWeekWinning", playerWeekWinning);
        PlayerPrefs.Save();
    }

    protected void LoadLocalLeagueMember()
    {
        seasonFinishTime= PlayerPrefs.GetString("seasonFinishTime",string.Empty);
        isLeagueInBalance = PlayerPrefs.GetInt("isLeagueInBalance",0);
        string json = PlayerPrefs.GetString("leagueMemberInfos",string.Empty);
        // The ordering is not saved, so it is rebuilt right after parsing.
        List<LeagueMemberInfo> members = JsonUtil.ParseLeagueMenberString(json);
        leagueMemberInfos = new LeagueMemberInfolist(members);
        OrderMemberInfo();
    }
    protected void SaveMemberInfo()
    {
        // The stored JSON is the same text that LoadLocalLeagueMember parses back with
        // JsonUtil.ParseLeagueMenberString.
        string json = JsonUtility.ToJson(leagueMemberInfos);
        PlayerPrefs.SetString("leagueMemberInfos", json);
        PlayerPrefs.Save();
    }
    protected void OrderMemberInfo()
    {
        // Starts from the identity order 0..n-1; only the index list is sorted, and members keep
        // their positions.
        leagueMemberOrdered = new List<int>();
        for (int i = 0; i < leagueMemberInfos.ToList().Count;i++)
        {
            leagueMemberOrdered.Add(i);
        }
        QSortMember(0, leagueMemberOrdered.Count - 1);
    }
    /// <summary>
    /// In-place quicksort of the index range [left, right], descending by winning, with the
    /// leftmost entry as pivot. Example: winnings 5, 9, 3 at indexes 0, 1, 2 end as 1, 0, 2 (9, 5,
    /// 3). Equal winnings may land on either side.
    /// </summary>
    protected void QSortMember(int left,int right)
    {
        if (left >= right)
        {
            return;
        }
        int point = leagueMemberInfos.ToList()[leagueMemberOrdered[left]].winning;
        int low = left, high = right;
        int pivotMember = leagueMemberOrdered[left];
        while (low < high)
        {
            // Hole-filling partition: an entry with more than the pivot moves into the left hole,
            // and an entry with less moves into the right hole.
            while (low < high && leagueMemberInfos.ToList()[leagueMemberOrdered[high]].winning <= point)
            {
                high--;
            }
            leagueMemberOrdered[low] = leagueMemberOrdered[high];
            while (low < high && leagueMemberInfos.ToList()[leagueMemberOrdered[low]].winning >= point)
            {
                low++;
            }
            leagueMemberOrdered[high] = leagueMemberOrdered[low];
        }
        // The pivot goes into the final hole; everything left of it has at least its winning.
        leagueMemberOrdered[low] = pivotMember;
        QSortMember(left, low - 1);
        QSortMember(low + 1, right);
    }
    /// <summary>
    /// Moves the configured first finish time by whole weeks so that it falls less than seven days
    /// ahead of now.
    /// </summary>
    private void AdjustLeagueFinishTime()
    {
        DateTime ftime = Convert.ToDateTime(GameConfig.leagueFirstFinishTime);
        TimeSpan span = ftime - TimeManager.GetInstance().Now();
        int days = span.Days;
        float seconds = (float)span.TotalSeconds;
        int weekIn = 7;
        int daysAdjust = 0;
        if (seconds >= 0)
        {
            // Future case: removes full weeks. Example: 17 days 5 hours ahead gives 17/7 = 2, so
            // −14 days leaves 3 days 5 hours.
            daysAdjust = -(days / weekIn) * weekIn;
        }
        else
        {
            // Past case: span.Days is negative. Example: −10 days 3 hours gives (10/7 + 1) * 7 =
            // 14, so the new end is 3 days 21 hours ahead.
            daysAdjust = ((-days / weekIn) + 1) * weekIn;
        }
        TimeSpan today = new TimeSpan(daysAdjust, 0, 0, 0);
        ftime = ftime + today;
        seasonFinishTime = ftime.ToString();
        PlayerPrefs.SetString("seasonFinishTime", seasonFinishTime);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Once the stored finish time has passed, rolls it forward to the next weekly finish and opens
    /// settlement.
    /// </summary>
    public void CheckSeasonFinished()
    {
        DateTime ftime = Convert.ToDateTime(seasonFinishTime);
        TimeSpan span = ftime - TimeManager.GetInstance().Now();
        float seconds = (float)span.TotalSeconds;
        if (seconds < 0)
        {
            int days = span.Days;
            int weekIn = 7;
            int daysAdjust = 0;
            // Example: 2 days past gives (2/7 + 1) * 7 = 7 days added, so the next finish is 5
            // days ahead.
            daysAdjust = ((-days / weekIn) + 1) * weekIn;
            TimeSpan today = new TimeSpan(daysAdjust, 0, 0, 0);
            ftime = ftime + today;
            seasonFinishTime = ftime.ToString();
            PlayerPrefs.SetString("seasonFinishTime", seasonFinishTime);
            PlayerPrefs.Save();
            SeasonBalanceBegin();
        }
    }
    public void SeasonBalanceBegin()
    {
        // Flag saved for other code to read until SeasonBalanceOver clears it.
        isLeagueInBalance = 1;
        PlayerPrefs.SetInt("isLeagueInBalance", isLeagueInBalance);
        PlayerPrefs.Save();
    }
    public void SeasonBalanceOver()
    {
        isLeagueInBalance = 0;
        PlayerPrefs.SetInt("isLeagueInBalance", isLeagueInBalance);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Builds 19 members, and with the player that makes 20 seats. Each member has an even chance
    /// of being a robot or a made-up player, and all start with 0 winnings.
    /// </summary>
    private void GeneralNewLeagueMembers(bool isClear)
    {
        if (isClear) {
            leagueMemberInfos.Clear();
        }
        int maxCount = 19;
        List<LeagueMemberInfo> members = new List<LeagueMemberInfo>();
        List<int> robotIndexs = new List<int>();
        for (int i = 0; i < maxCount; i++)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)//50%机器
            {
                int robotindex = 0;
                // At levels 1–3, robots come from index 50 up; Range's int upper bound is
                // exclusive.
                if (leagueLevel<4)//前3段
                {
                    robotindex = UnityEngine.Random.Range(50, RobotManager.GetRobotCount());
                    // Redraws until the robot index is unused in this league, so no robot appears
                    // twice.
                    while (robotIndexs.IndexOf(robotindex) >= 0)
                    {
                        robotindex = UnityEngine.Random.Range(50, RobotManager.GetRobotCount());
                    }
                    robotIndexs.Add(robotindex);
                }
                else
                {
                    robotindex = UnityEngine.Random.Range(0, RobotManager.GetRobotCount());
                    while (robotIndexs.IndexOf(robotindex) >= 0)
                    {
                        robotindex = UnityEngine.Random.Range(0, RobotManager.GetRobotCount());
                    }
                    robotIndexs.Add(robotindex);
                }
                RobotInfo robot = RobotManager.GetRobot(robotindex);
                LeagueMemberInfo lmi = new LeagueMemberInfo(robot.name, 0, robot.country,robot.head);
                members.Add(lmi);
            }
            else//玩家
            {
                int userId = 0;
                // The loop starts at 0 so it runs at least once; 0 and the player's own id are
                // both redrawn.
                while (userId == GameDataManager.userId || userId==0)
                {
                    userId =UnityEngine.Random.Range(1,1000000);
                }
                string name = "player"+ userId;
                int country = 1;
                int header = 1;
                int selectType = UnityEngine.Random.Range(0,5);
                // selectType 0–1 gives country 1–28; 2–3 gives any country from 1 to
                // GetCountryCount() − 1; 4 gives the player's own country.
                if (selectType < 2)//40系统随机(1~28)
                {
                    country = UnityEngine.Random.Range(1,29);
                }else if (selectType < 4)//40%做随机
                {
                    country = UnityEngine.Random.Range(1, CountryManager.GetCountryCount());
                }
                else//20自己
                {
                    if(CountryManager.selectIndex != 0)
                    {
                        country= CountryManager.selectIndex;
                    }else
                    {
                        // Falls back to 1–28 when the player has no country selected.
                        country = UnityEngine.Random.Range(1, 29);
                    }
                }
                LeagueMemberInfo lmi = new LeagueMemberInfo(name,0,country,header);
                members.Add(lmi);
            }
        }
        leagueMemberInfos = new LeagueMemberInfolist(members);
    }
    /// <summary>
    /// Sets each member's target lastWinning by list position, not by rank. Positions 0–4 scale
    /// this level's configured minimums. Positions 5 and up fall from the value set just before
    /// them, so the order of the loop matters.
    /// </summary>
    private void InitMemberLastWinnings()
    {
        int tempWin = 0;
        for (int i = 0; i < GetRobotMemberCount(); i++)
        {
            LeagueMemberInfo memberInfo = GetMemberInfo(i);
            if (i == 0)
            {
                int addPercent1 = UnityEngine.Random.Range(0, 31);
                // Position 0 gets minWinning1 plus 0–30%; Range(10, 11) always returns 10, so its
                // cap is exactly 110% of maxWinning.
                memberInfo.lastWinning = (int)(GetLeagueData().minWinning1 * (1.0f + addPercent1 * 0.01f));
                int addPercent2 = UnityEngine.Random.Range(10, 11);
                memberInfo.maxWinning = (int)(GetLeagueData().maxWinning * (1.0f + addPercent2 * 0.01f));
            }
            else if (i == 1)
            {
                int addPercent1 = UnityEngine.Random.Range(21, 51);
                memberInfo.lastWinning = (int)(GetLeagueData().minWinning3 * (1.0f + addPercent1 * 0.01f));
                int addPercent2 = UnityEngine.Random.Range(10, 15);
                // Position 1 gets a cap of 86–90% of maxWinning; only positions 0 and 1 ever get
                // maxWinning set here.
                memberInfo.maxWinning = (int)(GetLeagueData().maxWinning * (1.0f - addPercent2 * 0.01f));
            }
            else if (i == 2)
            {
                int addPercent1 = UnityEngine.Random.Range(0, 21);
                memberInfo.lastWinning = (int)(GetLeagueData().minWinning3 * (1.0f + addPercent1 * 0.01f));
            }
            else if (i == 3)
            {
                int addPercent1 = UnityEngine.Random.Range(21, 101);
                memberInfo.lastWinning = (int)(GetLeagueData().minWinningProm * (1.0f + addPercent1 * 0.01f));
            }
            else if(i == 4)
            {
                int addPercent1 = UnityEngine.Random.Range(0, 11);
                memberInfo.lastWinning = (int)(GetLeagueData().minWinningProm * (1.0f + addPercent1 * 0.01f));
            }
            else if (i < 12)
            {
                int addPercent = UnityEngine.Random.Range(3, 16);
                // Positions 5–11 drop 6–30% from the previous target. Example: 10000 with
                // addPercent 5 gives 9000.
                memberInfo.lastWinning = (int)(tempWin * (1.0f - addPercent * 0.02f));
            }
            else
            {
                int addPercent = UnityEngine.Random.Range(5, 16);
                // Positions 12–18 drop 25–75% from the previous target.
                memberInfo.lastWinning = (int)(tempWin * (1.0f - addPercent * 0.05f));
            }
            // Rounds down to a multiple of 200. Example: 9150 becomes 9000.
            memberInfo.lastWinning = memberInfo.lastWinning / 200 * 200;
            if (memberInfo.lastWinning < 0)
            {
                memberInfo.lastWinning = 0;
            }
            tempWin = memberInfo.lastWinning;
        }
    }
    
    public float GetLeagueFinishPercent()
    {
        DateTime ftime = Convert.ToDateTime(seasonFinishTime);
        TimeSpan span= ftime-TimeManager.GetInstance().Now();
        float seconds = (float)span.TotalSeconds;
        // Fraction of the week elapsed. Example: 3.5 days left (302400 s) gives 0.5. The value
        // exceeds 1 after the finish and is negative if more than a week remains.
        float percent = (secondsCountsOfWeek - seconds) / secondsCountsOfWeek;
        return percent;

    }
    public void UpdateNextRefreshTimes(float percent)
    {
        // Tick number is floor(percent * 10) + 1. Example: 0.35 gives 4, and 1.0 gives 11.
        refreshTimes = (int)(percent * 100.0f * 0.1f) + 1;
        PlayerPrefs.SetInt("LeagueRankRefreshTimes", refreshTimes);
        PlayerPrefs.Save();
    }
    public void ResetNextRefreshTimes()
    {
        refreshTimes = 0;
        PlayerPrefs.SetInt("LeagueRankRefreshTimes", refreshTimes);
        PlayerPrefs.Save();
    }
    public bool IsFinishLeagueWeek()
    {
       float percent = GetLeagueFinishPercent();
        if (percent >= 1.0f)
        {
            return true;
        }
        return false;
    }
    public bool IsRefreshLeagueRank()
    {
        float percent = GetLeagueFinishPercent();
        // True when more tenths of the week have passed than refreshTimes records.
        int times = (int)(percent * 100.0f * 0.1f) + 1;
        if(times> refreshTimes)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Applies every tick that has passed since the last refresh and then records the new tick
    /// count. Positions 0 and 1 chase the player once the player beats their target; the rest grow
    /// toward their targets.
    /// </summary>
    private void RefreshMemberWinnings()
    {
        float percent = GetLeagueFinishPercent();
        bool isFinished = false;
        // From 90% of the week, members that are not chasing jump straight to their final targets.
        if(percent>= 0.90f)
        {
            isFinished = true;
        }
        int times = (int)(percent * 100.0f * 0.1f) + 1;
        // Ticks to apply now. Example: refreshTimes 1 at percent 0.25 gives 3 − 1 = 2 growth
        // steps.
        int timesRefresh = times -refreshTimes;
        if (isFinished)
        {
            for (int i = 0; i < GetRobotMemberCount(); i++)
            {
                LeagueMemberInfo memberInfo = GetMemberInfo(i);
                if (i == 0)
                {
                    if (playerWeekWinning > memberInfo.lastWinning)
                    {
                        // Position 0 lands 10–25% above the player, limited by its maxWinning.
                        float per = UnityEngine.Random.Range(0.1f, 0.25f);
                        int win = (int)(playerWeekWinning * (1.0f + per));
                        if (win > memberInfo.maxWinning)
                        {
                            win = memberInfo.maxWinning;
                        }
                        memberInfo.winning = win;
                        continue;
                    }
                }else if (i == 1)
                {
                    if (playerWeekWinning > memberInfo.lastWinning)
                    {
                        // Position 1 lands between half of the player's total and 5% above it,
                        // also limited by its maxWinning.
                        float per = UnityEngine.Random.Range(-0.5f, 0.05f);
                        int win = (int)(playerWeekWinning * (1.0f + per));
                        if (win > memberInfo.maxWinning)
                        {
                            win = memberInfo.maxWinning;
                        }
                        memberInfo.winning = win;
                        continue;
                    }
                }
                {
                    // This block runs for every member not skipped by continue, including
                    // positions 0 and 1 when the player is below their targets.
                    memberInfo.winning = memberInfo.lastWinning;
                }
                
            }
        }
        else
        {
            for (int i = 0; i < GetRobotMemberCount(); i++)
            {
                LeagueMemberInfo memberInfo = GetMemberInfo(i);
                if (i == 0)
                {
                    if (playerWeekWinning > memberInfo.lastWinning)
                    {
                        float per = UnityEngine.Random.Range(0.1f, 0.25f);
                        int win=(int)(playerWeekWinning * (1.0f + per));
                        if (win > memberInfo.maxWinning)
                        {
                            win= memberInfo.maxWinning;
                        }
                        memberInfo.winning = win;
                        continue;
                    }
                }else if (i == 1)
                {
                    if (playerWeekWinning > memberInfo.lastWinning)
                    {
                        float per = UnityEngine.Random.Range(-0.5f, 0.05f);
                        int win = (int)(playerWeekWinning * (1.0f + per));
                        if (win > memberInfo.maxWinning)
                        {
                            win = memberInfo.maxWinning;
                        }
                        memberInfo.winning = win;
                        continue;
                    }
                }
                if (memberInfo.winning < memberInfo.lastWinning)
                {
                    for (int j = 0; j < timesRefresh; j++)
                    {
                        if (percent < 0.1f)
                        {
                            // During the first tenth, each tick adds 5–10% of the target; later
                            // ticks add 5–25%.
                            memberInfo.winning += (int)(memberInfo.lastWinning * 0.01f * UnityEngine.Random.Range(5, 11));
                        }
                        else
                        {
                            memberInfo.winning += (int)(memberInfo.lastWinning * 0.01f * UnityEngine.Random.Range(5, 26));
                        }
                    }
                    if (memberInfo.winning > memberInfo.lastWinning)
                    {
                        memberInfo.winning = memberInfo.lastWinning;
                    }
                    // From 70% of the week, a member still under half its target is set to 50–61%
                    // of it.
                    if(percent>=0.7f && memberInfo.winning < memberInfo.lastWinning *0.5f)
                    {
                        memberInfo.winning =(int)(memberInfo.lastWinning * 0.01f * UnityEngine.Random.Range(50f, 61f));
                    }
                    // Rounds down to a multiple of 200, matching InitMemberLastWinnings.
                    memberInfo.winning = memberInfo.winning / 200 * 200;
                }
            }
        }
        UpdateNextRefreshTimes(percent);
    }

    public LeagueMemberInfo GetMemberInfo(int index)
    {
        return leagueMemberInfos.ToList()[index];
    }

    public int GetMemberCount()
    {
        // Offline counts the generated members; online counts the merged list.
        if (!GameConfig.isOnline)
        {
            return leagueMemberInfos.ToList().Count;
        }
        return realList.Count;
    }
    public int GetRobotMemberCount()
    {
        return leagueMemberInfos.ToList().Count;
    }
    public LeagueData GetLeagueData()
    {
        // leagueLevel is 1-based.
        return leagueDatas[leagueLevel-1];
    }
    public int GetLeagueLevCount()
    {
        return leagueDatas.Count;
    }
    /// <summary>
    /// Offline, the player takes the first seat whose member has fewer winnings. Example: 9000,
    /// 7000, 4000 with the player at 8000 gives rank 2. A tie places the player below.
    /// </summary>
    public int GetPlayerLeagueRank()
    {
        if (!GameConfig.isOnline)
        {
            // No member has fewer winnings, so the player takes the last of the 20 seats.
            int myRank = 20;//等级的座次
            for (int i = 0; i < leagueMemberOrdered.Count; i++)
            {
                if (playerWeekWinning > leagueMemberInfos.ToList()[leagueMemberOrdered[i]].winning)
                {
                    myRank = i + 1;
                    break;
                }
            }
            return myRank;
        }
        return rank;
    }
    public LeagueMemberInfo GetRealMemberInfoRank(int rank)
    {
        // rank is 1-based in both lookups.
        return realList[rank - 1];
    }
    public LeagueMemberInfo GetMemberInfoByRank(int rank)
    {
        return leagueMemberInfos.ToList()[leagueMemberOrdered[rank - 1]];
    }
    public int GetSeasonGoldReward(int rank)
    {
        // Simplifies to 3000L + (10 − rank) * 500L. Example: level 2, rank 1 gives 6000 + 9000 =
        // 15000.
        return 3000 * leagueLevel + (6 - (rank - 4)) * 500 * leagueLevel;
    }
    public int GetSeasonRewardChestId(int rank)
    {
        // Three ids per level: rank 1 gives the highest and rank 3 the lowest. Example: level 1
        // gives 24, 23, 22.
        return 22 + (leagueLevel - 1) * 3 + (3 - rank);
    }
    //检查新的一周是否来临
    public bool CheckWeekChange(int week){
        if(gameWeek!=week){
            // No previous week recorded, so the new week becomes the last week without an old
            // league to settle.
            if (lastGameWeek == 0)
            {
                lastGameWeek = week;
                lastLeagueno = 0;
            }else
            {
                lastGameWeek = gameWeek;
                lastLeagueno = leagueno;
                // The week just left still needs settling.
                leagueStatus = (int)LeagueStatus.waitingFinish;
                PlayerPrefs.SetInt("leagueStatus", leagueStatus);
            }
            PlayerPrefs.SetInt("lastGameWeek", lastGameWeek);
            PlayerPrefs.SetInt("lastLeagueno", lastLeagueno);
            gameWeek =week;
            // A week change clears the league number until a new one is known.
            leagueno = 0;
            PlayerPrefs.SetInt("gameWeek", gameWeek);
            PlayerPrefs.SetInt("leagueno", leagueno);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }
    //新周或联盟变化
    public bool CheckWeekLeagueNo(int week,int lgno)
    {
        // Same week change handling as CheckWeekChange, but it adopts the new league number at
        // once.
        if (gameWeek != week) 
        {
            if (lastGameWeek == 0)
            {
                lastGameWeek = week;
                lastLeagueno = 0;
            }
            else
            {
                lastGameWeek = gameWeek;
                lastLeagueno = leagueno;
                leagueStatus = (int)LeagueStatus.waitingFinish;
                PlayerPrefs.SetInt("leagueStatus", leagueStatus);
            }
            gameWeek = week;
            leagueno = lgno;
            PlayerPrefs.SetInt("gameWeek", gameWeek);
            PlayerPrefs.SetInt("leagueno", leagueno);
            PlayerPrefs.SetInt("lastGameWeek", lastGameWeek);
            PlayerPrefs.SetInt("lastLeagueno", lastLeagueno);
            PlayerPrefs.Save();
            return true;
        }else if(leagueno != lgno )//不同联赛的切换不需要发放奖励
        {
            // Within the same week, the league being left is recorded as the last one; otherwise
            // the earlier week's league is kept.
            if (lastGameWeek == gameWeek)
            {
                lastLeagueno = leagueno;
                PlayerPrefs.SetInt("lastLeagueno", lastLeagueno);
            }
            leagueno = lgno;
            PlayerPrefs.SetInt("leagueno", leagueno);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }
    public void FinishLeague()
    {
        leagueStatus = (int)LeagueStatus.finish;
        PlayerPrefs.SetInt("leagueStatus", leagueStatus);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Builds the 20-entry online ranking. The top frontcount generated members, in order, are
    /// merged with server members taken in the order sent, and the player's server rank is turned
    /// into a seat.
    /// </summary>
    public void MergeRanks(JSONNode data)
    {
        realList.Clear();
        int myrank = data["rank"].AsInt;
        JSONNode members = data["members"];
        // frontcount = 20 − server count, clamped to 3..19, so frontcount plus appCount is always
        // 20. Example: 5 members give 15 generated seats.
        int frontcount = 20 - members.Count;
        if (frontcount < 3)
        {
            frontcount = 3;
        }
        if(frontcount > 19)
        {
            frontcount =19 ;
        }
        for (int n = 0; n < frontcount; n++)
        {
            realList.Add(leagueMemberInfos.ToList()[leagueMemberOrdered[n]]);
        }
        // With at most one server member, the player takes seat 20 after the generated members.
        if (members.Count <= 1) {
            rank = 20;
            LeagueMemberInfo self = GeneralSelfInfo();
            realList.Add(self);
            PlayerPrefs.SetInt("weekWinningRank", rank);
            PlayerPrefs.Save();
            return;
        }
        int lastRobotMemPos = 0;//容纳数据的list
        int robotMemPos = 0;//已获取的服务器成员
        int resultRank = -1;
        int appCount = 20 - frontcount;
        int selfCount = 0;
        // lastRobotMemPos is the realList slot being compared, and robotMemPos counts generated
        // members already placed above. Each pass either inserts the server member or steps past
        // one generated member.
        while (selfCount < appCount)
        {
            LeagueMemberInfo inof = new LeagueMemberInfo();
            inof.country = members[selfCount]["country"].AsInt;
            inof.winning = members[selfCount]["winning"].AsInt;
            inof.name = members[selfCount]["name"];
            inof.head = members[selfCount]["head"].AsInt;
            // Once every generated front member is passed, the remaining server members are
            // appended.
            if (robotMemPos == frontcount)
            {
                realList.Add(inof);
                if (myrank == selfCount + 1)
                {
                    // Seat = generated members above + the player's position among server members.
                    // Example: generated 9000, 6000, 3000 and server 7000, 5000 put the server
                    // entries at seats 2 and 4.
                    resultRank = robotMemPos + (selfCount + 1);
                }
                selfCount++;
            }
            else 
            {
                if (inof.winning >= realList[lastRobotMemPos].winning)
                {
                    realList.Insert(lastRobotMemPos, inof);
                    if (myrank == selfCount+1)
                    {
                        resultRank = robotMemPos+ (selfCount + 1);
                    }
                    selfCount++;
                }else
                {
                    robotMemPos++;
                }
                lastRobotMemPos++;
            }
        }
        if (resultRank == -1)
        {
            rank = 20;
            LeagueMemberInfo self = GeneralSelfInfo();
            // The player did not fit among the server members used, so the player replaces the
            // last of the 20 entries.
            realList[19]=self;
        }else
        {
            rank = resultRank;
        }
        PlayerPrefs.SetInt("weekWinningRank", rank);
        PlayerPrefs.Save();
    }
    private LeagueMemberInfo GeneralSelfInfo()
    {
        LeagueMemberInfo inof = new LeagueMemberInfo();
        inof.country = CountryManager.selectIndex;
        inof.winning = playerWeekWinning;
        inof.name = GameDataManager.GetPlayerName();
        inof.head = HeadManager.selfHead;
        return inof;
    }
    /// <summary>
    /// Commits pending winnings first, so the merge sees the player's updated total.
    /// </summary>
    public void CheckRankup(JSONNode data)
    {
        int lastrank = rank;
        AddPlayerWeekWinnings();
        MergeRanks(data);
        // A smaller rank number is a better seat; the rankUp event fires only while leagueStatus
        // is 0.
        if (leagueStatus == 0&&lastrank>rank)
        {
            GameEventManager.NoticeTriggerEvent(GameEventType.rankUp,null);
        }
    }
    public int GetRealMemCount()
    {
        return realList.Count;
    }

    /// <summary>
    /// Reloads when never loaded, when empty, or when 10*60 has passed on
    /// TimeManager.GetTimeStamp's clock since UpdateTrophiesRankTime.
    /// </summary>
    public bool NeedLoadTrophiesRank()
    {
        if (lastLoadTrophiesRankTime==0)
        {
            return true;
        }
        if (trophiesRanks.Count == 0)
        {
            return true;
        }
        long timeStamp = TimeManager.GetTimeStamp();
        long deltaTime = timeStamp- lastLoadTrophiesRankTime;
        if (deltaTime>=10*60)
        {
            return true;
        }
        
        return false;
    }
    public void UpdateTrophiesRankTime()
    {
        long timeStamp = TimeManager.GetTimeStamp();
        lastLoadTrophiesRankTime = timeStamp;
    }

    public void LoadTrophiesRanks(JSONNode data)
    {
        trophiesRank = data["rank"].AsInt;
        trophiesRanks.Clear();
        for(int i = 0; i < data["ranks"].Count; i++)
        {
            LeagueMemberInfo inof = new LeagueMemberInfo();
            inof.country = data["ranks"][i]["country"].AsInt;
            // The server's "total" field is stored in winning so the member display can be reused.
            inof.winning = data["ranks"][i]["total"].AsInt;
            inof.name = data["ranks"][i]["name"];
            inof.head = data["ranks"][i]["head"].AsInt;
            trophiesRanks.Add(inof);
        }
    }

    public int GetTrophiesCount()
    {
        return trophiesRanks.Count;
    }

    public LeagueMemberInfo GetTrophiesMemberInfo(int index)
    {
        return trophiesRanks[index];
    }

}
