/*
 * Shows the time left until tomorrow on the attached Text and re-reads it every 0.2 seconds. When
 * the reading drops below zero, it asks EquipDataManager to refresh the sale equipment and shows
 * zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EquipSaleCutDown : MonoBehaviour
{
    public void StartCutDown() {
        float leftTime = TimeManager.GetInstance().GetCutDownToTomorrow();
        if (leftTime < 0f) {
            leftTime = 0;
        }
        else {
            // Polling starts only when time remains. A negative first reading shows zero once and
            // never schedules a refresh.
            StartCoroutine(RefreshTimeLoop());
        }
        SetShowTime(leftTime);
    }

    IEnumerator RefreshTimeLoop() {
        yield return new WaitForSeconds(0.2f);
        float leftTime = TimeManager.GetInstance().GetCutDownToTomorrow();
        if (leftTime < 0F) {
            leftTime = 0;
            EquipDataManager.RefreshSaleEquips();
        }
        SetShowTime(leftTime);
        // The loop restarts itself whatever the reading, so it runs until the GameObject is
        // deactivated or destroyed.
        StartCoroutine(RefreshTimeLoop());
    }

    void SetShowTime(float lefTime) {
        transform.GetComponent<Text>().text =
            TimeManager.CalCutdownTimeString(lefTime, " ");
    }
}
