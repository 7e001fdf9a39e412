/*
 * Shows the player's league name, rank and flag icon, plus a countdown to the season's end. Each
 * time it is enabled, it clears the rankings lock, fills the labels, and starts a countdown
 * coroutine that reschedules itself. A rankings button opens the rank canvas and ignores further
 * taps for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LeagueRankProm : MonoBehaviour {

    public Text txtLev;
    public Text txtFinishTime;
    public Text txtRank;

    public Image imgFlag;

    protected bool isViewRankings;

	void OnEnable () {
        isViewRankings = false;
        RefreshRankInfo();
        StartCoroutine(RefreshFinishCutDown(0f));
    }

    protected void RefreshRankInfo()
    {
        txtLev.text = LeagueLevDataManager.GetInstance().GetLeagueData().name;
        txtRank.text = LeagueLevDataManager.GetInstance().GetPlayerLeagueRank().ToString();
        string path = UIBaseManager.GetStarUiSpritePath("league/" + LeagueLevDataManager.GetInstance().GetLeagueData().icon);
        // Resources.Load returns null when nothing is found at the path, which leaves the flag
        // with no sprite.
        imgFlag.sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    IEnumerator RefreshFinishCutDown(float delay)
    {
        yield return new WaitForSeconds(delay);

        txtFinishTime.text = TimeManager.GetInstance().CalCutdownTimeString(LeagueLevDataManager.GetInstance().seasonFinishTime, " ");

        float nextDelay = 5f;

        // seasonFinishTime must be a date string that Convert.ToDateTime can parse under the
        // current culture; otherwise a FormatException ends the countdown.
        DateTime dtFirstFinishTime = Convert.ToDateTime(LeagueLevDataManager.GetInstance().seasonFinishTime);
        System.TimeSpan span = dtFirstFinishTime-TimeManager.GetInstance().Now();
        // The limit is one hour plus 5 seconds. For example, 3000 seconds left switches to 1
        // second updates, while 4000 seconds left stays at 5 seconds; a past finish time gives a
        // negative span and also uses 1 second.
        if (span.TotalSeconds<(3600+5))
        {
            nextDelay = 1f;
        }

        // Each pass starts a fresh coroutine for the next update rather than looping inside this
        // one.
        StartCoroutine(RefreshFinishCutDown(nextDelay));
    }

    #region CLICK

    public void ClickBtnViewRankings()
    {
        if (isViewRankings)
        {
            return;
        }

        isViewRankings = true;
        StartCoroutine(UnlockViewRank(1.5f));

        UIBaseManager.PushAndGotoCvs("cvsMutiRank", true);
    }

    IEnumerator UnlockViewRank(float delay)
    {
        yield return new WaitForSeconds(delay);
        isViewRankings = false;
    }
    #endregion
}
