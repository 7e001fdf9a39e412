/*
 * Popup offering a game update or a continue-and-reconnect choice; Init must supply both callbacks
 * before the buttons are used, and the shared isClick flag blocks repeat presses on either button
 * for 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class GameUpdateBorder : BorderBase
{
    private System.Action updateCB;

    private System.Action reconnectCB;

    private bool isClick;

    public void Init(System.Action reconnect, System.Action update)
    {
        reconnectCB = reconnect;
        updateCB = update;
    }

    public void ClickBtnUpdate()
    {
        if (isClick)
            return;

        isClick = true;

        // The update button leaves the border open, so only this timer releases the lock for
        // another press.
        StartCoroutine(ReleaseClickDelay());
        GameSDKManager.s_instance.GameUpdate();
        if (updateCB != null)
        {
            updateCB();
        }
    }

    public void ClickBtnContinue()
    {
        if (isClick)
            return;

        isClick = true;

        StartCoroutine(ReleaseClickDelay());
        if (reconnectCB != null)
        {
            reconnectCB();
        }
        UIBaseManager.PopRemoveABorder();
    }

    IEnumerator ReleaseClickDelay()
    {
        yield return new WaitForSeconds(1.5f);
        isClick = false;
    }
}
