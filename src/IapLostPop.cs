/*
 * Replays the reward screen for purchases recorded as lost, one record per call. CheckHasIapLost
 * reads the head of the lost-purchase queue held by the SDK manager's purchase object and passes
 * it to DoIapLostBackNotice. The record is removed only after that call returns. The dispatcher
 * looks up the product data and picks a Show method by its message code. Each Show method opens a
 * border or effect and refreshes the top bar through ReceiveGift; all except the diamond case also
 * report the purchase to analytics.
 */
using UnityEngine;

public class IapLostPop:MonoBehaviour
{
    /// <summary>
    /// Optional: ReceiveGift skips the top-bar refresh when this is null.
    /// </summary>
    public TopUiManager topUI;
    public BottomManager btmUi;
    /// <summary>
    /// Returns false with nothing shown when the queue is empty. Otherwise it handles exactly one
    /// record and returns true, so a caller that wants every record shown must call again until it
    /// gets false. The pop comes after the notice, so an exception in the notice leaves the record
    /// queued.
    /// </summary>
    public bool CheckHasIapLost()
    {
        int count=GameSDKManager.GetInstance().GetIapIns().GetIapLostCount();
        if(count==0)
            return false;
        IapLostData iapLost=GameSDKManager.GetInstance().GetIapIns().TopIapLosts();
        DoIapLostBackNotice(iapLost);
        GameSDKManager.GetInstance().GetIapIns().PopIapLosts();
        return true;
    }
    /// <summary>
    /// Maps the purchased product's message code to its Show method. Several codes share a handler,
    /// and the six diamond codes differ only in the icon name passed on. An unmatched code only
    /// logs an error and shows nothing, yet CheckHasIapLost still removes the record.
    /// </summary>
    private void DoIapLostBackNotice(IapLostData lostData)
    {
        // The result is dereferenced at once, so the id in the lost record must resolve to product
        // data.
        IapData iapData=GameSDKManager.GetInstance().GetIapIns().GetIapData(lostData.iapId);
        switch(iapData.msgId)
        {
            case "ifs":
                ShowFirstPurchase(iapData,lostData);
                break;
            case "ihp":
                ShowHeadGift(iapData,lostData);
                break;
            case "ime":
                ShowMultiEpic(iapData,lostData);
                break;
            case "ite":
                ShowTrainEpic(iapData,lostData);
                break;
            case "is2":
            case "is3":
            case "is4":
            case "is5":
            case "is6":
            case "is7":
            case "is8":
                ShowStageChest(iapData,lostData);
                break;
            case "ius":
                ShowUnlimitStamina(iapData,lostData);
                break;
            case "idr":
                ShowDoubleReward(iapData,lostData);
                break;
            case "id1":
                ShowDiamondBack(iapData,lostData,"sc_zs_01");
                break;
            case "id2":
                ShowDiamondBack(iapData,lostData,"sc_zs_02");
                break;
            case "id3":
                ShowDiamondBack(iapData,lostData,"sc_zs_03");
                break;
            case "id4":
                ShowDiamondBack(iapData,lostData,"sc_zs_04");
                break;
            case "id5":
                ShowDiamondBack(iapData,lostData,"sc_zs_05");
                break;
            case "id6":
                ShowDiamondBack(iapData,lostData,"sc_zs_06");
                break;
            default:
                Debug.LogError("not found lost iap for:"+iapData.msgId);
                break;
        }
    }
    /// <summary>
    /// Needs at least one entry in iapContents: its count goes to the log and its awId selects the
    /// chest template.
    /// </summary>
    private void ShowFirstPurchase(IapData iapData, IapLostData lostData)
    {
        Debug.Log("iap_for_FirstPurchase: rmb:"+iapData.rmb+",diamond:"+iapData.iapContents[0].count);
        GameChestData gameChest=GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
        GameObject chestInstance=UIBaseManager.PushANewBorder("ChestAndCard/palChestAward",null,BorderShowMode.appear,null);
        ChestAwardShow chestAward=chestInstance.transform.GetComponent<ChestAwardShow>();
        // The chest contents shown come from lostData.chest, the data saved with the lost record.
        chestAward.Init(gameChest,lostData.chest);
        ReceiveGift();
        // Each purchase handler sends the same trio: a tracking event with umengid and price, a
        // purchase log, and a recommend-pop "buy" event naming the offer.
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("FirstPurchase","buy");
    }
    /// <summary>
    /// Reads iapContents[2].awId as the head to set, so this product needs at least three content
    /// entries. The head is applied before the confirmation border opens.
    /// </summary>
    private void ShowHeadGift(IapData iapData, IapLostData lostData)
    {
        HeadManager.SetPlayerHead(iapData.iapContents[2].awId);
        CreateGetMoneyParticle();
        ReceiveGift();
        Debug.Log("iap_for_magicianheadpack: rmb:"+iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("MagicHead","buy");
        UIBaseManager.PushANewBorder("common/BuyMaigcheadBorder",null,BorderShowMode.scaleUp,null);
    }
    /// <summary>
    /// Uses the same nine-slot chest border as the training and stage offers; only the log and
    /// analytics label differ.
    /// </summary>
    private void ShowMultiEpic(IapData iapData, IapLostData lostData)
    {
        GameObject chestInstance=UIBaseManager.PushANewBorder("ChestAndCard/palChestAwardNine",null,BorderShowMode.appear,null);
        GameChestData gameChest=GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
        ChestAwardShow chestAward=chestInstance.transform.GetComponent<ChestAwardShow>();
        chestAward.Init(gameChest,lostData.chest);
        ReceiveGift();
        Debug.Log("iap_for_multiepic: rmb:"+iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("MultiEpic","buy");
    }
    /// <summary>
    /// Follows the nine-slot chest flow, but refreshes the top bar before the chest is initialised.
    /// </summary>
    private void ShowTrainEpic(IapData iapData, IapLostData lostData)
    {
        GameObject chestInstance=UIBaseManager.PushANewBorder("ChestAndCard/palChestAwardNine",null,BorderShowMode.appear,null);
        ChestAwardShow chestAward=chestInstance.transform.GetComponent<ChestAwardShow>();
        ReceiveGift();
        GameChestData gameChest=GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
        chestAward.Init(gameChest,lostData.chest);
        Debug.Log("iap_for_trainepic: rmb:"+iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("TrainEpic","buy");
    }
    /// <summary>
    /// Serves all seven stage-offer codes with one layout and writes no debug log.
    /// </summary>
    private void ShowStageChest(IapData iapData, IapLostData lostData)
    {
        GameObject chestInstance=UIBaseManager.PushANewBorder("ChestAndCard/palChestAwardNine",null,BorderShowMode.appear,null);
        ChestAwardShow chestAward=chestInstance.transform.GetComponent<ChestAwardShow>();
        GameChestData gameChest=GameChestDataManager.GetInstance().GetChestData(iapData.iapContents[0].awId);
        chestAward.Init(gameChest,lostData.chest);
        ReceiveGift();
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("multiStageOffer","buy");
    }
    /// <summary>
    /// Opens the training gift border in its unlimited-energy mode and plays the coin effect.
    /// ShowDoubleReward is the same flow with the doubleReward mode.
    /// </summary>
    private void ShowUnlimitStamina(IapData iapData, IapLostData lostData)
    {
        GameObject giftBorder=UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder",null,BorderShowMode.scaleUp,null);
        giftBorder.GetComponent<PurchaseTrainSuccessBorder>().init(TrainGiftType.unlimitedEnergy);
        CreateGetMoneyParticle();
        ReceiveGift();
        Debug.Log("iap_for_nolimited: rmb:"+iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("nolimitStamina","buy");
    }
    private void ShowDoubleReward(IapData iapData, IapLostData lostData)
    {
        GameObject giftBorder=UIBaseManager.PushANewBorder("common/BuyTrainingGiftBorder",null,BorderShowMode.scaleUp,null);
        giftBorder.GetComponent<PurchaseTrainSuccessBorder>().init(TrainGiftType.doubleReward);
        CreateGetMoneyParticle();
        ReceiveGift();
        Debug.Log("iap_for_traindoublereward: rmb:"+iapData.rmb);
        UmengTrack.Track(UmengTrack.TRACK_ID.Iap,1,iapData.umengid,"1",iapData.rmb,iapData.rmb);
        GameSDKManager.GetInstance().FBLogPurchase(iapData.rmb,iapData.umengid);
        GameSDKManager.GetInstance().FBLogRecommendPop("trainDouble","buy");
    }
    /// <summary>
    /// Shows the diamond amount from iapContents[0].count in the generic reward border, using the
    /// icon name chosen by the dispatcher. awardId -1 and epic quality are fixed values. Unlike the
    /// other handlers, it sends no analytics events.
    /// </summary>
    private void ShowDiamondBack(IapData iapData, IapLostData lostData, string icon)
    {
        ReceiveGift();
        RewardData rw=new RewardData();
        rw.awType=AwardType.diamond;
        rw.awardId=-1;
        rw.qa=CardQuality.epic;
        rw.count=iapData.iapContents[0].count;
        GameObject gameRewardInstance=UIBaseManager.PushANewBorder("common/GameRewardBorder",null,BorderShowMode.appear,null);
        GameRewardShow gameReward=gameRewardInstance.transform.GetComponent<GameRewardShow>();
        gameReward.ShowReward(rw,icon);
    }
    /// <summary>
    /// Refreshes the gold, diamond and leaderboard displays so restored currency appears at once.
    /// </summary>
    private void ReceiveGift()
    {
        if(topUI!=null)
        {
            topUI.ReflushGold();
            topUI.ReflushDiamond();
            topUI.RefreshGoogleSelfLB();
        }
    }
    /// <summary>
    /// Spawns the coin particle under the current UI canvas. SetParent with false keeps its local
    /// transform instead of its world position. Destroy with 3f removes it three seconds later.
    /// </summary>
    protected void CreateGetMoneyParticle()
    {
        GameObject effectInstance=ResourceManager.CreateParticle("archerystars/tx_iapmoney");
        effectInstance.transform.SetParent(UIBaseManager.GetCurCvs().GetUiCvs().transform,false);
        GameObject.Destroy(effectInstance,3f);
    }
}
