/*
 * Drives the HUD of a course level. At Awake it links itself to the scene's GameControl. It shows
 * up to three target markers that animate as each is passed and handles the skip, continue and
 * btnBullEye buttons. Skipping hides the course object, shows the skip panel and game data, and
 * sets Time.timeScale to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

public class CourseUiManager : GameUiBaseManager
{
    public GameCourseManager gameCourse;
    public Image btmTarget;
    
    private bool isSkip;
    
    public GameObject palSkipGame;
    public GameObject btmGameData;
    public Button btnGotoGame;
    public Button btnSkip;

    void Awake(){
        AwakeProc();
    }

    protected override void AwakeProc()
    {
        UIBaseManager.UiInit();
        // Needs a scene object named "SenceInit" that carries a GameSenceInitor; otherwise
        // GameObject.Find returns null and the next call throws.
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();

        isGameUiClick = false;
        gameControl = gameSenceInitor.gameController.GetComponent<GameControl>();
        sizeScreen.x = Screen.width;
        sizeScreen.y = Screen.height;
        Color tmpColor=panelMask.color;
        tmpColor.a=0;
        panelMask.color=tmpColor;
        
        cvsGame=GameObject.Find("cvsGame");
        InitPropPal();
    }

    protected override void StartProc()
    {
        LoadGameBorder();
    }
    
    public override void InitPropPal() {
        // The prop button starts hidden, and only its count text is filled, from
        // GamePropType.bullseye.
        if (palGameProp != null) {
            btnBullEye.gameObject.SetActive(false);
            btnBullEye.transform.Find("imgEffecting").gameObject.SetActive(false);
            btnBullEye.transform.Find("btmCount").Find("txtCount").GetComponent<Text>().text = GameDataManager.GetPropCount(GamePropType.bullseye).ToString();
        }
    }
    
    public void ShowTarget(){
        btmTarget.gameObject.SetActive(true);
    }
    
    public void HideTarget(){
        btmTarget.gameObject.SetActive(false);
    }

    public void ShowPassTarget(int index){
        // Only markers 1 to 3 exist. Index 2, for example, looks up child "imgArrow2"; any other
        // index is ignored.
        if(index<1||index>3){
            return;
        }
        string arrowName="imgArrow"+index;
        GameObject startArrow=btmTarget.transform.Find(arrowName).gameObject;
        Image imgStar=startArrow.transform.Find("imgFinish").GetComponent<Image>();
        imgStar.gameObject.SetActive(true);
        Tween twScale=imgStar.rectTransform.DOScale(1, 0.4f);
        twScale.SetAutoKill();
        Tween twMove=imgStar.rectTransform.DOLocalMoveY(0, 0.2f, false);
        twMove.SetAutoKill();
        Sequence seq=DOTween.Sequence();
        seq.Append(twScale);
        // Join runs the 0.2 s move alongside the 0.4 s scale instead of after it. The particle
        // appears after 0.2 s, when the move has ended.
        seq.Join(twMove);
        StartCoroutine(ShowPassPaticleDelay(0.2f,startArrow));
    }
    
    private IEnumerator ShowPassPaticleDelay(float delay,GameObject target){
        yield return new WaitForSeconds(delay);
        GameObject particle=target.transform.Find("tx_gkjs_jbshanguang_yin").gameObject;
        particle.SetActive(true);
    }
    
    public void ClickBtnSkip(){
        // isSkip is never cleared in this class, so a skip can happen only once per instance.
        if(isSkip){
            return;
        }
        isSkip=true;
        MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
        gameControl.SkipGame();
        gameCourse.gameObject.SetActive(false);
        palSkipGame.SetActive(true);
        btmGameData.SetActive(true);
        // Sets the time scale back to 1 so time runs at normal speed while the skip panel shows.
        Time.timeScale=1;
    }
    
    public void ClickBtnGotoGame(){
        gameControl.setShootStatus(ShootStatus.gameOver);
    }
    
    public void ClickBtnGotoGameBegan() {
        UIBaseManager.MakeBtnScale(btnGotoGame ,true);
    }
    
    public void ClickBtnGotoGameCancle() {
        UIBaseManager.MakeBtnScale(btnGotoGame ,false);
    }
    
    public void FinishCourse(){
        UIBaseManager.PushBorder("palCourseAward", BorderShowMode.scaleUp);
        btnSkip.gameObject.SetActive(false);
        btmGameData.gameObject.SetActive(false);
    }
    
    public override void ClickBtnBulleye(){
        MusicManager.PlaySoundWithEvent (SoundEvent.excting, -1);
        CancelButtonClicked();
        gameControl.isBullEye=true;
        // Disabled so it cannot be pressed again while the effect shows. The cast that follows
        // needs gameControl to be a CourseControl; any other type throws InvalidCastException.
        btnBullEye.interactable=false;
        btnBullEye.transform.Find("imgEffecting").gameObject.SetActive(true);
        ((CourseControl)gameControl).gameCourse.TryUsingPropProc();
    }
}
