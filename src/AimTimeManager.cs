/*
 * Counts up aim time while isTiming is set and shows the remaining time, maxAimTime minus
 * duration, on the slider and as text rounded to one decimal; in course and draw-prize modes
 * Update returns early, leaving both untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimTimeManager : MonoBehaviour {

    public float duration;
    public Text txtAimTime;
    public bool isTiming;
    public Slider slider;

    // Use this for initialization
    void Awake () {
        reset();
    }

    // Update is called once per frame
    void Update () {
        if (GameDataManager.gameMode == GameMode.course || GameDataManager.gameMode == GameMode.drawPrize)
        {
            return;
        }
        if (isTiming)
        {
            duration += Time.deltaTime;
            // The clamp keeps the remaining time from going below zero.
            if (duration > GameConfig.maxAimTime)
            {
                duration = GameConfig.maxAimTime;
            }
        }
        float lastTime = GameConfig.maxAimTime - duration;
        slider.value = lastTime;
        // Example: 3.46 s left gives Round(34.6) = 35, shown as 3.5.
        float oneTimeRet = Mathf.Round(lastTime * 10) / 10;
        txtAimTime.text = oneTimeRet.ToString();
    }

    public void reset()
    {
        duration = 0;
        isTiming = false;
    }
}
