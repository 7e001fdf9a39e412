/*
 * Fills a training-stage popup with the stage's star targets, awards, limit type and an optional
 * chest or banner, then starts play. Play is guarded by the select UI's isPlayGame flag. It
 * charges one stamina once the unlocked level passes the free limit, flies a stamina icon onto the
 * play button, and loads the loading scene 1.6 seconds later. A video button appears only when
 * stamina is empty and a video is available; isViewAdv blocks repeat taps on it for 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using DG.Tweening;
public class TrainStageBorder : BorderBase
{
    public Button btnPlay;
    public Button btnPlayWithVideo;
    public EquipPromBanner equipPromBanner;
    public TrainPerfChest trainPerfChest;
    private TrainSelectUi trainSelectUi;
    private bool isViewAdv = false;

    /// <summary>
    /// Must run before the play handlers, since they dereference the trainSelectUi stored here.
    /// </summary>
    public void InitBorder(int stage, TrainSelectUi selectUi)
    {
        isViewAdv = false;
        trainSelectUi = selectUi;
        var targetData = GameDataManager.GetTrainLevData(stage);
        var body = transform.Find("body");
        var txtTitle = body.transform.Find("txtLev").GetComponent<Text>();
        txtTitle.text = DescManager.GetInstance().GetSingleEquipUnlockString(GameDataManager.curTrainLevel);
        // Hidden by default; shown only when stamina is zero or less and CanShowVideo returns a
        // nonzero result.
        btnPlayWithVideo.gameObject.SetActive(false);
        if (GameDataManager.strenth <= 0)
        {
            if (GameSDKManager.s_instance.CanShowVideo() != 0)
            {
                btnPlayWithVideo.gameObject.SetActive(true);
            }
        }

        // Star i (1 to 3) reads its target from gameTargetList[i - 1], so the list needs at least
        // three entries.
        for (int i = 1; i <= 3; i++)
        {
            var name = "imgBtmStar" + i;
            var btmStar = body.transform.Find(name).gameObject;
            var txtTarget = btmStar.transform.Find("txtScoreNeed").GetComponent<Text>();
            txtTarget.text = targetData.gameTargetList[i - 1].passData.ToString();
            // Only the third star can carry a first-clear chest. When the stage has one, the plain
            // award is hidden, the chest icon is loaded by quality, and continue skips the award
            // text write below.
            if (i == 3)
            {
                if (GameDataManager.IsTrainStageHasChest(stage))
                {
                    btmStar.transform.Find("btmAward").gameObject.SetActive(false);
                    var firstClear = btmStar.transform.Find("firstClear");
                    firstClear.gameObject.SetActive(true);
                    var chestData = GameChestDataManager.GetInstance().GetChestData(targetData.chestid);
                    firstClear.transform.Find("btmAward").Find("imgGold").GetComponent<Image>().overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(chestData.quality), typeof(Sprite)) as Sprite;
                    firstClear.transform.Find("btmAward").Find("light").GetComponent<RotationZLoop>().StartMoveLater();
                    continue;
                }
            }
            btmStar.transform.Find("btmAward").Find("txtAward").GetComponent<Text>().text = GameDataManager.GetTrainStageAward(stage, i).ToString();
        }
        var imgTarget = body.transform.Find("imgTarget").GetComponent<Image>();
        var txtTarget1 = body.transform.Find("txtTarget").GetComponent<Text>();
        StringBuilder sb = new StringBuilder();
        sb.Append(UIBaseManager.GetStarUiSpritePath("public/"));
        // A positive cutDownTime marks a timed stage, so 60 shows the time-limit text with the
        // zd_17 icon. Zero or less falls back to the arrow-count limit with zd_7.
        if (targetData.cutDownTime > 0 )
        {
            sb.Append("zd_17");
            txtTarget1.text = DescManager.GetInstance().GetTrainStageTimeLimit((int)(targetData.cutDownTime));
        }
        else
        {
            sb.Append("zd_7");
            txtTarget1.text = DescManager.GetInstance().GetTrainStageArrowLimit(targetData.arrowCount);
        }
        var imgAdv = txtTarget1.transform.Find("imgEffect").GetComponent<SpriteAnimation>();
        imgAdv.InitSpriteFrame(SpriteFrameManager.advSpriteFrame, true, 15, 1);
        imgAdv.play();
        imgTarget.overrideSprite = Resources.Load(sb.ToString(), typeof(Sprite)) as Sprite;
        CheckExtralContent();
    }

    private void CheckExtralContent()
    {
        // A pending performance award takes the slot; the equipment banner is checked only when
        // there is none.
        if (GameDataManager.HasNewTrainPerfAward())
        {
            trainPerfChest.Init(true);
        }
        else
        {
            equipPromBanner.CheckHasEquipProm();
        }
    }

    public void ClickBtnPlay()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        // Guards against double taps. The flag is set before any stamina is spent, and in this
        // class it is cleared only when the stamina cast fails.
        if (trainSelectUi.isPlayGame)
        {
            return;
        }
        trainSelectUi.isPlayGame = true;
        GoPlayGame();
    }

    public void ClickBtnPlayBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlay, true);
    }

    public void ClickBtnPlayCancle()
    {
        UIBaseManager.MakeBtnScale(btnPlay, false);
    }

    public void GoPlayGame()
    {
        // Stages are free until the unlocked level exceeds freeTrainStage. With it at 5, reaching
        // level 6 makes every play cost stamina.
        if (GameDataManager.GetUnlockTrainLev() > GameConfig.freeTrainStage)
        {
            PlayGameWithStrenth();
        }
        else
        {
            PlayGameFree();
        }
    }

    private void PlayGameWithStrenth()
    {
        if (CDManager.CastOneStrenth())
        {
            trainSelectUi.topUiManager.BeginCheckStrenthRestroe();
            ShowPlayTraining();
            var price = GameConfig.staminaPrice;
            UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "strenth", string.Empty, price);
        }
        else
        {
            trainSelectUi.topUiManager.ClickBtnStrength();
            // Calls the top bar's strength button handler instead and clears the flag so play can
            // be tapped again.
            trainSelectUi.isPlayGame = false;
        }
    }

    private void PlayGameFree()
    {
        trainSelectUi.topUiManager.BeginCheckStrenthRestroe();
        ShowPlayTraining();
    }

    private void ShowPlayTraining()
    {
        var imgStrength = trainSelectUi.topUiManager.btnStrength.transform.Find("imgStrength").GetComponent<Image>();
        var body = transform.Find("body");
        var btnStrength = btnPlay.transform.Find("imgStrength").gameObject;
        var moveStrength = ResourceManager.CreateUiObj("imgStamina").GetComponent<Image>();
        moveStrength.transform.SetParent(btnStrength.transform, false);
        moveStrength.transform.position = imgStrength.transform.position;
        var moveTime = 0.8f;
        var seuqence = DOTween.Sequence();
        var tweenMove = moveStrength.rectTransform.DOLocalMove(new Vector3(0, 0, 0), moveTime);
        var tweenRotate = moveStrength.rectTransform.DORotate(new Vector3(0, 0, -360), moveTime, RotateMode.Fast);
        tweenRotate.SetEase(Ease.Linear).SetAutoKill();
        seuqence.Append(tweenMove);
        // Inserted at time 0 so the full turn runs alongside the move rather than after it.
        seuqence.Insert(0, tweenRotate);
        seuqence.SetAutoKill();
        StartCoroutine(MusicManager.PlaySoundWithEvent(moveTime, SoundEvent.classicCupAppear));
        // The delay matches moveTime, so the particle effect starts as the icon lands.
        StartCoroutine(PlayGameDealy(moveTime));
    }

    IEnumerator PlayGameDealy(float delay)
    {
        yield return new WaitForSeconds(delay);
        var body = this.transform.Find("body");
        var particle = body.transform.Find("btnPlay").Find("imgStrength").Find("tx_dz_hs").gameObject;
        particle.SetActive(true);
        // After another 0.8s, or 1.6s from the tap, the target data is reset and the loading scene
        // opens.
        yield return new WaitForSeconds(0.8f);
        GameLevTargetManager.ResetTargetData();
        string sceneName = "loading";
        SceneOperator.GotoScene(sceneName);
    }

    IEnumerator ReleaseVideoDelay()
    {
        yield return new WaitForSeconds(1.5f);
        isViewAdv = false;
    }

    public void ClickBtnPlayWithVideo()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        if (isViewAdv)
        {
            return;
        }
        isViewAdv = true;
        // Frees the button 1.5s later regardless of the video result, so another attempt is
        // possible.
        StartCoroutine(ReleaseVideoDelay());
        var result = GameSDKManager.s_instance.CanShowVideo();
        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTrain, this, result);
    }

    /// <summary>
    /// Loads the game like PlayGameDealy, but without casting stamina, the icon animation or the
    /// particle.
    /// </summary>
    public void ViewVedioForTrainSuccess()
    {
        GameLevTargetManager.ResetTargetData();
        string sceneName = "loading";
        SceneOperator.GotoScene(sceneName);
    }

    public void ViewVedioForTrainFailed()
    {
        UIBaseManager.PromptViewAdvFailed(btnPlayWithVideo.transform.gameObject);
    }

    public void ClickBtnPlayWithVideoBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlayWithVideo, true);
    }

    public void ClickPlayWithVideoCancle()
    {
        UIBaseManager.MakeBtnScale(btnPlayWithVideo, false);
    }
}
