/*
 * Runs the end-of-match results screen for a two-player classic game. On enable it reads the
 * stored result, plays a win or lose sound and fills each player's panel with name, head,
 * WIN/LOSE/DRAW text and round score. It then starts a chain of coroutines, each waiting its delay
 * before starting the next: panels slide sideways, win flags appear, panels fade, coins fly to the
 * award image, the award travels to the winner's head, and finally the back and play-again buttons
 * appear. The fields result, self, winBtmPlayer and winBtmHead are set in InitData and read by the
 * later coroutines, so InitData must run before them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ClassicFinishManager : MonoBehaviour
{
    public Image btmResult;
    public Image imgBtmPlayer1;
    public Image imgBtmPlayer2;
    public Image winBtmPlayer;
    public Image winBtmHead;    
    public Button btnBack;
    public Button btnPlayAgain;
    public Image btmHead1;
    public Image btmHead2;
    public Image imgFeel1;
    public Image imgFeel2;
    public Canvas cvsGame;
    public Image imgVS;
    public Image imgAward;
    public Image imgAwardOther;  
    public Image palMask;

    public TryEquipPush tryEquipPush;

    /// <summary>
    /// Gates the Escape key in UpdateProc; false from InitData until ShowPlayAgainDelay shows the
    /// buttons.
    /// </summary>
    protected bool isCanBack;
    protected GameResult result;
    /// <summary>
    /// Slot (1 or 2) of the local player; defaults to 1 and is overwritten by GetSelf in InitData.
    /// </summary>
    protected int self = 1;
    /// <summary>
    /// Set on the first StartProc, so later enables only re-run UiInit and never replay the result
    /// sequence.
    /// </summary>
    protected bool isInit;

    void OnEnable()
    {
        StartProc();
    }
    void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    protected virtual GameResult GetResult()
    {
        return ClassicDataManager.gameResult;
    }
    protected virtual int GetSelf()
    {
        return ClassicDataManager.GetCurClassicData().self;
    }
    /// <summary>
    /// isWin holds each round from the local player's view. The local player scores on every round
    /// not failed, so wins and draws count. The opponent scores on every round the local player did
    /// not win, so draws count for both. Example with self 1 and rounds win, draw, fail: player 1
    /// gets 2 (win, draw) and player 2 gets 2 (draw, fail).
    /// </summary>
    public virtual int GetPlayerScore(int index)
    {
        int playerScore = 0;
        for (int i = 0; i < ClassicDataManager.gameRound; i++)
        {
            if (self == index)
            {
                if (ClassicDataManager.isWin[i] != GameResult.fail)
                {
                    playerScore++;
                }
            }
            else
            {
                if (ClassicDataManager.isWin[i] != GameResult.win)
                {
                    playerScore++;
                }
            }
        }
        return playerScore;
    }

    protected virtual void StartProc()
    {
        UIBaseManager.UiInit(palMask);

        if(!isInit)
        {
            isInit = true;
			result = GetResult();
			// A draw plays the win sound.
			if(result == GameResult.win || result == GameResult.draw)
			{
                StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.classicWin));
			}else
			{
                StartCoroutine(MusicManager.PlaySoundWithEvent(0.1f, SoundEvent.classicLose));
			}
            // InitData must come first because PlayWhoWin and the later award coroutines read
            // winBtmPlayer and winBtmHead, which it sets.
            InitData();           
            StartCoroutine(PlayFlyOut()); 
            StartCoroutine(PlayWhoWin(0.3f));    
        }        
    }

    protected void InitData()
    {       
        isCanBack = false;
        self = GetSelf();
        // Indexes 1 and 2 select imgBtmPlayer1 and imgBtmPlayer2 in InitPlayerData and are
        // compared with self.
        for (int i = 1; i <= 2; i++)
        {
            InitPlayerData(i);
        }
    }
    /// <summary>
    /// Child objects are found by fixed names such as btmHead, txtStatus and imgBtmWin. A renamed
    /// child makes Find return null, and the following GetComponent call then fails.
    /// </summary>
    void InitPlayerData(int index)
    {
        Image imgUserInfo = imgBtmPlayer1;
        if (index == 2)
        {
            imgUserInfo = imgBtmPlayer2;
        }

        Image imgBtmHeadArea = imgUserInfo.transform.Find("btmHead").GetComponent<Image>();
        Text txtPlayerName = imgBtmHeadArea.transform.Find("txtName").GetComponent<Text>();
        Text txtResult = imgBtmHeadArea.transform.Find("txtStatus").GetComponent<Text>();
        Image imgHead = imgBtmHeadArea.transform.Find("imgHead").GetComponent<Image>();

        Image imgBtmWinArea = imgUserInfo.transform.Find("imgBtmWin").GetComponent<Image>();
        Text txtPlayerWin = imgBtmWinArea.transform.Find("txtWinCount").GetComponent<Text>();

        // The local panel shows the result as stored and the opponent panel shows its opposite.
        // winBtmPlayer and winBtmHead point at the winner's panel. On a draw they point at the
        // local panel, which ShowSendAward then uses as the award target.
        if (self == index)
        {
            SetSelfNameAndHead(txtPlayerName, imgHead);
            if (result == GameResult.win)
            {
                txtResult.text = "WIN";
                txtResult.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                winBtmPlayer = imgUserInfo;
                winBtmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            }
			else if(result == GameResult.fail)
			{
                txtResult.text = "LOSE";
                txtResult.color = new Color(191f / 255f, 31f / 255f, 31f / 255f, 255f / 255f);
            }
			else
			{
                winBtmPlayer = imgUserInfo;
                txtResult.text = "DRAW";
                txtResult.color = new Color(105f / 255f, 214f / 255f, 0f / 255f, 255f / 255f);
				winBtmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            }
        }
        else
        {
            SetOppentNameAndHead(txtPlayerName, imgHead);
            if (result == GameResult.win)
            {
                txtResult.text = "LOSE";
                txtResult.color = new Color(191f / 255f, 31f / 255f, 31f / 255f, 255f / 255f);
            }
			else if(result == GameResult.fail)
			{
                winBtmPlayer = imgUserInfo;
                txtResult.text = "WIN";
                txtResult.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
                winBtmHead = winBtmPlayer.transform.Find("btmHead").GetComponent<Image>();
            }
			else
			{
                txtResult.text = "DRAW";
                txtResult.color = new Color(105f / 255f, 214f / 255f, 0f / 255f, 255f / 255f);
            }

        }

        // The shared banner is written the same way on both calls and always shows the local
        // player's view.
        Text txtResultShow = btmResult.transform.Find("txtResult").GetComponent<Text>();
		if(result == GameResult.win)
		{
            txtResultShow.text = "WIN";
            txtResultShow.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);
        }
		else if(result == GameResult.fail)
		{
            txtResultShow.text = "LOSE";
            txtResultShow.color = new Color(191f / 255f, 31f / 255f, 31f / 255f, 255f / 255f);
        }
		else
		{
            txtResultShow.text = "DRAW";
            txtResultShow.color = new Color(105f / 255f, 214f / 255f, 0f / 255f, 255f / 255f);
        }
        int playerScore = GetPlayerScore(index);
        txtPlayerWin.text = playerScore.ToString();
		// Both buttons stay hidden until ShowPlayAgainDelay shows them.
		btnPlayAgain.gameObject.SetActive(false);
		btnBack.gameObject.SetActive(false);
    }

    void SetSelfNameAndHead(Text txtName, Image imgHead)
    {
        // With Google heads off, the local head comes from HeadManager.selfHead; the name is set
        // either way.
        if (!GameConfig.isUseGoogleHead)
        {
			UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead, string.Empty,this);
        }
        txtName.text = GameDataManager.GetPlayerName();
    }
    void SetOppentNameAndHead(Text txtName, Image imgHead)
    {
        if (!GameConfig.isUseGoogleHead)
        {
			UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head, string.Empty,this);
        }
        // The name always comes from RobotManager.curRobot. Only when signed in to Google, an
        // opponent was found and Google heads are on does the head come from the first leaderboard
        // entry's headUri.
        if (GameSDKManager.s_instance.GetGoogleLoginStatus() &&
           GameSDKManager.s_instance.platformSdkFactory.isFindOpponent)
        {
            txtName.text = RobotManager.curRobot.name;
            if (GameConfig.isUseGoogleHead)
            {
                UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead, GameSDKManager.s_instance.GetGameLBList()[0].headUri,this);
            }
        }else
        {
            txtName.text = RobotManager.curRobot.name;
        }
    }

    void Update()
    {
        UpdateProc();
    }
    protected virtual void UpdateProc()
    {
        // Escape is ignored until isCanBack is set.
        if (isCanBack)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                UIBaseManager.EspaseProc();
            }
        }
    }

    public void ClickBtnBack()
    {
        UIBaseManager.BackAndHideCvs(false);
    }

    public virtual void ClickBtnPlayAgain()
    {
        // The current UI is removed before the match canvas is pushed.
        UIBaseManager.RemoveCurUI();
        UIBaseManager.PushAndGotoCvs("cvsClassicMatch", true);
    }   

    protected IEnumerator PlayFlyOut()
    {
        // Waits one frame before reading positions and rect widths.
        yield return null;
        Vector3 posBtmPlayer1 = imgBtmPlayer1.transform.localPosition;
        // Each target is offset by the panel's own width. Player 1 and the banner move right, and
        // player 2 moves left. Example: a panel at x -300 with width 400 moves to x 100.
        posBtmPlayer1.x += imgBtmPlayer1.rectTransform.rect.width;
        UIBaseManager.FlyOut(imgBtmPlayer1.gameObject, posBtmPlayer1, 0.3f, Ease.OutBack);

        Vector3 posBtmPlayer2 = imgBtmPlayer2.transform.localPosition;
        posBtmPlayer2.x -= imgBtmPlayer2.rectTransform.rect.width;
        UIBaseManager.FlyOut(imgBtmPlayer2.gameObject, posBtmPlayer2, 0.3f, Ease.OutBack);

        Vector3 posBtmResult = btmResult.transform.localPosition;
        posBtmResult.x += btmResult.rectTransform.rect.width;
        UIBaseManager.FlyOut(btmResult.gameObject, posBtmResult, 0.3f, Ease.OutBack);
    }

    protected IEnumerator PlayWhoWin(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Without a draw, only the winner's flag appears; on a draw, both heads get a flag.
        if(result != GameResult.draw)
        {
            Transform playerNode = winBtmPlayer.transform.Find("btmHead");
            Image imgWinFlag = playerNode.transform.Find("imgWinFlag").GetComponent<Image>();
            UIBaseManager.FadeInAndScale(imgWinFlag.gameObject, 0.3f);
        }else
        {
            Transform playerNode = imgBtmPlayer1.transform.Find("btmHead");
            Image imgWinFlag = playerNode.transform.Find("imgWinFlag").GetComponent<Image>();
            UIBaseManager.FadeInAndScale(imgWinFlag.gameObject, 0.3f);

            Transform playerNode2 = imgBtmPlayer2.transform.Find("btmHead");
            Image imgWinFlag2 = playerNode2.transform.Find("imgWinFlag").GetComponent<Image>();
            UIBaseManager.FadeInAndScale(imgWinFlag2.gameObject, 0.3f);
        }
        // PlayHidePlayers waits another 0.5 s, so it starts about 0.8 s after StartProc.
        StartCoroutine(PlayHidePlayers(0.5f));
    }

    IEnumerator PlayHidePlayers(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Heads and feel images move onto cvsGame so they are no longer children of the panels
        // faded below.
        btmHead1.transform.SetParent(cvsGame.transform);
        btmHead2.transform.SetParent(cvsGame.transform);
        imgFeel1.transform.SetParent(cvsGame.transform);
        imgFeel2.transform.SetParent(cvsGame.transform);
        // The award images and tryEquipPush leave the canvas until PlayWinGold puts them back.
        imgAward.transform.SetParent(null, false);
        imgAwardOther.transform.SetParent(null, false);
        tryEquipPush.transform.SetParent(null, false);
        UIBaseManager.ArrFideOut(imgBtmPlayer1.gameObject, 0.8f, Ease.Linear);
        UIBaseManager.ArrFideOut(imgBtmPlayer2.gameObject, 0.8f, Ease.Linear);
        UIBaseManager.ArrFideOut(imgVS.gameObject, 0.8f, Ease.Linear);

        StartCoroutine(PlayWinGold(0.8f));
    }

    IEnumerator PlayWinGold(float delay)
    {
        yield return new WaitForSeconds(delay);
        UIBaseManager.FadeOutScale(imgFeel1.gameObject, 1.8f, Ease.InQuint);
        UIBaseManager.FadeOutScale(imgFeel2.gameObject, 1.8f, Ease.InQuint);

        // The award starts at scale 0.1 and alpha 0.1, then FadeInScale grows it over 1.8 s.
        imgAward.transform.SetParent(cvsGame.transform, false);
        Color col = imgAward.color;
        col.a = 0.1f;
        imgAward.color = col;
        imgAward.gameObject.SetActive(true);
        imgAward.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        UIBaseManager.FadeInScale(imgAward.gameObject, 1.8f, Ease.InQuint);

        // There are 30 coins per player, and the gap between them grows with i. Coin i starts
        // 0.0033333334·i(i+1)/2 s after this point, so the last one (i = 29) starts after about
        // 1.45 s.
        int goldCount = 30;
        float delaygold = 0f;
        for (int i = 0; i < goldCount; i++)
        {
            delaygold += 0.0033333334f * i;
            StartCoroutine(CreateAGold(delaygold, 1));
            StartCoroutine(CreateAGold(delaygold, 2));
        }
        StartCoroutine(ShowAward(1f));   
		// The second award image goes back on the canvas only on a draw.
		if(result == GameResult.draw)
        {
            imgAwardOther.transform.SetParent(cvsGame.transform, false);
        }
        tryEquipPush.transform.SetParent(cvsGame.transform, false);
    }

    /// <summary>
    /// Each coin spawns at that player's feel image and flies to the award in 0.8 s, while a coin
    /// sound plays after 0.8 s. It is destroyed 1 s after spawning. Any playerIdx other than 1 uses
    /// imgFeel2.
    /// </summary>
    IEnumerator CreateAGold(float delay, int playerIdx)
    {
        yield return new WaitForSeconds(delay);

        GameObject imgGold = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "imgAGold");
        imgGold.transform.SetParent(cvsGame.transform, false);
        Image imgFeel;
        if (playerIdx == 1)
        {
            imgFeel = imgFeel1;
        }
        else
        {
            imgFeel = imgFeel2;
        }
        imgGold.transform.position = imgFeel.transform.position;
        UIBaseManager.MoveAndFideOut(imgGold, imgAward.transform.position, new Vector3(0, 0, 0), 0.8f, Ease.InExpo);
        StartCoroutine(MusicManager.PlaySoundWithEvent(0.8f, SoundEvent.collectACoin));
        
        Destroy(imgGold.gameObject, 1f);
    }

    IEnumerator ShowAward(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Both heads move to x 0, head 1 up 50 and head 2 down 50, over 0.5 s.
        Vector3 targetPos1 = btmHead1.transform.localPosition;
        targetPos1.x = 0;
        targetPos1.y += 50;
        UIBaseManager.LocalMoveTo(btmHead1.gameObject, targetPos1, 0.5f, Ease.Linear);

        Vector3 targetPos2 = btmHead2.transform.localPosition;
        targetPos2.x = 0;
        targetPos2.y -= 50;
        UIBaseManager.LocalMoveTo(btmHead2.gameObject, targetPos2, 0.5f, Ease.Linear);

        StartCoroutine(ShowSendAward(1.2f));  
        // On a draw, the other player also gets an award.
        if(result == GameResult.draw)
        {          
            StartCoroutine(ShowSendOtherAward(1.2f));
        }
    }

    IEnumerator ShowWinParticle(float delay, GameObject particle)
    {
        yield return new WaitForSeconds(delay);
        particle.SetActive(true);
    }

    IEnumerator ShowSendAward(float delay)
    {      
        yield return new WaitForSeconds(delay);     
        // The first segment joins a 0.3 s grow to 1.2 with a 0.5 s move 50 left, so it lasts 0.5
        // s. The second segment shrinks, fades and moves the award to winBtmHead together for 0.5
        // s. The target is read once here, and the reward sound plays when the 1 s sequence ends.
        Vector3 upPos = imgAward.transform.localPosition;
        upPos.x -= 50;
        Tween twMoveLeft = imgAward.rectTransform.DOLocalMove(upPos, 0.5f).SetEase(Ease.OutQuad);
        Tween twScale1 = imgAward.rectTransform.DOScale(1.2f, 0.3f).SetEase(Ease.OutQuad);

        Tween twScale2 = imgAward.rectTransform.DOScale(0.1f, 0.5f).SetEase(Ease.InQuad);
        Tween twFideOut = imgAward.DOFade(0, 0.5f).SetEase(Ease.InQuad);
        Vector3 targetPos = winBtmHead.transform.position;
        Tween twMoveTarget = imgAward.rectTransform.DOMove(targetPos, 0.5f);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(twScale1).Join(twMoveLeft);
        sequence.Append(twScale2);
        sequence.Join(twFideOut);
        sequence.Join(twMoveTarget);
        sequence.OnComplete(PlayWinRewardSound);

        // The particle, equip check and buttons each start 0.8 s later, before the sequence
        // finishes.
        GameObject winParticle = winBtmHead.transform.Find("imgWinFlag").Find("tx_dz_hs").gameObject;
        StartCoroutine(ShowWinParticle(0.8f, winParticle));
        StartCoroutine(CheckEquipPush(0.8f));
        StartCoroutine(ShowPlayAgainDelay(0.8f));
    }

    IEnumerator ShowSendOtherAward(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Same path as ShowSendAward, with a 0.3 s fade-in first (1.3 s in total), aimed at the
        // head that is not the local player's.
        imgAwardOther.gameObject.SetActive(true);
        Color col = imgAwardOther.color;
        col.a = 0;
        imgAwardOther.color = col;
        Vector3 upPos = imgAwardOther.transform.localPosition;
        upPos.x -= 50;
        Image otherBtmHead;
        if(self == 1)
        {
            otherBtmHead = btmHead2;
        }else
        {
            otherBtmHead = btmHead1;
        }

        Tween twFadeIn = imgAwardOther.DOFade(1, 0.3f).SetEase(Ease.OutQuad);
        Tween twMoveLeft = imgAwardOther.rectTransform.DOLocalMove(upPos, 0.5f).SetEase(Ease.OutQuad);
        Tween twScale1 = imgAwardOther.rectTransform.DOScale(1.2f, 0.3f).SetEase(Ease.OutQuad);

        Tween twScale2 = imgAwardOther.rectTransform.DOScale(0.1f, 0.5f).SetEase(Ease.InQuad);
        Tween twFideOut = imgAwardOther.DOFade(0, 0.5f).SetEase(Ease.InQuad);
        Vector3 targetPos = otherBtmHead.transform.position;
        Tween twMoveTarget = imgAwardOther.rectTransform.DOMove(targetPos, 0.5f);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(twFadeIn);
        sequence.Append(twScale1).Join(twMoveLeft);
        sequence.Append(twScale2);
        sequence.Join(twFideOut);
        sequence.Join(twMoveTarget);
        sequence.OnComplete(PlayWinRewardSound);

        GameObject winParticle = otherBtmHead.transform.Find("imgWinFlag").Find("tx_dz_hs").gameObject;
        StartCoroutine(ShowWinParticle(0.8f, winParticle));
    }
    
    IEnumerator CheckEquipPush(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The equip push is checked only when no level-up event is pending for this object's
        // LevelUpSubscriber and the local player lost.
        if(!GameEventManager.CheckHasEvent(GameEventType.levup, this.GetComponent<LevelUpSubscriber>()))
        {
            if(result == GameResult.fail)
                tryEquipPush.CheckPush();
        }
    }

    void PlayWinRewardSound()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.reward);
    }

    protected virtual IEnumerator ShowPlayAgainDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Play again appears only when gold covers the current fee; gold equal to the fee is
        // enough. Back always appears, and Escape is enabled after it.
        if(ClassicDataManager.GetCurClassicData().fee <= GameDataManager.gold)
        {
            btnPlayAgain.gameObject.SetActive(true);
        }
        btnBack.gameObject.SetActive(true);
        isCanBack = true;
    }

    IEnumerator StartGameDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(SceneOperator.loadScene());
    }
}
