/*
 * One entry in the avatar list: it shows a head's image, its effect percentage and either a select
 * button when unlocked or a buy button with its diamond price. When GameConfig.isOnline is false,
 * buying spends diamonds locally. When it is true, buying checks the balance and sends the server
 * a transaction listing the owned heads. Both paths end in BuySuccessCallback or a failure prompt.
 * Selecting a head updates HeadManager and asks HeadUi to refresh the previously selected entry.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SimpleJSON;

public class HeadItem : MonoBehaviour
{
    public Image imghead;
    public Text txtPrice;
    public Button btnSelect;
    public Button btnBuy;

    public Image btmStatus;

    HeadUi headUi;

    int index;
    TopUiManager topUi;

    bool isBuy = false;

    /// <summary>
    /// Captured once in Init; RefreshInfo shows the buy button only when this is true.
    /// </summary>
    bool canBuyOnline = false;

    public void Init(int idx, HeadUi hUi, TopUiManager topUiManager)
    {
        this.headUi = hUi;
        this.topUi = topUiManager;
        this.index = idx;

        this.canBuyOnline = NetManager.GetInstance().CanPlayOnline();

        RefreshInfo();
    }

    public void RefreshInfo()
    {
        HeadInfo hInfo = HeadManager.GetHeadInfo(this.index);

        UIBaseManager.RefreshHeadImage(imghead, this.index, string.Empty, this);

        if (HeadManager.IsHeadUnlock(this.index))
        {
            btnSelect.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(false);
            // The current head keeps a disabled select button with its check mark shown.
            if (HeadManager.selfHead == this.index)
            {
                btnSelect.interactable = false;
                btnSelect.transform.Find("imgSelect").gameObject.SetActive(true);
            }
            else
            {
                btnSelect.interactable = true;
                btnSelect.transform.Find("imgSelect").gameObject.SetActive(false);
            }
        }
        else
        {
            if(canBuyOnline)
            {
                btnBuy.gameObject.SetActive(true);
            }
            else
            {
                btnBuy.gameObject.SetActive(false);
            }
            btnSelect.gameObject.SetActive(false);
            btnBuy.transform.Find("txtPrice").GetComponent<Text>().text = hInfo.price.ToString();
        }

        // For example an effect of 15 shows 15%; zero or less hides the badge.
        if(hInfo.effect > 0)
        {
            btmStatus.gameObject.SetActive(true);
            btmStatus.transform.Find("txtEffect").GetComponent<Text>().text = hInfo.effect.ToString() + "%";
        }
        else
        {
            btmStatus.gameObject.SetActive(false);
        }
        
    }

    public void ClickBtnBuy()
    {
        if(this.isBuy)
        {
            return;
        }
        // Blocks repeat taps for 1.5 s; a failure that shows the not-enough border clears it at
        // once.
        this.isBuy = true;
        StartCoroutine(ReleaseBuyDelay());
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // The path follows GameConfig.isOnline, not the canBuyOnline value captured in Init.
        if (GameConfig.isOnline)
        {
            BuyOnline();
        }
        else
        {
            BuyOffline();
        }
    }

    IEnumerator ReleaseBuyDelay()
    {
        yield return new WaitForSeconds(1.5f);
        this.isBuy = false;
    }

    public void ClickBtnSelect()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        int lastSel = HeadManager.selfHead;
        HeadManager.SetPlayerHead(this.index);

        RefreshInfo();
        // Refreshes the previous item so its check mark clears; HeadManager already holds the new
        // head by this point.
        headUi.CancelSelect(lastSel);
        this.topUi.RefreshGoogleSelfLB();
    }

    void BuyOffline()
    {
        HeadInfo headInfo = HeadManager.GetHeadInfo(this.index);

        // ChangeDiamondOnline gets the negated price, and its result decides success.
        bool enough = GameDataManager.ChangeDiamondOnline(-headInfo.price);
        if (enough)
        {
            HeadManager.UnlockHead(this.index);
            BuySuccessCallback();
        }
        else
        {
            this.isBuy = false;
            UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder");
        }
    }

    void BuyOnline()
    {
        HeadInfo headInfo = HeadManager.GetHeadInfo(this.index);
        // Only checks the balance; the spend is left to the server request.
        bool enough = GameDataManager.CheckDimondEnough(-headInfo.price);
        if (enough)
        {
            TransactonData transData = GenenralTransData(headInfo);
            NetManager.GetInstance().SendMsgToWs("dbh", transData, NetBuyCallback, BuyTimeout);
            UIBaseManager.ShowNetWaiting();
        }
        else
        {
            this.isBuy = false;
            UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder");
        }
    }

    void NetBuyCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        // Code 0 is success; any other code, like a timeout, shows the purchase-failed prompt.
        if(ackData.code == 0)
        {
            BuySuccessCallback();
        }
        else
        {
            ShowBuyFailed();
        }
    }

    void ShowBuyFailed()
    {
        UIBaseManager.ShowPurchaseFailed();
    }

    void BuyTimeout()
    {
        UIBaseManager.OverNetWaiting();
        ShowBuyFailed();
    }

    void BuySuccessCallback()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.classicCupCollect);
        RefreshInfo();
        // Shows the head's tx_Buy child for 2 s.
        GameObject imgBuyTxt = imghead.transform.Find("tx_Buy").gameObject;
        imgBuyTxt.gameObject.SetActive(true);
        UIBaseManager.HideObjDelay(2, imgBuyTxt);

        this.topUi.ReflushDiamond();
    }

    TransactonData GenenralTransData(HeadInfo headInfo)
    {
        TransactonData data = new TransactonData();
        JSONArray headArray = new JSONArray();

        for(int i = 0; i < HeadManager.GetHeadTotal(); i++)
        {
            // Lists every unlocked index plus the index whose id matches the bought head; for
            // example, heads 0 and 2 owned and head 3 bought give 0, 2 and 3.
            if(HeadManager.IsHeadUnlock(i) || HeadManager.GetHeadInfo(i).id == headInfo.id)
            {
                headArray.Add(new JSONData(i));
            }
        }
        data.heads = headArray.ToString();
        data.cost = headInfo.price;
        return data;
    }
}
