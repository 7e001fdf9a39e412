/*
 * Turns DateTimes into whole seconds since the 1970 epoch expressed in local time, and back again,
 * then logs stamps for local now, UTC now and a fixed parsed time.
 */
using UnityEngine;
using System;

public class TimeTestClass : MonoBehaviour
{
    void Start()
    {
        DateTime now = DateTime.Now;
        long timeStamp = ConvertDateTimeToLong(now);
        // Subtraction ignores DateTimeKind, so utcStamp differs from timeStamp by the local UTC
        // offset, for example 28800 seconds lower at UTC+8.
        DateTime nowUtc = DateTime.UtcNow;
        long utcStamp = ConvertDateTimeToLong(nowUtc);

        Debug.Log("nowStamp=" + timeStamp);
        Debug.Log("utcNowStamp=" + utcStamp);

        TestTime1();
    }

    /// <summary>
    /// Unix时间戳转为C#格式时间
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <returns></returns>
    public DateTime ConvertLongToDateTime(long timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies by 10,000,000, turning seconds into 100-nanosecond
        // ticks: 5 becomes 50000000 ticks, which is five seconds; very large stamps overflow
        // long.Parse.
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);
    }

    /// <summary>
    /// DateTime时间格式转换为Unix时间戳格式
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public long ConvertDateTimeToLong(System.DateTime time)
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // The cast truncates toward zero, dropping any fraction of a second.
        return (long)(time - startTime).TotalSeconds;
    }

    public void TestTime1()
    {
        string d = "2018-12-5 12:13:30";
        DateTime dt = Convert.ToDateTime(d);
        Debug.Log("year:" + dt.Year + "month:" + dt.Month + "day:" + dt.Day + "hour:" + dt.Hour + "min:" + dt.Minute + "seconds:" + dt.Second);
        long timeStamp = ConvertDateTimeToLong(dt);
        Debug.Log("stamp=" + timeStamp);
    }

}
