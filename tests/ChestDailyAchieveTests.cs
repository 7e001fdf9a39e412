using System;
using UnityEngine;
using Xunit;

public class ChestDailyAchieveTests
{
    // The main menu of a player past the tutorial, with the given diamonds: online against the server stand-in
    // (the caller holds it), or, with no server, as the offline build (GameConfig.isOnline false) runs.
    static void StartMenu(int diamonds = 0, bool online = true)
    {
        Boot.Prepare();
        GameConfig.isOnline = online;
        PlayerPrefs.SetInt("GameDiamond", diamonds);
        Boot.Start();
        Assert.True(Boot.Run(Boot.AtMenu), "main menu not reached");
        EngineHost.RunFor(0.5f);
        EngineHost.Exceptions.Clear();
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
            Assert.InRange(GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(1), 1798, 1800);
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
            Assert.InRange(GameChestDataManager.GetInstance().GetSlotUnlockLeftTime(1), 1798, 1800);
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
    public void ClaimAllDailyTasksBonusChest()
    {
        Isolated.Run(() =>
        {
            StartMenu(0, false);
            for (int i = 0; i < DailyDataManager.dailyCount - 1; i++)
            {
                CompleteDaily(i);
                DailyDataManager.ReceiveTask(i);
            }
            Find<MenuUiManager>().bottomManager.ClickBtnDaily();
            EngineHost.RunFor(0.5f);
            int gold = GameDataManager.gold;
            Find<DailyUi>().ClickAllComplete();
            EngineHost.RunFor(0.5f);
            Assert.Equal(gold + Won(ChestAwardType.gold), GameDataManager.gold);
            Assert.InRange(Won(ChestAwardType.gold), 80, 160);         // the daily chest (id 11)
            Assert.Equal(DailyDataManager.dailyCount, DailyDataManager.GetReceiveCount());
            Assert.NotNull(Find<ChestAwardShow>());
            Done();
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
}
