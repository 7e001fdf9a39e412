/*
 * Drives the emote exchange shown beside the two players' faces: the player opens a panel of
 * emotes and picks one, and an AI rival may show emotes of its own. Start decides which face image
 * belongs to whom, rolls whether the rival emotes at all, picks an opening mood and may schedule a
 * first rival emote. A pick runs through PlayerSendFace, which checks the shared cooldown flag,
 * animates the player's face and, when the shooter is the player, may set a reply mood.
 * GeneralRivalFaceShow then turns that mood into a delayed rival emote. aiFaceInfo carries the
 * pending mood, its delay range and whether a reply is still in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GameFace : MonoBehaviour {

    public GameUiBaseManager gameUi;

    [HideInInspector]
    public ClassicControl multyGameControl;

    public Button btnFace; //召唤按钮
    public Button btnCancle; //取消按钮

    public Image imgFaceList;
    public Image face1;
    public Image face2;

    /// <summary>
    /// Holds the mood waiting to be shown, the min and max delay before showing it, and isInShow,
    /// which blocks new replies until a reply has finished playing.
    /// </summary>
    public AiFaceInfo aiFaceInfo;

    protected Image selfFace;
    protected Image rivalFace;

    /// <summary>
    /// Shared by the panel button (0.3 s lock) and by sending an emote (3 s lock); while it is
    /// true, both ClickBtnFace and PlayerSendFace ignore the request.
    /// </summary>
    protected bool isFaceCd;
    public bool isShowFace; //是否正在显示表情面板

    public bool isRivalShowFace; //是否对手（Ai）会出表情

    /// <summary>
    /// Read by CheckReplyPlayerFace to choose the rival's reply; stays none until the player has
    /// sent an emote.
    /// </summary>
    protected FaceType lastPlayerFace; //玩家最后出的表情

	private void Start () {
        multyGameControl = (ClassicControl)gameUi.gameControl;
        isFaceCd = false;
        isShowFace = false;
        lastPlayerFace = FaceType.none;
        btnFace.gameObject.SetActive(true);
        btnCancle.gameObject.SetActive(false);
        HideFaceList();

        // Must run before the HideFace calls below, which scale selfFace and rivalFace.
        SetSelfFaceOrRival();

        // Must come before InitAiStartMood, which leaves the mood none when the rival does not
        // emote.
        WillRivalShowFace();
        InitAiStartMood();

        HideFace(true);
        HideFace(false);

        // Schedules the opening emote if InitAiStartMood picked a mood; otherwise it does nothing.
        GeneralRivalFaceShow();
    }

    private void WillRivalShowFace() {
        // Random.Range with ints excludes the upper bound, so this draws 0 to 4, and the rival
        // emotes in 3 of 5 matches (60%).
        if (Random.Range(0, 5) < 3) {
            isRivalShowFace = true;
        }
        else {
            isRivalShowFace = false;
        }
    }

    //根据玩家所在的方向，来确定，哪个是自己的脸，哪个是对手的脸
    private void SetSelfFaceOrRival() {
        int self = 1;
        // Solo classic reads the classic data; every other mode reads the round data.
        if (GameDataManager.gameMode == GameMode.classicsolo) {
            self = ClassicDataManager.GetCurClassicData().self;
        } else {
            self = RoundDataManager.GetCurRoundData().self;
        }
        // A self value of 1 gives the player face1; any other value gives the player face2.
        if (self == 1) {
            selfFace = face1;
            rivalFace = face2;
        } else {
            selfFace = face2;
            rivalFace = face1;
        }
    }

    private void InitAiStartMood() {
        aiFaceInfo = new AiFaceInfo();
        aiFaceInfo.aiMood = AiMood.none;
        if (!isRivalShowFace) {
            return;
        }
        bool isPlayerOnTheOffensive = false; //玩家是否自己先手
        if (GameDataManager.gameMode == GameMode.classicsolo) {
            if (ClassicDataManager.IsPlayerOnTheOffensive()) {
                isPlayerOnTheOffensive = true;
            }
        } else if (GameDataManager.gameMode == GameMode.round) {
            if (RoundDataManager.IsPlayerOnTheOffensive()) {
                isPlayerOnTheOffensive = true;
            }
        }
        // When the player moves first, half the time the rival opens friendly (2/3) or publicity
        // (1/3), so friendly comes out 1/3 and publicity 1/6 overall; in the other half, fear or
        // pride may be set from trophies.
        if (isPlayerOnTheOffensive) { //如果是玩家先手，AI设定开场情绪
            if (Random.Range(0, 2) == 1) {
                if (Random.Range(0, 3) < 2) {
                    aiFaceInfo.aiMood = AiMood.friendly;
                } else {
                    aiFaceInfo.aiMood = AiMood.publicity;
                }
            } else {//AI根据情况设定开场情绪
                if (Random.Range(0, 3) == 1) { //1/3的概率去设定 胆怯或者自负
                    if (GameDataManager.gameMode == GameMode.round) { //round模式，玩家奖杯比对手多50以上，胆怯
                        int totalTrophy = GameDataManager.GetTotalTrophy();
                        int aiTrophy = RoundMatchBase.GetInstance().aiTrophy;
                        // Example: a player with 200 trophies against a rival with 140 gives 200 >
                        // 190, so the rival opens in fear; at 190 or below nothing is set here.
                        if (totalTrophy > aiTrophy + 50) {
                            aiFaceInfo.aiMood = AiMood.fear;
                            return;
                        }
                    } else if (GameDataManager.gameMode == GameMode.classicsolo) { //经典赛模式，玩家奖杯低于对手加50，自负
                        int totalTrophy = GameDataManager.GetTotalTrophy();
                        int aiTrophy = ClassicDentargMatch.GetInstance().aiTrophy;
                        // Example: a player with 150 trophies against a rival with 120 gives 150 <
                        // 170, so the rival opens proud; a player at 170 or more leaves the mood
                        // none.
                        if (totalTrophy < aiTrophy + 50) {
                            aiFaceInfo.aiMood = AiMood.pround;
                            return;
                        }
                    }
                }
                aiFaceInfo.aiMood = AiMood.none;
            }
        } else {
            aiFaceInfo.aiMood = AiMood.none;
        }
        // The opening emote then waits between 3 and 8 seconds, drawn in GeneralRivalFaceShow.
        if (aiFaceInfo.aiMood != AiMood.none) {
            aiFaceInfo.minDelay = 3f;
            aiFaceInfo.maxDelay = 8f;
        }
    }
    



    /// <summary>
    /// 缩放表情选择面板 为 隐藏
    /// </summary>
    private void HideFaceList() {
        // A zero scale hides the panel at once without a tween, while ShowFaceList grows it back
        // to full size over 0.3 s.
        imgFaceList.transform.localScale = new Vector3(0f, 0f, 0f);
    }


    /// <summary>
    /// 缩放表情选择面板 为 显示
    /// </summary>
    private void ShowFaceList() {
        imgFaceList.rectTransform.DOScale(1f, 0.3f);
    }


    /// <summary>
    /// 缩放表情图片面板 为 隐藏
    /// </summary>
    private void HideFace(bool isSelf) {
        if (isSelf) {
            // Only the background image is zeroed; the inner face child keeps its last tweened
            // scale and is hidden through its parent.
            selfFace.transform.localScale = new Vector3(0f, 0f, 0f);
        } else {
            rivalFace.transform.localScale = new Vector3(0f, 0f, 0f);
        }
    }

    public IEnumerator ShowSelfFace(FaceType type) {
        MusicManager.PlaySoundWithEvent(SoundEvent.showFace);
        // Expects a child named face under the background; the sprite is loaded from Resources on
        // each call through GetFacePath.
        Image face = selfFace.transform.Find("face").GetComponent<Image>();
        face.overrideSprite = Resources.Load(GetFacePath(type), typeof(Sprite)) as Sprite;

        // Timeline: the background grows to 1.2 over 0.2 s, after 0.3 s the face pops to 1.3,
        // after 0.2 s it settles to 1.1, then it holds 2 s before HideFace, about 2.5 s in all.
        selfFace.rectTransform.DOScale(1.2f, 0.2f); //缩放背景
        yield return new WaitForSeconds(0.3f);
        face.rectTransform.DOScale(1.3f, 0.2f); //缩放表情 
        yield return new WaitForSeconds(0.2f);
        face.rectTransform.DOScale(1.1f, 0.2f);
        yield return new WaitForSeconds(2f);
        HideFace(true);
    }

    public string GetFacePath(FaceType type) {
        // Builds a Resources path by appending the emote name; none and any unlisted value fall
        // back to smile.
        string path = "ArcherySprite/ArcheryStar/face/";
        switch (type) {
            case FaceType.smile:
                path += "smile";
                break;
            case FaceType.cool:
                path += "cool";
                break;
            case FaceType.anger:
                path += "anger";
                break;
            case FaceType.pround1:
                path += "pround1";
                break;
            case FaceType.pround2:
                path += "pround2";
                break;
            case FaceType.depressed:
                path += "depressed";
                break;
            case FaceType.but:
                path += "but";
                break;
            case FaceType.fear:
                path += "fear";
                break;
            case FaceType.boring:
                path += "boring";
                break;
            default:
                path += "smile";
                break;
        }
        return path;
    }

    public void ShowRivalFace() {
    }

    /// <summary>
    /// 重设发送表情CD
    /// </summary>
    protected IEnumerator CancelFaceCd(float delay) {
        // Runs as a coroutine, so the flag clears after the delay only if this component stays
        // active that long.
        yield return new WaitForSeconds(delay);
        isFaceCd = false;
    }

    /// <summary>
    /// 触发显示表情按钮（主按钮-1）
    /// </summary>
    public void ClickBtnFace() {
        if (isFaceCd) {
            return;
        }
        // The 0.3 s lock matches the panel's 0.3 s scale tween, so a repeated press or an emote
        // pick during the opening is ignored.
        isFaceCd = true;
        isShowFace = true;
        //给个cd，等动画完成之后解除
        StartCoroutine(CancelFaceCd(0.3f));
        ShowFaceList();//表情面板
        btnCancle.gameObject.SetActive(true); //显示取消面板按钮
    }
    public void ClickBtnFaceBegan() {
        // Sets the shared isGameUiClick flag on the game UI and scales the cancel button;
        // ClickBtnFaceCanle reverses both.
        UIBaseManager.MakeBtnScale(btnCancle, true);
        multyGameControl.GetGameUi().isGameUiClick = true;
    }
    public void ClickBtnFaceCanle() {
        UIBaseManager.MakeBtnScale(btnCancle, false);
        multyGameControl.GetGameUi().isGameUiClick = false;
    }

    public void ClickBtnFaceCanleBegan() {
        multyGameControl.GetGameUi().isGameUiClick = true;
    }
    public void ClickBtnFaceCanleCancle() {
        multyGameControl.GetGameUi().isGameUiClick = false;
    }
    /// <summary>
    /// 取消表情面板(适用于，屏幕左下触发打开表情面板的取消按钮,和中央的表情面板外的空白按键)（主按钮-2）
    /// </summary>
    public void ClickBtnCancelFace() {
        // Clears isGameUiClick as well, so closing the panel also releases the flag set by the
        // press handlers.
        multyGameControl.GetGameUi().isGameUiClick = false;
        HideFaceList(); //隐藏表情选择面板
        btnCancle.gameObject.SetActive(false); //隐藏取消按钮
        isShowFace = false;
    }

    /// <summary>
    /// Returns true while the cooldown is on; otherwise it starts a 3 s cooldown and returns false,
    /// so the caller can send at most one emote per 3 s.
    /// </summary>
    protected bool CheckIsFaceCd() {
        if (isFaceCd) {
            return true;
        }
        isFaceCd = true;
        //给3秒后设置成false, 表情cd
        StartCoroutine(CancelFaceCd(3f));
        //表情按钮 返回到 用表情的主按钮状态
        btnCancle.gameObject.SetActive(false);
        return false;
    }

    /// <summary>
    /// Generic press handlers: isGameUiClick is set here and cleared in ClickBtnCancel.
    /// </summary>
    public void ClickBtnBegan() {
        multyGameControl.GetGameUi().isGameUiClick = true;
    }
    public void ClickBtnCancel() {
        multyGameControl.GetGameUi().isGameUiClick = false;
    }
    protected void PlayerSendFace(FaceType type) {
        // On the success path the cooldown check also hides the cancel button, so only the main
        // emote button stays visible.
        if (CheckIsFaceCd()) {
            return;
        }
        StartCoroutine(ShowSelfFace(type));
        HideFaceList();
        multyGameControl.GetGameUi().isGameUiClick = false;
        isShowFace = false;
        lastPlayerFace = type;
        // The rival only considers a reply when shooterManager.isSelf is true.
        if (multyGameControl.shooterManager.isSelf) {
            CheckReplyPlayerFace();
        }
    }
    public void ClickBtnSmile() {
        PlayerSendFace(FaceType.smile);
    }

    public void ClickBtnCool() {
        PlayerSendFace(FaceType.cool);
    }

    public void ClickBtnAnger() {
        PlayerSendFace(FaceType.anger);
    }

    public void ClickBtnPround1() {
        PlayerSendFace(FaceType.pround1);
    }

    public void ClickBtnPround2() {
        PlayerSendFace(FaceType.pround2);
    }

    public void ClickBtnDepressed() {
        PlayerSendFace(FaceType.depressed);
    }

    public void ClickBtnBut() {
        PlayerSendFace(FaceType.but);
    }

    public void ClickBtnFear() {
        PlayerSendFace(FaceType.fear);
    }

    public void ClickBtnBoring() {
        PlayerSendFace(FaceType.boring);
    }



    public FaceType GeneralRivalFace() {
        FaceType face = FaceType.none;
        // Maps the pending mood to an emote; mood none and any unlisted mood yield FaceType.none,
        // which GeneralRivalFaceShow treats as nothing to show.
        switch (aiFaceInfo.aiMood) {
            case AiMood.friendly:
                face = GeneralFaceTypeWhenFriendly();
                break;
            case AiMood.publicity:
                face = GeneralFaceTypeWhenPublicity();
                break;
            case AiMood.pround:
                face = GeneralFaceTypeWhenPround();
                break;
            case AiMood.depressed:
                face = GeneralFaceTypeWhenDepressed();
                break;
            case AiMood.anger:
                face = GeneralFaceTypeWhenAnger();
                break;
            case AiMood.fear:
                face = GeneralFaceTypeWhenFear();
                break;
            case AiMood.boring:
                face = GeneralFaceTypeWhenBoring();
                break;
            case AiMood.but:
                face = GeneralFaceTypeWhenBut();
                break;
            default:

                break;
        }
        return face;
    }

    protected FaceType GeneralFaceTypeWhenFriendly() {
        return FaceType.smile;
    }

    protected FaceType GeneralFaceTypeWhenPublicity() {
        return FaceType.cool;
    }

    protected FaceType GeneralFaceTypeWhenPround() {
        // First a 1 in 4 chance of cool, else an even pick of pround1, cool or pround2, so cool
        // comes out 1/2 overall and each pround face 1/4.
        if (Random.Range(0, 4) == 1) {
            return FaceType.cool;
        }
        int index = Random.Range(0, 3);
        if (index == 0) {
            return FaceType.pround1;
        } else if (index == 1) {
            return FaceType.cool;
        } else {
            return FaceType.pround2;
        }
    }

    protected FaceType GeneralFaceTypeWhenDepressed() {
        return FaceType.depressed;
    }

    protected FaceType GeneralFaceTypeWhenAnger() {
        return FaceType.anger;
    }

    protected FaceType GeneralFaceTypeWhenFear() {
        return FaceType.fear;
    }

    protected FaceType GeneralFaceTypeWhenBoring() {
        return FaceType.boring;
    }

    protected FaceType GeneralFaceTypeWhenBut() {
        return FaceType.but;
    }

    public void GeneralRivalFaceShow() {
        if (!isRivalShowFace) {
            return;
        }
        FaceType type = GeneralRivalFace();
        if (type == FaceType.none) {
            return;
        }
        // Float Random.Range includes both ends, for example 2 to 5 s for most replies; the mood
        // is cleared right away so a later call cannot schedule the same emote twice.
        float delay = Random.Range(aiFaceInfo.minDelay, aiFaceInfo.maxDelay);
        aiFaceInfo.aiMood = AiMood.none;
        StartCoroutine(ShowRivalFace(type, delay));

    }

    public IEnumerator ShowRivalFace(FaceType type, float delay) {
        yield return new WaitForSeconds(delay);
        //do show face
        MusicManager.PlaySoundWithEvent(SoundEvent.showFace);
        Image face = rivalFace.transform.Find("face").GetComponent<Image>();
        face.overrideSprite = Resources.Load(GetFacePath(type), typeof(Sprite)) as Sprite;
        // Same pop sequence as the player's face, except the background grows over 0.3 s and the
        // emote holds 3 s, ending about 3.5 s after the delay.
        rivalFace.rectTransform.DOScale(1.2f, 0.3f); //缩放背景
        yield return new WaitForSeconds(0.3f);
        face.rectTransform.DOScale(1.3f, 0.2f); //缩放显示
        yield return new WaitForSeconds(0.2f);
        face.rectTransform.DOScale(1.1f, 0.2f);
        yield return new WaitForSeconds(3f);
        HideFace(false);
        // Clearing isInShow lets CheckReplyPlayerFace answer the player's next emote again.
        aiFaceInfo.isInShow = false;
    }

    /// <summary>
    /// Ignored when the rival does not emote; otherwise it stores the reply mood and its delay
    /// range and marks a reply in progress until ShowRivalFace finishes.
    /// </summary>
    public void SetAiFace(AiMood mood, float minDelay, float maxDelay) {
        if (!isRivalShowFace) {
            return;
        }
        aiFaceInfo.aiMood = mood;
        aiFaceInfo.minDelay = minDelay;
        aiFaceInfo.maxDelay = maxDelay;
        aiFaceInfo.isInShow = true;
    }

    public bool CheckReplyPlayerFace() {
        if (!isRivalShowFace) {
            return false;
        }
        // While a reply is pending or playing, the player's emotes get no further reply.
        if (aiFaceInfo.isInShow) {
            return false;
        }
        if (lastPlayerFace == FaceType.none) {
            return false;
        }
        bool bRet = false;

        // Smile and cool share one rule, as do both pround faces; the chosen rule may set a mood
        // through SetAiFace.
        switch (lastPlayerFace) {
            case FaceType.smile:
            case FaceType.cool:
                bRet = IsReplySmile();
                break;
            case FaceType.pround1:
            case FaceType.pround2:
                bRet = IsReplyPround();
                break;
            case FaceType.anger:
                bRet = IsReplyAnger();
                break;
            case FaceType.fear:
                bRet = IsReplyFear();
                break;
            case FaceType.depressed:
                bRet = IsReplyDepressed();
                break;
            case FaceType.boring:
                bRet = IsReplyBoring();
                break;
            case FaceType.but:
                bRet = IsReplyBut();
                break;
            default:
                break;
        }
        // Called whether or not a reply was set; with no mood pending it shows nothing.
        GeneralRivalFaceShow();
        return bRet;
    }

    protected bool IsReplySmile() {
        // Replies only when the player is not on the offensive, and then 1 time in 3, picking
        // friendly or publicity with equal odds.
        if (!isPlayerOnTheOffensive() && Random.Range(0, 3) == 0) { //only 33%
            if (Random.Range(0, 2) == 0) {
                SetAiFace(AiMood.friendly, 2f, 5f);
            } else {
                SetAiFace(AiMood.publicity, 2f, 5f);
            }
            return true;
        }
        return false;
    }


    protected bool IsReplyPround() {
        if (Random.Range(0, 3) == 0) { //only 33%
            // Index 0 to 3 gives depressed, fear, anger or but with equal odds, so each of these
            // moods has a 1/12 chance per proud emote.
            int index = Random.Range(0, 4);
            if (index == 0) {
                SetAiFace(AiMood.depressed, 2f, 5f);
            } else if (index == 1) {
                SetAiFace(AiMood.fear, 2f, 5f);
            } else if (index == 2) {
                SetAiFace(AiMood.anger, 2f, 5f);
            } else {
                SetAiFace(AiMood.but, 2f, 5f);
            }
            return true;
        }
        return false;
    }

    protected bool IsReplyAnger() {
        if (Random.Range(0, 3) == 0) { // only 33%
            int index = Random.Range(0, 3);
            if (index == 0) {
                SetAiFace(AiMood.fear, 2f, 5f);
            } else if (index == 1) {
                SetAiFace(AiMood.pround, 2f, 5f);
            } else {
                SetAiFace(AiMood.anger, 2f, 5f);
            }
            return true;
        }
        return false;
    }

    protected bool IsReplyFear() {
        // The roll here is 1 in 4 rather than the 1 in 3 of the other rules; pround, anger or but
        // are then picked evenly.
        if (Random.Range(0, 4) == 0) { //only 25%
            int index = Random.Range(0, 3);
            if (index == 0) {
                SetAiFace(AiMood.pround, 2f, 5f);
            } else if (index == 1) {
                SetAiFace(AiMood.anger, 2f, 5f);
            } else {
                SetAiFace(AiMood.but, 2f, 5f);
            }
            return true;
        }
        return false;
    }

    protected bool IsReplyDepressed() {
        // The replies to depressed, boring and but use a wider 2 to 6 s delay window.
        if (Random.Range(0, 3) == 0) { // only 33%
            int index = Random.Range(0, 2);
            if (index == 0) {
                SetAiFace(AiMood.but, 2f, 6f);
            } else {
                SetAiFace(AiMood.pround, 2f, 6f);
            }
            return true;
        }
        return false;
    }

    protected bool IsReplyBoring() {
        if (Random.Range(0, 3) == 0) { // only 33%
            int index = Random.Range(0, 2);
            if (index == 0) {
                SetAiFace(AiMood.anger, 2f, 6f);
            } else {
                SetAiFace(AiMood.but, 2f, 6f);
            }
            return true ;
        }
        return false;
    }

    protected bool IsReplyBut() {
        if (Random.Range(0, 3) == 0) {// only 33%
            int index = Random.Range(0, 3);
            if (index == 0) {
                SetAiFace(AiMood.but, 2f, 6f);
            } else if (index == 1) {
                SetAiFace(AiMood.depressed, 2f, 6f);
            } else {
                SetAiFace(AiMood.anger, 2f, 6f);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only in solo classic or round mode when that mode's data says the player moves first;
    /// any other mode counts as not offensive.
    /// </summary>
    protected bool isPlayerOnTheOffensive() {
        if (GameDataManager.gameMode == GameMode.classicsolo) {
            if (ClassicDataManager.IsPlayerOnTheOffensive()) {
                return true;
            }
        } else if (GameDataManager.gameMode == GameMode.round) {
            if (RoundDataManager.IsPlayerOnTheOffensive()) {
                return true;
            }
        }
        return false;
    }

}
