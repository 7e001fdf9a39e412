using System;
using UnityEngine;
using Xunit;

public class ChestDailyAchieveTests
{
    // The main menu of a player past the tutorial, with the given diamonds: online against the server stand-in
    // (returned; dispose it), or, with online false, as the offline build (GameConfig.isOnline false) runs.
    static IDisposable StartMenu(int diamonds = 0, bool online = true, Action save = null)
    {
        Boot.Prepare();
        if (save != null) save();                                    // what the device's save holds
        GameConfig.isOnline = online;
        IDisposable server = online ? Boot.Server() : null;
        Boot.Start();
        Assert.True(Boot.Run(Boot.AtMenu), "main menu not reached");
        GameDataManager.ChangeDiamondOnline(diamonds);               // earned before (saved to the server with sdm)
        EngineHost.RunFor(0.5f);
        EngineHost.Exceptions.Clear();
        return server;
    }

    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    static FreeSlotItem Slot(int i)
    {
        return Find<FreeSlotsController>().transform.GetChild(i).Find("btnCardChest").GetComponent<FreeSlotItem>();
    }

    static int Won(ChestAwardType type)
    {
        int n = 0;
        foreach (ChestAward a in GameChestDataManager.GetInstance().GetChestAwards())
            if (a.awType == type) n += a.count;
        return n;
    }

