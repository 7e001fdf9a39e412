/*
 * Logs the difference between two TimeManager.GetMilliTime readings taken on either side of a
 * two-second coroutine wait, along with both readings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestMillingTime : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DoMilliTimeTest());
    }

    IEnumerator DoMilliTimeTest()
    {
        long btime = TimeManager.GetInstance().GetMilliTime();
        // WaitForSeconds counts scaled game time, so Time.timeScale changes the real gap between
        // the readings.
        yield return new WaitForSeconds(2f);
        long ftime = TimeManager.GetInstance().GetMilliTime();

        long utime = ftime - btime;
        Debug.LogWarning("connect use " + utime + ". milion second.begin:" + btime + ",finish:" + ftime);
    }

    void Update()
    {

    }
}
