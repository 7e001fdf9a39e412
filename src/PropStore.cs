/*
 * In-game store for one prop type: init stores the type and game control and fills the labels, and
 * each buy button takes a 1.5-second lock, then buys one or five either offline against the local
 * diamond balance or online through a "dbt" server message. Both paths refresh the prop count and
 * hide the store on success, or open the diamond purchase border when diamonds are short. The
 * press handlers set the game UI's isGameUiClick flag and the release handlers clear it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PropStore : MonoBehaviour
{
    public Button btnBuyOne;
    public Button btnBuyFive;

    /// <summary>
    /// Supplies the game UI used for the click flag, the prop count refresh and hiding the store.
    /// </summary>
    private GameControl gameControl;

    private GamePropType type;

    private bool isBuy;

    public void init(GamePropType propType,GameControl control)
    {
        // Cleared here so a store reopened while a release timer is still pending accepts the
        // first press.
        isBuy = false;
        gameControl = control;
        type = propType;
        SetContent();
    }

    private void SetContent()
    {
        Image btmPropInfo = transform.Find("btmPropInfo").GetComponent<Image>();
        Image imgName = btmPropInfo.transform.Find("btmProp").Find("imgName").GetComponent<Image>();
        UIBaseManager.RefreshGamePropImage(type, ref imgName);

        Text txtPropDesc = btmPropInfo.transform.Find("txtDesc").GetComponent<Text>();
        txtPropDesc.text = DescManager.GetInstance().GetGamePropDesc(type);

        btnBuyOne.transform.Find("btmPrice").Find("Text").GetComponent<Text>().text = GameDataManager.GetPropPrice(type).ToString();
        // The five-pack costs exactly five unit prices, for example 30 each gives 150.
        btnBuyFive.transform.Find("btmPrice").Find("Text").GetComponent<Text>().text = (5*GameDataManager.GetPropPrice(type)).ToString();
    }

    public void ClickBtnBuyOne()
    {
        if(isBuy)
        {
            return;
        }
        isBuy = true;
        StartCoroutine(ReleaseBuyLock());
        // The release resets the scale and clears the isGameUiClick flag set by
        // ClickBtnBuyOneBegan.
        UIBaseManager.MakeBtnScale(btnBuyOne, false);
        gameControl.GetGameUi().isGameUiClick = false;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        if(GameConfig.isOnline)
        {
            BuyOnline(1);
        }
        else
        {
            BuyOffline(1);
        }
    }

    void BuyOffline(int count)
    {
        // ChangeDiamond takes the signed change, so the total cost is negated, for example price
        // 20 times 5 gives -100; a false result leads to the diamond purchase border.
        if(GameDataManager.ChangeDiamond(-GameDataManager.GetPropPrice(type)*count,true))
        {
			GameDataManager.ChangePropOffline(type, count);
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.sale));
            gameControl.GetGameUi().RefreshPropCount(type);
            gameControl.GetGameUi().HidePropStroeBorder();
            UmengTrack.SendBuyPropToUmeng(type,count);
            // Only nowind is logged as removewind; every other prop type is logged as zoomin.
            if(type == GamePropType.nowind)
            {
                GameSDKManager.GetInstance().FBLogBuyItem("removewind", "diamond", GameDataManager.GetPropPrice(type)*count);
            }
            else
            {
                GameSDKManager.GetInstance().FBLogBuyItem("zoomin", "diamond", GameDataManager.GetPropPrice(type)*count);
            }
        }
        else 
        {
            UIBaseManager.PushANewBorder("shop/IapDimondBorder" ,null ,BorderShowMode.scaleUp);
            
        }
    }

	public void ClickBtnBuyOneBegan()
    {
        UIBaseManager.MakeBtnScale(btnBuyOne, true);
        gameControl.GetGameUi().isGameUiClick = true;
    }

    public void ClickBtnBuyFive()
    {
        if(isBuy)
        {
            return;
        }
        isBuy = true;
        StartCoroutine(ReleaseBuyLock());
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        UIBaseManager.MakeBtnScale(btnBuyFive, false);
        gameControl.GetGameUi().isGameUiClick = false;
        if(GameConfig.isOnline)
        {
            BuyOnline(5);
        }
        else
        {
            BuyOffline(5);
        }
    }

    public void ClickBtnBuyFiveBegan()
    {
        UIBaseManager.MakeBtnScale(btnBuyFive, true);
        gameControl.GetGameUi().isGameUiClick = true;
    }

    IEnumerator ReleaseBuyLock()
    {
        yield return new WaitForSeconds(1.5f);
        isBuy = false;
    }

    /// <summary>
    /// Touching close also holds isGameUiClick until the close handler clears it.
    /// </summary>
    public void ClickBtnCloseBegan()
    {
        gameControl.GetGameUi().isGameUiClick = true;
    }

    public void ClickBtnClose()
    {
        gameControl.GetGameUi().isGameUiClick = false;
        gameControl.GetGameUi().HidePropStroeBorder();
    }

    private void BuyOnline(int count)
    {
        // The negated total goes to the check and the request is sent only if it passes;
        // NetBuyCallback or BuyTimeout, after at most 10 seconds, closes the waiting indicator
        // shown below.
        if(GameDataManager.CheckDimondEnough(-GameDataManager.GetPropPrice(type)*count))
        {
            TransactonData transData = GenenralTransData(count);
            NetManager.GetInstance().SendMsgToWs("dbt" , transData ,NetBuyCallback , BuyTimeout , 10f);
            UIBaseManager.ShowNetWaiting();
        }
        else
        {
            UIBaseManager.PushANewBorder("shop/IapDimondBorder" ,null ,BorderShowMode.scaleUp);
        }
        
    }

    private void NetBuyCallback(NetAckData ackData)
    {
        UIBaseManager.OverNetWaiting();
        // Any code other than success, as well as a timeout, shows the purchase-failed prompt.
        if(ackData.code == (int)ServerRetCode.success)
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

    private void BuyTimeout()
    {
        UIBaseManager.OverNetWaiting();
        ShowBuyFailed();
    }

    private void BuySuccessCallback()
    {
        StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f,SoundEvent.sale));
        gameControl.GetGameUi().RefreshPropCount(type);
        gameControl.GetGameUi().HidePropStroeBorder();
        UmengTrack.SendBuyPropToUmeng(type,5);
        if(type == GamePropType.nowind)
        {
            GameSDKManager.GetInstance().FBLogBuyItem("removewind", "diamond", GameDataManager.GetPropPrice(type)*5);
        }
        else
        {
            GameSDKManager.GetInstance().FBLogBuyItem("zoomin", "diamond", GameDataManager.GetPropPrice(type)*5);
        }
    }

    private void BuyOffLine(int count)
    {
        if(GameDataManager.ChangeDiamond(-GameDataManager.GetPropPrice(type)*count,true))
        {
            GameDataManager.ChangeProp(type,5);
            ShowBuyFailed();
        }
        else
        {
            UIBaseManager.PushANewBorder("shop/IapDimondBorder" ,null ,BorderShowMode.scaleUp);
        }
    }

    private TransactonData GenenralTransData(int count)
    {
        TransactonData transData = new TransactonData();
        // Cost is the unit price times the count, for example 20 times 5 gives 100.
        transData.cost = GameDataManager.GetPropPrice(type)*count;
        if(type == GamePropType.nowind)
        {
            transData.nowind = count;
        }
        else if(type == GamePropType.roomin)
        {
            transData.roomin = count;
        }
        else
        {
            // Any type other than nowind and roomin is counted as bullseye.
            transData.bullseye = count;
        }
        return transData;
    }
}