    // No script failed in the frames the job ran (the engine catches and keeps what they throw).
    static void Done()
    {
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StartSlotChestUnlock()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            GameChestDataManager.GetInstance().AddFreeSlot(1, 1);   // the first win's chest: slot 0, unlocked at once
            GameChestDataManager.GetInstance().AddFreeSlot(3, 1);   // the next: slot 1, locked
            Find<FreeSlotsController>().RefreshAllFreeSlots();
            Slot(1).ClickBtn();
            Find<FreeChestView>().ClickBtnStartUnlock();
            EngineHost.RunFor(0.5f);
            Assert.Equal(FreeSlotStatus.waitUnlock, GameChestDataManager.GetInstance().GetFreeSlotData(1).status);
            Assert.Contains("\"status\":2", PlayerPrefs.GetString("FreeSlots"));
            Assert.InRange(GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(1), 1790, 1800);
            Done();
        });
    }

    // The device has a rewarded video ready; the test then plays its end with OnMessageVideoReward.
    static void VideoReady()
    {
        EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
    }

    [Fact]
    public void OpenSlotChestEarlyByVideoThenDiamonds()
    {
        Isolated.Run(() =>
        {
            StartMenu(10, false);
            GameChestDataManager.GetInstance().AddFreeSlot(1, 1);
            GameChestDataManager.GetInstance().AddFreeSlot(6, 1);   // 3600 s to unlock
            GameChestDataManager.GetInstance().WaitUnlockFreeSlot(1);
            VideoReady();
            Slot(1).ClickBtn();
            Find<FreeChestView>().ClickBtnReduceTime();
            GameSDKManager.GetInstance().OnMessageVideoReward("1");
            Assert.InRange(GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(1), 1790, 1800);
            int gold = GameDataManager.gold;
            Find<FreeChestView>().ClickBtnOpenNow();               // 1800 s left = 5 diamonds
            EngineHost.RunFor(0.5f);
            Assert.Equal(5 + Won(ChestAwardType.diamonds), GameDataManager.diamond);
            Assert.True(GameDataManager.gold > gold);
            Assert.Equal(-1, GameChestDataManager.GetInstance().GetFreeSlotData(1).chestId);
            Assert.NotNull(Find<ChestAwardShow>());
            Done();
        });
    }

    [Fact]
    public void CollectUnlockedSlotChest()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            GameChestDataManager.GetInstance().AddFreeSlot(2, 1);   // the first win's chest is unlocked at once
            Find<FreeSlotsController>().RefreshAllFreeSlots();
            int gold = GameDataManager.gold;
            Slot(0).ClickBtn();
            EngineHost.RunFor(0.5f);
            Assert.InRange(GameDataManager.gold - gold, 100, 200);
            Assert.Equal(FreeSlotStatus.empty, GameChestDataManager.GetInstance().GetFreeSlotData(0).status);
            Assert.Equal(1, PlayerPrefs.GetInt("multiChestTotal"));
            ChestAward won = GameChestDataManager.GetInstance().GetChestAwards()[2];
            Assert.Equal(8, won.count);                              // the chest's total, all in its last entry
            Assert.True(EquipDataManager.GetEquipCardCount(won.awardId) >= 8);
            Done();
        });
    }

    // Today's listed task at position i of the list is done (as a match end would count it).
    static DailyData CompleteDaily(int inUse)
    {
        DailyData task = DailyDataManager.GetDailyDataInUse(inUse);
        DailyDataManager.AddCompPercetCount(task.task, task.passdata);
        DailyDataManager.CheckCompleteTask(task.task);
        return task;
    }

    static DailyItem DailyRow(int i)
    {
        return Find<DailyUi>().dailyContent.transform.GetChild(i).GetComponent<DailyItem>();
    }

    [Fact]
    public void ClaimDailyTaskThenGoToAnother()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            DailyData task = CompleteDaily(2);
            int gold = GameDataManager.gold, diamond = GameDataManager.diamond;
            Find<MenuUiManager>().bottomManager.ClickBtnDaily();
            EngineHost.RunFor(0.5f);
            DailyRow(0).ClickBtnReceive();                            // the completed task is listed first
            Assert.Equal(task.awtype[0] == AwardType.gold ? gold + task.award[0] : gold, GameDataManager.gold);
            Assert.Equal(task.awtype[0] == AwardType.diamond ? diamond + task.award[0] : diamond, GameDataManager.diamond);
            Assert.Equal(TaskStatus.received, DailyDataManager.GetTaskStatus(2));
            Assert.Equal(1, PlayerPrefs.GetInt("dailyCompleteTotal"));
            Done();
            DailyRow(1).ClickBtnGo();                                  // an unfinished task: off to its mode's select screen
            Assert.EndsWith("Select", UIBaseManager.GetTopUiName());
            Assert.Null(Find<DailyUi>());                              // the daily canvas is hidden
        });
    }

    [Fact]
    public void ClaimAllDailyTasksBonusChestOnline()
    {
        Isolated.Run(() =>
        {
            using (StartMenu())
            {
                for (int i = 0; i < DailyDataManager.dailyCount - 1; i++)
                {
                    CompleteDaily(i);
                    if (i < DailyDataManager.dailyCount - 2) DailyDataManager.ReceiveTask(i);
                }
                Find<MenuUiManager>().bottomManager.ClickBtnDaily();
                EngineHost.RunFor(0.5f);
                DailyRow(0).ClickBtnReceive();                             // the fifth claim turns the bonus button on
                Assert.True(Boot.Run(() => DailyDataManager.GetReceiveCount() == DailyDataManager.dailyCount - 1, 5));
                Assert.True(Find<DailyUi>().comleteCond.transform.Find("btnReceive").GetComponent<UnityEngine.UI.Button>().interactable);
                int gold = GameDataManager.gold;
                Find<DailyUi>().ClickAllComplete();
                Assert.True(Boot.Run(() => DailyDataManager.GetReceiveCount() == DailyDataManager.dailyCount, 5));   // rdc answered
                Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
                Assert.InRange(Won(ChestAwardType.gold), 80, 160);         // the daily chest (id 11)
                Assert.Equal(DailyDataManager.dailyCount, DailyDataManager.GetReceiveCount());
                Assert.Equal(1, PlayerPrefs.GetInt("isAllDailyReceived"));
                Assert.Equal(0, PlayerPrefs.GetInt("advReceiveCount"));   // the video-gift ladder stays where it was
                Done();
            }
        });
    }

    // Ten rush matches played: the rush achievement's tier (500 gold, 10 diamonds) is ready.
    static AchieveUi OpenAchievements()
    {
        PlayerPrefs.SetInt("rushPlayCount", 10);
        GameDataManager.rushPlayCount = 10;
        Find<MenuUiManager>().topUiManager.ClickGooglePlusEnd();
        Find<GameStasticsUi>().ClickBtnAchieve();
        EngineHost.RunFor(0.5f);
        return Find<AchieveUi>();
    }

    static AchieveItem AchieveRow(AchieveUi ui, AchievementType type)
    {
        for (int i = 0; ; i++)
            if (AchievementDataManager.GetTypeInOrder(i) == type)
                return ui.achieveContent.transform.GetChild(i).GetComponent<AchieveItem>();
    }

    [Fact]
    public void ClaimAchievementTier()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            AchieveUi ui = OpenAchievements();
            int gold = GameDataManager.gold, diamond = GameDataManager.diamond;
            AchieveRow(ui, AchievementType.rushPlayCount).ClickBtnReceive();
            Assert.Equal(gold + 500, GameDataManager.gold);
            Assert.Equal(diamond + 10, GameDataManager.diamond);
            Assert.Equal(AchieveStatus.received, AchievementDataManager.GetAchieveStatus(AchievementType.rushPlayCount));
            Assert.Equal(1, PlayerPrefsX.GetIntList("AchieveCompLevs")[2]);
            Assert.Equal(2, PlayerPrefs.GetInt("achieveVersion"));
            Done();
        });
    }

    [Fact]
    public void ClaimAchievementDoubledByVideo()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            VideoReady();
            AchieveUi ui = OpenAchievements();
            int gold = GameDataManager.gold, diamond = GameDataManager.diamond;
            AchieveRow(ui, AchievementType.rushPlayCount).ClickBtnReceiveX2();
            GameSDKManager.GetInstance().OnMessageVideoReward("1");
            Assert.Equal(gold + 1000, GameDataManager.gold);
            Assert.Equal(diamond + 20, GameDataManager.diamond);
            Assert.Equal(AchieveStatus.received, AchievementDataManager.GetAchieveStatus(AchievementType.rushPlayCount));
            Done();
        });
    }

    // A chest's and an achievement's double with the video stopped before its end: a notice says so and closes;
    // nothing is doubled or given, the chest's award panel still closes and the achievement can still be claimed.
    [Fact]
    public void VideoNotWatchedToItsEndGivesNothing()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            VideoReady();
            GameChestDataManager.GetInstance().AddFreeSlot(2, 1);
            Find<FreeSlotsController>().RefreshAllFreeSlots();
            Slot(0).ClickBtn();
            int gold = GameDataManager.gold;
            Find<ChestAwardShow>().ClickBtnAdvForDouble();
            GameSDKManager.GetInstance().OnMessageVideoReward("0");
            CloseVideoNotice();
            Find<ChestAwardShow>().ClickBtnOk();
            Assert.True(Boot.Run(() => Find<ChestAwardShow>() == null, 2), "award panel not closed");

            AchieveUi ui = OpenAchievements();
            AchieveRow(ui, AchievementType.rushPlayCount).ClickBtnReceiveX2();
            GameSDKManager.GetInstance().OnMessageVideoReward("0");
            CloseVideoNotice();
            Assert.Equal(AchieveStatus.completed, AchievementDataManager.GetAchieveStatus(AchievementType.rushPlayCount));
            Assert.Equal(gold, GameDataManager.gold);
            Done();
        });
    }

    static void CloseVideoNotice()
    {
        Shop.Border("ShowAdvFailedBorder").GetComponent<BorderBase>().ClickBtnClose();
        Assert.True(Boot.Run(() => Shop.Border("ShowAdvFailedBorder") == null, 2), "notice not closed");
    }

    [Fact]
    public void ClaimFreeChestOnline()
    {
        Isolated.Run(() =>
        {
            using (StartMenu())
            {
                Assert.Equal(1, GameChestDataManager.GetInstance().signChestCount);   // first launch: one ready
                int gold = GameDataManager.gold;
                Find<SignChestController>().ClickBtnReceive();
                Assert.True(Boot.Run(() => Find<ChestAwardShow>() != null, 5));     // rfc answered
                Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
                Assert.Equal(0, PlayerPrefs.GetInt("signChestCount"));
                Assert.InRange(GameChestDataManager.GetInstance().GetSignCdTime(), 14390, 14400);
                Done();
            }
        });
    }

    [Fact]
    public void BuyChestWithDiamondsOnline()
    {
        Isolated.Run(() =>
        {
            using (StartMenu(100))
            {
                Find<BottomManager>().ClickBtnArcheryShop();
                int gold = GameDataManager.gold;
                Shop.Row<ChestIapItem>(13).ClickBtnBuy();               // the shop's chest row (iapId 13: chest 3, 60 diamonds)
                Find<ChestSaleView>().ClickBtnOpenNow();
                Assert.True(Boot.Run(() => Find<ChestAwardShow>() != null, 5));     // dbb answered
                Assert.Equal(40 + Won(ChestAwardType.diamonds), GameDataManager.diamond);
                Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
                Done();
            }
        });
    }

    [Fact]
    public void DoubleChestByVideoOnline()
    {
        Isolated.Run(() =>
        {
            using (StartMenu())
            {
                VideoReady();
                GameChestDataManager.GetInstance().AddFreeSlot(2, 1);
                Find<FreeSlotsController>().RefreshAllFreeSlots();
                int gold = GameDataManager.gold;
                Slot(0).ClickBtn();
                ChestAwardShow show = Find<ChestAwardShow>();
                int once = Won(ChestAwardType.gold);
                show.ClickBtnAdvForDouble();
                Assert.True(Boot.Run(() => !NetManager.GetInstance().isWaitingServer, 5));     // qss: the server lets the video play
                GameSDKManager.GetInstance().OnMessageVideoReward("1");
                Assert.True(Boot.Run(() => GameDataManager.gold == gold + 2 * once, 5));  // vdc answered
                Done();
            }
        });
    }

    [Fact]
    public void ClaimPerfectMilestoneChestOnline()
    {
        Isolated.Run(() =>
        {
            using (StartMenu(0, true, () => { for (int i = 0; i < 5; i++) PlayerPrefs.SetInt(" TrainStar" + i, 3); }))
            {
                Find<MenuUiManager>().ClickBtnTrain(string.Empty);
                EngineHost.RunFor(0.5f);
                Find<TrainSelectUi>().ShowTrainStageInfoBorder(1);
                EngineHost.Exceptions.Clear();
                int gold = GameDataManager.gold;
                Find<TrainStageBorder>().trainPerfChest.ClickBtnFreeChest();
                Assert.True(Boot.Run(() => Find<ChestAwardShow>() != null, 5));     // tpc answered
                Assert.Equal(5, PlayerPrefs.GetInt("trainPerfCountRecv"));
                Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
                Assert.InRange(Won(ChestAwardType.gold), 80, 160);         // the free milestone chest (id 7)
                Done();
            }
        });
    }

    // A classic match won with the four slots full: the finish screen's chest can only be opened now, for the
    // diamonds its label asks (with too few, the diamond packs are offered); it is granted at once and the slots keep
    // their chests.
    [Fact]
    public void OpenWonChestAtOnceWhenSlotsAreFull()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                for (int i = 0; i < 4; i++) GameChestDataManager.GetInstance().AddFreeSlot(2, 1);
                PopDataManager.GetInstance().PopChestGuid();             // the chest guide, seen at the first win
                ClassicFinishUi finish = ResultScreen.PlayClassic();
                Assert.Equal(GameResult.win, ClassicDataManager.gameResult);
                EngineHost.RunFor(5.5f);                                // the chest drops in
                finish.ClickBtnOpenChest();
                ChestOpenView view = Find<ChestOpenView>();
                int price = int.Parse(view.btnUnlockWithDimonds.transform.Find("txtCost").GetComponent<UnityEngine.UI.Text>().text);
                view.ClickBtnOpenNow();
                Find<DimondNotEnoughPushBorder>().ClickBtnClose();
                Assert.True(Boot.Run(() => Find<DimondNotEnoughPushBorder>() == null, 2));
                GameDataManager.ChangeDiamondOnline(50);
                int diamond = GameDataManager.diamond, gold = GameDataManager.gold;
                view.ClickBtnOpenNow();
                Assert.NotNull(Find<ChestAwardShow>());
                Assert.InRange(price, 1, 99);
                Assert.Equal(diamond - price + Won(ChestAwardType.diamonds), GameDataManager.diamond);
                Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
                Assert.Equal(1, PlayerPrefs.GetInt("multiChestTotal"));
                for (int i = 0; i < 4; i++) Assert.Equal(2, GameChestDataManager.GetInstance().GetFreeSlotData(i).chestId);
                EngineHost.RunFor(0.5f);
                Done();
            }
        });
    }

    // Stage 5's chest, previewed on the training map, then won online by clearing the stage with 3 stars
    // (all six gift boxes): rtc answered, the chest is granted and marked taken. Closing the chest panel asks
    // for a rating, whose Like records it and opens the store page.
    [Fact]
    public void TrainingStageChestPreviewedThenWonWithThreeStarsOnline()
    {
        Isolated.Run(() =>
        {
            using (StartMenu())
            {
                Transform stage5 = Stage5();
                stage5.Find("chestPos").GetComponentInChildren<TrainChestPreview>().ClickBtnPreview();
                ChestAwardView preview = Find<ChestAwardView>();
                Assert.Equal("80~160", preview.palGold.Find("txtCount").GetComponent<UnityEngine.UI.Text>().text);
                preview.GetComponent<ChestPreview>().ClickBtnOk();
                Assert.True(Boot.Run(() => Find<ChestAwardView>() == null, 2));
                int gold = WinStageChest(stage5);
                Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
                Assert.InRange(Won(ChestAwardType.gold), 80, 160);
                Assert.Equal(1, PlayerPrefs.GetInt(" TrainChestStatus4"));
                Assert.Equal(1, PlayerPrefs.GetInt("trainChestTotal"));
                Assert.False(GameDataManager.IsTrainStageHasChest(5));     // won once
                System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
                EngineHost.Log = (level, message) => log.Add(message);
                Find<ChestAwardShow>().ClickBtnOk();
                Assert.True(Boot.Run(() => Find<PlayerLike>() != null, 2), "no rate prompt");
                Find<PlayerLike>().ClickLike();
                Assert.True(Boot.Run(() => Find<PlayerLike>() == null, 2));
                Assert.Equal(1, PlayerPrefs.GetInt("isLike", 0));
                Assert.Contains(log, m => m.StartsWith("CallAndroid:onAdEvent"));
                Done();
            }
        });
    }

    // The button of stage 5 (a chest stage, unlocked) on the training map, opened from the menu.
    static Transform Stage5()
    {
        GameDataManager.SetUnlockTrainLev(5);
        Find<MenuUiManager>().ClickBtnTrain(string.Empty);
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainSelect", 5));
        EngineHost.Step();                                          // the map's first page is filled
        return Find<TrainSelectUi>().trainPageContent.GetChild(0).Find("palTrainingPage").GetChild(4).GetChild(0);
    }

    // Stage 5 played from its button: all six gift boxes hit, three stars, and the chest won (rtc answered); the gold
    // before the chest.
    static int WinStageChest(Transform stage5)
    {
        stage5.GetComponent<TrainStageBtn>().ClickBtnStage();
        Find<TrainStageBorder>().ClickBtnPlay();
        GameControl gc = Training.Begun();
        for (int i = 0; i < 6; i++)
        {
            Training.ShotThrough(gc, gc.bridleManager.GetComponentsInChildren<GiftTarget>()[0].gameObject);
            Training.Next(gc);
        }
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10));
        Assert.Equal(3, GameLevTargetManager.starCount);
        int gold = GameDataManager.gold;
        Assert.True(Boot.Run(() => Find<ChestAwardShow>() != null, 5));
        return gold;
    }

    // At the training finish: once the game is rated, closing the won chest offers double rewards instead
    // of the rate prompt, and the pack paid for is marked sold.
    [Fact]
    public void TrainingChestWonAfterRatingOffersDoubleRewards()
    {
        Isolated.Run(() =>
        {
            using (StartMenu(save: () => PlayerPrefs.SetInt("isLike", 1)))
            {
                WinStageChest(Stage5());
                Find<ChestAwardShow>().ClickBtnOk();
                Assert.True(Boot.Run(() => Find<TrainRewardIap>() != null, 2), "no double-reward offer");
                Assert.Null(Find<PlayerLike>());
                Find<TrainRewardIap>().ClickBtnBuy();
                Shop.Frames(2);
                Assert.False(GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled());      // unpaid until the store answers
                Shop.StoreReplies(true);
                Assert.True(Boot.Run(() => GameSDKManager.GetInstance().GetIapIns().IsDoubleSaled(), 5));
                Done();
            }
        });
    }

    // Rules: what a chest holds follows its type, quality and the stage.
    [Fact]
    public void ChestContentsFollowTypeStageAndQuality()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            GameChestDataManager m = GameChestDataManager.GetInstance();
            for (int n = 0; n < 40; n++)
            {
                m.GeneralChestAwards(3, 3);                          // silver multiplayer chest won at stage 3
                var a = m.GetChestAwards();
                Assert.InRange(a[0].count, 216, 432);                // 150..300 gold, +20% a stage
                Assert.InRange(a[1].count, 1, 2);                    // diamonds 0..2, at least 1
                Assert.Equal(CardQuality.excellent, a[2].carQa);
                Assert.Equal(EquipQuality.rare, EquipDataManager.GetEquipData(a[2].awardId).quality);
                Assert.Equal(12, a[2].count + a[3].count);           // the chest's 12 cards, the rest in the last entry
                Assert.True(a.Count == 4 || a[4].carQa == CardQuality.epic);
                m.GeneralChestAwards(7, 45);                         // training chest at stage 45
                Assert.InRange(m.GetChestAwards()[0].count, 96, 192); // 80..160 gold, +10% each full 20 stages
                Assert.Equal(3, m.GetChestAwards()[1].count);
                m.GeneralChestAwards(m.signChest, 2);                 // the free chest at stage 2
                Assert.InRange(m.GetChestAwards()[0].count, 72, 144);
                Assert.Equal(5, m.GetChestAwards()[2].count);
            }
        });
    }

    // Rules: a slot counts down from when its unlock started; time left costs a diamond per started 360 s, each
    // video takes 1800 s off the waiting slot; the free chest gains a charge every 4 h, at most 2.
    [Fact]
    public void SlotTimersPriceOfTimeLeftAndFreeChestCharges()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false, () =>
            {
                PlayerPrefs.SetString("signChestStart", DateTime.Now.AddHours(-9).ToString());
                PlayerPrefs.SetInt("signChestCount", 0);
            });
            Assert.Equal(2, GameChestDataManager.GetInstance().signChestCount);  // 9 h: two charges, not more
            GameChestDataManager m = GameChestDataManager.GetInstance();
            m.AddFreeSlot(1, 1);
            m.AddFreeSlot(6, 1);                                     // 3600 s to unlock
            m.AddFreeSlot(5, 1);
            Assert.False(m.WaitUnlockFreeSlot(0));                   // already unlocked
            Assert.True(m.WaitUnlockFreeSlot(1));
            m.GetFreeSlotData(1).starTime = DateTime.Now.AddSeconds(-1000).ToString();
            Assert.InRange(m.GetSlotUnlockLeftTime(1), 2599, 2600);
            Assert.Equal(8, PublicFunction.TimeConverToDimonds(m.GetSlotUnlockLeftTime(1)));
            Assert.Equal(1, PublicFunction.TimeConverToDimonds(360));
            Assert.Equal(2, PublicFunction.TimeConverToDimonds(361));
            Assert.Equal(1, m.GetWaitUnlockFreeSlot());
            m.AddAdvReduceTimes();
            Assert.InRange(m.GetSlotUnlockLeftTime(1), 799, 800);
            Assert.True(m.CheckFreeFlotUnlock(1));                   // still counting
            m.AddAdvReduceTimes();
            Assert.False(m.CheckFreeFlotUnlock(1));                  // time's up: unlocked, and the videos reset
            Assert.Equal(FreeSlotStatus.unlock, m.GetFreeSlotData(1).status);
            Assert.Equal(0, PlayerPrefs.GetInt("viewReduceChestTimes"));
            Assert.True(m.WaitUnlockFreeSlot(2));                    // the next one may start now
            Assert.True(m.AddFreeSlot(2, 1));
            Assert.False(m.AddFreeSlot(2, 1));                       // four slots, no fifth
        });
    }

    // Rules: a new day draws five task types plus the all-tasks bonus (last) and clears both bitmaps; a task is
    // ready once its progress meets the goal, and the bonus once the five are claimed.
    [Fact]
    public void DailyRefreshAndCompletionBitmaps()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false, () =>
            {
                PlayerPrefs.SetString("lastDailyTime", DateTime.Now.AddDays(-1).ToString());
                PlayerPrefsX.SetIntArray("DailyReceiveBitmap", new[] { 63 });
                PlayerPrefsX.SetIntArray("DailyCompleteBitmap", new[] { 63 });
            });
            Assert.Equal(0, DailyDataManager.GetCompleteCount());
            Assert.Equal(0, DailyDataManager.GetReceiveCount());
            Assert.Equal(TaskType.completeDaily, DailyDataManager.GetDailyDataInUse(5).task);
            var types = new System.Collections.Generic.HashSet<TaskType>();
            for (int i = 0; i < 6; i++) types.Add(DailyDataManager.GetDailyDataInUse(i).task);
            Assert.Equal(6, types.Count);
            DailyData first = DailyDataManager.GetDailyDataInUse(0);
            DailyDataManager.AddCompPercetCount(first.task, first.passdata - 1);
            Assert.False(DailyDataManager.CheckCompleteTask(first.task));
            DailyDataManager.AddCompPercetCount(first.task, 1);
            Assert.True(DailyDataManager.CheckCompleteTask(first.task));
            Assert.Equal(TaskStatus.completed, DailyDataManager.GetTaskStatus(0));
            Assert.Equal(1, DailyDataManager.GetCanReceiveCount());
            for (int i = 1; i < 5; i++) CompleteDaily(i);
            Assert.False(DailyDataManager.CheckCompleteTask(TaskType.completeDaily));   // done, not yet claimed
            for (int i = 0; i < 5; i++) DailyDataManager.ReceiveTask(i);
            Assert.Equal(0, DailyDataManager.GetCanReceiveCount());
            Assert.True(DailyDataManager.CheckCompleteTask(TaskType.completeDaily));
            Assert.Equal(5, PlayerPrefs.GetInt("dailyCompleteTotal"));
            Assert.Equal(31, PlayerPrefsX.GetIntArray("DailyReceiveBitmap")[0]);
        });
    }

    // Rules: a tier is ready once its goal is met, claimed once, and the claim persists and bumps the version.
    [Fact]
    public void AchievementTiers()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false, () => PlayerPrefs.SetInt("rushPlayCount", 9));
            Assert.Equal(AchieveStatus.notComplete, AchievementDataManager.GetAchieveStatus(AchievementType.rushPlayCount));
            int ready = AchievementDataManager.GetCanReceiveCount();
            GameDataManager.rushPlayCount = 10;
            Assert.Equal(AchieveStatus.completed, AchievementDataManager.GetAchieveStatus(AchievementType.rushPlayCount));
            Assert.Equal(ready + 1, AchievementDataManager.GetCanReceiveCount());
            AchievementDataManager.ReceiveProc(AchievementType.rushPlayCount);
            Assert.Equal(AchieveStatus.received, AchievementDataManager.GetAchieveStatus(AchievementType.rushPlayCount));
            Assert.Equal(ready, AchievementDataManager.GetCanReceiveCount());
            Assert.Equal(10, AchievementDataManager.GetCurLevData(AchievementType.rushPlayCount).passdata);  // the last tier stays shown
            Assert.Equal(1, PlayerPrefsX.GetIntList("AchieveCompLevs")[(int)AchievementType.rushPlayCount - 1]);
            Assert.Equal(2, AchievementDataManager.achieveVersion);
            AchievementDataManager.SetCompleteLevs(new System.Collections.Generic.List<int> { 1 });   // a short list is refused
            Assert.Equal(1, AchievementDataManager.GetAchieveCompleteLev(AchievementType.rushPlayCount));
        });
    }
}
