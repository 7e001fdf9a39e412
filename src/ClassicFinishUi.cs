/*
 * Builds the result screen shown after a classic two-player match and animates it in timed steps:
 * score pulse, result banner, winner highlight, trophy count, gold payout from the pot, chest
 * reveal, pop-ups, then the rematch and exit buttons. StartProc runs on every enable. The first
 * time it reads the result, maps the local player to panel 1 or 2 through self, moves the AI's
 * trophies, and randomly decides whether the same opponent stays. Later enables only re-arm the
 * opponent timers. A rematch sets isStarting and polls until OppententReady raises
 * isOpponentReady, then charges the fee and reloads the scene; OppentLeave withdraws the offer if
 * that has not happened. Virtual getters let subclasses change the data source, and most widgets
 * are looked up by child name, so the prefab must contain those names.
 */
using System.Collections;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ClassicFinishUi : MonoBehaviour
{
    /// <summary>
    /// Result banner. InitResult picks its sprite from the result and hides it, and ShowResult
    /// later scales it in.
    /// </summary>
    public Image btmResult;
    public Image imgBtmPlayer1;
    public Image imgBtmPlayer2;
    /// <summary>
    /// Parent of awardObj, which holds the pot text and its gold light, and of the imgchest1 and
    /// imgchest2 chest images.
    /// </summary>
    public Image btmAward;
    /// <summary>
    /// Set by InitPlayerData from the result. On a draw only the local player's panel is stored in
    /// winBtmPlayer and loseBtmPlayer is not assigned, so code that reads the loser panel runs only
    /// for wins and losses.
    /// </summary>
    protected Image winBtmPlayer;
    protected Image loseBtmPlayer;
    /// <summary>
    /// Set in InitData from self and read by the draw payout, which animates coins to both panels.
    /// </summary>
    protected Image selfBtmPlayer;
    protected Image otherBtmPlayer;
    /// <summary>
    /// Public, but InitPlayerData overwrites it with the winner panel's btmHead. The equipment
    /// bonus labels fly to its imgHead.
    /// </summary>
    public Image winBtmHead;
    public Image btmHead1;
    public Image btmHead2;
    public Image palMask;
    public TryEquipPush tryEquipPush;
    public Button btnPlayAgain;
    public EquipUnlockEvent equipUnlockEvent;
    public Button btnExit;
    public GameObject btmScoreResult;
    public LeagueTimer leagueTimer;
    /// <summary>
    /// Debounce flag for ClickBtnOpenChest. ReleaseViewChest clears it 1.5 s after a click.
    /// </summary>
    public bool isViewChest;
    /// <summary>
    /// Chosen in ShowChest. It stays null until the chest step has run, which is why BeginNewGame
    /// checks it first.
    /// </summary>
    protected Image imgChest;
    /// <summary>
    /// Gates the Escape key in UpdateProc. ShowPlayAgainDelay sets it at the end of the result
    /// sequence, and ReplayDelay clears it when a rematch starts.
    /// </summary>
    protected bool isCanBack;
    protected GameResult result;
    /// <summary>
    /// Raised on the first StartProc. In this class it is never lowered, so later enables skip the
    /// full setup.
    /// </summary>
    protected bool isInit;
    /// <summary>
    /// Set once a rematch is requested. It blocks repeat clicks and stops OppentLeave from
    /// withdrawing the opponent.
    /// </summary>
    protected bool isStarting;
    /// <summary>
    /// Raised by OppententReady and lowered by SetLeaveStatus. ReplayDelay polls it before starting
    /// the new game.
    /// </summary>
    protected bool isOpponentReady;
    protected bool isWaitingNewGame;
    /// <summary>
    /// Stays -1 until GeneralChest stores the id of the generated chest.
    /// </summary>
    protected int winChestId = -1;
    protected int initSelfTrophy;
    protected int initRivalTrophy;
    /// <summary>
    /// Fee captured at setup. The payout animations split it so the pot of twice this value moves
    /// to the players.
    /// </summary>
    protected int lastFee;
    /// <summary>
    /// Panel index of the local player, 1 or 2. It defaults to 1 until InitData reads GetSelf.
    /// </summary>
    protected int self = 1;
    /// <summary>
    /// Raised when the chest guide pops up, and it keeps Escape from leaving the screen.
    /// </summary>
    protected bool isGuidLock;

    /// <summary>
    /// Runs each time the object is enabled. The first call does the full setup, and later calls
    /// only restart the opponent wait.
    /// </summary>
    private void OnEnable()
    {
        StartProc();
    }

    /// <summary>
    /// Test path that initialises game data if needed, forces classic solo mode and fills test
    /// round data. It waits 3 s before running the normal StartProc.
    /// </summary>
    protected virtual IEnumerator TestStart()
    {
        LoadingDataForTest();
        GameDataManager.gameMode = GameMode.classicsolo;
        ClassicDataManager.TestRoundData();
        yield return new WaitForSeconds(3.0f);
        StartProc();
    }

    protected virtual GameResult GetResult()
    {
        return ClassicDataManager.gameResult;
    }

    /// <summary>
    /// The pot holds both players' fees. For example, a fee of 50 shows 100.
    /// </summary>
    protected virtual int GetAward()
    {
        return ClassicDataManager.GetCurGameFee() * 2;
    }

    protected virtual int GetSelf()
    {
        return ClassicDataManager.GetCurClassicData().self;
    }

    /// <summary>
    /// Counts the rounds in isWin, which is stored from the local player's side, that this panel's
    /// player did not lose. Draws score for both players. For example, rounds win, draw, fail give
    /// 2 for self and 2 for the opponent.
    /// </summary>
    public virtual int GetPlayerScore(int index)
    {
        int index_w = 0;
        for (int i = 0; i < ClassicDataManager.gameRound; i++)
        {
            if (self == index)
            {
                if (ClassicDataManager.isWin[i] != GameResult.fail)
                {
                    index_w = index_w + 1;
                }
            }
            else
            {
                if (ClassicDataManager.isWin[i] != GameResult.win)
                {
                    index_w = index_w + 1;
                }
            }
        }

        return index_w;
    }

    protected virtual void StartProc()
    {
        // Runs on every enable, including the shorter path taken after setup is done.
        UIBaseManager.UiInit();
        if (!isInit)
        {
            isInit = true;
            isGuidLock = false;
            winChestId = -1;
            // The result must be read before InitData, because ChangeAiTrophy and InitPlayerData
            // both branch on it. lastFee is fixed here so the payout animation uses the fee of the
            // match just played.
            result = GetResult();
            InitData();
            lastFee = GetFee();
            CheckPlayAgain();
            StartCoroutine(ShowGameResultStepByStep(0.3f));
            ShowInterstitial();
            leagueTimer.CheckLeagueRankRefresh();

            // The banner appears from the fourth multiplayer game on, the same threshold past
            // which ShowInterstitial shows ads.
            if (GameDataManager.GetMultiPlayCount() >= 4)
            {
                GameSDKManager.s_instance.ShowBannerToTop(false);
            }

        }
        else
        {
            CheckOpponetWait();
        }
    }

    /// <summary>
    /// Stores in isShowInerstistial whether the SDK showed an ad, which CheckRemoveAdvPop reads
    /// later. A draw uses the pass interstitial, as a win does.
    /// </summary>
    protected void ShowInterstitial()
    {
        if (GameDataManager.GetMultiPlayCount() <= 3)
        {
            Debug.LogWarning("not showInterstitial");
            return;
        }
        if(result == GameResult.win || result == GameResult.draw)
        {
            isShowInerstistial = GameSDKManager.s_instance.ShowPassInterstitial();
        } else {
            isShowInerstistial = GameSDKManager.s_instance.ShowFailInterstitial();
        }
    }

    /// <summary>
    /// Starts the rotation one frame after the light object was activated, not in the same frame as
    /// SetActive.
    /// </summary>
    private IEnumerator LightRotationDelay(GameObject light)
    {
        yield return null;
        light.GetComponent<RotationZLoop>().StartMove();
    }

    /// <summary>
    /// On a draw both panels get the win flag, its effect, the head effect and the rotating light.
    /// Otherwise only winBtmPlayer gets them.
    /// </summary>
    protected IEnumerator PlayWhoWin(float delay)
    {
        yield return new WaitForSeconds(delay);
        transform.Find("tx_win_1").gameObject.SetActive(true);
        if (result != GameResult.draw)
        {
            Image btmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            Image winFLag = btmHead.transform.Find("imgWinFlag").GetComponent<Image>();
            UIBaseManager.FadeInAndScale(winFLag.gameObject, 0.5f);
            winFLag.transform.Find("tx_dz_hs").gameObject.SetActive(true);
            GameObject light = btmHead.transform.Find("light").gameObject;
            light.SetActive(true);
            btmHead.transform.Find("imgHead").Find("tx_win_2").gameObject.SetActive(true);
            StartCoroutine(LightRotationDelay(light));
        } else
        {
            {
                Image btmHead = imgBtmPlayer1.transform.Find("btmHead").GetComponent<Image>();
                Image winFLag = btmHead.transform.Find("imgWinFlag").GetComponent<Image>();
                UIBaseManager.FadeInAndScale(winFLag.gameObject, 0.5f);
                winFLag.transform.Find("tx_dz_hs").gameObject.SetActive(true);
                btmHead.transform.Find("imgHead").Find("tx_win_2").gameObject.SetActive(true);
                GameObject light = btmHead.transform.Find("light").gameObject;
                light.SetActive(true);
                StartCoroutine(LightRotationDelay(light));
            }

            {
                Image btmHead = imgBtmPlayer2.transform.Find("btmHead").GetComponent<Image>();
                Image winFLag = btmHead.transform.Find("imgWinFlag").GetComponent<Image>();
                UIBaseManager.FadeInAndScale(winFLag.gameObject, 0.5f);
                winFLag.transform.Find("tx_dz_hs").gameObject.SetActive(true);
                GameObject light = btmHead.transform.Find("light").gameObject;
                btmHead.transform.Find("imgHead").Find("tx_win_2").gameObject.SetActive(true);
                light.SetActive(true);
                StartCoroutine(LightRotationDelay(light));
            }
        }
    }

    /// <summary>
    /// Singleton match state. samePlayCount, isSameOppent and the AI trophies live on it, so they
    /// carry over from one result screen to the next.
    /// </summary>
    protected virtual GameAiMatchBase GetAiMatch()
    {
        return ClassicDentargMatch.GetInstance();
    }

    /// <summary>
    /// Decides whether a rematch may be offered at all. At curLevel 1 the player needs at least 3
    /// games in the match state, at any other level up to 2 at least 1, and above that it is always
    /// allowed.
    /// </summary>
    protected virtual bool IsPlayerInAdapt()
    {
        if (ClassicDataManager.curLevel == 1)
        {
            return ClassicDentargMatch.GetInstance().GetPlayCount() >= 3;
        }
        if (ClassicDataManager.curLevel <= 2)
        {
            return ClassicDentargMatch.GetInstance().GetPlayCount() >= 1;
        }
        return true;
    }

    protected void CheckPlayAgain()
    {
        // Incremented before the roll, so the first result against a new opponent sees 1.
        GetAiMatch().samePlayCount = GetAiMatch().samePlayCount + 1;
        bool isPlayWithSame = false;
        if (IsPlayerInAdapt())
        {
            if (GetAiMatch().samePlayCount <= 1)
            {
                // Range(0, 2) returns 0 or 1, so the first rematch is offered half the time. Later
                // ones use Range(0, 5) > 0, which offers them 4 times in 5.
                int index = UnityEngine.Random.Range(0, 2);
                if (index == 0)
                {
                    isPlayWithSame = true;
                }
            }
            else
            {
                int index = UnityEngine.Random.Range(0, 5);
                if (index > 0)
                {
                    isPlayWithSame = true;
                }
            }
        }

        if (isPlayWithSame)
        {
            GetAiMatch().isSameOppent = true;
            // The leave delay of 12 to 60 s starts where the ready delay of 5 to 12 s ends, so the
            // ready badge appears no later than the opponent leaves.
            float leaveDelay = UnityEngine.Random.Range(12.0f, 60.0f);
            StartCoroutine(OppentLeave(leaveDelay));
            float readyDelay = UnityEngine.Random.Range(5.0f, 12.0f);
            StartCoroutine(OppententReady(readyDelay));
        }
        else
        {
            // Without a rematch the streak counter is reset, so the next opponent starts again at
            // the 50 % roll.
            GetAiMatch().isSameOppent = false;
            GetAiMatch().samePlayCount = 0;
        }
    }

    /// <summary>
    /// Runs on re-enable after setup. If the same opponent is still kept, the ready badge shows at
    /// once and a shorter leave timer of 8 to 20 s starts.
    /// </summary>
    protected void CheckOpponetWait()
    {
        int index = UnityEngine.Random.Range(0, 3);
        if (GetAiMatch().isSameOppent)
        {
            float leaveDelay = UnityEngine.Random.Range(8.0f, 20.0f);
            StartCoroutine(OppentLeave(leaveDelay));
            StartCoroutine(OppententReady(0.0f));
        }
    }

    /// <summary>
    /// The opponent's panel is the one that is not self. The ready badge gets its text and color,
    /// then scales from 0 to 1 over 0.5 s.
    /// </summary>
    protected IEnumerator OppententReady(float delay)
    {
        yield return new WaitForSeconds(delay);

        isOpponentReady = true;
        Image imgBtmOppentent = imgBtmPlayer2;
        if (self == 2)
        {
            imgBtmOppentent = imgBtmPlayer1;
        }

        Image btmPlayAgain = imgBtmOppentent.transform.Find("btmHead").Find("btmPlayAgain").GetComponent<Image>();
        btmPlayAgain.transform.Find("txtStatus").GetComponent<Text>().text = DescManager.GetInstance().GetRivalReadStr();
        btmPlayAgain.transform.Find("txtStatus").GetComponent<Text>().color = new Color(6/255.0f, 139/255.0f, 40/255.0f, 1.0f);

        btmPlayAgain.gameObject.SetActive(true);
        btmPlayAgain.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        btmPlayAgain.rectTransform.DOScale(1.0f, 0.5f);
    }

    /// <summary>
    /// Once the delay ends, the opponent leaves only if no rematch has started. It clears the
    /// streak, disables the rematch button and shows the leave badge.
    /// </summary>
    private IEnumerator OppentLeave(float delay)
    {
        yield return new WaitForSeconds(delay);

        if(!isStarting)
        {
            GetAiMatch().isSameOppent = false;
            GetAiMatch().samePlayCount = 0;
            btnPlayAgain.interactable = false;
            SetLeaveStatus();
        }
    }

    /// <summary>
    /// Mirrors OppententReady but shows the leave text. Clearing isOpponentReady keeps ReplayDelay
    /// from starting a game.
    /// </summary>
    protected void SetLeaveStatus()
    {
        isOpponentReady = false;
        Image imgBtmOppentent = imgBtmPlayer2;
        if (self == 2)
        {
            imgBtmOppentent = imgBtmPlayer1;
        }

        Image btmPlayAgain = imgBtmOppentent.transform.Find("btmHead").Find("btmPlayAgain").GetComponent<Image>();
        btmPlayAgain.gameObject.SetActive(true);
        btmPlayAgain.transform.Find("txtStatus").GetComponent<Text>().text = DescManager.GetInstance().GetRivalLeaveStr();
        btmPlayAgain.transform.Find("txtStatus").GetComponent<Text>().color = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1.0f);
        btmPlayAgain.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        btmPlayAgain.rectTransform.DOScale(1.0f, 0.5f);
    }

    /// <summary>
    /// Snapshots aiTrophy into lastAiTrophy before ChangeAiTrophy, so the panels and GiveTrophy can
    /// count from the old value to the new one.
    /// </summary>
    protected void InitData()
    {
        isCanBack = false;
        self = GetSelf();
        GetAiMatch().lastAiTrophy = GetAiMatch().aiTrophy;
        ChangeAiTrophy();

        if (self == 1)
        {
            selfBtmPlayer = imgBtmPlayer1;
            otherBtmPlayer = imgBtmPlayer2;
        }
        else
        {
            selfBtmPlayer = imgBtmPlayer2;
            otherBtmPlayer = imgBtmPlayer1;
        } 

        for (int i = 1; i <= 2; i++)
        {
            InitPlayerData(i);
        }
    }

    /// <summary>
    /// Fills one panel: name, head and country, winner or loser role, pre-match trophies, rounds
    /// won and a fee of 0, since the fees already sit in the pot. It also hides the buttons and
    /// writes the pot amount, which happens once for each panel.
    /// </summary>
    private void InitPlayerData(int index)
    {
        Image imgBtmPlayer = imgBtmPlayer1;
        if (index == 2)
        {
            imgBtmPlayer = imgBtmPlayer2;
        }

        Image btmHead = imgBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
        Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
        Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
        Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();
        Image imgWin = imgBtmPlayer.transform.Find("imgBtmWin").GetComponent<Image>();
        Text winCount = imgWin.transform.Find("txtWinCount").GetComponent<Text>();
        imgBtmPlayer.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>().text = 0.ToString();

        if (self == index)
        {
            SetSelfNameAndHead(txtName, imgHead, imgCountry);
            if (result == GameResult.win) // win
            {
                winBtmPlayer = imgBtmPlayer;
                winBtmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            }
            else if (result == GameResult.fail) // fail
            {
                loseBtmPlayer = imgBtmPlayer;
            }
            else //draw
            {
                winBtmPlayer = imgBtmPlayer;
                winBtmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            }
        } else
        {
            SetOppentNameAndHead(txtName, imgHead, imgCountry);
            if (result == GameResult.win) // win
            {
                loseBtmPlayer = imgBtmPlayer;
            }
            else if (result == GameResult.fail) // fail
            {
                winBtmPlayer = imgBtmPlayer;
                winBtmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            }
        }    
   
        InitPlayerTropy(index);
        InitResult();

        int scroe = GetPlayerScore(index);
        winCount.text = scroe.ToString();
        btnPlayAgain.gameObject.SetActive(false);
        btnExit.gameObject.SetActive(false);

        Text txtAward = btmAward.transform.Find("awardObj").Find("txtAward").GetComponent<Text>();
        txtAward.text = (GetAward()).ToString();
    }

    /// <summary>
    /// A draw counts as a win for both sides. The local player wins unless the result is fail, and
    /// the opponent wins unless it is win.
    /// </summary>
    protected bool IsPlayerWin(int index)
    {
        if (index == GetSelf())
        {
            if (result == GameResult.fail)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            if (result == GameResult.win)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// When the Google head is enabled and the player is logged in, it replaces the local head.
    /// When it is enabled but the player is not logged in, neither head is refreshed.
    /// </summary>
    private void SetSelfNameAndHead(Text txtName, Image imgHead, Image imgCountry)
    {
        UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgCountry);
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead, string.Empty, this);
        }
        txtName.text = GameDataManager.GetPlayerName();

        if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead, GameSDKManager.s_instance.GetGameSelfInfo().headUri, this);
        }
    }

    /// <summary>
    /// The name always comes from the current robot. The Google head of the first leaderboard entry
    /// is used only when the player is logged in, an opponent was found and the Google head is
    /// enabled.
    /// </summary>
    private void SetOppentNameAndHead(Text txtName, Image imgHead, Image imgCountry)
    {
        UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
        if (!GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head, string.Empty, this);
        }

        if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameSDKManager.s_instance.platformSdkFactory.isFindOpponent)
        {
            txtName.text = RobotManager.curRobot.name;
            if (GameConfig.isUseGoogleHead)
            {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead, GameSDKManager.s_instance.GetGameLBList()[0].headUri, this);
            }
        }
        else
        {
            txtName.text = RobotManager.curRobot.name;
        }
    }

    private void Update()
    {
        UpdateProc();
    }

    /// <summary>
    /// Escape is handled only after the sequence has finished and while no chest guide is open.
    /// </summary>
    protected virtual void UpdateProc()
    {
        if (isCanBack && !isGuidLock)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIBaseManager.EspaseProc();
            }
        }
    }

    /// <summary>
    /// Leaving ends the rematch streak, so the next match starts fresh.
    /// </summary>
    public void ClickBtnBack()
    {
        GetAiMatch().samePlayCount = 0;
        UIBaseManager.BackAndHideCvs();
    }

    /// <summary>
    /// Removes this screen, regenerates the play order and opens the match canvas.
    /// </summary>
    public virtual void ClickBtnPlayAgain()
    {
        UIBaseManager.RemoveCurUI();
        ClassicDataManager.GeneneralPlayOrder();
        UIBaseManager.PushAndGotoCvs("cvsClassicMatch");
    }

    private IEnumerator ShowWinParticle(float delay, GameObject particle)
    {
        yield return new WaitForSeconds(delay);
        particle.SetActive(true);
    }

    protected virtual int GetReward()
    {
        return ClassicDataManager.GetCurClassicData().reward;
    }

    /// <summary>
    /// Only after a loss, and only when no level-up event is pending. The fallback failed-equip
    /// push runs only if tryEquipPush did not push.
    /// </summary>
    private IEnumerator CheckEquipPush(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (result == GameResult.fail)
        {
            if (!GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>()))
            {
                if (!tryEquipPush.CheckPush())
                {
                    UIBaseManager.CheckFailedPushEquip();
                }
            }
        }
    }

    /// <summary>
    /// Checks the unlock conditions in order and stops at the first one that reports an unlock.
    /// </summary>
    protected virtual void CheckEquipPushWhenWin()
    {
        if(equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.winMulti))
        {
            return;
        }
        if (equipUnlockEvent.CheckNewEquipUnlock(EquipUnlockCond.winClassic))
        {
            return;
        }
        if (GameEventManager.CheckHasEvent(GameEventType.levup, GetComponent<LevelUpSubscriber>()))
        {
            return;
        }        
    }

    private void PlayWinRewardSound()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
    }

    /// <summary>
    /// The rematch button appears only while the same opponent is kept, and it is enabled only if
    /// the player's gold covers GetFee. The exit button and Escape become available in every case.
    /// </summary>
    protected virtual IEnumerator ShowPlayAgainDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (GetAiMatch().isSameOppent)
        {
            btnPlayAgain.gameObject.SetActive(true);
            btnPlayAgain.transform.Find("imgFee").Find("txtFee").GetComponent<Text>().text = (ClassicDataManager.GetCurGameFee()).ToString();
            if (GetFee() <= GameDataManager.gold)
            {
                btnPlayAgain.interactable = true;
            }
            else
            {
                btnPlayAgain.interactable = false;
            }
        }
        btnExit.gameObject.SetActive(true);
        isCanBack = true;
    }

    /// <summary>
    /// Waits, then loads the game scene. ReplayDelay gives it 2.5 s so the fee animation can play
    /// first.
    /// </summary>
    protected IEnumerator StartGameDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(SceneOperator.loadScene());

    }

    public void ClickOpponetLeave()
    {
        UIBaseManager.PopBorder();
    }

    protected virtual int GetFee()
    {
        return ClassicDataManager.GetCurGameFee();
    }

    /// <summary>
    /// Ignored once a rematch has started. Otherwise it regenerates the order, hides the button and
    /// starts polling for the opponent.
    /// </summary>
    public void ClickPlayWithSameOpponent()
    {
        if (isStarting)
        {
            return;
        }
        Image imgBtmOppentent = imgBtmPlayer1;
        if (self == 2)
        {
            imgBtmOppentent = imgBtmPlayer2;
        }
        ReOrder();
        btnPlayAgain.gameObject.SetActive(false);
        StartCoroutine(ShowWaitingNewGameWithSameOpponent(0.1f));
        StartCoroutine(ReplayDelay(0.1f));
        isStarting = true;
    }

    protected virtual void ReOrder()
    {
        ClassicDataManager.GeneneralPlayOrder();
    }

    private IEnumerator ShowWaitingNewGameWithSameOpponent(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    /// <summary>
    /// Polls every 0.1 s until the opponent is ready. Then it resets the AI, which requires
    /// GetAiMatch to return a ClassicDentargMatch for the cast. It also removes this screen, takes
    /// the fee from gold, disables exit and back, plays the fee collection and loads the scene 2.5
    /// s later.
    /// </summary>
    protected virtual IEnumerator ReplayDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isOpponentReady)
        {
            ((ClassicDentargMatch)GetAiMatch()).ResetAiData();
            UIBaseManager.RemoveCurUI();
            GameDataManager.ChangeGoldOnline(-GetFee());
            btnExit.gameObject.SetActive(false);
            isCanBack = false;
            StartCoroutine(StartGameDelay(2.5f));
            BeginNewGame();
        }
        else
        {
            StartCoroutine(ReplayDelay(0.1f));
        }
    }

    public void ClickPlayWithSameOpponentBegan()
    {
        UIBaseManager.MakeBtnScale(btnPlayAgain, true);
    }

    public void ClickPlayWithSameOpponentCancel()
    {
        UIBaseManager.MakeBtnScale(btnPlayAgain, false);
    }

    public void ClickBtnExitBegan()
    {
        UIBaseManager.MakeBtnScale(btnExit, true);
    }

    public void ClickBtnExitCancel()
    {
        UIBaseManager.MakeBtnScale(btnExit, false);
    }

    /// <summary>
    /// Chooses the banner sprite by result and sets its native size. It stays hidden until
    /// ShowResult.
    /// </summary>
    protected void InitResult()
    {
        string imgPath;
        if (result == GameResult.fail) // fail
        {
            imgPath = DescManager.GetInstance().GetGameLoseDescPath();
        }
        else if (result == GameResult.win) // win
        {
            imgPath = DescManager.GetInstance().GetGameWinDescPath();
        }
        else //draw
        {
            imgPath = DescManager.GetInstance().GetGameDrawDescPath();
        }
        btmResult.sprite = Resources.Load(imgPath, typeof(Sprite)) as Sprite;
        btmResult.SetNativeSize();
        btmResult.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows trophies from before the match: lastTrophy for the local player and lastAiTrophy for
    /// the AI. GiveTrophy then counts away from these values.
    /// </summary>
    protected virtual void InitPlayerTropy(int index)
    {
        Image imgBtmPlayer = imgBtmPlayer1;
        if (index == 2)
        {
            imgBtmPlayer = imgBtmPlayer2;
        }
        int trophy = 0;
        if (GetSelf() == index)
        {
            trophy = GameDataManager.lastTrophy;
        }
        else
        {
            trophy = GetAiMatch().lastAiTrophy;
        }
        imgBtmPlayer.transform.Find("btmHead").Find("imgCup").Find("txtCup").GetComponent<Text>().text = (trophy).ToString();
    }

    /// <summary>
    /// Moves the AI's trophies opposite to the player's result, using the data for stage curLevel +
    /// 1. For example, if the player wins with aiTrophy 5 and loseTrophy 8, the AI drops to -3 and
    /// is clamped to 0. A loss adds winTrophy up to the maximum, and a draw changes nothing.
    /// </summary>
    protected virtual void ChangeAiTrophy()
    {
        if (result == GameResult.win)
        {
            GetAiMatch().aiTrophy = GetAiMatch().aiTrophy - GameDataManager.GetMultiStageTrophyData(ClassicDataManager.curLevel + 1).loseTrophy;
            if (GetAiMatch().aiTrophy < 0)
            {
                GetAiMatch().aiTrophy = 0;
            }
        }
        else if (result == GameResult.fail)
        {
            GetAiMatch().aiTrophy = GetAiMatch().aiTrophy + GameDataManager.GetMultiStageTrophyData(ClassicDataManager.curLevel + 1).winTrophy;
            if (GetAiMatch().aiTrophy > GameDataManager.GetMultiMaxTrophy())
            {
                GetAiMatch().aiTrophy = GameDataManager.GetMultiMaxTrophy();
            }
        }
    }

    public virtual int GetPlayerTrophy(int index)
    {
        if (GetSelf() == index)
        {
            return GameDataManager.GetTotalTrophy();
        }
        else
        {
            return GetAiMatch().aiTrophy;
        }
    }

    /// <summary>
    /// Timeline from the start: pulse at 0.3 s, banner and winner at 1.3 s, trophies at 1.8 s,
    /// payout at 3.0 s, pot hidden at 4.5 s, chest at 5.0 s, then pop-ups and buttons at 5.5 s.
    /// Draws skip the trophies and the chest and use the split payout.
    /// </summary>
    protected IEnumerator ShowGameResultStepByStep(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(ReportScore());
        yield return new WaitForSeconds(1.0f);
        StartCoroutine(ShowResult());

        StartCoroutine(PlayWhoWin(0.0f));
        yield return new WaitForSeconds(0.5f);
        if (result != GameResult.draw)
        {
            StartCoroutine(GiveTrophy());
        }
        yield return new WaitForSeconds(1.2f);
        if (result != GameResult.draw)
        {
            StartCoroutine(ShowGiveAwardWhenWin());
            StartCoroutine(ShowGiveAwardParticle(0.5f));
            // Runs only on a win or a loss, and each bonus check also returns early unless the
            // result is a win.
            CheckEquipBonus();
        }
        else
        {
            StartCoroutine(ShowGiveAwardWhenDraw());
            StartCoroutine(ShowGiveAwardParticleWhenDraw(0.5f));
        }
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(HideAward());
        yield return new WaitForSeconds(0.5f);
        if (result != GameResult.draw)
        {
            StartCoroutine(ShowChest());
        }
        yield return new WaitForSeconds(0.5f);
        CheckPop();
        StartCoroutine(ShowPlayAgainDelay(0.0f)); 

    }

    protected virtual int GetCurStage()
    {
        return ClassicDataManager.curLevel + 1;
    }

    /// <summary>
    /// Generates the chest id and returns a type that ShowChest reads. On a win with a free slot it
    /// returns 0 and fills the slot. On a win with full slots it returns 1, and the generator
    /// depends on diamonds: under 100, 100 to 300, or over 300. On any other result it generates a
    /// losing chest and returns 2.
    /// </summary>
    protected int GeneralChest()
    {
        if (result == GameResult.win)
        {
            if (GameChestDataManager.GetInstance().CheckHasEmptyFreeSlot())
            {
                int stage = GetCurStage();
                winChestId = GameChestDataManager.GetInstance().GeneralMultyChestWin(stage);
                GameChestDataManager.GetInstance().CheckGiveGoldChest(winChestId);
                GameChestDataManager.GetInstance().AddFreeSlot(winChestId, GetCurStage());

                return 0;
            }
            else
            {
                if (GameDataManager.diamond < 100)
                {
                    winChestId = GameChestDataManager.GetInstance().GeneralMultyChestWhenSlotFullAndNoDimond();
                    return 1;
                }
                else if (GameDataManager.diamond <= 300)
                {
                    winChestId = GameChestDataManager.GetInstance().GeneralMultyChestWhenSlotFull();
                    return 1;
                }
                else 
                { 
                    int stage = GetCurStage();
					winChestId = GameChestDataManager.GetInstance().GeneralMultyChestWin(stage);
					return 1;
                }
            }

        }
        else
        {
            winChestId = GameChestDataManager.GetInstance().GeneralMultyChestLose();
            return 2;
        }
    }

    /// <summary>
    /// Lights the winner's fee area while the coins arrive and hides it 2 s later.
    /// </summary>
    protected IEnumerator ShowGiveAwardParticle(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject goldLight = winBtmPlayer.transform.Find("imgBtmFee").Find("goldLight").gameObject;
        goldLight.SetActive(true);
        UIBaseManager.HideObjDelay(2.0f, goldLight);
    }

    protected IEnumerator ShowGiveAwardParticleWhenDraw(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject goldLight1 = imgBtmPlayer1.transform.Find("imgBtmFee").Find("goldLight").gameObject;
        goldLight1.SetActive(true);
        GameObject goldLight2 = imgBtmPlayer2.transform.Find("imgBtmFee").Find("goldLight").gameObject;
        goldLight2.SetActive(true);
        UIBaseManager.HideObjDelay(2.0f, goldLight1);
        UIBaseManager.HideObjDelay(2.0f, goldLight2);
    }

    protected IEnumerator ShowCollectFeeParticle(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject goldLight = btmAward.transform.Find("awardObj").Find("goldLight").gameObject;
        goldLight.SetActive(true);
        UIBaseManager.HideObjDelay(2.0f, goldLight);
    }

    /// <summary>
    /// Pulses both rounds-won counters 0.5 s apart, each scaling to 1.5 and back over 0.6 s.
    /// </summary>
    protected IEnumerator ReportScore()
    {
        int index = 1;
        while (index < 3)
        {
            Image imgBtmPlayer = imgBtmPlayer1;
            if (index == 2)
            {
                imgBtmPlayer = imgBtmPlayer2;
            }
            Image imgBtmWin = imgBtmPlayer.transform.Find("imgBtmWin").GetComponent<Image>();
            Text txtWinCount = imgBtmWin.transform.Find("txtWinCount").GetComponent<Text>();
            Tween twScaleUp = txtWinCount.rectTransform.DOScale(1.5f, 0.3f);
            Tween twScaleDown = txtWinCount.rectTransform.DOScale(1.0f, 0.3f);
            Sequence seq = DOTween.Sequence();
            seq.Append(twScaleUp);
            seq.Append(twScaleDown);
            index = index + 1;
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Ticks 10 times, 0.1 s apart. Ticks 1 to 9 move the winner up and the loser down by one per
    /// tick from the pre-match values, clamped to the maximum and to 0. Tick 10 snaps to the real
    /// totals. For example, 100 against 40 shows 101/39 … 109/31, then the final values. Odd ticks
    /// enlarge the text to 1.2.
    /// </summary>
    protected IEnumerator GiveTrophy()
    {
        yield return null;
        int calCount = 0;
        int curStageWinTrophy = GetCurLevWinTrophy();
        int curStageLoseTrophy = GetCurLevLoseTrophy();
        int totalCount = 10;
        int selfTrophy = GameDataManager.lastTrophy;
        int aiTrophy = GetAiMatch().lastAiTrophy;
        Text txtWinTrophy = winBtmPlayer.transform.Find("btmHead").Find("imgCup").Find("txtCup").GetComponent<Text>();
        Text txtLoseTrophy = loseBtmPlayer.transform.Find("btmHead").Find("imgCup").Find("txtCup").GetComponent<Text>();
        txtWinTrophy.GetComponent<Text>().color = new Color(1.0f, 237.0f / 255.0f, 0.0f, 1.0f);
        txtLoseTrophy.GetComponent<Text>().color = new Color(200.0f/ 255, 0.0f, 0.0f, 1.0f);
        while (true)
        {
            calCount = calCount + 1;
            // A draw never reaches here, so this branch only separates a local win from a local
            // loss.
            if (IsPlayerWin(GetSelf())) // player win
            {
                int curWinTrophy = 0;
                int curLoseTrophy = 0;
                if (calCount == totalCount) //final update
                {
                    curWinTrophy = GameDataManager.GetTotalTrophy();
                    curLoseTrophy = GetAiMatch().aiTrophy;
                }
                else
                {
                    curWinTrophy = selfTrophy + calCount;
                    if (curWinTrophy >= GameDataManager.GetMultiMaxTrophy()) //exceed max
                    {
                        curWinTrophy = GameDataManager.GetMultiMaxTrophy();
                    }
                    curLoseTrophy = aiTrophy - calCount;
                    if (curLoseTrophy < 0) // below min
                    {
                        curLoseTrophy = 0;
                    }
                }
                txtWinTrophy.text = curWinTrophy.ToString();
                txtLoseTrophy.text = curLoseTrophy.ToString();
            }
            else //player lose
            {
                int curWinTrophy = 0;
                int curLoseTrophy = 0;
                if (calCount == totalCount) //final update
                {
                    curLoseTrophy = GameDataManager.GetTotalTrophy();
                    curWinTrophy = GetAiMatch().aiTrophy;
                }
                else
                {
                    curLoseTrophy = selfTrophy - calCount;
                    if (curLoseTrophy < 0) // below 0
                    {
                        curLoseTrophy = 0;
                    }
                    curWinTrophy = aiTrophy + calCount;
                    if (curWinTrophy >= GameDataManager.GetMultiMaxTrophy()) //exceed max
                    {
                        curWinTrophy = GameDataManager.GetMultiMaxTrophy();
                    }
                }
                txtLoseTrophy.text = curLoseTrophy.ToString();
                txtWinTrophy.text = curWinTrophy.ToString();
            }
            if (calCount % 2 == 1)
            {
                txtWinTrophy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                txtLoseTrophy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                txtWinTrophy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                txtLoseTrophy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            if (calCount >= totalCount)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        txtWinTrophy.GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        txtLoseTrophy.GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        txtWinTrophy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        txtLoseTrophy.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Sends 10 coins, 0.1 s apart, along a Bezier from the winner panel's start point to its end
    /// point, using p as both control points. Each coin is destroyed after 1 s. At step k the
    /// winner shows k·2·fee/10 after 0.5 s and the pot shows the rest at once. For example, with
    /// fee 50, step 3 shows 30 and 70, and step 10 lands exactly on 100 and 0.
    /// </summary>
    protected IEnumerator ShowGiveAwardWhenWin()
    {
        yield return null;
        Text txtAward = btmAward.transform.Find("awardObj").Find("txtAward").GetComponent<Text>();
        Vector3 targetPos = txtAward.transform.position;
        int totalAwardCount = 10;
        int awardCount = 0;
        Text txtFee = winBtmPlayer.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        int fee = lastFee;
        float changeInterval = 1.0f;
        while (awardCount < totalAwardCount)
        {
            awardCount = awardCount + 1;

            Vector3 targetPos1 = winBtmPlayer.transform.Find("BezierPoint").Find("end").position;
            BezierMove bezierMove = GetComponent<BezierMove>();
            GameObject imgAGold1 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold1.transform.SetParent(txtAward.transform, false);
            imgAGold1.transform.position = winBtmPlayer.transform.Find("BezierPoint").Find("start").position;
            Vector3 bezierPoint1 = winBtmPlayer.transform.Find("BezierPoint").Find("p").position;
            bezierMove.Move(imgAGold1.transform, imgAGold1.transform.position, bezierPoint1, bezierPoint1, targetPos1, changeInterval);
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, imgAGold1));

            StartCoroutine(ChangFeeAndAward(0.5f, txtFee, awardCount * fee * 2 / totalAwardCount));
            StartCoroutine(ChangFeeAndAward(0.0f, txtAward, 2 * fee - awardCount * fee * 2 / totalAwardCount));

            StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.collectACoin));

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Like the win payout, but coins fly to both panels. Each panel reaches k·fee/10, so with fee
    /// 50 each ends at 50 and the pot at 0.
    /// </summary>
    protected IEnumerator ShowGiveAwardWhenDraw()
    {
        yield return null;
        Text txtAward = btmAward.transform.Find("awardObj").Find("txtAward").GetComponent<Text>();
        Vector3 targetPos = txtAward.transform.position;
        int totalAwardCount = 10;
        int awardCount = 0;
        Text txtFee1 = selfBtmPlayer.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Text txtFee2 = otherBtmPlayer.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        int fee = lastFee;
        float changeInterval = 1.0f;
        while (awardCount < totalAwardCount)
        {
            awardCount = awardCount + 1;

            Vector3 targetPos1 = selfBtmPlayer.transform.Find("BezierPoint").Find("end").position;
            BezierMove bezierMove = GetComponent<BezierMove>();
            GameObject imgAGold1 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold1.transform.SetParent(txtAward.transform, false);
            imgAGold1.transform.position = selfBtmPlayer.transform.Find("BezierPoint").Find("start").position;
            Vector3 bezierPoint1 = selfBtmPlayer.transform.Find("BezierPoint").Find("p").position;
            bezierMove.Move(imgAGold1.transform, imgAGold1.transform.position, bezierPoint1, bezierPoint1, targetPos1, changeInterval);
            StartCoroutine(ChangFeeAndAward(0.5f, txtFee1, awardCount * fee / totalAwardCount));

            Vector3 targetPos2 = otherBtmPlayer.transform.Find("BezierPoint").Find("end").position;
            BezierMove bezierMove2 = GetComponent<BezierMove>();
            GameObject imgAGold2 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold2.transform.SetParent(txtAward.transform, false);
            imgAGold2.transform.position = otherBtmPlayer.transform.Find("BezierPoint").Find("start").position;
            Vector3 bezierPoint2 = otherBtmPlayer.transform.Find("BezierPoint").Find("p").position;
            bezierMove.Move(imgAGold2.transform, imgAGold2.transform.position, bezierPoint2, bezierPoint2, targetPos2, changeInterval);
            StartCoroutine(ChangFeeAndAward(0.5f, txtFee2, awardCount * fee / totalAwardCount));

            StartCoroutine(ChangFeeAndAward(0.0f, txtAward, 2 * fee - awardCount * fee * 2 / totalAwardCount));
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.5f, SoundEvent.collectACoin));

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Writes the value after the delay, formatted by ConvertNumToScientific. Calls with equal
    /// delays land in the order they were started, so the last step's value is the one left
    /// showing.
    /// </summary>
    protected IEnumerator ChangFeeAndAward(float delay, Text text, int value)
    {
        yield return new WaitForSeconds(delay);
        text.text = PublicFunction.ConvertNumToScientific(value);
    }

    /// <summary>
    /// Trophy amounts come from stage data at curLevel + 1, the same stage ChangeAiTrophy uses.
    /// </summary>
    protected virtual int GetCurLevWinTrophy()
    {
        return GameDataManager.GetMultiStageTrophyData(ClassicDataManager.curLevel + 1).winTrophy;
    }

    protected virtual int GetCurLevLoseTrophy()
    {
        return GameDataManager.GetMultiStageTrophyData(ClassicDataManager.curLevel + 1).loseTrophy;
    }

    /// <summary>
    /// Plays the win or lose sound, and no sound on a draw. The banner starts 25 units lower at
    /// double size, then scales to 1 and moves to local Y 0 together over 0.3 s, since Insert at 0
    /// runs the move alongside the scale.
    /// </summary>
    protected IEnumerator ShowResult()
    {
        yield return null;
        if (result == GameResult.win)
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.0f, SoundEvent.classicWin));
        }
        else if (result == GameResult.fail)
        {
            StartCoroutine(MusicManager.PlaySoundWithEvent(0.0f, SoundEvent.classicLose));
        }
        btmResult.gameObject.SetActive(true);
        btmResult.transform.localPosition = btmResult.transform.localPosition + new Vector3(0, -25f, 0);
        btmResult.transform.localScale = new Vector3(2f, 2f, 2f);
        Tween twScale = btmResult.rectTransform.DOScale(1.0f, 0.3f);
        Tween twMoveY = btmResult.rectTransform.DOLocalMoveY(0.0f, 0.3f);
        Sequence seq = DOTween.Sequence();
        seq.Append(twScale);
        seq.Insert(0.0f, twMoveY);
    }

    /// <summary>
    /// Shrinks the pot to zero after the payout. BeginNewGame scales it back up for a rematch.
    /// </summary>
    protected IEnumerator HideAward()
    {
        yield return null;
        Image awardObj = btmAward.transform.Find("awardObj").GetComponent<Image>();
        awardObj.rectTransform.DOScale(0.0f, 0.3f);
    }

    /// <summary>
    /// Creates the chest only when the sequence reaches this step. The chest image sits on the
    /// winner's side: with self at 1, a win uses imgchest1 and a loss imgchest2.
    /// </summary>
    protected IEnumerator ShowChest()
    {
        yield return null;
        int chestType = GeneralChest();
        string strChest = "imgchest";
        if (!IsPlayerWin(GetSelf())) // player lose
        {
            if (GetSelf() == 1)
            {
                strChest =  strChest + "2";
            }
            else
            {
                strChest = strChest + "1";
            }
        }
        else
        {
            if (GetSelf() == 1)
            {
                strChest =  strChest + "1";
            }
            else
            {
                strChest =  strChest + "2";
            }
        }
        imgChest = btmAward.transform.Find(strChest).GetComponent<Image>();
        GameChestData chestData = GameChestDataManager.GetInstance().GetChestData(winChestId);
        imgChest.overrideSprite = Resources.Load(GameChestDataManager.GetInstance().GetChestIconPath(chestData.quality), typeof(Sprite)) as Sprite;
        imgChest.gameObject.SetActive(true);
        CreatePaticleForChest(chestData.quality, imgChest.transform.Find("paticle"));

        imgChest.transform.localScale = new Vector3(0f, 0f, 0f);
        // The chest starts 30 units above its resting Y, rises to 10 above it while scaling in
        // over 0.3 s, then settles back over 0.2 s.
        float step1Y = imgChest.transform.localPosition.y + 10f;
        float step2Y = imgChest.transform.localPosition.y;
        imgChest.transform.localPosition = imgChest.transform.localPosition - new Vector3(0, -30f, 0);
        Tween twScale = imgChest.rectTransform.DOScale(1.0f, 0.3f); 
        Tween twMoveUp = imgChest.rectTransform.DOLocalMoveY(step1Y, 0.3f);
        Tween twMoveDown = imgChest.rectTransform.DOLocalMoveY(step2Y, 0.2f);
        Sequence seq = DOTween.Sequence();
        seq.Append(twScale);
        seq.Insert(0.0f, twMoveUp);
        seq.Append(twMoveDown);

        // The chest guide appears only for a local win and only while it has not been shown yet.
        // It locks Escape until the guide is handled.
        if (IsPlayerWin(GetSelf()) && PopDataManager.GetInstance().isPopChestGuid == 0)
        {
            isGuidLock = true;
            PopChestGuid();
        }

        // A type 1 chest means the slots were full, so the full-slot button pops in after the
        // chest has settled.
        if (chestType == 1)
        {
            Button btnFull = imgChest.transform.Find("btnFull").GetComponent<Button>();
            btnFull.gameObject.SetActive(true);
            btnFull.transform.localScale = new Vector3(0f, 0f, 0f);
            Tween twBtnFull = btnFull.transform.DOScale(1.0f, 0.3f);
            seq.Append(twBtnFull);
        }

    }

    /// <summary>
    /// Clears earlier effects first. Destroy is deferred to the end of the frame, so looping by
    /// index still reaches every child. Only golden, diamonds and platinum chests get a particle,
    /// and any other quality returns with the parent empty.
    /// </summary>
    private void CreatePaticleForChest(ChestQuality qa, Transform parent)
    {
        StringBuilder strParticle = new StringBuilder();
        strParticle.Append("chest/");
        if (parent.childCount != 0)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                GameObject.Destroy(parent.GetChild(i).gameObject);
            }
        }
        if (qa == ChestQuality.golden)
        {
            strParticle.Append("tx_chest_award_golden");
        }
        else if (qa == ChestQuality.diamonds)
        {
            strParticle.Append("tx_chest_award_dimond");
        }
        else if (qa == ChestQuality.platinum)
        {
            strParticle.Append("tx_chest_award_platinum");
        }
        else
        {
            return;
        }
        GameObject par = ResourceManager.CreateParticle(strParticle.ToString());
        par.transform.SetParent(parent, false);
    }

    /// <summary>
    /// Runs the startup initialisation only if the game has not been initialised, in the order the
    /// managers expect, then marks the data as ready and selects classic solo mode.
    /// </summary>
    private void LoadingDataForTest()
    {
        if (!GameDataManager.isGameInit)
        {
            DescManager.GetInstance().Init();
            InitSDK();
            GameDataManager.Init();
            Debug.Log("InitSDK");
            CDManager.InitCD();
            Debug.Log("InitCD");
            MusicManager.InitSoundInfo();
            DailyDataManager.Init();
            AchievementDataManager.init();
            SpriteFrameManager.PreLoadSpriteFrames();
            SpecicalTargetsData.InitData();
            GameDataManager.LoadTrainData();
            PrizeDataManager.InitPrizeData();
            ClassicDataManager.InitClassicData();
            RushDataManager.LoadRushData();
            RobotManager.Init();
            HeadManager.Init();
            RoundDataManager.InitRoundDatas();
            GameDataManager.LoadMultiTrophy();
            RushDataManager.Init();
            ClassicDataManager.Init();
            RoundDataManager.Init();
            LeagueLevDataManager.GetInstance().InitData();
            EquipDataManager.Init();
            GameChestDataManager.GetInstance().Init();
            AdvGiftDataManager.GetInstance().Init();
            LucySpinDataManager.GetInstance().Init();
            GameCourseDataManager.InitGameCourseData();
            GameSDKManager.GetInstance().InitIap();
            PopDataManager.GetInstance().Init();


            Debug.Log("InitRechargeDataList");

            GameSDKManager.s_instance.HideBanner();
            GameDataManager.isGameDataPrepare = true;
            Debug.Log("isGameInit end");

            GameDataManager.gameMode = GameMode.classicsolo;
        }
    }

    private void InitSDK()
    {
        GameSDKManager.GetInstance().Init();
        GameDataManager.ReadLocalTrainData();
        GameSDKManager.s_instance.ShowSplashInterstitial();
    }

    /// <summary>
    /// Resets the screen for the rematch intro. It hides the banner, score, chest and rounds won,
    /// pops the pot back up at 0 and shows each player's fee before PlayGiveFee drains the fees
    /// into the pot.
    /// </summary>
    protected void BeginNewGame()
    {
        btmResult.gameObject.SetActive(false);
        btmScoreResult.SetActive(false);
        if (imgChest != null)
        {
            imgChest.gameObject.SetActive(false);
        }
        imgBtmPlayer1.transform.Find("imgBtmWin").gameObject.SetActive(false);
        imgBtmPlayer2.transform.Find("imgBtmWin").gameObject.SetActive(false);
        Image awardObj = btmAward.transform.Find("awardObj").GetComponent<Image>();
        Text txtAward = awardObj.transform.Find("txtAward").GetComponent<Text>();
        awardObj.gameObject.SetActive(true);
        awardObj.transform.localScale = new Vector3(0f, 0f, 0f);
        awardObj.rectTransform.DOScale(1.0f, 0.3f);
        txtAward.text = "0";
        imgBtmPlayer1.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>().text = GetFee().ToString();
        imgBtmPlayer2.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>().text = GetFee().ToString();

        StartCoroutine(PlayGiveFee(0.3f));
        StartCoroutine(ShowCollectFeeParticle(0.8f));
    }

    /// <summary>
    /// Moves both fees into the pot in 10 steps, 0.1 s apart. Each value lands after 1 s, the
    /// coin's flight time. At step k each fee shows fee − k·fee/10 and the pot k·2·fee/10. For
    /// example, with fee 50, step 4 shows 30 on each panel and 40 in the pot.
    /// </summary>
    protected IEnumerator PlayGiveFee(float delay)
    {
        yield return new WaitForSeconds(delay);
        int count = 0;
        Text txtFee1 = imgBtmPlayer1.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Text txtFee2 = imgBtmPlayer2.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Image imgGold1 = imgBtmPlayer1.transform.Find("imgBtmFee").Find("imgGold").GetComponent<Image>();
        Image imgGold2 = imgBtmPlayer2.transform.Find("imgBtmFee").Find("imgGold").GetComponent<Image>();
        Vector3 startPos1 = txtFee1.transform.position;
        Vector3 startPos2 = txtFee2.transform.position;
        Text txtAward = btmAward.transform.Find("awardObj").Find("txtAward").GetComponent<Text>();
        Vector3 targetPos = txtAward.transform.position;
        txtAward.text = "0";
        int totalCount = 10;
        int fee = GetFee();
        float changeInterval = 1.0f;
        while (count < totalCount)
        {
            count = count + 1;

            Vector3 targetPos1 = transform.Find("bezierPoints").Find("end").position;
            BezierMove bezierMove = GetComponent<BezierMove>();
            GameObject imgAGold1 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold1.transform.SetParent(transform.parent, false);
            imgAGold1.transform.position = imgGold1.transform.position;
            Vector3 bezierPoint1 = transform.Find("bezierPoints").Find("p1").position;
            bezierMove.Move(imgAGold1.transform, imgAGold1.transform.position, bezierPoint1, bezierPoint1, targetPos1, changeInterval);
            StartCoroutine(ChangFeeAndAward(changeInterval, txtFee1, fee - count * fee / totalCount));
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, imgAGold1));

            GameObject imgAGold2 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold2.transform.SetParent(transform.parent, false);
            imgAGold2.transform.position = imgGold2.transform.position;
            Vector3 bezierPoint2 = transform.Find("bezierPoints").Find("p2").position;
            bezierMove.Move(imgAGold2.transform, imgAGold2.transform.position, bezierPoint2, bezierPoint2, targetPos1, changeInterval);
            StartCoroutine(ChangFeeAndAward(changeInterval, txtFee2, fee - count * fee / totalCount));
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, imgAGold2));

            StartCoroutine(ChangFeeAndAward(changeInterval, txtAward, count * fee * 2 / totalCount));
            StartCoroutine(MusicManager.PlaySoundWithEvent(1.0f, SoundEvent.collectACoin));

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Chooses the open-chest border by whether the chest holds good cards, initialises it for the
    /// current stage, and subscribes to its open event.
    /// </summary>
    private void ViewChestBorder()
    {
        GameObject palBorder;
        if(GameChestDataManager.GetInstance().GetGoodCardCount(winChestId) > 0)
        {
           palBorder = UIBaseManager.PushANewBorder("ChestAndCard/ChestOpenNowBorder", transform.parent);
        } else
        {
          palBorder = UIBaseManager.PushANewBorder("ChestAndCard/NormalChestOpenNowBorder", transform.parent);
        }
       
        ChestOpenView chestOpenView = palBorder.GetComponent<ChestOpenView>();
        chestOpenView.Init(winChestId, GetCurStage());
        chestOpenView.openSlotArgs += ShowReceiveChestCallback;
    }

    /// <summary>
    /// Called when the chest is opened from the border. It grants the chest, shows the award panel
    /// and hides the chest image on this screen.
    /// </summary>
    void ShowReceiveChestCallback(object sender, System.EventArgs e)
    {
        GameChestDataManager.GetInstance().GiveAChest(winChestId, GetCurStage());
        GameObject palChestAward = UIBaseManager.PushANewBorder("ChestAndCard/palChestAward", transform.parent, BorderShowMode.appear);
        palChestAward.transform.GetComponent<ChestAwardShow>().Init(winChestId, GetCurStage(), true);
        imgChest.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores clicks for 1.5 s after a click, so only one border opens.
    /// </summary>
    public void ClickBtnOpenChest()
    {
        if (isViewChest)
        {
            return;
        }
        isViewChest = true;
        StartCoroutine(ReleaseViewChest());
        ViewChestBorder();
    }

    private IEnumerator ReleaseViewChest()
    {
        yield return new WaitForSeconds(1.5f);
        isViewChest = false;
    }

    /// <summary>
    /// Only on a win with a gear that has the coin bonus. The effect is a percentage of the fee:
    /// with fee 200 and effect 15, delta is round(200 × 15 × 0.01) = 30. The gold is added,
    /// recorded in the statistics and sent with the "uus" message, and a label flies to the
    /// winner's head.
    /// </summary>
    protected void CheckGoldBonus()
    {
        if(result != GameResult.win)
        {
            return;
        }
        EquipData data = EquipDataManager.GetCurEquipData(EquipType.gear);
        if (data.chrct == EquipCharacteristic.multiCoinBonus)
        {
            int delta = Mathf.RoundToInt(GetFee() * EquipDataManager.GetEquipChrctEffect(data) * 0.01f);
            GameDataManager.ChangeGoldOnline(delta);
            StasticWinnings(delta);
            NetManager.GetInstance().SendMsgToWs("uus", null, null);
            string deltaStr = PublicFunction.ConvertNumToScientific(delta);
            UIBaseManager.CreateFlyToTargetObjNoScale("equipchrct/multiBonus", winBtmHead.transform.Find("imgHead").gameObject, this, deltaStr, UIBaseManager.GetCurCvs().GetUiCvs().transform);
        }
    }

    protected virtual void StasticWinnings(int bonus)
    {
        GameDataManager.SetStaticData(GameStasticsType.classicWinGold, GameDataManager.classicWinGold +  bonus);
    }

    private void CheckEquipBonus()
    {
        CheckGoldBonus();
        CheckDimondBonus();
    }

    /// <summary>
    /// Only on a win with a gear that has the diamond bonus. The rounded effect itself is the
    /// number of diamonds added.
    /// </summary>
    protected void CheckDimondBonus()
    {
        if(result != GameResult.win)
        {
            return;
        }
        EquipData data = EquipDataManager.GetCurEquipData(EquipType.gear);
        if (data.chrct == EquipCharacteristic.multiDimondBonus)
        {
            int delta = Mathf.RoundToInt(EquipDataManager.GetEquipChrctEffect(data));
            GameDataManager.ChangeDiamondOnline(delta);
            string deltaStr = PublicFunction.ConvertNumToScientific(delta);
            UIBaseManager.CreateFlyToTargetObjNoScale("equipchrct/multiDimondBonus", winBtmHead.transform.Find("imgHead").gameObject, this, deltaStr, UIBaseManager.GetCurCvs().GetUiCvs().transform);
            UmengTrack.Track(UmengTrack.TRACK_ID.BonusItem, 5, "diamond", string.Empty, delta, 1);
        }
    }

    /// <summary>
    /// Needs a loss, a nonzero video status and permission from PopDataManager.
    /// </summary>
    private bool CheckFailedEquipPush()
    {
        if(result == GameResult.fail && GameSDKManager.s_instance.CanShowVideo() != 0 && PopDataManager.GetInstance().IsPopFailedEquip())
        {
            UIBaseManager.CheckFailedPushEquip();
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// Shows at most one pop-up and stops at the first check that returns true. When online it
    /// tries season end, rank-up, rating and remove-ads, in that order. The failed-equip push is
    /// checked whether online or not.
    /// </summary>
    protected void CheckPop()
    {
        if (NetManager.GetInstance().CanPlayOnline())
        {
            if (leagueTimer.CheckLeagueSeasonFinish())
            {
                return;
            }
            if (GameEventManager.CheckHasEvent(GameEventType.rankUp, GetComponent<RankUpEvent>()))
            {
                return;
            }
            if(CheckRatePush()) {
                return;
            }
            if(CheckRemoveAdvPop())
            {
                return;
            }
        }
        if(CheckFailedEquipPush())
        {
            return;
        }
    }
    
    /// <summary>
    /// Only after a win, when the rating pop is due, and once the multiplayer count exceeds the
    /// configured threshold. The pop is counted so PopDataManager can limit repeats.
    /// </summary>
    protected bool CheckRatePush()
    {
        if (result == GameResult.win && PopDataManager.GetInstance().IsPopRate() && GameDataManager.GetMultiPlayCount() > GameConfig.failEquipMultiPush)
        {
            UIBaseManager.PushANewBorder("common/RateBorder");
            PopDataManager.GetInstance().AddRatePop();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the guide border for the chest just generated. isGuidLock was already raised in
    /// ShowChest.
    /// </summary>
    private void PopChestGuid()
    {
        GameObject palBorder = UIBaseManager.PushANewBorder("ChestAndCard/ChestOpenGuidBorder", transform.parent);
        ChestOpenGuid chestOpenView = palBorder.GetComponent<ChestOpenGuid>();
        chestOpenView.Init(winChestId, GetCurStage());
    }

    /// <summary>
    /// Offers ad removal only when ads are on, an interstitial was shown on this screen and
    /// PopDataManager allows the pop. It counts the pop and reports it to analytics.
    /// </summary>
    private bool CheckRemoveAdvPop()
    {
        if(GameDataManager.isAdvOn == 1 && isShowInerstistial && PopDataManager.GetInstance().CanPopRmAdv())
        {
            PopDataManager.GetInstance().AddRmAdvPop();
            GameObject palBorder = UIBaseManager.PushANewBorder("shop/IapRemoveAdv");
            IapItemBase base1 = palBorder.transform.Find("body").GetComponent<IapItemBase>();
            base1.InitItem(null, true);
            GameSDKManager.GetInstance().UmengTrack(UmengTrack.TRACK_ID.recommendPop, 0, "RemoveAdv", "pop", 0, 0);
			GameSDKManager.GetInstance().FBLogRecommendPop("RemoveAdv", "pop");
			return true;
        }
        return false;
    }

    /// <summary>
    /// Written by ShowInterstitial. It stays false when no ad was attempted, in which case the
    /// remove-ads pop is skipped.
    /// </summary>
    private bool isShowInerstistial;
}
