/*
 * Keeps the game's static timers and counters: the ad-gold cooldown, strength regeneration, the
 * daily free-prize allowance, the challenge cooldown, the push interval, the score-submit
 * interval, and randomly drawn online-player counts per mode. Most times are held as DateTime
 * strings and several are persisted in PlayerPrefs. InitCD loads the saved state and creates the
 * online-count lists, so it must run before the online-count methods; CheckAfterInit loads the
 * ad-gold cooldown. The ad-gold cooldown runs on TimeManager's curTime, and most other timers run
 * on System.DateTime.Now.
 */
using System;
using System.Collections;
using UnityEngine;

public class CDManager 
{
    #region channel1

    /// <summary>
    /// Value of TimeManager curTime when the ad-gold cooldown began; it is only read while
    /// isAdvGoldCd is true.
    /// </summary>
    public static float lastCDStartForAdvGold;
    public static bool isAdvGoldCd;

    /// <summary>
    /// Time.time of the last online-count refresh. A value of 0 means none has happened yet, and
    /// CheckRefreshOnline treats that as due.
    /// </summary>
    public static float lastRefreshOnlineTime;

    /// <summary>
    /// After CheckRefreshOnlineCount, list index i holds the drawn count for data id i + 1, and
    /// each total field holds the sum of its list.
    /// </summary>
    public static ArrayList classicOnlineCount;
    public static int classicOnlineTotalCount;

    public static ArrayList rushOnlineCount;
    public static int rushOnlineTotalCount;

    public static ArrayList battleOnlineCount;
    public static int battleOnlineTotalCount;

    /// <summary>
    /// Start of the current strength regeneration interval as a DateTime string, and the seconds of
    /// progress carried into it; both are saved under the StrenthRst keys.
    /// </summary>
    public static string strengthRestoreStartTime;
    public static float strengthRestoreLastTime;

    /// <summary>
    /// One try start time per equipment type, read at slot EquipType minus one; an empty string
    /// means no try is running.
    /// </summary>
    public static string[] equipTryStartTime;
    public static string lastEquipTryPushTime;

    public static string lastPushGiftTime = string.Empty;

    public static string lastPrizeFreeTime = string.Empty;
    public static string lastPrizeRefreshDay = string.Empty;
    /// <summary>
    /// Free prize plays used since lastPrizeRefreshDay.
    /// </summary>
    public static int playPrizeCount;

    public static string lastChallengeRefreshTime = string.Empty;
    /// <summary>
    /// 1 while the challenge cooldown is active and 0 otherwise; the value is kept in PlayerPrefs.
    /// </summary>
    public static int isChallengeInCD;

    public static string lastMultiScoreSumitTime = string.Empty;

    #endregion

    /// <summary>
    /// 剩余时间转化为HH:mm:ss
    /// </summary>
    /// <param name="lastTime"></param>
    /// <returns></returns>    
    public static string TransToDataTime(float lastTime)
    {
        // Example: 3725 seconds gives 1 hour, 62 % 60 = 2 minutes and 5 seconds, shown as
        // 01:02:05. Fractions are cut off, not rounded.
        int iHour = (int)(lastTime / 3600);
        int iMin = (int)(lastTime / 60 % 60);
        int iSec = (int)(lastTime % 60);
        string time = string.Format("{0:D2}:{1:D2}:{2:D2}", iHour, iMin, iSec);

        return time;
    }

    /// <summary>
    /// 剩余时间转化为mm:ss
    /// </summary>
    /// <param name="lastTime"></param>
    /// <returns></returns>    
    public static string TransToMSDataTime(float lastTime)
    {
        // Minutes are not wrapped into hours, so 3725 seconds shows as 62:05.
        int iMin = (int)(lastTime / 60);
        int iSec = (int)(lastTime % 60);
        string time = string.Format("{0:D2}:{1:D2}", iMin, iSec);

        return time;
    }

    #region advgoldCd

    public static void SetAdvGoldCD()
    {
        isAdvGoldCd = true;
        // Both clocks are recorded. curTime drives the in-session countdown, and the saved
        // wall-clock string lets GetLocalAdvGoldCd rebuild the countdown on the next launch.
        lastCDStartForAdvGold = TimeManager.GetInstance().curTime;
		DateTime  lastTime = TimeManager.GetInstance ().Now ();
		string tdString = lastTime.ToString ();
		PlayerPrefs.SetString ("AdvGoldCD", tdString);
        PlayerPrefs.Save();
    }

