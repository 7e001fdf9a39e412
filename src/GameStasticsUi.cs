/*
 * Fills a Unity statistics panel each time it is enabled: level and experience bar, avatar, flag
 * and name, a grid of statistic rows, gold won, trophies and league, plus an achievement badge.
 * OnEnable runs InitUi, which resets the two click guards and then reads everything from static
 * data managers. The Google login and logout buttons go through GameSDKManager.
 * RefeshSelfWhenLoginSuc redraws both this panel and the TopUiManager header. The achievement
 * button opens a border whose close event runs the badge check again.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStasticsUi : MonoBehaviour
{
    public TopUiManager topUiManager;
    public Image imgBtmBaseInfo;
    public GameObject staisticsContent;
    public Image palMask;
    public Button btnGoogleLogin;
    public Button btnGoogleLogout;
    public Text txtWinGold;
    public Text txtTrophy;
    public Text txtLeagueLev;
    public Button btnAchieve;

    /// <summary>
    /// Set by the first click on either the login or the logout button and cleared only by InitUi.
    /// Within one enabled session, only one of those clicks does anything, even if that click
    /// returned early.
    /// </summary>
    private bool isLoginin = false;
    /// <summary>
    /// Guards against double-opening the achievement border; UnlockAchieveLock clears it two
    /// seconds after a click, and InitUi clears it on enable.
    /// </summary>
    private bool isClickAchieve = false;

    void InitUi()
    {
        UIBaseManager.UiInit(palMask, null);

        isLoginin = false;
        isClickAchieve = false;

        InitSelfInfo();
        LoadStatiscticsContent();

        CheckAchivementInfo();
    }

    /// <summary>
    /// Called on enable and again whenever the achievement border closes. It needs btnAchieve to
    /// have children named imgReceive (with txtCount) and light. For example, a count of 3 shows
    /// the badge reading "3" and starts the light rotating.
    /// </summary>
    private void CheckAchivementInfo()
    {
        int canReceiveCount = AchievementDataManager.GetCanReceiveCount();
        Transform imgReceive = btnAchieve.transform.Find("imgReceive");
        RotationZLoop scriptLight = btnAchieve.transform.Find("light").GetComponent<RotationZLoop>();
        if (canReceiveCount > 0)
        {
            imgReceive.gameObject.SetActive(true);
            imgReceive.Find("txtCount").GetComponent<Text>().text = canReceiveCount.ToString();
            scriptLight.gameObject.SetActive(true);
            scriptLight.StartMoveLater();
        }
        else
        {
            // The rotation is stopped before its object is hidden, so it does not carry on while
            // the badge is off.
            scriptLight.Stop();
            scriptLight.gameObject.SetActive(false);
            imgReceive.gameObject.SetActive(false);
        }

    }


    void OnEnable()
    {
        InitUi();
    }

    void OnDisable()
    {
        UIBaseManager.OnDisableProc();

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIBaseManager.EspaseProc();
        }
    }

    /*
        初始化个人信息
    */
    void InitSelfInfo()
    {
        Text txtLev = imgBtmBaseInfo.transform.Find("txtLev").GetComponent<Text>();        
        // For example, level 7 shows "lev 7".
        txtLev.text = "lev " + GameDataManager.lev;

        Slider sldExp = imgBtmBaseInfo.transform.Find("sldExp").GetComponent<Slider>();
        sldExp.value = GameDataManager.CalPrecentGrade();

        Text txtExpPercent = imgBtmBaseInfo.transform.Find("txtExpPercent").GetComponent<Text>();
        // Shows experience within the current level over the amount needed for the next one. With
        // lev 7, the denominator is GetLevNeedExp(8).
        txtExpPercent.text = GameDataManager.GetCurLevGradeExp() + "/" + GameDataManager.GetLevNeedExp( GameDataManager.lev + 1 );

        // GameConfig chooses where the avatar comes from: the Google profile picture, or a sprite
        // chosen through HeadManager.
        if (GameConfig.isUseGoogleHead)
        {
            RefreshGoogleLoginSelfLB();

        }
        else
        {
            RefreshGoogleSelfLB();
        }
    }

    /*
        服务器登陆的情况下（非googleLogin）初始化自己的头像信息
    */
    void RefreshGoogleSelfLB()
    {
        Text txtGoogleName = imgBtmBaseInfo.transform.Find("txtGoogleName").GetComponent<Text>();
        Image imgCountry = imgBtmBaseInfo.transform.Find("imgCountry").GetComponent<Image>();
        UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgCountry);

        Image imgHead = imgBtmBaseInfo.transform.Find("imgHead").GetComponent<Image>();
        // The avatar is a sprite loaded from Resources at the path HeadManager returns.
        string strSelectPath =  HeadManager.GetSelfPath();
        imgHead.sprite = Resources.Load(strSelectPath, typeof(Sprite)) as Sprite;
        txtGoogleName.text = GameDataManager.GetPlayerName();
        // An already logged-in player has no use for the login button, so it is hidden; nothing
        // here shows it again.
        if (GameSDKManager.s_instance.GetGoogleLoginStatus())
        {
            btnGoogleLogin.gameObject.SetActive(false);
        }
    }

    /*
        googleLogin的情况下初始化自己的头像信息
    */
    void RefreshGoogleLoginSelfLB()
    {
        Text txtGoogleName = imgBtmBaseInfo.transform.Find("txtGoogleName").GetComponent<Text>();
        Image imgHead = imgBtmBaseInfo.transform.Find("imgHead").GetComponent<Image>();
        Image imgCountry = imgBtmBaseInfo.transform.Find("imgCountry").GetComponent<Image>();
        UIBaseManager.RefreshCountrySprite( CountryManager.selectIndex,ref imgCountry );
        txtGoogleName.text = GameDataManager.GetPlayerName();
        if (GameSDKManager.s_instance.GetGoogleLoginStatus())
        {
            btnGoogleLogin.gameObject.SetActive(false);
            // The avatar changes only after IsLoadTexture is true, which RefeshSelfWhenLoginSuc
            // sets. It uses a texture the SDK already holds; otherwise TopUiManager downloads the
            // picture from headUri into imgHead.
            if (GameSDKManager.s_instance.IsLoadTexture())
            {
                if( null != GameSDKManager.s_instance.GetSelfHeadTexture())
                {
                    // The sprite covers the whole texture with a centred pivot.
                    imgHead.sprite = Sprite.Create(GameSDKManager.s_instance.GetSelfHeadTexture(),
                   new Rect(0, 0, GameSDKManager.s_instance.GetSelfHeadTexture().width, GameSDKManager.s_instance.GetSelfHeadTexture().height),
                   new Vector2(0.5f, 0.5f));
                }
                else
                {
                    topUiManager.downloadPicture(GameSDKManager.s_instance.GetGameSelfInfo().headUri, imgHead);

                }
            }
        }
    }

    public void ClickBtnGGPLogOnBegan()
    {

    }

    public void ClickBtnGGPLogOnCancel()
    {
    }

    public void ClickBtnGGPLogOn()
    {
        if (isLoginin)
        {
            return;
        }
        isLoginin = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);


        // When already logged in with the texture loaded, no SDK call is made, but isLoginin stays
        // set.
        if (GameSDKManager.s_instance.GetGoogleLoginStatus()&& GameSDKManager.s_instance.IsLoadTexture())
        {
            return;
        }

        // The SDK receives this component along with the login request.
        GameSDKManager.s_instance.BeginGGPLoginWithUsrInfoProc(this);
    }

    public void ClickBtnGGPLogOut()
    {
        if (isLoginin)
        {
            return;
        }
        isLoginin = true;
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        // Logging out when not logged in does nothing beyond setting the guard.
        if (!GameSDKManager.s_instance.GetGoogleLoginStatus())
        {
            return;
        }

        btnGoogleLogout.gameObject.SetActive(false);
        GameSDKManager.s_instance.GoogleLogout();
    }

    public void RefeshSelfWhenLoginSuc()
    {
        // Must come before the refresh, because RefreshGoogleLoginSelfLB updates the avatar only
        // when this flag is set.
        GameSDKManager.s_instance.SetLoadTexture(true);

        if (GameConfig.isUseGoogleHead)
        {
            RefreshGoogleLoginSelfLB();

            topUiManager.RefreshGoogleLoginSelfLB();
        }
        else
        {
            RefreshGoogleSelfLB();

            topUiManager.RefreshGoogleSelfLB();
        }
    }


    /// <summary>
    /// Each row is found by child name under staisticsContent, so these names must match the prefab
    /// hierarchy.
    /// </summary>
    void LoadStatiscticsContent()//btmUserId/txtData/btmWinrate
    {
        
        GameObject goBtmUserId = staisticsContent.transform.Find("btmUserId").gameObject;
        Text txtUserId = goBtmUserId.transform.Find("txtData").transform.GetComponent<Text>();
        txtUserId.text = GameDataManager.showUserId;

        SetWingold();
        SetTrophy();

        // Rows given a count of 2 also fill a second text, txtData2, with the second statistic.
        SetItem("btmWinrate", GameStasticsType.winPercent, 2, GameStasticsType.gamesWin);
        SetItem("btmWinSteak", GameStasticsType.winSteak);
        SetItem("btmBattleRecord", GameStasticsType.battleWinRate, 2, GameStasticsType.roundRecord);
        SetItem("btmClassicRecord", GameStasticsType.classicWinRate, 2, GameStasticsType.classicRecord);

        SetItem("btmRushRecord", GameStasticsType.rushWinRate, 2, GameStasticsType.rushRecord);
        SetItem("btmRushBestScore", GameStasticsType.rushBestScore);
        
        SetItem("btmTrainingRecord", GameStasticsType.trainRecord, 2, GameStasticsType.trainPerfectRecord);
    }

    /// <summary>
    /// type2 is read only when dataCount is exactly 2; any other count fills txtData alone,
    /// whatever type2 is.
    /// </summary>
    void SetItem(string itemName, GameStasticsType type, int dataCount = 1, GameStasticsType type2 = GameStasticsType.gamesWin)
    {
        GameObject goItem = staisticsContent.transform.Find(itemName).gameObject;
        Text txtData = goItem.transform.Find("txtData").transform.GetComponent<Text>();
        txtData.text = GameDataManager.GetStasticString(type);

        if (dataCount == 2)
        {
            Text txtData2 = goItem.transform.Find("txtData2").transform.GetComponent<Text>();
            txtData2.text = GameDataManager.GetStasticString(type2);
        }
    }

    void SetWingold()
    {
        txtWinGold.text = GameDataManager.GetStasticString(GameStasticsType.winTotalGold);
    }

    void SetTrophy()
    {
        // The league name comes from LeagueLevDataManager, and the trophy total from
        // GameDataManager.
        txtLeagueLev.text = LeagueLevDataManager.GetInstance().GetLeagueData().name;
        txtTrophy.text = GameDataManager.GetTotalTrophy().ToString();
    }

    public void ClickBtnAchieve()
    {
        if (isClickAchieve)
        {
            return;
        }
        isClickAchieve = true;       
        // The unlock runs on a fixed timer that does not depend on whether the border is still
        // open.
        StartCoroutine(UnlockAchieveLock());
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);

        GameObject achieveBorder = UIBaseManager.PushANewBorder("btmAchieveBorder", transform.parent, BorderShowMode.flyFromTop);
        // Subscribing to the close event lets the badge count update after rewards are claimed in
        // the border.
        achieveBorder.GetComponent<AchieveBorderUi>().closeEvent += RefreshAchivementInfo;
        // The border receives the badge image and the top UI, so it can work with both.
        achieveBorder.GetComponent<AchieveBorderUi>().InitUi(btnAchieve.transform.Find("imgReceive").GetComponent<Image>(), topUiManager);
    }

    public void ClickBtnAchieveBegan()
    {
        UIBaseManager.MakeBtnScale(btnAchieve, true);
    }

    public void ClickBtnAchieveEnd()
    {
        UIBaseManager.MakeBtnScale(btnAchieve, false);
    }

    IEnumerator UnlockAchieveLock()
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 would keep the guard set.
        yield return new WaitForSeconds(2.0f);
        isClickAchieve = false;
    }

    public void ClickBtnHead()
    {
        // Unlike the achievement border, this one is pushed with a null parent.
        GameObject go = UIBaseManager.PushANewBorder("common/BaseInfoBorder", null, BorderShowMode.scaleUp);
        go.GetComponent<BaseInfoControl>().Init(topUiManager);
    }

    /// <summary>
    /// Matches the (object, EventArgs) shape of closeEvent and only re-runs the badge check.
    /// </summary>
    void RefreshAchivementInfo(object sender, EventArgs e)
    {
        CheckAchivementInfo();
    }
}
