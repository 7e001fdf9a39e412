/*
 * Runs the in-game HUD for an archery round: score popups after each shot, the ready and go
 * countdown, the bullseye, no-wind and zoom prop buttons that spend stock through GameDataManager,
 * the trial-equipment countdown panels and the distance readout. Popups are spawned under cvsGame
 * through UIBaseManager helpers and destroyed later by RemoveGmoDelay coroutines, so cvsGame must
 * be set before any popup is shown. The public isGameUiClick flag is raised by the various Began
 * handlers and lowered by the End, Cancel and action handlers. Many virtual methods are empty
 * here, so pause, resume, prize and setup calls do nothing unless a subclass overrides them.
 * Countdown and power-hint animations are coroutine chains, each step starting the next one after
 * a fixed delay.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameInput;

public class GameUiBaseManager : MonoBehaviour
{
    public GameSenceInitor gameSenceInitor;
    public TopUiManager topUi;
    public Button btnPauseGame;
    /// <summary>
    /// True from a button's Began handler until its End or Cancel handler, or the action method,
    /// clears it.
    /// </summary>
    public bool isGameUiClick = false;
    public GameObject gameController;
    public Image panelMask;
    public Button btnContinue;
    public EnvironmentManager environmentManager;
    public GameObject TryEquips;
    public AcheryVirtualJoy virualJoy;
    public GameObject btmDistance;
    public GameObject palPropBuy;
    public GameObject iapDimondBorder;
    /// <summary>
    /// Parent canvas for every score, prize and praise popup in this class; it must be assigned
    /// before they are shown.
    /// </summary>
    protected GameObject cvsGame;
    public Image imgReady;
    protected GameObject palPause;
    public GameControl gameControl;
    protected Vector2 sizeScreen;
    protected Vector3 initPausePos;
    public bool isPause = false;
    /// <summary>
    /// Latch that lets PowerProomJump start its endless bounce loop only once per instance.
    /// </summary>
    protected bool isPowerProm = false;
    protected bool isDistProm = false;
    public GiftChange giftChange;
    public BottleChange bottleChange;
    public GameObject palGameProp;
    public Button btnBullEye;
    public Button btnNoWind;
    public Button btnBoomin;
    public GameObject tips;
    protected bool isShowNative = false;
    protected bool isCancleNative = false;

    protected virtual void AwakeProc()
    {
        
    }
    // Use this for initialization
    protected virtual void StartProc () 
	{
		
	}
	
	protected virtual void LoadSelfHead () {
		
	}
    protected virtual void LoadGameBorder()
    {
    }

    /// <summary>
    /// Starts the popup as a coroutine, so the score is drawn one frame after the call returns.
    /// </summary>
    public void showPoint(int realScore, bool isSpecial = false)
    {
        StartCoroutine(ShowPointsProcess(realScore, isSpecial));
    }
    /// <summary>
    /// Picks the popup text from the target family and the bullseye threshold. Negative scores show
    /// the localized miss text. Animal targets cap the display: with a threshold of 10, a score of
    /// 12 shows "X10". People and other targets show the raw value, so the same 12 shows "X12".
    /// Each branch that reaches the threshold also shows praise.
    /// </summary>
    protected virtual IEnumerator ShowPointsProcess(int realScore, bool isSpecial = false)
    {
        // Waits one frame before reading the threshold and target family from gameControl.
        yield return null;
        int mibulleyescore = gameControl.GetBulleyeSocre();
        if (realScore < 0)
        {
            // The miss text slides in from the left over 0.2 s and is destroyed 1.8 s later, like
            // the point text below.
            Image missImage = UIBaseManager.TextBtmMoveOutFromLeft("imgMiss", cvsGame.transform, DescManager.GetInstance().GetMissTargetDesc(), 0.2f);
            StartCoroutine(RemoveGmoDelay(missImage.gameObject, 1.8f));
        }
        else if (gameControl.targetsControl.family == TargetFamily.animal)
        {
            // Animal targets always display "X10" for a bullseye, however far the real score went
            // above the threshold.
            if (realScore >= mibulleyescore)
            {
                string ss = "X10";
                Image img = UIBaseManager.TextBtmMoveOutFromLeft("imgPoint", cvsGame.transform, ss, 0.2f);
                StartCoroutine(RemoveGmoDelay(img.gameObject, 1.8f));
                ShowGoodWords();
            }
            else
            {
                string ss = "X"+realScore;
                Image img = UIBaseManager.TextBtmMoveOutFromLeft("imgPoint", cvsGame.transform, ss, 0.2f);
                StartCoroutine(RemoveGmoDelay(img.gameObject, 1.8f));
            }
        }
        else if (gameControl.targetsControl.family == TargetFamily.people)
        {
            if (realScore >= mibulleyescore)
            {
                string ss = "X" + realScore;
                Image imgX = UIBaseManager.TextBtmMoveOutFromLeft("imgPoint", cvsGame.transform, ss, 0.2f);
                StartCoroutine(RemoveGmoDelay(imgX.gameObject, 1.8f));
                ShowGoodWords();
            }
            else
            {
                string ss = "X" + realScore;
                Image imgX = UIBaseManager.TextBtmMoveOutFromLeft("imgPoint", cvsGame.transform, ss, 0.2f);
                StartCoroutine(RemoveGmoDelay(imgX.gameObject, 1.8f));
            }
        }
        else
        {
            string ss = "X" + realScore;
            Image imgX = UIBaseManager.TextBtmMoveOutFromLeft("imgPoint", cvsGame.transform, ss, 0.2f);
            StartCoroutine(RemoveGmoDelay(imgX.gameObject, 1.8f));
            if (realScore >= mibulleyescore)
            {
                ShowGoodWords();
            }
        }
    }

    /// <summary>
    /// Scales in the praise image and turns on one of its children at random. The image needs at
    /// least one child, because Random.Range(0, 0) returns 0 and GetChild(0) then throws.
    /// </summary>
    protected void ShowGoodWords()
    {
        
            Image imgWord = UIBaseManager.ImageScaleOut("goodWords", cvsGame.transform, 200, 0.2f);

            // 随机显示一个好评
            int index = Random.Range(0, imgWord.transform.childCount);
            imgWord.transform.GetChild(index).gameObject.SetActive(true);

            StartCoroutine(RemoveGmoDelay(imgWord.gameObject, 2f));
       
    }

    /// <summary>
    /// Alternative score display that treats any score above 10 as special. isSpecial chooses a "N
    /// Point" label over the bullseye image. Scores from 1 to 10 show "N Point", and 0 or less
    /// shows "MISS". For example, 15 without isSpecial shows the bullseye image for 2 s.
    /// </summary>
    protected virtual IEnumerator ShowPointsProcess1(int realScore, bool isSpecial = false)
    {
        yield return null;
        if (realScore > 10)
        {
            if (isSpecial)
            {
                string hint = realScore + " Point";
                Image imgPoint = UIBaseManager.TextBtmMoveUp("imgPoint", cvsGame.transform, 100, hint, 0.3f);
                StartCoroutine(RemoveGmoDelay(imgPoint.gameObject, 1.5f));
            }
            else
            {
                Image imgBulleye = UIBaseManager.ImageScaleOut("bulleye", cvsGame.transform, 100, 0.3f);
                StartCoroutine(RemoveGmoDelay(imgBulleye.gameObject, 2f));
            }

        }
        else
        {
            string strScore;
            if (realScore > 0)
            {
                strScore = realScore + " Point";
            }
            else
            {
                strScore = "MISS";
            }
            Image imgPoint = UIBaseManager.TextBtmMoveUp("imgPoint", cvsGame.transform, 100, strScore, 0.5f);
            StartCoroutine(RemoveGmoDelay(imgPoint.gameObject, 2f));
        }
    }

    /// <summary>
    /// Waits in scaled time, so popups stay on screen while Time.timeScale is 0 and vanish once
    /// time runs again.
    /// </summary>
    protected virtual IEnumerator RemoveGmoDelay(GameObject gameObject, float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        Destroy(gameObject);
    }
    // 暂停游戏
    protected virtual void pauseGame()
    {
    }
    // 恢复游戏
    protected virtual void ResumeGame()
    {
    }


    /// <summary>
    /// SetUpdate(true) moves the tween onto unscaled time, so the slide still plays when
    /// Time.timeScale is 0. InBack pulls back slightly before it accelerates away.
    /// </summary>
    protected void MoveToTop(GameObject ui, float endY)
    {
        RectTransform rectTrans = ui.GetComponent<RectTransform>();
        Tweener twMove = rectTrans.DOLocalMoveY(endY, 0.3f);
        twMove.SetUpdate(true);
        twMove.SetEase(Ease.InBack);
    }

    /// <summary>
    /// Slides the panel's local Y to 0, the centre of its parent, in 0.5 s on unscaled time.
    /// OutBack overshoots a little before it settles.
    /// </summary>
    protected void MoveToCenter(GameObject ui)
    {
        RectTransform rectTrans = ui.GetComponent<RectTransform>();
        float centerY = 0f;
        Tweener twMove = rectTrans.DOLocalMoveY(centerY, 0.5f);
        twMove.SetUpdate(true);
        twMove.SetEase(Ease.OutBack);
    }

    /// <summary>
    /// Changes only the alpha and keeps the mask's RGB. LightBackgroud below sets alpha to 0 so the
    /// mask stops dimming the scene.
    /// </summary>
    protected void DarkBackgroud(Image palMask)
    {
        Color color = palMask.color;
        color.a = 0.6509804f;
        palMask.color = color;
    }

    protected void LightBackgroud(Image palMask)
    {
        Color color = palMask.color;
        color.a = 0f;
        palMask.color = color;
    }

    protected void ButtonClicked()
    {
        isGameUiClick = true;
    }
    protected void CancelButtonClicked()
    {
        isGameUiClick = false;
    }


    public virtual void OverGame()
    {
    }

    public virtual void ClickBtnPauseBegan()
    {
        ButtonClicked();
    }
    /// <summary>
    /// Clears the click flag before the pause hook runs, so the pause screen does not start with
    /// the flag still raised.
    /// </summary>
    public virtual void ClickBtnPauseEnd()
    {
        CancelButtonClicked();
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn);
        pauseGame();

    }

    // 继续游戏
    public virtual void ClickBtnResumeEnd()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut);
        CancelButtonClicked();
        ResumeGame();
    }

    // 暂停界面返回游戏首页
    public virtual void ClickBtnGoLogo()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.back);
        BackUiLayer();
    }
    // 暂停界面返回游戏首页
    public virtual void BackUiLayer()
    {
    }

    protected void CheckIsTryEquip()
    {
        // Returns without effect when no trial-equipment container is assigned.
        if (TryEquips == null)
            return;
        int nTry = 0;

        if (nTry == 0)
        {
            TryEquips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only bow and arrow have trial panels; every other type returns without touching the UI. The
    /// label shows the remaining trial time from CDManager, formatted by TransToMSDataTime.
    /// </summary>
    private void RefreshTrySurlusTime(EquipType type)
    {
        Image theTryObj;
        if (type == EquipType.bow)
        {
            theTryObj = TryEquips.transform.Find("palTryEquipBow").GetComponent<Image>();
        }
        else if (type == EquipType.arrow)
        {
            theTryObj = TryEquips.transform.Find("palTryEquipArrow").GetComponent<Image>();
        }
        else
        {
            return;
        }

        Text txtTime = theTryObj.transform.Find("txtCutdown").GetComponent<Text>();
        float fTime = CDManager.CalEquipTrySurplusTime(type);
        txtTime.text = CDManager.TransToMSDataTime(fTime);
    }

    /// <summary>
    /// Slides the panel left by its own width in 0.5 s. For example, a panel 200 wide at x 0 ends
    /// at x -200.
    /// </summary>
    private void HideTrySurlusTime(EquipType type)
    {
        Image theTryObj;
        if (type == EquipType.bow)
        {
            theTryObj = TryEquips.transform.Find("palTryEquipBow").GetComponent<Image>();
        }
        else if (type == EquipType.arrow)
        {
            theTryObj = TryEquips.transform.Find("palTryEquipArrow").GetComponent<Image>();
        }
        else
        {
            return;
        }

        Vector3 localPos = theTryObj.transform.localPosition;
        localPos.x -= theTryObj.rectTransform.rect.width;

        UIBaseManager.LocalMoveTo(theTryObj.gameObject, localPos, 0.5f, Ease.Linear);
    }

    /// <summary>
    /// Same lookup as RefreshTrySurlusTime, but it also activates the panel first, so it is the
    /// call that shows a trial panel. Later refreshes only update the text.
    /// </summary>
    protected void SetEquipTryBorder(EquipType type)
    {

        Image theTryObj;
        if (type == EquipType.bow)
        {
            theTryObj = TryEquips.transform.Find("palTryEquipBow").GetComponent<Image>();
        }
        else if (type == EquipType.arrow)
        {
            theTryObj = TryEquips.transform.Find("palTryEquipArrow").GetComponent<Image>();
        }
        else
        {
            return;
        }

        theTryObj.gameObject.SetActive(true);
        Text txtTime = theTryObj.transform.Find("txtCutdown").GetComponent<Text>();
        float fTime = CDManager.CalEquipTrySurplusTime(type);
        txtTime.text = CDManager.TransToMSDataTime(fTime);
    }

    public void TryEquipExpiredCallback(EquipType type)
    {
    }

    /// <summary>
    /// Refreshes only the countdown text; it does not show or hide the panel.
    /// </summary>
    public void TryEquipRefreshCallback(EquipType type)
    {
        RefreshTrySurlusTime(type);
    }

    /// <summary>
    /// Scales a world distance by 30/9 and rounds to a whole number. A distance of 27 shows 90 and
    /// 10 shows 33. Mathf.RoundToInt sends exact .5 results to the even integer.
    /// </summary>
    protected int GetShowDistance(float distance)
    {
        return Mathf.RoundToInt(distance * 30 / 9);
    }

    /// <summary>
    /// Returns null here, so ResetDistanceShow fails unless a subclass returns the board that holds
    /// btmDistance.
    /// </summary>
    protected virtual GameObject GetGameDataBorder()
    {
        return null;
    }

    /// <summary>
    /// Re-reads btmDistance from the game-data board on every call. This is also what sets the
    /// field used by ClickDistanceHelp and ClickCloseDistanceHelp. It writes the converted distance
    /// in yellow and hides the power hint.
    /// </summary>
    public virtual void ResetDistanceShow(float distance)
    {
        btmDistance = GetGameDataBorder().transform.Find("btmDistance").gameObject;
        Text txtDistance = btmDistance.transform.Find("txtDistanceData").GetComponent<Text>();
        txtDistance.text = GetShowDistance(distance).ToString();

        GameObject btmPower = btmDistance.transform.Find("btmPower").gameObject;
        txtDistance.color = new Color(1, 1, 0);
        btmPower.SetActive(false);
    }
    /// <summary>
    /// After the delay, a sequence waits 3 s, raises the hint 200 units in 0.5 s, then scales it to
    /// 1 in 0.5 s. The bounce coroutine starts 4 s after the sequence, which is when the scale step
    /// ends.
    /// </summary>
    protected IEnumerator PowerNotEnoughProm(float delay, Image btmPower)
    {
        yield return new WaitForSeconds(delay);

        Vector3 toPos = btmPower.transform.localPosition + new Vector3(0, 200, 0);
        Tweener twMoveup = btmPower.rectTransform.DOLocalMoveY(toPos.y, 0.5f);
        Tweener twScale = btmPower.transform.DOScale(new Vector3(1, 1, 1), 0.5f);
        Sequence midtweener = DOTween.Sequence();
        midtweener.AppendInterval(3);
        midtweener.Append(twMoveup);
        midtweener.Append(twScale);

        StartCoroutine(PowerProomJump(4f, btmPower));
    }

    /// <summary>
    /// Captures the hint's current Y and builds an endless loop: two 20-unit dips of 0.12 s down
    /// and 0.12 s up, then a 5 s pause, about 5.48 s per cycle. Later calls do nothing once
    /// isPowerProm is set.
    /// </summary>
    private IEnumerator PowerProomJump(float delay, Image btmPower)
    {
        yield return new WaitForSeconds(delay);
        if (!isPowerProm)
        {
            isPowerProm = true;
            Vector3 curPos = btmPower.transform.localPosition;
            Vector3 toPos = curPos;
            toPos.y -= 20;
            Tweener twMovedown = btmPower.rectTransform.DOLocalMoveY(toPos.y, 0.12f);
            Tweener twMoveup = btmPower.rectTransform.DOLocalMoveY(curPos.y, 0.12f);
            Tweener twMovedown1 = btmPower.rectTransform.DOLocalMoveY(toPos.y, 0.12f);
            Tweener twMoveup1 = btmPower.rectTransform.DOLocalMoveY(curPos.y, 0.12f);


            Sequence midtweener = DOTween.Sequence();
            midtweener.Append(twMovedown);
            midtweener.Append(twMoveup);
            midtweener.Append(twMovedown1);
            midtweener.Append(twMoveup1);
            midtweener.AppendInterval(5);
            midtweener.SetLoops(-1);
        }
    }

    /// <summary>
    /// btmDistance must already be assigned, by ResetDistanceShow or in the scene.
    /// </summary>
    public void ClickDistanceHelp()
    {
        CancelButtonClicked();
        btmDistance.transform.Find("imgProm").gameObject.SetActive(true);
    }

    public void ClickCloseDistanceHelp()
    {
        CancelButtonClicked();
        btmDistance.transform.Find("imgProm").gameObject.SetActive(false);
    }


    public virtual void ClickBtnBegan()
    {
        ButtonClicked();
    }

    public virtual void ClickBtnCancel()
    {
        CancelButtonClicked();
    }

    public virtual void BeginGame()
    {
        CancelButtonClicked();
    }
    public virtual void FinishPassTargetGame()
    {
    }

    public virtual void RefreshArrowCountUi()
    {
    }

    public virtual void ShowPassTarget(int index, int order = 0)
    {
    }

    public virtual void ShowFinishTrainProc(bool isFinish)
    {
    }

    public virtual void ShowHitErrorGift()
    {
    }

    public virtual void ShowHitErrorBottle()
    {
    }

    /// <summary>
    /// Shows a fixed "+500" text rising 100 units. Unity's delayed Destroy removes it after 2 s
    /// without a coroutine.
    /// </summary>
    public virtual void ShowNoPrize()
    {
        Image imgSmallPrize = UIBaseManager.TextBtmMoveUp("BtmEmptyGift", cvsGame.transform, 100, "+500", 0.5f);
        Destroy(imgSmallPrize.gameObject, 2f);
    }


    public virtual void ShowPrize(PrizeInfo prizeInfo)
    {
    }

    /// <summary>
    /// Pressing a prop button raises the click flag and shows its hint bubble. The Cancle handler
    /// clears both when the press is abandoned.
    /// </summary>
    public virtual void ClickBtnBulleyeBegan()
    {
        ClickBtnBegan();
        btnBullEye.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public virtual void ClickBtnBulleyeCancle()
    {
        ClickBtnCancel();
        btnBullEye.transform.Find("btmProm").gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the flag and the hint, then returns if the bullseye is already active. The sound
    /// plays before the stock check, so it also plays when the store opens instead. A successful
    /// spend of one unit sets the bullseye flag, pauses target movement, counts the use, locks the
    /// button with its effect shown, refreshes the count and sends the analytics events.
    /// </summary>
    public virtual void ClickBtnBulleye()
    {
        CancelButtonClicked();
        btnBullEye.transform.Find("btmProm").gameObject.SetActive(false);

        if (gameControl.isBullEye)
        {
            return;
        }
        MusicManager.PlaySoundWithEvent(SoundEvent.excting);
        if (GameDataManager.ChangeProp(GamePropType.bullseye, -1))
        {
            gameControl.isBullEye = true;
            gameControl.targetsControl.PauseTargetsMove();
            ++gameControl.bullEyeUsingCount;
            btnBullEye.interactable = false;
            btnBullEye.transform.Find("imgEffecting").gameObject.SetActive(true);
            btnBullEye.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text =
                GameDataManager.GetPropCount(GamePropType.bullseye).ToString();
            UmengTrack.SendUsePropToUmeng(GamePropType.bullseye);
            GameSDKManager.GetInstance().FBLogUseItem("bullseye");
        }
        else
        {
            ShowPropStroeBorder(GamePropType.bullseye);
        }
    }

    /// <summary>
    /// Each prop's count label is refreshed from GameDataManager. No-wind and zoom also re-check
    /// their sale badge; bullseye has no such check here.
    /// </summary>
    public void RefreshPropCount(GamePropType type)
    {
        if (type == GamePropType.bullseye)
        {
            btnBullEye.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text =
                GameDataManager.GetPropCount(GamePropType.bullseye).ToString();
        }
        else if (type == GamePropType.nowind)
        {
            btnNoWind.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text =
                GameDataManager.GetPropCount(GamePropType.nowind).ToString();
            CheckWindToolSale();
        }
        else if (type == GamePropType.roomin)
        {
            btnBoomin.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text =
                GameDataManager.GetPropCount(GamePropType.roomin).ToString();
            CheckBoominToolSale();
        }
    }

    /// <summary>
    /// The border is pushed before PropStore.init runs, so the store is initialised with the
    /// requested prop type and gameControl after it is placed.
    /// </summary>
    public void ShowPropStroeBorder(GamePropType type)
    {
        // 切换界面
        UIBaseManager.PushSpecicalBorder(palPropBuy, "palPropBuy", BorderShowMode.scaleUp, this);
        // 通知界面初始化
        palPropBuy.transform.GetComponent<PropStore>().init(type, gameControl);
    }

    public void HidePropStroeBorder()
    {
        UIBaseManager.PopBorder();
    }

    public virtual void ClickBtnNoWindBegan()
    {
        ClickBtnBegan();
        btnNoWind.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public virtual void ClickBtnNoWindCancle()
    {
        ClickBtnCancel();
        btnNoWind.transform.Find("btmProm").gameObject.SetActive(false);
    }

    /// <summary>
    /// Same spend flow as the bullseye, but on success it also switches the environment to no wind
    /// and re-checks the sale badge. CloseWindProm runs after either outcome, but not after the
    /// early return when no-wind is already on.
    /// </summary>
    public void ClickBtnNoWind()
    {

        CancelButtonClicked();
        if (gameControl.isNoWind)
        {
            return;
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.excting);
        if (GameDataManager.ChangeProp(GamePropType.nowind, -1))
        {
            gameControl.isNoWind = true;
            btnNoWind.interactable = false;
            ++gameControl.nowindUsingCount;
            btnNoWind.transform.Find("imgEffecting").gameObject.SetActive(true);
            btnNoWind.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.nowind).ToString();
            gameControl.environmentManager.SetNoWind();
            CheckWindToolSale();
            
            UmengTrack.SendUsePropToUmeng(GamePropType.nowind);
            GameSDKManager.GetInstance().FBLogUseItem("removewind");
        }
        else
        {
            ShowPropStroeBorder(GamePropType.nowind);
        }
        CloseWindProm();
    }
    protected virtual void CloseWindProm()
    {
    }


    public virtual void ClickBtnBoomInBegan()
    {
        ClickBtnBegan();
        btnBoomin.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public virtual void ClickBtnBoomInCancle()
    {
        ClickBtnCancel();
        btnBoomin.transform.Find("btmProm").gameObject.SetActive(false);
    }

    /// <summary>
    /// Spends one zoom unit and marks it active, or opens the store when none is left. Unlike
    /// no-wind, it closes no hint afterwards.
    /// </summary>
    public void ClickBtnBoomIn()
    {
        CancelButtonClicked();
        if (gameControl.isBoomin)
        {
            return;
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.excting);
        if (GameDataManager.ChangeProp(GamePropType.roomin, -1))
        {
            gameControl.isBoomin = true;
            btnBoomin.interactable = false;
            ++gameControl.boominUsingCount;
            btnBoomin.transform.Find("imgEffecting").gameObject.SetActive(true);
            btnBoomin.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.roomin).ToString();

            CheckBoominToolSale();
            UmengTrack.SendUsePropToUmeng(GamePropType.roomin);
            GameSDKManager.GetInstance().FBLogUseItem("roomin");
        }
        else
        {
            ShowPropStroeBorder(GamePropType.roomin);
        }
    }

    /// <summary>
    /// Hides the bullseye button outright, whatever its use count.
    /// </summary>
    public void RestoreBullEyeClick()
    {
            btnBullEye.gameObject.SetActive(false);
    }
    /// <summary>
    /// Compares this round's use count with the level's limit. With a limit of 1, one use hides the
    /// button. Below the limit it re-enables the button and clears its active effect.
    /// </summary>
    public void RestoreNoWindClick()
    {
        if (gameControl.nowindUsingCount >= GameDataManager.GetPropLimit(GamePropType.nowind))
        {
            btnNoWind.gameObject.SetActive(false);
        }
        else
        {
            btnNoWind.interactable = true;
            btnNoWind.transform.Find("imgEffecting").gameObject.SetActive(false);
        }
    }
    public void RestoreBoominClick()
    {
        if (gameControl.boominUsingCount >= GameDataManager.GetPropLimit(GamePropType.roomin))
        {
            btnBoomin.gameObject.SetActive(false);
        }
        else
        {
            btnBoomin.interactable = true;
            btnBoomin.transform.Find("imgEffecting").gameObject.SetActive(false);
        }
    }
    public void HidePropPal()
    {
        if (palGameProp != null)
        {
            palGameProp.SetActive(false);
        }
    }

    /// <summary>
    /// Reapplies the use limits each time the panel is shown, so props used up in this round stay
    /// hidden.
    /// </summary>
    public void ShowPropPal()
    {
        if (palGameProp != null)
        {
            palGameProp.SetActive(true);

            RestoreBullEyeClick();
            RestoreNoWindClick();
            RestoreBoominClick();
        }
    }
    /// <summary>
    /// Sets the panel up for a new level. Bullseye starts hidden. No-wind is shown only when the
    /// level's maxWind is non-zero, and zoom is always shown with its count. Nothing happens when
    /// palGameProp is unassigned.
    /// </summary>
    public virtual void InitPropPal()
    {
        if (palGameProp != null)
        {
            btnBullEye.gameObject.SetActive(false);

            // 可以改变级别取到可以风力调节的值
            if (GameDataManager.GetGameLevData().maxWind == 0)
            {
                btnNoWind.gameObject.SetActive(false);
            }
            else
            {

                btnNoWind.gameObject.SetActive(true);
                btnNoWind.transform.Find("imgEffecting").gameObject.SetActive(false);
                btnNoWind.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.nowind).ToString();
                CheckWindToolSale();
            }
            btnBoomin.gameObject.SetActive(true);
            btnBoomin.transform.Find("imgEffecting").gameObject.SetActive(false);
            btnBoomin.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.roomin).ToString();

            CheckBoominToolSale();
        }
    }

    /// <summary>
    /// The sale badge appears exactly when stock is 0, so the player sees that a tap will open the
    /// store.
    /// </summary>
    protected void CheckWindToolSale()
    {
        if (GameDataManager.GetPropCount(GamePropType.nowind) == 0)
        {
            btnNoWind.transform.Find("btmSale").gameObject.SetActive(true);
        }
        else
        {
            btnNoWind.transform.Find("btmSale").gameObject.SetActive(false);
        }
    }
    protected void CheckBoominToolSale()
    {
        if (GameDataManager.GetPropCount(GamePropType.roomin) == 0)
        {
            btnBoomin.transform.Find("btmSale").gameObject.SetActive(true);
        }
        else
        {
            btnBoomin.transform.Find("btmSale").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Turns on one random tip child but never turns the others off, so earlier picks stay visible.
    /// The container needs at least one child.
    /// </summary>
    public void ShowTips()
    {
        int index = Random.Range(0, tips.transform.childCount);
        tips.transform.GetChild(index).gameObject.SetActive(true);
    }

    public virtual void ShowNativeAdv()
    {
        

    }

    public virtual void HideNativeAdv()
    {
        isShowNative = false;
        GameSDKManager.s_instance.HideNativeAds();
    }
    /// <summary>
    /// Loads the award icon through Resources.Load for the prize's award type and labels it with
    /// "X" and the count, so 3 shows "X3".
    /// </summary>
    protected void SetSmallPrizeInfo(GameObject smallPrizeAward, PrizeInfo prizeInfo)
    {
        Image imgAward = smallPrizeAward.transform.Find("imgAward").GetComponent<Image>();
        imgAward.sprite = Resources.Load(ResourceManager.GetAwardTypePath(prizeInfo.awardType), typeof(Sprite)) as Sprite;

        Text txtData = smallPrizeAward.transform.Find("data").GetComponent<Text>();
        txtData.text = "X" + prizeInfo.count;
    }

    public virtual void AddExtralTime(int addTime)
    {
    }

    public virtual void ReadyForGame()
    {
    }

    /// <summary>
    /// Ready and go each run the same animation: a pop from scale 0.1 to 1 in 0.3 s, then a fade to
    /// transparent in 0.7 s. That is 1 s in all, so PlayGameGo, started 1 s later, begins as the
    /// ready text finishes. OverGameReady hides the image 1 s after go, about 2 s plus a frame
    /// after the call.
    /// </summary>
    protected IEnumerator PlayGameReady()
    {
        yield return null;
        MusicManager.PlaySoundWithEvent(SoundEvent.ready);
        imgReady.gameObject.SetActive(true);
        Text txtReady = imgReady.transform.Find("txtReady").GetComponent<Text>();
        txtReady.text = DescManager.GetInstance().GetReadyDesc();
        // Scale and alpha are reset because the previous run left the text faded to 0 and at full
        // scale.
        txtReady.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        txtReady.color = new Color(1, 1, 1,1);
        Tweener twScale = txtReady.rectTransform.DOScale(1f, 0.3f);
        twScale.SetEase(Ease.OutBack);
        twScale.SetAutoKill();
        Tweener twFadeOut = txtReady.DOFade(0, 0.7f);
        twFadeOut.SetEase(Ease.InExpo);
        twFadeOut.SetAutoKill();
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(twScale);
        mySequence.Append(twFadeOut);
        StartCoroutine(PlayGameGo(1f));
    }

    protected IEnumerator PlayGameGo(float delay)
    {
        yield return new WaitForSeconds(delay);
        MusicManager.PlaySoundWithEvent(SoundEvent.go);
        imgReady.gameObject.SetActive(true);
        Text txtReady = imgReady.transform.Find("txtReady").GetComponent<Text>();
        txtReady.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        txtReady.color = new Color(1, 1, 1,1);
        txtReady.text = DescManager.GetInstance().GetGoDesc();
        txtReady.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tweener twScale = txtReady.rectTransform.DOScale(1f, 0.3f);
        twScale.SetEase(Ease.OutBack);
        twScale.SetAutoKill();
        Tweener twFadeOut = txtReady.DOFade(0, 0.7f);
        twFadeOut.SetEase(Ease.InExpo);
        twFadeOut.SetAutoKill();
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(twScale);
        mySequence.Append(twFadeOut);
        StartCoroutine(OverGameReady(1f));
    }

    protected IEnumerator OverGameReady(float delay)
    {
        yield return new WaitForSeconds(delay);
        imgReady.gameObject.SetActive(false);
    }

    public virtual void ShowBanScore()
    {
    }
}
