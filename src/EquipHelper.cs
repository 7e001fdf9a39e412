/*
 * Its OK button dismisses a border through UIBaseManager.PopRemoveABorder.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipHelper : MonoBehaviour
{
    public Button btnOk;

    public void ClickBtnOk()
    {
        UIBaseManager.PopRemoveABorder();
    }
}
