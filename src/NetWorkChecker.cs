/*
 * Two self-rescheduling coroutines watch app state every 0.5 seconds after their first delay.
 * CheckNoFocused counts consecutive unfocused polls; after more than 20, it waits for focus to
 * return and then sends the game back to the loading menu. CheckNetWork shows the palNetWorkProm
 * child while online play is unavailable and hides it when play becomes possible again. After more
 * than 16 consecutive unreachable polls, it asks NetManager to reload the online game and stops
 * polling.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NetWorkChecker : MonoBehaviour {
    public GameUiBaseManager gameUi;
    /// <summary>
    /// Counts consecutive unfocused polls and resets to zero whenever the app is focused.
    /// </summary>
    int uninvalidTime;
    bool isGoOutToLong;
    bool isNetworkOk = true;
    int networkUnreachTimes;

    void Start() {

    }

    protected IEnumerator CheckNoFocused(float delay) {
        yield return new WaitForSeconds(delay);
        if (isGoOutToLong) {
            // isGoOutToLong is never cleared here, so once it is set, the first focused poll
            // triggers the return to the loading menu.
            if(Application.isFocused) {
                gameUi.gameControl.BackToLoadingMenu();
            }
            else {
                StartCoroutine(CheckNoFocused(0.5f));
            }
        }
        else {
            if (!Application.isFocused) {
                uninvalidTime++;
            }
            else {
                Debug.LogWarning("Network is ok!");
                uninvalidTime = 0;
            }
            int maxWaitTime = 20;
            // The 21st consecutive unfocused poll (over about 10 seconds) sets the flag.
            if (uninvalidTime > maxWaitTime) {
                isGoOutToLong = true;
            }
            StartCoroutine(CheckNoFocused(0.5f));
        }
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
            // The first failed poll sets the count to 1 and each further failure adds 1, so the
            // reload comes on the 17th consecutive failure, about 8 seconds after the first.
            if (networkUnreachTimes > maxWaitTime) {
                // No further poll is scheduled after the reload request.
                NetManager.GetInstance().ReLoadOnlineGame();
            }
            else {
                StartCoroutine(CheckNetWork(0.5f));
            }
        }
    }
}