    public static void CancelAdvGoldCD()
    {
        isAdvGoldCd = false;
    }

    public static float CalSurplusTimeForAdvTime()
    {
		if (isAdvGoldCd) {
			// Goes negative once the cooldown has run out. The flag itself is cleared by
			// CheckCDForAdvGold or CancelAdvGoldCD.
			float remain = GameConfig.advCdTimeForGold - (TimeManager.GetInstance ().curTime - lastCDStartForAdvGold);

			return remain;
		} else {
			return 0;
		}
    }

    public static bool IsAdvGoldInCD()
    {
        return isAdvGoldCd;
    }

    /// <summary>
    /// 校验广告gold，返回true时为正常放点，返回false时为在冷却时间
    /// </summary>
    /// <returns></returns>
    public static bool CheckCDForAdvGold()
    {
        // Clears the flag once the remaining time reaches zero and then returns it, so the result
        // is true while the cooldown is still running.
        if (isAdvGoldCd == true)
        {
			float remain = GameConfig.advCdTimeForGold - (TimeManager.GetInstance().curTime - lastCDStartForAdvGold);
            if (remain <= 0)
            {
                isAdvGoldCd = false;
            }
        }

        return isAdvGoldCd;
    }

    #endregion

    /// <summary>
    /// Loads the saved strength, equipment-try, prize and challenge state and creates the empty
    /// online-count lists. The ad-gold cooldown is loaded by CheckAfterInit instead.
    /// </summary>
    public static void InitCD()
    {   
        GetLocalStrenthRestore();
        GetLocalEquipStartTime();
        lastRefreshOnlineTime = 0.0f;
        GetLocalPrizeTime();
        GetLocalChallengeRefreshTime();
        classicOnlineCount = new ArrayList();
        rushOnlineCount = new ArrayList();
        battleOnlineCount = new ArrayList();
    }

    public static void CheckAfterInit()
    {
        GetLocalAdvGoldCd();
    }

	static void GetLocalAdvGoldCd()
	{
		DateTime now = TimeManager.GetInstance().Now();
		string fLastTimeForAdvGoldCd= PlayerPrefs.GetString("AdvGoldCD", string.Empty);
		if (fLastTimeForAdvGoldCd == string.Empty)
		{
			isAdvGoldCd = false;
		}
		else
		{
			// Converts the elapsed wall-clock seconds back onto the curTime scale. Example: with a
			// 300 s cooldown saved 120 s ago, lastCDStartForAdvGold becomes curTime - 120, so
			// CalSurplusTimeForAdvTime reports 180.
			DateTime localTimeForCD = TimeManager.ReadSavedTime(fLastTimeForAdvGoldCd, now);
			TimeSpan span = now - localTimeForCD;
			float ispanTime = (float)span.TotalSeconds;
			if (ispanTime >= GameConfig.advCdTimeForGold)
			{
				isAdvGoldCd = false;
			}
			else
			{
				isAdvGoldCd = true;
				lastCDStartForAdvGold = TimeManager.GetInstance().curTime - ispanTime;
			}
		}
	}

	public static bool CheckRefreshOnline()
	{
        // Zero marks the first call in this run, which always refreshes.
        if (lastRefreshOnlineTime == 0.0f)
        {
            lastRefreshOnlineTime = Time.time;
            return true;
        }

        float cd = Time.time - lastRefreshOnlineTime;
        // The test is strictly greater, so exactly refreshOnlineTime seconds after the last
        // refresh is not yet due.
        if (cd > GameConfig.refreshOnlineTime)
        {
            lastRefreshOnlineTime = Time.time;
            return true;
        }

        return false;
	}

