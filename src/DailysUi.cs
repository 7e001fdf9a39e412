/*
 * A panel variant with a different bonus layout. Here imgComplete and the count text sit directly
 * under the bonus button, and claiming the bonus credits its awards locally without any server
 * request. Rows, row claims and the badge come from DailyUi unchanged. ClickAllComplete shows up
 * to two bonus awards, credits gold and diamonds, marks all tasks received at once and stamps the
 * button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailysUi : DailyUi
{
    /**
     * 加载总计
     */
    protected override void LoadTotal()
    {
        // Same three states as the base version but with no effect animation. The stamp is looked
        // up under the button rather than under comleteCond.
        Button btnRecive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();
        Image imgComplete = btnRecive.transform.Find("imgComplete").GetComponent<Image>();

        int recivedCount = DailyDataManager.GetReceiveCount();
        Text compCount = btnRecive.transform.Find("btmPercent").Find("txtCompleteCount").GetComponent<Text>();

        if (recivedCount == DailyDataManager.dailyCount)
        {
            imgComplete.gameObject.SetActive(true);
            btnRecive.interactable = false;
        }
        else if (recivedCount == DailyDataManager.dailyCount - 1)
        {
            imgComplete.gameObject.SetActive(false);
            btnRecive.interactable = true;
        }
        else
        {
            compCount.text = recivedCount + "/" + (DailyDataManager.dailyCount - 1);
            imgComplete.gameObject.SetActive(false);
            btnRecive.interactable = false;
        }
    }

    private IEnumerator AwardDelay(float delay, GameObject srcObj,GameObject targetObj)
    {
        yield return new WaitForSeconds(delay);
        UIBaseManager.CloneFlyToTargetObj(srcObj, targetObj, this, 0.8f, true);
    }

    private IEnumerator ShowCompleteDelay(float delay,GameObject itemShow)
    {
        // Private, so this copy serves only the calls in this class. Inherited methods keep using
        // the base class copy.
        yield return new WaitForSeconds(delay);

        Image imgComplete = itemShow.transform.Find("imgComplete").GetComponent<Image>();
        UIBaseManager.ShowAndScaleDown(imgComplete.gameObject,0.2f);
    }

    /**
     * 刷新总计
     */
    protected override void RefreshTotal()
    {
        // Acts only once completeDaily is complete: it hides the count text and award image and
        // enables the button. Otherwise nothing is changed.
        Button btnRecive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();
        Text compCount = btnRecive.transform.Find("txtCompleteCount").GetComponent<Text>();
        Image imgAward = btnRecive.transform.Find("imgAward").GetComponent<Image>();

        if (DailyDataManager.CheckCompleteTask(TaskType.completeDaily))
        {
            compCount.gameObject.SetActive(false);
            btnRecive.interactable = true;
            imgAward.gameObject.SetActive(false);
        }
    }

    /**
     * 一键领取
     **/
    public override void ClickAllComplete()
    {
        if (isReceiveAll)
        {
            return;
        }

        // No request is sent and this method never clears the flag, so later clicks stop at the
        // guard above.
        isReceiveAll = true;

        DailyData dailyData = DailyDataManager.GetDailyDataWithType(TaskType.completeDaily);

        Button btnRecive = comleteCond.transform.Find("btnReceive").GetComponent<Button>();
        // The bonus button is hidden 2 s after the claim.
        StartCoroutine(UIBaseManager.HideObjDelay(2f, btnRecive.gameObject));

        Image imgCanReceive = btnRecive.transform.Find("imgCanReceive").GetComponent<Image>();

        // Shows at most the first two award entries: three entries show two, and one entry shows
        // one. They appear 0 s and 0.3 s apart, and only gold and diamond entries are credited.
        int receiveCount = 2;
        if (dailyData.awtype.Count < receiveCount)
        {
            receiveCount = dailyData.awtype.Count;
        }
        for (int k = 0; k < receiveCount; k++)
        {
            float delay = 0.3f;
            StartCoroutine(UIBaseManager.ShowAwardCountDelay(delay * k, imgCanReceive.gameObject, dailyData.awtype[k], dailyData.award[k]));
            if(dailyData.awtype[k] == AwardType.diamond)
            {
                GameDataManager.ChangeDiamondOnline(dailyData.award[k]);
                StartCoroutine(topUiManager.RefreshDiamondResultDelay(0.8f));
            }
            else if(dailyData.awtype[k] == AwardType.gold)
            {
                GameDataManager.ChangeGoldOnline(dailyData.award[k]);
                StartCoroutine(topUiManager.RefreshGoldResultDelay(0.8f));
            }
        }

        StartCoroutine(ShowCompleteDelay(0.1f,btnRecive.gameObject));
        // All tasks are marked received locally, right after the awards are credited.
        DailyDataManager.SetAllReceive();
        RefreshCanReceiveCountCount();
    }
}
