using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TrainingTests
{
    // The tutorial from its start to the menu: three counted hits, +500 gold, isPassCourse saved.
    [Fact]
    public void TutorialPlayedToItsEndPaysAndReturnsToTheMenu()
    {
        Isolated.Run(() =>
        {
            CourseControl cc = Training.StartTutorial();
            int gold = GameDataManager.gold;
            Training.Shot(cc);                       // the first shot is practice
            Training.Next(cc);
            EngineHost.RunFor(0.2f);
            Training.Tap();                          // past the wind prompt
            EngineHost.RunFor(0.2f);
            Training.Shot(cc, 0.1f);
            Training.Next(cc);
            Training.Shot(cc, -0.1f);
            Training.Next(cc);
            Assert.Equal(2, cc.arrowCount);
            EngineHost.RunFor(0.2f);
            cc.courseUiManager.ClickBtnBulleye();    // the power-up prompt
            Training.Shot(cc);
            Assert.True(EngineHost.RunUntil(() => cc.gameCourse.step == CourseSteps.over, 5));
            Assert.Equal(3, cc.arrowCount);
            Assert.Equal(gold + 500, GameDataManager.gold);
            Assert.Equal(1, PlayerPrefs.GetInt("isPassCourse"));
            Assert.Empty(EngineHost.Exceptions);
            Training.Tap();
            Assert.True(Boot.Run(Boot.AtMenu, 10));
        });
    }

    // Skipping the tutorial passes it without gold and lets the menu come up.
    [Fact]
    public void TutorialSkippedPassesWithoutGold()
    {
        Isolated.Run(() =>
        {
            CourseControl cc = Training.StartTutorial();
            int gold = GameDataManager.gold;
            cc.courseUiManager.ClickBtnSkip();
            Assert.Equal(1, PlayerPrefs.GetInt("isPassCourse"));
            cc.courseUiManager.ClickBtnGotoGame();
            Assert.True(Boot.Run(Boot.AtMenu, 10));
            Assert.Equal(gold, GameDataManager.gold);
        });
    }

    // A training level plays its arrows at its target; score and arrows left follow the shots. On a moving
    // level the face swings across its line track, and the level plays to its finish screen.
    [Fact]
    public void TrainingLevelCountsScoreAndArrows()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            Assert.Equal(5, gc.arrowCountManager.arrowCount);
            Training.Shot(gc);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Training.Shot(gc, 0.2f);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Assert.Equal(3, gc.arrowCountManager.arrowCount);
            Assert.Equal(10 + 7, RingsManager.totalScore);
            Assert.Empty(EngineHost.Exceptions);

            Boot.Play(GameMode.train, 2);
            gc = Training.Begun();
            float left = float.MaxValue, right = float.MinValue;
            EngineHost.RunUntil(() =>
            {
                left = System.Math.Min(left, gc.bridleManager.transform.position.x);
                right = System.Math.Max(right, gc.bridleManager.transform.position.x);
                return false;
            }, 4);                                                   // one round trip
            Assert.InRange(right - left, 1.5f, 2f);
            for (int i = 0; i < 5; i++)
            {
                Training.Shot(gc);
                Training.Next(gc);
            }
            if (gc.getShootStatus() == ShootStatus.waitContinue) ((GameUiManger)gc.GetGameUi()).ClickBtnNotPayExtraArrow();
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10), "no finish screen");
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // One shot: draw, aim, release, flight, contact at 0.15 from the centre = ring 8, next arrow on the bow.
    [Fact]
    public void OneShotScoresTheRingWhereItLands()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            Training.Draw(gc);
            GameObject face = gc.bridleManager.gameObject;
            Training.Aim(gc, face.transform.position + new Vector3(0f, 0.15f, 0f));
            GameObject arrow = Training.Release(gc);
            Assert.True(arrow.GetComponent<Rigidbody>().velocity.z > 0f);           // flying at the target
            Training.Contact(arrow, face);
            Assert.Equal(ShootStatus.showResult, gc.getShootStatus());
            Assert.Equal(8, RingsManager.totalScore);
            Assert.Same(face.transform, arrow.transform.parent);      // it sticks in the face
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Assert.NotSame(arrow, gc.shooterManager.arrow);
            Assert.Equal(4, gc.arrowCountManager.arrowCount);
        });
    }

    // Finishing a level settles stars, best score, unlock, gold, exp and trainVersion, then the finish screen.
    [Fact]
    public void FinishedLevelSettlesRewardsAndShowsTheFinishScreen()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            int gold = GameDataManager.gold, exp = GameDataManager.exp, version = GameDataManager.trainVersion;
            Training.Finish(gc, 4);                  // 40 points meet every target
            Assert.Equal(3, GameDataManager.GetTrainStar(1));
            Assert.Equal(40, GameDataManager.GetTrainHisRcd(1));
            Assert.Equal(2, GameDataManager.GetUnlockTrainLev());
            Assert.Equal(gold + GameDataManager.GetTrainStageAward(1, 3), GameDataManager.gold);
            Assert.True(GameDataManager.exp > exp);
            Assert.Equal(version + 1, PlayerPrefs.GetInt("trainVersion"));         // saved
        });
    }

    // A stage picked on the training map and played: past the free stages it costs one stamina, then it loads.
    [Fact]
    public void PickedStagePastTheFreeOnesCostsStaminaAndStarts()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            GameDataManager.SetUnlockTrainLev(8);
            int stamina = GameDataManager.strenth;
            Boot.Screen<MenuUiManager>().ClickBtnTrain("");
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainSelect", 5));
            EngineHost.Step();                                       // the map's first page is filled
            Boot.Run(() => false, 0.5f);
            Assert.Empty(EngineHost.Exceptions);
            Transform page1 = Boot.Screen<TrainSelectUi>().trainPageContent.GetChild(0);
            TrainStageBtn stage8 = page1.Find("palTrainingPage").GetChild(7).GetComponentInChildren<TrainStageBtn>();
            Assert.True(stage8.GetComponent<Button>().interactable);
            stage8.ClickBtnStage();
            Assert.Equal(8, GameDataManager.curTrainLevel);
            Object.FindObjectOfType<TrainStageBorder>().ClickBtnPlay();
            Assert.Equal(stamina - 1, GameDataManager.strenth);
            Assert.True(Boot.Run(() => Object.FindObjectOfType<GameControl>() != null, 20));
            Assert.Equal("OlympicsCenter", EngineHost.CurrentScene);  // level 8's scene
        });
    }

    // Bull's-eye, no wind and zoom each spend one prop; the bull's-eye turns the bow onto the centre for one shot.
    // With none left, the tap opens the prop store instead, where one is bought with diamonds (dbt).
    [Fact]
    public void PowerUpsSpendOnePropAndLastOneShot()
    {
        Isolated.Run(() =>
        {
            Boot.Prepare();
            using (Boot.Server())
            {
                Boot.Online();
                GameDataManager.ChangeDiamondOnline(100);
                Boot.Play(GameMode.train, 3);
                GameControl gc = Training.Begun();
                GameUiBaseManager ui = gc.GetGameUi();
                int bull = GameDataManager.GetPropCount(GamePropType.bullseye), wind = GameDataManager.GetPropCount(GamePropType.nowind),
                    zoom = GameDataManager.GetPropCount(GamePropType.roomin);
                ui.ClickBtnBulleye();
                ui.ClickBtnNoWind();
                ui.ClickBtnBoomIn();
                Assert.Equal(bull - 1, GameDataManager.GetPropCount(GamePropType.bullseye));
                Assert.Equal(wind - 1, GameDataManager.GetPropCount(GamePropType.nowind));
                Assert.Equal(zoom - 1, GameDataManager.GetPropCount(GamePropType.roomin));
                Assert.True(gc.isBullEye && gc.isNoWind && gc.isBoomin);
                Training.Shot(gc, 0.4f);                             // aimed off; the bull's-eye pulls it to the centre
                Assert.Equal(10, RingsManager.totalScore);
                Assert.False(gc.isBullEye || gc.isNoWind || gc.isBoomin);

                // No wind used up: the tap opens the prop store for it instead.
                Training.Next(gc);
                GameDataManager.ChangeProp(GamePropType.nowind, -GameDataManager.GetPropCount(GamePropType.nowind));
                ui.ClickBtnNoWind();
                Assert.False(gc.isNoWind);
                Assert.Equal("palPropBuy", UIBaseManager.GetCurBorderInfo().name);
                int diamonds = GameDataManager.diamond;
                Object.FindObjectOfType<PropStore>().ClickBtnBuyOne();
                Assert.True(Boot.Run(() => GameDataManager.GetPropCount(GamePropType.nowind) == 1, 5), "no prop bought");
                Assert.Equal(diamonds - GameDataManager.GetPropPrice(GamePropType.nowind), GameDataManager.diamond);
                Assert.True(Boot.Run(() => UIBaseManager.GetBorderCount() == 0, 2), "store not closed");
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Out of arrows on an unpassed level: revive with 20 diamonds (2 arrows), then with a video (2 arrows), then
    // decline; out of time: +15 s.
    [Fact]
    public void ReviveWithDiamondsVideoOrTimeOrDecline()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            GameDataManager.ChangeDiamond(40);
            int diamonds = GameDataManager.diamond;
            for (int i = 0; i < 5; i++)
            {
                Training.Miss(gc);
                Training.Next(gc);
            }
            Assert.Equal(ShootStatus.waitContinue, gc.getShootStatus());
            GameUiManger ui = (GameUiManger)gc.GetGameUi();
            ui.ClickBtnPayExtraArrow();
            Assert.Equal(diamonds - 20, GameDataManager.diamond);
            Assert.Equal(2, gc.arrowCountManager.arrowCount);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Training.Miss(gc);
            Training.Next(gc);
            Training.Miss(gc);
            Assert.Equal(ShootStatus.waitContinue, Training.Next(gc));
            Training.VideoReady();
            ui.ClickBtnAdvExtraArrow();
            GameSDKManager.s_instance.OnMessageVideoReward("1");    // watched to its end
            Assert.Equal(diamonds - 20, GameDataManager.diamond);
            Assert.Equal(2, gc.arrowCountManager.arrowCount);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Training.Miss(gc);
            Training.Next(gc);
            Training.Miss(gc);
            Assert.Equal(ShootStatus.waitContinue, Training.Next(gc));
            ui.ClickBtnNotPayExtraArrow();
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10));
            Assert.Equal(0, GameDataManager.GetTrainStar(1));        // failed: nothing passed

            Boot.Play(GameMode.train, 3);                            // 20 s to play
            gc = Training.Begun();
            Assert.True(EngineHost.RunUntil(() => gc.getShootStatus() == ShootStatus.waitContinue, 30));
            ((GameUiManger)gc.GetGameUi()).ClickBtnPayExtraTime();
            Assert.Equal(diamonds - 40, GameDataManager.diamond);
            Assert.True(gc.isCutDown);
            Assert.Equal(20f - 15f, gc.lastCutDownTime, 1);          // 15 s more than the 20 s were up
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
        });
    }

    // Pause holds the level, resume goes on where it was, leaving counts as a failure and opens the stage map.
    [Fact]
    public void PauseResumeAndLeave()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            GameUiManger ui = (GameUiManger)gc.GetGameUi();
            int failed = GameDataManager.gameFailedTime;
            ui.ClickBtnPauseEnd();
            Assert.Equal(ShootStatus.pause, gc.getShootStatus());
            EngineHost.SetMouse(Vector3.zero, true);
            EngineHost.RunFor(1f);                                   // a touch does nothing while paused
            EngineHost.SetMouse(Vector3.zero, false);
            Assert.Equal(ShootStatus.pause, gc.getShootStatus());
            ui.ClickBtnResumeEnd();
            Assert.Equal(ShootStatus.idle, gc.getShootStatus());
            ui.ClickBtnGoLogo();
            Assert.Equal(failed + 1, GameDataManager.gameFailedTime);
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainSelect", 10));
        });
    }

    // The finish screen's retry replays the level, as does the video retry after a failure with no stamina;
    // next moves to the following stage on the map and opens its stage panel.
    [Fact]
    public void FinishScreenRetryAndNext()
    {
        Isolated.Run(() =>
        {
            Training.Finish(Training.StartLevel(1), 4);
            Boot.Screen<TrainFinishUi>().RetryGame();
            GameControl again = Training.Begun();
            Assert.Equal(0, RingsManager.totalScore);
            Assert.Equal(5, again.arrowCountManager.arrowCount);
            for (int i = 0; i < 5; i++)
            {
                Training.Miss(again);
                Training.Next(again);
            }
            ((GameUiManger)again.GetGameUi()).ClickBtnNotPayExtraArrow();
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10));
            GameDataManager.ChangeStrenth(-GameDataManager.strenth);   // failed with no stamina: retry for a video
            Training.VideoReady();
            Boot.Screen<TrainFinishUi>().RetryGameAdv();
            GameSDKManager.s_instance.OnMessageVideoReward("1");
            again = Training.Begun();
            Assert.Equal(0, GameDataManager.strenth);
            Training.Finish(again, 4);
            Boot.Screen<TrainFinishUi>().GoNextLev();
            Assert.Equal(2, GameDataManager.curTrainLevel);
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainSelect", 10));
            Assert.True(Boot.Run(() => Object.FindObjectOfType<TrainStageBorder>() != null, 2), "no stage panel");
            Object.FindObjectOfType<TrainStageBorder>().ClickBtnClose();
            Assert.True(Boot.Run(() => Object.FindObjectOfType<TrainStageBorder>() == null, 2));
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // A failure with no stamina: the finish screen's buy-stamina button opens the stamina shop each time it is tapped,
    // not only the first time.
    [Fact]
    public void FinishScreenBuyStaminaOpensTheShopAgain()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            for (int i = 0; i < 5; i++)
            {
                Training.Miss(gc);
                Training.Next(gc);
            }
            ((GameUiManger)gc.GetGameUi()).ClickBtnNotPayExtraArrow();
            Assert.True(Boot.Run(() => Boot.ShownCanvas() == "cvsTrainFinish", 10));
            GameDataManager.ChangeStrenth(-GameDataManager.strenth);   // failed with no stamina
            TrainFinishUi ui = Boot.Screen<TrainFinishUi>();
            ui.ClickBtnBuyStrength();
            Assert.NotNull(Shop.Border("StaminaShopBorder"));
            Shop.Border("StaminaShopBorder").GetComponent<StaminaShopBorder>().CloseBorder();
            Assert.True(Boot.Run(() => Shop.Border("StaminaShopBorder") == null, 2), "stamina shop not closed");
            Boot.Run(() => false, 2.5f);
            ui.ClickBtnBuyStrength();
            Assert.NotNull(Shop.Border("StaminaShopBorder"));
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // Special targets, each in its own slot, so one arrow enters one: a balloon scores 1; a gift box scores 1,
    // leaves the table and draws the first special prize, always given (500 gold or 1 diamond); a bottle scores by its
    // size, in a row or a grid.
    [Fact]
    public void SpecialTargetsScoreByTriggerAndDrawTheFirstPrize()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(4);
            BalloonTargets[] balloons = gc.bridleManager.GetComponentsInChildren<BalloonTargets>();
            Training.ShotThrough(gc, balloons[1].gameObject);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Assert.Equal(1, RingsManager.totalScore);
            Assert.False(balloons[1].gameObject.activeSelf);
            Assert.True(balloons[0].gameObject.activeSelf && balloons[2].gameObject.activeSelf);   // its neighbours stand

            Assert.Empty(EngineHost.Exceptions);
            Boot.Play(GameMode.train, 5);                            // gift boxes
            gc = Training.Begun();
            int gold = GameDataManager.gold, diamonds = GameDataManager.diamond;
            GiftTargetGroup table = (GiftTargetGroup)gc.bridleManager;
            Assert.Equal(6, table.GetGiftCountOnTheTable());
            Training.ShotThrough(gc, table.GetComponentsInChildren<GiftTarget>()[0].gameObject);
            Assert.Equal(ShootStatus.drawArrow, Training.Next(gc));
            Assert.Equal(1, RingsManager.totalScore);
            Assert.Equal(5, table.GetGiftCountOnTheTable());
            Assert.True(GameDataManager.gold == gold + 500 ^ GameDataManager.diamond == diamonds + 1);
            Assert.Equal(1, GameDataManager.isSinglePrize);

            Boot.Play(GameMode.train, 6);
            gc = Training.Begun();
            BottleTarget bottle = gc.bridleManager.GetComponentsInChildren<BottleTarget>()[0];
            Training.ShotThrough(gc, bottle.gameObject);
            Training.Next(gc);
            Assert.Contains(RingsManager.totalScore, new[] { 3, 6, 9 });

            Boot.Play(GameMode.train, 7);                            // the grid
            gc = Training.Begun();
            Training.ShotThrough(gc, gc.bridleManager.GetComponentsInChildren<BottleTarget>()[2].gameObject);
            Training.Next(gc);
            Assert.Contains(RingsManager.totalScore, new[] { 3, 6, 9 });
            Assert.Empty(EngineHost.Exceptions);
        });
    }

    // Rule: the ring of a contact is 11 - distance / 0.06 in whole rings, 10 at most (the bull's-eye still scores 10).
    [Fact]
    public void RingOfAContact()
    {
        Isolated.Run(() =>
        {
            GameControl gc = Training.StartLevel(1);
            int[] rings = { 10, 10, 7, 2 };
            float[] offsets = { 0.015f, 0.045f, 0.2f, 0.5f };     // precision 10.75, 10.25, 7.67, 2.67
            int total = 0;
            for (int i = 0; i < offsets.Length; i++)
            {
                Training.Shot(gc, 0f, offsets[i]);
                total += rings[i];
                Assert.Equal(total, RingsManager.totalScore);
                Training.Next(gc);
            }
        });
    }

    // Rule: every training level's three goals are rising scores (the star marks of its score bar): the first passes
    // the level, each one met is a star, the third meets them all and ends the level early; a miss changes none.
    [Fact]
    public void LevelGoalsPassAndStars()
    {
        Isolated.Run(() =>
        {
            Boot.ToMainMenu();
            GameDataManager.gameMode = GameMode.train;
            for (int level = 1; level <= GameDataManager.GetTrainTotalCount(); level++)
            {
                GameDataManager.curTrainLevel = level;
                GameLevTargetManager.ResetTargetData();
                int first = GameLevTargetManager.GetTargetConf(0).passData, second = GameLevTargetManager.GetTargetConf(1).passData,
                    third = GameLevTargetManager.GetTargetConf(2).passData;
                GameLevTargetManager.CheckChangeTargetRecOutObj();
                GameLevTargetManager.CheckChangeTargetRecWithRing(first - 1);
                Assert.False(GameLevTargetManager.IsPassThisLev());
                Assert.Equal(0, GameLevTargetManager.GetFinishStar());
                GameLevTargetManager.CheckChangeTargetRecWithRing(1);
                Assert.True(GameLevTargetManager.IsPassThisLev());
                Assert.Equal(1, GameLevTargetManager.GetFinishStar());
                GameLevTargetManager.CheckChangeTargetRecWithRing(second - first);
                Assert.Equal(2, GameLevTargetManager.GetFinishStar());
                Assert.False(GameLevTargetManager.CheckFinishTrainAllTarget(third - 1));
                GameLevTargetManager.CheckChangeTargetRecWithRing(third - second);
                Assert.Equal(3, GameLevTargetManager.GetFinishStar());
                Assert.True(GameLevTargetManager.CheckFinishTrainAllTarget(third));
            }
        });
    }
}
