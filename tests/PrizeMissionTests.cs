/*
 * Plays the prize-draw mini game and the mission list inside the running game, then checks the
 * results in PlayerPrefs and the data managers. Each test runs inside Isolated.Run and writes its
 * save before launch through the callback of Menu or MissionScreen. It then starts offline, clicks
 * UI handlers inside EngineHost.InFrame and waits with Boot.Run. The mission helpers chain into
 * one path: MissionScreen opens the list, PlayMission starts a row's level, PlayOut shoots until
 * the arrows run out and BackToTheList returns to the list. A rewarded video is faked by
 * VideoReady together with a direct OnMessageVideoReward call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PrizeMissionTests
{
    // A saved game (written before launch) → offline to the main menu.
    static MenuUiManager Menu(Action saved)
    {
        // The saved callback runs between Prepare and Start, so the values it writes are the ones
        // the game finds at launch.
        Boot.Prepare();
        if (saved != null) saved();
        Boot.Start();
        // The launch is expected to end at the network-failure popup; its offline button is the
        // path to the menu used here.
        Assert.True(Boot.Run(() => Boot.FailurePopup() != null));
        Boot.FailurePopup().ClickBtnOffline();
        Assert.True(Boot.Run(Boot.AtMenu));
        // Exceptions logged during boot are dropped, so a later Assert.Empty covers only what the
        // test itself did.
        EngineHost.Exceptions.Clear();
        return Boot.Screen<MenuUiManager>();
    }

    // ... → the mission button → cvsMissionSelect.
    static MissionUIManager MissionScreen(Action saved = null)
    {
        MenuUiManager menu = Menu(saved);
        EngineHost.InFrame(() => menu.ClickBtnMission(""));
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsMissionSelect"));
        // The condition never holds, so this only lets the engine run a fixed 0.5 longer after the
        // canvas appears, before the rows are read.
        Boot.Run(() => false, 0.5f);
        EngineHost.Exceptions.Clear();
        return Boot.Screen<MissionUIManager>();
    }

    /// <summary>
    /// One MissionItemManager under contentMissions per listed mission; tests compare this count
    /// with the pool's size.
    /// </summary>
    static MissionItemManager[] Rows(MissionUIManager ui)
    {
        return ui.contentMissions.GetComponentsInChildren<MissionItemManager>();
    }

    // The device has a rewarded video ready.
    static void VideoReady()
    {
        // Only a native call named canShowVideo answers true; every other call answers null.
        EngineHost.AndroidAnswer = (cls, method, args) => method == "canShowVideo" ? (object)true : null;
    }

    [Fact]
    public void PlayThePrizeDrawGame()
    {
        Isolated.Run(() =>
        {
            // The second game of the player's life: the free draw of the balloon level, five arrows at six balloons, then
            // three more arrows bought with diamonds for the last one.
            MenuUiManager menu = Menu(() => { PlayerPrefs.SetInt("DrawPrizeCount", 1); PlayerPrefs.SetInt("GameDiamond", 10); });
            EngineHost.InFrame(() => menu.ClickBtnPrize());
            // The cast holds because the prize button starts a PrizeDrawControl level;
            // Training.Begun returns it as its base type.
            PrizeDrawControl game = (PrizeDrawControl)Training.Begun();
            int gold = GameDataManager.gold;
            BalloonTargets[] balloons = game.bridleManager.GetComponentsInChildren<BalloonTargets>();
            // Five shots through the first five balloons use up the free arrows, which leaves the
            // game in waitContinue, the offer of more arrows.
            for (int i = 0; i < 5; i++)
            {
                Training.ShotThrough(game, balloons[i].gameObject);
                Training.Next(game);
            }
            Assert.Equal(ShootStatus.waitContinue, game.getShootStatus());
            int diamonds = GameDataManager.diamond;                  // with any won in the draws
            game.prizeUiManager.ClickBtnPayExtraArrow();
            Assert.Equal(diamonds - GameConfig.payForGiftGameOnce, GameDataManager.diamond);
            // Paying GameConfig.payForGiftGameOnce diamonds gives three arrows, so the status
            // moves on to drawArrow.
            Assert.Equal(3, game.arrowCountManager.arrowCount);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(game));
            Training.ShotThrough(game, balloons[5].gameObject);
            Training.Next(game);
            Training.Miss(game);                                     // the last two arrows at an empty basket
            Training.Next(game);
            Training.Miss(game);
            Assert.Equal(ShootStatus.waitContinue, Training.Next(game));
            game.prizeUiManager.ClickBtnNotPayExtraArrow();
            // Refusing more arrows ends the draw as Fail even though balloons were hit.
            Assert.True(Boot.Run(() => game.getShootStatus() == ShootStatus.Fail, 5), "not finished: " + game.getShootStatus());
            Assert.True(Boot.Run(() => !game.prizeUiManager.btnPauseGame.gameObject.activeSelf, 3), "no finish panel");
            // The player's first win is special equipment; every hit either wins or pays 500 gold.
            int wins = PrizeDataManager.GetPrizeCount(), prizeGold = 0;
            Assert.Equal(AwardType.equip, PrizeDataManager.GetPrize(0).awardType);
            Assert.Equal(1, EquipDataManager.GetEquipData(PrizeDataManager.GetPrize(0).id).isSpec);
            Assert.True(EquipDataManager.IsOwnedThisEquip(PrizeDataManager.GetPrize(0).id));
            for (int i = 0; i < wins; i++)
                if (PrizeDataManager.GetPrize(i).awardType == AwardType.gold) prizeGold += PrizeDataManager.GetPrize(i).count;
            // Each hit balloon either wins or pays 500 gold, so with six balloons and, for
            // example, two wins of which one is 3000 gold, the expected gold is the start + 3000 +
            // 500 × 4.
            Assert.Equal(gold + prizeGold + 500 * (balloons.Length - wins), GameDataManager.gold);
            // The saved count was 1, so exactly one more prize game has been counted.
            Assert.Equal(2, PlayerPrefs.GetInt("DrawPrizeCount"));
            Assert.Equal(wins, PlayerPrefs.GetInt("winPrizeCount"));
            EngineHost.InFrame(() => game.prizeUiManager.BackUiLayer());
            Assert.True(Boot.Run(Boot.AtMenu), "not back at the main menu");
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // The prize draw's "more arrows" video stopped before its end: no arrows are given and the game ends.
    [Fact]
    public void APrizeDrawVideoNotWatchedToItsEndGivesNoArrows()
    {
        Isolated.Run(() =>
        {
            MenuUiManager menu = Menu(() => PlayerPrefs.SetInt("DrawPrizeCount", 1));
            EngineHost.InFrame(() => menu.ClickBtnPrize());
            PrizeDrawControl game = (PrizeDrawControl)Training.Begun();
            BalloonTargets[] balloons = game.bridleManager.GetComponentsInChildren<BalloonTargets>();
            for (int i = 0; i < 5; i++)
            {
                Training.ShotThrough(game, balloons[i].gameObject);
                Training.Next(game);
            }
            Assert.Equal(ShootStatus.waitContinue, game.getShootStatus());
            VideoReady();
            game.prizeUiManager.ClickBtnAdvExtraArrow();
            // The argument "0" reports a video that did not reach its end, so the arrow count
            // stays at 0 and the game moves on to Fail.
            EngineHost.InFrame(() => GameSDKManager.s_instance.OnMessageVideoReward("0"));
            Assert.Equal(0, game.arrowCountManager.arrowCount);
            Assert.True(Boot.Run(() => game.getShootStatus() == ShootStatus.Fail, 5), "not finished: " + game.getShootStatus());
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void EachDrawWinsOrPaysAndTheGameEndsWithEquipment()
    {
        Isolated.Run(() =>
        {
            MenuUiManager menu = Menu(() => { PlayerPrefs.SetInt("DrawPrizeCount", 1); PlayerPrefs.SetInt("winPrizeCount", 1); });
            EngineHost.InFrame(() => menu.ClickBtnPrize());
            // This test waits only for the level to exist and then calls gameDrawPrize directly
            // instead of shooting balloons.
            Assert.True(Boot.Run(() => Object.FindObjectOfType<PrizeDrawControl>() != null), "prize game not started");
            PrizeDrawControl game = Object.FindObjectOfType<PrizeDrawControl>();
            // Each of the 40 seeds resets the prize data and reseeds UnityEngine.Random, so every
            // run of eight draws (matching the inner loop) gives the same outcome.
            for (int seed = 0; seed < 40; seed++)
            {
                PrizeDataManager.InitPrizeData();
                UnityEngine.Random.InitState(seed);
                game.gameDrawPrize.Init(8, game);
                int firstEquip = -1;
                for (int hit = 0; hit < 8; hit++)
                {
                    int prizes = PrizeDataManager.GetPrizeCount(), gold = GameDataManager.gold, diamond = GameDataManager.diamond, strenth = GameDataManager.strenth;
                    game.gameDrawPrize.PrizeDraw(true);
                    // An unchanged prize count means the draw won nothing and must pay exactly 500
                    // gold.
                    if (PrizeDataManager.GetPrizeCount() == prizes)
                    {
                        Assert.Equal(gold + 500, GameDataManager.gold);
                        continue;
                    }
                    PrizeInfo p = PrizeDataManager.GetPrize(prizes);
                    if (p.awardType == AwardType.equip && firstEquip < 0) firstEquip = prizes;
                    // A gold prize is a whole multiple of 1000, from 1000 to 10000.
                    if (p.awardType == AwardType.gold) Assert.True(p.count % 1000 == 0 && p.count >= 1000 && p.count <= 10000);
                    // Only the balance that matches the prize's type grows, by its count; the
                    // other two balances stay as they were.
                    Assert.Equal(gold + (p.awardType == AwardType.gold ? p.count : 0), GameDataManager.gold);
                    Assert.Equal(diamond + (p.awardType == AwardType.diamond ? p.count : 0), GameDataManager.diamond);
                    Assert.Equal(strenth + (p.awardType == AwardType.strength ? p.count : 0), GameDataManager.strenth);
                }
                // Equipment is forced from the 5th win, and at the last gift, until some is won.
                Assert.InRange(firstEquip, 0, 4);
                // The last two gifts are forced to win while the game has fewer than 2, then 3, wins.
                Assert.True(PrizeDataManager.GetPrizeCount() >= 2, "fewer than 2 wins at seed " + seed);
                if (seed == 32)   // five wins, the 4th equipment: the finish panel lists the other four below it
                {
                    // Builds the finish panel from the current prizes; the seed-32 case expects
                    // four entries under palSmallPrize.
                    game.prizeUiManager.FinishPassTargetGame();
                    Assert.Equal(4, GameObject.Find("cvsGame").transform.Find("palFinishBorder/palSmallPrize").childCount);
                }
            }
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // Missions started from the pool: mission 0 (a standing face) passed with five
    // bull's-eyes, mission 2 (a face going round a circle) and mission 3 (timed) played to their finish, then mission 1
    // skipped for gold.
    [Fact]
    public void PlayMissionLevelsAndSkipOneWithGold()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen(() => PlayerPrefs.SetInt("GameGold", 1000));
            // A fresh save's pool holds missions 0 to 4, and the rows follow that order.
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4 }, MissionDataManager.GetCurMissionsPool());
            GameControl level = PlayMission(ui, 0);
            Assert.Equal(ShootStatus.Sucess, PlayOut(level));
            // Five bull's-eyes give a total of 50, which is 10 for each.
            Assert.Equal(50, RingsManager.totalScore);
            Assert.True(MissionDataManager.GetBitmapMission(0));
            ui = BackToTheList(level);

            level = PlayMission(ui, 2);
            // Records the extreme x and y of the moving face; both spans within 1.8 to 2 show a
            // path about 2 across.
            float left = float.MaxValue, right = float.MinValue, low = float.MaxValue, high = float.MinValue;
            EngineHost.RunUntil(() =>
            {
                Vector3 face = level.bridleManager.transform.position;
                left = Math.Min(left, face.x);
                right = Math.Max(right, face.x);
                low = Math.Min(low, face.y);
                high = Math.Max(high, face.y);
                return false;
            }, 5);                                                   // once round
            Assert.InRange(right - left, 1.8f, 2f);
            Assert.InRange(high - low, 1.8f, 2f);
            // Mission 2's bit is set exactly when the level was passed, whichever way it ended.
            Assert.Equal(PlayOut(level) == ShootStatus.Sucess, MissionDataManager.GetBitmapMission(2));
            ui = BackToTheList(level);
            level = PlayMission(ui, 3);                              // timed: the hits fill the excitement bar
            PlayOut(level);
            ui = BackToTheList(level);

            // The pool's second entry is read before the skip so the test can check that this
            // mission is marked done and leaves the pool.
            int next = MissionDataManager.GetCurMissionsPool()[1];
            MissionUiControl skipped = (MissionUiControl)PlayMission(ui, 1).GetGameUi();
            EngineHost.InFrame(() => skipped.ShowSkipPal());
            EngineHost.InFrame(() => skipped.ClickSkipYes());
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsMissionSelect"), "not back at the mission list");
            // The skip costs GameConfig.skipDimondNeed, taken from the saved GameGold.
            Assert.Equal(1000 - GameConfig.skipDimondNeed, PlayerPrefs.GetInt("GameGold"));
            Assert.True(MissionDataManager.GetBitmapMission(next));
            Assert.DoesNotContain(next, PlayerPrefsX.GetIntList("MissionPool"));
            // Four rows remain after the skipped mission leaves the pool.
            Assert.Equal(4, Rows(Boot.Screen<MissionUIManager>()).Length);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // The mission of the list's row, started: its level once it waits for the first shot.
    static GameControl PlayMission(MissionUIManager ui, int row)
    {
        EngineHost.InFrame(() => Rows(ui)[row].GotoGameCallBack());
        return Training.Begun();
    }

    // Shoots at the face until the arrows are out, then waits for the finish panel: the result (passed or failed).
    static ShootStatus PlayOut(GameControl level)
    {
        // Training.Ready turning false ends the shooting; the result is read only after the finish
        // panel shows.
        while (Training.Ready(level))
        {
            Training.Shot(level);
            Training.Next(level);
        }
        Assert.True(Boot.Run(() => level.getShootStatus() == ShootStatus.Sucess || level.getShootStatus() == ShootStatus.Fail, 5),
            "not finished: " + level.getShootStatus());
        // A hidden pause button is taken as the sign that the finish panel is showing.
        Assert.True(Boot.Run(() => !level.GetGameUi().btnPauseGame.gameObject.activeSelf, 3), "no finish panel");
        Assert.Empty(EngineHost.Exceptions);
        return level.getShootStatus();
    }

    // The finish panel's way out: back to the mission list.
    static MissionUIManager BackToTheList(GameControl level)
    {
        EngineHost.InFrame(() => level.GetGameUi().ClickBtnGoLogo());
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsMissionSelect"), "not back at the mission list");
        Boot.Run(() => false, 0.5f);
        return Boot.Screen<MissionUIManager>();
    }

    [Fact]
    public void CollectAFinishedMissionsReward()
    {
        Isolated.Run(() =>
        {
            // Mission 1 (diamond reward) was passed in a level and waits in the pool for its reward.
            MissionUIManager ui = MissionScreen(() =>
            {
                // Bit 1 marks mission 1 as done, so its row offers a reward instead of a level.
                PlayerPrefsX.SetIntArray("mapsetMission", 1 << 1);
                PlayerPrefsX.SetIntList("MissionPool", new List<int> { 0, 1, 2 });
            });
            int diamonds = GameDataManager.diamond, exp = GameDataManager.exp;
            // The award is computed before collecting, so the diamond check uses the same value
            // the row pays.
            int award = GameLevTargetManager.BalanceMissionAward(1);
            EngineHost.InFrame(() => Rows(ui)[1].RemoveAfterAward());
            Boot.Run(() => false, 1f);
            Assert.True(award > 0);
            Assert.Equal(diamonds + award, GameDataManager.diamond);
            Assert.True(GameDataManager.exp > exp);
            // Collecting removes mission 1 from both the saved pool and the list, which leaves 0
            // and 2.
            Assert.Equal(new List<int> { 0, 2 }, PlayerPrefsX.GetIntList("MissionPool"));
            Assert.Equal(2, Rows(ui).Length);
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
            // The first skip is paid with gold and takes GameConfig.skipDimondNeed from 1000.
            EngineHost.InFrame(() => ui.ClickSkipYes());
            Assert.Equal(1000 - GameConfig.skipDimondNeed, GameDataManager.gold);
            Boot.Run(() => false, 2.5f);
            VideoReady();
            EngineHost.InFrame(() => Rows(ui)[0].ClickSkipBtn());
            EngineHost.InFrame(() => ui.ClickSkipViewAdv());
            // The argument "1" reports a video watched to its end, so this second skip costs
            // nothing.
            EngineHost.InFrame(() => GameSDKManager.s_instance.OnMessageVideoReward("1"));
            Boot.Run(() => false, 1f);
            // Both skips took the head of the pool, so the first two entries are gone and the rest
            // stay in order.
            Assert.Equal(pool.GetRange(2, pool.Count - 2), PlayerPrefsX.GetIntList("MissionPool"));
            Assert.True(MissionDataManager.GetBitmapMission(pool[0]) && MissionDataManager.GetBitmapMission(pool[1]));
            // Gold skips and video skips count alike, which gives 2.
            Assert.Equal(2, PlayerPrefs.GetInt("skipMissionCount"));
            Assert.Equal(pool.Count - 2, Rows(ui).Length);
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    [Fact]
    public void ANewPoolHoldsOnlyUnfinishedMissionsAndAnExpiredCooldownEnds()
    {
        Isolated.Run(() =>
        {
            // Missions 0 and 2 done, the pool used up, and a cooldown started long ago.
            MissionUIManager ui = MissionScreen(() =>
            {
                // Bits 0 and 2 mark missions 0 and 2 as done.
                PlayerPrefsX.SetIntArray("mapsetMission", (1 << 0) | (1 << 2));
                PlayerPrefs.SetInt("isChallengeInCD", 1);
                // The refresh time lies GameConfig.challengeCd + 1 seconds back, so the cooldown
                // has already run out at launch.
                PlayerPrefs.SetString("lastChallengeRefreshTime", DateTime.Now.AddSeconds(-GameConfig.challengeCd - 1).ToString());
            });
            // The new pool passes over the done missions 0 and 2 and fills five places with 1, 3,
            // 4, 5 and 6.
            Assert.Equal(new List<int> { 1, 3, 4, 5, 6 }, PlayerPrefsX.GetIntList("MissionPool"));
            Assert.Equal(5, Rows(ui).Length);
            Assert.False(ui.btmMissionCD.gameObject.activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("isChallengeInCD"));
        });
    }

    [Fact]
    public void RefreshThePoolByVideo()
    {
        Isolated.Run(() =>
        {
            MissionUIManager ui = MissionScreen(() => PlayerPrefsX.SetIntList("MissionPool", new List<int> { 3, 4 }));
            Assert.Equal(2, Rows(ui).Length);
            VideoReady();
            EngineHost.InFrame(() => ui.ClickBtnReflush());
            EngineHost.InFrame(() => GameSDKManager.s_instance.OnMessageVideoReward("1"));
            Boot.Run(() => false, 1f);
            // The video refresh replaces the two-mission pool with a full pool of missions 0 to 4.
            Assert.Equal(new List<int> { 0, 1, 2, 3, 4 }, PlayerPrefsX.GetIntList("MissionPool"));
            Assert.Equal(5, Rows(ui).Length);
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
                // A refresh time of now keeps the cooldown running, so the cooldown button shows
                // and the list is empty.
                PlayerPrefs.SetString("lastChallengeRefreshTime", DateTime.Now.ToString());
            });
            Assert.True(ui.btmMissionCD.gameObject.activeSelf);
            Assert.Empty(Rows(ui));
            EngineHost.InFrame(() => ui.ClickBtnPayRefresh());
            Boot.Run(() => false, 1f);
            // Clearing the cooldown costs GameConfig.chalengeRefreshPay diamonds out of the 10
            // saved, and it fills the list with five missions.
            Assert.Equal(10 - GameConfig.chalengeRefreshPay, GameDataManager.diamond);
            Assert.Equal(0, PlayerPrefs.GetInt("isChallengeInCD"));
            Assert.False(ui.btmMissionCD.gameObject.activeSelf);
            Assert.Equal(5, Rows(ui).Length);
            Assert.Empty(EngineHost.Exceptions);
        });
    }
}
