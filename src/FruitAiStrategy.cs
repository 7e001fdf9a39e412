/*
 * Chooses the AI's fruit target for one shot and decides whether that shot scores.
 * CalAiOneShootResult clears aiFaultType and calls GeneralScoreWithExpectResult, which picks a
 * strategy method from RoundMatchBase's expectResult and from whether RoundDataManager reports the
 * player on the offensive. Each strategy method counts the live, valid fruits held by
 * fruitTargetControl, picks one worth 10 or 15 through one of two random pickers, and first fills
 * in a scoring shot: the fruit's hitScore plus a node from GetInPointIndexRandom. Depending on AI
 * character, gameRound and the gap otherScore minus selfScore, it may then roll Unity's
 * Random.Range, whose integer form excludes its upper bound, to turn the shot into a miss: score 0
 * and a node from GetOutPointIndexRandom. With no live fruit left, each of them returns index -1,
 * score 0 and node 0 and sets aiFaultType to timeout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from RoundAiStrategyBase and writes that base's aiFaultType field. Apart from that field
/// and Unity's static random generator, every method reads the fruit list through
/// fruitTargetControl and static match state from RoundDataManager and the RoundMatchBase
/// singleton, so the same call can give different odds at different points in a match.
/// </summary>
public class FruitAiStrategy : RoundAiStrategyBase
{
    /// <summary>
    /// Must be assigned before any shot is computed. Every helper indexes it with the same integer
    /// that ends up in paramIndex, so GetTargetParam(i), GetTargetObj(i) and the node lookups all
    /// refer to one fruit, and each object it returns must carry a FruitTargtet component because
    /// hitScore is read from it directly.
    /// </summary>
    public RoundargetsControl fruitTargetControl;

    public FruitAiStrategy()
    {
    }

    /// <summary>
    /// Sets the fault marker back to none at setup; CalAiOneShootResult repeats the same reset
    /// before each shot.
    /// </summary>
    override public void Init()
    {
        // The strategy methods only ever set aiFaultType to timeout, so none is the value left for
        // every ordinary shot.
        aiFaultType = AiFaultType.none;
    }

    /// <summary>
    /// Entry point for one AI shot: returns the chosen fruit index, the points to credit and the
    /// node to aim at, with aiFaultType left at none unless the chosen method flags a timeout.
    /// </summary>
    override public TargetAndScore CalAiOneShootResult()
    {
        // Needed because the strategy methods below only set timeout and never clear it; without
        // this line a timeout from an earlier shot would still be reported for a later shot that
        // found a fruit.
        aiFaultType = AiFaultType.none;
        // The result is returned exactly as the selected strategy method built it; nothing here
        // adjusts score or node afterwards.
        TargetAndScore fruitTargetAndScore = GeneralScoreWithExpectResult();
        return fruitTargetAndScore;
    }

    /// <summary>
    /// Routes on two inputs read fresh on every call: the offensive flag first, then expectResult.
    /// Both halves map the results to the two methods of a mirrored pair; smallLose, turnedLose and
    /// debacle share one method, turnedWin reaches the smallWin logic through a forwarding method,
    /// and any value not tested here ends up in the fault-and-pursue rules through the last-fault
    /// method.
    /// </summary>
    protected TargetAndScore GeneralScoreWithExpectResult()
    {
        // The first half, taken when IsPlayerOnTheOffensive returns false, calls the Offensive
        // method of each pair; the else half below calls the Defensive one.
        if (RoundDataManager.IsPlayerOnTheOffensive() == false)//Ai进攻
        {
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
            {
                return GeneralOneScoreForSmallWinOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
            {
                // GeneralOneScoreForSuppressOffensive looks at neither AI character nor gameRound,
                // only at the score gap.
                return GeneralOneScoreForSuppressOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
            {
                // Forwards straight to GeneralOneScoreForSmallWinOffensive, so turnedWin and
                // smallWin give identical odds on this side.
                return GeneralOneScoreForTurnWinOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
            {
                // turnedLose and debacle below call this same method, so all three results produce
                // the same distribution of hits and misses.
                return GeneralOneScoreForSmallLoseOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
            {
                return GeneralOneScoreForSmallLoseOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
            {
                return GeneralOneScoreForSmallLoseOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
            {
                // Adds a 1-in-4 forced failure before falling back to
                // GeneralOneScoreForSmallLoseOffensive for the rest.
                return GeneralOneScoreForFaultAndPursueOffensive();
            }
            else
            {
                // Reached for every expectResult value not tested above; the last-fault method
                // forwards to fault-and-pursue, so the odds are the same as the branch before.
                return GeneralOneScoreForLastFaultOffensive();
            }
        }
        else
        {
            // Taken when IsPlayerOnTheOffensive returns true; each branch calls the Defensive
            // method of the pair used in the same position above.
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
            {
                return GeneralOneScoreForSamllWinDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
            {
                return GeneralOneScoreForSuppressDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
            {
                return GeneralOneScoreForTurnWinDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
            {
                // smallLose, turnedLose and debacle again share one method on this side.
                return GeneralOneScoreForSamllLoseDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
            {
                return GeneralOneScoreForSamllLoseDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
            {
                return GeneralOneScoreForSamllLoseDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
            {
                // Same 1-in-4 forced failure as the offensive side, then
                // GeneralOneScoreForSamllLoseDefensive for the remaining shots.
                return GeneralOneScoreForFaultAndPursueDefensive();
            }
            else
            {
                // Any other expectResult value on this side reaches
                // GeneralOneScoreForFaultAndPursueDefensive through the last-fault method.
                return GeneralOneScoreForLastFaultDefensive();
            }
        }
    }



    /// <summary>
    /// Returns the index of a random live, valid fruit worth 10 points, falls back to a random
    /// 15-point fruit when no 10-point one is left, and returns -1 when neither exists. Fruits with
    /// any other hitScore are never returned, even though GetLastFruitCount still counts them.
    /// </summary>
    protected int GetLetterScoreFruitRandom()
    {
        int tempInt = 0;
        List<int> fruitIndexs = new List<int>();

        // First pass scans every target slot and keeps only 10-point fruits; the list stores slot
        // indexes, not positions, so the value drawn from it can go straight into paramIndex.
        for (int i = 0; i < fruitTargetControl.GetTargetParamsCount(); i++)
        {
            TargetParam tg = fruitTargetControl.GetTargetParam(i);

            // Both flags must be true; the fallback pass below and GetLastFruitCount use the same
            // filter, so the pickers and the count agree on which slots are usable.
            if (tg.isValid == true && tg.isLive == true)
            {
                // hitScore is compared for exact equality, so a fruit with any value other than 10
                // is left for the fallback or skipped entirely.
                if (fruitTargetControl.GetTargetObj(i).GetComponent<FruitTargtet>().hitScore == 10)
                {
                    fruitIndexs.Add(i);
                }
            }
        }
        // The second pass runs only when the first found nothing, so a 15-point fruit is chosen
        // only once no live, valid 10-point fruit remains.
        if (fruitIndexs.Count == 0)
        {
            for (int i = 0; i < fruitTargetControl.GetTargetParamsCount(); i++)
            {
                TargetParam tg = fruitTargetControl.GetTargetParam(i);

                if (tg.isValid == true && tg.isLive == true)
                {
                    if (fruitTargetControl.GetTargetObj(i).GetComponent<FruitTargtet>().hitScore == 15)
                    {
                        fruitIndexs.Add(i);
                    }
                }
            }
            if (fruitIndexs.Count > 0)
            {
                // Random.Range with int arguments excludes its upper bound, so every candidate is
                // equally likely; with candidates [2, 5, 7], randIndex is 0, 1 or 2 and the result
                // is 2, 5 or 7 with probability 1/3 each.
                int randIndex = UnityEngine.Random.Range(0, fruitIndexs.Count);
                tempInt = fruitIndexs[randIndex];
            }
            else
            {
                // Marks that no live, valid fruit is worth 10 or 15.
                tempInt = -1;
            }

        }
        else
        {
            // Same uniform draw over the 10-point candidates; the fallback list above is never
            // built on this path.
            int randIndex = UnityEngine.Random.Range(0, fruitIndexs.Count);
            tempInt = fruitIndexs[randIndex];
        }
        return tempInt;
    }

    /// <summary>
    /// Mirror of GetLetterScoreFruitRandom with the preference reversed: a random 15-point fruit
    /// first, a random 10-point fruit only when no 15-point one is live and valid, and -1 when
    /// neither exists.
    /// </summary>
    protected int GetLargeScoreFruitRandom()
    {
        int tempInt = 0;
        List<int> fruitIndexs = new List<int>();

        for (int i = 0; i < fruitTargetControl.GetTargetParamsCount(); i++)
        {
            TargetParam tg = fruitTargetControl.GetTargetParam(i);

            if (tg.isValid == true && tg.isLive == true)
            {
                // Exact match on 15; fruits of any other value never enter this list.
                if (fruitTargetControl.GetTargetObj(i).GetComponent<FruitTargtet>().hitScore == 15)
                {
                    fruitIndexs.Add(i);
                }
            }
        }
        // Fallback pass, run only when the 15-point list came back empty.
        if (fruitIndexs.Count == 0)
        {
            for (int i = 0; i < fruitTargetControl.GetTargetParamsCount(); i++)
            {
                TargetParam tg = fruitTargetControl.GetTargetParam(i);

                if (tg.isValid == true && tg.isLive == true)
                {
                    // Same validity filter as the first pass, this time keeping 10-point fruit.
                    if (fruitTargetControl.GetTargetObj(i).GetComponent<FruitTargtet>().hitScore == 10)
                    {
                        fruitIndexs.Add(i);
                    }
                }
            }
            if (fruitIndexs.Count > 0)
            {
                // Uniform choice among the 10-point fallbacks, by the same draw as in the first
                // pass.
                int randIndex = UnityEngine.Random.Range(0, fruitIndexs.Count);
                tempInt = fruitIndexs[randIndex];
            }
            else
            {
                // Same -1 marker as the other picker.
                tempInt = -1;
            }
        }
        else
        {
            int randIndex = UnityEngine.Random.Range(0, fruitIndexs.Count);
            tempInt = fruitIndexs[randIndex];
        }
        return tempInt;
    }

    /// <summary>
    /// Counts every fruit that is both valid and live, whatever its hitScore; each strategy method
    /// tests this count against zero to decide the timeout case, so a live fruit with a value other
    /// than 10 or 15 keeps the count above zero even though neither picker can return it.
    /// </summary>
    protected int GetLastFruitCount()
    {
        int lastCount = 0;
        for (int i = 0; i < fruitTargetControl.GetTargetParamsCount(); i++)
        {
            // Reads only the TargetParam flags and never the fruit object, so it does not need a
            // FruitTargtet component.
            TargetParam tg = fruitTargetControl.GetTargetParam(i);

            if (tg.isValid == true && tg.isLive == true)
            {
                lastCount++;
            }
        }
        return lastCount;
    }

    /// <summary>
    /// Small-win rules used when RoundDataManager reports the player not on the offensive, and
    /// reached for turnedWin through a forwarding method. With fruit left it branches on AI
    /// character, then gameRound, then the gap otherScore minus selfScore; each branch picks a
    /// fruit, records a scoring shot and in some bands rolls to turn it into a miss. In this method
    /// a miss is only rolled when otherScore is at least 5 ahead of selfScore, and larger gaps
    /// bring more rolls.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSmallWinOffensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        // Empty field: the shot is reported as a timeout with no target (-1) and node 0 instead of
        // picking anything.
        if (lastCount == 0)
        {
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            // Publicity starts from the 15-point picker, draws an in-point node, and only
            // afterwards may convert the shot; score has to be filled in first because each roll
            // below chooses its odds by checking whether it is 10 or 15.
            if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
            {
                fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                // Whichever picker ran, the value read here is 10 or 15, and it is the value the
                // rolls below test.
                fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                // The in-point node is drawn even for shots that later become misses; a miss
                // replaces it with an out-point node.
                fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);

                // Covers rounds 2 and 3 only. Round 1 fails the gameRound > 1 test and lands in
                // the next branch, which applies the round-4 rules: gameRound 1 with otherScore 20
                // and selfScore 0 gives a gap of 20 and uses the 1-in-4 and 2-in-5 odds there.
                if (RoundDataManager.gameRound > 1 && RoundDataManager.gameRound <= 3)
                {
                    // Rolls only when the gap is 10 or more; any smaller gap leaves the scoring
                    // shot untouched.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            // A 10-point shot misses when the draw from 0..2 is 0, a chance of 1
                            // in 3.
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                // A miss keeps the chosen fruit index but zeroes the score and
                                // swaps the in-point node for one from GetOutPointIndexRandom.
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            // A 15-point shot misses on draws 0, 1 or 2 from 0..4, a chance of 3
                            // in 5, higher than for the 10-point fruit.
                            if (UnityEngine.Random.Range(0, 5) <= 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Reached by round 4 and by round 1 or lower, since those fail the test above.
                    // Gap 15 or more: 10-point shots miss 1 time in 4, 15-point shots 2 times in
                    // 5.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        // Gap 10 to 14: only a 10-point shot can be turned into a miss, on draws 0
                        // or 1 of 0..4, so 2 in 5; a 15-point shot always scores.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
                else
                {
                    // Rounds after 4, gap 15 or more: 10-point shots miss 1 time in 4.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            // The test is == 1 rather than == 0, but any single value of 0..2
                            // gives the same 1-in-3 miss chance for a 15-point shot.
                            if (UnityEngine.Random.Range(0, 3) == 1)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        // Gap 10 to 14 in late rounds: only a 10-point shot rolls, missing 1 time
                        // in 3; below a gap of 10 nothing is rolled.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
            }//publicity
            else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
            {
                // Conservative, round 1: takes a 10-point fruit if one exists and keeps the hit,
                // whatever the gap.
                if (RoundDataManager.gameRound == 1)
                {
                    fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Rounds 2 to 4, gap 15 or more: still the 10-point picker, then 1 in 3 to
                    // miss a 10-point shot and 2 in 5 to miss a 15-point one; a 15-point shot only
                    // occurs here when no 10-point fruit is left.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 14: 10-point fruit preferred and no roll.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // Gap under 5, including every gap where selfScore is ahead: switches to
                        // the 15-point picker and keeps the hit.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Rounds after 4 use exactly the thresholds and odds of rounds 2 to 4 above,
                    // so a change to one of these bands has to be repeated in the other to keep
                    // them matching.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
            }//conservative
            else//default
            {
                // Default character, round 1: a coin flip chooses the picker, so the preferred
                // point value is 10 or 15 with equal chance, and the hit is kept.
                if (RoundDataManager.gameRound == 1)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    }
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
                else if (RoundDataManager.gameRound <= 3)
                {
                    // Rounds 2 and 3. This test is strict, so a gap of exactly 15 falls to the
                    // next band: otherScore 35 against selfScore 20 is handled by the gap-10
                    // rules. Above 15, a 10-point shot misses 1 time in 2 and a 15-point shot 2
                    // times in 3, on draws 1 or 2 of 0..2.
                    if (RoundDataManager.otherScore > RoundDataManager.selfScore + 15)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        // Gap 10 to 15: the 10-point miss chance drops to 1 in 3 and the 15-point
                        // one to 1 in 2.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 9: both point values miss 1 time in 3.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 4: coin-flip picker and the hit always stands.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // selfScore ahead: the 15-point picker and no roll.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, since round 1 and rounds up to 3 were caught above. Gap 15 or
                    // more: 10-point fruit preferred, misses 1 in 3 for 10 points and 2 in 5 for
                    // 15.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 14: coin-flip picker, hit kept.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // Gap below 5: 15-point picker, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Rounds after 4 repeat the round-4 bands and odds exactly.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
            }
        }
        // On timeout the object holds -1, 0 and 0; on every other path it holds either the fruit's
        // hitScore with an in-point node or 0 with an out-point node.
        return fruitTargetAndScore;
    }

    /// <summary>
    /// Small-win rules used when RoundDataManager reports the player on the offensive, also reached
    /// for turnedWin. Same structure as the offensive version: timeout on an empty field, then AI
    /// character, gameRound and the gap otherScore minus selfScore decide the picker and the miss
    /// odds. The Publicity and default branches start rolling at smaller or negative gaps in most
    /// rounds, while the Conservative branch matches its offensive counterpart exactly.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSamllWinDefensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        if (lastCount == 0)
        {
            // Empty field: timeout marker and no target, as in every strategy method here.
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
            {
                // Publicity again starts from the 15-point picker with a scoring shot and rolls
                // afterwards.
                fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);

                // Rounds 1 to 3. The two checks below are not joined with else, so for a gap of 0
                // or more both apply one after the other.
                if (RoundDataManager.gameRound <= 3)
                {
                    // First roll, gap 0 or more: 10-point shots miss 1 in 3, 15-point shots 3 in
                    // 5.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) <= 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    // Second roll, gap -5 or more, which includes every gap that passed the check
                    // above. A shot still scoring gets another chance to miss, so at gap 0 or more
                    // a 10-point shot ends up missing 5 times in 9 (1 minus 2/3 times 2/3) and a
                    // 15-point shot 7 times in 10 (1 minus 2/5 times 3/4). A shot already at 0
                    // takes the else branch and can only draw a fresh out-point node; its score
                    // stays 0.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only: gap 0 or more, 10-point shots miss 1 in 4 and 15-point shots 2
                    // in 5; with selfScore ahead the hit stands.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
                else
                {
                    // Rounds after 4 repeat the round-4 rule unchanged.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
            }//publicity
            else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
            {
                // Conservative branch: the same bands and odds as the Conservative branch of
                // GeneralOneScoreForSmallWinOffensive, round 1 included, so the two can be changed
                // together.
                if (RoundDataManager.gameRound == 1)
                {
                    fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Rounds 2 to 4, gap 15 or more: 10-point fruit preferred, misses 1 in 3 for
                    // 10 points and 2 in 5 for 15.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 14: 10-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // Gap below 5: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Rounds after 4 mirror the rounds 2 to 4 bands.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
            }//conservative
            else//default
            {
                // Default character, round 1: coin-flip picker and the hit stands.
                if (RoundDataManager.gameRound == 1)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    }
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
                else if (RoundDataManager.gameRound <= 3)
                {
                    // Rounds 2 and 3, gap 10 or more, inclusive here unlike the strict test of the
                    // offensive version: 10-point shots miss 1 in 2, 15-point shots 2 in 3.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 9: 10-point shots miss 1 in 3; 15-point shots miss when the
                        // draw from 0..1 is 1, so 1 in 2.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to 4: the picker is weighted, the 10-point preference being used
                        // only when the draw from 0..3 is 0, so 1 time in 4.
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        // This roll does not look at the score: either point value misses 1 time
                        // in 3.
                        if (UnityEngine.Random.Range(0, 3) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        // selfScore more than 5 ahead: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 5 or more: coin-flip picker, 10-point shots miss 1 in 3,
                    // 15-point shots 2 in 5.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 4: 10-point shots miss 1 in 5, 15-point shots 1 in 3.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to -1: coin-flip picker again.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        // This band tests for 15 first: a 15-point shot misses 1 in 5, and a
                        // 10-point shot, taking the else branch, 1 in 3.
                        if (fruitTargetAndScore.score == 15)
                        {
                            if (UnityEngine.Random.Range(0, 5) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // selfScore more than 5 ahead: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Rounds after 4, gap 15 or more: 10-point fruit preferred, misses 1 in 3 for
                    // 10 points and 2 in 5 for 15.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {

                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 14: coin-flip picker, hit kept.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // Gap below 5: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
            }
        }
        // Same result shape as the offensive version: -1, 0 and 0 on timeout, otherwise hitScore
        // with an in-point node or 0 with an out-point node.
        return fruitTargetAndScore;
    }


    /// <summary>
    /// Suppress rules for the side where the player is not on the offensive. They take no account
    /// of AI character or gameRound: after the timeout check the 15-point picker is used and the
    /// shot scores unless otherScore leads selfScore by 20 or more, in which case 10-point shots
    /// miss 1 in 3 and 15-point shots 3 in 5.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSuppressOffensive()
    {

        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        if (lastCount == 0)
        {
            // Empty field: timeout with no target.
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            // 15-point fruit preferred; with none left a 10-point fruit is taken instead.
            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
            fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
            fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
            // Example: otherScore 45 and selfScore 25 give a gap of exactly 20, which rolls; 44
            // against 25 does not.
            if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 20)
            {
                if (fruitTargetAndScore.score == 10)
                {
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {

                    // Draws 0, 1 or 2 out of 0..4 miss, so 3 in 5.
                    if (UnityEngine.Random.Range(0, 5) <= 2)
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }

            }
        }
        return fruitTargetAndScore;
    }
    /// <summary>
    /// Suppress rules for the side where the player is on the offensive: 15-point picker, then one
    /// of two gap tests depending on the round. Rounds up to 4 roll at a gap of 5 or more; later
    /// rounds roll whenever otherScore is strictly ahead, so from a gap of 1. Both use the same
    /// odds: 10-point shots miss 1 in 3, 15-point shots 1 in 2.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSuppressDefensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        if (lastCount == 0)
        {
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            // As on the other side, the score is filled in before the roll because the roll's odds
            // depend on it.
            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
            fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
            fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);

            // Example: gameRound 5 with otherScore 21 and selfScore 20 rolls; the same scores in
            // round 4 do not.
            if (RoundDataManager.gameRound <= 4)
            {
                if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                {
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 3) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {

                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
            }
            else
            {
                if (RoundDataManager.otherScore > RoundDataManager.selfScore)
                {
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 3) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {

                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
            }
        }
        return fruitTargetAndScore;
    }

    /// <summary>
    /// Turned-win here uses the small-win rules unchanged; giving it odds of its own means
    /// replacing this forwarding call.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForTurnWinOffensive()
    {
        return GeneralOneScoreForSmallWinOffensive();
    }

    /// <summary>
    /// Defensive counterpart, forwarding to GeneralOneScoreForSamllWinDefensive.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForTurnWinDefensive()
    {
        return GeneralOneScoreForSamllWinDefensive();
    }

    /// <summary>
    /// Small-lose rules for the side where the player is not on the offensive, shared by smallLose,
    /// turnedLose and debacle and by the non-forced part of fault-and-pursue. The structure matches
    /// the small-win methods, but misses are rolled in far more bands, including bands where
    /// selfScore is ahead, and several bands turn every 15-point shot into a miss.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSmallLoseOffensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        if (lastCount == 0)
        {
            // Empty field: timeout with no target.
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
            {
                // Publicity: 15-point picker and a scoring shot, then a roll chosen by round and
                // gap.
                fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);

                // Round 1: the shot misses on a coin flip whatever its point value or the gap.
                if (RoundDataManager.gameRound == 1)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 3)
                {
                    // Rounds 2 and 3, gap 20 or more: a 10-point shot misses unless the draw from
                    // 0..4 is 0, so 4 times in 5.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 20)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {

                            // A 15-point shot in this band always misses.
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        // Gap 10 to 19: 10-point shots miss 2 in 3, 15-point shots always.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore > RoundDataManager.selfScore - 10)
                    {
                        // Strict test, so gap -9 to 9: 10-point shots miss 1 in 3, 15-point shots
                        // 1 in 2. At a gap of exactly -10, such as otherScore 10 against selfScore
                        // 20, the next band applies.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {

                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else
                    {

                        // Gap -10 or lower: a flat 1-in-4 miss chance regardless of point value.
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 10 or more: 10-point shots miss 3 in 4, 15-point shots
                    // always.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 9: 10-point shots miss 2 in 3, 15-point shots always.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: 10-point shots miss 1 in 2, 15-point shots always.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        // Gap below -10: 10-point shots miss 1 in 4, 15-point shots 1 in 2.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }

                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
                else
                {
                    // Rounds after 4, gap 0 or more: 10-point shots miss 3 in 4; 15-point shots
                    // miss unless the draw from 0..5 is 0, so 5 in 6.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 6) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: 2 in 3 regardless of point value.
                        if (UnityEngine.Random.Range(0, 3) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }

                    }
                    else
                    {

                        // Gap below -10: draws 2, 3 or 4 of 0..4 miss, so 3 in 5 regardless of
                        // point value.
                        if (UnityEngine.Random.Range(0, 5) >= 2)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
            }//publicity
            else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
            {
                // Conservative, round 1: 10-point fruit preferred; the node is chosen only after
                // the roll, so the 1-in-4 miss goes straight to an out-point node without drawing
                // an in-point one first.
                if (RoundDataManager.gameRound == 1)
                {
                    fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    // score is filled from hitScore before a roll that ignores it; a miss then
                    // overwrites it with 0.
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;

                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 3)
                {
                    // Rounds 2 and 3, gap 15 or more: 10-point shots miss 2 in 3, 15-point shots 4
                    // in 5.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to 14: 10-point shots miss 1 in 2, 15-point shots 3 in 4.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else
                    {
                        // selfScore more than 5 ahead: 15-point fruit and the hit stands.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 10 or more: 10-point shots miss 2 in 3; 15-point shots
                    // miss unless the draw from 0..6 is 0, so 6 in 7.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 7) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 9: 10-point fruit preferred; misses 1 in 2 for 10 points and 4
                        // in 5 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: switches to the 15-point picker but keeps the odds of the
                        // band above.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else
                    {
                        // Gap below -10: 15-point fruit, no roll.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Rounds after 4, gap 0 or more: 10-point fruit preferred; 10-point shots miss
                    // 2 in 3, 15-point shots 7 in 8, on any draw from 0..7 except 0.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 8) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: 15-point picker, misses 1 in 2 for 10 points and 4 in 5
                        // for 15.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else
                    {
                        // Gap below -10: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
            }//conservative
            else
            {
                // Default character, round 1: a coin flip picks the 10-point or 15-point
                // preference. Only the 10-point path rolls, missing 1 time in 4 with the node
                // chosen after the roll; the 15-point path keeps its hit.
                if (RoundDataManager.gameRound == 1)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                        else
                        {
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 3)
                {
                    // Rounds 2 and 3, gap 10 or more: coin-flip picker; 10-point shots miss 1 in
                    // 3, 15-point shots 1 in 2.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 9: coin-flip picker, hit kept.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 4: coin-flip picker, hit kept.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // selfScore ahead: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 15 or more: 10-point fruit preferred, misses 1 in 3 for 10
                    // points and 2 in 5 for 15.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 14: coin-flip picker, hit kept.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else
                    {
                        // Gap below 5: 15-point fruit, hit kept.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Rounds after 4. This first test is strict, so only a gap above 15 uses these
                    // odds of 1 in 3 and 2 in 5; a gap of exactly 15 drops into the next band,
                    // where the shot always misses.
                    if (RoundDataManager.otherScore > RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) < 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 15: a fruit is still picked so the miss has a target, but the
                        // shot always misses.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        // hitScore is not read on this path and no in-point node is drawn.
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 4: 10-point shots miss 2 in 3, 15-point shots always.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }


                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to -1: either point value misses 2 in 3.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }


                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -6: 10-point shots miss 1 in 2, 15-point shots 2 in 3.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // Gap below -10: 10-point shots miss 1 in 3, 15-point shots 2 in 3.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
            }
        }
        // Unlike the defensive version, this method writes no log line before returning.
        return fruitTargetAndScore;
    }

    /// <summary>
    /// Small-lose rules for the side where the player is on the offensive, shared by smallLose,
    /// turnedLose and debacle and by the non-forced part of fault-and-pursue there. Neither the
    /// Conservative nor the default branch has a separate round-1 case: rounds 1 to 3 share one set
    /// of bands, round 4 has its own, and later rounds skip a round test and go straight to the
    /// gap. Every path, the empty-field one included, ends with a warning log of the chosen index
    /// and score.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSamllLoseDefensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        if (lastCount == 0)
        {
            // Empty field: timeout with no target; the log line at the end still runs.
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
            {
                // Publicity: 15-point picker and a scoring shot, then the roll.
                fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);

                if (RoundDataManager.gameRound <= 3)
                {
                    // Rounds 1 to 3, gap 10 or more: 10-point shots miss 4 in 5, 15-point shots
                    // always.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 9: 10-point shots miss 2 in 3, 15-point shots always.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: 10-point shots miss 1 in 3, 15-point shots 1 in 2.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else
                    {

                        // Gap below -10: 1 in 4 regardless of point value.
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 10 or more: 10-point shots miss 3 in 4, 15-point shots
                    // always.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to 9: 10-point shots miss 2 in 3, 15-point shots always.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -6: 10-point shots miss 1 in 2, 15-point shots 1 in 3.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {

                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // Gap below -10: 10-point shots miss 1 in 4, 15-point shots 1 in 2.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }

                        }
                        else
                        {

                            if (UnityEngine.Random.Range(0, 2) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                }
                else
                {
                    // Rounds after 4. Strict test, so a gap of 1 or more: 10-point shots miss 1 in
                    // 2, 15-point shots 2 in 3; a tied score goes to the next band.
                    if (RoundDataManager.otherScore > RoundDataManager.selfScore)
                    {
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {

                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to 0: 10-point shots miss 2 in 3, 15-point shots 4 in 5.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -6 uses the same odds as the band above.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else
                    {
                        // Gap below -10: 10-point shots miss 3 in 5, on draws 2, 3 or 4 of 0..4,
                        // and 15-point shots 1 in 2.
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) >= 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                }
            }//publicity
            else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
            {
                // Conservative, rounds 1 to 3, gap 15 or more: 10-point fruit preferred; 10-point
                // shots miss 3 in 4, 15-point shots 4 in 5.
                if (RoundDataManager.gameRound <= 3)
                {
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 14: misses 1 in 2 for 10 points, 3 in 4 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: misses 1 in 4 for 10 points, 1 in 2 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // Gap below -10: still the 10-point picker; misses 1 in 7 for 10 points
                        // and 1 in 4 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 7) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 5 or more: 10-point shots miss 3 in 4, 15-point shots 4 in
                    // 5.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {

                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 4: 10-point shots miss 2 in 3, 15-point shots always.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to -1: misses 1 in 2 for 10 points, 2 in 3 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -6: misses 1 in 4 for 10 points, 1 in 2 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // Gap below -10: switches to the 15-point picker; misses 1 in 7 for 10
                        // points, 1 in 3 for 15.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 7) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                }
                else if (RoundDataManager.otherScore > RoundDataManager.selfScore)
                {
                    // Rounds after 4, reached straight from the round tests: gap 1 or more.
                    // 10-point shots miss 3 in 5, on draws 2 to 4 of 0..4, and 15-point shots 1 in
                    // 2.
                    fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 5) > 1)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 2) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }

                }
                else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                {
                    // Gap -5 to 0, tie included: 10-point shots miss 3 in 4, 15-point shots
                    // always.
                    fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 4) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }

                }
                else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                {
                    // Gap -10 to -6: 10-point shots miss 2 in 3, 15-point shots always.
                    fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);

                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 3) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }
                }
                else
                {
                    // Gap below -10: 15-point picker; misses 1 in 4 for 10 points, 2 in 3 for 15.
                    fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 3) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
            }//conservative
            else
            {
                // Default character, rounds 1 to 3, gap 15 or more: 10-point fruit preferred;
                // misses 3 in 4 for 10 points, 4 in 5 for 15.
                if (RoundDataManager.gameRound <= 3)
                {
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 14: 10-point fruit preferred; misses 1 in 2 for 10 points, 3 in
                        // 4 for 15.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }


                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -1: coin-flip picker; misses 1 in 5 for 10 points, 1 in 2 for
                        // 15.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 15)
                    {
                        // Gap -15 to -11: 15-point picker; misses 1 in 8 for 10 points, 1 in 3 for
                        // 15.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 8) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // Gap below -15: back to the 10-point picker, with 1 in 9 for a 10-point
                        // shot, the lowest miss chance in this method, and 1 in 5 for a 15-point
                        // shot.
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 9) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                }
                else if (RoundDataManager.gameRound <= 4)
                {
                    // Round 4 only, gap 10 or more: the shot always misses.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 10)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        // Overwrites the score and the in-point node drawn just above, so the
                        // result carries score 0 and an out-point node whatever the fruit is
                        // worth.
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
                    {
                        // Gap 5 to 9: coin-flip picker; misses 3 in 4 for 10 points, always for
                        // 15.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        // Gap 0 to 4: misses 2 in 3 for 10 points, always for 15.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 3) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                    {
                        // Gap -5 to -1: misses 1 in 2 for 10 points, 3 in 4 for 15.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 2) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 4) > 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                    {
                        // Gap -10 to -6: 10-point shots miss on draws 3 or 4 of 0..4, so 2 in 5;
                        // 15-point shots on draws 2 to 4, so 3 in 5.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                        }
                        else
                        {
                            fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        }
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 5) > 2)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 5) > 1)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }

                    }
                    else
                    {
                        // Gap below -10: 15-point picker; misses 1 in 7 for 10 points, 1 in 3 for
                        // 15.
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                        fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                        if (fruitTargetAndScore.score == 10)
                        {
                            if (UnityEngine.Random.Range(0, 7) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                        else
                        {
                            if (UnityEngine.Random.Range(0, 3) == 0)
                            {
                                fruitTargetAndScore.score = 0;
                                fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                            }
                        }
                    }
                }
                else if (RoundDataManager.otherScore > RoundDataManager.selfScore)
                {
                    // Rounds after 4, gap 1 or more: coin-flip picker; 10-point shots miss when
                    // the draw from 0..3 is 1, so 1 in 4, and 15-point shots 1 in 2.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    }
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 4) == 1)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {

                        if (UnityEngine.Random.Range(0, 2) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }

                }
                else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5)
                {

                    // Gap -5 to 0: the shot always misses.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    }
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    // The hitScore read just above is replaced at once, and no in-point node is
                    // drawn on this path.
                    fruitTargetAndScore.score = 0;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
                else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 10)
                {

                    // Gap -10 to -6: 10-point shots miss 2 in 3, 15-point shots always.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    }
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 3) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        fruitTargetAndScore.score = 0;
                        fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                    }

                }
                else
                {

                    // Gap below -10: coin-flip picker; misses 1 in 4 for 10 points, 2 in 3 for 15.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        fruitTargetAndScore.paramIndex = GetLetterScoreFruitRandom();
                    }
                    else
                    {
                        fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    }
                    fruitTargetAndScore.score = fruitTargetControl.GetTargetObj(fruitTargetAndScore.paramIndex).GetComponent<FruitTargtet>().hitScore;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetInPointIndexRandom(fruitTargetAndScore.paramIndex);
                    if (fruitTargetAndScore.score == 10)
                    {
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 3) > 0)
                        {
                            fruitTargetAndScore.score = 0;
                            fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                        }
                    }
                }
            }
        }
        // Runs after every branch, so the empty-field case logs targetIndex=-1 with score 0 as
        // well.
        Debug.LogWarning("targetIndex=" + fruitTargetAndScore.paramIndex + ",score=" + fruitTargetAndScore.score);
        return fruitTargetAndScore;
    }


    /// <summary>
    /// Fault-and-pursue rules for the side where the player is not on the offensive, also reached
    /// through the last-fault method. With fruit left, a 1-in-4 draw forces a failed shot;
    /// otherwise GeneralOneScoreForSmallLoseOffensive decides. Overall that gives 1 in 16 timeouts,
    /// 3 in 16 forced misses and 3 in 4 shots handed on.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForFaultAndPursueOffensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        // Tests <= 0 where the other methods test == 0; for a count that starts at zero and only
        // increments, the two agree.
        if (lastCount <= 0)
        {
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            // Only a draw of 3 out of 0..3 forces a failure, so 1 time in 4.
            if (UnityEngine.Random.Range(0, 4) == 3)
            {
                // Inside the forced failure, a draw of 0 out of 0..3 makes it a timeout, so 1/4
                // times 1/4 = 1 in 16 overall.
                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    aiFaultType = AiFaultType.timeout;
                    // Unlike the empty-field timeout, a real fruit index from the 15-point picker
                    // is still returned here, while score and node are 0.
                    fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    fruitTargetAndScore.score = 0;
                    fruitTargetAndScore.hitNode = 0;
                }
                else
                {
                    // The other forced failures, 3 in 16 overall, are plain misses aimed at an
                    // out-point node of a fruit chosen with the 15-point preference.
                    fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    fruitTargetAndScore.score = 0;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
            }
            else
            {
                // Replaces the object created above; the small-lose method counts the fruit again
                // and applies its own character, round and gap rules, including its own timeout
                // marker if the field is empty.
                fruitTargetAndScore = GeneralOneScoreForSmallLoseOffensive();
            }
        }
        return fruitTargetAndScore;
    }
    /// <summary>
    /// Mirror of the method above for the side where the player is on the offensive: the same
    /// 1-in-4 forced failure, split into 1-in-16 timeouts and 3-in-16 misses, then
    /// GeneralOneScoreForSamllLoseDefensive for the rest.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForFaultAndPursueDefensive()
    {
        TargetAndScore fruitTargetAndScore = new TargetAndScore();
        int lastCount = GetLastFruitCount();
        if (lastCount <= 0)
        {
            aiFaultType = AiFaultType.timeout;
            fruitTargetAndScore.paramIndex = -1;
            fruitTargetAndScore.score = 0;
            fruitTargetAndScore.hitNode = 0;
        }
        else
        {
            if (UnityEngine.Random.Range(0, 4) == 3)
            {
                if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    aiFaultType = AiFaultType.timeout;
                    fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    fruitTargetAndScore.score = 0;
                    fruitTargetAndScore.hitNode = 0;
                }
                else
                {
                    fruitTargetAndScore.paramIndex = GetLargeScoreFruitRandom();
                    fruitTargetAndScore.score = 0;
                    fruitTargetAndScore.hitNode = fruitTargetControl.GetOutPointIndexRandom(fruitTargetAndScore.paramIndex);
                }
            }
            else
            {
                // Shots handed on here pass through GeneralOneScoreForSamllLoseDefensive, so they
                // are also written to its warning log.
                fruitTargetAndScore = GeneralOneScoreForSamllLoseDefensive();
            }
        }
        return fruitTargetAndScore;
    }


    /// <summary>
    /// Last-fault here has no rules of its own and gives the same odds as fault-and-pursue.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForLastFaultOffensive()
    {

        return GeneralOneScoreForFaultAndPursueOffensive();
    }
    /// <summary>
    /// Counterpart for the side where the player is on the offensive, forwarding to
    /// GeneralOneScoreForFaultAndPursueDefensive.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForLastFaultDefensive()
    {
        return GeneralOneScoreForFaultAndPursueDefensive();
    }

}
