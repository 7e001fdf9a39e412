/*
 * Runs a two-slot matchmaking screen. On each enable it resets its state, fills the local player's
 * slot and marks the other slot as the one being searched, then starts a spinner, a repeating
 * sound and an opponent search, and slides both panels sideways. After a random wait of 3 to 5
 * seconds it locks the back action and charges the entry fee. It then resets the AI data, fills in
 * the opponent from the search result or a generated robot, and loads the next scene one second
 * later. Subclasses can override the self index, fee, stage and AI source.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClassicMatching : MonoBehaviour
{
  public Image imgBtmPlayer1;
  public Image imgBtmPlayer2;
  public Button btnBack;

  /// <summary>
  /// Gates the Escape key in UpdateProc. StopMatchDelay clears it just before the fee is charged,
  /// so the screen cannot be left after paying.
  /// </summary>
  private bool isCanBack = true;
  /// <summary>
  /// Set by InitPlayerData to the slot whose index is not self. StartMatch and UpdateOpponentInfo
  /// read it, so InitData must run before them.
  /// </summary>
  private Image imgBtmPlayerMatch;
  private int self;
  /// <summary>
  /// Keeps the PlayMatchSound chain looping; StopMatchDelay sets it to false to end the chain.
  /// </summary>
  private bool isMatch;
  protected bool isInit = false;
  /// <summary>
  /// Captured on the first enable only; later enables restore them so the fly-out always starts
  /// from the original layout and not from the last shifted spot.
  /// </summary>
  private Vector3 posPlayer1Bottom, posPlayer2Bottom;

  /// <summary>
  /// The first enable records the panel positions, and every later enable restores them before
  /// repeating the same setup.
  /// </summary>
  void OnEnable()
  {
    if (!isInit)
    {
      StartProc();
      isInit = true;
    }
    else
    {
      OnEnableProc();
    }
  }

  void OnDisable()
  {
    UIBaseManager.OnDisableProc();
  }

  protected virtual void StartProc()
  {
    UIBaseManager.UiInit();
    posPlayer1Bottom = imgBtmPlayer1.transform.localPosition;
    posPlayer2Bottom = imgBtmPlayer2.transform.localPosition;

    InitData();
    StartMatch();
    StartCoroutine(PlayerFlyOut());
  }

  protected virtual void OnEnableProc()
  {
    UIBaseManager.UiInit();
    imgBtmPlayer1.transform.localPosition = posPlayer1Bottom;
    imgBtmPlayer2.transform.localPosition = posPlayer2Bottom;

    InitData();
    StartMatch();
    StartCoroutine(PlayerFlyOut());
  }

  protected virtual int GetSelf()
  {
    return ClassicDataManager.GetCurClassicData().self;
  }

  protected virtual int GetFee()
  {
    return ClassicDataManager.GetCurClassicData().fee;
  }

  void InitData()
  {
    isCanBack = true;
    btnBack.gameObject.SetActive(true);
    isMatch = false;
    GameSDKManager.s_instance.platformSdkFactory.isFindOpponent = false;

    self = GetSelf();
    // Index 1 maps to imgBtmPlayer1 and 2 to imgBtmPlayer2; self is compared against these
    // indices.
    for (int i = 1; i <= 2; i++)
    {
      InitPlayerData(i);
    }
  }

  protected void InitPlayerData(int index)
  {
    Image imgPlayer = imgBtmPlayer1;
    if (index == 2)
    {
      imgPlayer = imgBtmPlayer2;
    }
    Image btmHead = imgPlayer.transform.Find("btmHead").GetComponent<Image>();
    //head
    Image imgHead = btmHead.transform.Find("imgHead").GetComponent<Image>();
    Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();

    //entry
    Image imgFee = imgPlayer.transform.Find("imgBtmFee").GetComponent<Image>();
    Text txtFee = imgFee.transform.Find("txtFee").GetComponent<Text>();
    txtFee.text = GetFee().ToString();

    //name
    Text txtName = btmHead.transform.Find("txtName").GetComponent<Text>();
    string txtStr = string.Empty;
    // The own slot shows the head and name, while the other slot shows the spinner and "????" and
    // becomes the match slot.
    if (self == index)
    {
      palMatch.gameObject.SetActive(false);
      imgHead.gameObject.SetActive(true);
      if (GameConfig.isUseGoogleHead == false)
      {
        UIBaseManager.RefreshHeadImage(imgHead, HeadManager.selfHead);
      }
      txtStr = GameDataManager.GetPlayerName();

      //由于一开始贴图是空的，需要等网络贴图下来才刷新贴图
      if (GameSDKManager.s_instance.GetGoogleLoginStatus() && GameConfig.isUseGoogleHead)
      {
        UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.selfHead);
      }
    }
    else
    {
      imgHead.gameObject.SetActive(false);
      palMatch.gameObject.SetActive(true);
      imgBtmPlayerMatch = imgPlayer;
      txtStr = "????";
    }
    txtName.text = txtStr;
  }

  void StartMatch()
  {
    //随机匹配时间
    float matchDelay = Random.Range(3f, 5f);
    MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchBegin);

    //matching
    Image btmHead = imgBtmPlayerMatch.transform.Find("btmHead").GetComponent<Image>();
    Image palMatch = btmHead.transform.Find("palMatch").GetComponent<Image>();
    palMatch.GetComponent<CircularRolling>().StartRolling(12);
    isMatch = true;

    StartCoroutine(PlayMatchSound(0.2f));
    StartCoroutine(StopMatchDelay(matchDelay));

    // Rush mode requests difficulty 1 and every other mode requests 0.
    int gameDifficult = 0;
    if (GameDataManager.gameMode == GameMode.rush)
    {
      gameDifficult = 1;
    }
    GameSDKManager.s_instance.SetRivalHeadTexture(null);
    GameSDKManager.s_instance.BeginMatchOneOppentProc(this, gameDifficult);
  }

  IEnumerator PlayMatchSound(float delay)
  {
    yield return new WaitForSeconds(delay);
    // The flag is checked after the wait, so once it is cleared no further match sound plays.
    if (isMatch)
    {
      MusicManager.PlaySoundWithEvent(SoundEvent.classicMatching);
      StartCoroutine(PlayMatchSound(0.2f));
    }
  }

  IEnumerator StopMatchDelay(float delay)
  {
    yield return new WaitForSeconds(delay);
    isCanBack = false;
    isMatch = false;
    btnBack.gameObject.SetActive(false);
    MusicManager.PlaySoundWithEvent(SoundEvent.classicMatchFinish);

    // Within this class the fee is charged only here, after the back button is hidden.
    GameDataManager.ChangeGoldOnline(-GetFee());

    GetAiMatch().ResetAiData();

    UpdateOpponentInfo();

    UIBaseManager.RemoveCurUI();
    StartCoroutine(StartGameDelay(1));
  }

  protected virtual int GetCurStage()
  {
    return ClassicDataManager.curLevel + 1;
  }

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

    Image imgCountry = btmHead.transform.Find("imgCountry").GetComponent<Image>();

    //匹配对手信息
    if (GameSDKManager.s_instance.platformSdkFactory.isFindOpponent == true)
    {
      RobotManager.GeneralGoogleRobotInfo(GameSDKManager.s_instance.GetGameLBList()[0].name, ClassicDataManager.curLevel);
      txtName.text = RobotManager.curRobot.name;

      // 判断是否使用google头像，是的话刷新贴图，否的话还是使用之前的方式刷新贴图
      if (GameConfig.isUseGoogleHead == false)
      {
        UIBaseManager.RefreshHeadImage(imgHead, RobotManager.curRobot.head);
      }
      else
      {
        UIBaseManager.RefreshGoogleHeadImage(imgHead, TextrueIndex.oppentHead);
      }
    }
    else
    {
      if (Random.Range(0, 2) == 0)
      {
        GameDataManager.GeneralOtherId();
        RobotManager.GeneralGoogleRobotInfo(GameDataManager.otherShowUserId, ClassicDataManager.curLevel);
      }
      else
      {
        RobotManager.GeneralConfRobotInfo(ClassicDataManager.curLevel);
      }
      txtName.text = RobotManager.curRobot.name;

      // Only this branch sets the country flag and calls EndProc.
      UIBaseManager.RefreshCountrySprite(RobotManager.curRobot.country, ref imgCountry);
      GameSDKManager.s_instance.platformSdkFactory.EndProc();
    }
  }

  IEnumerator StartGameDelay(float delay)
  {
    yield return new WaitForSeconds(delay);
    StartCoroutine(SceneOperator.loadScene());
  }

  void Update()
  {
    UpdateProc();
  }

  protected void UpdateProc()
  {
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
    UIBaseManager.EspaseProc();
  }

  IEnumerator PlayerFlyOut()
  {
    // Waits one frame before reading the panels' positions and sizes.
    yield return null;

    Vector3 posBtmPlayer1 = imgBtmPlayer1.transform.localPosition;
    // Player 1 moves right by its own width and player 2 moves left by its own width, each over
    // 0.3 seconds with an OutBack ease. For example, a 400-wide panel at x 0 ends at x 400.
    posBtmPlayer1.x += imgBtmPlayer1.rectTransform.rect.width;
    UIBaseManager.FlyOut(imgBtmPlayer1.gameObject, posBtmPlayer1, 0.3f, Ease.OutBack);

    Vector3 posBtmPlayer2 = imgBtmPlayer2.transform.localPosition;
    posBtmPlayer2.x -= imgBtmPlayer2.rectTransform.rect.width;
    UIBaseManager.FlyOut(imgBtmPlayer2.gameObject, posBtmPlayer2, 0.3f, Ease.OutBack);
  }

  public void MatchOppentSuccessCallback()
  {
    //下载对手贴图
    string uri = GameSDKManager.s_instance.GetGameLBList()[0].headUri;
    UIBaseManager.DownloadTexture(uri, TextrueIndex.oppentHead, this);
  }

  protected virtual GameDentargBase GetAiMatch()
  {
    // Overridable so a subclass can return a different AI, whose ResetAiData runs when the match
    // ends.
    return ClassicDentargMatch.GetInstance();
  }
}
