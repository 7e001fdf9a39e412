/*
 * Keeps one handler per button kind and calls it on click; a click before any registration does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 代理测试UI事件
/// </summary>
public class TestActionUI : MonoBehaviour
{
    private Action clickAction1;
    private Action<string> clickAction2;

    public void RegisterNoparam(Action action)
    {
        // Plain assignment, not +=, so each registration overwrites the earlier handler.
        clickAction1 = action;
    }

    public void RegisterStrparam(Action<string> action)
    {
        clickAction2 = action;
    }

    public void ClickBtnNoParam()
    {
        if (clickAction1 != null)
        {
            clickAction1();
        }
    }

    public void ClickBtnStrParam()
    {
        if (clickAction2 != null )
        {
            // The string handler always receives this fixed text.
            clickAction2("click string param");
        }
    }

}
