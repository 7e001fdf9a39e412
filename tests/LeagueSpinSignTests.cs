using System;
using UnityEngine;
using Xunit;

public class LeagueSpinSignTests
{
    // A returning player's saved league week: 19 rivals, three of them ahead of the player's 9000 winnings.
    static void SavedLeagueWeek(int week, string mac)
    {
        PlayerPrefs.SetInt("isGuidTraining", 1);
        PlayerPrefs.SetString("identification", mac);
        PlayerPrefs.SetInt("isFirstLoad", 0);
        PlayerPrefs.SetInt("gameWeek", week);
        PlayerPrefs.SetInt("lastGameWeek", week);
        PlayerPrefs.SetInt("leagueno", 1);
        PlayerPrefs.SetInt("playerWeekWinning", 9000);
        PlayerPrefs.SetString("seasonFinishTime", DateTime.Now.AddDays(3).ToString());
        string rivals = "";
        for (int i = 0; i < 19; i++)
            rivals += (i == 0 ? "" : ",") + "{\"name\":\"r" + i + "\",\"winning\":" + (i < 3 ? 20000 - i * 1000 : 100 * i) + ",\"lastWinning\":" + (i < 3 ? 20000 - i * 1000 : 100 * i) + ",\"maxWinning\":40000,\"country\":1,\"head\":1}";
        PlayerPrefs.SetString("leagueMemberInfos", "{\"memberDatas\":[" + rivals + "]}");
    }

    // What the server answers to one message.
    static SimpleJSON.JSONNode Send(GameServer.Server server, string msgId, string data)
    {
        return SimpleJSON.JSON.Parse(server.Handle("{\"msgid\":\"" + msgId + "\",\"cseq\":1,\"data\":" + data + "}"))["data"];
    }

    // Another player of this week's league group on the server: 12000 winnings, 500 trophies.
    static void OtherPlayer(GameServer.Server server)
    {
        string account = Send(server, "lgn", "{\"mac\":\"other\"}")["account"];
        Send(server, "upwn", "{\"account\":\"" + account + "\",\"name\":\"Other\",\"winning\":12000}");
        Send(server, "utp", "{\"account\":\"" + account + "\",\"name\":\"Other\",\"total\":500}");
    }

