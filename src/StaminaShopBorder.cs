/*
 * Stamina purchase border. Init stores the top bar and canvas, then initializes the StaminaIapItem
 * on each palContent child. Closing pops the border and, when stamina is zero or below and the
 * free-stamina pop-up is due, counts it and opens FreeStaminaBorder.
 */
using UnityEngine;

public class StaminaShopBorder : BorderBase
{
    public TopUiManager topUi;
    public Transform curCvs;
    public Transform palContent;

    public void Init(TopUiManager top, Transform cvs)
    {
        topUi   = top;
        curCvs  = cvs;

        for (int i = 0; i < palContent.childCount; ++i)
        {
            palContent.GetChild(i).GetComponent<StaminaIapItem>().InitItem();
        }
    }

    public override void CloseBorder()
    {
        UIBaseManager.PopRemoveABorder();

        if (PopDataManager.GetInstance().IsPopTrainStamina() && GameDataManager.strenth <= 0)
        {
            PopDataManager.GetInstance().AddTrainStaminaPop();
            UIBaseManager.PushANewBorder("training/FreeStaminaBorder");
        }
    }
}
