/*
 * Login-failure popup whose reconnect and offline buttons run the callbacks given to Init and then
 * close the border, while close quits the application.
 */
using UnityEngine;

public class LoginFailBorder : BorderBase
{
    private System.Action OfflineCB;

    private System.Action reconnectCB;

    /// <summary>
    /// Shared by all three buttons and never cleared in this class, so only the first press on an
    /// instance takes effect.
    /// </summary>
    private bool isClick;

    public void Init(System.Action reconnect, System.Action offline)
    {
        reconnectCB = reconnect;
        OfflineCB = offline;
    }

    public void ClickBtnReconnect()
    {
        if (isClick)
            return;

        isClick = true;

        if (reconnectCB != null)
        {
            reconnectCB();
        }
        UIBaseManager.PopRemoveABorder();
    }

    public void ClickBtnOffline()
    {
        if (isClick)
            return;

        isClick = true;

        if (OfflineCB != null)
        {
            OfflineCB();
        }
        UIBaseManager.PopRemoveABorder();
    }

    public override void ClickBtnClose()
    {
        if(isClick)
            return;

        isClick = true;
        Application.Quit();
    }
}
