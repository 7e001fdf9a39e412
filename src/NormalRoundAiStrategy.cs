/*
 * Computes the AI opponent's arrow scores in a round-based match, steering each shot toward the
 * outcome stored in expectResult on the RoundMatchBase singleton. CalAiOneShootResult clears
 * aiFaultType, asks GeneralScoreWithExpectResult for an integer score, then turns it into a float
 * exactScore whose band depends on whether scoring recorded a fault. GeneralScoreWithExpectResult
 * picks one of sixteen outcome-specific generators by expectResult and by
 * RoundDataManager.IsPlayerOnTheOffensive. Each generator takes a baseline from GetExpectAvgScore
 * and draws either from a band around it or a shot sized against the selfScore/otherScore gap.
 * Apart from the forced-fault early return in the FaultAndPursue pair, each result passes through
 * MakeScoreInRange. CalExtraTimeResult separately produces a float score from the recent
 * evaluation records.
 */
using System;
using UnityEngine;


/// <summary>
/// Overrides of RoundAiStrategyBase drive the scoring. The instance state written during scoring
/// and read afterwards is aiFaultType, while aiMustFailedArrow lives on the RoundMatchBase
/// singleton.
/// </summary>
public class NormalRoundAiStrategy : RoundAiStrategyBase
{
    public NormalRoundAiStrategy()
    {
    }

    /// <summary>
    /// Produces one AI arrow with paramIndex 0. aiFaultType must be reset first because the
    /// generators set it, through GenaralFaultType, only when they record a fault; a value left
    /// from the previous shot would otherwise push a normal shot into a fault band.
    /// </summary>
    public override TargetAndScore CalAiOneShootResult()
    {
        aiFaultType = AiFaultType.none;

        TargetAndScore returnValue = new TargetAndScore();
        returnValue.paramIndex = 0;
        // The integer score comes from the outcome-specific generator and is 0 whenever a fault
        // was forced or recorded.
        returnValue.score = GeneralScoreWithExpectResult();

        // With no fault, exactScore adds a fractional part, e.g. score 7 gives 7.1 to 7.95, so the
        // float still truncates to the chosen integer. The lowScore fault ignores the integer and
        // draws 0.1 to 4. A forced miss from MakeScoreInRange's first check records no fault, so
        // it lands here with score 0 and gives 0.1 to 0.95.
        if (aiFaultType == AiFaultType.none)
            returnValue.exactScore = UnityEngine.Random.Range(returnValue.score + 0.1f, returnValue.score + 0.95f);
        else if (aiFaultType == AiFaultType.lowScore)
            returnValue.exactScore = UnityEngine.Random.Range(0.1f, 4);
        else
            returnValue.exactScore = UnityEngine.Random.Range(-0.1f, -2.0f);

        return returnValue;
    }

    /// <summary>
    /// Extra-time shot, based on GetPlayerCurAvgScore rather than GetExpectAvgScore, so it follows
    /// the recent records directly without the fallback used below 5. The float is reshaped when
    /// above 10 and floored at 1.
    /// </summary>
    public override TargetAndScore CalExtraTimeResult()
    {
        // Zero when no evaluation records exist; the bands below then sit around 0 and the floor
        // at 1 lifts any draw under 1.
        int avgScore = GetPlayerCurAvgScore();
        TargetAndScore returnValue = new TargetAndScore();
        returnValue.paramIndex = 0;
        if (RoundMatchBase.GetInstance().IsExpectWin())
        {
            // Suppress draws strictly above the average, e.g. avg 8 gives 8.5 to 10.5. The other
            // winning outcomes allow a small dip to avg-0.3.
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
                returnValue.exactScore = UnityEngine.Random.Range(avgScore + 0.5f, avgScore + 2.5f);
            else
                returnValue.exactScore = UnityEngine.Random.Range(avgScore - 0.3f, avgScore + 2.0f);
        }
        else
            returnValue.exactScore = UnityEngine.Random.Range(avgScore + 0.3f, avgScore - 2.0f);

        // A draw above 10 is redrawn, not clamped: Suppress gets 10.5 to 10.99, smallWin and
        // turnedWin 10.3 to 10.95, anything else 10 to 10.5. Example: avg 9 under Suppress draws
        // 9.5 to 11.5, and 11.2 is redrawn into 10.5 to 10.99.
        if (returnValue.exactScore > 10f)
        {
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
                returnValue.exactScore = UnityEngine.Random.Range(10.5f, 10.99f);
            else if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin || RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
                returnValue.exactScore = UnityEngine.Random.Range(10.3f, 10.95f);
            else
                returnValue.exactScore = UnityEngine.Random.Range(10f, 10.5f);
        }

        // After this floor, extra time never yields a score below 1.
        if (returnValue.exactScore < 1)
            returnValue.exactScore = 1.0f;

        return returnValue;
    }

