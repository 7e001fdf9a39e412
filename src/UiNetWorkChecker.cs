/*
 * Watches online availability while enabled in online mode. It first checks after 0.1 seconds and
 * then every 0.5 seconds, showing or hiding palNetWorkProm as NetManager reports whether online
 * play is possible. After more than 16 consecutive unreachable polls, it reloads the online game
 * and stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UiNetWorkChecker : MonoBehaviour {
    bool isNetworkOk = true;
    int networkUnreachTimes;

    /// <summary>
    /// Each enable starts a new chain, but the fields are not reset, so a failure count from an
    /// earlier chain carries over.
    /// </summary>
    void OnEnable() {
        // When GameConfig.isOnline is false, no polling starts.
        if(!GameConfig.isOnline) {
            return;
        }
        StartCoroutine(CheckNetWork(0.1f));
    }

    protected IEnumerator CheckNetWork(float delay) {
        yield return new WaitForSeconds(delay);
        if (isNetworkOk) {
            if (!NetManager.GetInstance().CanPlayOnline()) {
                transform.Find("palNetWorkProm").gameObject.SetActive(true);
                isNetworkOk = false;
                networkUnreachTimes += 1;
            }
            StartCoroutine(CheckNetWork(0.5f));
        }
        else {
            if (NetManager.GetInstance().CanPlayOnline()) {
                transform.Find("palNetWorkProm").gameObject.SetActive(false);
                isNetworkOk = true;
                networkUnreachTimes = 0;
            }
            else {
                networkUnreachTimes += 1;
            }
            int maxWaitTime = 16;
            // The first failure sets the count to 1, so the reload happens on the 17th consecutive
            // failed poll, after which no further check is scheduled.
            if (networkUnreachTimes > maxWaitTime) {
                BackToMenu();
            }
            else {
                StartCoroutine(CheckNetWork(0.5f));
            }
        }
    }

    void BackToMenu() {
        NetManager.GetInstance().ReLoadOnlineGame();
    }
}
