/*
 * Picks the computer archer's arrow scores in a three-arrow round so that the match moves toward
 * the result stored in RoundMatchBase.expectResult. CalAiOneShootResult clears the fault type,
 * then GeneralScoreWithExpectResult sends control to one per-outcome generator chosen by outcome
 * and by whether the player is on the offensive. Each generator starts from an expected average
 * (player history, level average, or a random reference) and aims either near it or at a
 * running-score gap. MakeScoreInRange applies a forced miss and clamps every result, and these
 * steps can set the shared aiFaultType field that the caller reads afterwards to turn the integer
 * score into a fractional exactScore.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ClassicThreeArrowAiStrategy : RoundAiStrategyBase
{
	public ClassicThreeArrowAiStrategy () {
	}

	//---------------------------interface function ----------------------------//
	public override TargetAndScore CalAiOneShootResult () {
		// The reset must come before the score is generated, because generation may set a new
		// fault type and the branches below read it afterwards.
		aiFaultType = AiFaultType.none;
		var resultData = new TargetAndScore ();
		resultData.paramIndex = 0;
		resultData.score = GeneralScoreWithExpectResult ();
		if (aiFaultType == AiFaultType.none) {
			// With no fault, the fraction stays inside the chosen ring. For example, score 8 gives
			// an exactScore between 8.1 and 8.95 inclusive, since the float overload of
			// Random.Range includes both ends.
			resultData.exactScore = UnityEngine.Random.Range (resultData.score + 0.1f, resultData.score + 0.95f);
		}
		else if (aiFaultType == AiFaultType.lowScore) {
			resultData.exactScore = UnityEngine.Random.Range (0.1f, 4f);
		}
		else {
			resultData.exactScore = UnityEngine.Random.Range (-0.1f, -2f);
		}
		return resultData;
	}

	/// <summary>
	/// Builds a float score for an extra-time arrow from the player's recent average. It widens the
	/// band upward when a win is expected and downward otherwise.
	/// </summary>
	public override TargetAndScore CalExtraTimeResult () {
		int expectScore = GetPlayerCurAvgScore ();

		var resultData = new TargetAndScore ();
		resultData.paramIndex = 0;
		if (RoundMatchBase.GetInstance ().IsExpectWin ()) {
			if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress) {
				// Suppress always lands at least half a point above the expected score. For
				// example, expectScore 9 gives 9.5 to 11.5, which the cap below then handles.
				resultData.exactScore = UnityEngine.Random.Range(expectScore+0.5f, expectScore+2.5f);
			}
			else {
				resultData.exactScore = UnityEngine.Random.Range(expectScore-0.3f, expectScore+2f);
			}
		}
		else {
			resultData.exactScore = UnityEngine.Random.Range(expectScore-2f, expectScore+0.5f);
		}
		// Any value above 10 is replaced by a fresh roll in a narrow 10.x band, and Suppress gets
		// the highest band. For example, 10.7 under Suppress becomes 10.5 to 10.99.
		if(resultData.exactScore > 10) {
			if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress) {
				resultData.exactScore = UnityEngine.Random.Range(10.5f, 10.99f);
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin 
				|| RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin) {
				resultData.exactScore = UnityEngine.Random.Range(10.3f, 10.95f);	
			}
			else {
				resultData.exactScore = UnityEngine.Random.Range(10f, 10.5f);
			}
		}
		// An expectScore of 0 (no records) can produce values down to -2, so this floor keeps the
		// extra-time score at 1 or more.
		if(resultData.exactScore < 1) {
			resultData.exactScore = 1f;
		}
		return resultData;
	}

	/// <summary>
	/// Reads the evaluation records in RoundMatchBase, where the last index is the newest. It
	/// returns 0 when there are none, the single latest record when there is only one or when the
	/// outcome is Suppress, and otherwise the integer average of the last two.
	/// </summary>
	protected override int GetPlayerCurAvgScore () {
		int expectScore = RoundMatchBase.GetInstance().GetEvaluteRecordCount();
		if(expectScore == 0) {
			return 0;
		}
		if (RoundMatchBase.GetInstance ().IsExpectWin ()) {
			if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress) {
				return RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-1);
			}
			if(expectScore < 2) {
				return RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-1);
			}
			// The +1 applies only when a win is expected, the outcome is not Suppress, and there
			// are two or more records. For example, records 7 and 8 give 15/2 = 7, then 8.
			return (RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-1) + RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-2))/2 + 1;
		}
		else {
			if(expectScore < 2) {
				return RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-1);
			}
			return (RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-1) + RoundMatchBase.GetInstance().GetEvaluteRecord(expectScore-2))/2;
		}
	}

	/// <summary>
	/// Only faultAndPursue and lastFault get a forced-miss arrow, numbered 1 to 3 because the
	/// integer Range excludes 4. Every other outcome gets -1, and MakeScoreInRange treats any value
	/// of 0 or less as "no forced miss".
	/// </summary>
	public override int GetAiMustFailedArrow (RoundExpectResult result) {
		if(result == RoundExpectResult.faultAndPursue) {
			return UnityEngine.Random.Range(1, 4);
		}
		else if(result == RoundExpectResult.lastFault) {
			return UnityEngine.Random.Range(1, 4);
		}
		return -1;
	}

	/// <summary>
	/// smallWin and turnedWin share one generator, and so do smallLose and turnedLose. Any
	/// expectResult not tested here, lastFault included, falls through to the LastFault generator.
	/// </summary>
	protected int GeneralScoreWithExpectResult () {
		if(RoundDataManager.IsPlayerOnTheOffensive() == false) {
			if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin) {
				return GeneralOneScoreForSmallWinOffensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress) {
				return GeneralOneScoreForSuppressOffensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin) {
				return GeneralOneScoreForSmallWinOffensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose) {
				return GeneralOneScoreForSmallLoseOffensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose) {
				return GeneralOneScoreForSmallLoseOffensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle) {
				return GeneralOneScoreForDebacleOffensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue) {
				return GeneralOneScoreForFaultAndPursueOffensive();
			}
			return GeneralOneScoreForLastFaultOffensive();
		}
		else {
			if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin) {
				return GeneralOneScoreForSamllWinDefensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress) {
				return GeneralOneScoreForSuppressDefensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin) {
				return GeneralOneScoreForSamllWinDefensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose) {
				return GeneralOneScoreForSamllLoseDefensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose) {
				return GeneralOneScoreForSamllLoseDefensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle) {
				return GeneralOneScoreForDebacleDefensive();
			}
			else if(RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue) {
				return GeneralOneScoreForFaultAndPursueDefensive();
			}
			return GeneralOneScoreForLastFaultDefensive();
		}

	}

	/// <summary>
	/// Fallback average used when no player or level average exists. Levels 1 and 2 give 7 to 10,
	/// level 3 gives 8 to 10, and every other level gives 9 to 10, because the integer Range
	/// excludes 11.
	/// </summary>
	public override int GetRefAvgScore () {
		if(RoundMatchBase.GetInstance().GetCurGameLev() == 1) {
			return UnityEngine.Random.Range(7,11);
		}
		else if(RoundMatchBase.GetInstance().GetCurGameLev() == 2) {
			return UnityEngine.Random.Range(7,11);
		}
		else if(RoundMatchBase.GetInstance().GetCurGameLev() == 3) {
			return UnityEngine.Random.Range(8,11);
		}
		return UnityEngine.Random.Range(9,11);
	}

	/// <summary>
	/// Picks one of the AiFaultType values with underlying numbers 0, 1 or 2, each with equal
	/// chance.
	/// </summary>
	protected override void GenaralFaultType () {
		int randomTypeNum = UnityEngine.Random.Range (0, 3);
		aiFaultType = (AiFaultType)randomTypeNum;
	}

	/// <summary>
	/// A player average of 5 or less, including the 0 returned when no records exist, is treated as
	/// too weak to copy and is replaced by the level-based estimate.
	/// </summary>
	protected int GetExpectAvgScore () {
		int expectScore = GetPlayerCurAvgScore ();
		if (expectScore <= 5) {
			expectScore = GetArrowAvgScoreWhenPlyerScoreZero ();
		}
		return expectScore;
	}

	protected int GetArrowAvgScoreWhenPlyerScoreZero () {
		int ensureRandomBad = 3;
		// Integer division by 3 keeps this estimate low. For example, a level average of 25 gives
		// 8, and a level average below 3 gives 0, which switches to the random reference average.
		int avgScore = RoundMatchBase.GetInstance().GetCurLevelAvgScore() / ensureRandomBad;
		if(avgScore == 0) {
			int refAvg = GetRefAvgScore();
			// When a win is expected the estimate is raised by one, but only while it is below 10,
			// so it never passes 10 from this step.
			if(RoundMatchBase.GetInstance().IsExpectWin()) {
				if(refAvg >= 10) {
					return refAvg;
				}
				return refAvg + 1;
			}
			return refAvg;
		}
		// For example, an avgScore of 8 with a win expected returns 9, while 10 stays 10.
		if(RoundMatchBase.GetInstance().IsExpectWin()) {
			if(avgScore >= 10) {
				return avgScore;
			}
			return avgScore + 1;
		}
		return avgScore;
	}

	/// <summary>
	/// The last step for every per-outcome generator, so its rules decide the final range of every
	/// integer arrow score: 0 to 10.
	/// </summary>
	private int MakeScoreInRange (int score, int expectScore) {
		// The forced miss triggers at most once, because the arrow index is cleared to -1 as it
		// fires. It returns 0 without setting a fault type, so the caller's none branch applies to
		// the exactScore.
		if(RoundMatchBase.GetInstance().aiMustFailedArrow > 0
		   && RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow) {
			RoundMatchBase.GetInstance().aiMustFailedArrow = -1;
			return 0;
		}
		int willToScore = score;
		// A planned score of 0 or less becomes a real attempt one time in three, when toDefault
		// equals 1. In the other two cases, or when the retry is still 0 or less, it becomes a
		// miss with a random fault type.
		if (willToScore <= 0) {
			int toDefault = UnityEngine.Random.Range (0, 3);
			if (toDefault == 1) {
				willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
				if (willToScore <= 0) {
					willToScore = 0;
					GenaralFaultType ();
				}
			} else {
				willToScore = 0;
				GenaralFaultType ();
			}
		} else {
			// The catch-up formulas in the generators can ask for more than one arrow can give, so
			// this caps the score at 10.
			if (willToScore > 10) {
				willToScore = 10;
			}
		}
		return willToScore;
	}

	/// <summary>
	/// Round 1 rolls near the expected score. Later rounds aim at the score gap, with a rule per
	/// round for how far otherScore is ahead.
	/// </summary>
	protected int GeneralOneScoreForSmallWinOffensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if (RoundDataManager.gameRound == 1) {
			willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 3);
		} else if (RoundDataManager.gameRound == 2) {
			// When otherScore leads by 5 to 10, two rolls in three stay near the expected score,
			// and one in three uses the gap formula.
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5
			   && RoundDataManager.otherScore <= RoundDataManager.selfScore + 10) {
				int randomForMoreBadPosi = 3;
				int rand = UnityEngine.Random.Range(0, randomForMoreBadPosi);
				if (rand != 0) {
					willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
				} else {
					int ranOffset = UnityEngine.Random.Range (-1, 3);
					int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
					// The score is chosen so that otherScore plus this arrow equals selfScore +
					// expectScore + offset. For example, self 20, other 18, expect 8 and offset 1
					// give 29 - 18 = 11, which MakeScoreInRange caps at 10.
					willToScore = ensureScore - RoundDataManager.otherScore;
				}
			} else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 10) {
				willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
			} else {
				int ranOffset = UnityEngine.Random.Range (-1, 3);
				int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		} else {
			// From round 3 on, a lead of more than 3 means only a roll of expect to expect+3, and
			// otherwise the gap formula with a non-negative offset.
			if (RoundDataManager.otherScore > RoundDataManager.selfScore + 3) {
				willToScore = UnityEngine.Random.Range (expectScore, expectScore + 4);
			}
			else {
				int ranOffset = UnityEngine.Random.Range(0, 4);
				int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}
	
	/// <summary>
	/// Unlike the offensive version, the gap target here leaves out expectScore, aiming otherScore
	/// plus the arrow at selfScore plus a small offset. Rounds 1 and 2 share one rule.
	/// </summary>
	protected int GeneralOneScoreForSamllWinDefensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if (RoundDataManager.gameRound <= 2) {
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5
			    && RoundDataManager.otherScore < RoundDataManager.selfScore + 3) {
				int randomForMoreBadPosi = 3;
				int rand = UnityEngine.Random.Range(0, randomForMoreBadPosi);
				if (rand != 0) {
					willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
				} else {
					int ranOffset = UnityEngine.Random.Range (0, 3);
					int ensureScore = RoundDataManager.selfScore + ranOffset;
					// A negative result here, when otherScore already exceeds the target, is sent
					// to MakeScoreInRange's miss or retry rule.
					willToScore = ensureScore - RoundDataManager.otherScore;
				}
			} else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 3) {
				willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
			} else {
				int ranOffset = UnityEngine.Random.Range (-2, 3);
				int ensureScore = RoundDataManager.selfScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		}
		else {
			// From round 3, anything short of otherScore trailing by more than 4 stays near the
			// expected score.
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 4) {
				willToScore = UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
			}
			else {
				int ranOffset = UnityEngine.Random.Range(0, 4);
				int ensureScore = RoundDataManager.selfScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}
	

	/// <summary>
	/// Suppress always aims above the expected score, from expect+1 to expect+3, before the cap to
	/// 10.
	/// </summary>
	protected int GeneralOneScoreForSuppressOffensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		willToScore = UnityEngine.Random.Range (expectScore + 1, expectScore + 4);
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}
	
	/// <summary>
	/// The defensive Suppress range is one narrower, expect+1 to expect+2.
	/// </summary>
	protected int GeneralOneScoreForSuppressDefensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		willToScore = UnityEngine.Random.Range (expectScore + 1, expectScore + 3);
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}

	/// <summary>
	/// Works like the small-win offensive generator with every offset shifted down, so the gap
	/// formula tends to leave otherScore just under or near selfScore + expectScore.
	/// </summary>
	protected int GeneralOneScoreForSmallLoseOffensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if (RoundDataManager.gameRound == 1) {
			willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore + 3);
		} else if (RoundDataManager.gameRound == 2) {
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 5
			    && RoundDataManager.otherScore <= RoundDataManager.selfScore + 10) {
				int randomForMoreBadPosi = 3;
				int rand = UnityEngine.Random.Range(0, randomForMoreBadPosi);
				if (rand != 0) {
					willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore + 1);
				} else {
					int ranOffset = UnityEngine.Random.Range (-2, 2);
					int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
					willToScore = ensureScore - RoundDataManager.otherScore;
				}
			} else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 10) {
				willToScore =  UnityEngine.Random.Range (expectScore - 1, expectScore + 2);
			} else {
				int ranOffset = UnityEngine.Random.Range (-2, 2);
				int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		} else {
			if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5) {
				willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore + 1);
			}
			else {
				// The offset of -2 to 0 never aims above selfScore + expectScore in the late
				// rounds.
				int ranOffset = UnityEngine.Random.Range (-2, 1);
				int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}
	
	/// <summary>
	/// Defensive losing rolls top out at expect-1, because the integer Range excludes its upper
	/// bound, and the gap offsets stay at or below +2.
	/// </summary>
	protected int GeneralOneScoreForSamllLoseDefensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if (RoundDataManager.gameRound <= 2) {
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5
			    && RoundDataManager.otherScore < RoundDataManager.selfScore + 3) {
				int randomForMoreBadPosi = 3;
				int rand = UnityEngine.Random.Range(0, randomForMoreBadPosi);
				if (rand != 0) {
					willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore );
				} else {
					int ranOffset = UnityEngine.Random.Range (-2, 2);
					int ensureScore = RoundDataManager.selfScore + ranOffset;
					willToScore = ensureScore - RoundDataManager.otherScore;
				}
			} else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 3) {
				willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore);
			} else {
				int ranOffset = UnityEngine.Random.Range (-2, 3);
				int ensureScore = RoundDataManager.selfScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		}
		else {
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 4) {
				willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );
			}
			else {
				// A negative offset always aims otherScore plus the arrow below selfScore, so a
				// large deficit often ends in a miss or a retry.
				int ranOffset = UnityEngine.Random.Range(-3, 0);
				int ensureScore = RoundDataManager.selfScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}

	/// <summary>
	/// All direct rolls are expect-3 to expect-1. The gap formula is used only from round 2 on,
	/// when otherScore leads by 6 to 10, and then on a coin flip.
	/// </summary>
	protected int GeneralOneScoreForDebacleOffensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if (RoundDataManager.gameRound == 1) {
			willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );
		} else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 6
		           && RoundDataManager.otherScore < RoundDataManager.selfScore + 11) {
			int randomForMoreBadPosi = 2;
			int rand = UnityEngine.Random.Range(0, randomForMoreBadPosi);
			if (rand == 0) {
				willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );
			} else {
				int ranOffset = UnityEngine.Random.Range (-3, 0);
				int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		} else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 11) {
			willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore);
		} else {
			willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}
	
	protected int GeneralOneScoreForDebacleDefensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		// Inside a five-point band either way, round 1 uses the gap formula three times in four,
		// and later rounds one time in two.
		if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 5
		    && RoundDataManager.otherScore < RoundDataManager.selfScore + 5) {
			int randomForMoreBadPosi = 2;
			if (RoundDataManager.gameRound == 1) {
				randomForMoreBadPosi = 4;
			}
			int rand = UnityEngine.Random.Range(0, randomForMoreBadPosi);
			if (rand == 0) {
				willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );
			}
			else if(RoundDataManager.gameRound <= 2) {
				// Rounds 1 and 2 aim slightly above selfScore (offset -1 to 2), and later rounds
				// aim below it (offset -3 to -1).
				int ranOffset = UnityEngine.Random.Range(-1, 3);
				int ensureScore = RoundDataManager.selfScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
			else {
				int ranOffset = UnityEngine.Random.Range(-3, 0);
				int ensureScore = RoundDataManager.selfScore + ranOffset;
				willToScore = ensureScore - RoundDataManager.otherScore;
			}
		} else if (RoundDataManager.otherScore > RoundDataManager.selfScore + 5) {
			willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );
		} else {
			willToScore = UnityEngine.Random.Range (expectScore - 3, expectScore );	
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}

	/// <summary>
	/// On the chosen forced-miss arrow, this returns 0 with a random fault type before
	/// MakeScoreInRange runs. It does not clear aiMustFailedArrow, unlike the forced miss in
	/// MakeScoreInRange.
	/// </summary>
	protected int GeneralOneScoreForFaultAndPursueOffensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if(RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow) {
			GenaralFaultType();
			return 0;
		}
		if (RoundDataManager.gameRound <= 2) {
			willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore + 3);
		}
		else {
			int ranOffset = UnityEngine.Random.Range(-3, 1);
			// After round 2 the target is selfScore + expectScore with an offset of -3 to 0, so
			// otherScore can stay close to or just under it.
			int ensureScore = RoundDataManager.selfScore + expectScore + ranOffset;
			willToScore = ensureScore - RoundDataManager.otherScore;
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}

	protected int GeneralOneScoreForFaultAndPursueDefensive () {
		int expectScore = GetExpectAvgScore ();
		int willToScore = 0;
		if(RoundDataManager.gameRound == RoundMatchBase.GetInstance().aiMustFailedArrow) {
			GenaralFaultType();
			return 0;
		}
		if (RoundDataManager.gameRound <= 2) {
			willToScore = UnityEngine.Random.Range (expectScore - 2, expectScore + 3);
		}
		else {
			int ranOffset = UnityEngine.Random.Range(-3, 1);
			// The defensive target leaves out expectScore and aims otherScore plus the arrow at
			// selfScore minus 0 to 3.
			int ensureScore = RoundDataManager.selfScore + ranOffset;
			willToScore = ensureScore - RoundDataManager.otherScore;
		}
		willToScore = MakeScoreInRange (willToScore, expectScore);
		return willToScore;
	}

	/// <summary>
	/// lastFault reuses the faultAndPursue rules, because both take their forced-miss arrow from
	/// GetAiMustFailedArrow.
	/// </summary>
	protected int GeneralOneScoreForLastFaultOffensive () {
		return GeneralOneScoreForFaultAndPursueOffensive ();
	}

	protected int GeneralOneScoreForLastFaultDefensive () {
		return GeneralOneScoreForFaultAndPursueDefensive ();
	}
}
