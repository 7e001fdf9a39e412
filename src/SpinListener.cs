/*
 * Shows the minigame button when online play is possible, then every half second shows the
 * spin-count indicator only while a free spin or a ready video spin exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpinListener : MonoBehaviour
{
    public GameObject btnMinigame;
    public GameObject spinCount;

    /// <summary>
    /// Offline, both objects stay hidden and no polling starts.
    /// </summary>
    void OnEnable()
    {
        if (NetManager.GetInstance().CanPlayOnline())
        {
            btnMinigame.SetActive(true);
            spinCount.SetActive(false);
            StartCoroutine(CutDownDelay(0.1f));
        }
        else
        {
            btnMinigame.SetActive(false);
            spinCount.SetActive(false);
        }
    }

    IEnumerator CutDownDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCutDown();
    }

    void StartCutDown()
    {
        // Every branch schedules another check through RefreshTimeLoop, so the check keeps
        // repeating every 0.5 seconds.
        if (LucySpinDataManager.GetInstance().CanFreeSpin())
        {
            spinCount.SetActive(true);
            StartCoroutine(RefreshTimeLoop());
        }
        else
        {
            if (GameSDKManager.s_instance.CanShowVideo() != 0)
            {
                float videoTime = LucySpinDataManager.GetInstance().GetVideoLefTime();
                // Zero or less means the video spin is ready; otherwise control falls through and
                // the indicator is hidden below.
                if (videoTime <= 0)
                {
                    videoTime = 0;
                    spinCount.SetActive(true);
                    StartCoroutine(RefreshTimeLoop());
                    return;
                }
            }
            spinCount.SetActive(false);
            StartCoroutine(RefreshTimeLoop());
        }
    }

    IEnumerator RefreshTimeLoop()
    {
        yield return new WaitForSeconds(0.5f);
        StartCutDown();
    }
}
