using UnityEngine;
using System;
using System.Collections.Generic;

public class SignInData{
	public int id;

	public AwardType awtype;

	public int award;
}

/// <summary>
/// Sign-in state is kept in PlayerPrefs: the claim count, the last claim time and the last weekly
/// reset time.
/// </summary>
public class SignInDataManager {

	//sign datas
	private static List<SignInData> signDatas;

	//sign infos
	//used to refresh
	public static int receiveCount;
	public static string lastReciveDateTime;
	public static string lastRefreshDateTime;

	public static void LoadSignData(){

		signDatas = JsonUtil.ParseSignDatas();

		receiveCount = PlayerPrefs.GetInt("signRcvCount",0);
		lastReciveDateTime = PlayerPrefs.GetString("signLastRcvDt",string.Empty);
        lastRefreshDateTime = PlayerPrefs.GetString("signLastRfrshDt",string.Empty);
	}
	
	/// <summary>
	/// Claims are capped by the weekday number, Monday being 1 and Sunday 7; for example, on
	/// Wednesday (3) at most 3 claims are allowed since the reset.
	/// </summary>
	public static bool CheckCanReceive(){
        if(lastReciveDateTime == string.Empty)
        {
            return true;
        }
        // Uses the same culture that DateTime.ToString used when writing; a time that a culture
        // change made unreadable counts as long past.
        DateTime lastDt = TimeManager.ReadSavedTime(lastReciveDateTime, DateTime.MinValue);
        DateTime curDt = DateTime.Now;

		if(receiveCount >= signDatas.Count)
        {
            return false;
        }else if(receiveCount >= (curDt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)curDt.DayOfWeek))
        {
            return false;
        }else if(curDt.Day == lastDt.Day && curDt.Year == lastDt.Year)
        {
            return false;
        }

		return true;
	}

	/// <summary>
	/// Resets when 7 or more days have passed, or when the weekday (Monday 1 to Sunday 7) moves
	/// backwards within the week.
	/// </summary>
	private static bool NeedRefresh(){
		if(lastRefreshDateTime == string.Empty) return true;

        DateTime lastDt = TimeManager.ReadSavedTime(lastRefreshDateTime, DateTime.Now.AddDays(-7));
        DateTime curDt = DateTime.Now;

        int lDay = lastDt.Day;
        int cDay = curDt.Day;
        int lDay2 = lastDt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)lastDt.DayOfWeek;
        int cDay2 = curDt.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)curDt.DayOfWeek;
        
        if(lastDt.Year == curDt.Year){
            if(curDt.DayOfYear > lastDt.DayOfYear){
                if(curDt.DayOfYear - lastDt.DayOfYear >= 7){
                    return true;
                }else{
                    if(cDay2 < lDay2){
                        return true;
                    }
                }
            }
        }else if(curDt.Year == lastDt.Year + 1){
            // Year-crossing case; for example, a last reset on 30 Dec 2023 (day 364 of a 366-day
            // year) and today 2 Jan 2024 give 366-363+2=5, so no reset.
            int dayCount = 365;
            // Counts a year divisible by 4 as a leap year, so century years count too.
            if(lastDt.Year % 4 == 0) dayCount = 366;

            int dayCount2 = dayCount - (lastDt.DayOfYear-1);
            dayCount2 += curDt.DayOfYear;
            if(dayCount2 > 7){
                return true;
            }else if(cDay2 < lDay2){
                return true;
            }
        }

		return false;
	}

	/// <summary>
	/// Must run before CheckCanReceive so a new week starts from zero claims.
	/// </summary>
	public static void CheckSignRefresh(){
		if(NeedRefresh()){	
			receiveCount = 0;
			lastRefreshDateTime = DateTime.Now.ToString();
			PlayerPrefs.SetString("signLastRfrshDt",lastRefreshDateTime);
			lastReciveDateTime = string.Empty;
			PlayerPrefs.SetString("signLastRcvDt",lastReciveDateTime);
			PlayerPrefs.SetInt("signRcvCount",0);
			PlayerPrefs.Save();
		}
	}

	public static void ReceiveSign(){
		receiveCount ++;
		lastReciveDateTime = DateTime.Now.ToString();
		
		PlayerPrefs.SetString("signLastRcvDt",lastReciveDateTime);
		PlayerPrefs.SetInt("signRcvCount",receiveCount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The guard checks receiveCount, not index, so an out-of-range index still throws.
	/// </summary>
	public static SignInData GetSignData(int index){
		if(receiveCount < signDatas.Count){
			return signDatas[index];
		}
		return null;
	}
	
	public static SignInData GetCurSignData(){
		if(receiveCount < signDatas.Count){
			return signDatas[receiveCount];
		}
		return null;
	}

	public static int GetSignDataCount(){
		return signDatas.Count;
	}
}
