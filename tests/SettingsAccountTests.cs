using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Settings, profile, account, statistics, system prompts, and the save's sync with the server stand-in.
public class SettingsAccountTests
{
    [Fact]
    public void SettingsShowTheServerAccountAndToggleSoundAndMusic()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.Server())
            {
                Boot.Online();
                SettingBorder settings = OpenSettings();
                Assert.Equal(NetManager.GetInstance().userAccount, settings.txtUsrId.text);
                Assert.NotEqual("", settings.txtUsrId.text);

                settings.ClickBtnSound();
                settings.ClickBtnMusic();
                Assert.Equal(0, PlayerPrefs.GetInt("isSoundEnable", 1));
                Assert.Equal(0, PlayerPrefs.GetInt("isMusicEnable", 1));
                settings.ClickBtnSound();
                Assert.Equal(1, PlayerPrefs.GetInt("isSoundEnable", 0));

                // The bottom bar's settings panel (pushed by name) closes, and opens and closes again.
                BottomManager bottom = Boot.Screen<BottomManager>();
                int borders = UIBaseManager.GetBorderCount();
                for (int i = 0; i < 2; i++)
                {
                    bottom.ClickBtnSetting();
                    bottom.ClickBtnSoundInSet();
                    bottom.ClickCloseSetting();
                    Boot.Run(() => false, 1f);
                    Assert.Equal(borders, UIBaseManager.GetBorderCount());
                }
                Assert.Equal(1, PlayerPrefs.GetInt("isSoundEnable", 0));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A save made on one phone (uploaded u* to a new account) comes back (q*) on a fresh install that types the
    // account's code in the restore panel; a wrong code gets the "user id invalid" notice.
    [Fact]
    public void AccountCodeBringsAnUploadedSaveIntoAFreshInstall()
    {
        Devices(() =>
        {
            Device();
            PlayerPrefs.SetInt("loadGameCount", 3);
            PlayerPrefs.SetInt("GameGold", 4321);
            PlayerPrefs.SetInt("GameDiamond", 77);
            PlayerPrefs.SetInt("GameLev", 6);
            PlayerPrefs.SetInt("bestTrainBP", 888);
            PlayerPrefs.SetInt("trainVersion", 2);
            PlayerPrefs.SetInt("classicWinCount", 9);
            PlayerPrefs.SetInt("classicPlayCount", 12);
            PlayerPrefs.SetInt("classicWinGold", 3500);
            PlayerPrefs.SetInt("hitEyeCount", 40);
            PlayerPrefs.SetString("MultiTrophys", "45");
            PlayerPrefs.SetString("equipCardCount", "1|6");
            PlayerPrefs.SetString("bitMapHeadUnlock", "5");
            PlayerPrefs.SetInt("headVersion", 2);
            PlayerPrefs.SetString("AchieveCompLevs", "2|1");
            PlayerPrefs.SetInt("achieveVersion", 2);
            PlayerPrefs.SetInt("firstPurchaseStatus", (int)IapSaleStatus.expire);
            PlayerPrefs.SetInt("iapRecVersion", 2);
            Boot.Online();
            Environment.SetEnvironmentVariable("SETTINGS_CODE", NetManager.GetInstance().userAccount);
        }, () =>
        {
            Device();
            Boot.Online();
            string code = Environment.GetEnvironmentVariable("SETTINGS_CODE");
            Assert.NotEqual(code, NetManager.GetInstance().userAccount);
            Assert.Equal(1000, GameDataManager.gold);

            LoadDataBorder restore = OpenRestore();
            Submit(restore, "ZZZZZZ");
            Assert.True(Boot.Run(() => Object.FindObjectOfType<FailNotice>() != null, 5));

            Boot.Run(() => false, 1.6f);
            Submit(restore, code.ToLowerInvariant());
            Assert.True(Boot.Run(() => EngineHost.CurrentScene == "Loading", 5));
            Assert.Equal(code, NetManager.GetInstance().userAccount);
            Assert.True(Boot.Run(() => Boot.AtMenu() && !NetManager.GetInstance().isReconnecting), "no return to the menu");
            Assert.Equal(code, NetManager.GetInstance().userAccount);
            Assert.Equal(4321, GameDataManager.gold);
            Assert.Equal(77, GameDataManager.diamond);
            Assert.Equal(6, GameDataManager.lev);
            Assert.Equal(888, GameDataManager.bestTrainBP);
            Assert.Equal(9, GameDataManager.classicWinCount);
            Assert.Equal(3500, GameDataManager.classicWinGold);
            Assert.Equal(40, GameDataManager.hitEyeCount);
            Assert.Equal(45, GameDataManager.GetMultiTrophy(1));
            Assert.Equal(6, EquipDataManager.GetEquipCardCount(2));
            Assert.True(HeadManager.IsHeadUnlock(2));
            Assert.Equal(2, AchievementDataManager.GetCompleteLevByIndex(0));
            Assert.Equal(IapSaleStatus.expire, GameSDKManager.GetInstance().GetIapIns().firstPurchaseStatus);
        });
    }

    // The language panel's row, tapped, is chosen; the panel saves the choice and reloads the
    // texts through the Loading scene.
    [Fact]
    public void LanguageChangeReloadsTheTextsInTheChosenLanguage()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            SignedInToday();
            Offline();
            OpenSettings().ClickBtnLanguage();
            Boot.Run(() => false, 0.2f);
            LanguageBorder language = Object.FindObjectOfType<LanguageBorder>();
            language.contents.GetChild((int)GameLanguageType.SimpleChinese).GetComponent<LanguageItem>().ClickBtnSelect();
            language.ClickBtnSummit();
            Assert.True(Boot.Run(() => EngineHost.CurrentScene == "Loading", 5));
            Assert.True(Boot.Run(Boot.AtMenu), "no return to the menu");
            Assert.Equal(1, PlayerPrefs.GetInt("gameLanuage", -1));
            Assert.Equal("连接服务器以获取用户ID!", OpenSettings().txtUsrId.text);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // The profile panel sets the country, buys a head for diamonds through the server (dbh) and selects it.
    [Fact]
    public void ProfileSetsTheCountryAndBuysAndSelectsAHead()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            PlayerPrefs.SetInt("loadGameCount", 3);
            PlayerPrefs.SetInt("GameDiamond", 100);
            using (Boot.Server())
            {
                Boot.Online();
                Boot.Screen<MenuUiManager>().ClickBtnFlag();
                Boot.Run(() => false, 0.5f);
                Assert.Equal(1, PlayerPrefs.GetInt("isSetFlag", 0));

                CountryItemUi flag = Object.FindObjectOfType<CountryListUi>().content.transform.GetChild(3).GetComponent<CountryItemUi>();
                flag.ClickItem();
                Assert.Equal(CountryManager.selectIndex, PlayerPrefs.GetInt("countyId", -1));
                Assert.NotEqual(0, CountryManager.selectIndex);

                HeadItem head = Object.FindObjectOfType<HeadUi>().content.GetChild(1).GetComponent<HeadItem>();
                Assert.False(HeadManager.IsHeadUnlock(1));
                head.ClickBtnBuy();
                Assert.True(Boot.Run(() => HeadManager.IsHeadUnlock(1), 5), "head not bought");
                Assert.Equal(40, GameDataManager.diamond);
                head.ClickBtnSelect();
                Assert.Equal(1, PlayerPrefs.GetInt("selfHead", 0));
            }
        });
    }

    // The platform sign-in binds the account (bpa); signing in with that platform id on a fresh install switches to
    // the bound account and downloads its save. The test plays the device's part with the SDK's callbacks.
    [Fact]
    public void PlatformSignInBindsTheAccountAndSwitchesAnotherPhoneToIt()
    {
        Devices(() =>
        {
            Device();
            PlayerPrefs.SetInt("loadGameCount", 3);
            PlayerPrefs.SetInt("GameGold", 2500);
            Boot.Online();
            string account = NetManager.GetInstance().userAccount;
            SignIn("g-42");
            Assert.True(Boot.Run(() => PlayerPrefs.GetInt("platLoginTimes", 0) == 1, 5), "no bind");
            Assert.Equal(account, NetManager.GetInstance().userAccount);
            Environment.SetEnvironmentVariable("SETTINGS_CODE", account);
        }, () =>
        {
            Device();
            Boot.Online();
            Assert.Equal(1000, GameDataManager.gold);
            SignIn("g-42");
            Assert.True(Boot.Run(() => EngineHost.CurrentScene == "Loading", 5), "no switch");
            Assert.True(Boot.Run(() => Boot.AtMenu() && !NetManager.GetInstance().isReconnecting), "no return to the menu");
            Assert.Equal(Environment.GetEnvironmentVariable("SETTINGS_CODE"), NetManager.GetInstance().userAccount);
            Assert.Equal(2500, GameDataManager.gold);
            Assert.Equal("g-42", GameSDKManager.s_instance.GetGameSelfInfo().id);
        });
    }

    // Gold and diamonds earned while playing offline are added to the server's balance at the next login (qac) and
    // sent back (sgd/sdm), so the login after that gets the merged balance from the server.
    [Fact]
    public void OfflineGoldAndDiamondsAreMergedAtTheNextLogin()
    {
        File.Delete(Path.Combine(Path.GetTempPath(), "settings-offline-" + Environment.ProcessId + ".prefs"));
        Devices(() =>
        {
            Device("offline");
            PlayerPrefs.SetInt("GameDiamond", 20);
            PlayerPrefs.SetInt("loadGameCount", 3);
            Boot.Online();
            EngineHost.Shutdown();
        }, () =>
        {
            Device("offline", online: false);
            Offline();
            GameDataManager.ChangeGold(250);
            GameDataManager.ChangeDiamond(-5);
            EngineHost.Shutdown();
        }, () =>
        {
            Device("offline");
            Boot.Online();
            Assert.Equal(1250, GameDataManager.gold);
            Assert.Equal(15, GameDataManager.diamond);
            Boot.Run(() => false, 1); // the sgd/sdm replies
            EngineHost.Shutdown();
        }, () =>
        {
            Device("offline");
            Boot.Online();
            Assert.Equal(1250, GameDataManager.gold);
            Assert.Equal(15, GameDataManager.diamond);
        });
        File.Delete(Path.Combine(Path.GetTempPath(), "settings-offline-" + Environment.ProcessId + ".prefs"));
    }

    // The social network's sign-in chain (the device answers login, own info and score) and the game page.
    [Fact]
    public void SocialSignInLoadsTheOwnProfileAndTheGamePageOpens()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
            EngineHost.Log = (level, message) => log.Add(message);
            Boot.Screen<MenuUiManager>().topUiManager.ClickFacebookEnd();
            GameSDKManager.s_instance.OnMessageFacebookLogin("true");
            GameSDKManager.s_instance.OnMessageFBGetSelfInfo("{\"id\":\"f-7\",\"name\":\"Robin\",\"picture\":{\"data\":{\"url\":\"\"}}}");
            GameSDKManager.s_instance.OnMessageFacebookGetScore("[{\"data\":[{\"user\":{\"id\":\"f-7\",\"name\":\"Robin\"},\"score\":120}]}]");
            Assert.True(GameSDKManager.s_instance.GetFacebookLoginStatus());
            Assert.Equal("Robin", GameSDKManager.s_instance.GetFbSelfInfo().name);
            Assert.Equal(120, GameSDKManager.s_instance.GetFbSelfInfo().score);

            OpenSettings().ClickBtnFaceBook();
            Assert.Contains("Application.OpenURL: https://social.example/game-page", log);
        });
    }

    // Rating from the settings records it (no more rate prompts) and opens the store page.
    [Fact]
    public void RatingFromSettingsIsRecordedAndOpensTheStorePage()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            Assert.True(PopDataManager.GetInstance().IsPopRate());
            SettingBorder settings = OpenSettings();
            System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
            EngineHost.Log = (level, message) => log.Add(message);
            settings.ClickLike();
            Assert.Equal(1, PlayerPrefs.GetInt("isLike", 0));
            Assert.False(PopDataManager.GetInstance().IsPopRate());
            Assert.Contains(log, m => m.StartsWith("CallAndroid:onAdEvent"));
        });
    }

    // The statistics screen shows the saved win gold, wins of games played and records.
    [Fact]
    public void StatisticsScreenShowsTheSavedRecords()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            PlayerPrefs.SetInt("classicWinGold", 3500);
            PlayerPrefs.SetInt("timeWinGold", 1200);
            PlayerPrefs.SetInt("classicWinCount", 9);
            PlayerPrefs.SetInt("classicPlayCount", 12);
            PlayerPrefs.SetInt("rushPlayCount", 3);
            Offline();
            Boot.Screen<MenuUiManager>().topUiManager.ClickGooglePlusEnd();
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsStastics", 2));
            GameStasticsUi stats = Boot.Screen<GameStasticsUi>();
            Assert.Equal("4,700", stats.txtWinGold.text);
            Assert.Equal("(9 of 15)", stats.staisticsContent.transform.Find("btmWinrate").Find("txtData2").GetComponent<Text>().text);
        });
    }

    // The prize game is free every 5 minutes; within them it costs 5 diamonds after the player confirms.
    [Fact]
    public void PrizeEntryWithinTheFreeWaitCostsDiamonds()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            PlayerPrefs.SetInt("GameDiamond", 12);
            PlayerPrefs.SetString("lastPrizeFreeTime", DateTime.Now.AddMinutes(-1).ToString());
            PlayerPrefs.SetInt("playPrizeCount", 1);
            PlayerPrefs.SetString("lastPrizeRefreshDay", DateTime.Now.ToString());
            Offline();
            MenuUiManager menu = Boot.Screen<MenuUiManager>();
            menu.ClickBtnPrize();
            Boot.Run(() => false, 0.5f);
            Assert.Equal("MainMenu", EngineHost.CurrentScene);
            Assert.Equal(12, GameDataManager.diamond);
            menu.ClickBtnPlayPrizeCancel();  // the prompt (pushed by name) closes and opens again
            Boot.Run(() => false, 1.5f);
            menu.ClickBtnPrize();
            Assert.Equal(12, GameDataManager.diamond);
            menu.ClickBtnPlayPrizeSure();
            Assert.Equal(7, GameDataManager.diamond);
            Assert.True(Boot.Run(() => Object.FindObjectOfType<GameSenceInitor>() != null), "prize game not started");
            Assert.Equal(GameMode.drawPrize, GameDataManager.gameMode);
        });
    }

    // Back closes the open panel first; at the root screen it asks the device to exit (onAdEvent 5).
    [Fact]
    public void BackAtTheRootScreenAsksTheDeviceToExit()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            SignedInToday();
            Offline();
            System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
            EngineHost.Log = (level, message) => log.Add(message);
            OpenSettings();
            log.Clear();
            EngineHost.SetKeyDown(KeyCode.Escape);
            Boot.Run(() => false, 1f);
            Assert.Null(Object.FindObjectOfType<SettingBorder>());
            Assert.DoesNotContain(log, m => m.StartsWith("CallAndroid:onAdEvent"));
            EngineHost.SetKeyDown(KeyCode.Escape);
            Boot.Run(() => false, 0.2f);
            Assert.Contains(log, m => m.StartsWith("CallAndroid:onAdEvent"));
            Assert.True(Boot.AtMenu());
        });
    }

    // The debug panel hides itself unless GameConfig.isDebug; there it unlocks every multiplayer stage
    // (status 1: unlocked, not yet shown).
    [Fact]
    public void DebugPanelUnlocksAllStagesOnlyInADebugBuild()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            GameObject panel = UIBaseManager.GetCurCvs().GetUiCvs().transform.Find("DebugOption").gameObject;
            Assert.False(panel.activeSelf);

            GameConfig.isDebug = true;
            panel.SetActive(true);
            Assert.True(panel.activeSelf);
            Assert.Contains(0, GameDataManager.unlockStageStatus);
            panel.GetComponent<DebugOption>().ClickBtnUnlockMutiGame();
            Assert.DoesNotContain(0, GameDataManager.unlockStageStatus);
        });
    }

    // --- helpers ---

    // Runs each device (a fresh start of the game: another phone, or the same one restarted) in turn against one
    // server stand-in.
    static void Devices(params Action[] runs)
    {
        using (Boot.Server())
        {
            Environment.SetEnvironmentVariable("SETTINGS_SERVER", BestHTTP.WebSocket.WebSocket.ServerUrl);
            foreach (Action run in runs) Isolated.Run(run);
        }
    }

    // Inside a device: the engine ready, with the save kept in the named file (null: a fresh install), the tutorial
    // passed, and the server address at the shared stand-in (online) or at nothing.
    static void Device(string save = null, bool online = true)
    {
        Boot.Prepare();
        if (save != null)
        {
            EngineHost.PlayerPrefsFile = Path.Combine(Path.GetTempPath(), "settings-" + save + "-" + Environment.ProcessId + ".prefs");
            PlayerPrefs.SetInt("isPassCourse", 1);
        }
        if (online) BestHTTP.WebSocket.WebSocket.ServerUrl = Environment.GetEnvironmentVariable("SETTINGS_SERVER");
    }

    // Settings → sign in; the device answers the native login and its own leaderboard entry.
    static void SignIn(string platId)
    {
        OpenSettings().ClickBtnLogin();
        GameSDKManager.s_instance.OnMessageGoogleLogin("true");
        GameSDKManager.s_instance.OnMessageLoadSelfGGPLB("{\"data\":{\"user\":{\"id\":\"" + platId
            + "\",\"name\":\"Robin\"},\"headUri\":\"\",\"score\":0,\"rank\":1}}");
    }

    // Start with the server unreachable and pick "Play offline" (Prepare first).
    static void Offline()
    {
        Boot.Start();
        Assert.True(Boot.Run(() => Boot.FailurePopup() != null), "no network-failure popup");
        Boot.FailurePopup().ClickBtnOffline();
        Assert.True(Boot.Run(Boot.AtMenu), "main menu not reached offline");
    }

    // The save has today's sign-in claimed, so the menu opens no sign-in popup over the panels.
    static void SignedInToday()
    {
        PlayerPrefs.SetString("signLastRfrshDt", DateTime.Now.ToString());
        PlayerPrefs.SetString("signLastRcvDt", DateTime.Now.ToString());
        PlayerPrefs.SetInt("signRcvCount", 1);
    }

    static SettingBorder OpenSettings()
    {
        Boot.Screen<MenuUiManager>().ClickBtnSetting();
        Boot.Run(() => false, 0.5f);
        return Object.FindObjectOfType<SettingBorder>();
    }

    // Settings → restore account: the code panel.
    static LoadDataBorder OpenRestore()
    {
        OpenSettings().ClickBtnLoad();
        Boot.Run(() => false, 0.2f);
        return Object.FindObjectOfType<LoadDataBorder>();
    }

    static void Submit(LoadDataBorder border, string code)
    {
        border.iptLoad.text = code;
        border.ClickBtnLoad();
    }
}
