using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The start flow, from the splash as the host starts the game.</summary>
public class StartTests
{
    // The logo shows for 2.2 s, then the loading scene activates.
    [Fact]
    public void Splash_LoadsTheLoadingSceneAfterTheLogo()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            Boot.Start();
            Assert.NotNull(Object.FindObjectOfType<GameSplush>());
            EngineHost.RunFor(2.1f);
            Assert.Equal("Splash", EngineHost.CurrentScene);
            Assert.True(Boot.Run(() => EngineHost.CurrentScene == "Loading", 0.3f));
            Assert.NotNull(Object.FindObjectOfType<SceneLoading>());
        });
    }

    // A first launch on an empty save reads the configs and saves, counts the launch and goes to the tutorial.
    [Fact]
    public void FirstLaunch_EmptySave_InitialisesAndLoadsTheTutorial()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare(tutorialPassed: false);
            using (Boot.Server())
            {
                Boot.Start();
                Assert.True(Boot.Run(() => EngineHost.CurrentScene == "Sandy beach"));
            }
            Assert.True(GameDataManager.isGameInit);
            Assert.Equal(GameMode.course, GameDataManager.gameMode);
            Assert.NotNull(Object.FindObjectOfType<GameSenceInitor>());
            Assert.Equal(1, PlayerPrefs.GetInt("loadGameCount"));
            Assert.Equal(GameConfig.dataVersion, PlayerPrefs.GetInt("GameDataVersion"));
            Assert.NotEqual(0, PlayerPrefs.GetInt("ClassicUsrId"));
            // Every table was read and the managers filled, with no error on the way.
            Assert.Empty(EngineHost.Exceptions);
            Assert.Equal(41, GameDataManager.totalTrainLevel);
            Assert.Equal(20, MissionDataManager.GetMissionCount());
            Assert.NotNull(AchievementDataManager.GetAchieveData(AchievementType.trainChestCount, 1));
            Assert.False(string.IsNullOrEmpty(DescManager.GetInstance().GetLoadString(1)));
        });
    }

    // A device that played before, new to the server: login, account creation, then its local data uploaded.
    [Fact]
    public void ServerSync_NewUserWithLocalPlay_CreatesAccountAndUploads()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            PlayerPrefs.SetInt("loadGameCount", 3);
            PlayerPrefs.SetInt("GameGold", 777);
            using (Boot.ServerStandIn s = Boot.Server())
            {
                List<string> sent = new List<string>();
                s.Server.Log = line => { lock (sent) sent.Add(line.Split(' ')[0]); };
                Boot.Online();
                Assert.Equal(new[] { "cgv", "lgn", "cac", "uac", "utr", "uuh", "uua", "utp", "uae", "uir", "uus" }, sent.GetRange(0, 11));
                JsonNode account = Ask(s, "qac", NetManager.GetInstance().userAccount);
                Assert.Equal(777, (int)account["data"]["coin"]);
            }
            Assert.True(NetManager.GetInstance().IsCreateAccount());
        });
    }

    // A known account on this device: login, then the server's data is downloaded over the local save.
    [Fact]
    public void ServerSync_KnownAccount_DownloadsTheServerData()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                string code = (string)JsonNode.Parse(s.Server.Handle("{\"msgid\":\"lgn\",\"cseq\":1,\"data\":{\"mac\":\"dev-1\",\"gameversion\":102}}"))["data"]["account"];
                s.Server.Handle("{\"msgid\":\"cac\",\"cseq\":2,\"data\":{\"account\":\"" + code + "\",\"mac\":\"dev-1\"}}");
                s.Server.Handle("{\"msgid\":\"uac\",\"cseq\":3,\"data\":{\"account\":\"" + code + "\",\"coin\":4321,\"diamond\":55,\"level\":3}}");
                PlayerPrefs.SetString("identification", "dev-1");
                PlayerPrefs.SetString("userAccount", code);
                PlayerPrefs.SetInt("isCreateAccout", 1);
                PlayerPrefs.SetInt("GameGold", 10);
                Boot.Online();
                Assert.Equal(code, NetManager.GetInstance().userAccount);
            }
            Assert.Equal(4321, GameDataManager.gold);
            Assert.Equal(55, GameDataManager.diamond);
            Assert.Equal(4321, PlayerPrefs.GetInt("GameGold"));
        });
    }

    // No server answers: the failure popup; Retry makes another attempt, Play offline finishes loading offline.
    [Fact]
    public void NetFailure_RetryTriesAgain_PlayOfflineReachesTheMenu()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            Boot.Start();
            Assert.True(Boot.Run(() => Boot.FailurePopup() != null));
            Assert.Equal("Loading", EngineHost.CurrentScene);
            LoginFailBorder first = Boot.FailurePopup();
            first.ClickBtnReconnect();
            Assert.True(Boot.Run(() => first == null && Boot.FailurePopup() != null));
            Assert.Equal(2, NetManager.GetInstance().connetCount);
            Boot.FailurePopup().ClickBtnOffline();
            Assert.True(Boot.Run(Boot.AtMenu));
            Assert.False(NetManager.GetInstance().isSelectOnline);
            Assert.False(NetManager.GetInstance().CanPlayOnline());
        });
    }

    // The server knows a newer game version: the update prompt; "update" opens the store page, "continue"
    // logs in anyway.
    [Fact]
    public void NewerServerVersion_ShowsUpdatePrompt_ContinueGoesOnline()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                // Another device with a newer client logged in before.
                s.Server.Handle("{\"msgid\":\"lgn\",\"cseq\":1,\"data\":{\"mac\":\"newer\",\"gameversion\":" + (GameConfig.gameVersion + 1) + "}}");
                List<string> log = new List<string>();
                EngineHost.Log = (level, message) => log.Add(message);
                Boot.Start();
                Assert.True(Boot.Run(() => Object.FindObjectOfType<GameUpdateBorder>() != null));
                Assert.Null(Boot.FailurePopup());
                GameUpdateBorder prompt = Object.FindObjectOfType<GameUpdateBorder>();
                log.Clear();
                prompt.ClickBtnUpdate();                             // the store page, through the device
                Assert.Contains(log, m => m.StartsWith("CallAndroid:onAdEvent"));
                Boot.Run(() => false, 1.6f);
                prompt.ClickBtnContinue();
                Assert.True(GameDataManager.isBanUpdate);
                Boot.Online();
            }
        });
    }

    // From the menu to a level: the loading scene holds at least its 3 s, then the level's game scene.
    [Fact]
    public void MenuToLevel_LoadingScreenThenTheLevelsScene()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            GameDataManager.gameMode = GameMode.train;
            GameDataManager.curTrainLevel = 1;
            GameLevTargetManager.ResetTargetData();
            SceneOperator.GotoScene("loading");
            Assert.Equal("loading", EngineHost.CurrentScene);
            float start = Time.time;
            Assert.True(Boot.Run(() => Object.FindObjectOfType<GameSenceInitor>() != null));
            Assert.True(Time.time - start >= 3f);
            Assert.Equal(SceneOperator.GetGameSceneName(), EngineHost.CurrentScene);
        });
    }

    // Reset all data: every save erased, then the game quits.
    [Fact]
    public void ResetAllData_ErasesEverySaveAndQuits()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            Assert.True(PlayerPrefs.HasKey("loadGameCount"));
            Boot.Screen<MenuUiManager>().ClickBtnReload();
            Assert.True(Boot.Run(() => EngineHost.QuitRequested, 2f));
            Assert.False(PlayerPrefs.HasKey("loadGameCount"));
            Assert.False(PlayerPrefs.HasKey("isPassCourse"));
        });
    }

    // Playing offline, an online-only button reloads the loading scene, which logs in and returns to the menu.
    [Fact]
    public void Reconnect_FromOfflineMenu_LogsInAndReturnsToTheMenu()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            using (Boot.Server())
            {
                Boot.Screen<MenuUiManager>().bottomManager.ClickBtnEquipShop();
                Assert.True(NetManager.GetInstance().isReconnecting);
                Assert.True(Boot.Run(() => EngineHost.CurrentScene == "MainMenu" && Boot.AtMenu()));
                Assert.True(NetManager.GetInstance().IsOnlineReady());
                Assert.False(NetManager.GetInstance().isReconnecting);
                Assert.True(NetManager.GetInstance().CanPlayOnline());
            }
        });
    }

    // Arrival at the menu: mode buttons locked by the save, at most one popup, nothing thrown.
    [Fact]
    public void MainMenuArrival_LocksModesFromTheSaveAndShowsAtMostOnePopup()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            EngineHost.RunFor(1f);
            MenuUiManager menu = Boot.Screen<MenuUiManager>();
            Assert.False(menu.btnClassic.interactable);
            Assert.True(menu.btnClassic.transform.parent.Find("palLock").gameObject.activeSelf);
            Assert.False(menu.btnOlympics.interactable);
            Assert.True(UIBaseManager.GetBorderCount() <= 1);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // A launch after the device's region changed: the battle statistics' refresh time and the stamina restore start
    // time, saved in the old region's date format, can't be read in the new one; the launch reaches the menu and the
    // refresh time is stamped anew.
    [Fact]
    public void Launch_RefreshTimeSavedInAnotherRegion_ReachesTheMenu()
    {
        Isolated.Run(() =>
        {
            CultureInfo region = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-GB");
                string saved = new System.DateTime(2025, 12, 28, 10, 0, 0).ToString();     // 28/12/2025 10:00:00
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                Boot.Prepare();
                PlayerPrefs.SetInt("roundPlayCount", 8);
                PlayerPrefs.SetString("lstRdWinRateRfrTm", saved);
                PlayerPrefs.SetString("StrenthRstStrtTm", saved);
                Boot.Start();
                Assert.True(Boot.Run(() => Boot.FailurePopup() != null), "no network-failure popup");
                Boot.FailurePopup().ClickBtnOffline();
                Assert.True(Boot.Run(Boot.AtMenu), "main menu not reached offline");
                Assert.Empty(EngineHost.Exceptions);
                Assert.True(System.DateTime.TryParse(PlayerPrefs.GetString("lstRdWinRateRfrTm"), out _));
            }
            finally
            {
                CultureInfo.CurrentCulture = region;
            }
        });
    }

    // Once the refresh interval has passed, a launch clears the battle statistics and stamps the time anew,
    // so the statistics kept after it last until the next interval.
    [Fact]
    public void Launch_AfterTheRefreshInterval_ClearsTheBattleStatisticsOnce()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            PlayerPrefs.SetInt("roundPlayCount", 8);
            PlayerPrefs.SetString("lstRdWinRateRfrTm", System.DateTime.Now.AddDays(-8).ToString());
            Boot.Start();
            Assert.True(Boot.Run(() => Boot.FailurePopup() != null), "no network-failure popup");
            Boot.FailurePopup().ClickBtnOffline();
            Assert.True(Boot.Run(Boot.AtMenu), "main menu not reached offline");
            System.TimeSpan since = System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("lstRdWinRateRfrTm"));
            Assert.True(since.TotalMinutes < 1, "the refresh time was not stamped anew");
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    static JsonNode Ask(Boot.ServerStandIn s, string msgId, string account)
    {
        return JsonNode.Parse(s.Server.Handle("{\"msgid\":\"" + msgId + "\",\"cseq\":99,\"data\":{\"account\":\"" + account + "\"}}"));
    }
}