    /// <summary>
    /// 刷新在线人数
    /// </summary>
    /// <returns></returns>
    public static bool CheckRefreshOnlineCount()
    {
        // Totals and lists are reset before the new draws, so each list is rebuilt from scratch in
        // data order.
        if (CheckRefreshOnline())
        {
            SetTotalOnlineCount(GameMode.classicsolo, 0);
            SetTotalOnlineCount(GameMode.rush, 0);
            SetTotalOnlineCount(GameMode.round, 0);

            ClearOnlineCount(GameMode.classicsolo);
            ClearOnlineCount(GameMode.rush);
            ClearOnlineCount(GameMode.round);

            for (int i = 0; i < ClassicDataManager.GetClassicSoloCount(); i++)
            {
                // Data ids start at 1, so entry i + 1 lands at list index i.
                ClassicSoloData cData = ClassicDataManager.GetClassicData(i + 1);

                // The int overload of Random.Range excludes its maximum, so when maxOnline is
                // above minOnline the draw lies from minOnline to maxOnline - 1.
                int count = UnityEngine.Random.Range(cData.minOnline, cData.maxOnline);

                AddOnlineCount(GameMode.classicsolo, count);
                SetTotalOnlineCount(GameMode.classicsolo, GetTotalOnlineCount(GameMode.classicsolo) + count);
            }

            for (int i = 0; i < RushDataManager.GetRushDataCount(); i++)
            {
                RushData cData = RushDataManager.GetRushData(i + 1);

                int count = UnityEngine.Random.Range(cData.minOnline, cData.maxOnline);

                AddOnlineCount(GameMode.rush, count);
                SetTotalOnlineCount(GameMode.rush, GetTotalOnlineCount(GameMode.rush) + count);
            }

            for (int i = 0; i < RoundDataManager.GetRoundDatas().Count; i++)
            {
                RoundData cData = RoundDataManager.GetRoundData(i + 1);

                int count = UnityEngine.Random.Range(cData.minOnline, cData.maxOnline);

                AddOnlineCount(GameMode.round, count);
                SetTotalOnlineCount(GameMode.round, GetTotalOnlineCount(GameMode.round) + count);
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    public static int GetOnlineCount(GameMode mode, int index)
    {
        if (mode == GameMode.classicsolo)
        {
            return Convert.ToInt32(classicOnlineCount[index]);            
        }
        else if (mode == GameMode.rush)
        {
            return Convert.ToInt32(rushOnlineCount[index]);
        }
        else if (mode == GameMode.round)
        {
            return Convert.ToInt32(battleOnlineCount[index]);
        }

        return 0;
    }

    public static void ClearOnlineCount(GameMode mode)
    {
        if (mode == GameMode.classicsolo)
        {
            classicOnlineCount.Clear();           
        }        
        else if (mode == GameMode.rush)
        {
            rushOnlineCount.Clear();
        }
        else if (mode == GameMode.round)
        {
            battleOnlineCount.Clear();
        }
    }

    public static void AddOnlineCount(GameMode mode, int value)
    {
        if (mode == GameMode.classicsolo)
        {
            classicOnlineCount.Add(value);
        }
        else if (mode == GameMode.rush)
        {
            rushOnlineCount.Add(value);
        }
        else if (mode == GameMode.round)
        {
            battleOnlineCount.Add(value);
        }
    }

    /// <summary>
    /// Modes other than classicsolo, rush and round return 0 here and are ignored by the setter and
    /// list methods.
    /// </summary>
    public static int GetTotalOnlineCount(GameMode mode)
    {
        if (mode == GameMode.classicsolo)
        {
            return classicOnlineTotalCount;
        }
        else if (mode == GameMode.rush)
        {
            return rushOnlineTotalCount;
        }
        else if (mode == GameMode.round)
        {
            return battleOnlineTotalCount;
        }

        return 0;
    }

    public static void SetTotalOnlineCount(GameMode mode, int count)
    {
        if (mode == GameMode.classicsolo)
        {
            classicOnlineTotalCount = count;
        }
        else if (mode == GameMode.rush)
        {
            rushOnlineTotalCount = count;
        }
        else if (mode == GameMode.round)
        {
            battleOnlineTotalCount = count;
        }

        return;
    }

    /// <summary>
    /// 按week刷新
    /// </summary>
    /// <param name="dateTime"></param> 
    public static bool IsWeekRefresh(string dateTime)
    {
        // An empty or null saved time always counts as due.
        if (dateTime == string.Empty || dateTime == null)
        {
            return true;
        }

        // Parsing uses the current culture, matching DateTime.ToString used when the value was
        // saved; a value saved in another region's format that it can't read counts as long past.
        DateTime lastTime = TimeManager.ReadSavedTime(dateTime, DateTime.MinValue);
        DateTime nowTime = System.DateTime.Now;

        if (lastTime.Year < nowTime.Year)
        {
            return true;
        }
        else if (lastTime.Year == nowTime.Year)
        {
            // Within the same year, the refresh is due once the saved day is at least seven days
            // back. Example: a time saved on day 100 is due from day 107. Any earlier year is due
            // at once, and a later year never is.
            if ((lastTime.DayOfYear) <= (nowTime.DayOfYear - 7))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 按day刷新
    /// </summary>
    /// <param name="dateTime"></param>
    public static bool IsDayRefresh(string dateTime)
    {
        if (dateTime == string.Empty || dateTime == null)
        {
            return true;
        }

        DateTime lastTime = TimeManager.ReadSavedTime(dateTime, DateTime.MinValue);
        DateTime nowTime = System.DateTime.Now;

        if (lastTime.Year < nowTime.Year)
        {
            return true;
        }
        else if (lastTime.Year == nowTime.Year)
        {   
            // Due on any later calendar day rather than after 24 hours, so a time saved at 23:59
            // is due a minute later.
            if ((lastTime.DayOfYear) < (nowTime.DayOfYear))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Credits strength earned while the game was closed, one point per strengthRestroreTime
    /// seconds up to maxStrenthRestroeThreshold, and carries partial progress forward.
    /// </summary>
    static void GetLocalStrenthRestore()
    {
        DateTime now = System.DateTime.Now;
        strengthRestoreStartTime = PlayerPrefs.GetString("StrenthRstStrtTm", string.Empty);
        strengthRestoreLastTime = PlayerPrefs.GetFloat("StrenthRstLastTm", 0.0f);

        // This first-run branch, also taken for a start time saved in a format that the current
        // language or region can't read, calls Save without setting the keys first, so nothing new
        // is stored here.
        DateTime localTime = TimeManager.ReadSavedTime(strengthRestoreStartTime, DateTime.MinValue);
        if (localTime == DateTime.MinValue)
        {
            strengthRestoreStartTime = System.DateTime.Now.ToString();
            strengthRestoreLastTime = 0.0f;
            PlayerPrefs.Save();
        }
        else
        {   
            //recalculate
            TimeSpan span = now - localTime;
            float diffTime = (float)span.TotalSeconds;

            if (GameDataManager.strenth < GameConfig.maxStrenthRestroeThreshold)
            {   
                // Seconds still needed for the first point, given the progress saved before the
                // game closed.
                float remainTime = GameConfig.strengthRestroreTime - strengthRestoreLastTime;
                if (diffTime >= remainTime)
                {
                    // Example: restore time 600, saved progress 200 and 1500 s elapsed. remainTime
                    // is 400, so restoreNum = 1100 / 600 + 1 = 2, and the leftover 1500 - 400 -
                    // 600 = 500 s becomes progress toward the next point.
                    int restoreNum = (Mathf.FloorToInt(diffTime - remainTime) / Mathf.FloorToInt(GameConfig.strengthRestroreTime)) + 1;

                    int remainNum = GameConfig.maxStrenthRestroeThreshold - GameDataManager.strenth;
                    if (restoreNum > remainNum)
                    {
                        // Capped at the points missing below the threshold; reaching the threshold
                        // drops any leftover progress.
                        restoreNum = remainNum;
                        strengthRestoreLastTime = 0.0f;
                    }
                    else
                    {
                        strengthRestoreLastTime = diffTime - remainTime - (restoreNum - 1) * GameConfig.strengthRestroreTime;
                    }

                    GameDataManager.ChangeStrenth(restoreNum);
                    strengthRestoreStartTime = now.ToString();
                }
                // Not yet due: the start time and the progress earned before it stay as saved.

                PlayerPrefs.SetString("StrenthRstStrtTm", strengthRestoreStartTime);
                PlayerPrefs.SetFloat("StrenthRstLastTm", strengthRestoreLastTime);
                PlayerPrefs.Save();
            }
            else
            {
                // At or above the threshold no regeneration runs, so progress is zeroed in memory
                // only.
                strengthRestoreLastTime = 0.0f;
            }

           
        }
    }

    /// <summary>
    /// Seconds until the next point, measured from strengthRestoreStartTime; the value is negative
    /// once a point is due.
    /// </summary>
    public static float CalStrengthSurplusTime()
    {        
        DateTime now = System.DateTime.Now;
        TimeSpan span = now - Convert.ToDateTime(strengthRestoreStartTime);

        float surplusTime = GameConfig.strengthRestroreTime - (float)span.TotalSeconds;
        return surplusTime;
    }

    /// <summary>
    /// 是否需要恢复体力
    /// </summary>
    /// <returns></returns>
    public static bool IsNeedRestoreStrength()
    {
        if (GameDataManager.strenth >= GameConfig.maxStrenthRestroeThreshold)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 是否可以恢复体力
    /// </summary>
    /// <returns></returns>
    public static bool IsRestoreStrength()
    {
        float time = CalStrengthSurplusTime();
        if (time <= 0)
            return true;

        return false;
    }

    /// <summary>
    /// Adds one point only when strength is below the threshold and the interval has elapsed, and
    /// restarts the interval from now.
    /// </summary>
    public static bool CheckRestoreStrength()
    {
        if (IsNeedRestoreStrength() && IsRestoreStrength())
        {
            RestoreOneStrength();
            return true;
        }

        return false;
    }

    public static void RestoreOneStrength()
    {
        DateTime now = System.DateTime.Now;

        strengthRestoreLastTime = 0.0f;
        GameDataManager.ChangeStrenth(1);

        strengthRestoreStartTime = now.ToString();

        PlayerPrefs.SetString("StrenthRstStrtTm", strengthRestoreStartTime);
        PlayerPrefs.SetFloat("StrenthRstLastTm", strengthRestoreLastTime);
        PlayerPrefs.Save();
    }

    public static bool CastOneStrenth()
    {
        // Only a spend that ChangeStrenth reports as successful touches the timer.
        if (GameDataManager.ChangeStrenth(-1))
        {
            if (GameDataManager.strenth < GameConfig.maxStrenthRestroeThreshold)
            {
                DateTime now = System.DateTime.Now;
                strengthRestoreLastTime = 0.0f; 
                // Restarts the timer only when this spend takes strength from the threshold to
                // just below it. If strength was already lower, the running interval keeps its
                // start time.
                if (GameDataManager.strenth == (GameConfig.maxStrenthRestroeThreshold - 1))
                {
                    strengthRestoreStartTime = now.ToString();
                    PlayerPrefs.SetString("StrenthRstStrtTm", strengthRestoreStartTime);
                    PlayerPrefs.SetFloat("StrenthRstLastTm", strengthRestoreLastTime);
                    PlayerPrefs.Save();
                }                
            }

            return true;
        }

        return false;
    }

    static void GetLocalEquipStartTime()
    {
        equipTryStartTime = PlayerPrefsX.GetStringArray("bowTryStartTime");
        // Anything other than exactly five saved entries is replaced by a new five-entry array.
        if (equipTryStartTime.Length != 5)
        {
            equipTryStartTime = new string[5];
            return;
        }
        lastEquipTryPushTime = string.Empty;
    }

    public static void GetLocalPrizeTime()
    {
        lastPrizeRefreshDay = PlayerPrefs.GetString("lastPrizeRefreshDay", string.Empty);

        bool isRefreshDay = false;
        if (lastPrizeRefreshDay == string.Empty)
        {
            isRefreshDay = true;
        }
        else
        {
            if (IsDayRefresh(lastPrizeRefreshDay) == true)
            {
                isRefreshDay = true;
            }
        }

        // A new calendar day resets the free count and the last free time; otherwise the saved
        // values are loaded.
        if (isRefreshDay)
        {
            RefreshPrizeDay();
        }
        else
        {
            lastPrizeFreeTime = PlayerPrefs.GetString("lastPrizeFreeTime", string.Empty);
            playPrizeCount = PlayerPrefs.GetInt("playPrizeCount", 0);
        }
    }

    public static string GetPrizeCdTime()
    {
        DateTime now = System.DateTime.Now;
        TimeSpan span = now - TimeManager.ReadSavedTime(lastPrizeFreeTime, DateTime.MinValue);

        // Clamped at zero so the display never counts below 00:00:00.
        float remainTime = GameConfig.freePrizeCD - (float)span.TotalSeconds;
        if (remainTime < 0)
        {
            remainTime = 0;
        }

        return TransToDataTime(remainTime);
    }

    /// <summary>
    /// 是否可以免费拉霸
    /// </summary>
    /// <returns></returns>
    public static bool CanPrizeFree()
    {
        DateTime now = System.DateTime.Now;

        // This check comes before the daily cap, so with no free play recorded the result is true
        // whatever playPrizeCount holds.
        if (lastPrizeFreeTime == string.Empty)  //first create
        {
            return true;
        }
        
        //exceed daily free times
        if (playPrizeCount >= GameConfig.maxFreePrizeTimeEveryDay)  
        {
            return false;
        }
        
        //cd
        TimeSpan span = now - TimeManager.ReadSavedTime(lastPrizeFreeTime, DateTime.MinValue);
        // Strictly greater than freePrizeCD seconds.
        if (span.TotalSeconds > GameConfig.freePrizeCD)
        {
            return true;
        }

        return false;
    }

    public static void SetPrizeCD()
    {
        lastPrizeFreeTime = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("lastPrizeFreeTime", lastPrizeFreeTime);

        // Each play both restarts the cooldown and uses up one of the day's free plays.
        playPrizeCount++;
        PlayerPrefs.SetInt("playPrizeCount", playPrizeCount);

        PlayerPrefs.Save();
    }

    public static void RefreshPrizeDay()
    {
        lastPrizeFreeTime = string.Empty;
        PlayerPrefs.SetString("lastPrizeFreeTime", lastPrizeFreeTime);


        playPrizeCount = 0;
        PlayerPrefs.SetInt("playPrizeCount", playPrizeCount);

        // The reset time becomes the marker that IsDayRefresh compares against on the next load.
        lastPrizeRefreshDay = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("lastPrizeRefreshDay", lastPrizeRefreshDay);

        PlayerPrefs.Save();
    }
    public static int GetFreeCount()
    {
        // Example: with a cap of 3 and one play used, 2 remain.
        return GameConfig.maxFreePrizeTimeEveryDay - playPrizeCount;
    }

    /// <summary>
    /// 装备试用时间
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static float CalEquipTrySurplusTime(EquipType type)
    {
        // Slot (int)type - 1 is read, so the EquipType values used here start at 1.
        string iStartTime = equipTryStartTime[(int)type - 1];
        if (equipTryStartTime[(int)type - 1] == string.Empty)
        {
            return 0.0f;
        }

        DateTime now = System.DateTime.Now;
        TimeSpan span = now - Convert.ToDateTime(iStartTime);

        // Negative once equipTryTime seconds have passed. IsEquipTryExpire treats that as expired,
        // and it treats the 0 returned for an empty slot the same way.
        float surplusTime = GameConfig.equipTryTime - (float)span.TotalSeconds;
        return surplusTime;
    }

    /// <summary>
    /// 是否需要刷新试用装备过期时间
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsNeedRefreshEquipTryTime(EquipType type)
    {
        return false;
    }

    /// <summary>
    /// 装备试用是否已过期
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsEquipTryExpire(EquipType type)
    {
        if (CalEquipTrySurplusTime(type) <= 0)
            return true;

        return false;
    }

    public static bool CanPushEquip()
    {
        return CanPushBorder(lastEquipTryPushTime);
    }

    public static void RefreshPushEquipType()
    {
        lastEquipTryPushTime = System.DateTime.Now.ToString();        
    }

    /// <summary>
    /// Shared by equipment and gift pushes. Each keeps its own last-push time, held in memory only,
    /// but both use pushBorderInterval.
    /// </summary>
    static bool CanPushBorder(string lastPushTime)
    {
        //first push
        if (lastPushTime == string.Empty)
        {
            return true;
        }

        DateTime last = Convert.ToDateTime(lastPushTime);
        DateTime now = System.DateTime.Now;
        TimeSpan span = now - last;
        float time = (float)span.TotalSeconds;
        if (time >= GameConfig.pushBorderInterval)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 礼包推送跟装备试用推送共享同一推送间隔
    /// </summary>
    /// <returns></returns>
    public static bool CanPushGift()
    {
        return CanPushBorder(lastPushGiftTime);
    }

    public static void RefreshPushGift()
    {
        lastPushGiftTime = System.DateTime.Now.ToString();
    }

    static void GetLocalChallengeRefreshTime()
    {
        lastChallengeRefreshTime = PlayerPrefs.GetString("lastChallengeRefreshTime", string.Empty);
        // The cooldown flag and its start time survive restarts through PlayerPrefs.
        isChallengeInCD = PlayerPrefs.GetInt("isChallengeInCD", 0);
    }

    public static void SetChallengeCd()
    {
        lastChallengeRefreshTime = System.DateTime.Now.ToString();
        PlayerPrefs.SetString("lastChallengeRefreshTime", lastChallengeRefreshTime);

        isChallengeInCD = 1;
        PlayerPrefs.SetInt("isChallengeInCD", isChallengeInCD);

        PlayerPrefs.Save();
    }

    public static void SetChallengeNoCd()
    {
        isChallengeInCD = 0;
        PlayerPrefs.SetInt("isChallengeInCD", isChallengeInCD);

        PlayerPrefs.Save();
    }

    public static bool IsChallengeInCd()
    {        
        if (isChallengeInCD == 0)
        {
            return false;
        }
		return true;
    }

    /// <summary>
    /// 挑战是否在冷却时间
    /// </summary>
    /// <returns></returns>
    public static bool CheckChallengeInCD()
    {
        // Clears the persisted flag once the cooldown has run out, so later checks skip the time
        // comparison.
        if (IsChallengeInCd())
        {   
            //解锁
            if (IsChallengeCDUnlock() == false)
            {
                return true;
            }
            else
            {
                SetChallengeNoCd();
                return false;
            }
        }

        return false;
    }

    public static bool IsChallengeCDUnlock()
    {   
        // With no recorded start, the cooldown never unlocks by time.
        if (lastChallengeRefreshTime != string.Empty)
        {        
            DateTime last = TimeManager.ReadSavedTime(lastChallengeRefreshTime, DateTime.MinValue);
            DateTime now = System.DateTime.Now;

            TimeSpan span = now - last;
            if ((float)span.TotalSeconds >= GameConfig.challengeCd)
            {
                return true;
            }
        }

        return false;
    }

    public static string GetChanllengeCdTime()
    {
        DateTime last = TimeManager.ReadSavedTime(lastChallengeRefreshTime, DateTime.MinValue);
        DateTime now = System.DateTime.Now;

        TimeSpan span = now - last;        
        // Remaining seconds, formatted as mm:ss for display.
        float cd = GameConfig.challengeCd - (float)span.TotalSeconds;

        return TransToMSDataTime(cd);
    }

    public static void SetLastSumbitScoreTime()
    {
        // Held in memory only, so a new launch can submit straight away.
        lastMultiScoreSumitTime = TimeManager.GetInstance().NowLocalString();
    }

    public static bool CanSumbitScore()
    {
        if (lastMultiScoreSumitTime == string.Empty)
        {
            return true;
        }

        DateTime now = TimeManager.GetInstance().Now();
        TimeSpan span = now - Convert.ToDateTime(lastMultiScoreSumitTime);

        float interval = (float)span.TotalSeconds;
        if (interval >= GameConfig.minMultiInterval)
        {
            return true;
        }

        Debug.LogWarning("can't sumbit score,lastMultiScoreSumitTime=" + lastMultiScoreSumitTime);

        return false;
    }

    public static float GetCutDownToTomorrow()
    {
        float totalSec = 0.0f;
        DateTime time = System.DateTime.Now;
        // Builds the time of day from whole hours, minutes and seconds. Example: at 23:00:00 this
        // returns 86400 - 82800 = 3600.
        TimeSpan span = new TimeSpan(time.Hour, time.Minute, time.Second);
        totalSec = 86400 - (float)span.TotalSeconds;

        return totalSec;
    }

	/// <summary>
	/// Remaining seconds of a cdTime-long cooldown that began at startTime; the value is negative
	/// once it has passed.
	/// </summary>
	public static float GetCutDownToNextCdTime(string startTime, float cdTime)
	{
        DateTime last = Convert.ToDateTime(startTime);
        DateTime now = System.DateTime.Now;

        TimeSpan span = now - last;

        return (cdTime - (float)span.TotalSeconds);
	}
}
