/*
 * Shows the time left until the league season ends, and during the final day reveals and starts
 * the banner's bounce. Each refresh schedules the next one: every 5 seconds normally, and every
 * second once fewer than 3605 seconds remain. A new chain starts each time the object is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LeagueFinishTimeListener : MonoBehaviour
{
    public Text txtCutDown;
    public Transform btmCutDown;

    void OnEnable() {
        RefreshFinishCutDown();
    }

    void RefreshFinishCutDown() {
        txtCutDown.text =
            TimeManager.GetInstance().CalCutdownTimeString(LeagueLevDataManager.GetInstance().seasonFinishTime, " ");

        float calNext = 5f;
        // seasonFinishTime is parsed as a date string, so a value that Convert.ToDateTime cannot
        // parse throws here.
        System.DateTime endTime = System.Convert.ToDateTime(LeagueLevDataManager.GetInstance().seasonFinishTime);
        System.TimeSpan span = endTime - TimeManager.GetInstance().Now();
        // 86400 seconds is one day; for example, 20 hours left (72000 s) shows the banner, and 30
        // hours hides it.
        if (span.TotalSeconds < 86400) {
            btmCutDown.gameObject.SetActive(true);
            btmCutDown.GetComponent<JumpAndBack>().StartMoveLater();
        }
        else {
            btmCutDown.gameObject.SetActive(false);
        }
        // Just over an hour before the end, the refresh interval drops from 5 seconds to 1 second.
        if (span.TotalSeconds < 3605) {
            calNext = 1f;
        }
        StartCoroutine(RefreshFinishCutDown(calNext));
    }

    IEnumerator RefreshFinishCutDown(float delay) {
        yield return new WaitForSeconds(delay);
        RefreshFinishCutDown();
    }
}
