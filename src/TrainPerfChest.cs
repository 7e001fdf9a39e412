/*
 * Shows progress toward the next perfect-count chest and lets the player claim a free chest or an
 * ad-video chest. Init picks the chest ids, updates the slider and counter, and then sets the
 * buttons ready or not ready. Claims go through RewardChest. Online, it sends a "tpc" message and
 * waits for NetRewardCallback or the timeout handler. Offline, it grants the chest, advances
 * progress and refreshes the panel at once.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using Random = UnityEngine.Random;

public class TrainPerfChest : MonoBehaviour {
    public Image palChestPercent;
    public Button btnAdv;
    public Button btnFree;
    public Slider sldPercent;
    public Text txtPercent;

    /// <summary>
    /// Set by GeneralChestId; the ad chest id is always the free id plus one.
    /// </summary>
    private int advChestId;
    private int freeChestId;
    private int selectChestId;

    /// <summary>
    /// While true, both chest click handlers return at once; an ad failure resets it to false.
    /// </summary>
    private bool isRecvChest;

    public void Init(bool hasNewAward) {
        palChestPercent.gameObject.SetActive(true);
        GeneralChestId();
        ShowPercent();
        if (hasNewAward) {
            ShowChestReady();
        } else {
            ShowChestNoReady();
        }
    }

    private void ShowPercent() {
        sldPercent.value = GameDataManager.GetTrainPerfRecvPercent();
        // Shows perfects over the next threshold, trainPerfCountRecv + 5; with 10 received and 12
        // perfects it reads "12/15".
        txtPercent.text = GameDataManager.GetPerfectCount().ToString() + "/" + (GameDataManager.trainPerfCountRecv + 5).ToString();
    }


    private void ShowChest(int chestId,Button btnChest, bool canRecv = false) {
        GameChestData gameChest = GameChestDataManager.GetInstance().GetChestData(chestId);
        // The icon comes from the chest's quality, not its id.
        btnChest.GetComponent<Image>().overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(gameChest.quality), typeof(Sprite)) as Sprite;
        if (canRecv) {
            btnChest.interactable = true;
            btnChest.transform.Find("btmProm").gameObject.SetActive(true);
        } else {
            btnChest.interactable = false;
            btnChest.transform.Find("btmProm").gameObject.SetActive(false);
        }
    }

    public void ShowChestReady() {
        ShowChest(freeChestId, btnFree, true);
        ShowChest(advChestId, btnAdv, true);
        // A zero result from CanShowVideo hides the ad chest button.
        if (GameSDKManager.GetInstance().CanShowVideo() != 0) {
            btnAdv.gameObject.SetActive(true);
        } else {
            btnAdv.gameObject.SetActive(false);
        }
    }
    public void ShowChestNoReady() {
        ShowChest(freeChestId, btnFree, false);
        btnAdv.gameObject.SetActive(false);
    }
    private void GeneralChestId() {
        // Thresholds that are a multiple of 20 use chest 8 free and 9 by ad, others 7 and 8: recv
        // 15 gives 20, so 8; recv 10 gives 15, so 7.
        if ((GameDataManager.trainPerfCountRecv + 5) % 20 == 0) {
            freeChestId = 8;
        } else {
            freeChestId = 7;
        }
        advChestId = freeChestId + 1;
    }
    private void ShowRewardChest() {
        GameObject borderShow = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward");
        ChestAwardShow chestAwardShow = borderShow.transform.GetComponent<ChestAwardShow>();
        chestAwardShow.Init(selectChestId, 1);
    }
    private void ShowRewardChestFailed() {
        GameObject borderShow = UIBaseManager.PushANewBorder("common/showRewardFailedBorder",null,BorderShowMode.scaleUp);
    }
    private void NetRewardCallback(NetAckData ackData) {
        UIBaseManager.OverNetWaiting();
        btnAdv.gameObject.SetActive(false);
        btnFree.interactable = false;
        // Rebuilds the panel from stored award state before showing the result, so the buttons
        // come back if another award is already due.
        Init(GameDataManager.HasNewTrainPerfAward());
        if (ackData.code == 0) {
            ShowRewardChest();
        } else {
            ShowRewardChestFailed();
        }
    }
    private void RewardChestTimeOut() {
        UIBaseManager.OverNetWaiting();
        ShowRewardChestFailed();
    }
    private void RewardChest(int chestId) {
        palChestPercent.gameObject.SetActive(true);
        // ShowRewardChest reads selectChestId, so it is set before either claim path runs.
        selectChestId = chestId;
        int curCount = GameDataManager.trainPerfCountRecv + 5;
        if (GameConfig.isOnline) {
            // When online with the socket down, nothing is sent and no waiting screen appears.
            if (NetManager.GetInstance().IsWsConnected()) {
                GameChestDataManager.GetInstance().GeneralChestAwards(selectChestId, curCount);
                // The reply goes to NetRewardCallback; with no reply within 10.0,
                // RewardChestTimeOut ends the wait and shows the failure border.
                NetManager.GetInstance().SendMsgToWs("tpc", NetRewardCallback, RewardChestTimeOut, 10.0f);
                UIBaseManager.ShowNetWaiting();
            }
        } else {
            GameChestDataManager.GetInstance().GiveAChest(selectChestId, curCount);
            // Progress advances before Init, so the panel shows the next threshold and its chest
            // ids.
            GameDataManager.AddTrainPerfRecv();
            Init(GameDataManager.HasNewTrainPerfAward());
            ShowRewardChest();
        }
    }
    public void ViewAdvForChestFailedCallback() {
        isRecvChest = false;
        UIBaseManager.PromptViewAdvFailed();
    }
    public void VideoChestCallBack() {
        RewardChest(advChestId);
    }
    public void ClickBtnFreeChest() {
        if (isRecvChest) {
            return;
        }
        RewardChest(freeChestId);
    }
    public void ClickBtnAdvChest() {
        if (isRecvChest) {
            return;
        }
            int curNum = GameSDKManager.s_instance.CanShowVideo();
            if (curNum != 0) {
                // Passes this component and the count from CanShowVideo to the SDK manager.
                GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTrainPerfChest, this, curNum);
            } else {
                ViewAdvForChestFailedCallback();
            }
    }
}
