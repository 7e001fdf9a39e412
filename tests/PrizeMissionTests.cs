using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PrizeMissionTests
{
    // A saved game (written before launch) → offline to the main menu → the mission button → cvsMissionSelect.
    static MissionUIManager MissionScreen(Action saved = null)
    {
        Boot.Prepare();
        if (saved != null) saved();
        Boot.Start();
        Assert.True(Boot.Run(() => Boot.FailurePopup() != null));
        Boot.FailurePopup().ClickBtnOffline();
        Assert.True(Boot.Run(Boot.AtMenu));
        EngineHost.InFrame(() => Boot.Screen<MenuUiManager>().ClickBtnMission(""));
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsMissionSelect"));
        Boot.Run(() => false, 0.5f);
        EngineHost.Exceptions.Clear();
        return Boot.Screen<MissionUIManager>();
    }

    static List<MissionItemManager> Rows(MissionUIManager ui)
    {
        List<MissionItemManager> rows = new List<MissionItemManager>();
        for (int i = 0; i < ui.contentMissions.transform.childCount; i++)
            rows.Add(ui.contentMissions.transform.GetChild(i).GetComponent<MissionItemManager>());
        return rows;
    }

    // The device has a rewarded video ready.
    static void VideoReady()
    {
        EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
    }

    [Fact]
    public void StartAMissionFromThePool()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen();
            int second = MissionDataManager.GetCurMissionsPool()[1];
            EngineHost.InFrame(() => Rows(ui)[1].GotoGameCallBack());
            Assert.True(Boot.Run(() => Object.FindObjectOfType<MissionController>() != null), "mission level not started");
            Assert.Equal(GameMode.mission, GameDataManager.gameMode);
            Assert.Equal(second, MissionDataManager.GetCurMissionLevData().id);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void PlayAMissionLevelAndSkipItWithGold()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen(() => PlayerPrefs.SetInt("GameGold", 1000));
            int first = MissionDataManager.GetCurMissionsPool()[0];
            EngineHost.InFrame(() => Rows(ui)[0].GotoGameCallBack());
            Assert.True(Boot.Run(() => Object.FindObjectOfType<MissionUiControl>() != null), "mission level not started");
            Boot.Run(() => false, 1f);
            MissionUiControl level = Object.FindObjectOfType<MissionUiControl>();
            EngineHost.InFrame(() => level.ShowSkipPal());
            EngineHost.InFrame(() => level.ClickSkipYes());
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsMissionSelect"), "not back at the mission list");
            Assert.Equal(1000 - GameConfig.skipDimondNeed, PlayerPrefs.GetInt("GameGold"));
            Assert.Equal(1 << first, PlayerPrefsX.GetIntArray("mapsetMission")[0]);
            Assert.DoesNotContain(first, PlayerPrefsX.GetIntList("MissionPool"));
            Assert.Equal(MissionDataManager.GetMissionCount() - 1, Rows(Boot.Screen<MissionUIManager>()).Count);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void CollectAFinishedMissionsReward()
    {
        Isolated.Run(() =>
        {
            // Mission 1 (diamond reward) was passed in a level and waits in the pool for its reward.
            MissionUIManager ui = MissionScreen(() =>
            {
                PlayerPrefsX.SetIntArray("mapsetMission", 1 << 1);
                PlayerPrefsX.SetIntList("MissionPool", new List<int> { 0, 1, 2 });
            });
            int diamonds = GameDataManager.diamond, exp = GameDataManager.exp;
            int award = GameLevTargetManager.BalanceMissionAward(1);
            EngineHost.InFrame(() => Rows(ui)[1].RemoveAfterAward());
            Boot.Run(() => false, 1f);
            Assert.True(award > 0);
            Assert.Equal(diamonds + award, GameDataManager.diamond);
            Assert.True(GameDataManager.exp > exp);
            Assert.Equal(new List<int> { 0, 2 }, PlayerPrefsX.GetIntList("MissionPool"));
            Assert.Equal(2, Rows(ui).Count);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void SkipAMissionWithGoldOrAVideo()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen(() => PlayerPrefs.SetInt("GameGold", 1000));
            List<int> pool = new List<int>(MissionDataManager.GetCurMissionsPool());
            EngineHost.InFrame(() => Rows(ui)[0].ClickSkipBtn());
            EngineHost.InFrame(() => ui.ClickSkipYes());
            Assert.Equal(1000 - GameConfig.skipDimondNeed, GameDataManager.gold);
            Boot.Run(() => false, 2.5f);
            VideoReady();
            EngineHost.InFrame(() => Rows(ui)[0].ClickSkipBtn());
            EngineHost.InFrame(() => ui.ClickSkipViewAdv());
            EngineHost.InFrame(() => GameSDKManager.s_instance.OnMessageVideoReward("1"));
            Boot.Run(() => false, 1f);
            Assert.Equal(pool.GetRange(2, pool.Count - 2), PlayerPrefsX.GetIntList("MissionPool"));
            Assert.True(MissionDataManager.GetBitmapMission(pool[0]) && MissionDataManager.GetBitmapMission(pool[1]));
            Assert.Equal(2, PlayerPrefs.GetInt("skipMissionCount"));
            Assert.Equal(pool.Count - 2, Rows(ui).Count);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void RefreshThePoolByVideo()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen(() => PlayerPrefsX.SetIntList("MissionPool", new List<int> { 3, 4 }));
            Assert.Equal(2, Rows(ui).Count);
            VideoReady();
            EngineHost.InFrame(() => ui.ClickBtnReflush());
            EngineHost.InFrame(() => GameSDKManager.s_instance.OnMessageVideoReward("1"));
            Boot.Run(() => false, 1f);
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4 }, PlayerPrefsX.GetIntList("MissionPool"));
            Assert.Equal(5, Rows(ui).Count);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void ClearTheChallengeCooldownWithDiamonds()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen(() =>
            {
                PlayerPrefs.SetInt("GameDiamond", 10);
                PlayerPrefs.SetInt("isChallengeInCD", 1);
                PlayerPrefs.SetString("lastChallengeRefreshTime", DateTime.Now.ToString());
            });
            Assert.True(ui.btmMissionCD.gameObject.activeSelf);
            Assert.Empty(Rows(ui));
            EngineHost.InFrame(() => ui.ClickBtnPayRefresh());
            Boot.Run(() => false, 1f);
            Assert.Equal(10 - GameConfig.chalengeRefreshPay, GameDataManager.diamond);
            Assert.Equal(0, PlayerPrefs.GetInt("isChallengeInCD"));
            Assert.False(ui.btmMissionCD.gameObject.activeSelf);
            Assert.Equal(5, Rows(ui).Count);
            Assert.Empty(EngineHost.Exceptions);
        });
    }
}
