/*
 * Counts down one chest slot's unlock time on the attached Text. It asks GameChestDataManager for
 * that slot's remaining seconds every 0.2 seconds and stops on the first negative reading, which
 * is shown as zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FreeSlotCuntdown : MonoBehaviour {
    /// <summary>
    /// Stays -1 until StartCutDown stores the slot index that every later poll queries.
    /// </summary>
    int index = -1;
    float unlockTime;

    public void StartCutDown(int idx, float time) {
        index = idx;
        unlockTime = time;
        int leftTime = GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(index);
        // A reading of exactly 0 still starts polling; only a negative value stops before the
        // first refresh.
        if (leftTime < 0) {
            leftTime = 0;
        }
        else {
            StartCoroutine(RefreshTimeLoop());
        }
        SetShowTime(leftTime);
    }

    IEnumerator RefreshTimeLoop() {
        yield return new WaitForSeconds(0.2f);
        int leftTime = GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(index);
        if (leftTime < 0) {
            leftTime = 0;
        }
        else {
            // Each pass schedules the next only while time remains. For example, readings 1, 0, -1
            // show 1, 0 and then 0, and the chain ends there.
            StartCoroutine(RefreshTimeLoop());
        }
        SetShowTime(leftTime);
    }

    void SetShowTime(int lefTime) {
        transform.GetComponent<Text>().text =
            TimeManager.CalCutdownTimeString(lefTime, " ");
    }
}
