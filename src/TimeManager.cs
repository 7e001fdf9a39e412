/*
 * Game clock held in a singleton that is created on first use and survives scene loads. After
 * Init, Update adds elapsed frame time to the last synced stamp in seconds; SetGameTimeStamp
 * replaces that stamp when a number or a date string supplies one. When online, Init also
 * schedules an "ast" message to NetManager every 30 s after the first minute. Now returns the
 * synced clock online and the device clock offline. The helpers build countdowns, day-change
 * checks and conversions between seconds and DateTime from it.
 */
using System;
using UnityEngine;

public class TimeManager : MonoBehaviour {

    private static TimeManager instance;

    /// <summary>
    /// Current game time in seconds, rebuilt every frame from gameStartTimeStamp plus seconds since
    /// updateTime.
    /// </summary>
    private long gameTimeStamp;
    private long gameStartTimeStamp;
    private float startTime;
    /// <summary>
    /// Seconds accumulated from deltaTime since Init; startTime plus this gives curTime.
    /// </summary>
    private float lastTime;
    /// <summary>
    /// Time.time when the stamp was last set, so only time after that sync is added.
    /// </summary>
    private float updateTime;
    public float curTime;
    /// <summary>
    /// Set only by the numeric SetGameTimeStamp; online, IsDayRefresh reports no new day until it
    /// is set.
    /// </summary>
    public bool isServerTime;


    public static TimeManager GetInstance()
    {
        // GetInstance does not call Init, so the baseline fields stay at their defaults until Init
        // runs.
        if (instance == null)
        {
            GameObject gOb = new GameObject("TimeControl");
            instance = gOb.AddComponent<TimeManager>();
            DontDestroyOnLoad(gOb);
        }

        return instance;
    }


	public void Init () {
        isServerTime = false;
        startTime = Time.time;
        curTime = startTime;

        lastTime = 0;
        updateTime = Time.time;


        gameStartTimeStamp = ConvertDateTimeToLong(System.DateTime.Now);
        gameTimeStamp = gameStartTimeStamp;

        if (GameConfig.isOnline)
        {
            // The method is looked up by name, so renaming AdjustServerTime stops these calls.
            InvokeRepeating("AdjustServerTime", 60, 30);
        }
    }



    //在更新成功时游戏内的时间（登陆成功）
    public void SetGameTimeStamp(long timeStamp)
    {
        gameStartTimeStamp = timeStamp;
        updateTime = Time.time;
        gameTimeStamp = gameStartTimeStamp;
        isServerTime = true;
    }

    public void SetGameTimeStamp(string now)
    {
        gameStartTimeStamp = ConvertDateTimeToLong(System.Convert.ToDateTime(now));
        updateTime = Time.time;
        gameTimeStamp = gameStartTimeStamp;
    }


    private void AjustServerTime()
    {
        NetManager.GetInstance().SendMsgToWs("ast");
    }

    private void Update()
    {
        lastTime += Time.deltaTime;
        curTime = startTime+lastTime;

        // Example: stamp 1000 set when Time.time was 50; at curTime 62.7 the stamp is 1000 + 12 =
        // 1012, with the fraction dropped.
        gameTimeStamp = gameStartTimeStamp + (long)(curTime-updateTime);
    }

