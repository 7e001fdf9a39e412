/*
 * Drives a two-tab panel that switches between the daily list (uiId 0) and the achievement list
 * (uiId 1). Enabling the panel always resets it to the daily tab, refreshes both lists'
 * claimable-count badges and shows the daily list. Each tab switch first clears the items of the
 * tab being left, then changes uiId, restyles the tab buttons and shows the new list. That order
 * matters because ClearItemCount picks which list to clear from uiId.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 成就每日界面.
/// </summary>
public class AchieveAndDailyUi : MonoBehaviour
{
    public AchieveUi achieveUi;
    public DailyUi dailyUi;
    public Button btnAchieve;
    public Button btnDaily;
    /// <summary>
    /// 0:daily  1:achieve
    /// </summary>
    private int uiId;
    public Image palMask;

	void Update()
	{
		// Escape is handled through UIBaseManager.EspaseProc for as long as this panel is active.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIBaseManager.EspaseProc();
		}
	}
	void OnEnable()
	{
		InitUi();
	}

	void OnDisable()
    {
        ClearItemCount();
        UIBaseManager.OnDisableProc();

    }

    void InitUi()
    {
        UIBaseManager.UiInit(null);
        // The daily tab is the default each time the panel is shown.
        uiId = 0;
        ShowBtnSelect();
        ReloadUi();
        achieveUi.RefreshCanReceiveCountCount();
        dailyUi.RefreshCanReceiveCountCount();
    }

    /// <summary>
    /// Clears only the list of the current tab, so it has to run before uiId changes.
    /// </summary>
    void ClearItemCount()
    {
        if (uiId == 0)
        {
            dailyUi.ClearItemContents();
        }
        else
        {
            achieveUi.ClearItemContents();
        }

    }
    public void ReloadUi()
    {
        // The daily branch rebuilds its list through ReLoad; the achieve branch only activates the
        // list object.
        if (uiId == 0)
        {
            achieveUi.HideSelf();
            dailyUi.gameObject.SetActive(true);
            dailyUi.ReLoad();
        }
        else
        {
            dailyUi.HideSelf();
            achieveUi.gameObject.SetActive(true);
        }
    }


    public void ClickBtnDaily()
    {
        // A click on the tab that is already open does nothing, so its list is not cleared and
        // rebuilt.
        if (uiId == 0)
        {
            return;
        }
        ClearItemCount();
        uiId = 0;
        ShowBtnSelect();
        ReloadUi();

    }

    public void ClickBtnAchieve()
    {
        if (uiId == 1)
        {
            return;
        }
        ClearItemCount();
        uiId = 1;
        ShowBtnSelect();
        ReloadUi();
    }

    /// <summary>
    /// Marks the selected tab by setting its image alpha to 1 and the other tab's to 0, keeping
    /// each image's RGB.
    /// </summary>
    void ShowBtnSelect()
    {
        if (uiId == 0)
        {
            Color colorpall = btnDaily.GetComponent<Image>().color;
            colorpall.a = 1;
            btnDaily.GetComponent<Image>().color = colorpall;

            colorpall = btnAchieve.GetComponent<Image>().color;
            colorpall.a = 0;
            btnAchieve.GetComponent<Image>().color = colorpall;


        }
        else
        {
            Color colorpall = btnAchieve.GetComponent<Image>().color;
            colorpall.a = 1;
            btnAchieve.GetComponent<Image>().color = colorpall;

            colorpall = btnDaily.GetComponent<Image>().color;
            colorpall.a = 0;
            btnDaily.GetComponent<Image>().color = colorpall;
        }
    }


}
