/*
 * Computes each AI shot in a round-based scoring match as a TargetAndScore, steering the outcome
 * toward the result the match expects. CalAiOneShootResult resets aiFaultType, lets
 * GeneralScoreWithExpectResult pick one of sixteen planners by whether the player is on the
 * offensive and by RoundMatchBase's expectResult, then turns the planned score into a random
 * exactScore. The planners read shared static state from RoundDataManager (gameRound, selfScore,
 * otherScore) and from the RoundMatchBase singleton (character, expectResult, aiMustFailedArrow),
 * and base most draws on GetExpectAvgScore. The fault planners also clear aiMustFailedArrow once
 * its round is used. CalExtraTimeResult is a separate path that always yields an exactScore of at
 * least 10.0.
 */
using UnityEngine;

public class PeopleRoundAiStrategy : RoundAiStrategyBase
{
    public PeopleRoundAiStrategy() : base()
    { }

    /// <summary>
    /// Produces one ordinary AI shot. The planned paramIndex and score from
    /// GeneralScoreWithExpectResult are kept, and only exactScore is drawn, from a band chosen by
    /// the value aiFaultType holds after planning.
    /// </summary>
    public override TargetAndScore CalAiOneShootResult()
    {
        // The reset has to come before planning. The fault planners call GenaralFaultType inside
        // GeneralScoreWithExpectResult, and whatever fault type is left afterwards picks the
        // exactScore band below. Without the reset, the field would still hold the value left by
        // an earlier shot.
        aiFaultType = AiFaultType.none;
        TargetAndScore r = GeneralScoreWithExpectResult();
        // With no fault, the float Range is inclusive at both ends, so a planned score of 9 gives
        // an exactScore between 9.1 and 9.95: above score and below score + 1. lowScore ignores
        // the planned score and draws from 0.1 to 4. Every other fault type draws between -0.1 and
        // -2.
        if (aiFaultType == AiFaultType.none)
            r.exactScore = UnityEngine.Random.Range(r.score + 0.1f, r.score + 0.95f);
        else if (aiFaultType == AiFaultType.lowScore)
            r.exactScore = UnityEngine.Random.Range(0.1f, 4f);
        else
            r.exactScore = UnityEngine.Random.Range(-0.1f, -2f);

        return r;
    }

