/*
 * Runs the matchmaking screen that comes before a classic match. On enable it resets the per-match
 * flags and fills two player panels, the local one from saved player data and the other as a
 * spinning placeholder. It then slides the panels in and starts a search 0.3 s later. The search
 * ends in one of two ways: after a timed wait with a generated opponent (first match, offline, or
 * network failure or timeout), or through the "mcp" web-socket reply, which supplies an opponent
 * from the first leaderboard entry. Both endings deduct the entry fee, fill the opponent panel,
 * animate coins into the award and load the game scene 2.5 s later. The shared flags isMatch and
 * isCanBack control the looping search sound and whether back or escape can cancel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ClassicMatchUi : MonoBehaviour {
    /// <summary>
    /// Panels 1 and 2 match InitPlayerData's index; GetSelf decides which of them is the local
    /// player.
    /// </summary>
    public Image imgBtmPlayer1;
    public Image imgBtmPlayer2;
    public Image btmAward;
    public Image imgVs;
    public Button btnBack;
    public Image imgSearch;
    public Image imgConntry;
    /// <summary>
    /// Each frame ShowSearching rotates this transform around imgSearch's parent and copies its
    /// position onto imgSearch, so the icon orbits.
    /// </summary>
    public Transform refSearch;

    /// <summary>
    /// Set by InitPlayerData to whichever panel is not the local player. The search start and
    /// opponent updates read it, so InitData must run before MatchStartOnline.
    /// </summary>
    private Image imgBtmPlayerMatch;
    public Text txtAward;
    public GameObject tips;

    /// <summary>
    /// The first enable runs StartProc, which also records panel positions; every later enable runs
    /// OnEnableProc.
    /// </summary>
    protected bool isInit = false;
    /// <summary>
    /// Expected to be 1 or 2. With any other value both panels take the opponent branch, and
    /// imgBtmPlayerMatch ends up as panel 2.
    /// </summary>
    int self;
    /// <summary>
    /// True while searching; PlayMatchSound keeps rescheduling itself only while this holds.
    /// </summary>
    bool isMatch = false;
    /// <summary>
    /// Cleared when a match is settled, so escape can no longer cancel after the fee is taken.
    /// </summary>
    protected bool isCanBack = true;
    protected bool isDoAsync = false;
    protected bool canStartGame = false;

    protected Vector3 intBtmPlayerPos1;
    protected Vector3 intBtmPlayerPos2;
    protected Vector3 intBtmAwardPos2;

    /// <summary>
    /// Scene load handle from StartGameAsync; its activation waits on canStartGame.
    /// </summary>
    protected AsyncOperation async = null;

    /// <summary>
    /// OnEnable runs every time the object is activated, so the same screen instance is reused
    /// across matches.
    /// </summary>
    void OnEnable(){
        if (!isInit) {
            StartProc ();
        
		}else{
			OnEnableProc ();
		}
    }

    /// <summary>
    /// Stores world positions, and only on the first enable.
    /// </summary>
    protected void RecordInitPos() {
        intBtmPlayerPos1 = imgBtmPlayer1.transform.position;
        intBtmPlayerPos2 = imgBtmPlayer2.transform.position;
        intBtmAwardPos2 = btmAward.transform.position;
    }

    /// <summary>
    /// InitData must precede MatchStartOnline because the search reads imgBtmPlayerMatch, which
    /// InitData assigns.
    /// </summary>
    protected virtual void StartProc() {
        UIBaseManager.UiInit();
        InitData();
        RecordInitPos();
        StartFly();
        StartCoroutine(MatchStartOnline());

        isInit = true;
    }

    /// <summary>
    /// Panels start 300 units left and right and the award 600 below, then tween to local 0 over
    /// 0.3 s while the VS image scales from 0 to 1. MatchStartOnline's 0.3 s wait lets this finish
    /// before the search icons appear.
    /// </summary>
    protected void StartFly() {
        imgBtmPlayer1.transform.localPosition = new Vector3(-300f, 0, 0f);
        imgBtmPlayer2.transform.localPosition = new Vector3(300f, 0, 0f);
        btmAward.transform.localPosition = new Vector3(0, -600f, 0f);
        imgBtmPlayer1.rectTransform.DOLocalMoveX(0, 0.3f);
        imgBtmPlayer2.rectTransform.DOLocalMoveX(0, 0.3f);
        btmAward.rectTransform.DOLocalMoveY(0, 0.3f);
        imgVs.transform.localScale = new Vector3(0f, 0f, 0f);
        imgVs.rectTransform.DOScale(1, 0.3f);
        imgSearch.gameObject.SetActive(false);
        imgConntry.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same sequence as StartProc, but it keeps the positions recorded on the first enable.
    /// </summary>
    protected virtual void OnEnableProc() {
        UIBaseManager.UiInit();
        InitData();
        StartFly();
        StartCoroutine(MatchStartOnline());
    }
    protected virtual int GetSelf() {
        return ClassicDataManager.GetCurClassicData().self;
    }

    protected virtual int GetFee() {
        return ClassicDataManager.GetCurClassicData().fee;
    }

    /// <summary>
    /// Resets every match flag so a re-enabled screen does not carry a finished match's state, then
    /// rebuilds both panels.
    /// </summary>
    void InitData() {
        isCanBack = true;
        isMatch = false;
        isDoAsync = false;
        canStartGame = false;
        GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false;
        self = GetSelf();
        
        SetAward();
        for (int i = 1; i <= 2; ++i) {
            InitPlayerData(i);
        }
    }
    /// <summary>
    /// Both players pay the fee, so the award is twice the fee: a fee of 500 shows 1000.
    /// </summary>
    protected virtual void SetAward() {
        txtAward.text = PublicFunction.ConvertNumToScientific(ClassicDataManager.GetCurClassicData().fee * 2);
    }
    /// <summary>
    /// Any index other than 2 fills panel 1. Children are looked up by name, so renaming them in
    /// the prefab breaks this method.
    /// </summary>
    protected void InitPlayerData(int index) {
        Image imgBtmPlayer = imgBtmPlayer1;
        if (index == 2) {
            imgBtmPlayer = imgBtmPlayer2;
        }
        Image btmHead = imgBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
        Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        Image imgBtmFee = imgBtmPlayer.transform.Find("imgBtmFee").GetComponent<Image>();
        Text txtFee = imgBtmFee.transform.Find("txtFee").GetComponent<Text>();
        txtFee.text = PublicFunction.ConvertNumToScientific(GetFee());
        Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
        Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();
        string name = string.Empty;
        if (self == index) {
            palMatch.gameObject.SetActive(false);
            imgHead.gameObject.SetActive(true);
            Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
            txtCup.text = GameDataManager.GetTotalTrophy().ToString();
            UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgCountry);
            // With the head flag off, the local head sprite is used. With it on, the downloaded
            // head is used only when logged in; otherwise the image is left as it was.
            if (!GameConfig.isUseGoogleHead) {
                UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead);
            }
            name = GameDataManager.GetPlayerName();
            if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameConfig.isUseGoogleHead) {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead);
            }
            txtName.text = name;
        } else {
            imgHead.gameObject.SetActive(false);
            palMatch.gameObject.SetActive(true);
            imgBtmPlayerMatch = imgBtmPlayer;
            name = "????";
            txtName.text = DescManager.GetInstance().GetSearchPlayerDesc();
            Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
            txtCup.text = "???";
            
        }
    }

    /// <summary>
    /// Rotates at 180 degrees per second, clockwise because the angle is negative, and never exits
    /// by itself. It is started by name so that StopCoroutine("ShowSearching") can end it.
    /// </summary>
    IEnumerator ShowSearching() {
        float lastTime = 0;
        float angleSpeed = 180;
        while (true) {
            lastTime += Time.deltaTime;
            refSearch.transform.RotateAround(imgSearch.transform.parent.position, Vector3.forward, -angleSpeed * Time.deltaTime);
            imgSearch.transform.position = refSearch.position;
            yield return null;
        }
    }

    /// <summary>
    /// A forced first match waits a fixed 1.5 s; otherwise the float overload gives a wait from 2
    /// to 7.5 s.
    /// </summary>
    protected virtual float GetMatchTime() {
        if (IsMatchForce()) {
            return 1.5f;
        } else {
            float timeMatch = Random.Range(2f, 7.5f);
            return timeMatch;
        }
    }


    protected void ShowOrBanBack(){
        if (IsMatchForce()) {
            btnBack.gameObject.SetActive(false);
        } else {
            btnBack.gameObject.SetActive(true);
        }
    }

    IEnumerator StartMatchDelay() {
        yield return new WaitForSeconds(0.3f);
        GetAiMatch().isSameOppent = false;
        float timeMatch = GetMatchTime();


        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchBegin);
        imgSearch.gameObject.SetActive(true);
        imgConntry.gameObject.SetActive(true);
        StartCoroutine("ShowSearching");
        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        palMatch.GetComponent<CircularRolling>().StartRolling(12);
        isMatch = true;
        StartCoroutine(PlayMatchSound());
        StartCoroutine(StopMatchDelay(timeMatch));
        ShowOrBanBack();

        GameSDKManager.s_instance.SetRivalHeadTexture(null);
        GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false;
        // The integer overload excludes its upper bound, so this is 0, 1 or 2 and the branch runs
        // one time in three.
        int matchAiOrGooglePlayer = Random.Range(0, 3);
        if (matchAiOrGooglePlayer == 0) {
            int index = 0;
            GameSDKManager.s_instance.BeginMatchOneOppentProc(this, index);
        }

    }
    /// <summary>
    /// Shows one randomly chosen tip child and hides the rest, and does nothing until the game is
    /// initialised. The integer upper bound is exclusive, so every child can be picked.
    /// </summary>
    protected void ShowTips() {
        if (GameDataManager.isGameInit) {
            int index = UnityEngine.Random.Range(0, tips.transform.childCount);
            for (int i = 0; i < tips.transform.childCount; ++i) {
                if (i == index) {
                    tips.transform.GetChild(i).gameObject.SetActive(true);
                } else {
                    tips.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Each call plays once and then starts a fresh copy 0.2 s later, so the sound repeats until
    /// isMatch turns false.
    /// </summary>
    IEnumerator PlayMatchSound(float delay=0f) {
        yield return new WaitForSeconds(delay);
        if (isMatch) {
            MusicManager.PlaySoundWithEvent(SoundEvent.classicMatching);
            StartCoroutine(PlayMatchSound(0.2f));
        }
    }

    /// <summary>
    /// Settles a match without a server opponent. isCanBack and isMatch are cleared first so escape
    /// and the sound loop stop before the fee is deducted. The trophy snapshot and AI resets come
    /// before UpdateOpponentInfo, which generates the opponent's trophies and identity.
    /// </summary>
    IEnumerator StopMatchDelay(float delay) {
        yield return new WaitForSeconds(delay);
        isCanBack = false;
        isMatch = false;
        
        
        btnBack.gameObject.SetActive(false);

		if(GameDataManager.IsShowNative()){
			GameSDKManager.s_instance.HideBanner();
		}

        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchFinish);
        StopCoroutine("ShowSearching");
        imgSearch.gameObject.SetActive(false);
        imgConntry.gameObject.SetActive(false);
        GameDataManager.ChangeGoldOnline(-GetFee());
        GetAiMatch().ResetAiGameData();
        EquipDataManager.GeneralEquipsForAi();
        GameDataManager.lastTrophy = GameDataManager.GetTotalTrophy();
        UpdateOpponentInfo();
        imgVs.transform.Find("fire").gameObject.SetActive(true);
        UIBaseManager.RemoveCurUI();
        StartCoroutine(ShowGiveFee());
        StartCoroutine(ShowCollectFeeParticle(0.5f));
        StartCoroutine(StartGameDelay(2.5f));

        // The fee is an int, so Floor leaves it unchanged and the tracked value is fee/100 as a
        // float: a fee of 250 logs 2.5.
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem,1,"play_multigame", string.Empty,Mathf.Floor(GetFee())/100,0);
        GameSDKManager.GetInstance().FBLogBuyItem("play_multigame", "coin", GetFee());
    }

    /// <summary>
    /// Ten rounds, 0.1 s apart, each send one coin from each fee label along a curve to BezierEnd
    /// over 1 s. Both control points are the same, so the two sides arc symmetrically. Integer math
    /// sets each fee label after 1 s to fee - count*fee/10 and the award after 0.5 s to
    /// count*fee*2/10. With a fee of 500 and count 3, the labels show 350 and the award 300. At
    /// count 10 the labels reach 0 and the award exactly twice the fee.
    /// </summary>
    protected IEnumerator ShowGiveFee() {
        int count = 0;
        Text txtFee1 = imgBtmPlayer1.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Text txtFee2 = imgBtmPlayer2.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Vector3 startPos1 = txtFee1.transform.position;
        Vector3 startPos2 = txtFee2.transform.position;
        Vector3 targetPos = txtAward.transform.position;
        // Resets the award label so it counts up from zero instead of starting at the full amount
        // SetAward showed.
        txtAward.text = "0";
        int fee = GetFee();
        float changeInterval = 1;
        while (count < 10) {
            ++count;
            Vector3 targetPos1 = transform.Find("BezierEnd").position;
            BezierMove bezierMove = GetComponent<BezierMove>();
            GameObject imgAGold1 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold1.transform.SetParent(txtFee1.transform, false);
            imgAGold1.transform.localPosition = new Vector3(0, 0, 0);
            Vector3 bezierPoint1 = transform.Find("BezierP1").position;
            bezierMove.Move(imgAGold1.transform, imgAGold1.transform.position, bezierPoint1, bezierPoint1, targetPos1, changeInterval);
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, imgAGold1));
            StartCoroutine(ChangFeeAndAward(changeInterval, txtFee1, fee - count * fee / 10));


            GameObject go = ResourceManager.CreateUiObj("imgAGold");
            go.transform.SetParent(txtFee2.transform, false);
            go.transform.localPosition = new Vector3(0, 0, 0);
            Vector3 bezierPoint2 = transform.Find("BezierP2").position;
            bezierMove.Move(go.transform, go.transform.position, bezierPoint2, bezierPoint2, targetPos1, changeInterval);
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, go));
            StartCoroutine(ChangFeeAndAward(changeInterval, txtFee2, fee - count * fee / 10));
            StartCoroutine(ChangFeeAndAward(0.5f, txtAward, count * fee * 2 / 10));
            StartCoroutine(MusicManager.PlaySoundWithEvent(changeInterval, SoundEvent.collectACoin));
            yield return new WaitForSeconds(0.1f);
        }
    }



    /// <summary>
    /// Lights the award glow after the delay, and HideObjDelay turns it off 2 s later.
    /// </summary>
    protected IEnumerator ShowCollectFeeParticle(float delay) {
        yield return new WaitForSeconds(delay);
        GameObject goldLight = btmAward.transform.Find("imgBtmAward").Find("goldLight").gameObject;
        goldLight.SetActive(true);
        UIBaseManager.HideObjDelay(2.0f, goldLight);
    }

    /// <summary>
    /// Delays one label update so it lands when the matching coin arrives.
    /// </summary>
    protected IEnumerator ChangFeeAndAward(float delay, Text text, int value) {
        yield return new WaitForSeconds(delay);
        text.text = PublicFunction.ConvertNumToScientific(value);
        string s = value.ToString();
    }

    /// <summary>
    /// Converts the zero-based level to the one-based stage passed to robot generation.
    /// </summary>
    protected virtual int GetCurStage() {
        return ClassicDataManager.curLevel+1;
    }

    /// <summary>
    /// Builds the opponent panel after a non-server match. The trophies always come from
    /// CalOppentTrophy. If the SDK flagged a found opponent, the identity comes from the first
    /// leaderboard name. Otherwise a coin flip chooses a robot from a generated id or a configured
    /// robot for RushDataManager.curLevel, and only this branch calls EndProc.
    /// </summary>
    void UpdateOpponentInfo() {
        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        palMatch.GetComponent<CircularRolling>().StopRolling();
        palMatch.gameObject.SetActive(false);
        Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
        imgHead.gameObject.SetActive(true);
		imgHead.transform.Find("tx_dz_pp").gameObject.SetActive(true);
		Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
        GetAiMatch().aiTrophy = CalOppentTrophy();
        Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
        txtCup.text = GetAiMatch().aiTrophy.ToString();
        Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();
        if (GameSDKManager.s_instance.platformSdkFactory.isFindOpponent) {
            // Indexing element 0 requires the leaderboard list to be non-empty here.
            RobotManager.GeneralGoogleRobotInfo(GameSDKManager.s_instance.GetGameLBList()[0].name, GetCurStage());
            txtName.text = RobotManager.curRobot.name;
            if (GameConfig.isUseGoogleHead) {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead);
            }
            UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
        } else {
            if (Random.Range(0, 2) == 0) {
                GameDataManager.GeneralOtherId();
                RobotManager.GeneralGoogleRobotInfo(GameDataManager.otherShowUserId, GetCurStage());
            } else {
                RobotManager.GeneralConfRobotInfo(RushDataManager.curLevel);

            }
            txtName.text = RobotManager.curRobot.name;
            
            UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
            GameSDKManager.s_instance.platformSdkFactory.EndProc();
        }
        // With the head flag off the robot's head sprite is used; with it on, the oppentHead
        // texture was set above or by MatchOppentSuccessCallback.
        if (!GameConfig.isUseGoogleHead) {
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
        }
        

    }

    protected virtual GameDentargBase GetAiMatch() {
        return ClassicDentargMatch.GetInstance();
    }
    /// <summary>
    /// Offsets the player's level by how the AI level compares with the player's average. Stronger:
    /// +1 to +5. Equal: -2 to +4. Weaker: -6 to -1. The result is clamped to 1..999, so level 3
    /// with a -6 roll gives 1.
    /// </summary>
    protected int CalOppentLev() {
        int result = 1;
        int aiLev = GetAiMatch().GetAiLev();
        int playAvgLev = GetAiMatch().CalPlayAvgLev(ClassicDataManager.curLevel);
        if (aiLev > playAvgLev) {
            result = GameDataManager.lev + UnityEngine.Random.Range(1, 6);
        } else if (aiLev == playAvgLev) {
            result = GameDataManager.lev + UnityEngine.Random.Range(-2, 5);
        } else {
            result = GameDataManager.lev + UnityEngine.Random.Range(-6, 0);
        }
        if (result < 1) {
            result = 1;
        } else if (result > 999) {
            result = 999;
        }
        return result;
    }

    /// <summary>
    /// Offsets the player's trophies by a random amount whose range depends on the trophy count and
    /// the AI's relative strength. At 200 trophies or fewer, a stronger AI gives -30..-1 one time
    /// in three and 0..60 otherwise; an equal one gives -50..49; a weaker one gives 0..50 one time
    /// in three and -80..-1 otherwise. Above 200 the ranges widen, for example -400..-1 for the
    /// common weaker case.
    /// </summary>
    protected int CalOppentTrophy() {
        int result = 1;
        int playTrophy = GameDataManager.GetTotalTrophy();
        int aiLev = GetAiMatch().GetAiLev();
        int playAvgLev = GetAiMatch().CalPlayAvgLev(ClassicDataManager.curLevel);
        if (playTrophy <= 200) {
            if (aiLev > playAvgLev) {
                if (UnityEngine.Random.Range(0, 3) == 0) {
                    result = playTrophy + UnityEngine.Random.Range(-30, 0);
                } else {
                    // 200 + 60 - 200 + 1 is 61, and the upper bound is exclusive, so the offset is
                    // 0 to 60.
                    result = playTrophy + UnityEngine.Random.Range(0, 200 + 60 - 200 + 1);
                }
            } else if (aiLev == playAvgLev) {
                result = playTrophy + UnityEngine.Random.Range(-50, 50);
            } else {
                if (UnityEngine.Random.Range(0, 3) == 0) {
                    result = playTrophy + UnityEngine.Random.Range(0, 51);
                } else {
                    result = playTrophy + UnityEngine.Random.Range(-80, 0);
                }
            }
        } else {
            if (aiLev > playAvgLev) {
                if (UnityEngine.Random.Range(0, 3) == 0) {
                    result = playTrophy + UnityEngine.Random.Range(-100, 0);
                } else {
                    result = playTrophy + UnityEngine.Random.Range(0, 300);
                }
            } else if (aiLev == playAvgLev) {
                result = playTrophy + UnityEngine.Random.Range(-200, 200 + 1);
            } else {
                if (UnityEngine.Random.Range(0, 3) == 0) {
                    result = playTrophy + UnityEngine.Random.Range(0, 200);
                } else {
                    result = playTrophy + UnityEngine.Random.Range(-400, 0);
                }
            }
        }
        // A result below 1 becomes 0..29, which can be 0. A result over the maximum becomes the
        // maximum minus 0..799. Example: 100 trophies with a weaker AI and a -80 roll gives 20,
        // which is kept.
        if (result < 1) {

            result = UnityEngine.Random.Range(0, 30);
        }else if(result > GameDataManager.GetMultiMaxTrophy()) {
            result = GameDataManager.GetMultiMaxTrophy()- UnityEngine.Random.Range(0, 800);
        }
        return result;
    }

    /// <summary>
    /// The 2.5 s delay matches the coin animation: ten rounds at 0.1 s plus a 1 s flight each.
    /// </summary>
    IEnumerator StartGameDelay(float delay) {
        yield return new WaitForSeconds(delay);
        StartCoroutine(SceneOperator.loadScene());
    }

    /// <summary>
    /// Sets the flag StartGameAsync polls, holding back activation of the preloaded scene for 2.5
    /// s.
    /// </summary>
    protected IEnumerator NoticeGameStart() {
        yield return new WaitForSeconds(2.5f);
        canStartGame = true;
    }

    /// <summary>
    /// isDoAsync stops a second load from starting. The loop polls every frame and, once
    /// canStartGame is true and loading is not done, allows activation and waits on the operation.
    /// </summary>
    protected IEnumerator StartGameAsync() {
        if (!isDoAsync) {
            isDoAsync = true;
            async = SceneOperator.loadSceneAndWait();
            while (true) {
                if (!async.isDone && canStartGame) {
                    async.allowSceneActivation = true;
                    yield return async;
                } else {
                    yield return null;
                }
            }
        }
    }

    void Update() {
        UpdateProc();
    }

    /// <summary>
    /// Escape cancels the pending "mcp" request before leaving, so a late reply does not settle a
    /// match for a closed screen.
    /// </summary>
    protected void UpdateProc() {
        if (IsCanCancleMactch()) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                NetManager.GetInstance().CancelWsMsg("mcp");
                UIBaseManager.EspaseProc();
            }
            
        }
    }

    /// <summary>
    /// A player with no classic matches played always gets a forced match: 1.5 s search, no back
    /// button, no network request.
    /// </summary>
    protected virtual bool IsMatchForce() {
        if (GameDataManager.classicPlayCount == 0) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Unlike the escape path, this does not check IsCanCancleMactch; ShowOrBanBack and the match
    /// endings hide the button instead.
    /// </summary>
    public void ClickBtnBack() {
        NetManager.GetInstance().CancelWsMsg("mcp");
        UIBaseManager.EspaseProc();
    }

    /// <summary>
    /// Waits one frame, then tweens panel 1 right by its own width and panel 2 left by its width
    /// over 0.3 s with OutBack easing.
    /// </summary>
    IEnumerator PlayerFlyOut() {
        yield return null;
        Vector3 posBtmPlayer1 = imgBtmPlayer1.transform.localPosition;
        posBtmPlayer1.x+= imgBtmPlayer1.rectTransform.rect.width;
        UIBaseManager.FlyOut(imgBtmPlayer1.gameObject, posBtmPlayer1, 0.3f, DG.Tweening.Ease.OutBack);
        Vector3 posBtmPlayer2 = imgBtmPlayer2.transform.localPosition;
        posBtmPlayer2.x -= imgBtmPlayer2.rectTransform.rect.width;
        UIBaseManager.FlyOut(imgBtmPlayer2.gameObject, posBtmPlayer2, 0.3f, DG.Tweening.Ease.OutBack);
    }

    /// <summary>
    /// Downloads the first leaderboard entry's head into the oppentHead slot, which
    /// RefreshGoogleHeadImage later reads.
    /// </summary>
    public void MatchOppentSuccessCallback() {
        string url = GameSDKManager.s_instance.GetGameLBList()[0].headUri;
        UIBaseManager.DownloadTexture(url, TextrueIndex.oppentHead,this);
    }

    protected bool IsCanCancleMactch() {
        if (IsMatchForce()) {
            return false;
        }
        if (!isCanBack) {
            return false;
        }
        return true;
    }

    #region 联网匹配对手
    /// <summary>
    /// Runs 0.3 s after enable so the fly-in finishes first. The three branches are checked in
    /// order: a forced first match wins even when online, then offline, then a network search.
    /// </summary>
    protected IEnumerator MatchStartOnline() {
        yield return new WaitForSeconds(0.3f);
        GetAiMatch().isSameOppent = false;
        isMatch = true;
        GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false;
        GetAiMatch().ResetAiPrepareData();
        MatchPrepaer();
        if (IsMatchForce()) {
            MatchWhenFirst();
        } else if (!GameConfig.isOnline) {
            MatchOffline();
        } else {
            // Both arguments are ints, so the wait is a whole number from 6 to 12 seconds.
            float matchWaitTime = Random.Range(6, 13);
            // Either callback ends the search: a reply goes to MatchOnlineFinish, and no reply
            // within the wait goes to MatchOnlineTimeOut.
            NetManager.GetInstance().SendMsgToWs("mcp", MatchOnlineFinish, MatchOnlineTimeOut, matchWaitTime, 0);
        }
    }

    /// <summary>
    /// Starts the searching visuals, spinner and sound loop, and clears any rival head left from an
    /// earlier match so a stale picture is not shown.
    /// </summary>
    void MatchPrepaer() {
        float timeMatch = GetMatchTime();
        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchBegin);
        imgSearch.gameObject.SetActive(true);
        imgConntry.gameObject.SetActive(true);
        StartCoroutine("ShowSearching");
        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        palMatch.GetComponent<CircularRolling>().StartRolling(12);
        StartCoroutine(PlayMatchSound());
        ShowOrBanBack();
        GameSDKManager.s_instance.SetRivalHeadTexture(null);
    }
    void MatchWhenFirst() {
        StartCoroutine(StopMatchDelay(GetMatchTime()));
    }

    void MatchOffline() {
        StartCoroutine(StopMatchDelay(GetMatchTime()));
    }

    /// <summary>
    /// Any code other than success falls back to StopMatchDelay with no delay, so the player still
    /// gets a generated opponent at once.
    /// </summary>
    void MatchOnlineFinish(NetAckData netSeqData) {
        if (netSeqData.code == ServerRetCode.success) {
            MatchOnlineSuccess();
        } else {
            Debug.Log("match failed!");
            StartCoroutine(StopMatchDelay(0));
        }
    }

    void MatchOnlineSuccess() {
        MatchFinish();
        ShowMatchFinish();
    }

    
    /// <summary>
    /// A timeout settles the match the same way as a failed reply.
    /// </summary>
    void MatchOnlineTimeOut() {
        Debug.Log("match timeout!");
        StartCoroutine(StopMatchDelay(0));
    }

    /// <summary>
    /// Takes the opponent's trophies, name, country and head from the first leaderboard entry. It
    /// must run before ShowMatchFinish, whose panel update reads RobotManager.curRobot and
    /// aiTrophy.
    /// </summary>
    void MatchFinish() {
        isCanBack = false;
        isMatch = false;

        GameDataManager.ChangeGoldOnline(-GetFee());
        GetAiMatch().ResetAiData();
        GameDataManager.lastTrophy = GameDataManager.GetTotalTrophy();
        GetAiMatch().ResetAiGameData();
        GetAiMatch().aiTrophy = GameSDKManager.s_instance.GetGameLBList()[0].trophies;
        RobotManager.SetRobotInfo(GameSDKManager.s_instance.GetGameLBList()[0].name, GameSDKManager.s_instance.GetGameLBList()[0].country, GameSDKManager.s_instance.GetGameLBList()[0].head);

        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "play_multigame", string.Empty,  Mathf.Floor(GetFee()) / 100, 0);
        GameSDKManager.GetInstance().FBLogBuyItem("play_multigame", "coin", GetFee());
    }
    /// <summary>
    /// Repeats StopMatchDelay's closing UI steps but fills the panel from the server opponent
    /// instead of generating one.
    /// </summary>
    void ShowMatchFinish() {

        btnBack.gameObject.SetActive(false);
        if (GameDataManager.IsShowNative()) {
            GameSDKManager.s_instance.HideBanner();
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchFinish);
        StopCoroutine("ShowSearching");
        imgSearch.gameObject.SetActive(false);
        imgConntry.gameObject.SetActive(false);
        imgVs.transform.Find("fire").gameObject.SetActive(true);
        UpdateOpponentOnline();
        UIBaseManager.RemoveCurUI();
        StartCoroutine(ShowGiveFee());
        StartCoroutine(ShowCollectFeeParticle(0.5f));
        StartCoroutine(StartGameDelay(2.5f));
    }

    /// <summary>
    /// Same panel steps as UpdateOpponentInfo, but it only displays the data MatchFinish already
    /// stored and does not call CalOppentTrophy or create a robot.
    /// </summary>
    void UpdateOpponentOnline() {
        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        palMatch.GetComponent<CircularRolling>().StopRolling();
        palMatch.gameObject.SetActive(false);
        Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
        imgHead.gameObject.SetActive(true);
        imgHead.transform.Find("tx_dz_pp").gameObject.SetActive(true);
        Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
        
        Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
        txtCup.text = GetAiMatch().aiTrophy.ToString();
        Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();
        txtName.text = RobotManager.curRobot.name;
        if (GameConfig.isUseGoogleHead) {
            UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead);
        }
        UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
        if (!GameConfig.isUseGoogleHead) {
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
        }
        
    }
    #endregion



}
