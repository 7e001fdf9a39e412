/*
 * Shows a reconnect button only while online play is unavailable. A click flags NetManager as
 * reconnecting, clears the UI and loads the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReconnectCom : MonoBehaviour
{
    public GameObject btmReconnect;
    bool isClick;

    void OnEnable() {
        isClick = false;
        if (NetManager.GetInstance().CanPlayOnline()) {
            btmReconnect.SetActive(false);
        }
        else {
            btmReconnect.SetActive(true);
        }
    }

    public void ClickBtnReconnect() {
        // isClick blocks repeat taps until the next enable resets it.
        if (isClick) {
            return;
        }
        isClick = true;
        NetManager.GetInstance().isReconnecting = true;
        UIBaseManager.ClearUi();
        SceneOperator.GotoScene("Loading");
    }
}