    /// <summary>
    /// Averages the latest evaluation records, with the newest at index count-1, using integer
    /// division. With no records it returns 0, which GetExpectAvgScore then treats as below 5.
    /// </summary>
    override protected int GetPlayerCurAvgScore()
    {
        int evaluteRecordCount = RoundMatchBase.GetInstance().GetEvaluteRecordCount();
        if (evaluteRecordCount == 0)
            return 0;

        if (RoundMatchBase.GetInstance().IsExpectWin())
        {
            // Suppress looks only at the newest record, whatever the count.
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
                return RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 1);

            if (evaluteRecordCount < 2)
                return RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 1);

            // The two newest records are averaged, then raised by one, e.g. 8 and 9 give 17/2 = 8,
            // plus 1 = 9.
            return (RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 1) + RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 2)) / 2 + 1;
        }
        else
        {
            // When no win is expected, one record is used as is, two are averaged, and three or
            // more use the newest three, e.g. 7, 8 and 10 give 25/3 = 8.
            if (evaluteRecordCount < 2)
                return RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 1);

            if (evaluteRecordCount < 3)
                return (RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 1) + RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 2)) / 2;

            return (RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 1) +
             RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 2) +
              RoundMatchBase.GetInstance().GetEvaluteRecord(evaluteRecordCount - 3)) / 3;
        }
    }

    /// <summary>
    /// When IsPlayerOnTheOffensive is false the Offensive generators run, otherwise the Defensive
    /// ones. Within each side, expectResult is tested in a fixed order and the first match returns.
    /// </summary>
    protected int GeneralScoreWithExpectResult()
    {
        if (!RoundDataManager.IsPlayerOnTheOffensive())
        {
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
                return GeneralOneScoreForSmallWinOffensive();
            
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
                return GeneralOneScoreForSuppressOffensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
                return GeneralOneScoreForTurnWinOffensive();
            
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
                return GeneralOneScoreForSmallLoseOffensive();
            
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
                return GeneralOneScoreForTurnLoseOffensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
                return GeneralOneScoreForDebacleOffensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
                return GeneralOneScoreForFaultAndPursueOffensive();

            // Fallback for every expectResult value not tested above, so the LastFault generator
            // also serves unmatched outcomes.
            return GeneralOneScoreForLastFaultOffensive();
        }
        else
        {
            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
                return GeneralOneScoreForSamllWinDefensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
                return GeneralOneScoreForSuppressDefensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
                return GeneralOneScoreForTurnWinDefensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
                return GeneralOneScoreForSamllLoseDefensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
                return GeneralOneScoreForTurnLoseDefensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
                return GeneralOneScoreForDebacleDefensive();

            if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
                return GeneralOneScoreForFaultAndPursueDefensive();

            // Defensive fallback for unmatched outcomes, mirroring the offensive side.
            return GeneralOneScoreForLastFaultDefensive();
        }
    }

    /// <summary>
    /// Reference average per game level. The int overload of Random.Range excludes its upper bound,
    /// so level 1 gives 5 to 10, level 2 gives 7 to 10, level 3 gives 8 to 10 and any other level
    /// gives 9 or 10.
    /// </summary>
    public override int GetRefAvgScore()
    {
        if (RoundMatchBase.GetInstance().GetCurGameLev() == 1)
            return UnityEngine.Random.Range(5, 11);
        if (RoundMatchBase.GetInstance().GetCurGameLev() == 2)
            return UnityEngine.Random.Range(7, 11);
        if (RoundMatchBase.GetInstance().GetCurGameLev() == 3)
            return UnityEngine.Random.Range(8, 11);

        return UnityEngine.Random.Range(9, 11);
    }

    /// <summary>
    /// Casts a draw of 0, 1 or 2 to AiFaultType and stores it in aiFaultType. CalAiOneShootResult
    /// reads that field after scoring to choose the float band.
    /// </summary>
    override protected void GenaralFaultType()
    {
        int faultType = UnityEngine.Random.Range(0, 3);
        this.aiFaultType = (AiFaultType)faultType;
    }

    /// <summary>
    /// Baseline used by every generator: the player's recent average, or, when that is below 5
    /// (including 0 with no records), a level-based value.
    /// </summary>
    protected int GetExpectAvgScore()
    {
        int playerCurAvgScore = GetPlayerCurAvgScore();
        if (playerCurAvgScore < 5)
            playerCurAvgScore = GetArrowAvgScoreWhenPlyerScoreZero();

        return playerCurAvgScore;
    }

    /// <summary>
    /// Divides the level average by 5 with integer division, e.g. 42 / 5 = 8. A level average below
    /// 5 gives 0 and switches to a random GetRefAvgScore value instead. When a win is expected, the
    /// value is raised by one unless it is already 10 or more.
    /// </summary>
    protected int GetArrowAvgScoreWhenPlyerScoreZero()
    {
        int refAvgValue = 5;
        int expectAvgValue = RoundMatchBase.GetInstance().GetCurLevelAvgScore() / refAvgValue;
        if (expectAvgValue == 0)
        {
            int refAvgScore = GetRefAvgScore();
            // 如果必赢，则希望对手的平均分比参考的高一点
            if (RoundMatchBase.GetInstance().IsExpectWin())
            {
                // Example: a reference of 7 with an expected win returns 8, while a reference of
                // 10 stays 10, so this branch never exceeds 10.
                if (refAvgScore >= 10)
                    return refAvgScore;
                else
                    return refAvgScore + 1;
            }
            else
                return refAvgScore;
        }
        else
        {
            // 如果必赢，则希望对手的平均分比参考的高一点
            if (RoundMatchBase.GetInstance().IsExpectWin())
            {
                // Here expectAvgValue has no upper bound, so a level average of 55 or more gives
                // 11 or above, which is returned as is.
                if (expectAvgValue >= 10)
                    return expectAvgValue;
                else
                    return expectAvgValue + 1;
            }
            else
                return expectAvgValue;
        }
    }

    /// <summary>
    /// Final filter shared by the generators. It honours a forced miss, turns non-positive targets
    /// into a fault or a small redraw, and caps values above 10. expectScore is the generator's
    /// baseline and is used only for the redraw.
    /// </summary>
    private int MakeScoreInRange(int score, int expectScore)
    {
        // 设置允许特定失败
        if (RoundMatchBase.GetInstance().aiMustFailedArrow > 0 && RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            // Resetting to -1 makes the forced miss fire once. This path returns 0 without calling
            // GenaralFaultType, so aiFaultType keeps its current value.
            RoundMatchBase.GetInstance().aiMustFailedArrow = -1;
            return 0;
        }

        int score1 = score;
        // Non-positive targets arise when the gap formulas subtract a large otherScore, e.g. self
        // 10 + avg 8 - 1 - other 20 = -3.
        if (score1 <= 0)
        {
            //执行一个随机数 判断是小失误还是大失误
            int faultType = UnityEngine.Random.Range(0, 3);
            // One draw in three (value 1) is a small fault that redraws from expectScore-1 to
            // expectScore+1, e.g. 7 to 9 for a baseline of 8; that redraw skips the cap at 10. The
            // other two thirds score 0 and record a fault.
            if (faultType == 1)
            {
                score1 = UnityEngine.Random.Range(expectScore - 1, expectScore + 2); //小失误，如果0分可能会产生1~2分
                // Only a baseline of 1 or less can redraw to 0 or below, and then it also becomes
                // a recorded fault.
                if (score1 <= 0)
                {
                    score1 = 0;
                    GenaralFaultType(); // 命中了随机分数
                }
            }
            else
            {
                score1 = 0;
                GenaralFaultType(); // 大失误
            }
        }
        else if (score1 > 10)
        {
            // Caps the target at 10, the highest score this filter passes on from the generators'
            // main draws.
            score1 = 10;
        }

        return score1;
    }

    /// <summary>
    /// smallWin with the AI offensive. Round 1 draws avg-1 to avg+2. Later rounds compare
    /// otherScore with selfScore: a lead of 6 to 12 for otherScore mostly keeps near the baseline,
    /// and a larger lead always does. Otherwise the shot is sized so that otherScore plus the shot
    /// equals selfScore + avg + r.
    /// </summary>
    protected int GeneralOneScoreForSmallWinOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 3);
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5 && RoundDataManager.otherScore <= RoundDataManager.selfScore + 12)
        {
            // Chance of a near-baseline shot is 1/2 normally and 4/5 in round 2, since only a draw
            // of 0 picks the gap-sized shot.
            int randomValue = 2;
            if (RoundDataManager.gameRound == 2)
                randomValue = 5;

            int randomValue2 = UnityEngine.Random.Range(0, randomValue);
            if (randomValue2 != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
            }
            else
            {
                // Gap-sized shot, e.g. self 20, avg 8, r 2 and other 27 give 30 - 27 = 3.
                int randomValue3 = UnityEngine.Random.Range(1, 4);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue3;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 12)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
        }
        else
        {
            // Early rounds allow r from -2 to 3, and later rounds from 1 to 3. Example: self 20,
            // other 18, avg 8, r 2 gives 12, which MakeScoreInRange caps at 10.
            if (RoundDataManager.gameRound <= 3)
            {
                int randomValue = UnityEngine.Random.Range(-2, 4);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(1, 4);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// smallWin with the player offensive. There is no round-1 special case, and shots are sized
    /// against selfScore alone without adding avg, so otherScore plus the shot lands at selfScore +
    /// r.
    /// </summary>
    protected int GeneralOneScoreForSamllWinDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 4 && RoundDataManager.otherScore < RoundDataManager.selfScore + 5)
        {
            // The band runs from selfScore-4 up to but excluding selfScore+5. The near-baseline
            // chance is 1/2, or 4/5 in round 1.
            int randomValue = 2;
            if (RoundDataManager.gameRound == 1)
                randomValue = 5;

            int randomValue2 = UnityEngine.Random.Range(0, randomValue);
            if (randomValue2 != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
            }
            else
            {
                int randomValue3 = UnityEngine.Random.Range(1, 4);
                int sumScore = RoundDataManager.selfScore + randomValue3;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }
        else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
        }
        else
        {
            // Reached when otherScore trails selfScore by more than 4. Example: self 30, other 24,
            // round 4 and r 2 give 32 - 24 = 8.
            if (RoundDataManager.gameRound <= 3)
            {
                int randomValue = UnityEngine.Random.Range(-2, 4);
                int sumScore = RoundDataManager.selfScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(0, 4);
                int sumScore = RoundDataManager.selfScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// turnedWin with the AI offensive. It opens below the baseline (avg-2 to avg-1 in round 1)
    /// and, in a close game, aims below selfScore + avg early and above it later.
    /// </summary>
    protected int GeneralOneScoreForTurnWinOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore - 2, avgScore);
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5 && RoundDataManager.otherScore <= RoundDataManager.selfScore + 12)
        {
            // Five draws in six keep the shot near the baseline in the 6-to-12 band, in every
            // round.
            int randomValue2 = UnityEngine.Random.Range(0, 6);
            if (randomValue2 != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
            }
            else
            {
                int randomValue3 = UnityEngine.Random.Range(1, 4);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue3;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 12)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
        }
        else
        {
            // Rounds 1 and 2 aim 1 to 3 below selfScore + avg (only 1 below when avg is 9 or
            // more), rounds 3 and 4 aim 0 to 3 above, and later rounds 1 to 4 above. Example in
            // round 2: self 15, other 14, avg 8 and r -2 give 21 - 14 = 7.
            if (RoundDataManager.gameRound <= 2)
            {
                int otherRandomVal = -3;
                if (avgScore >= 9)
                    otherRandomVal = -1;
                int randomValue = UnityEngine.Random.Range(otherRandomVal, 0);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                int randomValue = UnityEngine.Random.Range(0, 4);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(1, 5);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// turnedWin with the player offensive. Here the band includes selfScore+5 at its top, and the
    /// near-baseline chance is 2/3, or 4/5 in round 1.
    /// </summary>
    protected int GeneralOneScoreForTurnWinDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 4 && RoundDataManager.otherScore <= RoundDataManager.selfScore + 5)
        {
            int randomValue = 3;
            if (RoundDataManager.gameRound == 1)
                randomValue = 5;
            int randomValue2 = UnityEngine.Random.Range(0, randomValue);
            if (randomValue2 != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
            }
            else
            {
                int randomValue3 = UnityEngine.Random.Range(1, 4);
                int sumScore = RoundDataManager.selfScore + randomValue3;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 2);
        }
        else
        {
            // otherScore trails by more than 4. Rounds 1 and 2 aim 1 to 3 below selfScore (1 to 2
            // when avg is 9 or more), rounds 3 and 4 aim 0 to 3 above, and later rounds 1 to 4
            // above.
            if (RoundDataManager.gameRound <= 2)
            {
                int otherRandomVal = -3;
                if (avgScore >= 9)
                    otherRandomVal = -2;
                int randomValue = UnityEngine.Random.Range(otherRandomVal, 0);
                int sumScore = RoundDataManager.selfScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else if (RoundDataManager.gameRound <= 4)
            {
                int randomValue = UnityEngine.Random.Range(0, 4);
                int sumScore = RoundDataManager.selfScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(1, 5);
                int sumScore = RoundDataManager.selfScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// Suppress with the AI offensive is never sized against the score gap. Round 1 gives avg+1 to
    /// avg+2, round 5 gives avg+1 to avg+3, and other rounds give avg to avg+3 while otherScore is
    /// at most selfScore+5, else avg-1 to avg+2. With avg 9, round 5 draws 10 to 12, and everything
    /// above 10 is capped.
    /// </summary>
    protected int GeneralOneScoreForSuppressOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore + 1, avgScore + 3);
        }
        else if (RoundDataManager.gameRound == 5)
        {
            score1 = UnityEngine.Random.Range(avgScore + 1, avgScore + 4);
        }
        else
        {
            if (RoundDataManager.otherScore <= RoundDataManager.selfScore + 5)
                score1 = UnityEngine.Random.Range(avgScore, avgScore + 4);
            else
                score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 3);
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// Uses the same bands as the offensive Suppress generator, except that round 1 gets no special
    /// case and is treated like the middle rounds.
    /// </summary>
    protected int GeneralOneScoreForSuppressDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 5)
        {
            score1 = UnityEngine.Random.Range(avgScore + 1, avgScore + 4);
        }
        else
        {
            if (RoundDataManager.otherScore <= RoundDataManager.selfScore + 5)
                score1 = UnityEngine.Random.Range(avgScore, avgScore + 4);
            else
                score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 3);
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// smallLose with the AI offensive. Near-baseline draws reach at most avg (avg-2 to avg), and
    /// gap-sized shots aim at selfScore + avg with r from -2 to 1.
    /// </summary>
    protected int GeneralOneScoreForSmallLoseOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 3);
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5 && RoundDataManager.otherScore <= RoundDataManager.selfScore + 12)
        {
            // Near-baseline chance is 1/2, or 4/5 in round 2.
            int randomValue1 = 2;
            if (RoundDataManager.gameRound == 2)
                randomValue1 = 5;

            int randomValue2 = UnityEngine.Random.Range(0, randomValue1);
            if (randomValue2 != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
            }
            else
            {
                int randomValue3 = UnityEngine.Random.Range(-2, 2);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue3;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }
        else if (RoundDataManager.otherScore <= RoundDataManager.selfScore + 12)
        {
            score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
        }
        else
        {
            // With that lead the gap formula goes negative, e.g. avg 8, a lead of 13 and r 0 give
            // -5, which MakeScoreInRange turns into a fault or a redraw near avg.
            if (RoundDataManager.gameRound <= 3)
            {
                int randomValue = UnityEngine.Random.Range(-3, 3);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(-3, 1);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// smallLose with the player offensive. The band runs from selfScore-5 to selfScore+3
    /// inclusive. Gap-sized shots aim 0 to 2 above selfScore in rounds 1 to 3 and 1 to 3 below it
    /// later.
    /// </summary>
    protected int GeneralOneScoreForSamllLoseDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5 && RoundDataManager.otherScore <= RoundDataManager.selfScore + 3)
        {
            int randomValue0 = 2;
            if (RoundDataManager.gameRound == 1)
                randomValue0 = 5;
            int randomValue = UnityEngine.Random.Range(0, randomValue0);
            if (randomValue != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
            }
            else
            {
                if (RoundDataManager.gameRound <= 3)
                {
                    int randomValue2 = UnityEngine.Random.Range(0, 3);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
                else
                {
                    int randomValue2 = UnityEngine.Random.Range(-3, 0);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
            }
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 3)
        {
            score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 1);
        }
        else
        {
            // otherScore trails by more than 5, and r is -3 to 2 early and -3 to -1 later.
            // Example: self 20, other 14, round 5 and r -2 give 18 - 14 = 4.
            if (RoundDataManager.gameRound <= 3)
            {
                int randomValue1 = UnityEngine.Random.Range(-3, 3);
                int sumScore = RoundDataManager.selfScore + randomValue1;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue1 = UnityEngine.Random.Range(-3, 0);
                int sumScore = RoundDataManager.selfScore + randomValue1;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// debacle with the AI offensive. All near-baseline draws stay below avg (avg-3 to avg-1), and
    /// the small-gap fallback reaches at most avg.
    /// </summary>
    protected int GeneralOneScoreForDebacleOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore - 3, avgScore);
        }
        else
        {
            // The band is a lead of 8 to 14 for otherScore. Here a draw of 0 picks the baseline
            // shot (1/2, or 1/3 in round 2), and other draws aim 2 to 3 below selfScore + avg.
            if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 8 && RoundDataManager.otherScore < RoundDataManager.selfScore + 15)
            {
                int randomVal1 = 2;
                if (RoundDataManager.gameRound == 2)
                    randomVal1 = 3;
                int randomValue = UnityEngine.Random.Range(0, randomVal1);
                if (randomValue == 0)
                {
                    score1 = UnityEngine.Random.Range(avgScore - 3, avgScore);
                }
                else
                {
                    int randomValue2 = UnityEngine.Random.Range(-3, -1);
                    int sumScore = RoundDataManager.selfScore + avgScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
            }
            else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 15)
            {
                score1 = UnityEngine.Random.Range(avgScore - 3, avgScore);
            }
            else
            {
                score1 = UnityEngine.Random.Range(avgScore - 3, avgScore + 1);
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// debacle with the player offensive. The band runs from selfScore-3 up to but excluding
    /// selfScore+8. A draw of 0 (1/2, or 1/4 in round 1) gives avg-3 to avg-1, and other draws are
    /// sized against selfScore: 0 to 2 above it early, 2 to 3 below it after round 3.
    /// </summary>
    protected int GeneralOneScoreForDebacleDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3 && RoundDataManager.otherScore < RoundDataManager.selfScore + 8)
        {
            int randomValue0 = 2;
            if (RoundDataManager.gameRound == 1)
                randomValue0 = 4;
            int randomValue = UnityEngine.Random.Range(0, randomValue0);
            if (randomValue == 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 3, avgScore);
            }
            else
            {
                if (RoundDataManager.gameRound <= 3)
                {
                    int randomValue2 = UnityEngine.Random.Range(0, 3);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
                else
                {
                    int randomValue2 = UnityEngine.Random.Range(-3, -1);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
            }
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 8)
        {
            score1 = UnityEngine.Random.Range(avgScore - 3, avgScore);
        }
        else
        {
            score1 = UnityEngine.Random.Range(avgScore - 3, avgScore);
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// turnedLose with the AI offensive. It opens at avg to avg+2 and, in a close game, aims 2 to 5
    /// above selfScore + avg in rounds 1 and 2, then 0 to 3 below it.
    /// </summary>
    protected int GeneralOneScoreForTurnLoseOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore, avgScore + 3);
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5 && RoundDataManager.otherScore <= RoundDataManager.selfScore + 12)
        {
            // Near-baseline chance is 1/2, or 4/5 in round 2, and the near-baseline range is avg-2
            // to avg+2.
            int randomVal1 = 2;
            if (RoundDataManager.gameRound == 2)
                randomVal1 = 5;
            int randomValue = UnityEngine.Random.Range(0, randomVal1);
            if (randomValue != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 3);
            }
            else
            {
                int randomValue2 = UnityEngine.Random.Range(-2, 2);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue2;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }
        else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 12)
        {
            score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 3);
        }
        else
        {
            if (RoundDataManager.gameRound <= 2)
            {
                int randomValue = UnityEngine.Random.Range(2, 6);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(-3, 1);
                int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// turnedLose with the player offensive. The band runs from selfScore-5 up to but excluding
    /// selfScore+5. Gap-sized shots aim 2 to 5 above selfScore in rounds 1 and 2 (1 to 4 when
    /// otherScore trails by more than 5), -1 to 1 around it in round 3, and 0 to 3 below it later.
    /// </summary>
    protected int GeneralOneScoreForTurnLoseDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5 && RoundDataManager.otherScore < RoundDataManager.selfScore + 5)
        {
            int randomValue0 = 2;
            if (RoundDataManager.gameRound == 1)
                randomValue0 = 5;
            int randomValue = UnityEngine.Random.Range(0, randomValue0);
            if (randomValue != 0)
            {
                score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 2);
            }
            else
            {
                if (RoundDataManager.gameRound <= 2)
                {
                    int randomValue2 = UnityEngine.Random.Range(2, 6);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
                else if (RoundDataManager.gameRound <= 3)
                {
                    int randomValue2 = UnityEngine.Random.Range(-1, 2);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
                else
                {
                    int randomValue2 = UnityEngine.Random.Range(-3, 1);
                    int sumScore = RoundDataManager.selfScore + randomValue2;
                    score1 = sumScore - RoundDataManager.otherScore;
                }
            }
        }
        else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5)
        {
            score1 = UnityEngine.Random.Range(avgScore - 2, avgScore + 2);
        }
        else
        {
            if (RoundDataManager.gameRound <= 2)
            {
                int randomValue1 = UnityEngine.Random.Range(1, 5);
                int sumScore = RoundDataManager.selfScore + randomValue1;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else if (RoundDataManager.gameRound <= 3)
            {
                int randomValue1 = UnityEngine.Random.Range(-1, 2);
                int sumScore = RoundDataManager.selfScore + randomValue1;
                score1 = sumScore - RoundDataManager.otherScore;
            }
            else
            {
                int randomValue1 = UnityEngine.Random.Range(-3, 1);
                int sumScore = RoundDataManager.selfScore + randomValue1;
                score1 = sumScore - RoundDataManager.otherScore;
            }
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// faultAndPursue with the AI offensive. Rounds 1 and 2 draw avg-1 to avg+2, round 3 aims -1 to
    /// 1 around selfScore + avg, and later rounds aim 0 to 3 below it.
    /// </summary>
    protected int GeneralOneScoreForFaultAndPursueOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;

        // The marked round returns 0 at once with a fault recorded. It skips MakeScoreInRange, so
        // aiMustFailedArrow is not reset on this path.
        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
            return 0;
        }

        if (RoundDataManager.gameRound <= 2)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 3);
        }
        else if (RoundDataManager.gameRound <= 3)
        {
            int randomValue = UnityEngine.Random.Range(-1, 2);
            int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }
        else
        {
            int randomValue = UnityEngine.Random.Range(-3, 1);
            int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// The forced-miss round is the same as in the offensive version. After round 2, the shot aims
    /// 0 to 3 below selfScore, with no avg term.
    /// </summary>
    protected int GeneralOneScoreForFaultAndPursueDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;

        // Early return without MakeScoreInRange, so the marked round stays set after this call.
        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
            return 0;
        }

        if (RoundDataManager.gameRound <= 2)
        {
            score1 = UnityEngine.Random.Range(avgScore - 1, avgScore + 3);
        }
        else
        {
            int randomValue = UnityEngine.Random.Range(-3, 1);
            int sumScore = RoundDataManager.selfScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// lastFault and any unmatched outcome, with the AI offensive. Round 1 draws avg+1 to avg+3,
    /// rounds 2 and 3 aim 3 to 6 above selfScore + avg, and later rounds aim 0 to 3 below it.
    /// </summary>
    protected int GeneralOneScoreForLastFaultOffensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        // On the marked round, score1 stays 0 after a fault is recorded. MakeScoreInRange then
        // sees the same round and, when aiMustFailedArrow is positive, resets it and returns 0.
        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
        }
        else if (RoundDataManager.gameRound == 1)
        {
            score1 = UnityEngine.Random.Range(avgScore + 1, avgScore + 4);
        }
        else if (RoundDataManager.gameRound <= 3)
        {
            int randomValue = UnityEngine.Random.Range(3, 7);
            int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }
        else
        {
            int randomValue = UnityEngine.Random.Range(-3, 1);
            int sumScore = RoundDataManager.selfScore + avgScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }

        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }

    /// <summary>
    /// Defensive counterpart without a round-1 case. Rounds up to 3 aim 3 to 6 above selfScore, and
    /// later rounds aim 0 to 3 below it, with no avg term.
    /// </summary>
    protected int GeneralOneScoreForLastFaultDefensive()
    {
        int avgScore = GetExpectAvgScore();
        int score1 = 0;
        if (RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow)
        {
            GenaralFaultType();
        }
        else if (RoundDataManager.gameRound <= 3)
        {
            int randomValue = UnityEngine.Random.Range(3, 7);
            int sumScore = RoundDataManager.selfScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }
        else
        {
            int randomValue = UnityEngine.Random.Range(-3, 1);
            int sumScore = RoundDataManager.selfScore + randomValue;
            score1 = sumScore - RoundDataManager.otherScore;
        }

        // A marked round arrives here with score1 0, so the forced-miss check or the fault path
        // decides the result.
        score1 = MakeScoreInRange(score1, avgScore);

        return score1;
    }
}
