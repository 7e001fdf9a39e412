using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Classic, rush and battle against the AI: each mode from the menu's button through its
/// select and match screens to the game scene's controller, played with the player pressing and releasing and
/// the contacts delivered as the engine would (Arena); then the rules the AI and the results rest on.
/// </summary>
public class ClassicRushBattleTests
{
    // The classic button, the select screen's card, the forced first match against a robot.
    [Fact]
    public void ClassicLevelIsChosenAndMatchedAgainstARobot()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                int gold = GameDataManager.gold;
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                Assert.Equal("cvsClassicSelect", Boot.ShownCanvas());
                Arena.Match<ClassicControl>(1);

                Assert.Equal(gold - ClassicDataManager.GetClassicData(1).fee, GameDataManager.gold);
                // The first classic game is forced and the player shoots first.
                Assert.Equal(1, ClassicDataManager.GetCurClassicData().self);
                Assert.False(string.IsNullOrEmpty(RobotManager.curRobot.name));
                Assert.True(EquipDataManager.GetOpponentEquipId(EquipType.bow) > 0);
                Assert.Equal(SceneOperator.GetGameSceneName(), EngineHost.CurrentScene);
                Assert.Equal(1, GameDataManager.classicPlayCount);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A card whose fee is more than the player's gold offers the coin shop instead of a match;
    // Back closes the offer, and its button opens the shop at the gold packs.
    [Fact]
    public void CardWithTooLittleGoldOffersTheCoinShop()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                GameDataManager.gold = 0;
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                BackFromTheOffer();
                Arena.Tap(m => m.btnOlympics, m => m.ClickBtnOlympicsEnd());
                BackFromTheOffer();
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                Arena.Card(1);
                UnityEngine.Object.FindObjectOfType<DimondNotEnoughBorder>().ClickBtnGotoCoinShop();
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsShop", 2));
                Assert.True(Boot.Run(() => !GameEventManager.IsEventExist(GameEventType.callShopGolds), 1), "shop not at the gold packs");
                Assert.Equal(0f, Boot.Screen<ArcheryShopUi>().scroll.value);
                Assert.Equal("MainMenu", EngineHost.CurrentScene);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The first card's offer on the shown select screen, closed with Back; Back again returns to the menu.
    static void BackFromTheOffer()
    {
        Arena.Card(1);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<DimondNotEnoughBorder>());
        EngineHost.SetKeyDown(KeyCode.Escape);
        Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<DimondNotEnoughBorder>() == null, 2), "offer not closed");
        EngineHost.SetKeyDown(KeyCode.Escape);
        Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsMainMenu", 2), "not back at the menu");
    }

    // Rush and battle from the notice of a mode just unlocked: rush's at the menu (Back closes it), battle's at the end
    // of training stage 5 (its button goes to the battle match).
    [Fact]
    public void ModeUnlockNoticesOpenAndGoToTheMatch()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            PlayerPrefs.SetInt("isGuidTraining", 1);                // the training guide seen
            PlayerPrefs.SetInt("isUnlockRush", 1);                  // rush unlocked by the last match's trophies
            using (Boot.Server())
            {
                Boot.Online();
                Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<UnlockRushBorder>() != null, 2), "no rush notice");
                EngineHost.SetKeyDown(KeyCode.Escape);
                Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<UnlockRushBorder>() == null, 2));
                Assert.Empty(EngineHost.Exceptions);

                GameDataManager.SetUnlockTrainLev(GameConfig.battleUnlock);
                Boot.Play(GameMode.train, GameConfig.battleUnlock);
                GameControl gc = Training.Begun();
                for (int i = 0; i < 6; i++)                         // four of the six gift boxes: passed, no chest
                {
                    if (i < 4) Training.ShotThrough(gc, gc.bridleManager.GetComponentsInChildren<GiftTarget>()[0].gameObject);
                    else Training.Miss(gc);
                    Training.Next(gc);
                }
                ((GameUiManger)gc.GetGameUi()).ClickBtnNotPayExtraArrow();
                Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<UnlockBattleBorder>() != null, 10), "no battle notice");
                EngineHost.RunFor(0.5f);
                UnityEngine.Object.FindObjectOfType<UnlockBattleBorder>().ClickBtnMode();
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsBattleMatch", 2));
                Assert.Equal(GameMode.round, GameDataManager.gameMode);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Rounds of alternating arrows until a side leads by the rules; the AI's arrows land on the ring it
    // decided before aiming.
    [Fact]
    public void ClassicMatchIsPlayedToAResult()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                ClassicControl game = Arena.Match<ClassicControl>(1);
                List<float> aiPlanned = new List<float>(), aiLanded = new List<float>();
                ShootStatus last = ShootStatus.showSence;
                Assert.True(Arena.Play(game, () =>
                {
                    ShootStatus s = game.getShootStatus();
                    if (s == ShootStatus.otherShowResult && last != s && game.isHitBridle)
                    {
                        aiPlanned.Add(game.preRings);
                        aiLanded.Add(ClassicDataManager.GetExtalDist(false));
                    }
                    last = s;
                    return s == ShootStatus.gameOver;
                }, 600), "the match did not end");

                int rounds = ClassicDataManager.gameRound, lead = 0;
                for (int r = 0; r < Math.Min(rounds, 3); r++)
                {
                    int self = ClassicDataManager.selfScore[r], other = ClassicDataManager.otherScore[r];
                    Assert.Equal(self > other ? GameResult.win : self < other ? GameResult.fail : GameResult.draw, ClassicDataManager.isWin[r]);
                    lead += Math.Sign(self - other);
                }
                // Two round wins after round 2, any lead after round 3, else overtime by distance.
                if (rounds == 2) Assert.Equal(2, Math.Abs(lead));
                if (rounds == 3) Assert.NotEqual(0, lead);
                if (rounds < 4) Assert.Equal(lead > 0 ? GameResult.win : GameResult.fail, ClassicDataManager.gameResult);
                else Assert.Equal(ClassicDataManager.GetExtalDist(true) < ClassicDataManager.GetExtalDist(false) ? GameResult.win : GameResult.fail, ClassicDataManager.gameResult);
                Assert.NotEmpty(aiPlanned);
                for (int i = 0; i < aiPlanned.Count; i++)
                    Assert.Equal((11 - aiPlanned[i]) * GameConfig.radiusPerRing, aiLanded[i], 3);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The finish settles gold, experience, trophies, statistics and the evaluation, then the finish screen.
    [Fact]
    public void ClassicResultSettlesRewards()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                ClassicControl game = Arena.Match<ClassicControl>(1);
                int gold = GameDataManager.gold, exp = GameDataManager.exp;
                int fee = ClassicDataManager.GetCurGameFee();
                Assert.True(Arena.Play(game, () => game.getShootStatus() == ShootStatus.gameOver, 600));
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsClassicFinish", 10), "no finish screen");

                GameResult result = ClassicDataManager.gameResult;
                MultiStageTrophy stage = GameDataManager.GetMultiStageTrophyData(2);
                int baseExp = (int)Math.Floor((GameConfig.expMuti + 50 * 0) * EquipDataManager.GetPropAdd(PropType.skill));
                if (result == GameResult.win)
                {
                    Assert.Equal(gold + (int)Math.Floor(fee * (1 + EquipDataManager.GetPropAdd(PropType.bounds))), GameDataManager.gold);
                    Assert.Equal(exp + baseExp, GameDataManager.exp);
                    Assert.Equal(stage.winTrophy, GameDataManager.GetMultiTrophy(2));
                    Assert.Equal(1, GameDataManager.classicWinCount);
                    Assert.Equal(1, GameDataManager.winSteakCount);
                    Assert.False(CDManager.CanSumbitScore());
                }
                else
                {
                    Assert.Equal(gold, GameDataManager.gold);
                    Assert.Equal(exp + Mathf.FloorToInt(baseExp * 0.5f), GameDataManager.exp);
                    Assert.Equal(0, GameDataManager.GetMultiTrophy(2));
                    Assert.Equal(0, GameDataManager.winSteakCount);
                    Assert.True(CDManager.CanSumbitScore());
                }
                Assert.Equal(1, PlayerPrefsX.GetIntList("avgClassicEvaluateCount")[0]);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The rush button, the select screen's card, the rush match screen.
    [Fact]
    public void RushLevelIsChosenAndMatched()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                int gold = GameDataManager.gold;
                Arena.Tap(m => m.btnOlympics, m => m.ClickBtnOlympicsEnd());
                Assert.Equal("cvsRushSelect", Boot.ShownCanvas());
                Arena.Match<RushControl>(1);

                Assert.Equal(gold - RushDataManager.GetRushData(1).fee, GameDataManager.gold);
                Assert.Equal(GameMode.rush, GameDataManager.gameMode);
                Assert.False(string.IsNullOrEmpty(RobotManager.curRobot.name));
                Assert.True(EquipDataManager.GetOpponentEquipId(EquipType.battleBow) > 0);
                Assert.Equal(SceneOperator.GetGameSceneName(), EngineHost.CurrentScene);
                Assert.Equal(1, GameDataManager.rushPlayCount);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Both shoot the same target until the time runs out; the AI's arrows follow one another on their own.
    [Fact]
    public void RushIsPlayedUntilTheTimeRunsOut()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnOlympics, m => m.ClickBtnOlympicsEnd());
                RushControl game = Arena.Match<RushControl>(1);
                ShooterManager rival = game.senceInitor.GetShooterManager(1);
                GameObject arrow = rival.arrow;
                float begin = -1, firstAiShot = -1;
                int aiShots = 0;
                Assert.True(Arena.Play(game, () =>
                {
                    if (begin < 0 && game.isCutDown) begin = Time.time;
                    if (rival.arrow != arrow)
                    {
                        arrow = rival.arrow;
                        aiShots++;
                        if (firstAiShot < 0) firstAiShot = Time.time - begin;
                    }
                    return game.getShootStatus() == ShootStatus.gameOver;
                }, 200), "the rush did not end");

                Assert.True(RushDataManager.rushLastTime >= RushDataManager.GetCurRushData().totalTime);
                Assert.InRange(firstAiShot, 2f, 3.5f + 0.5f);
                Assert.True(aiShots >= RushDataManager.GetCurRushData().totalTime / 4, "AI shots: " + aiShots);
                Assert.True(RushDataManager.otherScore > 0);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The rush result, here of a rush at a face moving on a line track (level 3): a win pays the fee and its
    // bonus, a draw refunds the fee; the best score is kept; the finish screen moves the pot's coins to the winner.
    [Fact]
    public void RushResultSettlesRewardsAndBestScore()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 4, gold: 1000))
            {
                Arena.Tap(m => m.btnOlympics, m => m.ClickBtnOlympicsEnd());
                RushControl game = Arena.Match<RushControl>(3);
                int gold = GameDataManager.gold;
                int fee = RushDataManager.GetCurGameFee();
                Assert.True(Arena.Play(game, () => game.getShootStatus() == ShootStatus.gameOver, 200));
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsRushFinish", 10), "no finish screen");

                int self = RushDataManager.selfScore, other = RushDataManager.otherScore;
                int paid = self > other ? (int)Math.Floor(fee * (1 + EquipDataManager.GetPropAdd(PropType.bounds))) : self == other ? fee : 0;
                Assert.Equal(self > other ? GameResult.win : self == other ? GameResult.draw : GameResult.fail, RushDataManager.gameResult);
                Assert.Equal(gold + paid, GameDataManager.gold);
                Assert.Equal(self, GameDataManager.bestRushScore);
                Assert.Equal(self > other ? 1 : 0, GameDataManager.winSteakCount);
                EngineHost.RunFor(6);                                   // the pot's coins fly to the winner
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The player's shot holds the moving face (level 3, a line track) until the next round, which blends it
    // back over the restore time from where it stopped: it goes on near the held pose, not ahead by the whole hold.
    [Fact]
    public void RushFaceHeldByAShotGoesOnFromWhereItStopped()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 4, gold: 1000))
            {
                Arena.Tap(m => m.btnOlympics, m => m.ClickBtnOlympicsEnd());
                RushControl game = Arena.Match<RushControl>(3);
                TargetMovement movement = game.targetsControl.GetMainTargetMovement();
                float stoppedAt = -1, heldSince = -1, held = -1, restoredAt = -1;
                Assert.True(Arena.Play(game, () =>
                {
                    if (stoppedAt < 0 && movement.isStopForce) { stoppedAt = movement.GetMoveTime(); heldSince = Time.time; }
                    if (stoppedAt >= 0 && !movement.isStopForce) { held = Time.time - heldSince; restoredAt = movement.GetMoveTime(); }
                    return restoredAt >= 0;
                }, 60), "the face was not held and restored");

                Assert.True(held > 2 * GameConfig.rushBridleRestoreTime, "held " + held);
                Assert.InRange(restoredAt, stoppedAt + GameConfig.rushBridleRestoreTime - 0.1f, stoppedAt + GameConfig.rushBridleRestoreTime + 0.1f);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The battle button, the select screen's card; before the match the AI's result is decided (a new
    // player's first games go to the player) and its strategy is picked by the level's target family.
    [Fact]
    public void BattleLevelIsChosenAndMatchedWithAStrategy()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                int gold = GameDataManager.gold;
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                Assert.Equal("cvsBattleSelect", Boot.ShownCanvas());
                Arena.Match<RoundControl>(1);

                Assert.Equal(gold - RoundDataManager.GetRoundData(1).fee, GameDataManager.gold);
                Assert.IsType<ClassicThreeArrowAiStrategy>(RoundMatchBase.GetInstance().GetAiStrategy());
                Assert.Equal(RoundExpectResult.smallLose, RoundMatchBase.GetInstance().expectResult);
                Assert.False(string.IsNullOrEmpty(RobotManager.curRobot.name));
                Assert.Equal(SceneOperator.GetGameSceneName(), EngineHost.CurrentScene);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A new player's first battle: once the search ends, the match screen shows the opponent's name.
    [Fact]
    public void BattleMatchShowsTheOpponentFound()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                int gold = GameDataManager.gold;
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                Arena.Card(1);
                Assert.True(Boot.Run(() => GameDataManager.gold < gold, 10), "the search did not end");
                BattleMatchUi screen = UnityEngine.Object.FindObjectOfType<BattleMatchUi>();
                List<string> names = new List<string>();
                foreach (UnityEngine.UI.Image player in new[] { screen.imgBtmPlayer1, screen.imgBtmPlayer2 })
                    names.Add(player.transform.Find("btmHead/txtName").GetComponent<UnityEngine.UI.Text>().text);
                Assert.Contains(RobotManager.curRobot.name, names);
                Assert.DoesNotContain(DescManager.GetInstance().GetSearchPlayerDesc(), names);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A battle on classic rings: arrows in turn, round by round, until the totals decide.
    [Fact]
    public void BattleIsPlayedRoundByRound()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(1);
                Assert.True(Arena.Play(game, () => game.getShootStatus() == ShootStatus.gameOver, 600), "the battle did not end");

                Assert.InRange(RoundDataManager.gameRound, 1, 3);
                int self = RoundDataManager.selfScore, other = RoundDataManager.otherScore;
                Assert.NotEqual(self, other);
                Assert.Equal(self > other ? GameResult.win : GameResult.fail, RoundDataManager.gameResult);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The skill bar of a level with skills shows one skill; used in the player's turn it falls on the rival
    // for this round and is lifted after it.
    [Fact]
    public void BattleSkillFallsOnTheRivalForARound()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(2);
                RoundSkillUi skills = game.roundUiManager.skillUi;
                Assert.True(Arena.Play(game, () => game.getShootStatus() == ShootStatus.idle, 60));
                Assert.True(skills.gameObject.activeInHierarchy);
                Assert.True(skills.transform.GetChild(4).gameObject.activeSelf);
                skills.ClickBtnBanEven();

                Assert.Equal(RoundSkillType.banEvenNumbers, RoundDataManager.rivalSkillStatus);
                int round = RoundDataManager.rivalSkillRound;
                Assert.True(Arena.Play(game, () => RoundDataManager.gameRound > round + 1 || game.getShootStatus() == ShootStatus.gameOver, 300));
                Assert.Equal(RoundSkillType.none, RoundDataManager.rivalSkillStatus);
                for (int i = 0; i < 4; i++) Assert.False(skills.transform.GetChild(i).gameObject.activeSelf);   // still one skill shown
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A battle won settles gold, experience, trophies and statistics, then the finish screen moves the pot's
    // coins to the winner; back at the select screen, the stage that the won trophies unlock is announced.
    [Fact]
    public void BattleResultSettlesRewards()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(save: () => PlayerPrefsX.SetIntList("MultiTrophys", new List<int> { 70 })))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(1);
                int gold = GameDataManager.gold, exp = GameDataManager.exp;
                int fee = RoundDataManager.GetCurGameFee();
                ResultScreen.PlayAimed(game);
                Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsBattleFinish", 10), "no finish screen");

                Assert.Equal(GameResult.win, RoundDataManager.gameResult);
                int baseExp = Mathf.FloorToInt(GameConfig.expMuti * EquipDataManager.GetPropAdd(PropType.skill));
                Assert.Equal(gold + Mathf.FloorToInt(fee * (1 + EquipDataManager.GetPropAdd(PropType.bounds))), GameDataManager.gold);
                Assert.Equal(exp + baseExp, GameDataManager.exp);
                Assert.Equal(70 + GameDataManager.GetMultiStageTrophyData(1).winTrophy, GameDataManager.GetMultiTrophy(1));
                Assert.Equal(1, GameDataManager.roundWinCount);
                Assert.Equal(1, GameDataManager.roundPlayCount);
                EngineHost.RunFor(6);                                   // the pot's coins fly to the winner
                Boot.Screen<BattleFinishUi>().ClickBtnBack();
                Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<StageUnlock>() != null, 5), "no stage notice");
                UnityEngine.Object.FindObjectOfType<StageUnlock>().ClickBtnOk();
                Assert.True(Boot.Run(() => UnityEngine.Object.FindObjectOfType<StageUnlock>() == null, 2));
                Assert.True(GameDataManager.IsMutiStageUnlockNoticed(3));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // An emote sent in the player's turn shows the player's bubble, then hides it; the emote panel opens
    // again only after the cool-down.
    [Fact]
    public void EmoteShowsThePlayersBubble()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                ClassicControl game = Arena.Match<ClassicControl>(1);
                GameFace faces = game.classicUiManager.gameface;
                Assert.True(EngineHost.RunUntil(() => game.getShootStatus() == ShootStatus.idle, 30));
                faces.ClickBtnFace();
                Assert.True(faces.isShowFace);
                EngineHost.RunFor(0.4f);
                faces.ClickBtnSmile();
                EngineHost.RunFor(0.5f);
                Assert.True(faces.face1.transform.localScale.x > 1f);
                faces.ClickBtnFace();
                Assert.False(faces.isShowFace);
                EngineHost.RunFor(2.7f);
                Assert.Equal(0f, faces.face1.transform.localScale.x);
                faces.ClickBtnFace();
                Assert.True(faces.isShowFace);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Each turn draws its wind in the round's range, in tenths.
    [Fact]
    public void WindIsDrawnForEachShot()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online())
            {
                Arena.Tap(m => m.btnClassic, m => m.ClickBtnClassic());
                ClassicControl game = Arena.Match<ClassicControl>(1);
                List<float> winds = new List<float>();
                ShootStatus last = ShootStatus.showSence;
                Assert.True(Arena.Play(game, () =>
                {
                    ShootStatus s = game.getShootStatus();
                    if ((s == ShootStatus.idle || s == ShootStatus.otherIdle) && s != last)
                    {
                        ClassicRoundData round = ClassicDataManager.GetCurRoundClassicData();
                        float wind = game.environmentManager.windForce;
                        Assert.InRange(wind, round.minWind, round.maxWind);
                        Assert.Equal(Mathf.Floor(wind * 10) / 10, wind);
                        winds.Add(wind);
                    }
                    last = s;
                    return ClassicDataManager.gameRound > 1;
                }, 300));
                Assert.Equal(4, winds.Count);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Rules: the win-rate strategy gives a new player's games to the player, and the result shapes it draws agree
    // with the decision (a shape drawn for an AI win is one the strategies play as a win).
    [Fact]
    public void WinRateStrategyDecidesWhoShouldWin()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            WinRateStrategyBase rule = new WinRateStrategyBase();
            RoundDataManager.curLevel = 1;
            RoundMatchBase.GetInstance().ResetAiPrepareData();
            Assert.True(RoundMatchBase.GetInstance().isFirstGame);
            Assert.False(rule.ShouldAiWinOrLose());
            Assert.Equal(RoundExpectResult.smallLose, rule.GeneralExpectResult(true));

            GameDataManager.roundPlayCount = 3;
            for (int i = 0; i < 300; i++)
            {
                Assert.True(rule.IsExpectWin(rule.GeneralExpectResult(true)));
                Assert.False(rule.IsExpectWin(rule.GeneralExpectResult(false)));
            }
        });
    }

    // Rules: each strategy of the ring and people families gives, in any state of a battle, a score of its
    // target (11 is the bull's-eye) and an aim that lands in that score's ring (a low-score fault under ring 4, a
    // miss off the target).
    [Fact]
    public void RoundStrategiesScoreWithinTheirTargets()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            foreach (int level in new[] { 1, 2, 3 })
            {
                RoundDataManager.curLevel = level;
                RoundMatchBase.GetInstance().ResetAiData();
                RoundAiStrategyBase ai = RoundMatchBase.GetInstance().GetAiStrategy();
                int max = ai is PeopleRoundAiStrategy ? 12 : 11;
                for (int i = 0; i < 2000; i++)
                {
                    RoundMatchBase.GetInstance().expectResult = (RoundExpectResult)(i % 8);
                    RoundDataManager.GetCurRoundData().self = 1 + i / 8 % 2;
                    RoundDataManager.gameRound = 1 + i / 16 % 5;
                    RoundDataManager.selfScore = UnityEngine.Random.Range(0, 10 * RoundDataManager.gameRound);
                    RoundDataManager.otherScore = UnityEngine.Random.Range(0, 10 * RoundDataManager.gameRound);
                    TargetAndScore shot = ai.CalAiOneShootResult();
                    AiFaultType fault = ai.GetFaultType();
                    Assert.InRange(shot.score, 0, max);
                    if (fault == AiFaultType.none) Assert.Equal(shot.score, (int)Math.Floor(shot.exactScore));
                    else if (fault == AiFaultType.lowScore) Assert.InRange(shot.exactScore, 0.1f, 4f);
                    else Assert.True(shot.exactScore < 0);
                }
            }
        });
    }

    // Rules: the classic evaluation of a match (each arrow's precision weighed by wind and distance) feeds the best
    // and the moving average of the level, and the win streak and rate; rush sums its arrows the same way.
    [Fact]
    public void MatchEvaluationKeepsBestAverageAndWinRate()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            ClassicDataManager.curLevel = 1;
            ClassicDentargMatch classic = ClassicDentargMatch.GetInstance();
            foreach (float precision in new[] { 9f, 7f })
            {
                classic.ResetAiData();
                classic.RecordEvaluate(precision, 1f, 20f, 0f);
                classic.RecordEvaluate(precision, 1f, 20f, 0f);
                classic.AddArrowCount();
                classic.AddArrowCount();
                classic.BalanceEvaluate(precision > 8);
            }
            // 9 x 1.1 x 1.3 = 12.87 gives 12, 7 gives 10: per arrow x 100.
            Assert.Equal(1200, PlayerPrefsX.GetIntList("bestClassicEvaluates")[0]);
            Assert.Equal((1200 + 1000) / 2, PlayerPrefsX.GetIntList("avgClassicEvaluates")[0]);
            Assert.Equal(-1, PlayerPrefsX.GetIntList("ClassicLevwinStreaks")[0]);
            Assert.Equal(0.5f, PlayerPrefsX.GetFloatList("classicwinRates")[0]);

            RushDataManager.curLevel = 1;
            RushDentargMatch rush = RushDentargMatch.GetInstance();
            rush.ResetAiData();
            for (int i = 0; i < 5; i++) rush.RecordEvaluate(9f, 1f, 20f, 0f);
            rush.BalanceEvaluate(true);
            Assert.Equal(5 * 12 * 20, PlayerPrefsX.GetIntList("bestRushEvaluates")[0]);
            Assert.Equal(1f, PlayerPrefsX.GetFloatList("rushwinRates")[0]);
        });
    }

    // Rules: a classic round goes to the higher score; overtime goes to the arrow nearer the centre, whichever side
    // shoots first.
    [Fact]
    public void RoundResultsFollowScoresAndOvertimeDistance()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            ClassicDataManager.curLevel = 1;
            ClassicDataManager.InitRoundData();
            ClassicDataManager.RecordScore(true, 17);
            ClassicDataManager.RecordScore(false, 18);
            Assert.Equal(GameResult.fail, ClassicDataManager.CalRoundResult());
            ClassicDataManager.RecordScore(true, 1);
            Assert.Equal(GameResult.draw, ClassicDataManager.CalRoundResult());

            foreach (int self in new[] { 1, 2 })
            {
                ClassicDataManager.SetPlayOrder(self);
                ClassicDataManager.gameRound = 4;
                ClassicDataManager.SetExtalDist(true, 0.12f);
                ClassicDataManager.SetExtalDist(false, 0.3f);
                Assert.Equal(GameResult.win, ClassicDataManager.CalRoundResult());
                ClassicDataManager.SetExtalDist(false, 0.05f);
                Assert.Equal(GameResult.fail, ClassicDataManager.CalRoundResult());
            }
        });
    }
}
