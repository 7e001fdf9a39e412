/*
 * Notice border that shows whatever text is passed to SetNotice.
 */
using UnityEngine;
using UnityEngine.UI;


public class FailNotice : BorderBase{

    public Text txtNotice;

    public void SetNotice(string text)
    {
        txtNotice.text = text;
    }
}
