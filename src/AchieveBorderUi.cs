/*
 * Hosts the achievement list inside a border and passes it the shared claimable-count badge image
 * before loading it, so the list's badge refresh can update that image too.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 成就界面.
/// </summary>
public class AchieveBorderUi : BorderBase
{
    public AchieveUi achieveUi;
    public Image imgBaseAchiveReceiveCount;


    public void InitUi(Image arhiveCount, TopUiManager topUi)
    {
        imgBaseAchiveReceiveCount = arhiveCount;
        // AchieveUi.RefreshCanReceiveCountCount writes to this image, so it has to be set before
        // that call.
        achieveUi.imgBaseAchiveReceiveCount = imgBaseAchiveReceiveCount;
        ReloadUi(topUi);
        achieveUi.RefreshCanReceiveCountCount();
    }

    void ClearItemCount()
    {
        achieveUi.ClearItemContents();

    }
    public void ReloadUi(TopUiManager topUi)
    {
        achieveUi.gameObject.SetActive(true);
        achieveUi.Reload(topUi, this);
    }
}
