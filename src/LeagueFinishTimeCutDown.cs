/*
 * Keeps a Text showing the time left in the league season. OnEnable writes it at once and starts a
 * self-rescheduling coroutine. The coroutine refreshes every 5 seconds, or every second once under
 * 3605 seconds remain: with two hours left the delay is 5, with 30 minutes it is 1.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class LeagueFinishTimeCutDown:MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<Text>().text=TimeManager.GetInstance().CalCutdownTimeString(LeagueLevDataManager.GetInstance().seasonFinishTime," ");
        StartCoroutine(RefreshFinishCutDown(1f));
    }
    private IEnumerator RefreshFinishCutDown(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.GetComponent<Text>().text=TimeManager.GetInstance().CalCutdownTimeString(LeagueLevDataManager.GetInstance().seasonFinishTime," ");
        float nextDelay=5f;
        DateTime dtFirstFinishTime=Convert.ToDateTime(LeagueLevDataManager.GetInstance().seasonFinishTime);
        TimeSpan span=dtFirstFinishTime-TimeManager.GetInstance().Now();
        if(span.TotalSeconds<3605)
            nextDelay=1f;
        StartCoroutine(RefreshFinishCutDown(nextDelay));
    }
}
