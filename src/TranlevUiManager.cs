/*
 * Drives the training level-select screen each time it is enabled. It resets its play and video
 * guards, hands the level map to TrainLeveBtnManager, and schedules two checks that wait while
 * certain borders are on top. CheckNextCallback opens the level-entry panel when the UI layer
 * flags a pending start callback, and CheckPushDelay shows the equipment purchase offer. The entry
 * panel lists three score targets and swaps the play button for a watch-video button when stamina
 * is out and a video is available. Playing spends one stamina and loads the loading scene after a
 * fly and particle effect.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class TranlevUiManager : MonoBehaviour
{
    public Image palMask;
    public GameObject palEnterLevel;
    public BuyEquipPush buyEquipPush;
    public Image palPrepareMask;

    public TrainLeveBtnManager levBtnManager;
    public TopUiManager topUiManager;

    /// <summary>
    /// Both flags block repeated taps. isPlaying stays set until the next OnEnable, and isViewVideo
    /// is cleared in the two video result handlers.
    /// </summary>
    private bool isPlaying;
    private bool isViewVideo;
    private Vector3 initLevBorderPos = new Vector3();
    public bool isClickChestView;
    public bool isHightlight = true;

    void OnEnable()
    {
        UIBaseManager.UiInit(palMask);

        isPlaying = false;
        isViewVideo = false;

        UIBaseManager.SetParticles(new List<GameObject>() { transform.Find("tx_gk_mb").gameObject });
        UIBaseManager.HideParticles(false);

        GameSDKManager.s_instance.HideBanner();

        levBtnManager.OnEnableProc();

        initLevBorderPos = palEnterLevel.transform.localPosition;

        // For a new training, the prepare mask covers the screen for 1.2 s, the same delay
        // TrainLeveBtnManager uses before the marker bob.
        if (GameDataManager.isNewTraining)
        {
            palPrepareMask.gameObject.SetActive(true);
            StartCoroutine(CheckNextCallback(1.2f));
        }
        else
        {
            StartCoroutine(CheckNextCallback(0));
        }

        StartCoroutine(CheckPushDelay(0.8f));
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    IEnumerator CheckNextCallback(float delay)
    {
        yield return new WaitForSeconds(delay);

        palPrepareMask.gameObject.SetActive(false);

        BorderInfo borderInfo = UIBaseManager.GetCurBorderInfo();
        if (borderInfo != null)
        {
            // While an ad-for-double or equipment-push border is on top, this re-checks every 0.1
            // s with no limit. Otherwise the entry panel opens only when a start callback is
            // pending, and the callback is then marked done.
            if (borderInfo.name == "palAdvForDouble" || borderInfo.name == "palPushBuyEquip")
            {
                StartCoroutine(CheckNextCallback(0.1f));
            }
            else if (UIBaseManager.IsNeedStartCallBack())
            {
                ClickBtnLeveBorder();

                UIBaseManager.ExecNeedStartCallBackEnd();
            }
        }
        else if (UIBaseManager.IsNeedStartCallBack())
        {
            ClickBtnLeveBorder();

            UIBaseManager.ExecNeedStartCallBackEnd();
        }
    }

    IEnumerator CheckPushDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        BorderInfo borderInfo = UIBaseManager.GetCurBorderInfo();
        if (borderInfo != null)
        {
            // Only palAdvForDouble defers the equipment offer; any other border, or none, shows it
            // now.
            if (borderInfo.name == "palAdvForDouble")
            {
                StartCoroutine(CheckPushDelay(0.1f));
            }
            else
            {
                buyEquipPush.CheckPush();
            }
        }
        else
        {
            buyEquipPush.CheckPush();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The mask is hidden before the shared escape handling runs.
            palMask.gameObject.SetActive(false);
            UIBaseManager.EspaseProc();
        }
    }

    public void ClickBackBtn()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    public void ClickEquipShopBtn()
    {
        UIBaseManager.PushAndGotoCvs("cvsEquipShop", true);
    }

    public void ClickPlayBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // The guard comes after the click sound, so repeated taps still play it.
        if (isPlaying)
        {
            return;
        }

        GameLevData gameLevData = GameDataManager.GetGameLevData();

        GoPlayGame();
    }

    public void CloseEnterLevel()
    {
        palMask.gameObject.SetActive(false);
        UIBaseManager.RemoveBorder("palEnterLevel");

        UIBaseManager.HideParticles(false);
    }


    public void GoPlayGame()
    {
        // If CastOneStrenth returns true, stamina restore tracking starts and the play animation
        // runs. Otherwise the stamina purchase flow opens instead.
        if (CDManager.CastOneStrenth())
        {
            isPlaying = true;

            topUiManager.BeginCheckStrenthRestroe();


            ShowPlayTraining();

            StrengthData itemData = RechargeDataManager.GetStrengthData(0);
            // The unit price of strength item 0 (price over count) is reported in the UseProp
            // tracking event.
            float price = itemData.price / itemData.count;

            UmengTrack.Track(UmengTrack.TRACK_ID.UseProp, 1, "strenth", "", price, 0);
        }
        else
        {
            topUiManager.ClickBtnStrength();
        }
    }

    public void ViewVedioForTrainSuccess()
    {
        isViewVideo = false;

        GameLevTargetManager.ResetTargetData();

        string sceneName = "loading";

        SceneOperator.GotoScene(sceneName);
    }

    public void ViewVedioForTrainFailed()
    {
        isViewVideo = false;

        Button btnPlayWithVedio = palEnterLevel.transform.Find("btnPlayWithVedio").GetComponent<Button>();
        // The prompt starts 50 units above the video button, rises 50 units and is destroyed after
        // 3 s.
        Vector3 posStart = btnPlayWithVedio.transform.localPosition + new Vector3(0, 50f, 0);
        Image imgFlagProm = UIBaseManager.ImageArrMoveUp("imgFlagProm", btnPlayWithVedio.transform.parent, 50f, true, posStart);
        Destroy(imgFlagProm.gameObject, 3.0f);
    }

    public void ClickPlayWithVedioBtn()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        if (isViewVideo)
        {
            return;
        }

        isViewVideo = true;

        // The CanShowVideo result is passed on to ShowVideo. ResfreshLeveBorder treats 0 as "no
        // video available".
        int value = GameSDKManager.s_instance.CanShowVideo();

        GameSDKManager.s_instance.ShowVideo(SDKEventType.viewAdvForTrain, this, value);
    }

    public void ShowPlayTraining()
    {
        Image imgBtnStrength = topUiManager.btnStrength.transform.Find("imgStrength").GetComponent<Image>();

        GameObject btnLevelGo = palEnterLevel.transform.Find("btnPlay").Find("imgStrength").gameObject;
        UIBaseManager.CloneFlyToTargetObj(imgBtnStrength.gameObject, btnLevelGo, this, 0.5f);

        StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.classicCupAppear));

        // Timeline: the strength icon flies for 0.5 s and the sound plays at 0.5 s. The particle
        // starts at 0.8 s, and the scene loads at 1.6 s after the target data is reset.
        StartCoroutine(PlayGameDealy(0.8f));
    }

    IEnumerator PlayGameDealy(float delay)
    {
        yield return new WaitForSeconds(delay);

        GameObject particle = palEnterLevel.transform.Find("btnPlay").Find("imgStrength").Find("tx_dz_hs").gameObject;
        particle.SetActive(true);

        yield return new WaitForSeconds(0.8f);

        GameLevTargetManager.ResetTargetData();

        string sceneName = "loading";

        SceneOperator.GotoScene(sceneName);
    }

    public void ResfreshLeveBorder()
    {
        GameLevData gameLevData = GameDataManager.GetGameLevData();
        palEnterLevel.transform.Find("txtLev").GetComponent<Text>().text = "STAGE "+GameDataManager.curTrainLevel.ToString();

        for (int i = 1; i <= 3; i++)
        {
            string imgPrecetName = "imgBtmStar" + i;
            GameObject imgPercent = palEnterLevel.transform.Find(imgPrecetName).gameObject;
            // Needs three imgBtmStar children and at least three entries in gameTargetList.
            imgPercent.transform.Find("txtScoreNeed").GetComponent<Text>().text = gameLevData.gameTargetList[i - 1].passData.ToString();
        }

        Button btnPlay = palEnterLevel.transform.Find("btnPlay").GetComponent<Button>();
        Button btnPlayWithVedio = palEnterLevel.transform.Find("btnPlayWithVedio").GetComponent<Button>();

        btnPlay.gameObject.SetActive(true);
        btnPlayWithVedio.gameObject.SetActive(false);

        // The video button replaces Play only when stamina is zero or below and CanShowVideo
        // returns nonzero.
        if (GameDataManager.strenth <= 0)
        {
            int value = GameSDKManager.s_instance.CanShowVideo();
            if (value != 0)
            {
                btnPlay.gameObject.SetActive(false);
                btnPlayWithVedio.gameObject.SetActive(true);
            }
        }
    }

    public void ClickBtnLeveBorder()
    {
        ResfreshLeveBorder();

        palMask.gameObject.SetActive(true);

        UIBaseManager.ShowParticles(false);
        UIBaseManager.PushBorder("palEnterLevel", BorderShowMode.flyFromTop);
    }

    public void ClickCloseLeveBorder()
    {
        // Closing is ignored once play has started, so the panel stays up through the launch
        // animation.
        if (isPlaying)
        {
            return;
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        palMask.gameObject.SetActive(false);

        UIBaseManager.PopBorder();

        UIBaseManager.HideParticles(false);
    }

    IEnumerator UnlockView()
    {
        // isClickChestView is cleared 1.5 s after this coroutine starts.
        yield return new WaitForSeconds(1.5f);

        isClickChestView = false;
    }

}