    public static long GetTimeStamp()
    {

        // Whole seconds since the Unix epoch in UTC, rounded by Convert.ToInt64.
        return System.Convert.ToInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    public static long ConvertDateTimeToLong(DateTime time)
    {
        // The epoch is taken as UTC and moved into local time, so a local DateTime yields seconds
        // since the epoch; the fraction is truncated.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        long t = (long)(time - startTime).TotalSeconds;
        return t;
    }

    /// <summary>
    /// Reads a time that the game saved with DateTime.ToString, as Convert.ToDateTime does (null gives
    /// DateTime.MinValue). A string saved before the device's language or region changed may not read
    /// in the new format; it then gives <paramref name="unreadable"/> instead of throwing.
    /// </summary>
    public static DateTime ReadSavedTime(string time, DateTime unreadable)
    {
        DateTime read;
        return time == null ? DateTime.MinValue : DateTime.TryParse(time, out read) ? read : unreadable;
    }

    public static DateTime ConvertLongToDateTime(long timeStamp)
    {
        System.DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Appending seven zeros multiplies seconds by 10^7, giving 100-ns ticks: 90 becomes
        // 900000000 ticks, which is 90 s.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }


    //游戏时间
    public DateTime Now()
    {
        if (GameConfig.isOnline)
        {
            return ConvertLongToDateTime(gameTimeStamp);
        }
        else
        {
            return System.DateTime.Now.ToLocalTime();
        }
    }

    public string NowLocalString()
    {
        // The default ToString uses the current culture, the same format ReadSavedTime and
        // Convert.ToDateTime read back.
        return Now().ToLocalTime().ToString();
    }

    public long NowStamp()
    {
        return gameTimeStamp;
    }

    //计算剩余时间
    public float GetLeftTime(string startTime, float finishNeed)
    {
        // An unreadable start becomes DateTime.MinValue, which makes the elapsed time huge and the
        // result strongly negative. Example: finishNeed 600 and a start 100 s ago give 500.
        DateTime start = ReadSavedTime(startTime, DateTime.MinValue);
        System.TimeSpan useT = Now() - start;
        float leftSec = finishNeed - (float)useT.TotalSeconds;

        return leftSec;
    }

    //生成标准格式的倒计时显示
    public string CalCutdownTimeString(string finishTime, string split = "")
    {

        // Shows the two largest units: days and hours, else hours and minutes, else minutes and
        // seconds; 1 day 3 h 20 min left shows days and hours.
        DateTime freeDate = Convert.ToDateTime(finishTime);
        TimeSpan item = freeDate - Now();
        int remainTimeDay = item.Days;
        int remainTimeHour = item.Hours;

        if (remainTimeDay > 0)
        {
            return remainTimeDay + DescManager.GetInstance().GetDaySimp() + split + remainTimeHour + DescManager.GetInstance().GetHourSimp();
        }

        int remainTimeMinute = item.Minutes;

        if (remainTimeHour > 0)
        {
            return remainTimeHour + DescManager.GetInstance().GetHourSimp() + split + remainTimeMinute + DescManager.GetInstance().GetMiniteSimp();
        }
        else
        {
            int remainTimeSecond = item.Seconds;
            return remainTimeMinute + DescManager.GetInstance().GetMiniteSimp() + split + remainTimeSecond + DescManager.GetInstance().GetSecondSimp();
        }
    }

    public float GetCutDownToTomorrow()
    {
        float leftSec = 0;
        DateTime now = Now();
        TimeSpan today = new TimeSpan(now.Hour, now.Minute, now.Second);
        // Example: at 23:00:00, 82800 s have passed since midnight, leaving 3600.
        leftSec = 24 * 60 * 60 - (float)today.TotalSeconds;

        return leftSec;
    }

    public bool IsDayRefresh(string dateTime)
    {
        if (GameConfig.isOnline && !isServerTime)
        {
            return false;
        }

        if (dateTime == string.Empty || dateTime == null)
        {
            // No saved date counts as a new day.
            return true;
        }

        DateTime dt1 = System.Convert.ToDateTime(dateTime);
        DateTime dt2 = Now();

        if (dt1.Year < dt2.Year)
        {
            return true;
        }

        // A saved date in a later year, or on a later day of the same year, gives false.
        if (dt1.Year == dt2.Year && dt1.DayOfYear < dt2.DayOfYear)
        {
            return true;
        }

        return false;
    }

    public static string CalCutdownTimeString(float leftTime,string split = "")
    {
        // Fractions are truncated: 3725.9 gives 3725 s, shown as 1 hour and 2 minutes.
        TimeSpan item = new TimeSpan(0,0,0,(int)leftTime);
        int remainTimeDay = item.Days;
        int remainTimeHour = item.Hours;

        if (remainTimeDay > 0)
        {
            return remainTimeDay + DescManager.GetInstance().GetDaySimp() + split + remainTimeHour + DescManager.GetInstance().GetHourSimp();
        }

        int remainTimeMinute = item.Minutes;

        if (remainTimeHour > 0)
        {
            return remainTimeHour + DescManager.GetInstance().GetHourSimp() + split + remainTimeMinute + DescManager.GetInstance().GetMiniteSimp();
        }
        else
        {
            int remainTimeSecond = item.Seconds;
            return remainTimeMinute + DescManager.GetInstance().GetMiniteSimp() + split + remainTimeSecond + DescManager.GetInstance().GetSecondSimp();
        }
    }

    private void AdjustServerTime()
    {
        NetManager.GetInstance().SendMsgToWs("ast",null,null);
    }

    public long GetMilliTime()
    {
        long timeStamp = System.DateTime.Now.Ticks;  // 当地时区  
        
        DateTime startTime = new DateTime(1970, 1, 1,0,0,0,0);
        
        long t = (timeStamp - startTime.Ticks) / 10000;   //除10000调整为13位    

        return t;
    }
}