    /// <summary>
    /// Builds an extra-time shot from the player's recent average. The first draw depends on
    /// whether a win is expected. Only a draw above 10.2 is kept, and anything else is replaced by
    /// a fixed band chosen by expectResult, so exactScore always ends between 10.0 and the kept
    /// draw or 10.99.
    /// </summary>
    public override TargetAndScore CalExtraTimeResult()
    {
        // This is 0 when no evaluation records exist. In that case every first draw below stays
        // near zero and always falls through to the fixed bands.
        int refAvgScore = GetPlayerCurAvgScore();
        TargetAndScore r = new TargetAndScore();
        // paramIndex 0 is the default here. Only the one-in-three chance further down switches it
        // to 1 with score 12.
        r.paramIndex = 0;
        if (RoundMatchBase.GetInstance().IsExpectWin())
        {
            // Under Suppress the draw sits above the average, from avg + 0.5 to avg + 2.5. Other
            // expected wins draw from avg - 0.3 to avg + 2. Example: avg 9 under Suppress gives
            // 9.5 to 11.5, and only the part above 10.2 is kept.
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
            {
                r.exactScore = UnityEngine.Random.Range(refAvgScore + 0.5f, refAvgScore + 2.5f);
            }
            else
            {
                r.exactScore = UnityEngine.Random.Range(refAvgScore - 0.3f, refAvgScore + 2);
            }
        }
        else
        {
            // When no win is expected, the bounds are passed high end first: avg + 0.3, then avg -
            // 2. With an integer avg, this draw can exceed 10.2 only when avg is 10 or more.
            r.exactScore = UnityEngine.Random.Range(refAvgScore + 0.3f, refAvgScore - 2.0f);
        }

        // Only draws above 10.2 keep their value. Range(0, 3) yields 0, 1 or 2, so one kept draw
        // in three also sets paramIndex 1 and score 12. The other two keep paramIndex 0 with the
        // drawn exactScore.
        if (r.exactScore > 10.2f)
        {
            int v = UnityEngine.Random.Range(0, 3);
            if (v == 0)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
        }
        else
        {
            // Draws of 10.2 or less are discarded and replaced by a band keyed on expectResult:
            // Suppress gives 10.5 to 10.99, turnedWin or smallWin gives 10.3 to 10.95, and
            // anything else gives 10.0 to 10.5. These bands apply even when no win was expected.
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
            {
                r.exactScore = UnityEngine.Random.Range(10.5f, 10.99f);
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin || RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
            {
                r.exactScore = UnityEngine.Random.Range(10.3f, 10.95f);
            }
            else
            {
                r.exactScore = UnityEngine.Random.Range(10.0f, 10.5f);
            }
        }

        if (r.exactScore < 1)
        {
            r.exactScore = 1;
        }
        
        return r;
    }

    /// <summary>
    /// Fallback average for GetExpectAvgScore when the player's recent average is below 5. It takes
    /// a fresh reference from GetRefAvgScore and, when a win is expected, adds 1 unless the
    /// reference is already 10. Example: level 3 gives 8, 9 or 10; with a win expected these become
    /// 9, 10 or 10.
    /// </summary>
    protected int GetArrowAvgScoreWhenPlyerScoreZero()
    {
        // A new random draw is made on every call, so two calls during the same shot can return
        // different values.
        int arrowAvgScore = GetRefAvgScore();

        if (RoundMatchBase.GetInstance().IsExpectWin())
        {
            // This keeps the bonus from lifting 10 to 11. GetRefAvgScore never returns more than
            // 10, so this method's result is always between 6 and 10.
            if (arrowAvgScore >= 10)
            {
                return arrowAvgScore;
            }
            else
            {
                return arrowAvgScore + 1;
            }
        }
        else
        {
            return arrowAvgScore;
        }

    }

    /// <summary>
    /// Reference average by game level from GetCurGameLev. Integer Range excludes its upper bound,
    /// so levels 1 and 2 give 6 to 9, level 3 gives 8 to 10, and level 4 gives 9 or 10.
    /// </summary>
    public override int GetRefAvgScore()
    {
        if (RoundMatchBase.GetInstance().GetCurGameLev() == 1 || RoundMatchBase.GetInstance().GetCurGameLev() == 2)
        {
            return UnityEngine.Random.Range(6, 10);
        }
        else if (RoundMatchBase.GetInstance().GetCurGameLev() == 3)
        {
            return UnityEngine.Random.Range(8, 11);
        }
        else if (RoundMatchBase.GetInstance().GetCurGameLev() == 4)
        {
            return UnityEngine.Random.Range(9, 11);
        }
        else
        {
            // Any level value not matched above, including levels past 4 and zero or negative
            // values, shares the level-4 range of 9 or 10.
            return UnityEngine.Random.Range(9, 11);
        }
    }

    /// <summary>
    /// Plans the AI offensive shot when a small win is expected. It branches on character
    /// (Publicity, Conservative or any other), then on gameRound, then on how far otherScore leads
    /// selfScore. Every result is paramIndex 1 with score 12 or 3, or paramIndex 0 with a score of
    /// at most 10; any paramIndex 0 draw above 10 is promoted to paramIndex 1 / 12.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSmallWinOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin
    {
        // avgScore from GetExpectAvgScore is never below 5, because player averages under 5 are
        // replaced by a fallback of 6 to 10. Ranges built on avgScore - 1 below therefore start at
        // 4 or more.
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
        {
            // Publicity, round 1: Range(0, 100) gives 0 to 99. That makes 75 shots in 100
            // paramIndex 1 / 12, and the other 25 paramIndex 0 with 8, 9 or 10.
            if (RoundDataManager.gameRound == 1)
            {
                int val = UnityEngine.Random.Range(0, 100);
                if (val < 75)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(8, 11);
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Rounds 2 to 4 with otherScore at least 7 ahead. Inside val < 75, values below 40
                // give 12 and values 40 to 74 give 3. The split is 40% score 12, 35% score 3, and
                // 25% paramIndex 0 with 9 or 10.
                if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 7))
                {
                    int val = UnityEngine.Random.Range(0, 100);
                    if (val < 75)
                    {
                        r.paramIndex = 1;
                        if (val < 40)
                        {
                            r.score = 12;
                        }
                        else if (val < 75)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(9, 11);
                    }
                }
                else if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 2))
                {
                    // otherScore ahead by 2 to 6: target is avgScore - 1 to avgScore + 1. A target
                    // above 10 becomes a coin flip between paramIndex 1 / 12 and paramIndex 0 /
                    // 10; otherwise target is used as is. Example: avgScore 10 draws 9, 10 or 11,
                    // and only 11 reaches the coin flip.
                    target = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
                    if (target > 10)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            r.paramIndex = 1;
                            r.score = 12;
                        }
                        else
                        {
                            r.paramIndex = 0;
                            r.score = 10;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = target;
                    }

                }
                else
                {
                    // A smaller gap, including selfScore being ahead, always plans paramIndex 1 /
                    // 12.
                    r.paramIndex = 1;
                    r.score = 12;
                }
            }
            else
            {
                // Round 5 on, with otherScore more than 2 ahead: val is 12 minus the gap, raised
                // to at least avgScore. Range(val, 12) then draws val to 11, and an 11 is promoted
                // to 12. Example: gap 5 and avgScore 8 give val 7, raised to 8, so draws are 8 to
                // 11 and 11 becomes paramIndex 1 / 12.
                if (RoundDataManager.otherScore > (RoundDataManager.selfScore + 2))
                {
                    r.paramIndex = 0;
                    int val = 12 - (RoundDataManager.otherScore - RoundDataManager.selfScore);
                    if (val < avgScore)
                    {
                        val = avgScore;
                    }
                    else if (val > 12)
                    {
                        val = 12;
                    }

                    r.score = UnityEngine.Random.Range(val, 12);

                    if (r.score > 10)
                    {
                        r.paramIndex = 1;
                        r.score = 12;
                    }
                }
                else
                {
                    // A gap of 2 or less, or selfScore leading, plans paramIndex 1 / 12.
                    r.paramIndex = 1;
                    r.score = 12;
                }
            }
        }
        else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
        {
            // Conservative opens round 1 with paramIndex 0 and 9 or 10, never with a fixed 12.
            if (RoundDataManager.gameRound == 1)
            {
                r.paramIndex = 0;
                r.score = UnityEngine.Random.Range(9, 11);
            }
            else if (RoundDataManager.gameRound <= 3)
            {
                // Rounds 2 to 3, otherScore 10 or more ahead: val < 50 selects paramIndex 1, with
                // 0 to 39 giving 12 and 40 to 49 giving 3. The other half plans avgScore - 1 or
                // avgScore, capped at 10. Overall: 40% score 12, 10% score 3, 50% near average.
                if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 10))
                {
                    int val = UnityEngine.Random.Range(0, 100);
                    if (val < 50)
                    {
                        r.paramIndex = 1;
                        if (val < 40)
                        {
                            r.score = 12;
                        }
                        else if (val < 75)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (RoundDataManager.otherScore >= (RoundDataManager.selfScore - 2))
                {
                    // otherScore anywhere from 2 behind to 9 ahead: a near-average shot of
                    // avgScore - 1 or avgScore, capped at 10.
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    // selfScore more than 2 ahead of otherScore plans paramIndex 1 / 12.
                    r.paramIndex = 1;
                    r.score = 12;
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 12))
                {
                    // Round 4 uses the same 40 / 10 / 50 split as rounds 2 to 3, but only from a
                    // gap of 12.
                    int val = UnityEngine.Random.Range(0, 100);
                    if (val < 50)
                    {
                        r.paramIndex = 1;
                        if (val < 40)
                        {
                            r.score = 12;
                        }
                        else if (val < 75)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    // val is 11 minus the gap, raised to avgScore and capped at 12; Range(val - 1,
                    // val + 3) draws val - 1 to val + 2, and anything over 10 is promoted.
                    // Example: gap 3 with avgScore 7 gives val 8 and draws 7 to 10. selfScore
                    // leading by 2 gives 13, capped to 12, so draws 11 to 14 are all promoted.
                    int val = 11 - (RoundDataManager.otherScore - RoundDataManager.selfScore);
                    if (val < avgScore)
                    {
                        val = avgScore;
                    }
                    else if (val > 12)
                    {
                        val = 12;
                    }
                    r.score = UnityEngine.Random.Range(val - 1, val + 3);
                    if (r.score > 10)
                    {
                        r.paramIndex = 1;
                        r.score = 12;
                    }
                }
            }
            else
            {
                // From round 5, a gap of 12 or more keeps the same 40 / 10 / 50 split.
                if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 12))
                {
                    int val = UnityEngine.Random.Range(0, 100);
                    if (val < 50)
                    {
                        r.paramIndex = 1;
                        if (val < 40)
                        {
                            r.score = 12;
                        }
                        else if (val < 75)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    // val is 12 minus the gap, kept between avgScore and 12; Range(val, val + 4)
                    // draws val to val + 3, and anything over 10 is promoted. Example: gap 4 with
                    // avgScore 8 gives val 8 and draws 8 to 11, and only 11 becomes paramIndex 1 /
                    // 12.
                    int val = 12 - (RoundDataManager.otherScore - RoundDataManager.selfScore);
                    if (val < avgScore)
                    {
                        val = avgScore;
                    }
                    else if (val > 12)
                    {
                        val = 12;
                    }
                    r.score = UnityEngine.Random.Range(val, val + 4);
                    if (r.score > 10)
                    {
                        r.paramIndex = 1;
                        r.score = 12;
                    }
                }
            }

        }
        else
        {
            // Any character other than Publicity or Conservative, round 1: 20% paramIndex 1 / 12,
            // and 80% paramIndex 0 with 9 or 10.
            if (RoundDataManager.gameRound == 1)
            {
                int val = UnityEngine.Random.Range(0, 100);
                if (val < 20)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(9, 11);
                }
            }
            else if (RoundDataManager.gameRound <= 3)
            {
                // Rounds 2 to 3 with otherScore at least 8 ahead: the same 40% / 35% / 25% split
                // as the Publicity branch.
                if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 8))
                {
                    int val = UnityEngine.Random.Range(0, 100);
                    if (val < 75)
                    {
                        r.paramIndex = 1;
                        if (val < 40)
                        {
                            r.score = 12;
                        }
                        else if (val < 75)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(9, 11);
                    }
                }
                else if (RoundDataManager.otherScore >= (RoundDataManager.selfScore + 2))
                {
                    // Gap 2 to 7: target is avgScore - 1 to avgScore + 1. A target above 10
                    // becomes a coin flip between paramIndex 1 / 12 and paramIndex 0 / 10.
                    target = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
                    if (target > 10)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            r.paramIndex = 1;
                            r.score = 12;
                        }
                        else
                        {
                            r.paramIndex = 0;
                            r.score = 10;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = target;
                    }

                }
                else
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
            }
            else
            {
                // Round 4 on, gap above 2: val is 12 minus the gap, raised to avgScore. Range(val,
                // val + 3) draws val to val + 2, and anything over 10 is promoted. Example: gap 4
                // with avgScore 9 gives val 9 and draws 9, 10 or 11.
                if (RoundDataManager.otherScore > (RoundDataManager.selfScore + 2))
                {
                    r.paramIndex = 0;
                    int val = 12 - (RoundDataManager.otherScore - RoundDataManager.selfScore);
                    if (val < avgScore)
                    {
                        val = avgScore;
                    }
                    else if (val > 12)
                    {
                        val = 12;
                    }
                    r.score = UnityEngine.Random.Range(val, val + 3);
                    if (r.score > 10)
                    {
                        r.paramIndex = 1;
                        r.score = 12;
                    }
                }
                else
                {

                    // A gap of 0 to 2 is a coin flip between paramIndex 1 / 12 and paramIndex 0 /
                    // 10. selfScore leading always plans 12.
                    if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            r.paramIndex = 1;
                            r.score = 12;
                        }
                        else
                        {
                            r.paramIndex = 0;
                            r.score = 10;
                        }
                    }
                    else
                    {
                        r.paramIndex = 1;
                        r.score = 12;
                    }
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the small-win shot while the player is on the offensive. Each character maps bands of
    /// the selfScore lead to a shot, with separate tables for early and late rounds. The low-lead
    /// branches use nested coin flips that give 12, 3 and 1 with chances one half, one quarter and
    /// one quarter.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSamllWinDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();
        // target is the lead of selfScore over otherScore, negative when behind. It is computed
        // once, and every branch below compares this lead rather than a planned score. Example:
        // selfScore 30 and otherScore 22 give 8.
        target = RoundDataManager.selfScore - RoundDataManager.otherScore;

        if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
        {
            if (RoundDataManager.gameRound <= 4)
            {

                // Publicity, rounds up to 4: a lead of 10 or more plans 12; a lead of 8 or 9 plans
                // 7 to 10; a lead of 3 to 7 plans avgScore - 1 or avgScore, capped at 10. A lead
                // of 2 or less, or any deficit, goes to the paramIndex 1 coin flips.
                if (target >= 10)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 7)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(7, 11);
                }
                else if (target > 2)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    // The second Range(0, 2) is drawn only when the first one misses. The chances
                    // are therefore 1/2 for 12, 1/4 for 3 and 1/4 for 1.
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 12;
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
            else
            {
                // Later rounds: a lead of 10 or more plans 12. A lead of 8 or 9 draws from the
                // lead up to 10, so a lead of 8 gives 8, 9 or 10. Smaller leads and deficits plan
                // 8 to 10 with paramIndex 0.
                if (target >= 10)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target >= 8)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(target, 11);
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(8, 11);
                }
            }
        }
        else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
        {
            // Conservative, rounds up to 3: a lead above 12 plans 12; 9 to 12 plans 8 to 10;
            // exactly 8 draws 7 to 10; 2 to 7 plans near average. A lead of 1 or less goes to the
            // 12 / 3 / 1 coin flips.
            if (RoundDataManager.gameRound <= 3)
            {
                if (target > 12)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target >= 9)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(8, 11);
                }
                else if (target > 7)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(target - 1, 11);
                }
                else if (target > 1)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;

                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 12;
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }

                }
            }
            else
            {
                // Round 4 on: a lead above 10 plans 12. A lead of 7 to 10 draws from the lead to
                // 10, so a lead of 10 gives exactly 10. Anything lower plans avgScore - 1 or
                // avgScore, capped at 10.
                if (target > 10)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target >= 7)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(target, 11);
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
            }
        }
        else
        {
            // Other characters, rounds up to 3: a lead of 9 or more draws lead - 3 to lead + 2,
            // and anything over 10 is promoted. Example: a lead of 9 gives 6 to 11, with 11
            // becoming paramIndex 1 / 12. From a lead of 14, every draw is promoted.
            if (RoundDataManager.gameRound <= 3)
            {
                if (target >= 9)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(target - 3, target + 3);
                    if (r.score > 10)
                    {
                        r.paramIndex = 1;
                        r.score = 12;
                    }
                }
                else if (target >= 3)
                {
                    // A lead of 3 to 8 plans near average. A lead under 3, or a deficit, goes to
                    // the 12 / 3 / 1 coin flips.
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;

                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 12;
                    }
                    else if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
            else
            {
                // From round 4, the lead bands are the same as in the Conservative late-round
                // branch.
                if (target > 10)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target >= 7)
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(target, 11);
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 1, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the AI offensive shot when a turnaround win is expected; the rules are the same for
    /// every character. From round 2, target is selfScore + avgScore - otherScore plus an offset
    /// that grows with the round. Above 10, target becomes paramIndex 1 / 12; from 7 to 10 it is
    /// used directly.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForTurnWinOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin
    {
        int avgScore = GetExpectAvgScore();

        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundDataManager.gameRound == 1)
        {
            // Round 1 plans exactly avgScore with paramIndex 0, with no random offset.
            r.paramIndex = 0;
            r.score = avgScore;
        }
        else if (RoundDataManager.gameRound == 2)
        {
            // Round 2 offset is Range(-3, 1), which is -3 to 0. Example: selfScore 10, otherScore
            // 8 and avgScore 8 give 7 to 10, all used directly. A target of 4 to 6 falls back to
            // avgScore, and 3 or less plans paramIndex 1 / 3.
            target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 1);

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else if (target > 6)
            {
                r.paramIndex = 0;
                r.score = target;
            }
            else if (target > 3)
            {
                r.paramIndex = 0;
                r.score = avgScore;
            }
            else
            {
                r.paramIndex = 1;
                r.score = 3;
            }
        }
        else if (RoundDataManager.gameRound <= 4)
        {
            // Rounds 3 to 4 raise the offset with the round: Range(gameRound - 2, gameRound + 2)
            // is 1 to 4 in round 3 and 2 to 5 in round 4. A target of 6 or less falls back to
            // avgScore, capped at 10.
            target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(RoundDataManager.gameRound - 2, RoundDataManager.gameRound + 2);

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else if (target > 6)
            {
                r.paramIndex = 0;
                r.score = target;
            }
            else
            {
                r.paramIndex = 0;
                r.score = avgScore;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }
        else
        {
            // Later rounds add 2 to 4 and use the same thresholds as rounds 3 to 4.
            target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(2, 5);

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else if (target > 6)
            {
                r.paramIndex = 0;
                r.score = target;
            }
            else
            {
                r.paramIndex = 0;
                r.score = avgScore;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the turnaround-win shot while the player is on the offensive. Here target leaves out
    /// avgScore: it is the lead of selfScore over otherScore plus an offset that moves upward from
    /// early to late rounds.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForTurnWinDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin
    {
        int avgScore = GetExpectAvgScore();

        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundDataManager.gameRound <= 2)
        {
            // Rounds up to 2 subtract 1 to 3 from the lead. A result of 6 or less plans paramIndex
            // 1 with 3 or 1 on a coin flip. Example: a lead of 9 gives 6, 7 or 8, so one draw in
            // three takes the coin flip.
            target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 0);

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else if (target > 6)
            {
                r.paramIndex = 0;
                r.score = target;
            }
            else
            {
                r.paramIndex = 1;
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    r.score = 3;
                }
                else
                {
                    r.score = 1;
                }
            }
        }
        else if (RoundDataManager.gameRound <= 4)
        {
            // Rounds 3 to 4 add 0 to 2. A low result plans avgScore or avgScore + 1, capped at 10,
            // instead of the coin flip.
            target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(0, 3);

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else if (target > 6)
            {
                r.paramIndex = 0;
                r.score = target;
            }
            else
            {
                r.paramIndex = 0;
                r.score = avgScore + UnityEngine.Random.Range(0, 2);
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }
        else
        {
            // Later rounds add 1 to 4. A lead of 6 or more therefore always lands above 6 and is
            // planned directly, or as 12 once it passes 10.
            target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(1, 5);

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else if (target > 6)
            {
                r.paramIndex = 0;
                r.score = target;
            }
            else
            {
                r.paramIndex = 0;
                r.score = avgScore + UnityEngine.Random.Range(0, 2);
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the AI offensive shot when Suppress is expected; the rules are the same for every
    /// character. From round 2, the starting target is selfScore + 13 - otherScore. A target that
    /// is too small is redrawn upward and floored at 8, and anything over 10 becomes paramIndex 1 /
    /// 12.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSuppressOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;

        TargetAndScore r = new TargetAndScore();

        if (RoundDataManager.gameRound == 1)
        {
            // Round 1 is a coin flip between paramIndex 1 / 12 and paramIndex 0 / 10.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else
            {
                r.paramIndex = 0;
                r.score = 10;
            }
        }
        else if (RoundDataManager.gameRound <= 4)
        {
            // Rounds 2 to 4: a target under 10 is redrawn from itself up to 11, then raised to at
            // least 8. Example: selfScore 20 and otherScore 28 give 5, redrawn to 5 to 11; 5 to 7
            // become 8, 10 stays paramIndex 0 / 10, and 11 becomes 12. A target of 10 or more is
            // kept.
            target = RoundDataManager.selfScore + 13 - RoundDataManager.otherScore;
            if (target < 10)
            {
                target = UnityEngine.Random.Range(target, 12);
                if (target < 8)
                {
                    target = 8;
                }
            }

            if (target > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
            }
        }
        else
        {
            int need = RoundDataManager.selfScore + 13 - RoundDataManager.otherScore;
            // A need above 10 goes straight to 12. The shared check below then sets paramIndex 1
            // for it.
            if (need > 10)
            {
                r.score = 12;
            }
            else
            {
                // When need is 10 or less, this draws need to 11, raised to at least 8 as in the
                // earlier rounds (a lead past 13 would otherwise plan a negative shot). Draws of 11
                // are turned into paramIndex 1 / 12 below.
                r.score = UnityEngine.Random.Range(need, 12);
                if (r.score < 8)
                {
                    r.score = 8;
                }
            }


            // Both branches meet here, so paramIndex is set in one place. Scores of 11 or 12
            // become paramIndex 1 / 12, and scores from 8 to 10 stay paramIndex 0.
            if (r.score > 10)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else
            {
                r.paramIndex = 0;
            }
        }
        return r;
    }

    /// <summary>
    /// Plans the Suppress shot while the player is on the offensive. It draws a shot of avgScore to
    /// avgScore + 2. When that shot is higher than val, it is pulled down toward val = selfScore +
    /// 2 - otherScore.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSuppressDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        target = UnityEngine.Random.Range(avgScore, avgScore + 3);

        // Example: avgScore 9 may draw target 10. With selfScore 15 and otherScore 10, val is 7,
        // so target is redrawn from 7 to 9, and a 7 is raised to 8. When val is at least target,
        // the first draw stands.
        int val = RoundDataManager.selfScore + 2 - RoundDataManager.otherScore;
        if (target > val)
        {
            target = UnityEngine.Random.Range(val, target);
            // The floor of 8 can lift a redraw above the first draw when avgScore is low. Example:
            // avgScore 5, target 6 and val 3 redraw 3 to 5, and all of those are lifted to 8.
            if (target < 8)
            {
                target = 8;
            }
        }

        // Any target above 10, from either draw, becomes paramIndex 1 / 12. Everything else keeps
        // paramIndex 0 with the target as the score.
        if (target > 10)
        {
            r.paramIndex = 1;
            r.score = 12;
        }
        else
        {
            r.paramIndex = 0;
            r.score = target;
        }

        return r;
    }

    /// <summary>
    /// Plans the AI offensive shot when a small loss is expected. In rounds 2 to 4, target is
    /// selfScore + avgScore - otherScore plus a small offset. From round 5, the branches key on the
    /// lead of selfScore over otherScore directly. paramIndex 1 results here include score 0 as
    /// well as 12, 3 and 1.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSmallLoseOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Publicity, round 1: draws avgScore - 2 to avgScore + 3. Above 10 it plans
                // paramIndex 1, with 12 one time in three and the rest split evenly between 3 and
                // 1. Example: avgScore 9 draws 7 to 12, and 11 or 12 take that split.
                target = UnityEngine.Random.Range(avgScore - 2, avgScore + 4);
                if (target > 10)
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int val = UnityEngine.Random.Range(0, 2);
                        if (val == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = target;
                }
            }
            else if (RoundDataManager.gameRound <= 3)
            {
                // Rounds 2 to 3 add -3 to 2. Above 11 plans 12; 6 to 11 is used with a cap of 10;
                // 5 or less uses the same 12 / 3 / 1 split as round 1.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 3);

                if (target > 11)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int val = UnityEngine.Random.Range(0, 2);
                        if (val == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Round 4 adds -3 to 1. A low target plans only 3 or 1 on a coin flip, with no
                // chance of 12.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 2);

                if (target > 11)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;
                    int val = UnityEngine.Random.Range(0, 2);
                    if (val == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
            else
            {
                // From round 5, a lead above 2 plans paramIndex 1: 12 one time in three, otherwise
                // 3, 1 or 0 evenly. Each of those three has a chance of 2 in 9.
                if ((RoundDataManager.selfScore - RoundDataManager.otherScore) > 2)
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else if (j == 1)
                        {
                            r.score = 1;
                        }
                        else
                        {
                            r.score = 0;
                        }
                    }
                }
                else if ((RoundDataManager.selfScore - RoundDataManager.otherScore) >= 0)
                {
                    // A lead of 0 to 2: Range(0, 4) gives four equal outcomes, so 3 and 1 each
                    // come up one time in four and 0 two times in four.
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 4);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
                else if ((RoundDataManager.selfScore - RoundDataManager.otherScore) > -5)
                {
                    // Behind by 1 to 4: the lead plus avgScore minus 1 to 3, capped at 10, and any
                    // result under 5 reverts to avgScore. Example: behind by 2 with avgScore 8
                    // gives 3, 4 or 5. 3 and 4 become 8, so the shot is 5 one time in three and 8
                    // otherwise.
                    r.paramIndex = 0;
                    r.score = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 0);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                    if (r.score < 5)
                    {
                        r.score = avgScore;
                    }
                }
                else
                {
                    // Behind by 5 or more: avgScore - 2 to avgScore, with paramIndex 0.
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
            }
        }
        else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Conservative round 1 never plans paramIndex 1. It draws avgScore - 2 to avgScore
                // + 2, and any draw above 10 becomes 10.
                target = UnityEngine.Random.Range(avgScore - 2, avgScore + 3);
                if (target > 10)
                {
                    r.paramIndex = 0;
                    r.score = 10;
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score < 0)
                    {
                        r.score = avgScore;
                    }
                }
            }
            else if (RoundDataManager.gameRound <= 3)
            {
                // Rounds 2 to 3: above 12 plans 12; 6 to 12 is capped at 10; 5 or less plans
                // avgScore - 2 to avgScore + 1 rather than a fixed low score.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 3);

                if (target > 12)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 2);
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Round 4 narrows the offset to -3 to 1 and keeps the same thresholds.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 2);

                if (target > 12)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 2);
                }
            }
            else
            {
                // From round 5, a lead of 2 or more plans paramIndex 1 with the 12-then-3/1/0
                // split. A lead of 0 or 1 plans avgScore - 2 to avgScore.
                if ((RoundDataManager.selfScore - RoundDataManager.otherScore) >= 2)
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else if (j == 1)
                        {
                            r.score = 1;
                        }
                        else
                        {
                            r.score = 0;
                        }
                    }
                }
                else if ((RoundDataManager.selfScore - RoundDataManager.otherScore) >= 0)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
                else if ((RoundDataManager.selfScore - RoundDataManager.otherScore) > -5)
                {
                    // Being behind by 1 to 4, or by 5 or more, is handled exactly as in the
                    // Publicity branch.
                    r.paramIndex = 0;
                    r.score = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 0);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                    if (r.score < 5)
                    {
                        r.score = avgScore;
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
            }
        }
        else
        {
            // Other characters, round 1: draws avgScore - 2 to avgScore + 2. Only 12 or more
            // becomes paramIndex 1 / 12, and 11 is capped to 10. Example: avgScore 10 draws 8 to
            // 12 and plans 12 one time in five.
            if (RoundDataManager.gameRound == 1)
            {
                target = UnityEngine.Random.Range(avgScore - 2, avgScore + 3);
                if (target > (10 + 1))
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Rounds 2 to 4: offset -3 to 2. Above 11 plans 12; 6 to 11 is capped at 10; 5 or
                // less plans 3 or 1 on a coin flip.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 3);

                if (target > (10 + 1))
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 2);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
            else
            {
                // From round 5, a lead above 2 plays near average rather than a fixed low score. A
                // lead of 0 to 2 uses the 12-then-3/1/0 split only when avgScore is 9 or more, and
                // otherwise plays avgScore - 2 to avgScore.
                if ((RoundDataManager.selfScore - RoundDataManager.otherScore) > 2)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
                else if ((RoundDataManager.selfScore - RoundDataManager.otherScore) >= 0)
                {
                    if (avgScore >= 9)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 3) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {

                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                    }
                }
                else if ((RoundDataManager.selfScore - RoundDataManager.otherScore) > -5)
                {
                    // Being behind by 1 to 4, or by 5 or more, follows the same rules as for the
                    // other two characters.
                    r.paramIndex = 0;
                    r.score = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 0);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                    if (r.score < 5)
                    {
                        r.score = avgScore;
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the small-loss shot while the player is on the offensive. target is selfScore minus
    /// otherScore, with a random offset through round 4 and no offset from round 5 on. A low target
    /// usually leads to paramIndex 1 with 3, 1 or 0.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForSamllLoseDefensive()//  RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
        {
            if (RoundDataManager.gameRound <= 3)
            {
                // Publicity, rounds up to 3: offset -2 to 2. Above 10 plans 12; 6 to 10 is used
                // directly; 5 or less plans paramIndex 1 with 3, 1 or 0, each equally likely.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-2, 3);

                if (target > 10)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
            }
            else if (RoundDataManager.gameRound == 4)
            {
                // Round 4 only: offset -3 to 0; 12 only above 11; 6 to 11 capped at 10. Because
                // this test is == 4, rounds 5 and later go to the else branch.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 1);

                if (target > 11)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
            }
            else
            {
                // Round 5 on, raw lead: above 12 is a coin flip between a near-average shot capped
                // at 10 and paramIndex 1 with 12, 3 or 1 equally. A lead of 10 to 12 plans 3 or 1.
                // A lead of 6 to 9 plans the lead or one less. 5 or less, or a deficit, plans 3 or
                // 1.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore;

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 0;
                        r.score = avgScore + UnityEngine.Random.Range(-1, 2);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                    else
                    {
                        r.paramIndex = 1;
                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 12;
                        }
                        else if (j == 1)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }

                }
                else if (target >= 10)
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 2);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target + UnityEngine.Random.Range(-1, 1);
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 2);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
        }
        else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
        {


            // Conservative, rounds up to 3: offset -3 to 3. Above 12 plans 12; 6 to 12 is capped
            // at 10; 2 to 5 plays avgScore - 2 to avgScore; 1 or less plans 3, 1 or 0 equally.
            if (RoundDataManager.gameRound <= 3)
            {
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 4);


                if (target > 12)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else if (target > 1)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Round 4: offset -3 to 1. A target of 5 or less plays avgScore - 2 or avgScore -
                // 1.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 2);


                if (target > 12)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 0);
                }
            }
            else
            {
                // Round 5 on, raw lead: above 12 plays avgScore - 2 to avgScore + 1, capped at 10.
                // 11 to 12 plans 3, 1 or 0. 7 to 10 plays avgScore - 2 or avgScore - 1. 6 or less
                // plays avgScore - 2 to avgScore.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore;

                if (target > 12)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 2);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else if (target > 10)
                {

                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 0);
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
            }
        }
        else
        {
            if (RoundDataManager.gameRound <= 3)
            {
                // Other characters, rounds up to 3: this is the widest offset, -4 to 3. A target
                // of 4 to 5 plays near average, and 3 or less plans 3, 1 or 0.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-4, 4);

                if (target > 11)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else if (target > 3)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Round 4 keeps the same bands with an offset of -3 to 1.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 2);

                if (target > 11)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else if (target > 3)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
                else
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
            }
            else
            {
                // Round 5 on, raw lead: above 12 is a coin flip between a near-average shot capped
                // at 10 and paramIndex 1 with 12, 3 or 1. A lead of 11 or 12 plans 3, 1 or 0.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore;

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 0;
                        r.score = avgScore + UnityEngine.Random.Range(-2, 2);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                    else
                    {
                        r.paramIndex = 1;
                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 12;
                        }
                        else if (j == 1)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }

                }
                else if (target > 10)
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
                else if (target == 10)
                {
                    // A lead of exactly 10 splits evenly between the 3 / 1 / 0 low shots and
                    // paramIndex 0 with 8 or 9, which is the lead minus 1 or 2.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;

                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else if (j == 1)
                        {
                            r.score = 1;
                        }
                        else
                        {
                            r.score = 0;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = target + UnityEngine.Random.Range(-2, 0);
                    }
                }
                else if (target > 6)
                {
                    // A lead of 7 to 9 plays the lead minus 1 or 2; for example, 8 gives 6 or 7. 6
                    // or less plays avgScore - 2 to avgScore.
                    r.paramIndex = 0;
                    r.score = target + UnityEngine.Random.Range(-2, 0);
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 1);
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the AI offensive shot when expectResult is debacle. Many branches use a mix: a coin
    /// flip between paramIndex 1 (12 one time in four, otherwise 3, 1 or 0 equally) and paramIndex
    /// 0 with avgScore - 2 to avgScore, capped at 10. In that mix, 12, 3, 1 and 0 each come up one
    /// time in eight, and the near-average shot half the time.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForDebacleOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Publicity round 1 uses the mix directly.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 4) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else if (j == 1)
                        {
                            r.score = 1;
                        }
                        else
                        {
                            r.score = 0;
                        }
                    }
                }
                else
                {
                    r.paramIndex = 0;
                    r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Rounds 2 to 4: target is selfScore + avgScore - otherScore minus 1 to 6. Above
                // 15 plans 12; 12 to 15 uses the mix; 7 to 11 is capped at 10; 6 or less plans 3
                // or 1. Example: selfScore 20, otherScore 14 and avgScore 9 give 9 to 14, so draws
                // of 12 to 14 take the mix.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, 0);

                if (target > 15)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 11)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    r.paramIndex = 1;

                    int j = UnityEngine.Random.Range(0, 2);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
            else
            {
                // Later rounds subtract only 1 to 3. The mix starts above 10 instead of above 11,
                // and a target of 6 to 10 is used as is.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 0);

                if (target > 15)
                {
                    r.paramIndex = 1;
                    r.score = 12;
                }
                else if (target > 10)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 5)
                {
                    r.paramIndex = 0;
                    r.score = target;
                }
                else
                {
                    r.paramIndex = 1;

                    int j = UnityEngine.Random.Range(0, 2);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else
                    {
                        r.score = 1;
                    }
                }
            }
        }
        else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Conservative round 1 plays avgScore - 2 to avgScore, capped at 10.
                r.paramIndex = 0;
                r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Rounds 2 to 4 subtract 1 to 6. Above 12 uses the mix; 7 to 12 is capped at 10; 6
                // or less is a coin flip between 3 or 1 and a near-average shot.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, 0);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;

                        int j = UnityEngine.Random.Range(0, 2);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {

                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }   
                }
            }
            else
            {

                // Later rounds use the same offset. 7 to 12 is used as is, and 6 or less uses the
                // full mix, including the chance of 12.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, 0);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }

        }
        else
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Other characters follow the Conservative rules in round 1 and in rounds 2 to 4.
                r.paramIndex = 0;
                r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, 0);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        int j = UnityEngine.Random.Range(0, 2);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
            else
            {
                // Later rounds subtract 3 to 6 instead of 1 to 6, because Range(-6, -2) excludes
                // -2. The bands match the Conservative late-round branch.
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, -2);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
        }

        return r;

    }

    /// <summary>
    /// Plans the debacle shot while the player is on the offensive. Publicity keys on the raw lead
    /// of selfScore over otherScore. Conservative adds a -6 to -1 offset to that lead. Other
    /// characters use selfScore + avgScore - otherScore, with an offset that slides lower each
    /// round.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForDebacleDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
        {
            if (RoundDataManager.gameRound <= 4)
            {
                // Publicity, rounds up to 4: a lead above 11 plans paramIndex 1, with 12 one time
                // in three and otherwise 3 or 1. A lead of 5 to 11 plays avgScore - 2 or avgScore
                // - 1.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore;

                if (target > 11)
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int j = UnityEngine.Random.Range(0, 2);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                }
                else if (target > 4)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 0);
                }
                else
                {
                    // A lead of 4 or less: half the time it is paramIndex 1 with 12 one time in
                    // four, otherwise 3, 1 or 0. The other half flips again between that same
                    // paramIndex 1 outcome and avgScore - 2 or avgScore - 1. So paramIndex 1 comes
                    // up three times in four.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            r.paramIndex = 1;
                            if (UnityEngine.Random.Range(0, 4) == 0)
                            {
                                r.score = 12;
                            }
                            else
                            {
                                int j = UnityEngine.Random.Range(0, 3);
                                if (j == 0)
                                {
                                    r.score = 3;
                                }
                                else if (j == 1)
                                {
                                    r.score = 1;
                                }
                                else
                                {
                                    r.score = 0;
                                }
                            }
                        }
                        else
                        {
                            r.paramIndex = 0;
                            r.score = avgScore + UnityEngine.Random.Range(-2, 0);
                        }
                    }
                }
            }
            else
            {
                // Publicity, round 5 on: above 11 plans 12 half the time, otherwise 3, 1 or 0. 10
                // to 11 plans only 3, 1 or 0. 5 to 9 plays avgScore - 2 or avgScore - 1. 4 or less
                // is a coin flip between the paramIndex 1 outcome and that shot.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore;

                if (target > 11)
                {
                    r.paramIndex = 1;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.score = 12;
                    }
                    else
                    {
                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else if (j == 1)
                        {
                            r.score = 1;
                        }
                        else
                        {
                            r.score = 0;
                        }
                    }
                }
                else if (target > 9)
                {
                    r.paramIndex = 1;
                    int j = UnityEngine.Random.Range(0, 3);
                    if (j == 0)
                    {
                        r.score = 3;
                    }
                    else if (j == 1)
                    {
                        r.score = 1;
                    }
                    else
                    {
                        r.score = 0;
                    }
                }
                else if (target > 4)
                {
                    r.paramIndex = 0;
                    r.score = avgScore + UnityEngine.Random.Range(-2, 0);
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = avgScore + UnityEngine.Random.Range(-2, 0);
                    }
                }
            }
        }
        else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Conservative round 1 plays avgScore - 2 to avgScore, capped at 10.
                r.paramIndex = 0;
                r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // Rounds 2 to 4: the lead minus 1 to 6, without avgScore. Above 12 is a coin flip
                // between paramIndex 1 (12 one time in four, otherwise 3, 1 or 0) and near
                // average. 7 to 12 is capped at 10. 6 or less is a coin flip between 3 or 1 and
                // near average. Example: a lead of 10 gives 4 to 9.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, 0);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        int j = UnityEngine.Random.Range(0, 2);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
            else
            {
                // Round 5 on: the mixed band starts only above 14, and there paramIndex 1 gives 12
                // half the time.
                target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6, 0);

                if (target > 14)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
        }
        else
        {
            if (RoundDataManager.gameRound == 1)
            {
                // Other characters, round 1: avgScore - 2 to avgScore, capped at 10.
                r.paramIndex = 0;
                r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                // k = 2 - gameRound shifts the offset down each round. Range(-6 + k, k) is -6 to
                // -1 in round 2, -7 to -2 in round 3, and -8 to -3 in round 4.
                int k = 2 - RoundDataManager.gameRound;
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6 + k, k);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        // In this band, paramIndex 1 gives 12 one time in three rather than one in
                        // four.
                        if (UnityEngine.Random.Range(0, 3) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        // The near-average shot in this band is lower: avgScore - 3 to avgScore -
                        // 1.
                        r.score = UnityEngine.Random.Range(avgScore - 3, avgScore);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                    if (r.score > 10)
                    {
                        r.score = 10;
                    }
                }
                else
                {
                    // Six or less: a coin flip between 3 or 1 and avgScore - 2 or avgScore - 1.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        int j = UnityEngine.Random.Range(0, 2);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else
                        {
                            r.score = 1;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
            else
            {
                // The same formula continues past round 4: round 5 gives k = -3 and an offset of
                // -9 to -4. The target keeps falling as the rounds go on.
                int k = 2 - RoundDataManager.gameRound;
                target = RoundDataManager.selfScore + avgScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-6 + k, k);

                if (target > 12)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
                else if (target > 6)
                {
                    r.paramIndex = 0;
                    r.score = target;
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        r.paramIndex = 1;
                        if (UnityEngine.Random.Range(0, 4) == 0)
                        {
                            r.score = 12;
                        }
                        else
                        {
                            int j = UnityEngine.Random.Range(0, 3);
                            if (j == 0)
                            {
                                r.score = 3;
                            }
                            else if (j == 1)
                            {
                                r.score = 1;
                            }
                            else
                            {
                                r.score = 0;
                            }
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        // The near-average fallback here is avgScore - 3 or avgScore - 2.
                        r.score = UnityEngine.Random.Range(avgScore - 3, avgScore - 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Turnaround-loss offensive shots reuse the small-loss planner unchanged.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForTurnLoseOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose
    {
        return GeneralOneScoreForSmallLoseOffensive();
    }

    /// <summary>
    /// Turnaround-loss shots while the player is on the offensive reuse the small-loss defensive
    /// planner unchanged.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForTurnLoseDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose
    {
        return GeneralOneScoreForSamllLoseDefensive();
    }

    /// <summary>
    /// Plans the AI offensive shot for faultAndPursue. In the round stored in aiMustFailedArrow it
    /// plans a fault. In every other round it plans a strong shot of avgScore to avgScore + 3, with
    /// anything over 10 promoted to paramIndex 1 / 12.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForFaultAndPursueOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        // The fault round is checked before any round band, so it takes priority even in round 1.
        // Score 0 with paramIndex 0 is stored, and CalAiOneShootResult then picks exactScore from
        // whatever aiFaultType GenaralFaultType left.
        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
            r.score = 0;
            r.paramIndex = 0;
            // Writing -1 to aiMustFailedArrow means the fault branch no longer matches this round
            // number, so the fault is planned once.
            MakeScoreWhenFault();
        }
        else if (RoundDataManager.gameRound <= 4)
        {
            // Rounds up to 4 and later rounds draw the same way here. Example: avgScore 8 gives 8
            // to 11, and 11 becomes paramIndex 1 / 12.
            target = UnityEngine.Random.Range(avgScore, avgScore + 4);
            if (target > 10)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }
        else
        {
            target = UnityEngine.Random.Range(avgScore, avgScore + 4);
            if (target > 10)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Defensive counterpart: the fault round is handled the same way. Otherwise, rounds up to 4
    /// draw avgScore to avgScore + 2, and anything over 10 is promoted.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForFaultAndPursueDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue 
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
            r.score = 0;
            r.paramIndex = 0;
            MakeScoreWhenFault();
        }
        else if (RoundDataManager.gameRound <= 4)
        {
            target = UnityEngine.Random.Range(avgScore, avgScore + 3);

            if (target > 10)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }
        else
        {
            // From round 5, target is the lead of selfScore over otherScore minus 0 to 3. Above 11
            // plans 12, and 11 is capped to 10. Below 3: one time in three it is paramIndex 1 with
            // 3, 1 or 0; otherwise avgScore - 2 to avgScore, capped at 10.
            target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 1);

            if (target > 11)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
                else if (r.score < 3)
                {
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        r.paramIndex = 1;

                        int j = UnityEngine.Random.Range(0, 3);
                        if (j == 0)
                        {
                            r.score = 3;
                        }
                        else if (j == 1)
                        {
                            r.score = 1;
                        }
                        else
                        {
                            r.score = 0;
                        }
                    }
                    else
                    {
                        r.paramIndex = 0;
                        r.score = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
                        if (r.score > 10)
                        {
                            r.score = 10;
                        }
                    }
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Plans the AI offensive shot for lastFault. It plans a fault in the aiMustFailedArrow round,
    /// handled as in faultAndPursue, and strong shots in every other round.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForLastFaultOffensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.lastFault
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
            r.score = 0;
            r.paramIndex = 0;
            MakeScoreWhenFault();
        }
        else if (RoundDataManager.gameRound == 1)
        {
            // Round 1: one time in three paramIndex 1 / 12, otherwise paramIndex 0 with 9 or 10.
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else
            {
                r.paramIndex = 0;
                r.score = UnityEngine.Random.Range(9, 11);
            }
        }
        else if (RoundDataManager.gameRound <= 3)
        {
            // Rounds 2 to 3 and later rounds both use avgScore plus 0 to 2. Only 12 or more
            // becomes paramIndex 1 / 12, and 11 is capped to 10. Example: avgScore 9 gives 9, 10
            // or 11, planned as 9, 10 or 10.
            target = avgScore + UnityEngine.Random.Range(0, 3);

            if (target > 11)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }
        else
        {
            target = avgScore + UnityEngine.Random.Range(0, 3);
            if (target > 11)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }

        return r;
    }

    /// <summary>
    /// Defensive lastFault: the fault round is handled the same way. Round 1 is 12 one time in
    /// three, otherwise avgScore plus 0 to 2 with paramIndex 0.
    /// </summary>
    protected TargetAndScore GeneralOneScoreForLastFaultDefensive()//RoundMatchBase.GetInstance().expectResult == RoundExpectResult.lastFault
    {
        int avgScore = GetExpectAvgScore();
        int target = 0;
        TargetAndScore r = new TargetAndScore();

        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
            r.score = 0;
            r.paramIndex = 0;
            MakeScoreWhenFault();
        }
        else if (RoundDataManager.gameRound == 1)
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                r.paramIndex = 1;
                r.score = 12;
            }
            else
            {
                r.paramIndex = 0;
                r.score = avgScore + UnityEngine.Random.Range(0, 3);
            }
        }
        else if (RoundDataManager.gameRound <= 3)
        {
            target = avgScore + UnityEngine.Random.Range(0, 3);

            if (target > 11)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
            }
        }
        else
        {
            // From round 4, target is the lead minus 1 to 3. Above 11 plans 12, 11 is capped to
            // 10, and anything under 5 reverts to avgScore. Example: a lead of 6 gives 3, 4 or 5,
            // and 3 and 4 become avgScore.
            target = RoundDataManager.selfScore - RoundDataManager.otherScore + UnityEngine.Random.Range(-3, 0);
            if (target > 11)
            {
                r.score = 12;
                r.paramIndex = 1;
            }
            else
            {
                r.paramIndex = 0;
                r.score = target;
                if (r.score > 10)
                {
                    r.score = 10;
                }
                else if (r.score < 5)
                {
                    r.score = avgScore;
                }
            }
        }

        return r;
    }




    /// <summary>
    /// Clears the forced-fault marker once its round has been used. The &gt; 0 guard leaves 0 and
    /// negative values, including the -1 written here, untouched. Each fault branch calls this
    /// right after GenaralFaultType, so the marker is reset in the same call that planned the
    /// fault.
    /// </summary>
    protected void MakeScoreWhenFault()
    {
        if (RoundMatchBase.GetInstance().aiMustFailedArrow > 0)
        {
            if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
            {
                RoundMatchBase.GetInstance().aiMustFailedArrow = -1;
            }
        }
    }


    /// <summary>
    /// Average used by every planner. A player average under 5, including the 0 returned when no
    /// records exist, is replaced by GetArrowAvgScoreWhenPlyerScoreZero, which is 6 to 10. The
    /// result is therefore always 5 or more, and the fallback is drawn anew on each call.
    /// </summary>
    protected int GetExpectAvgScore()
    {
        int refAvgScore = GetPlayerCurAvgScore();

        if (refAvgScore < 5)
        {
            refAvgScore = GetArrowAvgScoreWhenPlyerScoreZero();
        }

        return refAvgScore;
    }

    /// <summary>
    /// Player average from RoundMatchBase's evaluation records, with the newest at index c - 1.
    /// With no records it returns 0, which GetExpectAvgScore replaces with the fallback. Integer
    /// division truncates, so every average here rounds down.
    /// </summary>
    protected override int GetPlayerCurAvgScore()
    {
        int c = RoundMatchBase.GetInstance().GetEvaluteRecordCount();
        if (c == 0)
        {
            return 0;
        }

        if (RoundMatchBase.GetInstance().IsExpectWin())
        {
            // An expected Suppress uses only the newest record.
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
            {
                return RoundMatchBase.GetInstance().GetEvaluteRecord(c - 1);
            }
            else
            {
                if (c < 2)
                {
                    return RoundMatchBase.GetInstance().GetEvaluteRecord(c - 1);
                }
                else
                {
                    // Other expected wins average the newest two records and add 1. Example: 8 and
                    // 9 give 17 / 2 = 8, plus 1 gives 9.
                    int r = (RoundMatchBase.GetInstance().GetEvaluteRecord(c - 1) + RoundMatchBase.GetInstance().GetEvaluteRecord(c - 2)) / 2 + 1;

                    return r;
                }
            }
        }
        else
        {
            // With no expected win, this averages up to the last three records. Example: 7, 8 and
            // 10 give 25 / 3 = 8.
            if (c < 2)
            {
                return RoundMatchBase.GetInstance().GetEvaluteRecord(c - 1);
            }
            else if (c < 3)
            {
                return (RoundMatchBase.GetInstance().GetEvaluteRecord(c - 1) + RoundMatchBase.GetInstance().GetEvaluteRecord(c - 2)) / 2;
            }
            else
            {
                return (RoundMatchBase.GetInstance().GetEvaluteRecord(c - 1) + RoundMatchBase.GetInstance().GetEvaluteRecord(c - 2) + RoundMatchBase.GetInstance().GetEvaluteRecord(c - 3)) / 3;
            }

        }
    }


    /// <summary>
    /// Dispatches to a planner by expectResult and by side. When the player is not on the
    /// offensive, the Offensive planners run; otherwise the Defensive ones run.
    /// </summary>
    protected TargetAndScore GeneralScoreWithExpectResult()
    {
        if (!RoundDataManager.IsPlayerOnTheOffensive())
        {
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
            {
                return GeneralOneScoreForSmallWinOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
            {
                return GeneralOneScoreForSuppressOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
            {
                return GeneralOneScoreForTurnWinOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
            {
                return GeneralOneScoreForSmallLoseOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
            {
                return GeneralOneScoreForTurnLoseOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
            {
                return GeneralOneScoreForDebacleOffensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
            {
                return GeneralOneScoreForFaultAndPursueOffensive();
            }
            else
            {
                // lastFault, and any expectResult not listed above, ends up in the lastFault
                // planner on both sides.
                return GeneralOneScoreForLastFaultOffensive();
            }
        }
        else
        {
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
                return GeneralOneScoreForSamllLoseDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
            {
                return GeneralOneScoreForTurnLoseDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
            {
                return GeneralOneScoreForDebacleDefensive();
            }
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
            {
                return GeneralOneScoreForFaultAndPursueDefensive();
            }
            else
            {
                return GeneralOneScoreForLastFaultDefensive();
            }
        }
    }
}
