/*
 * Drives the in-game UI of the prize mode, from setup through result and restart. AwakeProc and
 * StartProc locate scene objects by name and record the pause panel's start position, which
 * ResumeGame later slides back to. During play, ShowPrize pops each won prize up at the canvas
 * centre, then ShowPrzieDelay and ShowCollectPrzieDelay animate it into its slot on the bottom
 * bar. When the game finishes, FinishPassTargetGame fills the result panel from PrizeDataManager
 * and shows an interstitial after a delay. The isGetExtralArrow, isShowVideo, isShowNative and
 * isCancleNative flags keep buttons and ads from firing twice.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrizeUiManager : GameUiManger {
    public PrizeUiManager() {
    }

    private void Awake() {
        this.AwakeProc();
    }

    /// <summary>
    /// Depends on scene objects named "SenceInit" and "cvsGame", and on the "palPause" and
    /// "palFinishBorder" panels under the canvas; a missing name makes the Find chain throw.
    /// </summary>
    protected override void AwakeProc() {
        UIBaseManager.UiInit(null, null);
        this.gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        this.isGameUiClick = false;
        this.gameControl = this.gameSenceInitor.gameController.GetComponent<GameControl>();
        this.sizeScreen.x = Screen.width;
        this.sizeScreen.y = Screen.height;
        this.passCount = 0;
        // Makes the dimming mask start fully transparent, so that DarkBackgroud and LightBackgroud
        // have a known starting alpha.
        Color color = this.panelMask.color;
        color.a = 0f;
        this.panelMask.color = color;
        this.cvsGame = GameObject.Find("cvsGame");
        this.palPause = this.cvsGame.transform.Find("palPause").gameObject;
        this.palFinish = this.cvsGame.transform.Find("palFinishBorder").gameObject;
    }

    private void Start() {
        this.StartProc();
    }

    protected override void StartProc() {
        // This runs after AwakeProc has set palPause; ResumeGame uses the saved y to return the
        // pause panel to this spot.
        this.initPausePos = this.palPause.GetComponent<RectTransform>().localPosition;
        this.LoadSelfHead();
        this.LoadGameBorder();
        GameSDKManager.s_instance.ShowBannerToTop(true);
        this.isBeginRefreshTotalRank = false;
    }

    protected override void LoadGameBorder() {
        this.LoadPrizeGameData();
    }

    private void LoadPrizeGameData() {
        GameLevData gameLevData = GameDataManager.GetGameLevData();
        Image imgHead = this.btmGameData.transform.Find("imghead").GetComponent<Image>();
        // If Google heads are enabled but the player is not logged in to Google, neither branch
        // runs and the head image stays as it was.
        if (!GameConfig.isUseGoogleHead) {
            UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead);
        }
        else if (GameSDKManager.s_instance.GetGoogleLoginStatus()) {
            UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead);
        }
        this.ResetDistanceShow(gameLevData.distBridle);
    }

    private void Update() {
        this.UpdateProc();
    }

    public override void ShowPassTarget(int index, int order = 0) {
    }

    /// <summary>
    /// Clears the banner and native ad and resets the music to BGM 0, then hands over to the main
    /// menu canvas. It finally sets the shoot status to gameOver.
    /// </summary>
    public override void BackUiLayer() {
        GameSDKManager.s_instance.HideBanner();
        this.isCancleNative = true;
        if (this.isShowNative) {
            this.HideNativeAdv();
        }
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        this.gameControl.CheckHasAsync("cvsMainMenu");
        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, GameDataManager.GetGameLevData().umengID, string.Empty, 0f, 0f);
        this.gameControl.setShootStatus(ShootStatus.gameOver);
    }

    /// <summary>
    /// Dims the background and fills the result panel before centring it, and hides the pause
    /// button so the game can no longer be paused.
    /// </summary>
    public override void FinishPassTargetGame() {
        this.DarkBackgroud(this.panelMask);
        this.reflushFinishBoder();
        this.btnPauseGame.gameObject.SetActive(false);
        this.MoveToCenter(this.palFinish);
        GameObject btnRestart = this.palFinish.transform.Find("btnRestart").gameObject;
        GameObject btnGotoLogo = this.palFinish.transform.Find("btnGotoLogo").gameObject;
        Transform btnGoShop = this.cvsGame.transform.Find("palFinish").Find("btnGoShop");
        if (btnGoShop != null) {
            this.PlayShopScale();
        }
        btnRestart.SetActive(true);
        btnGotoLogo.SetActive(true);
        // Key 1 selects the pass interstitial in showInterstitial, shown 0.5 s after the panel
        // appears.
        base.StartCoroutine(this.ShowInterstitialDelay(1));
    }

    private IEnumerator ShowInterstitialDelay(int key) {
        yield return new WaitForSeconds(0.5f);
        this.showInterstitial(key);
        yield break;
    }

    /// <summary>
    /// Ads run only on the Android and iOS release platforms. Key 0 shows the pause ad and key 1
    /// the pass ad, and any other key shows the fail ad.
    /// </summary>
    protected override void showInterstitial(int key) {
        if (GameConfig.platformType == PlatformType.andirodRelease || GameConfig.platformType == PlatformType.iosRelease) {
            if (key == 0) {
                GameSDKManager.s_instance.ShowPauseInterstitial();
            }
            else if (key == 1) {
                GameSDKManager.s_instance.ShowPassInterstitial();
            }
            else {
                GameSDKManager.s_instance.ShowFailInterstitial();
            }
        }
    }

    /// <summary>
    /// The equip panel and the small-prize list are filled first; the description line only
    /// reflects whether PrizeDataManager holds any prize at all.
    /// </summary>
    protected override void reflushFinishBoder() {
        this.RefreshEquipPrize();
        this.RefreshSmallPrize();
        Text txtDesc = this.palFinish.transform.Find("txtDesc").GetComponent<Text>();
        if (PrizeDataManager.GetPrizeCount() <= 0) {
            txtDesc.text = "The prize hasn't been opened yet.";
        }
        else {
            txtDesc.text = "Your prizes include:";
        }
    }

    /// <summary>
    /// With no equipment prize, the panel shows its prompt text in place of the equipment display.
    /// </summary>
    private void RefreshEquipPrize() {
        Transform palEquipPrize = this.palFinish.transform.Find("palEquipPrize");
        GameObject equipShow = palEquipPrize.Find("equipShow").gameObject;
        GameObject txtProm = palEquipPrize.Find("txtProm").gameObject;
        PrizeInfo equipPrize = PrizeDataManager.GetEquipPrize();
        if (equipPrize == null) {
            txtProm.SetActive(true);
            equipShow.SetActive(false);
        }
        else {
            txtProm.SetActive(false);
            equipShow.SetActive(true);
            this.SetEquipPrizeInfo(equipShow, equipPrize);
        }
    }

    /// <summary>
    /// Shared by the result panel and the ShowPrize popup, so both prefabs need the same child
    /// layout: prizeShow/imgEquip, txtTitle and palProp/prop1..prop2.
    /// </summary>
    private void SetEquipPrizeInfo(GameObject equipShow, PrizeInfo prizeInfo) {
        EquipData equipData = EquipDataManager.GetEquipData(prizeInfo.id);
        Image imgEquip = equipShow.transform.Find("prizeShow").Find("imgEquip").GetComponent<Image>();
        UIBaseManager.RefreshPrizeImage(ref imgEquip, prizeInfo.awardType, prizeInfo.id);
        Text txtTitle = equipShow.transform.Find("txtTitle").GetComponent<Text>();
        if (prizeInfo.isNew) {
            txtTitle.text = "NEW EQUIPMENT!";
        }
        else {
            txtTitle.text = "BECOME STRONGER!";
        }
        // At most two property rows are shown, and fewer if the equipment has fewer level entries.
        // For example, 5 entries give 2 rows and 1 entry gives 1 row.
        int rowCount = 2;
        if (equipData.levelDataList.Count > rowCount) {
            rowCount = 2;
        }
        else if (equipData.levelDataList.Count < rowCount) {
            rowCount = equipData.levelDataList.Count;
        }
        for (int i = 0; i < rowCount; i++) {
            float equipPropData = EquipDataManager.GetEquipPropData(equipData, (PropType)equipData.levelDataList[i].propType);
            int row = i + 1;
            string name = "prop" + row;
            Transform palProp = equipShow.transform.Find("palProp").Find(name);
            palProp.gameObject.SetActive(true);
            Image imgProp = palProp.GetComponent<Image>();
            UIBaseManager.SetPropEffectSprite((PropType)equipData.levelDataList[i].propType, ref imgProp);
            Text txtNewData = palProp.Find("newData").GetComponent<Text>();
            Text txtOrcData = palProp.Find("orcData").GetComponent<Text>();
            // The new value comes from the equipment's current data. The old value comes from the
            // prize: orcData1 for row 1 and orcData2 for row 2.
            txtNewData.text = EquipDataManager.GetPropDataDesc((PropType)equipData.levelDataList[i].propType, equipPropData);
            if (row == 1) {
                txtOrcData.text = EquipDataManager.GetPropDataDesc((PropType)equipData.levelDataList[i].propType, prizeInfo.orcData1);
            }
            else {
                txtOrcData.text = EquipDataManager.GetPropDataDesc((PropType)equipData.levelDataList[i].propType, prizeInfo.orcData2);
            }
        }
    }

    /// <summary>
    /// One btmPrizeAward is created under palSmallPrize for each non-null prize. The equipment
    /// prize already shown in palEquipPrize is skipped, matched by equip type and id.
    /// </summary>
    private void RefreshSmallPrize() {
        Transform palSmallPrize = this.palFinish.transform.Find("palSmallPrize");
        PrizeInfo equipPrize = PrizeDataManager.GetEquipPrize();
        for (int i = 0; i < PrizeDataManager.GetPrizeCount(); i++) {
            PrizeInfo prize = PrizeDataManager.GetPrize(i);
            if (prize != null) {
                if (prize.awardType != AwardType.equip || prize.id != equipPrize.id) {
                    GameObject prizeAward = ResourceManager.CreateUiObj("btmPrizeAward");
                    prizeAward.transform.SetParent(palSmallPrize, false);
                    GameObject prizeShow = prizeAward.transform.Find("prizeShow").gameObject;
                    this.SetSmallPrizeInfo(prizeShow, prize);
                }
            }
        }
    }

    public override void RefershExtralArrowBorder() {
        Button btnAdv = this.palPayForMoreArrow.transform.Find("palButton").Find("btnAdv").GetComponent<Button>();
        // Any non-zero video type counts as available and shows the ad button.
        int videoType = GameSDKManager.s_instance.CanShowVideo();
        if (videoType != 0) {
            btnAdv.gameObject.SetActive(true);
        }
        else {
            btnAdv.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Equipment prizes use the large palEquipPrize prefab and other prizes the small
    /// btmPrizeAward. Both start at the canvas centre at zero scale, so they stay invisible until
    /// ShowPrzieDelay grows them.
    /// </summary>
    public override void ShowPrize(PrizeInfo prizeInfo) {
        if (prizeInfo.awardType == AwardType.equip) {
            GameObject palEquipPrize = ResourceManager.CreateUiObj("palEquipPrize");
            palEquipPrize.transform.SetParent(this.cvsGame.transform, false);
            palEquipPrize.transform.localPosition = default(Vector3);
            palEquipPrize.transform.localScale = new Vector3(0f, 0f, 0f);
            this.SetEquipPrizeInfo(palEquipPrize, prizeInfo);
            base.StartCoroutine(this.ShowPrzieDelay(0f, palEquipPrize.GetComponent<Image>()));
        }
        else {
            GameObject prizeAward = ResourceManager.CreateUiObj("btmPrizeAward");
            prizeAward.transform.SetParent(this.cvsGame.transform, false);
            prizeAward.transform.localPosition = default(Vector3);
            prizeAward.transform.localScale = new Vector3(0f, 0f, 0f);
            GameObject prizeShow = prizeAward.transform.Find("prizeShow").gameObject;
            this.SetSmallPrizeInfo(prizeShow, prizeInfo);
            base.StartCoroutine(this.ShowPrzieDelay(0f, prizeAward.GetComponent<Image>()));
        }
    }

    private IEnumerator ShowPrzieDelay(float delay, Image prizeShow) {
        yield return new WaitForSeconds(delay);
        base.StartCoroutine(MusicManager.PlaySoundWithEvent(0.2f, SoundEvent.classicCupAppear, -1));
        // In the timeline, the scale to 1 (0.3 s) runs together with a 100-unit rise (0.5 s),
        // followed by a 2 s hold and a 0.5 s fade. The fade changes only the root Image's alpha.
        Tween twScale = prizeShow.rectTransform.DOScale(1f, 0.3f);
        Vector3 pos = prizeShow.transform.localPosition;
        pos.y += 100f;
        Tween twMoveUp = prizeShow.rectTransform.DOLocalMoveY(pos.y, 0.5f, false);
        Color color = prizeShow.color;
        color.a = 0f;
        Tween twColor = prizeShow.DOColor(color, 0.5f);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(twScale);
        sequence.Join(twMoveUp);
        sequence.AppendInterval(2f);
        sequence.Append(twColor);
        // The collect step starts 2.5 s after the pop-up begins, which is when the hold ends and
        // the fade starts.
        base.StartCoroutine(this.ShowCollectPrzieDelay(2.5f, prizeShow));
        yield break;
    }

    private IEnumerator ShowCollectPrzieDelay(float delay, Image btmPrize) {
        yield return new WaitForSeconds(delay);
        // The slot is picked by the current prize count; for example, a count of 2 targets
        // "offset2" under btmPrize.
        string offsetName = "offset" + PrizeDataManager.GetPrizeCount();
        Transform offset = this.btmGameData.transform.Find("btmPrize").Find(offsetName);
        GameObject prizeShow = btmPrize.transform.Find("prizeShow").gameObject;
        Vector3 pos = prizeShow.transform.position;
        // Reparenting with worldPositionStays false would make the icon jump, so its world
        // position is saved and restored. It then tweens from there to the slot centre at half
        // scale.
        prizeShow.transform.SetParent(offset, false);
        prizeShow.transform.position = pos;
        pos = prizeShow.transform.localPosition;
        pos.y += 50f;
        Tween twMove1 = prizeShow.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 0.8f, false);
        Tween twScale = prizeShow.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.8f);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(twMove1);
        sequence.Join(twScale);
        GameObject btmAward = offset.transform.Find("btmAward").gameObject;
        base.StartCoroutine(UIBaseManager.ShowObjDelay(0.8f, btmAward));
        base.StartCoroutine(MusicManager.PlaySoundWithEvent(0.8f, SoundEvent.collectACoin, -1));
        // prizeShow has already been moved under the slot, so destroying the popup container 0.3 s
        // later removes only the emptied wrapper.
        UnityEngine.Object.Destroy(btmPrize.gameObject, 0.3f);
        yield break;
    }

    /// <summary>
    /// Paying diamonds always restores a fixed 3 arrows, while the ad path gives
    /// GameConfig.extralArrow. If the diamond change fails, the diamond shop opens.
    /// </summary>
    public override void ClickBtnPayExtraArrow() {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        // The flag blocks repeat clicks while it is set; the UnLockGetExtralArrow coroutine is
        // started with 1.5 s right after it is set.
        if (this.isGetExtralArrow) {
            return;
        }
        this.isGetExtralArrow = true;
        base.StartCoroutine(this.UnLockGetExtralArrow(1.5f));
        if (GameDataManager.ChangeDiamond(-GameConfig.payForGiftGameOnce, true)) {
            ArrowCountManager arrowCountManager = this.gameUiShow.GetComponent<ArrowCountManager>();
            arrowCountManager.arrowCount = 3;
            this.HideReviveBorder();
            this.gameControl.JudegeFinishOrGoNextRound();
            this.RefreshArrowCountUi();
            UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "revive", string.Empty, 1f, 0f);
        }
        else {
            this.topUi.ClickDiamondShop();
        }
    }

    public override void ClickBtnAdvExtraArrow() {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        // isShowVideo is cleared only in ViewAdvForExtralArrow(Failed), so the button stays blocked
        // until a video result arrives.
        if (this.isShowVideo) {
            return;
        }
        this.isShowVideo = true;
        int videoType = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForDrawPrize, this, videoType);
    }

    /// <summary>
    /// Called when an ad video has been watched. It uses the same isGetExtralArrow guard as the
    /// diamond path and clears isShowVideo so the ad button works again.
    /// </summary>
    public override void ViewAdvForExtralArrow() {
        if (this.isGetExtralArrow) {
            return;
        }
        this.isGetExtralArrow = true;
        base.StartCoroutine(this.UnLockGetExtralArrow(1.5f));
        ArrowCountManager arrowCountManager = this.gameUiShow.GetComponent<ArrowCountManager>();
        arrowCountManager.arrowCount = GameConfig.extralArrow;
        this.HideReviveBorder();
        this.gameControl.JudegeFinishOrGoNextRound();
        this.isShowVideo = false;
        UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "revive", string.Empty, 1f, 0f);
        this.RefreshArrowCountUi();
    }

    /// <summary>
    /// The banner is restored only if a native ad was showing. Setting isCancleNative stops a
    /// pending ShowNativeAdvPause from opening one after resuming.
    /// </summary>
    protected override void ResumeGame() {
        this.LightBackgroud(this.panelMask);
        this.isCancleNative = true;
        if (this.isShowNative) {
            this.HideNativeAdv();
            GameSDKManager.s_instance.ShowBannerToTop(true);
        }
        GameObject pausePanel = this.cvsGame.transform.Find("palPause").gameObject;
        this.gameControl.resumeStatus();
        this.gameControl.targetsControl.ResumeTargetsMove();
        this.btnPauseGame.gameObject.SetActive(true);
        this.MoveToTop(pausePanel, this.initPausePos.y);
    }

    /// <summary>
    /// The click sound and both data resets happen only if the online diamond payment succeeds.
    /// Prize and target data are cleared before the "Loading" scene is entered.
    /// </summary>
    public override void ClickBtnRestart() {
        if (GameDataManager.ChangeDiamondOnline(-GameConfig.payForGiftGameOnce)) {
            MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
            GameLevTargetManager.ResetTargetData();
            PrizeDataManager.ResetPrizeGameData();
            SceneOperator.GotoScene("Loading");
            return;
        }
        this.topUi.ClickDiamondShop();
    }

    public override void ShowNativeAdvPause() {
        // A native ad opens only once, only while the game is paused, and never after BackUiLayer
        // or ResumeGame has set isCancleNative.
        if (this.isShowNative || this.gameControl.getShootStatus() != ShootStatus.pause || this.isCancleNative) {
            return;
        }
        this.isShowNative = true;
        Image imgNativeAdv = this.palPause.transform.Find("palNative").GetComponent<Image>();
        UIBaseManager.ShowNativeAdv(imgNativeAdv, this.cvsGame.GetComponent<Canvas>());
    }
}
