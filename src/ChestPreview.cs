/*
 * Handles a popup's OK button: press and release scale it, and a click calls PopRemoveBorder.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestPreview : MonoBehaviour
{
	public Button btnOk;

	public void ClickBtnOk()
	{
		UIBaseManager.PopRemoveBorder ();
	}

	public void ClickBtnOkBegan()
	{
		UIBaseManager.MakeBtnScale (btnOk,true);
	}

	public void ClickBtnOkCancel()
	{
		UIBaseManager.MakeBtnScale (btnOk,false);
	}
}
