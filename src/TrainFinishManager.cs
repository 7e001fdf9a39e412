/*
 * Runs the end-of-training result screen the first time this object is enabled. It picks the
 * success or failure panel from GameLevTargetManager.result, caches that panel's child widgets and
 * moves them to start positions copied from publicElem, then fills in the score, experience and
 * gold texts. A coroutine slides and scales the widgets back to their authored positions in timed
 * steps, may push a guide border or an equipment offer, and finally reveals the buttons. InitElem
 * must run before RefreshFinishData and ShowFinish, because both read the fields it assigns.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class TrainFinishManager : MonoBehaviour
{
    public GameObject SuccessElem;
    public GameObject FailedElem;

    public GameObject publicElem;

    public Image palMask;
    public TryEquipPush tryEquipPush;

    private Image imgBtmResult;
    private Image imgTable;
    private Text txtScoreDesc;

    private Image imgResult;
    private Image imgAwardFlag;

    private Button btnMenu;
    private Button btnRetry;
    private Button btnNext;

    private Vector3 posStartResult;
    private Vector3 posEndResult;

    private Vector3 posStartTable;
    private Vector3 posEndTable;

    private Vector3 posStartScore;
    private Vector3 posEndScore;

    /// <summary>
    /// Guards StartProc so the setup runs on the first OnEnable only; later enables leave the
    /// screen as it was.
    /// </summary>
    private bool isInit;

    void StartProc()
    {
        if (!isInit)
        {
            isInit = true;

            UIBaseManager.UiInit(palMask);

            InitElem();
            RefreshFinishData();
            ShowFinish();
        }
    }

    void OnEnable()
    {
        StartProc();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }

    void InitElem()
    {
        bool bSuccess = GameLevTargetManager.result;
        if (bSuccess)
        {
            // The coroutine waits 0.1 s before playing the win sound.
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.finishAndWin));

            SuccessElem.SetActive(true);
            FailedElem.SetActive(false);

            imgBtmResult = SuccessElem.transform.Find("imgBtmResult").GetComponent<Image>();
            imgTable = SuccessElem.transform.Find("imgTable").GetComponent<Image>();
            txtScoreDesc = SuccessElem.transform.Find("txtScoreDesc").GetComponent<Text>();

            btnNext = SuccessElem.transform.Find("btnNext").GetComponent<Button>();
            // Stays hidden until ShowButtonStep. It is made non-interactable on the last level,
            // e.g. curTrainLevel 20 with totalTrainLevel 20.
            btnNext.gameObject.SetActive(false);
            if (GameDataManager.curTrainLevel >= GameDataManager.totalTrainLevel)
            {
                btnNext.interactable = false;
            }
            else
            {
                btnNext.interactable = true;
            }

            imgResult = SuccessElem.transform.Find("imgResult").GetComponent<Image>();

            Image imgAwardFlag = SuccessElem.transform.Find("imgAwardFlag").GetComponent<Image>();
            imgAwardFlag.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.finishAndLose));

            SuccessElem.SetActive(false);
            FailedElem.SetActive(true);

            imgBtmResult = FailedElem.transform.Find("imgBtmResult").GetComponent<Image>();
            imgTable = FailedElem.transform.Find("imgTable").GetComponent<Image>();
            txtScoreDesc = FailedElem.transform.Find("txtScoreDesc").GetComponent<Text>();

            btnRetry = FailedElem.transform.Find("btnRetry").GetComponent<Button>();
            btnRetry.gameObject.SetActive(false);

            imgResult = FailedElem.transform.Find("imgResult").GetComponent<Image>();
        }

        // Hidden here so that ShowResultStep2 can pop it in with a scale tween.
        imgResult.gameObject.SetActive(false);

        btnMenu = publicElem.transform.Find("btnMenu").GetComponent<Button>();
        btnMenu.gameObject.SetActive(false);

        // Start positions come from same-named children of publicElem, and end positions are the
        // widgets' own authored positions. The end positions must be read before the next three
        // assignments overwrite them, or the tweens would have nowhere to go.
        posStartResult = publicElem.transform.Find("imgBtmResult").localPosition;
        posStartTable = publicElem.transform.Find("imgTable").localPosition;
        posStartScore = publicElem.transform.Find("txtScoreDesc").localPosition;

        posEndResult = imgBtmResult.transform.localPosition;
        posEndTable = imgTable.transform.localPosition;
        posEndScore = txtScoreDesc.transform.localPosition;

        imgBtmResult.transform.localPosition = posStartResult;
        imgTable.transform.localPosition = posStartTable;
        txtScoreDesc.transform.localPosition = posStartScore;
    }

    void RefreshFinishData()
    {
        GameLevData gameLevData = GameDataManager.GetGameLevData();

        Text txtScore;
        int awardExp = 0;
        if (GameLevTargetManager.result)
        {
            // imgTable and the panel lookups below use the same branch that InitElem chose, so the
            // texts land on the panel that is visible.
            txtScore = SuccessElem.transform.Find("txtScoreDesc").Find("txtScore").GetComponent<Text>();

            // Base experience is doubled on a first pass, e.g. expTrain 50 gives 100. Failure
            // gives 30 % truncated, so 50 gives 15.
            awardExp = GameConfig.expTrain;
            if (GameDataManager.isTrainNewPass)
            {
                awardExp = 2 * awardExp;
            }

            int awardGold = GameLevTargetManager.award;

            Text txtGold = imgTable.transform.Find("imgAwardGold").Find("txtGold").GetComponent<Text>();
            txtGold.text = awardGold.ToString();

            imgAwardFlag = SuccessElem.transform.Find("imgAwardFlag").GetComponent<Image>();
            int index = 6 + GameLevTargetManager.starCount; //index of sprite pve_fame_7 = 7, pve_fame_8 = 8, pve_fame_9 = 9;
            // The "d" suffix selects this screen's sprite variant; the level map loads the same
            // numbers with "x".
            string reoucesPath = UIBaseManager.GetUiSpritePath("trainfinish/pve_fame_") + index + "d";
            imgAwardFlag.overrideSprite = Resources.Load(reoucesPath, typeof(Sprite)) as Sprite;
        }
        else
        {
            txtScore = FailedElem.transform.Find("txtScoreDesc").Find("txtScore").GetComponent<Text>();

            // Shows the three target thresholds from gameTargetList[0..2], so the list needs at
            // least three entries, and imgPass1 to imgPass3 must exist.
            for (int i = 1; i <= 3; i++)
            {
                string imgPassI = "imgPass" + i;
                Text txtScore1 = imgTable.transform.Find(imgPassI).Find("txtScore").GetComponent<Text>();
                txtScore1.text = gameLevData.gameTargetList[i - 1].passData.ToString();
            }

            awardExp = (int)(GameConfig.expTrain * 0.3f);
        }

        Text txtAwardExp = imgTable.transform.Find("imgAwardExp").Find("txtExp").GetComponent<Text>();
        txtAwardExp.text = awardExp.ToString();

        // The score text comes from RingsManager.totalScore on both panels.
        txtScore.text = RingsManager.totalScore.ToString();
    }

    void ShowFinish()
    {
        StartCoroutine(ShowSuccessStepByStep());
    }

    /// <summary>
    /// Timeline: after 0.1 s the score and table slide in (0.3 s each). After 0.3 s more the bottom
    /// result slides in. After another 0.3 s the result stamp pops. After one frame the guide or
    /// push check runs, and 0.5 s later the buttons appear.
    /// </summary>
    IEnumerator ShowSuccessStepByStep()
    {
        yield return new WaitForSeconds(0.1f);
        ShowScoreStep();
        yield return new WaitForSeconds(0.3f);
        ShowResultStep1();
        yield return new WaitForSeconds(0.3f);
        ShowResultStep2();
        yield return null;
        // The classic guide is shown only after winning training level 3 while isGuidClassic is 0.
        // Otherwise the equipment offer appears only on failure, and only when no levup event is
        // pending for this object's LevelUpSubscriber. A win without the guide shows neither.
        if (GameDataManager.curTrainLevel == 3 && GameLevTargetManager.result && GameDataManager.isGuidClassic == 0)
        {
            GuidClassic();
        }
        else if (!GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>()) && !GameLevTargetManager.result)
        {
            tryEquipPush.CheckPush();
        }
        yield return new WaitForSeconds(0.5f);
        ShowButtonStep();
    }

    void GuidClassic()
    {
        UIBaseManager.PushNewBorder("palClassicGuid", this.transform.parent);
    }

    void ShowScoreStep()
    {
        // Only Y is tweened here, and only X for the bottom result, so the other axis keeps
        // whatever the start position gave it.
        txtScoreDesc.rectTransform.DOLocalMoveY(posEndScore.y, 0.3f);
        imgTable.rectTransform.DOLocalMoveY(posEndTable.y, 0.3f);
    }

    void ShowResultStep1()
    {
        imgBtmResult.rectTransform.DOLocalMoveX(posEndResult.x, 0.3f);
    }

    void ShowResultStep2()
    {
        imgResult.gameObject.SetActive(true);
        // Starts at double size and shrinks to 1 over 0.3 s. Ease.OutBack overshoots slightly
        // before settling.
        imgResult.rectTransform.localScale = new Vector3(2f, 2f, 1f);
        Tween tweenResult = imgResult.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.OutBack).SetAutoKill();
        if (GameLevTargetManager.result)
        {
            imgAwardFlag.gameObject.SetActive(true);
            // The shine child is picked by star count: 3 gives "jin", 2 gives "yin", and any other
            // count, including 0 or 1, gives "tong". That child must exist under imgAwardFlag.
            string trunPath = "tx_gkjs_jbshanguang_";
            if (GameLevTargetManager.starCount == 3)
            {
                trunPath = trunPath + "jin";
            }
            else if(GameLevTargetManager.starCount == 2)
            {
                trunPath = trunPath + "yin";
            }
            else
            {
                trunPath = trunPath + "tong";
            }
            imgAwardFlag.transform.Find(trunPath).gameObject.SetActive(true);
            imgAwardFlag.rectTransform.localScale = new Vector3(2f, 2f, 1f);
            Tween tweenStar = imgAwardFlag.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.OutBack).SetAutoKill();

            MusicManager.PlaySoundWithEvent(SoundEvent.winTrainCup);
        }
    }

    void ShowButtonStep()
    {
        btnMenu.gameObject.SetActive(true);
        if (GameLevTargetManager.result)
        {
            btnNext.gameObject.SetActive(true);
        }
        else
        {
            btnRetry.gameObject.SetActive(true);
            // Retry stays visible but cannot be clicked when strenth is zero or below.
            if (GameDataManager.strenth <= 0)
            {
                btnRetry.interactable = false;
            }
        }
    }

    public void BackToMenu()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    public void RetryGame()
    {
        // Removes this UI and clears the target data before loading the "loading" scene, so the
        // level restarts from a fresh state.
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        UIBaseManager.RemoveCurUI();
        GameLevTargetManager.ResetTargetData();

        string sceneName = "loading";

        SceneOperator.GotoScene(sceneName);
    }

    public void GoNextLev()
    {
        // Advances the level before resetting the targets and returning, so the previous screen
        // sees the next level.
        GameDataManager.curTrainLevel += 1;
        GameLevTargetManager.ResetTargetData();
        UIBaseManager.BackAndHideCvs(true);
    }
}
