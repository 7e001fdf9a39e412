using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle against the AI on each target family besides the classic rings: people, animals, war people,
/// fruit and bingo, each from the battle select screen's card to the end of the match, with the contacts delivered
/// as the engine would (Arena); then the rules of the fruit and bingo AI, which aim at what is on the table.
/// </summary>
public class BattleFamilyTests
{
    // People: the head and body score their parts; the match ends early once the trailing side can't catch up
    // at 12 points an arrow, else after five rounds (and overtime on a draw).
    [Fact]
    public void BattleOnPeopleIsPlayedToAResult()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 3))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(3);
                Assert.Equal(TargetFamily.people, game.targetsControl.family);
                Assert.IsType<PeopleRoundAiStrategy>(RoundMatchBase.GetInstance().GetAiStrategy());
                List<int> points = Arena.PlayBattle(game);

                int self = RoundDataManager.selfScore, other = RoundDataManager.otherScore;
                foreach (int p in points) Assert.True(p >= 1 && p <= 12 && p != 11, "points " + p);
                if (RoundDataManager.gameRound < 5) Assert.True(Math.Abs(self - other) > 12 * (5 - RoundDataManager.gameRound));
                if (RoundDataManager.gameRound <= 5) Assert.Equal(self > other ? GameResult.win : GameResult.fail, RoundDataManager.gameResult);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Animals and war people: a part's centre ring earns that part's score, any other hit on the figure its low
    // score; five rounds.
    [Fact]
    public void BattleOnAnimalsOrWarPeopleIsPlayedToAResult()
    {
        Isolated.Run(() => PlayOnParts(6, 5000, TargetFamily.animal));
        Isolated.Run(() => PlayOnParts(7, 10000, TargetFamily.warPeople));
    }

    static void PlayOnParts(int level, int gold, TargetFamily family)
    {
        using (Arena.Online(stages: level, gold: gold))
        {
            Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
            RoundControl game = Arena.Match<RoundControl>(level);
            Assert.Equal(family, game.targetsControl.family);
            Assert.IsType<NormalRoundAiStrategy>(RoundMatchBase.GetInstance().GetAiStrategy());
            MultiChildsTargets figure = game.targetsControl.GetComponentInChildren<MultiChildsTargets>();
            List<int> scores = new List<int> { figure.scoreWhenOutChildTarget };
            foreach (ChildTargetParam part in figure.childTargetParams) scores.Add(part.maxScore);
            List<int> points = Arena.PlayBattle(game);

            foreach (int p in points) Assert.Contains(p, scores);
            Assert.True(RoundDataManager.gameRound >= 5);
            int self = RoundDataManager.selfScore, other = RoundDataManager.otherScore;
            if (RoundDataManager.gameRound == 5) Assert.Equal(self > other ? GameResult.win : GameResult.fail, RoundDataManager.gameResult);
            Assert.Empty(EngineHost.Exceptions);
        }
    }

    // Fruit: an arrow through a fruit takes it off the table for its points; the match ends after five rounds,
    // even on a draw.
    [Fact]
    public void BattleOnFruitIsPlayedToAResult()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 4, gold: 1000))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(4);
                Assert.Equal(TargetFamily.fruit, game.targetsControl.family);
                Assert.Same(game.targetsControl, ((FruitAiStrategy)RoundMatchBase.GetInstance().GetAiStrategy()).fruitTargetControl);
                int taken = 0;
                List<FruitTargtet> onTable = new List<FruitTargtet>();
                Assert.True(Arena.Play(game, () =>
                {
                    foreach (FruitTargtet f in game.targetsControl.GetComponentsInChildren<FruitTargtet>())
                        if (!onTable.Contains(f)) onTable.Add(f);
                    foreach (FruitTargtet f in onTable.ToArray())
                        if (f == null || !f.gameObject.activeSelf) { taken += f == null ? 0 : f.hitScore; onTable.Remove(f); }
                    return game.getShootStatus() == ShootStatus.gameOver;
                }, 600), "the battle did not end");

                Assert.Equal(5, RoundDataManager.gameRound);
                int self = RoundDataManager.selfScore, other = RoundDataManager.otherScore;
                Assert.Equal(taken, self + other);
                Assert.Equal(self > other ? GameResult.win : self == other ? GameResult.draw : GameResult.fail, RoundDataManager.gameResult);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Fruit with today's "above ring 8" daily task: each fruit the player takes (10 or 15 points) counts for it,
    // a miss does not.
    [Fact]
    public void FruitHitsCountForTheAboveRingDailyTask()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 4, gold: 1000, save: () =>
            {
                PlayerPrefs.SetInt("GameDataVersion", GameConfig.dataVersion);
                PlayerPrefs.SetString("lastDailyTime", DateTime.Now.ToString());
                PlayerPrefsX.SetIntList("curTaskTypes", new List<int> { 1, 2, 3, 4, 9, 15 });
                PlayerPrefsX.SetIntList("dailyCompPercent", new List<int> { 0, 0, 0, 0, 0, 0 });
            }))
            {
                Assert.Equal(8, DailyDataManager.GetDailyDataWithType(TaskType.aboveRing).conddata);
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(4);
                int self = 0, taken = 0;
                Assert.True(Arena.Play(game, () =>
                {
                    BridleManager fruit = game.targetsControl.GetComponentInChildren<FruitTargtet>()?.GetComponent<BridleManager>();
                    if (game.getShootStatus() == ShootStatus.aiming && game.shooterManager.isSelf && fruit != null)
                        AimAt(game, fruit.GetBridleCenterPos(0));       // the player aims at a fruit on the table
                    if (RoundDataManager.selfScore > self) taken++;
                    self = RoundDataManager.selfScore;
                    return game.getShootStatus() == ShootStatus.gameOver;
                }, 600), "the battle did not end");

                Assert.True(taken > 0, "no fruit taken");
                Assert.Equal(taken, DailyDataManager.GetCompPercetCount(TaskType.aboveRing));
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // The sight on the point, allowing for the wind the screen shows (as ResultScreen.PlayAimed aims at the centre).
    static void AimAt(GameControl game, Vector3 point)
    {
        Vector3 wind = game.environmentManager.AddWindOffset(game.shooterManager.arrow, game.GetBridleDesignDistance());
        for (int i = 0; i < 3; i++)
        {
            Vector3 d = point - wind - game.shooterManager.sight.transform.position;
            d.z = point.z - game.shooterManager.arrow.transform.position.z;
            game.shooterManager.transform.rotation = Quaternion.LookRotation(d);
        }
    }

    // Bingo: a hit scores the number of its cell, which is banned after it, so no number scores twice.
    [Fact]
    public void BattleOnBingoIsPlayedToAResult()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 5, gold: 2000))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(5);
                Assert.Equal(TargetFamily.bingo, game.targetsControl.family);
                BingoTarget board = game.targetsControl.GetComponentInChildren<BingoTarget>();
                Assert.Same(board, ((BingoAiStrategy)RoundMatchBase.GetInstance().GetAiStrategy()).bingoTarget);
                List<int> points = Arena.PlayBattle(game);

                Assert.NotEmpty(points);
                Assert.Equal(points.Count, new HashSet<int>(points).Count);
                foreach (int p in points) Assert.InRange(p, 1, 16);
                foreach (int p in points) Assert.Equal(BingoStatus.ban, Array.Find(board.bingoInfos, b => b.score == p).bingoStatus);
                Assert.True(RoundDataManager.gameRound >= 5);
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Rules: whatever the planned result, side, round, score and character, the fruit AI aims only at a fruit on
    // the table, for that fruit's points or none (a miss), and with no fruit left it times out; the bingo AI aims
    // at a cell for its number, and unless it makes a fault, never at a banned cell and at a shown cell only if it
    // is the best one shown (also when no cell is hidden).
    [Fact]
    public void FruitAndBingoStrategiesAimAtWhatIsOnTheTable()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 5, gold: 3000))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(4);
                RoundMatchBase match = RoundMatchBase.GetInstance();
                FruitAiStrategy fruitAi = (FruitAiStrategy)match.GetAiStrategy();
                TargetsControl table = game.targetsControl;
                for (int i = 0; i < 2000; i++)
                {
                    BattleState(i);
                    int live = 0;
                    for (int t = 0; t < table.GetTargetParamsCount(); t++)
                    {
                        TargetParam fruit = table.GetTargetParam(t);
                        fruit.isLive = UnityEngine.Random.Range(0, 4) > 0;
                        if (fruit.isValid && fruit.isLive) live++;
                    }
                    TargetAndScore shot = fruitAi.CalAiOneShootResult();
                    if (live == 0)
                    {
                        Assert.Equal(AiFaultType.timeout, fruitAi.GetFaultType());
                        Assert.Equal(-1, shot.paramIndex);
                        continue;
                    }
                    TargetParam aimed = table.GetTargetParam(shot.paramIndex);
                    Assert.True(aimed.isValid && aimed.isLive, "aims at a fruit that is not on the table");
                    if (shot.score != 0) Assert.Equal(table.GetTargetObj(shot.paramIndex).GetComponent<FruitTargtet>().hitScore, shot.score);
                }

                // The bingo level's board, made by the battle's own target set-up.
                RoundDataManager.curLevel = 5;
                match.ResetAiData();
                game.CreateTargets();
                BingoAiStrategy bingoAi = (BingoAiStrategy)match.GetAiStrategy();
                BingoTarget board = bingoAi.bingoTarget;
                for (int i = 0; i < 2000; i++)
                {
                    BattleState(i);
                    int best = -1;
                    for (int c = 0; c < 16; c++)
                    {
                        BingoInfo cell = board.bingoInfos[c];
                        cell.bingoStatus = i % 3 == 0 ? (UnityEngine.Random.Range(0, 2) == 0 ? BingoStatus.show : BingoStatus.ban)
                            : (BingoStatus)UnityEngine.Random.Range(1, 4);
                        if (cell.bingoStatus == BingoStatus.show && (best < 0 || cell.score > board.bingoInfos[best].score)) best = c;
                    }
                    TargetAndScore shot = bingoAi.CalAiOneShootResult();
                    Assert.InRange(shot.paramIndex, 0, 15);
                    BingoInfo aimed = board.bingoInfos[shot.paramIndex];
                    Assert.Equal(aimed.score, shot.score);
                    if (bingoAi.GetFaultType() != AiFaultType.none) continue;
                    Assert.NotEqual(BingoStatus.ban, aimed.bingoStatus);
                    if (aimed.bingoStatus == BingoStatus.show) Assert.Equal(best, shot.paramIndex);
                }
            }
        });
    }

    // Rules: on a bingo board with nothing banned yet and only its lowest card shown, the bingo AI's shot (a
    // low-score fault included) aims at a card of the board.
    [Fact]
    public void BingoAiShootsWhenTheLowestCardIsTheOnlyOneShown()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 5, gold: 2000))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                Arena.Match<RoundControl>(5);
                BingoAiStrategy bingoAi = (BingoAiStrategy)RoundMatchBase.GetInstance().GetAiStrategy();
                BingoInfo[] board = bingoAi.bingoTarget.bingoInfos;
                for (int i = 0; i < 2000; i++)
                {
                    BattleState(i);
                    foreach (BingoInfo cell in board) cell.bingoStatus = BingoStatus.hide;
                    Array.Find(board, b => b.score == 1).bingoStatus = BingoStatus.show;
                    TargetAndScore shot = bingoAi.CalAiOneShootResult();
                    Assert.InRange(shot.paramIndex, 0, 15);
                    Assert.Equal(board[shot.paramIndex].score, shot.score);
                }
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // Rules: in the fifth round, the fruit AI attacking while it is to lose by plan still hits a fruit now and then
    // at each score gap, for that fruit's points.
    [Fact]
    public void FruitAiToLoseStillHitsInTheLastRound()
    {
        Isolated.Run(() =>
        {
            using (Arena.Online(stages: 4, gold: 1000))
            {
                Arena.Tap(m => m.btnBattle, m => m.ClickBtnBattle());
                RoundControl game = Arena.Match<RoundControl>(4);
                FruitAiStrategy fruitAi = (FruitAiStrategy)RoundMatchBase.GetInstance().GetAiStrategy();
                RoundMatchBase.GetInstance().expectResult = RoundExpectResult.smallLose;
                RoundMatchBase.GetInstance().character = AiCharacter.normal;
                RoundDataManager.gameRound = 5;
                RoundDataManager.GetCurRoundData().self = 2;                     // the AI attacks
                foreach (int behind in new[] { 0, 3, 8, 12 })
                {
                    RoundDataManager.selfScore = 40;
                    RoundDataManager.otherScore = 40 - behind;
                    int hits = 0;
                    for (int i = 0; i < 200; i++)
                    {
                        for (int t = 0; t < game.targetsControl.GetTargetParamsCount(); t++) game.targetsControl.GetTargetParam(t).isLive = true;
                        TargetAndScore shot = fruitAi.CalAiOneShootResult();
                        if (shot.score == 0) continue;
                        hits++;
                        Assert.Equal(game.targetsControl.GetTargetObj(shot.paramIndex).GetComponent<FruitTargtet>().hitScore, shot.score);
                    }
                    Assert.True(hits > 0, "no hit " + behind + " behind");
                }
                Assert.Empty(EngineHost.Exceptions);
            }
        });
    }

    // A state of a battle in its fifth round or overtime at most, varied with i: planned result, character, side
    // that opens, round and scores.
    static void BattleState(int i)
    {
        RoundMatchBase.GetInstance().expectResult = (RoundExpectResult)(i % 8);
        RoundMatchBase.GetInstance().character = (AiCharacter)(i / 8 % 3);
        RoundDataManager.GetCurRoundData().self = 1 + i / 24 % 2;
        RoundDataManager.gameRound = 1 + i / 48 % 6;
        RoundDataManager.selfScore = UnityEngine.Random.Range(0, 15 * RoundDataManager.gameRound);
        RoundDataManager.otherScore = UnityEngine.Random.Range(0, 15 * RoundDataManager.gameRound);
    }
}
