/*
 * Runs a border that lists the ad-watch gifts in order, grants the gift at the current position,
 * and offers a button to watch the next video. InitWatchItems resets the view and starts a loop
 * that rewrites the time left until tomorrow every 0.5 s. ResetBorder redraws each item against
 * AdvGiftDataManager's receiveCount, grants the current gift through ReceiveGift and updates the
 * button. AdvForGiftCallback repeats that reset and adds daily video-task progress. Each grant
 * ends by raising receiveAdvGift.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class WatchVedioBorder: BorderBase {
    
    public Transform palAwards;
    public Button btnReceive;
    public Text txtCutDown;
    /// <summary>
    /// Blocks repeated watch clicks for 3 s. ReleaseWatching clears it, not the ad result.
    /// </summary>
    private bool isWatching;
    
    /// <summary>
    /// Gift granted by the last ReceiveGift call. ShowRewardChest reads its awardId after the
    /// network reply, so it must still be set then.
    /// </summary>
    private AdvGiftData advGiftData;
    public delegate void ReceiveAdvGiftEventHandler(object sender, System.EventArgs e);
	/// <summary>
	/// Raised by ReceiveShow after a grant is shown.
	/// </summary>
	public event ReceiveAdvGiftEventHandler receiveAdvGift;    
    
    public void InitWatchItems(){
        ResetBorder();
        StartCoroutine(RefreshCutDownLoop());
    }
    
    private void ResetBorder(){
        isWatching=false;
        RefreshAllItems();
        SetRestCutDown();
        ReceiveGift();
        SetAdvButton();
    }
    
    private void RefreshAllItems(){
        for(int i=0;i<AdvGiftDataManager.GetInstance().GetAdvGiftDataCount();i++){
            RefreshItems(i);
        }
    }
    
    private void RefreshItems(int index){
        AdvGiftData tmpData=AdvGiftDataManager.GetInstance().GetAdvGiftData(index);
        // palAwards children must follow the gift data order and be at least as many, since
        // GetChild throws for a missing index.
        Transform item=palAwards.GetChild(index);
        Image imgAward=item.Find("imgAward").GetComponent<Image>();   
        Text txtCount=item.Find("btmCount").Find("txtCount").GetComponent<Text>();
        txtCount.text="X"+tmpData.count;
        
        StringBuilder sbPath=new StringBuilder();
        // Icon by award type: diamonds use a fixed shop path, and a chest uses the icon for its
        // quality. Any other type uses the gold icon, matching ReceiveGift's fallback, which
        // grants gold.
        if(tmpData.type==AwardType.diamond){
            
            sbPath.Append(UIBaseManager.GetStarUiSpritePath("Shop/ty_7"));
            
        }else if(tmpData.type==AwardType.chest){
            
            GameChestData tmpChestData=GameChestDataManager.GetInstance().GetChestData(tmpData.awardId);
            sbPath.Append(GameChestDataManager.GetInstance().GetChestIconPath(tmpChestData.quality));
            
        }else{

            sbPath.Append(UIBaseManager.GetStarUiSpritePath("Shop/sc_jb_01"));
        }
        imgAward.overrideSprite=Resources.Load(sbPath.ToString(),typeof(Sprite)) as Sprite;
        
        
        
        // State is set relative to receiveCount. With receiveCount 2, items 0 and 1 show received,
        // item 2 plays the receive animation after 0.3 s, item 3 fades its highlight in after 2 s,
        // and items 4 onward stay plain.
        if(index<AdvGiftDataManager.GetInstance().receiveCount){
            item.Find("imgSelect").gameObject.SetActive(false);
            item.Find("received").gameObject.SetActive(true);
        }else if(index==AdvGiftDataManager.GetInstance().receiveCount){
            item.Find("imgSelect").gameObject.SetActive(true);
            item.Find("received").gameObject.SetActive(false);
            StartCoroutine(ShowReceiveGift(item,0.3f));
        }else if(index==AdvGiftDataManager.GetInstance().receiveCount+1){
            item.Find("imgSelect").gameObject.SetActive(false);
            item.Find("received").gameObject.SetActive(false);
            StartCoroutine(ShowOtherGift(item,2f));
        }else{
            item.Find("imgSelect").gameObject.SetActive(false);
            item.Find("received").gameObject.SetActive(false);
        }
    }
    
    IEnumerator ShowReceiveGift(Transform item,float delay){
        yield return new WaitForSeconds(delay);
        

        MusicManager.PlaySoundWithEvent(SoundEvent.winTrainCup, -1);
        GameObject getOneAward=ResourceManager.CreateParticle("archerystars/GetOneAward");
        getOneAward.transform.SetParent(item,false);
        GameObject.Destroy(getOneAward,1.5f);
        yield return null;
        
        Image imgSelect=item.Find("imgSelect").GetComponent<Image>();
        Transform received=item.Find("received");
        received.gameObject.SetActive(true);
        Image imgReceived=received.Find("imgReceived").GetComponent<Image>();
        Image imgCurSelect=received.Find("imgCurSelect").GetComponent<Image>();
        
        Color tmpColor=imgReceived.color;
        // Keeps imgReceived's current alpha as the fade target, then hides the image.
        float targetA=tmpColor.a;
        tmpColor.a=0;
        imgReceived.color=tmpColor;

        imgCurSelect.transform.localScale=new Vector3(0,0,0);
        
        Tween twScaleUp=imgCurSelect.rectTransform.DOScale(1,0.5f);
        Tween twFadeOut=imgSelect.DOFade(0,0.5f);
        Tween twFadeIn=imgReceived.DOFade(targetA,0.5f);
        
        Sequence seq=DOTween.Sequence();
        // Append chains the three 0.5 s tweens: the mark scales in, then the highlight fades out,
        // then the received image fades in, 1.5 s in all.
        seq.Append(twScaleUp);
        seq.Append(twFadeOut);
        seq.Append(twFadeIn);
    }
    
    IEnumerator ShowOtherGift(Transform item,float delay){
        yield return new WaitForSeconds(delay);
        
        Image imgSelect=item.Find("imgSelect").GetComponent<Image>();
        imgSelect.gameObject.SetActive(true);
        Color tmpColor=imgSelect.color;
        tmpColor.a=0;
        imgSelect.color=tmpColor;
        Tween twFadeOut=imgSelect.DOFade(1,0.3f);
    }
    
    private void ReceiveGift(){
        advGiftData=AdvGiftDataManager.GetInstance().GetCurAdvGiftData();
        // For diamonds and gold, the amount is added through GameDataManager, the counter
        // advances, and the event is raised in this same call.
        if(advGiftData.type==AwardType.diamond){
            
            GameDataManager.ChangeDiamondOnline(advGiftData.count);
            AdvGiftDataManager.GetInstance().ReceiveGift();
            ReceiveShow();
            
        }else if(advGiftData.type==AwardType.chest){
            
            GameChestDataManager.GetInstance().GeneralChestAwards(advGiftData.awardId,GameDataManager.GetMultiStage());
            // Offline, the chest is opened and the counter advanced right away. Online, both
            // happen only on a successful vfc reply (BusinessDataParser), then NetRewardCallback
            // shows the chest and the button.
            if(!GameConfig.isOnline){
                GameChestDataManager.GetInstance().ReceiveChestAward();
                ShowRewardChest();
                AdvGiftDataManager.GetInstance().ReceiveGift();
                ReceiveShow();
            }else{
                NetManager.GetInstance().SendMsgToWs("vfc",NetRewardCallback,ShowRewardNetFailed,20f,0);
                UIBaseManager.ShowNetWaiting();
            }
            
        }else{
            
            GameDataManager.ChangeGoldOnline(advGiftData.count);
            UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 2, string.Empty, string.Empty, advGiftData.count, 0);
            AdvGiftDataManager.GetInstance().ReceiveGift();
            ReceiveShow();
        }
    }
    private void NetRewardCallback(NetAckData ackData){
        // The waiting overlay closes before branching, so neither outcome leaves it up.
        // SetAdvButton runs again because ResetBorder called it before the reply arrived.
        UIBaseManager.OverNetWaiting();
        if(ackData.code==ServerRetCode.success){
            SetAdvButton();
            ShowRewardChest();
            ReceiveShow();
        }else{
            AdvForGiftFailedCallback();
        }
    }
    private void ShowRewardNetFailed(){
        UIBaseManager.OverNetWaiting();
        AdvForGiftFailedCallback();
    }
    
    private void ShowRewardChest(){
        if(advGiftData==null){
            Debug.LogError("gift data lost!");
            return;
        }
        GameObject tmpBorder=UIBaseManager.PushANewBorder("ChestAndCard/palChestAward",transform.parent,BorderShowMode.appear);
        ChestAwardShow chestShow=tmpBorder.transform.GetComponent<ChestAwardShow>();
        // The chest panel's receive event is passed on as receiveAdvGift through
        // ReceiveChestAwardCallback.
        chestShow.receiveChestAward+=new ChestAwardShow.ReceiveChestAwardEventHandler(ReceiveChestAwardCallback);
        chestShow.Init(advGiftData.awardId,GameDataManager.GetMultiStage(),false);
    }
    
    private void SetAdvButton(){
        int type=GameSDKManager.s_instance.CanShowVideo();
        // A result of 0 from CanShowVideo hides the button. Any other value shows it, disabled
        // with the all-watched text once every gift is received.
        if(type!=0){
            btnReceive.gameObject.SetActive(true);
            Text txtBtn=btnReceive.transform.Find("Text").GetComponent<Text>();
            if(AdvGiftDataManager.GetInstance().IsReceiveAll()){
                btnReceive.interactable=false;
                txtBtn.text=DescManager.GetInstance().WatchAllGiftAdvStr();
            }else{
                btnReceive.interactable=true;
                txtBtn.text=DescManager.GetInstance().WatchNextGiftAdvStr();
            }
        }else{
            btnReceive.gameObject.SetActive(false);
        }
    }
    
    private void SetRestCutDown(){
        float cutDown=TimeManager.GetInstance().GetCutDownToTomorrow();
        txtCutDown.text=TimeManager.CalCutdownTimeString(cutDown," ");
    }
    
    public void ClickBtnWatchNextAdv(){
        if(isWatching){
            return;
        }
        isWatching=true;
        // The 3 s lock starts before the video check, so clicks are ignored for 3 s even when no
        // video can be shown.
        StartCoroutine(ReleaseWatching());
        int type=GameSDKManager.s_instance.CanShowVideo();
        if(type!=0){
            GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForGold,this,type);
        }
    }
    
    public void ClickBtnWatchNextAdvBegan(){
        UIBaseManager.MakeBtnScale(btnReceive ,true);
    }
    
    public void ClickBtnWatchNextAdvCancel(){
        UIBaseManager.MakeBtnScale(btnReceive ,false);
    }
    
    IEnumerator ReleaseWatching(){
        yield return new WaitForSeconds(3);
        isWatching=false;
    }
    
    public void AdvForGiftFailedCallback(){
        UIBaseManager.PromptViewAdvFailed(btnReceive.transform.gameObject);
    }
    
    public void AdvForGiftCallback(){
        // Redraws the list and grants the current gift through ResetBorder, then adds 1 to the
        // viewVideo daily task.
        ResetBorder();
        DailyDataManager.AddCompPercetCount(TaskType.viewVideo,1);
    }
    
    IEnumerator RefreshCutDownLoop(){
        // Starts itself again after each 0.5 s update, so the text keeps refreshing until Unity
        // stops coroutines when this object is deactivated or destroyed.
        yield return new WaitForSeconds(0.5f);
        SetRestCutDown();
        StartCoroutine(RefreshCutDownLoop());
    }
    
    private void ReceiveChestAwardCallback(object sender, System.EventArgs e){
        ReceiveShow();
    }
    
    private void ReceiveShow(){
        // The null check is needed because an event with no subscribers is null.
        if(receiveAdvGift!=null){
            receiveAdvGift(this,new System.EventArgs());
        }
    }
}
