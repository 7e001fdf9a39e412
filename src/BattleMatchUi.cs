/*
 * Runs the versus screen shown while an opponent is being found, from the panel fly-in to the
 * scene load. Each enable resets state in InitData, plays the StartFly intro and starts
 * MatchStartOnline. That coroutine ends in one of two ways. The first round, offline play, a
 * failed server reply or a timeout all run StopMatchDelay, which makes up a local opponent. A
 * server success runs MatchFinish and then ShowMatchFinish, which take the opponent from the first
 * leaderboard entry. Both paths charge the entry fee, animate coins into the prize, and load the
 * game scene after 2.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class BattleMatchUi : MonoBehaviour
{
    public Image imgBtmPlayer1;
    public Image imgBtmPlayer2;
    public Image btmAward;
    public Image imgVs;
    public Image imgSearch;
    public Transform refSearch;
    public Button btnBack;
    public Image imgContry;
    /// <summary>
    /// Opponent panel (the one that is not self), set in InitPlayerData. MatchPrepaer,
    /// StartMatchDelay and both opponent update methods read it, so InitData must run before any of
    /// them.
    /// </summary>
    Image imgBtmPlayerMatch;
    public Text txtAward;
    public GameObject tips;

    /// <summary>
    /// Which panel (1 or 2) belongs to the local player; InitPlayerData compares each index against
    /// it.
    /// </summary>
    int self;
    /// <summary>
    /// While true, PlayMatchSound keeps scheduling itself every 0.2 seconds; setting it false ends
    /// that loop on the next tick.
    /// </summary>
    bool isMatch;
    //1.可以点击返回
    //2.ai匹配成功
    //3.玩家匹配成功
    bool isCanBack = true;
    // 免费对战或者练习情况下，都是点击匹配的，不能退出
    // 这样是为了防止没有网络的时候，不走AI而不能进入游戏

    protected bool isInit;
    /// <summary>
    /// Guards StartGameAsync so the scene load is started only once per match.
    /// </summary>
    protected bool isDoAsync;
    /// <summary>
    /// Set by NoticeGameStart after 2.5 seconds; StartGameAsync waits for it before letting the
    /// loaded scene activate.
    /// </summary>
    protected bool canStartGame;

    /// <summary>
    /// Editor-placed positions of the panels, captured once in StartProc so that StartFly can put
    /// the panels back there before each fly-in.
    /// </summary>
    protected Vector3 intBtmPlayerPos1;
    protected Vector3 intBtmPlayerPos2;
    protected Vector3 intBtmAwardPos2;

    /// <summary>
    /// The first enable does the one-time setup; later enables (the screen reused for another
    /// match) skip capturing positions, because the panels may have moved by then.
    /// </summary>
    void OnEnable()
    {
        if(!isInit)
        {
            StartProc();

        }
        else
        {
            OnEnableProc();
        }
    }

    /// <summary>
    /// Tweens run from the captured positions, so the panels must be reset first; otherwise a
    /// second match would start the tween from wherever the last one left them.
    /// </summary>
    protected void StartFly()
    {
        imgBtmPlayer1.transform.position = intBtmPlayerPos1;
        imgBtmPlayer2.transform.position = intBtmPlayerPos2;
        btmAward.transform.position = intBtmAwardPos2;

        // Player panels slide along local X and the prize along local Y to 0 over 0.3 seconds.
        // StartMatchDelay waits the same 0.3 seconds for this fly-in.
        imgBtmPlayer1.rectTransform.DOLocalMoveX(0, 0.3f);
        imgBtmPlayer2.rectTransform.DOLocalMoveX(0, 0.3f);
        btmAward.rectTransform.DOLocalMoveY(0, 0.3f);

        // The VS mark pops from zero scale to full size over the same 0.3 seconds.
        imgVs.transform.localScale = new Vector3(0, 0, 0);
        imgVs.transform.DOScale(1, 0.3f);

        imgSearch.gameObject.SetActive(false);
        imgContry.gameObject.SetActive(false);
    }
    /// <summary>
    /// Must capture the start positions before StartFly, which both uses them and begins moving the
    /// panels.
    /// </summary>
    protected virtual void StartProc()
    {

        UIBaseManager.UiInit();
        InitData();
        intBtmPlayerPos1 = imgBtmPlayer1.transform.position;
        intBtmPlayerPos2 = imgBtmPlayer2.transform.position;
        intBtmAwardPos2 = btmAward.transform.position;
        StartFly();
        StartCoroutine(MatchStartOnline());

        isInit = true;
    }

    /// <summary>
    /// Same sequence as StartProc, but the stored start positions are reused.
    /// </summary>
    protected virtual void OnEnableProc()
    {
        UIBaseManager.UiInit();
        InitData();
        StartFly();
        StartCoroutine(MatchStartOnline());
    }

    protected virtual int GetSelf()
    {
        return RoundDataManager.GetCurRoundData().self;
    }
 
    protected virtual int GetFee()
    {
        return RoundDataManager.GetCurRoundData().fee;
    }
    /// <summary>
    /// Clears every per-match flag so a reused screen does not carry over the back lock, the search
    /// sound loop or the async-load guard from the last match.
    /// </summary>
    void InitData()
    {
        isCanBack = true;
        isMatch = false;
        isDoAsync = false;
        canStartGame = false;

        // Marks that no real opponent has been found yet; UpdateOpponentInfo picks a generated
        // opponent when this stays false.
        GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false;
        self = GetSelf();
        SetAward();
        for(int i = 1;i <= 2; ++i)
        {
            InitPlayerData(i);
        }
    }

    /// <summary>
    /// Shows the pot as both entry fees, e.g. fee 500 gives 1000.
    /// </summary>
    protected virtual void SetAward()
    {
        txtAward.text = PublicFunction.ConvertNumToScientific(RoundDataManager.GetCurRoundData().fee * 2);
    }

    /// <summary>
    /// Fills one panel's child widgets, found by name under btmHead. The self panel shows the local
    /// player's data; the other panel becomes the search placeholder and is remembered in
    /// imgBtmPlayerMatch.
    /// </summary>
    protected void InitPlayerData(int index)
    {
        Image imgBtmPlayer = imgBtmPlayer1;
        if (index == 2)
        {
            imgBtmPlayer = imgBtmPlayer2;
        }
        Image btmHead = imgBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
        Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        Image imgBtmFee = imgBtmPlayer.transform.Find("imgBtmFee").GetComponent<Image>();
        Text txtFee = imgBtmFee.transform.Find("txtFee").GetComponent<Text>();
        txtFee.text = PublicFunction.ConvertNumToScientific(GetFee());//显示入场费

        Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
        Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();

        string tempName = string.Empty;
        // If self is neither 1 nor 2, both panels take the opponent branch, and panel 2 ends up in
        // imgBtmPlayerMatch.
        if (self == index)
        {
            // 自己 配置当前匹配信息
            palMatch.gameObject.SetActive(false);
            imgHead.gameObject.SetActive(true);

            //刷新杯杯数量
            Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
            txtCup.text = GameDataManager.GetTotalTrophy().ToString();

            //刷新头像和国家图标
            UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgCountry);
            if (GameConfig.isUseGoogleHead == false)
            {
                //确保选择了头像，会刷新匹配头像
                UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead);
            }
            tempName = GameDataManager.GetPlayerName();
            // Runs after the local head refresh above, so a signed-in player using the Google head
            // gets that image instead.
            if(GameSDKManager.s_instance.GetGoogleLoginStatus() == true&&GameConfig.isUseGoogleHead==true)
            {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead);
            }
            
            
            
        }
        else
        {
            //对手 配置搜索信息
            imgHead.gameObject.SetActive(false);
            palMatch.gameObject.SetActive(true);
            // The opponent panel's spinner, name and cup count are filled in later by
            // UpdateOpponentInfo or UpdateOpponentOnline.
            imgBtmPlayerMatch = imgBtmPlayer;
            tempName = DescManager.GetInstance().GetSearchPlayerDesc();
            Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
            txtCup.text = "???";
        }

        txtName.text = tempName;
        
    }

    /// <summary>
    /// Runs until it is stopped by name; that is why it is started with a string and stopped with
    /// StopCoroutine("ShowSearching").
    /// </summary>
    IEnumerator ShowSearching()
    {
        float lastTime = 0f;
        float angleSpeed = 180;
        while(true)
        {
            lastTime += Time.deltaTime;
            // Orbits the reference point clockwise around the search icon's parent at 180 degrees
            // per second, then copies its position to the icon, so the icon circles without
            // turning.
            refSearch.transform.RotateAround(imgSearch.transform.parent.position, Vector3.forward, -angleSpeed * Time.deltaTime);
            imgSearch.transform.position = refSearch.position;
            yield return null;
        }
    }

    /// <summary>
    /// The first round uses a fixed 1.5 second fake search. Later rounds draw a float from 2 to 7.5
    /// seconds, so the fake search length varies.
    /// </summary>
    protected float GetMatchTime()
    {
        if(IsMatchForce())
        {
            return 1.5f;
        }
        return UnityEngine.Random.Range(2f, 7.5f);
    }
    /// <summary>
    /// After the 0.3 second fly-in it starts the search visuals and sound and schedules
    /// StopMatchDelay. It may also ask the platform SDK for a real opponent.
    /// </summary>
    IEnumerator StartMatchDelay()
    {
        yield return new WaitForSeconds(0.3f);//等待对手头像飞入

        GetAiMatch().isSameOppent = false;
        float timeMatch = GetMatchTime(); //随机匹配时间

        imgSearch.gameObject.SetActive(true);

        imgContry.gameObject.SetActive(true);
        StartCoroutine("ShowSearching");//搜索材料转圈

        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchBegin);//搜索对局音效

        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();//取得搜寻对手头像的载体
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();//用palMatch.GetComponent<CircularRolling>()方式可以取得搜索材料上的组件

        palMatch.GetComponent<CircularRolling>().StartRolling(12);//搜索资料的脚本设定是12
        isMatch = true;

        StartCoroutine(PlayMatchSound(0.2f));
        StartCoroutine(StopMatchDelay(timeMatch));//在timerMatch后关闭搜索对手的转圈模式

        // A roundPlayCount of zero or less means the first round, where leaving is blocked.
        if (GameDataManager.roundPlayCount <= 0)//第一轮比赛取消退出可能
        {
            btnBack.gameObject.SetActive(false);
        }
        else
        {
            btnBack.gameObject.SetActive(true);
        }

        GameSDKManager.s_instance.SetRivalHeadTexture(null);
        GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false;

        // An integer draw over 0, 1 and 2, so the platform match is requested about one time in
        // three.
        int matchAiOrGooglePlayer = UnityEngine.Random.Range(0, 3);
        if (matchAiOrGooglePlayer == 0)
        {
            int typeGame = 0;
            GameSDKManager.s_instance.BeginMatchOneOppentProc(this, typeGame);
        }
        
    }

    /// <summary>
    /// Shows exactly one random tip child and hides the rest; with no children the loop does
    /// nothing.
    /// </summary>
    protected void ShowTips()
    {
        if (GameDataManager.isGameInit == true)
        {
            int ind = UnityEngine.Random.Range(0, tips.transform.childCount);
            for (int i = 0; i < tips.transform.childCount; i++)
            {
                if (i == ind)
                {
                    tips.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    tips.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Each call plays one tick and queues the next 0.2 seconds later, so the sound repeats until
    /// isMatch is cleared.
    /// </summary>
    IEnumerator PlayMatchSound(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isMatch == true)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.classicMatching);
            StartCoroutine(PlayMatchSound(0.2f));
        }
    }
    /// <summary>
    /// Finishes a match against a locally made opponent after the given delay. It charges the fee,
    /// prepares the AI data and opponent panel, then chains the coin animation and a scene load 2.5
    /// seconds later.
    /// </summary>
    IEnumerator StopMatchDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // From this point back navigation is refused, both by IsCanCancleMactch and by the hidden
        // button.
        isCanBack = false;
        isMatch = false;

        btnBack.gameObject.SetActive(false);

        if(GameDataManager.IsShowNative() == true)
        {
            GameSDKManager.s_instance.HideBanner();
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchFinish);
        StopCoroutine("ShowSearching");
        imgSearch.gameObject.SetActive(false);//这里面突然发现使用RotateAround的时候即使设置false也不会关闭

        imgContry.gameObject.SetActive(false);

        // The entry fee is taken here, so each path that reaches this method charges exactly once
        // per call.
        GameDataManager.ChangeGoldOnline(-GetFee());
        //跟新奖杯数
        GameDataManager.lastTrophy = GameDataManager.GetTotalTrophy();
        // The AI data is reset before UpdateOpponentInfo, which then writes aiTrophy into it.
        GetAiMatch().ResetAiGameData();
        //确定AI装备
        EquipDataManager.GeneralEquipsForAi();
        imgVs.transform.Find("fire").gameObject.SetActive(true);//开始对战效果
        UpdateOpponentInfo();//自己和对战玩家的对战信息

        UIBaseManager.RemoveCurUI();//stop custom ui

        StartCoroutine(ShowGiveFee());
        StartCoroutine(ShowCollectFeeParticle(0.5f));
        // The 2.5 second wait covers the coin animation, which lasts about 0.9 seconds of spawning
        // plus 1 second of flight.
        StartCoroutine(StartGameDelay(2.5f));

        // The value passed is the fee divided by 100, e.g. fee 500 is tracked as 5.
        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "play_multigame", string.Empty, Mathf.Floor(GetFee()) / 100f, 0);
        GameSDKManager.GetInstance().FBLogBuyItem("play_multigame", "coin", GetFee());
    }

    /// <summary>
    /// Data half of a server-confirmed match: it charges the fee, then sets the opponent trophies
    /// and robot identity from the first leaderboard entry. ShowMatchFinish must follow, because it
    /// displays what this sets.
    /// </summary>
    void MatchFinish()
    {

        isCanBack = false;
        isMatch = false;

        GameDataManager.ChangeGoldOnline(-GetFee());
        
        GameDataManager.lastTrophy = GameDataManager.GetTotalTrophy();
        

        GetAiMatch().ResetAiGameData();
        // Assumes the leaderboard list has at least one entry once the server reports success.
        GetAiMatch().aiTrophy = GameSDKManager.s_instance.GetGameLBList()[0].trophies;
        RobotManager.SetRobotInfo(GameSDKManager.s_instance.GetGameLBList()[0].name, GameSDKManager.s_instance.GetGameLBList()[0].country, GameSDKManager.s_instance.GetGameLBList()[0].head);

        UmengTrack.Track(UmengTrack.TRACK_ID.BuyItem, 1, "play_multigame", string.Empty, Mathf.Floor(GetFee()) / 100f, 0);
        GameSDKManager.GetInstance().FBLogBuyItem("play_multigame", "coin", GetFee());
    }

    /// <summary>
    /// Visual half of the server path. It mirrors StopMatchDelay's UI steps, but uses
    /// UpdateOpponentOnline so the opponent data MatchFinish set is not overwritten.
    /// </summary>
    void ShowMatchFinish()
    {
        btnBack.gameObject.SetActive(false);

        if (GameDataManager.IsShowNative() == true)
        {
            GameSDKManager.s_instance.HideBanner();
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchFinish);
        StopCoroutine("ShowSearching");
        imgSearch.gameObject.SetActive(false);

        imgContry.gameObject.SetActive(false);

        imgVs.transform.Find("fire").gameObject.SetActive(true);
        // Reads aiTrophy and RobotManager.curRobot, which MatchFinish has just filled.
        UpdateOpponentOnline();

        UIBaseManager.RemoveCurUI();//stop custom ui

        StartCoroutine(ShowGiveFee());
        StartCoroutine(ShowCollectFeeParticle(0.5f));
        StartCoroutine(StartGameDelay(2.5f));
    }

    /// <summary>
    /// After the delay the prize glow turns on, and HideObjDelay turns it off again 2 seconds
    /// later.
    /// </summary>
    protected IEnumerator ShowCollectFeeParticle(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject goldLight = btmAward.transform.Find("imgBtmAward").Find("goldLight").gameObject;

        goldLight.SetActive(true);
        UIBaseManager.HideObjDelay(2, goldLight);
    }
    /// <summary>
    /// Animates both fees flowing into the prize in 10 steps spaced 0.1 seconds apart. Each step
    /// sends one coin from each fee label along a Bezier curve, and updates the labels when that
    /// coin lands a second later.
    /// </summary>
    protected IEnumerator ShowGiveFee()
    {
        int count = 0;
        Text txtFee1 = imgBtmPlayer1.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Text txtFee2 = imgBtmPlayer2.transform.Find("imgBtmFee").Find("txtFee").GetComponent<Text>();
        Vector3 startPos1 = txtFee1.transform.position;
        Vector3 startPos2 = txtFee2.transform.position;
        Vector3 targetPos = txtAward.transform.position;
        txtAward.text = "0";
        int fee = GetFee();

        float changeInterval = 1;


        // Integer math per step with fee 250 and count 3: each fee label becomes 250 - 750/10 =
        // 175, and the prize becomes 3*500/10 = 150. At count 10 the fees read 0 and the prize
        // reads 2*fee.
        while(count < 10)
        {
            count++;
            Vector3 targetPos1 = this.transform.Find("BezierEnd").position;
            BezierMove bezierMove = this.GetComponent<BezierMove>();
            GameObject imgAGold = ResourceManager.CreateUiObj("imgAGold");
            imgAGold.transform.SetParent(txtFee1.transform, false);
            imgAGold.transform.localPosition = new Vector3(0, 0, 0);
        
            Vector3 bezierPoint1 = this.transform.Find("BezierP1").position;
            // Both control points are the same point, so the curve bends toward that single
            // marker. The coin is destroyed after the same one-second interval the move takes.
            bezierMove.Move(imgAGold.transform, imgAGold.transform.position, bezierPoint1, bezierPoint1, targetPos1, changeInterval);
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, imgAGold));
            // The multiply happens before the divide, so small fees still step down evenly, e.g.
            // fee 5 at count 3 gives 5 - 15/10 = 4.
            StartCoroutine(ChangFeeAndAward(changeInterval, txtFee1, fee-count * fee/ 10));

            GameObject imgAGold2 = ResourceManager.CreateUiObj("imgAGold");
            imgAGold2.transform.SetParent(txtFee2.transform, false);
            imgAGold2.transform.localPosition = new Vector3(0, 0, 0);
            Vector3 bezierPoint2 = this.transform.Find("BezierP2").position;
            bezierMove.Move(imgAGold2.transform, imgAGold2.transform.position, bezierPoint2, bezierPoint2, targetPos1, changeInterval);
            StartCoroutine(UIBaseManager.DestroyObjDelay(changeInterval, imgAGold2));
            StartCoroutine(ChangFeeAndAward(changeInterval, txtFee2, fee - count * fee/ 10));
            StartCoroutine(ChangFeeAndAward(changeInterval, txtAward, count * (fee * 2) / 10));

            StartCoroutine(MusicManager.PlaySoundWithEvent(changeInterval, SoundEvent.collectACoin));

            yield return new WaitForSeconds(0.1f);
            
        }
    }
    /// <summary>
    /// Delays a label change so it lines up with the coin's arrival.
    /// </summary>
    protected IEnumerator ChangFeeAndAward(float delay,Text text,int value)
    {
        yield return new WaitForSeconds(delay);
        text.text = PublicFunction.ConvertNumToScientific(value);
    }
    /// <summary>
    /// Stops the search spinner, reveals the opponent head and gives the opponent a computed trophy
    /// count. It then chooses where the opponent's name, country and head come from.
    /// </summary>
    void UpdateOpponentInfo()
    {
        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
        

        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        palMatch.GetComponent<CircularRolling>().StopRolling();
        palMatch.gameObject.SetActive(false);

        Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
        imgHead.gameObject.SetActive(true);
        imgHead.transform.Find("tx_dz_pp").gameObject.SetActive(true);

        Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
        // Stored on the match object so later game code sees the same trophy value as the panel.
        GetAiMatch().aiTrophy = CalOppentTrophy();
        Text txtCup = btmHead.transform.Find("imgCup").Find("txtCup").GetComponent<Text>();
        txtCup.text = GetAiMatch().aiTrophy.ToString();
        Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();
        // For the first few multiplayer games the opponent is always a robot built from a
        // generated id.
        if (GameDataManager.GetMultiPlayCount() <= 1) //google
        {
            GameDataManager.GeneralOtherId();
            RobotManager.GeneralGoogleRobotInfo(GameDataManager.otherShowUserId, RoundDataManager.curLevel);
            txtName.text = RobotManager.curRobot.name;
            UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country,ref imgCountry);
        }
        else//ai
        {
            // A real opponent found by the platform SDK uses the leaderboard name; otherwise the
            // code chooses 50/50 between an id-based robot and a config robot, and then ends the
            // SDK search.
            if (GameSDKManager.s_instance.platformSdkFactory.isFindOpponent == true)
            {
                RobotManager.GeneralGoogleRobotInfo(GameSDKManager.s_instance.GetGameLBList()[0].name, RoundDataManager.curLevel);
                txtName.text = RobotManager.curRobot.name;
                if (GameConfig.isUseGoogleHead)
                {
                    UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead);
                }

                UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country,ref imgCountry);
            }
            else
            {
                if (UnityEngine.Random.Range(0,2) == 0)
                {
                    GameDataManager.GeneralOtherId();
                    RobotManager.GeneralGoogleRobotInfo(GameDataManager.otherShowUserId, RoundDataManager.curLevel);
                }
                else
                {
                    RobotManager.GeneralConfRobotInfo(RoundDataManager.curLevel);
                }

                txtName.text = RobotManager.curRobot.name;
                UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country,ref imgCountry);
                GameSDKManager.s_instance.platformSdkFactory.EndProc();
            }
        }
        // Runs after each branch, so the head always matches curRobot unless Google heads are in
        // use.
        if (GameConfig.isUseGoogleHead == false)
        {
            //确保当前随机到的头像刷新
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
        }
    }
    /// <summary>
    /// Stops the spinner and shows the opponent entirely from the data MatchFinish stored; no
    /// values are recalculated here.
    /// </summary>
    void UpdateOpponentOnline()
    {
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
        if (GameConfig.isUseGoogleHead)
        {
            UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead);
        }
        UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country,ref imgCountry);

        if (GameConfig.isUseGoogleHead == false)
        {
            //确保当前随机到的头像刷新
            UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
        }
    }

    /// <summary>
    /// Subclasses can supply a different match object; every AI read and write in this class goes
    /// through this.
    /// </summary>
    protected virtual RoundMatchBase GetAiMatch()
    {
        return RoundMatchBase.GetInstance();
    }

    /// <summary>
    /// Bases the opponent's trophies on the local player's own count. Integer draws exclude the
    /// upper bound. If the AI tier is above the player's, there is a 1/3 chance of -100 to -1 and
    /// otherwise +0 to +399. Equal tiers give -200 to +300. A lower AI tier gives a 1/3 chance of
    /// +0 to +199 and otherwise -400 to -1.
    /// </summary>
    protected int CalOppentTrophy()
    {
        int aiLev = GetAiMatch().GetAiLev(); //根据玩家杯杯数，算出AI杯杯数

        int newTrophy = 1;
        int myTrophy = GameDataManager.GetTotalTrophy();
        int playerLev = GetAiMatch().CalPlayAvgLev(ClassicDataManager.curLevel); //算出段位
        if (aiLev > playerLev)
        {
            if (UnityEngine.Random.Range(0,3) == 0)
            {
                newTrophy = myTrophy + UnityEngine.Random.Range(-100, 0);
            }
            else
            {
                newTrophy = myTrophy + UnityEngine.Random.Range(0, 400);
            }
        }
        else if (aiLev == playerLev)
        {
            newTrophy = myTrophy + UnityEngine.Random.Range(-200, 301);
        }
        else
        {
            if (UnityEngine.Random.Range(0,3) == 0)
            {
                newTrophy = myTrophy + UnityEngine.Random.Range(0, 200);
            }
            else
            {
                newTrophy = myTrophy + UnityEngine.Random.Range(-400, 0);
            }
        }

        // Results below 25 are redrawn as 0 to 29; for example, 100 trophies with an offset of
        // -350 gives -250, which becomes a value from 0 to 29.
        if (newTrophy < 25)
        {
            newTrophy = UnityEngine.Random.Range(0, 30);
        }
        else if (newTrophy > GameDataManager.GetMultiMaxTrophy())
        {
            // Above the multiplayer cap the result is redrawn as the cap minus 0 to 499.
            newTrophy = GameDataManager.GetMultiMaxTrophy() - UnityEngine.Random.Range(0,500);
        }

        return newTrophy;
    }

    /// <summary>
    /// Same tier comparison applied to level. A higher AI tier gives +1 to +5, an equal tier -2 to
    /// +4, and a lower tier -6 to -1, clamped to 1 through 999.
    /// </summary>
    protected int CalOppentLev()
    {
        int aiLev = GetAiMatch().GetAiLev();
        int newLev = 1;
        int playerLev = GetAiMatch().CalPlayAvgLev(ClassicDataManager.curLevel);

        if (aiLev > playerLev)
        {
            newLev = GameDataManager.lev + UnityEngine.Random.Range(1, 6);
        }
        else if (aiLev == playerLev)
        {
            newLev = GameDataManager.lev + UnityEngine.Random.Range(-2, 5);
        }
        else
        {
            newLev = GameDataManager.lev + UnityEngine.Random.Range(-6, 0);
        }

        if (newLev < 1)
        {
            newLev = 1;
        }
        else if (newLev > 999)
        {
            newLev = 999;
        }

        return newLev;
    }

    IEnumerator StartGameDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(SceneOperator.loadScene());
    }
    // Update is called once per frame
    void Update()
    {
        UpdateProc();
    }

    /// <summary>
    /// Escape works only while IsCanCancleMactch allows it; it cancels the pending "mcp" request
    /// before leaving, so no late reply arrives for a closed screen.
    /// </summary>
    protected void UpdateProc()
    {
        if (IsCanCancleMactch() == true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                NetManager.GetInstance().CancelWsMsg("mcp");

                UIBaseManager.EspaseProc();
            }
        }
    }

    /// <summary>
    /// Leaving is refused during the first round and after a match has been settled.
    /// </summary>
    protected bool IsCanCancleMactch()
    {
        if (IsMatchForce() == true)//正在匹配的时候不能退出从而防止取消后按钮重新触发
        {
            return false;
        }
        if (isCanBack == false)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only on the very first round; this decides the fixed 1.5 second search and the blocked
    /// exit.
    /// </summary>
    protected bool IsMatchForce()
    {
        if (GameDataManager.roundPlayCount == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Performs no state check itself; StartMatchDelay, MatchPrepaer, StopMatchDelay and
    /// ShowMatchFinish hide the button when leaving is not allowed.
    /// </summary>
    public void ClickBtnBack()
    {
        NetManager.GetInstance().CancelWsMsg("mcp");

        UIBaseManager.EspaseProc();
    }

    /// <summary>
    /// Waits one frame, then slides player 1 right and player 2 left, each by its own width.
    /// </summary>
    IEnumerator PlayerFlyOut()
    {
        yield return null;
        Vector3 posBtmPlayer1 = imgBtmPlayer1.transform.localPosition;
        posBtmPlayer1.x = posBtmPlayer1.x + imgBtmPlayer1.rectTransform.rect.width;
        UIBaseManager.FlyOut(imgBtmPlayer1.gameObject, posBtmPlayer1, 0.3f, DG.Tweening.Ease.OutBack);

        Vector3 posBtmPlayer2 = imgBtmPlayer2.transform.localPosition;
        posBtmPlayer2.x = posBtmPlayer2.x - imgBtmPlayer2.rectTransform.rect.width;
        UIBaseManager.FlyOut(imgBtmPlayer2.gameObject, posBtmPlayer2, 0.3f, DG.Tweening.Ease.OutBack);
    }




    /// <summary>
    /// Downloads the head of the first leaderboard entry into the opponent head slot;
    /// UpdateOpponentInfo and UpdateOpponentOnline show it when Google heads are in use.
    /// </summary>
    public void MatchOppentSuccessCallback()
    {
        string headUrl = GameSDKManager.s_instance.GetGameLBList()[0].headUri;
        UIBaseManager.DownloadTexture(headUrl, TextrueIndex.oppentHead, this);
    }

    protected IEnumerator NoticeGameStart()
    {
        yield return new WaitForSeconds(2.5f);
        canStartGame = true;
    }

    protected AsyncOperation async;
    /// <summary>
    /// Starts the scene load once, then lets it activate only after canStartGame is set, so the VS
    /// screen keeps its minimum display time.
    /// </summary>
    protected IEnumerator StartGameAsync()
    {
        if (isDoAsync == false)
        {
            isDoAsync = true;
            async = SceneOperator.loadSceneAndWait();
            while (true)
            {
                // The loop yields the operation itself once activation is allowed, and otherwise
                // waits a frame before checking again.
                if (async.isDone == false && canStartGame == true)
                {
                    async.allowSceneActivation = true;
                    yield return async;
                    
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
    /// <summary>
    /// An integer draw over 0 to 2 starts a platform match two times in three. Rush mode passes
    /// game type 1; other modes pass 0.
    /// </summary>
    void MatchRobot()
    {
        int aiOrGooglePlayer = UnityEngine.Random.Range(0, 3);//2/3是玩家，1/3是ai
        if (aiOrGooglePlayer > 0)
        {
            int typeGame = 0;
            if (GameDataManager.gameMode == GameMode.rush)
            {
                typeGame = 1;
            }
            GameSDKManager.s_instance.BeginMatchOneOppentProc(this, typeGame);
        }
    }

    /// <summary>
    /// The 0.2 second wait lets the fly-in start before the search begins. AI data and the
    /// found-opponent flag are then reset, so each match starts from a generated-opponent state.
    /// </summary>
    IEnumerator MatchStartOnline()
    {
        yield return new WaitForSeconds(0.2f);
        GetAiMatch().isSameOppent = false;
        GetAiMatch().ResetAiPrepareData();
        GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false; //状态为匹配普通AI
        MatchPrepaer();
        // The first round and offline play never contact the server; both run StopMatchDelay with
        // a delay from GetMatchTime.
        if (IsMatchForce())
        {
            MatchWhenFirst();
        }
        else if (GameConfig.isOnline == false)
        {
            MatchOffline();
        }
        else
        {
            // An integer draw gives a timeout of 6 to 12 whole seconds for the "mcp" request.
            float timeForTimeOut = UnityEngine.Random.Range(6, 13);
            NetManager.GetInstance().SendMsgToWs("mcp", MatchOnlineFinish, MatchOnlineTimeOut, timeForTimeOut);
        }

    }

    void MatchWhenFirst()
    {
        StartCoroutine(StopMatchDelay(GetMatchTime()));
    }

    void MatchOffline()
    {
        StartCoroutine(StopMatchDelay(GetMatchTime()));
    }

    /// <summary>
    /// A nonzero reply code does not abort the match; it switches at once to a generated opponent
    /// through StopMatchDelay.
    /// </summary>
    void MatchOnlineFinish(NetAckData netSeqData)
    {
        if (netSeqData.code == 0)
        {
            MatchOnlineSuccess();
        }
        else
        {
            UnityEngine.Debug.Log("match failed!");
            StartCoroutine(StopMatchDelay(0f));
        }
    }

    /// <summary>
    /// Order matters: MatchFinish sets the opponent data that ShowMatchFinish displays.
    /// </summary>
    void MatchOnlineSuccess()
    {
        MatchFinish();
        ShowMatchFinish();
    }

    /// <summary>
    /// On timeout the player still gets a match at once, against a generated opponent.
    /// </summary>
    void MatchOnlineTimeOut()
    {
        UnityEngine.Debug.Log("match timeout!");
        StartCoroutine(StopMatchDelay(0f));
    }

    /// <summary>
    /// Shows the search spinner, icon and sound loop, and hides the back button on the first round.
    /// It needs imgBtmPlayerMatch, which InitData sets.
    /// </summary>
    void MatchPrepaer()
    {
        imgSearch.gameObject.SetActive(true);
        imgContry.gameObject.SetActive(true);
        StartCoroutine("ShowSearching");
        MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchBegin);
        Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
        Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
        palMatch.GetComponent<CircularRolling>().StartRolling(12);
        isMatch = true;

        StartCoroutine(PlayMatchSound(0.2f));

        if (GameDataManager.roundPlayCount <= 0)
        {
            btnBack.gameObject.SetActive(false);
        }
        else
        {
            btnBack.gameObject.SetActive(true);
        }

        GameSDKManager.s_instance.SetRivalHeadTexture(null);
    }
}
