/*
 * Counts down until the spin video is available, polling LucySpinDataManager every 0.2 seconds. At
 * zero or below it shows 0, makes btnVideo clickable and hides the button's prompt.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpinVideoCutDown : MonoBehaviour {
    public Button btnVideo;
    public void StartCutDown() {
        float leftTime = LucySpinDataManager.GetInstance().GetVideoLefTime();
        // Zero counts as ready, so polling stops and SetReady runs once per chain.
        if (leftTime <= 0f) {
            leftTime = 0;
            SetReady();
        }
        else {
            StartCoroutine(RefreshTimeLoop());
        }
        SetShowTime(leftTime);
    }

    IEnumerator RefreshTimeLoop() {
        yield return new WaitForSeconds(0.2f);
        // Re-enters StartCutDown, which re-reads the time before deciding whether to poll again.
        StartCutDown();
    }

    void SetShowTime(float lefTime) {
        transform.GetComponent<Text>().text =
            TimeManager.CalCutdownTimeString(lefTime, " ");
    }

    void SetReady() {
        btnVideo.interactable = true;
        btnVideo.transform.Find("btmVideoProm").gameObject.SetActive(false);
    }
}
