/*
 * Chooses which in-app offer border to pop on the main screen and keeps a remove-ads button in
 * step with the ad setting. Pop skips the first game load and skips again once PopDataManager
 * marks the main pop as done. Otherwise it shows the first-purchase offer while that offer is on
 * sale and isPopFirstPurchase is not 1, and in every other case a random offer that is still on
 * sale. PopGiftBorder maps an offer type to a shop prefab and a tracking tag, hooks
 * BuyOfferCallback to the border's purchase event and sets the popped flag. BuyOfferCallback
 * refreshes the top bar and re-evaluates the remove-ads button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

/// <summary>
/// Plain holder pairing an offer type with an IAP id; iapId is -1 until set.
/// </summary>
public class PopGiftData
{
    public int iapId = -1;
    public PopGiftType type;
}

public class GiftPopControl : MonoBehaviour {

    public TopUiManager topUi;
    /// <summary>
    /// The first Pop replaces it through InitPopList, so any list set in the inspector is
    /// discarded.
    /// </summary>
    public System.Collections.Generic.List<PopGiftType> popList;

    public Button btnRemoveAdv;

    bool isInit = false;


    void OnEnable()
    {
        // Offline, the remove-ads button is always hidden.
        if (!NetManager.GetInstance().CanPlayOnline())
        {
            btnRemoveAdv.gameObject.SetActive(false);
            return;
        }

        if(IsRemoveAdvSaling())
        {
            btnRemoveAdv.gameObject.SetActive(true);
        }
        else
        {
            btnRemoveAdv.gameObject.SetActive(false);
        }
    }

    public void Pop()
    {
        // No pop on the first game load.
        if(GameDataManager.loadGameCount == 1)
        {
            return;
        }

        if(PopDataManager.GetInstance().isMainPoped)
        {
            return;
        }

        // Built lazily here; PopFirstPurchase relies on firstPurchase being entry 0.
        if (!isInit)
        {
            this.isInit = true;
            InitPopList();
        }

        // Once isPopFirstPurchase is 1, the first-purchase offer can only appear through the
        // random draw.
        if(PopDataManager.GetInstance().isPopFirstPurchase == 1)
        {
            PopRandom();
            return;
        }

        if (IsGiftHasSaling(PopGiftType.firstPurchase))
        {
            PopFirstPurchase();
            return;
        }
        else
        {
            PopRandom();
            return;
        }
    }


    void PopFirstPurchase()
    {
        PopDataManager.GetInstance().FirstPurchasePop();
        PopGiftBorder(popList[0]);
    }

    void PopRandom()
    {
        System.Collections.Generic.List<PopGiftType> saledGiftList = new System.Collections.Generic.List<PopGiftType>();
        for(int i = 0; i < popList.Count; i ++)
        {
            if(IsGiftHasSaling(popList[i]))
            {
                saledGiftList.Add(popList[i]);
            }
        }

        // With nothing on sale, no border is shown.
        if(saledGiftList.Count <= 0)
        {
            return;
        }
        // Integer Random.Range excludes its upper bound, so each on-sale offer has an equal
        // chance, for example 1 in 3 with three offers.
        int index = UnityEngine.Random.Range(0, saledGiftList.Count);
        PopGiftBorder(saledGiftList[index]);
    }

    

    void InitPopList()
    {
        this.popList = new System.Collections.Generic.List<PopGiftType>();
        popList.Add(PopGiftType.firstPurchase);
        popList.Add(PopGiftType.multiEpic);
        popList.Add(PopGiftType.trainEpic);
        popList.Add(PopGiftType.removeAdv);
        popList.Add(PopGiftType.magicHead);
        
    }

    bool IsGiftHasSaling(PopGiftType type)
    {
        switch(type)
        {
            case PopGiftType.firstPurchase:
                return IsFirstPurchaseSaling();
            case PopGiftType.multiEpic:
                return IsMultiEpicSaling();
            case PopGiftType.trainEpic:
                return IsTainEpicSaling();
            case PopGiftType.removeAdv:
                return IsRemoveAdvSaling();
            case PopGiftType.magicHead:
                return IsMagicHeadSaling();
            default:
                return false;
        }
    }

    bool IsFirstPurchaseSaling()
    {
        if(GameSDKManager.GetInstance().GetIapIns().IsFirstPurchaseSaling())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The multi-epic, train-epic and magic-head offers count as on sale while the IAP does not
    /// report them as Saled; the first-purchase check is not inverted.
    /// </summary>
    bool IsMultiEpicSaling()
    {
        if(GameSDKManager.GetInstance().GetIapIns().IsMutiEpicGiftSaled())
        {
            return false;
        }
        return true;
    }

    bool IsTainEpicSaling()
    {
        if (GameSDKManager.GetInstance().GetIapIns().IsTrainEpicGiftSaled())
        {
            return false;
        }
        return true;
    }

    bool IsRemoveAdvSaling()
    {
        // Remove-ads is offered while isAdvOn is non-zero.
        if(GameDataManager.isAdvOn == 0)
        {
            return false;
        }
        return true;
    }

    bool IsMagicHeadSaling()
    {
        if(GameSDKManager.GetInstance().GetIapIns().IsMagicHeadSaled())
        {
            return false;
        }

        return true;
    }


    public void PopGiftBorder(PopGiftType type)
    {
        StringBuilder sb = new StringBuilder();
        // For example, multiEpic gives the prefab shop/IapMultiEpicBorder and the tag MultiEpic,
        // which goes to both tracking calls.
        sb.Append("shop/");
        string strType = string.Empty;
        switch (type)
        {
            case PopGiftType.firstPurchase:
                {
                    sb.Append("IapFirstPurchase");
                    strType = "FirstPurchase";
                    break;
                }
            case PopGiftType.multiEpic:
                {
                    sb.Append("IapMultiEpicBorder");
                    strType = "MultiEpic";
                    break;
                }
            case PopGiftType.trainEpic:
                {
                    strType = "TrainEpic";
                    sb.Append("IapTrainEpic");
                    break;
                }
            case PopGiftType.removeAdv:
                {
                    strType = "RemoveAdv";
                    sb.Append("IapRemoveAdv");
                    break;
                }
            case PopGiftType.magicHead:
                {
                    strType = "MagicHead";
                    sb.Append("IapMagicHeadBorder");
                    break;
                }
            // An unknown type logs an error and falls back to the first-purchase border.
            default:
                {
                    Debug.LogError("not found pop gift：" + type);
                    strType = "firstPurchase";
                    sb.Append("IapFirstPurchase");
                    break;
                }
        }

        GameObject pop = UIBaseManager.PushANewBorder(sb.ToString(), null, BorderShowMode.scaleUp);
        pop.transform.Find("body").GetComponent<IapItemBase>().InitItem(topUi, true);
        pop.transform.Find("body").GetComponent<IapItemBase>().buySucessEventHandler += new IapItemBase.BuySucessEventHandler(BuyOfferCallback);

        // Marks the main pop as done so later Pop calls return early; ClickRemoveAdv does not set
        // this flag.
        PopDataManager.GetInstance().isMainPoped = true;

        GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, strType, "pop");
        GameSDKManager.GetInstance().FBLogRecommendPop(strType, "pop");
    }

    void BuyOfferCallback(System.Object sender, EventArgs e)
    {
        if(topUi != null)
        {
            topUi.ReflushGold();
            topUi.ReflushDiamond();
            topUi.RefreshGoogleSelfLB();
        }
        // After a purchase the remove-ads button hides if ads are now off.
        if (IsRemoveAdvSaling())
        {
            btnRemoveAdv.gameObject.SetActive(true);
        }
        else
        {
            btnRemoveAdv.gameObject.SetActive(false);
        }
    }

    public void ClickRemoveAdv()
    {
        GameObject pop = UIBaseManager.PushANewBorder("shop/IapRemoveAdv", null, BorderShowMode.scaleUp);
        pop.transform.Find("body").GetComponent<IapItemBase>().InitItem(topUi, true);
        pop.transform.Find("body").GetComponent<IapItemBase>().buySucessEventHandler += new IapItemBase.BuySucessEventHandler(BuyOfferCallback);

        GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "RemoveAdv", "pop");
        GameSDKManager.GetInstance().FBLogRecommendPop("RemoveAdv", "pop");
    }

}
