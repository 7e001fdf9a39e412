/*
 * Shop card that sells one piece of equipment and refreshes itself after a purchase. LoadEquipInfo
 * stores the sale slot and purchase id, loads the record and fills the panel through the base
 * class helpers. A buy click is locked for one second and then takes one of two paths: offline
 * spends diamonds locally, and online sends a transaction and waits up to ten seconds for the
 * server. A successful purchase counts the sale, redraws the card, plays effects, raises
 * buyEquipEventHandler and opens the reward panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipSaleBorder : EquipPushBase
{
    public Button btnBuy;
    public Button btnCompare;

    public Image imgEquipShow;
    public int iapId = 0;
    public int saleIndex = 0;//0: fuli 1: ad

    public delegate void BuyEquipEventHandler(object sender, EventArgs e);
    /// <summary>
    /// Raised after each successful purchase, with this card as the sender and empty event
    /// arguments.
    /// </summary>
    public event BuyEquipEventHandler buyEquipEventHandler;

    public void LoadEquipInfo(int equipId, int index, int iapId)
    {
        // saleIndex is stored first because SetPrice and RefreshCardLeft read it, and GetEquip
        // runs before the display steps because they all read equipData.
        saleIndex = index;
        this.iapId = iapId;
        GetEquip(equipId);
        SetEquipSkillInfo();
        SetEuipProp();
        RfreshCompare();
        SetEquipLevInfo();
        SetPrice();
        StartCoroutine(StartEquipShowDelay(0.1f));
        RefreshCardLeft();
        SetName();
    }

    //refreh border info
    protected void RefreshBorder()
    {
        // Refreshes only the parts a purchase can change; the skill block, property rows and name
        // stay as they were loaded.
        RefreshCardLeft();
        SetEquipLevInfo();
        SetPrice();
        RfreshCompare();
    }

    protected void RfreshCompare()
    {
        // The compare button stays hidden when this equipment is the one currently selected for
        // its type.
        int curEquipId = EquipDataManager.GetCurEquipId(equipData.type);
        if (curEquipId == equipData.id)
        {
            btnCompare.gameObject.SetActive(false);
        }
        else
        {
            btnCompare.gameObject.SetActive(true);
        }
    }

    protected void SetPrice()
    {
        //first buy is free.
        if (saleIndex == 0)
        {
            // Reads slot 0 directly, and the price "0" shows only when the count is exactly 50;
            // any other count falls through to the normal price.
            int leftNum = EquipDataManager.GetSaleCountLeft(0);
            if (leftNum == 50)
            {
                Text txtBuyPrice = btnBuy.transform.Find("txtPrice").GetComponent<Text>();
                txtBuyPrice.text = "0";
                return;
            }
        }

        Text txtPrice = btnBuy.transform.Find("txtPrice").GetComponent<Text>();
        txtPrice.text = EquipDataManager.GetEquipPrice(equipData.id).ToString();
    }

    protected void RefreshCardLeft()
    {

        int leftNum = EquipDataManager.GetSaleCountLeft(saleIndex);
        // The button is enabled only for a positive count, so zero or a negative count disables
        // it.
        if (leftNum > 0)
        {
            btnBuy.interactable = true;
        }
        else
        {
            btnBuy.interactable = false;
        }

        Text txtLeftNum = btnBuy.transform.Find("txtCardsLeft").GetComponent<Text>();
        txtLeftNum.text =DescManager.GetInstance().GetCardsLeftStr(leftNum);
    }

    //拉升收缩按钮
    public void ClickBuyEquipBegan()
    {
        // Pressing scales the button, and ClickBuyEquipCancel reverts the scale.
        UIBaseManager.MakeBtnScale(btnBuy, true);
    }

    public void ClickBuyEquipCancel()
    {
        UIBaseManager.MakeBtnScale(btnBuy, false);
    }

    public void ClickBuyEquip()
    {
        // Clicks within one second of a buy or compare click are ignored, because both handlers
        // share isBuy.
        if (isBuy)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        isBuy = true;
        StartCoroutine(ReleaseBuyDelay(1));
        if (GameConfig.isOnline)
        {
            BuyOnline();
        }
        else
        {
            BuyOffline();
        }
    }

    void BuyOffline()
    {
        // The price is negated so that the call deducts it; ObtainEquip and the success flow run
        // only when it returns true, and otherwise the not-enough-diamonds panel opens.
        bool ret = GameDataManager.ChangeDiamondOnline(-EquipDataManager.GetEquipPrice(equipData.id));
        if (ret)
        {
            EquipDataManager.ObtainEquip(equipData.id, 1);
            ShowBuySuccessfull();
        }
        else
        {
            UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder",
               null, BorderShowMode.scaleUp);
        }
    }

    void BuyOnline()
    {
        // Only checks the balance before sending; no item is granted here, and the server reply in
        // NetBuyCallback decides the result.
        bool isDimondEnough = GameDataManager.CheckDimondEnough(-EquipDataManager.GetEquipPrice(equipData.id));
        if (isDimondEnough)
        {
            TransactonData transData = GenenralTransData(equipData.id);
            // The ack callback and the 10-second timeout both close the waiting overlay that opens
            // just below.
            NetManager.GetInstance().SendMsgToWs("dbe", transData,
                (NetAckData ackData) => NetBuyCallback(ackData),
                () => BuyTimeout(),
                10f);
            UIBaseManager.ShowNetWaiting();
        }
        else
        {
            UIBaseManager.PushANewBorder("common/DimondNotEnoughBorder",
               null, BorderShowMode.scaleUp);
        }
    }

    private void NetBuyCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        // Any code other than success is shown as a failed purchase.
        if (ackData.code == ServerRetCode.success)
        {
            ShowBuySuccessfull();
        }
        else
        {
            ShowBuyFailed();
        }
    }

    void ShowBuySuccessfull()
    {
        // The sale is counted before RefreshBorder so that the cards-left text, price and buy
        // button reflect this purchase.
        EquipDataManager.AddSaleCount(saleIndex);

        RefreshBorder();

        //play star animation before remove
        GameObject epicEffect = null;
        if (equipData.quality == EquipQuality.epic)
        {
            epicEffect = imgEquipShow.transform.Find("epicEffect").gameObject;
        }
        else
        {
            epicEffect = imgEquipShow.transform.Find("normalEffect").gameObject;
        }
        epicEffect.SetActive(false);
        // Turning the effect off and then on enables it again even when it is already active.
        epicEffect.SetActive(true);
        UIBaseManager.HideObjDelay(3, imgEquipShow.transform.Find("epicEffect").gameObject);

        //send buy message
        if (buyEquipEventHandler != null)
        {
            buyEquipEventHandler(this, new EventArgs());
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);

        RewardData newReward = new RewardData();
        newReward.awType = AwardType.equip;
        newReward.awardId = equipData.id;
        // The cast maps by underlying value, so EquipQuality and CardQuality must keep matching
        // numbers.
        newReward.qa = (CardQuality)(equipData.quality);
        newReward.count = 1;
        GameObject awardObj = UIBaseManager.PushANewBorder("common/GameRewardBorder",
          null, BorderShowMode.appear);
        GameRewardShow gameReward = awardObj.transform.GetComponent<GameRewardShow>();
        gameReward.ShowReward(newReward);

        //purchase event
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, equipData.umengID, string.Empty, EquipDataManager.GetEquipPrice(equipData.id), 0);
        GameSDKManager.GetInstance().FBLogBuyItem(equipData.umengID, "diamond", EquipDataManager.GetEquipPrice(equipData.id));
    }

    private void ShowBuyFailed()
    {
        UIBaseManager.ShowPurchaseFailed();
    }

    void BuyTimeout()
    {
        UIBaseManager.OverNetWaiting();
        ShowBuyFailed();
    }

    private TransactonData GenenralTransData(int equipId)
    {
        TransactonData transData = new TransactonData();
        // The transaction carries the current price as its cost and one unit of the equipment.
        transData.cost = EquipDataManager.GetEquipPrice(equipId);
        transData.equips = new List<EquipTrans>();

        EquipTrans equipTrans = new EquipTrans(equipId, 1);

        transData.equips.Add(equipTrans);
        return transData;
    }

    public void ClickBtnCompare()
    {
        if (isBuy)
        {
            return;
        }

        // Shares the buy lock, so a compare click also blocks buying for one second.
        isBuy = true;
        StartCoroutine(ReleaseBuyDelay(1));
        GameObject compareObj = UIBaseManager.PushANewBorder("EquipShop/CompareEquipBorder",
           null, BorderShowMode.scaleUp);
        CompareEquipBorder compareEquip = compareObj.transform.GetComponent<CompareEquipBorder>();
        compareEquip.LoadEquipInfo(equipData.id, null);
    }
}