    [Fact]
    public void RankScreenShowsTheMergedWeekTableAndTheTrophyTab()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                SavedLeagueWeek(Send(s.Server, "ast", "{}")["week"].AsInt, "dev-rank");
                OtherPlayer(s.Server);
                Boot.Online();
                Boot.Screen<MenuUiManager>().bottomManager.ClickBtnRank();
                Assert.Equal("cvsMutiRank", Boot.ShownCanvas());
                // Three local rivals ahead, the server's other player fourth, the player last: twenty places.
                Transform week = Boot.Screen<LeagueWeekRankUi>().transform;
                Assert.Equal("Other", week.Find("palPpromotion").GetChild(3).Find("btmHead/txtName").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Equal(20, LeagueLevDataManager.GetInstance().GetRealMemCount());
                // The first place's award: the season chest, with its gold and cards.
                week.Find("palPpromotion").GetChild(0).GetComponent<LeagueMemberItem>().ClickBtnBtnAward();
                ChestAwardView chest = UnityEngine.Object.FindObjectOfType<ChestAwardView>();
                Assert.Equal("300~600", chest.palGold.Find("txtCount").GetComponent<UnityEngine.UI.Text>().text);
                chest.ClickBtnClose();
                Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<ChestAwardView>() == null, 2));
                RankUi rank = Boot.Screen<RankUi>();
                rank.ClickBtnTrophiesRank();
                Assert.True(Boot.Run(() => rank.leagueThophiesRank.gameObject.activeSelf, 5));
                Assert.Equal("Other", rank.leagueThophiesRank.rankContent.GetChild(0).Find("btmHead/txtName").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void SeasonEndShowsTheResultThenGivesTheGoldAndPromotes()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                // Last week on the server: the player (9000) and another player (12000) in one group.
                s.Server.Now = () => DateTime.Now.AddDays(-7);
                int lastWeek = Send(s.Server, "ast", "{}")["week"].AsInt;
                string me = Send(s.Server, "lgn", "{\"mac\":\"dev-season\"}")["account"];
                Send(s.Server, "upwn", "{\"account\":\"" + me + "\",\"name\":\"Me\",\"winning\":9000}");
                OtherPlayer(s.Server);
                s.Server.Now = () => DateTime.Now;
                SavedLeagueWeek(lastWeek, "dev-season");
                Boot.Online();

                // Three local rivals and the other player ahead: fifth, so gold and promotion.
                LeagueSeasonResultBorder result = Shown<LeagueSeasonResultBorder>();
                Assert.NotNull(result);
                Assert.Equal(5, result.playerRank);
                int gold = GameDataManager.gold;
                result.ClickBtnClose();
                Assert.Equal(gold + 3000 + 5 * 500, GameDataManager.gold);
                Assert.Equal(2, PlayerPrefs.GetInt("PlayerLeagueLevel"));
                Assert.Equal(0, PlayerPrefs.GetInt("playerWeekWinning"));
                Shown<GoldRewardView>().ClickBtnClose();
                Assert.NotNull(Shown<NewSeasonDivision>());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Online at the main menu with the guides behind; the device has a rewarded video ready when asked.
    static MenuUiManager OnlineMenu()
    {
        PlayerPrefs.SetInt("isGuidTraining", 1);
        PlayerPrefs.SetInt("isPopSpinDaily", 1);
        EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
        Boot.Online();
        return Boot.Screen<MenuUiManager>();
    }

    // The video ends: the SDK's callback, as the device calls it, once the server's qss check let the video play.
    static void VideoWatched()
    {
        Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));
        GameSDKManager.s_instance.OnMessageVideoReward("1");
    }

    static T Shown<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void FreeSpinGrantsThePrizeItStopsOn()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                OnlineMenu().ClickBtnMiniGame();
                SpinControl spin = Shown<SpinControl>();
                int gold = GameDataManager.gold;
                UnityEngine.Random.InitState(1); // the draw lands on the third slot: 500 gold
                spin.ClickBtnFreeSpin();
                Assert.Equal(gold + 500, GameDataManager.gold);
                Assert.Equal(0, PlayerPrefs.GetInt("canFreeSpin"));
                Assert.True(Boot.Run(() => Shown<SpinRewarBorder>() != null, 10));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void VideoSpinAfterTheFreeOneGivesTheFirstSlotAndStartsTheCooldown()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                PlayerPrefs.SetInt("canFreeSpin", 0);
                OnlineMenu().ClickBtnMiniGame();
                int gold = GameDataManager.gold;
                Shown<SpinControl>().ClickBtnViewSpin();
                VideoWatched();
                // The first video spin is the fixed draw: the first slot, 200 gold.
                Assert.Equal(gold + 200, GameDataManager.gold);
                Assert.Equal(0, PlayerPrefs.GetInt("isFirstSpin"));
                Assert.NotEqual(string.Empty, PlayerPrefs.GetString("videoSpinTime"));
                Assert.False(LucySpinDataManager.GetInstance().IsCanVideoSpin());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void PremiumSpinTakesTheDiamondsAndGrantsTheServersAnswer()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                PlayerPrefs.SetInt("GameDiamond", 350); // a returning player's save, uploaded to the new server account
                PlayerPrefs.SetInt("loadGameCount", 3);
                OnlineMenu().ClickBtnMiniGame();
                SpinControl spin = Shown<SpinControl>();
                int gold = GameDataManager.gold, stamina = GameDataManager.strenth, bullseye = GameDataManager.GetPropCount(GamePropType.bullseye);
                spin.ClickBtnVipPage();
                spin.ClickBtnVipSpin();
                Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));
                // The first premium spin is the fixed draw: the tenth slot, 3000 gold.
                Assert.Equal(250, GameDataManager.diamond);
                Assert.Equal(gold + 3000, GameDataManager.gold);
                Assert.Equal(0, PlayerPrefs.GetInt("isFirstVipSpin"));
                // Then the drawn ones: the seventh slot, 10 stamina, and the fifth, 3 bullseyes.
                foreach (int seed in new[] { 17, 9 })
                {
                    EngineHost.RunFor(9.5f);
                    UnityEngine.Random.InitState(seed);
                    spin.ClickBtnVipSpin();
                    Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));
                }
                Assert.Equal(50, GameDataManager.diamond);
                Assert.Equal(stamina + 10, GameDataManager.strenth);
                Assert.Equal(bullseye + 3, GameDataManager.GetPropCount(GamePropType.bullseye));
                // Short of diamonds: the notice's shop button clears the pop-ups (the day's sign-in, pushed by name,
                // lies under the spin) and opens the shop.
                EngineHost.RunFor(9.5f);
                spin.ClickBtnVipSpin();
                Shown<DimondNotEnoughBorder>().ClickBtnGotoShop();
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsShop", 2));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void SignInPanelOpensAtTheMenuAndGivesTheDaysReward()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            SignUi sign = Shown<SignUi>();
            Assert.True(Boot.Run(() => UIBaseManager.GetBorderCount() > 0 && sign.gameObject.activeInHierarchy, 2));
            int gold = GameDataManager.gold;
            sign.ClickBtnReceive();
            // Day 1 of Conf/SignInData: 300 gold, kept as an offline change for the next login.
            Assert.Equal(gold + 300, GameDataManager.gold);
            Assert.Equal(300, PlayerPrefs.GetInt("offlineGoldChange"));
            Assert.Equal(1, PlayerPrefs.GetInt("signRcvCount"));
            Assert.False(sign.CheckSignin()); // one claim a day
            EngineHost.RunFor(2);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void FreeStaminaForAVideo()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                PlayerPrefs.SetInt("GameStrenth", 0);
                OnlineMenu();
                // Offered as the stamina shop offers it when the player has none left.
                FreeStaminaBorder border = UIBaseManager.PushANewBorder("training/FreeStaminaBorder").GetComponent<FreeStaminaBorder>();
                border.ClickViewVideoForStamina();
                VideoWatched();
                Assert.Equal(3, GameDataManager.strenth);
                Assert.Equal(3, PlayerPrefs.GetInt("GameStrenth"));
                Assert.NotNull(Shown<GameRewardShow>());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void FreeCashVideoGivesDiamondsAndStartsTheCooldown()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                MenuUiManager menu = OnlineMenu();
                int diamond = GameDataManager.diamond;
                menu.ClickBtnAdvEnd();
                VideoWatched();
                Assert.Equal(diamond + GameConfig.goldPerAdv, GameDataManager.diamond);
                Assert.True(CDManager.IsAdvGoldInCD());
                Assert.NotEqual(string.Empty, PlayerPrefs.GetString("AdvGoldCD"));
                menu.ClickBtnAdvEnd(); // within the 30 minutes: no second video
                Assert.False(NetManager.GetInstance().isWaitingServer);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    [Fact]
    public void VideoGiftLadderGivesEachNextGift()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                OnlineMenu();
                AdvGift gift = Shown<AdvGift>();
                Assert.True(Boot.Run(() => gift.btnAdvChest.gameObject.activeSelf, 2));
                int diamond = GameDataManager.diamond, gold = GameDataManager.gold;
                gift.ClickBtnReceiveGift();
                VideoWatched();
                // Conf/advgift: 5 diamonds, then 500 gold.
                Assert.Equal(diamond + 5, GameDataManager.diamond);
                WatchVedioBorder ladder = Shown<WatchVedioBorder>();
                ladder.ClickBtnWatchNextAdv();
                VideoWatched();
                Assert.Equal(gold + 500, GameDataManager.gold);
                Assert.Equal(2, PlayerPrefs.GetInt("advReceiveCount"));
                // The last gift, a chest (vfc): the ladder ends at 3 of 3 and offers no further video.
                EngineHost.RunFor(3);
                ladder.ClickBtnWatchNextAdv();
                VideoWatched();
                Assert.True(Boot.Run(() => Shown<ChestAwardShow>() != null, 5));
                Assert.Equal(3, PlayerPrefs.GetInt("advReceiveCount"));
                Assert.False(ladder.btnReceive.interactable);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // An offline build grants each gift at once: after the last, the chest, the ladder offers no further video.
    [Fact]
    public void VideoGiftLadderOfflineEndsAtTheLastGift()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            GameConfig.isOnline = false;
            PlayerPrefs.SetInt("isGuidTraining", 1);
            EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
            Boot.Start();
            Assert.True(Boot.Run(Boot.AtMenu));
            AdvGift gift = Shown<AdvGift>();
            Assert.True(Boot.Run(() => gift.btnAdvChest.gameObject.activeSelf, 2));
            gift.ClickBtnReceiveGift();
            GameSDKManager.s_instance.OnMessageVideoReward("1");
            WatchVedioBorder ladder = Shown<WatchVedioBorder>();
            for (int i = 0; i < 2; i++)
            {
                EngineHost.RunFor(3);
                ladder.ClickBtnWatchNextAdv();
                GameSDKManager.s_instance.OnMessageVideoReward("1");
            }
            Assert.Equal(3, PlayerPrefs.GetInt("advReceiveCount"));
            Assert.False(ladder.btnReceive.interactable);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void StaminaRegeneratesFromTheSavedStartAndInTheTopBarLoop()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            // One stamina, its regeneration started two periods (1800 s each) and 100 s ago.
            PlayerPrefs.SetInt("GameStrenth", 1);
            PlayerPrefs.SetString("StrenthRstStrtTm", DateTime.Now.AddSeconds(-3700).ToString());
            Boot.Start();
            Assert.True(Boot.Run(() => Boot.FailurePopup() != null));
            Boot.FailurePopup().ClickBtnOffline();
            Assert.True(Boot.Run(Boot.AtMenu));
            Assert.Equal(3, GameDataManager.strenth);
            Assert.InRange(PlayerPrefs.GetFloat("StrenthRstLastTm", 0f), 99f, 110f);
            // The top bar's half-second check gives the next point once the running period is full.
            CDManager.strengthRestoreStartTime = DateTime.Now.AddSeconds(-1800).ToString();
            Assert.True(Boot.Run(() => GameDataManager.strenth == 4, 2));
            Assert.Equal(4, PlayerPrefs.GetInt("GameStrenth"));
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // Two launches 20 minutes into a 30-minute period: the second gives no point and the top bar counts the 10 minutes left.
    [Fact]
    public void StaminaPeriodNotDueCountsOnceAcrossLaunches()
    {
        Environment.SetEnvironmentVariable("STAMINA_PREFS", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "stamina-" + Environment.ProcessId + ".prefs"));
        System.IO.File.Delete(Environment.GetEnvironmentVariable("STAMINA_PREFS"));
        Isolated.Run(() =>
        {
            StaminaLaunch(() =>
            {
                PlayerPrefs.SetInt("GameStrenth", 3);
                PlayerPrefs.SetString("StrenthRstStrtTm", DateTime.Now.AddSeconds(-1200).ToString());
            });
            Assert.Equal(3, GameDataManager.strenth);
        });
        Isolated.Run(() =>
        {
            StaminaLaunch(() => { });
            Assert.Equal(3, GameDataManager.strenth);
            Assert.InRange(CDManager.CalStrengthSurplusTime(), 590f, 600f);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // A launch with the save kept in the STAMINA_PREFS file, played offline up to the main menu.
    static void StaminaLaunch(Action save)
    {
        Boot.Prepare();
        EngineHost.PlayerPrefsFile = Environment.GetEnvironmentVariable("STAMINA_PREFS");
        PlayerPrefs.SetInt("isPassCourse", 1);
        save();
        Boot.Start();
        Assert.True(Boot.Run(() => Boot.FailurePopup() != null));
        Boot.FailurePopup().ClickBtnOffline();
        Assert.True(Boot.Run(Boot.AtMenu));
    }

    [Fact]
    public void RankingsButtonAsksTheAndroidBridgeForTheBoard()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.ServerStandIn s = Boot.Server())
            {
                SavedLeagueWeek(Send(s.Server, "ast", "{}")["week"].AsInt, "dev-board");
                Boot.Online();
                Boot.Screen<MenuUiManager>().bottomManager.ClickBtnRank();
                System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
                EngineHost.Log = (level, message) => log.Add(message);
                Boot.Screen<LeagueWeekRankUi>().ClickRankings();
                // The classic board (onPlayEvent 12) goes to the bridge, which answers nothing here.
                Assert.Contains("CallAndroid:onPlayEventSystem.Object[]", log);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A classic win that takes the player past a rival of the week's group (upwn answered): the finish
    // screen shows the rank-up notice, the player's row in 4th place over the rival it passed, once.
    [Fact]
    public void ClassicWinPastARivalShowsTheRankUpNotice()
    {
        Isolated.Run(() =>
        {
            using (ResultScreen.Online(server =>
            {
                SavedLeagueWeek(Send(server, "ast", "{}")["week"].AsInt, "dev-rankup");
                PlayerPrefs.SetInt("weekWinningRank", 5);
                foreach (string mac in new[] { "dev-rankup", "other" })
                {
                    string account = Send(server, "lgn", "{\"mac\":\"" + mac + "\"}")["account"];
                    Send(server, "upwn", "{\"account\":\"" + account + "\",\"name\":\"" + mac + "\",\"winning\":" + (mac == "other" ? 9001 : 9000) + "}");
                }
            }))
            {
                PopDataManager.GetInstance().PopChestGuid();            // the chest guide, seen at the first win
                Assert.False(GameEventManager.IsEventExist(GameEventType.rankUp));   // fifth, as last seen
                ResultScreen.PlayClassic();
                Assert.True(Boot.Run(() => Shown<LeagueRankUpBorder>() != null, 8), "no rank-up notice");
                LeagueRankUpBorder notice = Shown<LeagueRankUpBorder>();
                Transform own = notice.btmPlayerCenterRank.transform, below = notice.palPlayerCenterRanks.transform.GetChild(3);
                Assert.Equal("4", own.Find("txtRank").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Equal(GameDataManager.GetPlayerName(), own.Find("btmHead/txtName").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Equal("5", below.Find("txtRank").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Equal("other", below.Find("btmHead/txtName").GetComponent<UnityEngine.UI.Text>().text);
                Assert.False(GameEventManager.IsEventExist(GameEventType.rankUp));
                EngineHost.RunFor(1.5f);
                notice.ClickBtnOk();
                Assert.True(Boot.Run(() => Shown<LeagueRankUpBorder>() == null, 2));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The classic finish screen's video button: the video watched to its end gives 500 gold and its popup.
    [Fact]
    public void ExtraGoldForAVideoOnTheClassicFinishScreen()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                PopDataManager.GetInstance().PopChestGuid();
                EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
                ResultScreen.PlayClassic();
                ViewVideoForGold button = Boot.Screen<ViewVideoForGold>();
                Assert.Equal("500", button.transform.Find("txtGold").GetComponent<UnityEngine.UI.Text>().text);
                int gold = GameDataManager.gold;
                button.ClickViewVideoForGold();
                VideoWatched();
                Assert.Equal(gold + 500, GameDataManager.gold);
                Assert.NotNull(Shown<GameRewardShow>());
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }
}
