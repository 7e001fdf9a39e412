/*
 * Drives a countdown label for one stage of a staged gift offer. It polls the IAP object every 0.2
 * seconds and stops once the stage is sold or its time runs out. On expiry it marks the stage
 * expired and raises expireEventHandler. StartCutDownWithLastProm runs the same loop, but once the
 * remaining time falls within GameConfig.lastGiftPromDay days it turns the label red and starts a
 * repeating pulse; isProming keeps that pulse from starting twice in one chain.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MultiStageGiftCutDown : MonoBehaviour
{
    /// <summary>
    /// Set once the pulse has begun; cleared only when StartCutDownWithLastProm is called with
    /// isStart true.
    /// </summary>
    bool isProming;
    public event MultiStageExpireEventHandler expireEventHandler;

    public void StartCutDown(int stage) {
        // A sold stage returns before showing or rescheduling, so the label keeps its last text
        // and the loop ends.
        if (GameSDKManager.GetInstance().GetIapIns().IsMutiStageSaled(stage)) {
            return;
        }
        float leftTime = GameSDKManager.GetInstance().GetIapIns().GetStageGiftLeftTime(stage);
        // Zero counts as expired: a stage with exactly 0 seconds left is marked expired, the event
        // fires and no further poll is scheduled.
        if (leftTime > 0) {
            StartCoroutine(RefreshTimeLoop(stage));
        }
        else {
            GameSDKManager.GetInstance().GetIapIns().SetStageGiftExpire(stage);
            if (expireEventHandler != null) {
                expireEventHandler(this, new System.EventArgs());
            }
        }
        SetShowTime(leftTime);
    }

    IEnumerator RefreshTimeLoop(int stage) {
        yield return new WaitForSeconds(0.2f);
        // Re-enters StartCutDown, which checks the sale state and time again before scheduling the
        // next pass.
        StartCutDown(stage);
    }

    void SetShowTime(float lefTime) {
        transform.GetComponent<Text>().text =
            TimeManager.CalCutdownTimeString(lefTime, " ");
    }

    void CheckLastDayProm(float lefTime) {
        if (isProming) {
            return;
        }

        Text txt = transform.GetComponent<Text>();
        // The threshold is lastGiftPromDay times secondsOfDay. For example, with 1 and 86400, a
        // reading of 80000 seconds starts the pulse and 90000 keeps the label white.
        if (lefTime <= GameConfig.lastGiftPromDay * GameConfig.secondsOfDay) {
            PlayLastProm();
            isProming = true;
        }
        else {
            txt.color = new Color(1f,1f,1f,1f);
        }
    }

    void PlayLastProm() {
        Text txt = transform.GetComponent<Text>();
        txt.color = new Color(1f,0f,0f,1f);
        // The scale is reset to 1 first so the pulse starts from normal size.
        txt.transform.localScale = new Vector3(1f,1f,1f);
        // The four tweens grow to 1.2 and shrink back to 1 twice, taking 0.2+0.3+0.2+0.3 = 1
        // second per loop.
        Tween tween1 = txt.rectTransform.DOScale(1.2f, 0.2f);
        Tween tween2 = txt.rectTransform.DOScale(1, 0.3f);
        Tween tween3 = txt.rectTransform.DOScale(1.2f, 0.2f);
        Tween tween4 = txt.rectTransform.DOScale(1, 0.3f);
        // No reference to the sequence is kept, so nothing in this class stops the infinite loop.
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(tween1);
        mySequence.Append(tween2);
        mySequence.Append(tween3);
        mySequence.Append(tween4);
        mySequence.SetDelay(2);//延迟2秒
        mySequence.SetLoops(-1);//循环次数 -1为无限循环
    }

    IEnumerator RefreshTimeWithPromLoop(int stage) {
        yield return new WaitForSeconds(0.2f);
        // Passes false so later passes keep isProming set and do not restart the pulse.
        StartCutDownWithLastProm(stage, false);
    }

    public void StartCutDownWithLastProm(int stage, bool isStart = true) {
        if(isStart) {
            isProming = false;
        }
        if (GameSDKManager.GetInstance().GetIapIns().IsMutiStageSaled(stage)) {
            return;
        }
        float leftTime = GameSDKManager.GetInstance().GetIapIns().GetStageGiftLeftTime(stage);
        if (leftTime > 0) {
            CheckLastDayProm(leftTime);
            StartCoroutine(RefreshTimeWithPromLoop(stage));
        }
        else {
            GameSDKManager.GetInstance().GetIapIns().SetStageGiftExpire(stage);
            if (expireEventHandler != null) {
                expireEventHandler(this, new System.EventArgs());
            }
        }
        SetShowTime(leftTime);
    }

    public delegate void MultiStageExpireEventHandler(object sender, System.EventArgs e);
}
