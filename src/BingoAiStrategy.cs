/*
 * Chooses where a computer opponent aims its next shot on a board of bingo cards, each with a
 * score and a status such as hidden, shown or banned. CalAiOneShootResult and CalExtraTimeResult
 * clear the fault state and call GeneralScoreWithExpectResult, which picks a strategy family from
 * the match's expected result, whether the player is on the offensive, and the game level. Each
 * strategy finds the highest-scoring shown card. It then uses the round, the character and the gap
 * between otherScore and selfScore to pick one of the helpers and a threshold. Those helpers weigh
 * the shown card against hidden ones; some filter hidden cards by score to steer the outcome, and
 * some replace the aim with a deliberate miss. Whichever branch runs, the result is one
 * TargetAndScore holding a card index, that card's score and a hit node obtained from bingoTarget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BingoAiStrategy : RoundAiStrategyBase
{
	/// <summary>
	/// Starts with no fault chosen; within this class only GenaralFaultType, reached through
	/// GetAiFaultResult, sets a fault value.
	/// </summary>
	public override void Init()
	{
		this.aiFaultType = AiFaultType.none;
	}

	/// <summary>
	/// Clears aiFaultType before computing, so a fault chosen on an earlier shot does not stay set
	/// when this shot's path picks no fault; the returned TargetAndScore comes entirely from
	/// GeneralScoreWithExpectResult.
	/// </summary>
	public override TargetAndScore CalAiOneShootResult()
	{
		this.aiFaultType = AiFaultType.none;
		TargetAndScore otherPlayerResult = this.GeneralScoreWithExpectResult();
		return otherPlayerResult;
	}

	/// <summary>
	/// Uses the same selection as a normal shot, including the reset of aiFaultType, so an
	/// extra-time shot follows the same expected-result rules.
	/// </summary>
	public override TargetAndScore CalExtraTimeResult()
	{
		this.aiFaultType = AiFaultType.none;
		TargetAndScore otherPlayerResult = this.GeneralScoreWithExpectResult();
		return otherPlayerResult;
	}

	/// <summary>
	/// Returns the index of the highest shown card, or a negative value when no card is shown. In
	/// the negative case targetAndScore is already filled with a random hidden card, so callers
	/// must return the result as it is and never index with the negative value. If no card is
	/// hidden either, GetHideCardRandom falls back to index 0.
	/// </summary>
	protected int CheckHasShowCard(ref TargetAndScore targetAndScore)
	{
		int maxShowCardIndex = this.GetMaxShowCardIndex();
		if (maxShowCardIndex < 0)
		{
			targetAndScore.paramIndex = this.GetHideCardRandom(0);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		return maxShowCardIndex;
	}

	/// <summary>
	/// Same contract as CheckHasShowCard, but with no shown card it aims at the lowest-scoring
	/// hidden card, the first one on ties, instead of a random one. The lose, fault and debacle
	/// strategies call it, so their fallback shot takes the smallest hidden score on the board.
	/// </summary>
	protected int CheckHasShowCardForCheating(ref TargetAndScore targetAndScore)
	{
		int maxShowCardIndex = this.GetMaxShowCardIndex();
		if (maxShowCardIndex < 0)
		{
			targetAndScore.paramIndex = this.GetLeastHideCardIndex(0);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		return maxShowCardIndex;
	}

	/// <summary>
	/// Behaves exactly like CheckHasShowCard: with no shown card it picks a random hidden card,
	/// falling back to index 0 when none is hidden.
	/// </summary>
	protected int CheckHasShowCardWinCheating(ref TargetAndScore targetAndScore)
	{
		int maxShowCardIndex = this.GetMaxShowCardIndex();
		if (maxShowCardIndex < 0)
		{
			targetAndScore.paramIndex = this.GetHideCardRandom(0);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		return maxShowCardIndex;
	}

	/// <summary>
	/// Sums the qualifying scores and divides with integer division, so the fraction is dropped:
	/// scores 3, 9, 12, 8 and 2 give 34 / 5 = 6. Banned cards and any other status are left out,
	/// and with no qualifying card the result is 0 rather than a division by zero.
	/// </summary>
	protected int GetCurRealAvgScore()
	{
		int totalScore = 0;
		int cardCount = 0;
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			// Both hidden and shown cards count toward the average, so the shown card's own score is
			// part of the value it is compared against.
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide || this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.show)
			{
				totalScore += this.bingoTarget.bingoInfos[i].score;
				cardCount++;
			}
		}
		if (cardCount > 0)
		{
			return totalScore / cardCount;
		}
		return 0;
	}

	/// <summary>
	/// All average comparisons in this class go through this wrapper, so a change to the averaging
	/// here changes the round-1 tests and GetShowCardFirst everywhere.
	/// </summary>
	protected int GetCurAvgScore()
	{
		return this.GetCurRealAvgScore();
	}

	/// <summary>
	/// Plain strategy with no score filtering, used by the offensive family, which
	/// GeneralScoreWithExpectResult picks when IsPlayerOnTheOffensive is false. Round 1 compares
	/// the shown card with the board average. Rounds 2 to 4 call GetShowCardFirst with a threshold
	/// set by character. Later rounds depend on whether otherScore has caught up with selfScore and
	/// on the character.
	/// </summary>
	protected TargetAndScore BingoOpenFirstOffensive()
	{
		TargetAndScore result = new TargetAndScore();
		int curAvgScore = this.GetCurAvgScore();
		int maxShowCardIndex = this.CheckHasShowCard(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		// Round 1 example: a shown card of 8 against an average of 6 is taken. A shown card of 5
		// against 6 sends the shot to a random hidden card instead, which may score more or less
		// than 5.
		if (RoundDataManager.gameRound == 1)
		{
			int score = this.bingoTarget.bingoInfos[maxShowCardIndex].score;
			if (score > curAvgScore)
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else
			{
				// Passing maxShowCardIndex keeps the shot on the shown card if no hidden card is
				// left.
				result.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			// Rounds 2 to 4: a Publicity character may switch to a hidden card when at least half
			// the hidden cards beat the shown one and the shown card is not above the average. A
			// threshold of -1 turns that switch off, so other characters leave the shown card only
			// when every hidden card beats it.
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, 0.5f);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
		{
			// From round 5, when otherScore is at least selfScore, the threshold rises to 0.6: for
			// example 3 of 5 hidden cards must beat the shown one before a hidden card is tried.
			this.GetShowCardFirst(ref result, maxShowCardIndex, 0.6f);
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
		{
			// When otherScore trails, Publicity uses GetHighprobHideFirst, which leaves the shown
			// card once more than 30 percent of hidden cards beat it. Conservative keeps to the
			// shown card, and other characters take the coin-flip path of GetCardWhenBehind.
			this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.3f);
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
		{
			this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
		}
		else
		{
			this.GetCardWhenBehind(ref result, maxShowCardIndex, 0.5f);
		}
		return result;
	}

	/// <summary>
	/// Plain strategy for the defensive family, picked when IsPlayerOnTheOffensive is true. It has
	/// no round-1 average test of its own: rounds 1 to 3 go straight to GetShowCardFirst. From
	/// round 4 the choice turns on whether otherScore plus the shown card's score reaches
	/// selfScore.
	/// </summary>
	protected TargetAndScore BingoOpenFirstDefensive()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCard(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundDataManager.gameRound <= 3)
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, 0.5f);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				// Round 4 example: otherScore 20, shown card 6 and selfScore 25 give 26 >= 25, so
				// the shown card is taken. With otherScore 10 and a shown card of 5, the gap 15 -
				// 25 = -10 is below -7, so GetHighprobHideFirst runs with 0.33. A gap from -7 to
				// -1 goes to GetCardWhenBehind.
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
				{
					result.paramIndex = maxShowCardIndex;
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - RoundDataManager.selfScore < -7)
				{
					this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.33f);
				}
				else
				{
					this.GetCardWhenBehind(ref result, maxShowCardIndex, 0.5f);
				}
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				// Conservative applies the same first test. When far behind, with a gap below -10,
				// it still prefers the shown card and leaves it only when at least 69 percent of
				// hidden cards beat it and it is not above the average.
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
				{
					result.paramIndex = maxShowCardIndex;
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - RoundDataManager.selfScore < -10)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, 0.69f);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				// Other characters use the same first test, a far-behind cutoff of -9 that sends
				// them to GetHighprobHideFirst, and GetCardWhenBehind with 0.6 for the middle
				// band.
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - RoundDataManager.selfScore < -9)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.33f);
			}
			else
			{
				this.GetCardWhenBehind(ref result, maxShowCardIndex, 0.6f);
			}
		}
		else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
		{
			// From round 5, reaching selfScore keeps the shot on the shown card unless every
			// hidden card beats it. Otherwise GetCardWhenBehind with 0 means its second half takes
			// a random hidden card whenever any hidden card beats the shown one.
			this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
		}
		else
		{
			this.GetCardWhenBehind(ref result, maxShowCardIndex, 0f);
		}
		return result;
	}

	/// <summary>
	/// Win-steering offensive strategy. Besides the plain helpers it calls
	/// GetShowCardFirstMustWinCheating, which only draws hidden cards scoring at least the shown
	/// card, and GetShowCardFirstWinCheating, whose filter direction follows IsExpectWin. In rounds
	/// 2 to 4 the gap otherScore - selfScore selects the helper; from round 5 it depends on whether
	/// otherScore has caught up and on the character.
	/// </summary>
	protected TargetAndScore BingoOpenFirstWinOffensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int curAvgScore = this.GetCurAvgScore();
		int maxShowCardIndex = this.CheckHasShowCard(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		// Round 1: a shown card above the average is taken. Otherwise Conservative still takes it,
		// and other characters draw a hidden card through GetHideCardRandomCheating with the shown
		// score as the reference.
		if (RoundDataManager.gameRound == 1)
		{
			int score = this.bingoTarget.bingoInfos[maxShowCardIndex].score;
			if (score > curAvgScore)
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else
			{
				// Because the shown card's score is the reference, with IsExpectWin true the draw
				// keeps only hidden cards at least as high as the shown card; if none qualifies,
				// it returns the shown card.
				result.paramIndex = this.GetHideCardRandomCheating(this.bingoTarget.bingoInfos[maxShowCardIndex].score, maxShowCardIndex);
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
		}
		else if (RoundDataManager.gameRound <= 3)
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				// Rounds 2 and 3 example for Publicity: otherScore 30 and selfScore 24 give a gap
				// of 6, which is at least 5, so the plain GetShowCardFirst runs. A gap of 0 falls
				// in -5 to 4 and uses the win-filtered helper. A gap of -8 uses the must-win
				// helper with the lower threshold 0.33, which switches to a large hidden card more
				// readily.
				if (RoundDataManager.otherScore - RoundDataManager.selfScore >= 5)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, 0.5f);
				}
				else if (RoundDataManager.otherScore - RoundDataManager.selfScore >= -5)
				{
					this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
			}
			else if (RoundDataManager.otherScore - RoundDataManager.selfScore >= 5)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else if (RoundDataManager.otherScore - RoundDataManager.selfScore >= -5)
			{
				this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
			}
			else
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			// Round 4 uses only the filtered helpers. Publicity always uses the must-win variant,
			// with thresholds 0.5, 0.4 and 0.3 as the gap drops past 0 and -3. Other characters
			// use the win variant at 0.6 when not behind.
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (RoundDataManager.otherScore - RoundDataManager.selfScore >= 0)
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else if (RoundDataManager.otherScore - RoundDataManager.selfScore >= -3)
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (RoundDataManager.otherScore - RoundDataManager.selfScore >= 0)
			{
				this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
			}
			else if (RoundDataManager.otherScore - RoundDataManager.selfScore >= -3)
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
			}
		}
		else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
		{
			// From round 5 every branch uses the must-win helper. The threshold is 0.6 when
			// otherScore has caught up, and lower when behind: 0.1 for Publicity, 0.4 for
			// Conservative and 0.25 otherwise. A trailing side therefore switches to a large
			// hidden card as soon as a small share of hidden cards beats the shown one.
			this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
		{
			this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
		{
			this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
		}
		else
		{
			this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.25f);
		}
		return result;
	}

	/// <summary>
	/// Win-steering defensive strategy. It branches by character first, then by round, and measures
	/// the position as otherScore plus the shown card's score against selfScore, with small margins
	/// that differ per round.
	/// </summary>
	protected TargetAndScore BingoOpenFirstWinDefensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCard(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
		{
			if (RoundDataManager.gameRound == 1)
			{
				this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				// Publicity rounds 2 and 3 example: otherScore 10, shown card 6 and selfScore 20
				// give 10 + 6 + 3 = 19 <= 20, so the plain helper with -1 runs. With selfScore 18
				// the sum 19 exceeds it, and the win-filtered helper runs with 0.5.
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 3 <= RoundDataManager.selfScore)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				// Round 4: when the sum minus 5 still reaches selfScore, the plain helper runs.
				// Within a margin of 2, the must-win helper uses 0.4; further behind, it uses 0.3.
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - 5 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 2 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
		{
			// Conservative keeps to the plain helper in rounds 1 and 2. In round 3 a shortfall of
			// up to 7 still counts as close enough for the plain helper, and only a larger deficit
			// switches to the must-win helper.
			if (RoundDataManager.gameRound <= 2)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 7 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				// Conservative round 4: reaching selfScore uses the win helper at 0.5, a deficit
				// within 4 uses it at 0.33, and anything worse uses the must-win helper at 0.2.
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.2f);
				}
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundDataManager.gameRound <= 2)
		{
			// Other characters follow the Conservative layout, with a round-3 margin of 6 and
			// must-win thresholds of 0.5 and 0.33 in round 4.
			this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
		}
		else if (RoundDataManager.gameRound <= 3)
		{
			if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 6 >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else
			{
				this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
		}
		else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
		{
			this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
		}
		else
		{
			this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
		}
		return result;
	}

	/// <summary>
	/// Rolls 0 to 8, since Unity's integer Random.Range excludes its upper bound. A roll of 0 gives
	/// timeout (1 in 9), 1 to 4 give outTarget (4 in 9), and 5 to 8 give lowScore (4 in 9). This
	/// class clears the stored value again only in Init, CalAiOneShootResult and
	/// CalExtraTimeResult.
	/// </summary>
	protected override void GenaralFaultType()
	{
		int faultRoll = UnityEngine.Random.Range(0, 9);
		if (faultRoll == 0)
		{
			this.aiFaultType = AiFaultType.timeout;
		}
		else if (faultRoll < 5)
		{
			this.aiFaultType = AiFaultType.outTarget;
		}
		else
		{
			this.aiFaultType = AiFaultType.lowScore;
		}
	}

	/// <summary>
	/// Replaces the result with a deliberate mistake; anything already in targetAndScore is
	/// overwritten on every path. timeout and outTarget both aim at the highest shown card: timeout
	/// takes its node from GetInPointIndexRandom, outTarget from GetOutPointIndexRandom. lowScore
	/// hands over to GetLowScorePoint.
	/// </summary>
	protected void GetAiFaultResult(ref TargetAndScore targetAndScore, int maxShowCardIndex)
	{
		this.GenaralFaultType();
		if (this.aiFaultType == AiFaultType.timeout)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else if (this.aiFaultType == AiFaultType.outTarget)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetOutPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			this.GetLowScorePoint(ref targetAndScore, maxShowCardIndex);
		}
	}

	/// <summary>
	/// Collects every banned card plus every card of any other status that scores below the highest
	/// shown card, then picks one uniformly. The shown card never qualifies, since its score is not
	/// below itself. Example: a shown max of 8, with a hidden 3, a shown 5 and a banned 12, gives
	/// three candidates, one third each.
	/// </summary>
	protected void GetLowScorePoint(ref TargetAndScore targetAndScore, int maxShowCardIndex)
	{
		List<int> candidates = new List<int>();
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.ban)
			{
				candidates.Add(i);
			}
			else if (this.bingoTarget.bingoInfos[i].score < this.bingoTarget.bingoInfos[maxShowCardIndex].score)
			{
				candidates.Add(i);
			}
		}
		if (candidates.Count <= 0)
		{
			// The shown card is the fallback, so a board with nothing lower and nothing banned
			// yields an ordinary in-target shot at it.
			candidates.Add(maxShowCardIndex);
		}
		int index = UnityEngine.Random.Range(0, candidates.Count);
		targetAndScore.paramIndex = candidates[index];
		targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
		targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
	}

	/// <summary>
	/// Lose-steering offensive strategy. It mixes deliberate faults from GetAiFaultResult with
	/// GetShowCardFirstLoseCheating and with filtered hidden draws. With no shown card, it aims at
	/// the lowest hidden card via CheckHasShowCardForCheating.
	/// </summary>
	protected TargetAndScore BingoOpenFirstLoseOffensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCardForCheating(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		// Round 1: a fault comes with chance 1 in 6, or 1 in 4 from level 4 upward. Otherwise
		// Publicity draws a filtered hidden card 1 time in 3, and every other case shoots the
		// shown card.
		if (RoundDataManager.gameRound == 1)
		{
			int maxValue = 6;
			if (RoundDataManager.curLevel >= 4)
			{
				maxValue = 4;
			}
			if (UnityEngine.Random.Range(0, maxValue) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					result.paramIndex = this.GetHideCardRandomCheating(this.bingoTarget.bingoInfos[maxShowCardIndex].score, maxShowCardIndex);
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
				else
				{
					result.paramIndex = maxShowCardIndex;
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
			}
			else
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			// Rounds 2 to 4: Publicity uses the lose helper with 0.5 when otherScore lies between
			// selfScore - 6 and selfScore + 12, and with 0.33 outside that band. Other characters
			// stay on the plain helper unless they are more than 6 behind, which switches them to
			// the lose helper at 0.4.
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 13)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 6)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 6)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
			}
		}
		else
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 3)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
				}
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				int maxValue2 = 4;
				if (RoundDataManager.curLevel >= 4)
				{
					maxValue2 = 3;
				}
				if (UnityEngine.Random.Range(0, maxValue2) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
				}
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else if (UnityEngine.Random.Range(0, 4) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		return result;
	}

	/// <summary>
	/// Lose-steering defensive strategy, laid out by character and round like
	/// BingoOpenFirstWinDefensiveWithCheating. It mostly uses the lose helper in place of the win
	/// helpers and mixes in fault rolls; Publicity's far-behind round-4 branch still uses the
	/// must-win helper.
	/// </summary>
	protected TargetAndScore BingoOpenFirstLoseDefensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCardForCheating(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
		{
			if (RoundDataManager.gameRound == 1)
			{
				// Publicity round 1: a fault 1 time in 6, otherwise the lose helper at 0.5.
				if (UnityEngine.Random.Range(0, 6) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 3 <= RoundDataManager.selfScore)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				// Publicity round 4: when the sum minus 5 still reaches selfScore, the shot faults
				// 1 time in 3. Within a margin of 2 it uses the lose helper at 0.4, and further
				// behind it switches to the must-win helper at 0.3.
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - 5 >= RoundDataManager.selfScore)
				{
					if (UnityEngine.Random.Range(0, 3) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 2 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
		{
			// Conservative round 1 faults with chance 1 in 8, or 1 in 4 from level 4, and
			// otherwise uses the plain helper with -1.
			if (RoundDataManager.gameRound == 1)
			{
				int maxValue = 8;
				if (RoundDataManager.curLevel >= 4)
				{
					maxValue = 4;
				}
				if (UnityEngine.Random.Range(0, maxValue) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 7 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
				{
					// Range(0, 5) >= 3 is true for 3 and 4, which gives a fault chance of 2 in 5.
					if (UnityEngine.Random.Range(0, 5) >= 3)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.2f);
				}
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 5) >= 3)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundDataManager.gameRound <= 2)
		{
			// Other characters use the plain helper in rounds 1 and 2. Round 3 switches to the
			// lose helper only when the sum plus 6 stays below selfScore. Round 4 faults 1 time in
			// 4 when the sum plus 4 reaches selfScore.
			this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
		}
		else if (RoundDataManager.gameRound <= 3)
		{
			if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 6 >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
		}
		else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else
		{
			this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
		}
		return result;
	}

	/// <summary>
	/// Fault-heavy lose strategy for the offensive family. Most branches first roll for a fault,
	/// commonly 1 in 3, before falling back to the same kinds of helpers as
	/// BingoOpenFirstLoseOffensiveWithCheating.
	/// </summary>
	protected TargetAndScore BingoOpenFirstFaultLoseOffensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCardForCheating(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundDataManager.gameRound == 1)
		{
			// Round 1 faults 1 time in 3 before making the same shown-or-filtered choice as the
			// plain lose strategy.
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					result.paramIndex = this.GetHideCardRandomCheating(this.bingoTarget.bingoInfos[maxShowCardIndex].score, maxShowCardIndex);
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
				else
				{
					result.paramIndex = maxShowCardIndex;
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
			}
			else
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			// Rounds 2 to 4 for Publicity with otherScore 13 or more ahead: 1/3 faults from the
			// first roll, then 2/5 of the remaining 2/3 from Range(0, 5) >= 3. That makes 1/3 +
			// 4/15 = 3/5 of shots a fault.
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 13)
				{
					if (UnityEngine.Random.Range(0, 5) >= 3)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
					}
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 6)
				{
					if (UnityEngine.Random.Range(0, 7) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
					}
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				// For non-Publicity characters, after the 1-in-3 fault roll, another 1 in 3 draws
				// a filtered hidden card. When otherScore is no more than 6 below selfScore, the
				// rest use a further 2-in-5 fault roll and the plain helper; otherwise they use
				// the lose helper at 0.4.
				result.paramIndex = this.GetHideCardRandomCheating(this.bingoTarget.bingoInfos[maxShowCardIndex].score, maxShowCardIndex);
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 6)
			{
				if (UnityEngine.Random.Range(0, 5) >= 3)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
			}
		}
		else
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 3)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
				}
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
				}
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		return result;
	}

	/// <summary>
	/// Fault-heavy lose strategy for the defensive family. It is laid out by character then round
	/// like BingoOpenFirstLoseDefensiveWithCheating, with an extra fault roll in front of most
	/// branches.
	/// </summary>
	protected TargetAndScore BingoOpenFirstFaultLoseDefensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCardForCheating(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
		{
			if (RoundDataManager.gameRound == 1)
			{
				// Publicity round 1 faults 1 time in 4. Rounds 2 and 3 fault 1 time in 3, then
				// keep to the plain helper only when the sum plus 3 is still at most selfScore.
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 3 <= RoundDataManager.selfScore)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - 5 >= RoundDataManager.selfScore)
				{
					if (UnityEngine.Random.Range(0, 3) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 2 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (UnityEngine.Random.Range(0, 4) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				// From round 5, Publicity faults 1 in 4 first. If otherScore plus the shown card
				// reaches selfScore, half of the remaining shots fault too, giving 1/4 + 3/8 =
				// 5/8.
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
		{
			// Conservative round 1 faults 1 time in 4 and otherwise uses the plain helper.
			if (RoundDataManager.gameRound == 1)
			{
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 7 <= RoundDataManager.selfScore)
				{
					// Conservative round 3 rolls 1 in 4 for a fault first. When the sum plus 7 is
					// at most selfScore, another 1 in 4 of the rest fault, so 1/4 + 3/16 = 7/16 of
					// shots in that case.
					if (UnityEngine.Random.Range(0, 4) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
					}
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				if (UnityEngine.Random.Range(0, 5) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore + 10)
				{
					// Round 4 example: otherScore 20, shown card 8 and selfScore 15 give 28 >= 25.
					// After the 1-in-5 roll, half of the remaining shots fault, 1/5 + 2/5 = 3/5 in
					// all.
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
				{
					if (UnityEngine.Random.Range(0, 3) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.2f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundDataManager.gameRound <= 2)
		{
			// Other characters roll 1 in 3 for a fault in every round band; in rounds 1 and 2 the
			// remaining shots use the plain helper with -1.
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else if (RoundDataManager.gameRound <= 3)
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 6 <= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
		}
		else if (UnityEngine.Random.Range(0, 3) == 0)
		{
			this.GetAiFaultResult(ref result, maxShowCardIndex);
		}
		else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score <= RoundDataManager.selfScore)
		{
			// From round 5 this branch tests <=: when otherScore plus the shown card stays at or
			// below selfScore, another 1 in 3 of the rest fault and the others use the plain
			// helper. Above selfScore, the lose helper runs at 0.1.
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else
		{
			this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
		}
		return result;
	}

	/// <summary>
	/// Debacle strategy for the offensive family. It has the same outline as
	/// BingoOpenFirstFaultLoseOffensiveWithCheating with higher fault rates, for example 1 in 2
	/// instead of 1 in 3 in round 1.
	/// </summary>
	protected TargetAndScore BingoDebacleOffensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCardForCheating(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundDataManager.gameRound == 1)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					result.paramIndex = this.GetHideCardRandomCheating(this.bingoTarget.bingoInfos[maxShowCardIndex].score, maxShowCardIndex);
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
				else
				{
					result.paramIndex = maxShowCardIndex;
					result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
					result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
				}
			}
			else
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			// Rounds 2 to 4 open with a 1-in-3 fault roll for every character.
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				// Publicity 13 or more ahead: 1/3 from the first roll, then Range(0, 3) > 0 faults
				// 2 of 3 of the rest, so 1/3 + 4/9 = 7/9 of shots fault. Between 6 below and 12
				// above, 2 in 5 of the rest fault.
				if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 13)
				{
					if (UnityEngine.Random.Range(0, 3) > 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
					}
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 6)
				{
					if (UnityEngine.Random.Range(0, 5) < 2)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
					}
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				result.paramIndex = this.GetHideCardRandomCheating(this.bingoTarget.bingoInfos[maxShowCardIndex].score, maxShowCardIndex);
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else if (RoundDataManager.otherScore <= RoundDataManager.selfScore - 7)
			{
				// For other characters, once the hidden-card roll misses, being 7 or more below
				// selfScore gives Range(0, 5) >= 2 a 3-in-5 fault chance, with the plain helper
				// otherwise; a smaller deficit uses the lose helper at 0.4.
				if (UnityEngine.Random.Range(0, 5) >= 2)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
			}
		}
		else
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore + 3)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
				}
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 4) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
				}
			}
			else if (RoundDataManager.otherScore >= RoundDataManager.selfScore - 3)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.6f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		return result;
	}

	/// <summary>
	/// Debacle strategy for the defensive family. It uses the same character and round layout as
	/// the fault-lose defensive strategy, with more and larger fault rolls.
	/// </summary>
	protected TargetAndScore BingoDebacleDefensiveWithCheating()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCardForCheating(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
		{
			if (RoundDataManager.gameRound == 1)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				// Publicity rounds 2 and 3 fault 1 time in 2 before anything else.
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 3 <= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score - 5 >= RoundDataManager.selfScore)
				{
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 2 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
				else
				{
					this.GetShowCardFirstMustWinCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.3f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				// From round 5, when the sum reaches selfScore, 1/3 from the first roll plus 2/3
				// of the rest means 7/9 of shots fault.
				if (UnityEngine.Random.Range(0, 3) > 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
		{
			// Conservative faults 1 in 3 in round 1 and opens rounds 2 to 4 with the same roll.
			if (RoundDataManager.gameRound == 1)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else if (RoundDataManager.gameRound <= 3)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 7 <= RoundDataManager.selfScore)
				{
					// Conservative round 3: when the sum plus 7 stays within selfScore, the lose
					// helper runs directly. Otherwise a further 2 in 5 of the remaining shots
					// fault, from Range(0, 5) < 2.
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
				else if (UnityEngine.Random.Range(0, 5) < 2)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
				}
			}
			else if (RoundDataManager.gameRound <= 4)
			{
				if (UnityEngine.Random.Range(0, 3) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore + 10)
				{
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
				{
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						this.GetAiFaultResult(ref result, maxShowCardIndex);
					}
					else
					{
						this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
					}
				}
				else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.2f);
				}
			}
			else if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 3) > 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
			}
		}
		else if (RoundDataManager.gameRound <= 2)
		{
			// Other characters fault 2 in 5 in rounds 1 to 3 before the plain or lose helper runs.
			if (UnityEngine.Random.Range(0, 5) < 2)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else if (RoundDataManager.gameRound <= 3)
		{
			if (UnityEngine.Random.Range(0, 5) < 2)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 6 <= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.5f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score + 4 >= RoundDataManager.selfScore)
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					this.GetAiFaultResult(ref result, maxShowCardIndex);
				}
				else
				{
					this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.4f);
				}
			}
			else
			{
				this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.33f);
			}
		}
		else if (UnityEngine.Random.Range(0, 3) == 0)
		{
			this.GetAiFaultResult(ref result, maxShowCardIndex);
		}
		else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score <= RoundDataManager.selfScore)
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				this.GetAiFaultResult(ref result, maxShowCardIndex);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else if (UnityEngine.Random.Range(0, 2) == 0)
		{
			// Above selfScore after the shot, half of what remains faults and the other half takes
			// the lose helper at 0.1.
			this.GetAiFaultResult(ref result, maxShowCardIndex);
		}
		else
		{
			this.GetShowCardFirstLoseCheating(ref result, maxShowCardIndex, this.bingoTarget.bingoInfos[maxShowCardIndex].score, 0.1f);
		}
		return result;
	}

	/// <summary>
	/// Strategy that leans toward hidden cards through GetHighprobHideFirst. Round 1 uses the same
	/// average test as BingoOpenFirstOffensive. In rounds 2 to 4 it keeps to the shown card while
	/// otherScore is at least selfScore, and otherwise uses ratio thresholds.
	/// </summary>
	protected TargetAndScore HighProHideFirstOffensive()
	{
		TargetAndScore result = new TargetAndScore();
		int curAvgScore = this.GetCurAvgScore();
		int maxShowCardIndex = this.CheckHasShowCard(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundDataManager.gameRound == 1)
		{
			int score = this.bingoTarget.bingoInfos[maxShowCardIndex].score;
			if (score > curAvgScore)
			{
				result.paramIndex = maxShowCardIndex;
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
			else
			{
				result.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
				result.score = this.bingoTarget.bingoInfos[result.paramIndex].score;
				result.hitNode = this.bingoTarget.GetInPointIndexRandom(result.paramIndex);
			}
		}
		else if (RoundDataManager.gameRound <= 3)
		{
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.65f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.3f);
			}
			else
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.5f);
			}
		}
		else if (RoundDataManager.otherScore >= RoundDataManager.selfScore)
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.5f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
			else
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.7f);
			}
		}
		else
		{
			// A threshold of 0 makes GetHighprobHideFirst draw a random hidden card whenever any
			// hidden card beats the shown one.
			this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0f);
		}
		return result;
	}

	/// <summary>
	/// Defensive counterpart of HighProHideFirstOffensive. From round 4 it judges the position by
	/// otherScore plus the shown card's score against selfScore.
	/// </summary>
	protected TargetAndScore HighProHideFirstDefensive()
	{
		TargetAndScore result = new TargetAndScore();
		int maxShowCardIndex = this.CheckHasShowCard(ref result);
		if (maxShowCardIndex < 0)
		{
			return result;
		}
		if (RoundDataManager.gameRound <= 3)
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.5f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 7f);
			}
			else
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.65f);
			}
		}
		else if (RoundDataManager.gameRound <= 4)
		{
			// Example: otherScore 18, shown card 7 and selfScore 24 give 25 >= 24. Publicity then
			// uses threshold 0.6, and other characters keep to the shown card unless every hidden
			// card beats it.
			if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
			{
				if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
				{
					this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.6f);
				}
				else
				{
					this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
				}
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.5f);
			}
			else if (RoundMatchBase.GetInstance().character == AiCharacter.Conservative)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.7f);
			}
			else
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.6f);
			}
		}
		else if (RoundDataManager.otherScore + this.bingoTarget.bingoInfos[maxShowCardIndex].score >= RoundDataManager.selfScore)
		{
			if (RoundMatchBase.GetInstance().character == AiCharacter.Publicity)
			{
				this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0.6f);
			}
			else
			{
				this.GetShowCardFirst(ref result, maxShowCardIndex, -1f);
			}
		}
		else
		{
			this.GetHighprobHideFirst(ref result, maxShowCardIndex, 0f);
		}
		return result;
	}

	/// <summary>
	/// Prefers the highest shown card. If at least one card is hidden and all hidden cards beat it,
	/// a random hidden card is taken. Otherwise a shown card above the board average is kept.
	/// Failing both, the share of hidden cards that beat it is compared with prob; a prob of 0.05
	/// or less, such as the default -1, turns this switch off.
	/// </summary>
	protected void GetShowCardFirst(ref TargetAndScore targetAndScore, int maxShowCardIndex, float prob = -1f)
	{
		int hideCount = this.HowManyHideCard();
		int largerCount = this.HowManyHideCardLargeThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
		if (hideCount == largerCount && largerCount > 0)
		{
			targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			return;
		}
		int curAvgScore = this.GetCurAvgScore();
		if (this.bingoTarget.bingoInfos[maxShowCardIndex].score > curAvgScore)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			// Example: hidden cards 3, 9 and 12 with a shown 5 give 2 / 3 = 0.67, so prob 0.5
			// takes a hidden card and prob 0.7 keeps the shown one. With no hidden cards the
			// division is 0 / 0, a float NaN, which fails the >= test, so the shown card stays.
			float largerRatio = largerCount / (float)hideCount;
			bool pickHide = false;
			if (prob > 0.05f && largerRatio >= prob)
			{
				pickHide = true;
			}
			if (pickHide)
			{
				targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			else
			{
				targetAndScore.paramIndex = maxShowCardIndex;
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
		}
	}

	/// <summary>
	/// Variant of GetShowCardFirst that compares the shown card with refScore instead of the
	/// average, and draws hidden cards through GetHideCardRandomCheating(refScore), whose filter
	/// follows IsExpectWin. Every caller here passes the shown card's own score as refScore, so the
	/// test below is false and the ratio test decides whenever some hidden card does not beat the
	/// shown one.
	/// </summary>
	protected void GetShowCardFirstWinCheating(ref TargetAndScore targetAndScore, int maxShowCardIndex, int refScore, float prob = -1f)
	{
		int hideCount = this.HowManyHideCard();
		int largerCount = this.HowManyHideCardLargeThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
		if (hideCount == largerCount && largerCount > 0)
		{
			targetAndScore.paramIndex = this.GetHideCardRandomCheating(refScore, maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			return;
		}
		if (this.bingoTarget.bingoInfos[maxShowCardIndex].score > refScore)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			float largerRatio = largerCount / (float)hideCount;
			bool pickHide = false;
			if (prob > 0.05f && largerRatio >= prob)
			{
				pickHide = true;
			}
			if (pickHide)
			{
				targetAndScore.paramIndex = this.GetHideCardRandomCheating(refScore, maxShowCardIndex);
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			else
			{
				targetAndScore.paramIndex = maxShowCardIndex;
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
		}
	}

	/// <summary>
	/// Same shape as GetShowCardFirstWinCheating, but every hidden pick goes through
	/// GetLargeHideCardRandomCheatingForWin. The shot therefore lands on one of the two highest
	/// hidden cards scoring at least refScore, or on the shown card when none does.
	/// </summary>
	protected void GetShowCardFirstMustWinCheating(ref TargetAndScore targetAndScore, int maxShowCardIndex, int refScore, float prob = -1f)
	{
		int hideCount = this.HowManyHideCard();
		int largerCount = this.HowManyHideCardLargeThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
		if (hideCount == largerCount && largerCount > 0)
		{
			targetAndScore.paramIndex = this.GetLargeHideCardRandomCheatingForWin(refScore, maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			return;
		}
		if (this.bingoTarget.bingoInfos[maxShowCardIndex].score > refScore)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			float largerRatio = largerCount / (float)hideCount;
			bool pickHide = false;
			if (prob > 0.05f && largerRatio >= prob)
			{
				pickHide = true;
			}
			if (pickHide)
			{
				targetAndScore.paramIndex = this.GetLargeHideCardRandomCheatingForWin(refScore, maxShowCardIndex);
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			else
			{
				targetAndScore.paramIndex = maxShowCardIndex;
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
		}
	}

	/// <summary>
	/// Lose-leaning variant with no average or refScore test. When every hidden card beats the
	/// shown one it rolls 0 to 3: 0 faults, 1 shoots the shown card, and 2 or 3 shoot the lowest
	/// hidden card, so half the time the smallest hidden score is taken. Otherwise the ratio test
	/// decides, and a hidden pick goes through GetHideCardRandomCheating.
	/// </summary>
	protected void GetShowCardFirstLoseCheating(ref TargetAndScore targetAndScore, int maxShowCardIndex, int refScore, float prob = -1f)
	{
		int hideCount = this.HowManyHideCard();
		int largerCount = this.HowManyHideCardLargeThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
		if (hideCount == largerCount && largerCount > 0)
		{
			int choice = UnityEngine.Random.Range(0, 4);
			if (choice == 0)
			{
				this.GetAiFaultResult(ref targetAndScore, maxShowCardIndex);
			}
			else if (choice == 1)
			{
				targetAndScore.paramIndex = maxShowCardIndex;
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			else
			{
				targetAndScore.paramIndex = this.GetLeastHideCardIndex(maxShowCardIndex);
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			return;
		}
		// hideCount can be 0 here only when largerCount is also 0, because the check above needs
		// largerCount > 0. The 0 / 0 NaN then fails the >= test, and the shown card is used.
		float largerRatio = largerCount / (float)hideCount;
		bool pickHide = false;
		if (prob > 0.05f && largerRatio >= prob)
		{
			pickHide = true;
		}
		if (pickHide)
		{
			targetAndScore.paramIndex = this.GetHideCardRandomCheating(refScore, maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
	}

	/// <summary>
	/// Mirror of GetShowCardFirstMustWinCheating for losing. It counts hidden cards below the shown
	/// score and keeps the shown card when that card is below refScore. Otherwise it switches to
	/// one of the two lowest hidden cards at or below refScore when the share of smaller hidden
	/// cards reaches prob.
	/// </summary>
	protected void GetShowCardFirstMustLoseCheating(ref TargetAndScore targetAndScore, int maxShowCardIndex, int refScore, float prob = -1f)
	{
		int hideCount = this.HowManyHideCard();
		int smallerCount = this.HowManyHideCardLetterThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
		// The all-smaller shortcut needs at least one hidden card, just as the larger-card test in
		// the win helpers does.
		if (hideCount == smallerCount && smallerCount > 0)
		{
			targetAndScore.paramIndex = this.GetLetterHideCardRandomCheatingForLose(refScore, maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			return;
		}
		if (this.bingoTarget.bingoInfos[maxShowCardIndex].score < refScore)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			float smallerRatio = smallerCount / (float)hideCount;
			bool pickHide = false;
			if (prob > 0.05f && smallerRatio >= prob)
			{
				pickHide = true;
			}
			if (pickHide)
			{
				targetAndScore.paramIndex = this.GetLetterHideCardRandomCheatingForLose(refScore, maxShowCardIndex);
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			else
			{
				targetAndScore.paramIndex = maxShowCardIndex;
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
		}
	}

	/// <summary>
	/// Flips a coin. Heads runs GetShowCardFirst with its ratio switch off. Tails ignores the
	/// average and compares the share of larger hidden cards with prob using a strict &gt;, so with
	/// prob 0.5 and 2 of 4 larger the shown card is kept. A prob of 0.05 or less takes a random
	/// hidden card whenever any hidden card is larger.
	/// </summary>
	protected void GetCardWhenBehind(ref TargetAndScore targetAndScore, int maxShowCardIndex, float prob = 0.5f)
	{
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			this.GetShowCardFirst(ref targetAndScore, maxShowCardIndex, -1f);
		}
		else
		{
			int hideCount = this.HowManyHideCard();
			int largerCount = this.HowManyHideCardLargeThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
			float largerRatio = largerCount / (float)hideCount;
			// With no hidden cards the ratio is NaN, which is not equal to 0, but both later
			// branches still end on the shown card, since GetHideCardRandom falls back to
			// maxShowCardIndex.
			if (largerRatio == 0f)
			{
				targetAndScore.paramIndex = maxShowCardIndex;
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
			else if (prob > 0.05f)
			{
				if (largerRatio > prob)
				{
					targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
					targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
					targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
				}
				else
				{
					targetAndScore.paramIndex = maxShowCardIndex;
					targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
					targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
				}
			}
			else
			{
				targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
				targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
				targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
			}
		}
	}

	/// <summary>
	/// A ratio of 0 keeps the shown card. A prob of 0 or less takes a random hidden card whenever
	/// any hidden card beats the shown one. Otherwise a hidden card is drawn only when the share of
	/// larger hidden cards is strictly above prob, for example 2 of 3 = 0.67 against 0.65. The
	/// hidden draw is uniform over all hidden cards, not just the larger ones.
	/// </summary>
	protected void GetHighprobHideFirst(ref TargetAndScore targetAndScore, int maxShowCardIndex, float prob = 0.5f)
	{
		int hideCount = this.HowManyHideCard();
		int largerCount = this.HowManyHideCardLargeThanShowCard(this.bingoTarget.bingoInfos[maxShowCardIndex].score);
		float largerRatio = largerCount / (float)hideCount;
		if (largerRatio == 0f)
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else if (hideCount == largerRatio)
		{
			targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else if (prob <= 0f)
		{
			targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else if (largerRatio > prob)
		{
			targetAndScore.paramIndex = this.GetHideCardRandom(maxShowCardIndex);
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
		else
		{
			targetAndScore.paramIndex = maxShowCardIndex;
			targetAndScore.score = this.bingoTarget.bingoInfos[targetAndScore.paramIndex].score;
			targetAndScore.hitNode = this.bingoTarget.GetInPointIndexRandom(targetAndScore.paramIndex);
		}
	}

	/// <summary>
	/// Returns the first index holding the top score among shown cards, or -1. maxScore starts at 0
	/// and the comparison is strict, so a shown card scoring 0 or less is never chosen, and of two
	/// shown cards scoring 8 the lower index wins.
	/// </summary>
	protected int GetMaxShowCardIndex()
	{
		int maxScore = 0;
		int result = -1;
		// Hidden, banned and any other status are skipped here. Only shown cards (BingoTarget sets
		// show) compete for the maximum.
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.show && maxScore < this.bingoTarget.bingoInfos[i].score)
			{
				maxScore = this.bingoTarget.bingoInfos[i].score;
				result = i;
			}
		}
		return result;
	}

	/// <summary>
	/// Uniform draw over hidden cards, whatever their score. With none hidden it returns
	/// maxShowIndex, so callers passing the shown index keep aiming at the shown card, while
	/// CheckHasShowCard's argument of 0 points at the first card.
	/// </summary>
	protected int GetHideCardRandom(int maxShowIndex = 0)
	{
		List<int> candidates = new List<int>();
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide)
			{
				candidates.Add(i);
			}
		}
		if (candidates.Count <= 0)
		{
			return maxShowIndex;
		}
		int index = UnityEngine.Random.Range(0, candidates.Count);
		return candidates[index];
	}

	/// <summary>
	/// Keeps hidden cards scoring at least refScore when IsExpectWin is true, and at most refScore
	/// otherwise; equal scores pass either way. Example: refScore 8 with hidden 5, 8 and 11 keeps 8
	/// and 11 in the first case, 5 and 8 in the second. An empty filter returns maxShowIndex.
	/// </summary>
	protected int GetHideCardRandomCheating(int refScore, int maxShowIndex = 0)
	{
		List<int> candidates = new List<int>();
		if (RoundMatchBase.GetInstance().IsExpectWin())
		{
			for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
			{
				if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide && this.bingoTarget.bingoInfos[i].score >= refScore)
				{
					candidates.Add(i);
				}
			}
		}
		else
		{
			for (int j = 0; j < this.bingoTarget.bingoInfos.Length; j++)
			{
				if (this.bingoTarget.bingoInfos[j].bingoStatus == BingoStatus.hide && this.bingoTarget.bingoInfos[j].score <= refScore)
				{
					candidates.Add(j);
				}
			}
		}
		if (candidates.Count <= 0)
		{
			return maxShowIndex;
		}
		int index = UnityEngine.Random.Range(0, candidates.Count);
		return candidates[index];
	}

	/// <summary>
	/// Keeps hidden cards scoring at least refScore. When more than two qualify, it tracks the two
	/// highest and picks one of them at random; otherwise it picks among the one or two found.
	/// </summary>
	protected int GetLargeHideCardRandomCheatingForWin(int refScore, int maxShowIndex = 0)
	{
		List<int> candidates = new List<int>();
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide && this.bingoTarget.bingoInfos[i].score >= refScore)
			{
				candidates.Add(i);
			}
		}
		if (candidates.Count <= 0)
		{
			return maxShowIndex;
		}
		List<int> topTwo = new List<int>();
		if (candidates.Count > 2)
		{
			for (int j = 0; j < candidates.Count; j++)
			{
				if (topTwo.Count < 2)
				{
					topTwo.Add(candidates[j]);
				}
				else
				{
					// A new candidate enters the pair when it beats either member, replacing the
					// lower member; when the two members tie, index 0 is replaced. Example: scores
					// 9, 4 and 12 in that order start the pair as 9 and 4, then 12 beats 4 and
					// replaces it, ending with 9 and 12.
					int score = this.bingoTarget.bingoInfos[candidates[j]].score;
					bool isLarger = false;
					for (int k = 0; k < topTwo.Count; k++)
					{
						if (score > this.bingoTarget.bingoInfos[topTwo[k]].score)
						{
							isLarger = true;
							break;
						}
					}
					if (isLarger)
					{
						if (this.bingoTarget.bingoInfos[topTwo[0]].score > this.bingoTarget.bingoInfos[topTwo[1]].score)
						{
							topTwo[1] = candidates[j];
						}
						else
						{
							topTwo[0] = candidates[j];
						}
					}
				}
			}
			int index = UnityEngine.Random.Range(0, topTwo.Count);
			return topTwo[index];
		}
		int index2 = UnityEngine.Random.Range(0, candidates.Count);
		return candidates[index2];
	}

	/// <summary>
	/// Mirror of GetLargeHideCardRandomCheatingForWin: keeps hidden cards scoring at most refScore
	/// and, when more than two qualify, picks at random between the two lowest.
	/// </summary>
	protected int GetLetterHideCardRandomCheatingForLose(int refScore, int maxShowIndex = 0)
	{
		List<int> candidates = new List<int>();
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide && this.bingoTarget.bingoInfos[i].score <= refScore)
			{
				candidates.Add(i);
			}
		}
		if (candidates.Count <= 0)
		{
			return maxShowIndex;
		}
		List<int> bottomTwo = new List<int>();
		if (candidates.Count > 2)
		{
			for (int j = 0; j < candidates.Count; j++)
			{
				if (bottomTwo.Count < 2)
				{
					bottomTwo.Add(candidates[j]);
				}
				else
				{
					// A newcomer below either member replaces the higher member, or index 1 when
					// the two are equal. Example: 7, 9 and 3 in that order leave 7 and 3.
					int score = this.bingoTarget.bingoInfos[candidates[j]].score;
					bool isSmaller = false;
					for (int k = 0; k < bottomTwo.Count; k++)
					{
						if (score < this.bingoTarget.bingoInfos[bottomTwo[k]].score)
						{
							isSmaller = true;
							break;
						}
					}
					if (isSmaller)
					{
						if (this.bingoTarget.bingoInfos[bottomTwo[0]].score > this.bingoTarget.bingoInfos[bottomTwo[1]].score)
						{
							bottomTwo[0] = candidates[j];
						}
						else
						{
							bottomTwo[1] = candidates[j];
						}
					}
				}
			}
			int index = UnityEngine.Random.Range(0, bottomTwo.Count);
			return bottomTwo[index];
		}
		int index2 = UnityEngine.Random.Range(0, candidates.Count);
		return candidates[index2];
	}

	/// <summary>
	/// Returns the lowest-scoring hidden card, the first index on ties, or maxShowIndex when none
	/// is hidden; -1 marks that nothing has been found yet during the scan.
	/// </summary>
	protected int GetLeastHideCardIndex(int maxShowIndex = 0)
	{
		int result = -1;
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide)
			{
				if (result == -1)
				{
					result = i;
				}
				else if (this.bingoTarget.bingoInfos[i].score < this.bingoTarget.bingoInfos[result].score)
				{
					result = i;
				}
			}
		}
		if (result == -1)
		{
			return maxShowIndex;
		}
		return result;
	}

	/// <summary>
	/// Counts hidden cards strictly above the given score, so a tie with the shown card does not
	/// count as larger. This count divided by HowManyHideCard is the ratio the picking helpers test
	/// against their thresholds.
	/// </summary>
	protected int HowManyHideCardLargeThanShowCard(int maxShowScore)
	{
		int count = 0;
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide && this.bingoTarget.bingoInfos[i].score > maxShowScore)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts hidden cards strictly below the given score; in this class only
	/// GetShowCardFirstMustLoseCheating calls it.
	/// </summary>
	protected int HowManyHideCardLetterThanShowCard(int maxShowScore)
	{
		int count = 0;
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide && this.bingoTarget.bingoInfos[i].score < maxShowScore)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts hidden cards only, leaving out shown and banned ones, so it serves as the denominator
	/// of the larger-card ratio.
	/// </summary>
	protected int HowManyHideCard()
	{
		int count = 0;
		for (int i = 0; i < this.bingoTarget.bingoInfos.Length; i++)
		{
			if (this.bingoTarget.bingoInfos[i].bingoStatus == BingoStatus.hide)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Picks the strategy from RoundMatchBase's expectResult. It uses the Offensive family when
	/// IsPlayerOnTheOffensive is false and the Defensive family when it is true. Any expectResult
	/// not listed falls through to that family's last-fault variant.
	/// </summary>
	protected TargetAndScore GeneralScoreWithExpectResult()
	{
		if (!RoundDataManager.IsPlayerOnTheOffensive())
		{
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
			{
				return this.GeneralOneScoreForSmallWinOffensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
			{
				return this.GeneralOneScoreForSuppressOffensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
			{
				return this.GeneralOneScoreForTurnWinOffensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
			{
				return this.GeneralOneScoreForSmallLoseOffensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
			{
				return this.GeneralOneScoreForTurnLoseOffensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
			{
				return this.GeneralOneScoreForDebacleOffensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
			{
				return this.GeneralOneScoreForFaultAndPursueOffensive();
			}
			return this.GeneralOneScoreForLastFaultOffensive();
		}
		else
		{
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallWin)
			{
				return this.GeneralOneScoreForSamllWinDefensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.Suppress)
			{
				return this.GeneralOneScoreForSuppressDefensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedWin)
			{
				return this.GeneralOneScoreForTurnWinDefensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.smallLose)
			{
				return this.GeneralOneScoreForSamllLoseDefensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.turnedLose)
			{
				return this.GeneralOneScoreForTurnLoseDefensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.debacle)
			{
				return this.GeneralOneScoreForDebacleDefensive();
			}
			if (RoundMatchBase.GetInstance().expectResult == RoundExpectResult.faultAndPursue)
			{
				return this.GeneralOneScoreForFaultAndPursueDefensive();
			}
			return this.GeneralOneScoreForLastFaultDefensive();
		}
	}

	/// <summary>
	/// Up to level 2, the plain and win-steering strategies are used half the time each; above it,
	/// the win-steering one takes 2 of 3 shots.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForSmallWinOffensive()
	{
		if (RoundMatchBase.GetInstance().GetCurGameLev() <= 2)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				return this.BingoOpenFirstOffensive();
			}
			return this.BingoOpenFirstWinOffensiveWithCheating();
		}
		else
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				return this.BingoOpenFirstOffensive();
			}
			return this.BingoOpenFirstWinOffensiveWithCheating();
		}
	}

	protected TargetAndScore GeneralOneScoreForSamllWinDefensive()
	{
		if (RoundMatchBase.GetInstance().GetCurGameLev() <= 2)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				return this.BingoOpenFirstDefensive();
			}
			return this.BingoOpenFirstWinDefensiveWithCheating();
		}
		else
		{
			if (UnityEngine.Random.Range(0, 3) == 0)
			{
				return this.BingoOpenFirstDefensive();
			}
			return this.BingoOpenFirstWinDefensiveWithCheating();
		}
	}

	/// <summary>
	/// Up to level 3 only the plain strategy runs; above it, half the shots use the win-steering
	/// one.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForTurnWinOffensive()
	{
		if (RoundMatchBase.GetInstance().GetCurGameLev() <= 3)
		{
			return this.BingoOpenFirstOffensive();
		}
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			return this.BingoOpenFirstOffensive();
		}
		return this.BingoOpenFirstWinOffensiveWithCheating();
	}

	/// <summary>
	/// The defensive side switches earlier: plain only up to level 2, then 2 of 3 shots
	/// win-steering.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForTurnWinDefensive()
	{
		if (RoundMatchBase.GetInstance().GetCurGameLev() <= 2)
		{
			return this.BingoOpenFirstDefensive();
		}
		if (UnityEngine.Random.Range(0, 3) == 0)
		{
			return this.BingoOpenFirstDefensive();
		}
		return this.BingoOpenFirstWinDefensiveWithCheating();
	}

	/// <summary>
	/// Suppress always uses the win-steering strategy of its side.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForSuppressOffensive()
	{
		return this.BingoOpenFirstWinOffensiveWithCheating();
	}

	protected TargetAndScore GeneralOneScoreForSuppressDefensive()
	{
		return this.BingoOpenFirstWinDefensiveWithCheating();
	}

	/// <summary>
	/// Up to level 2 and above level 4, the three strategies get a third each. Levels 3 and 4 use
	/// two coin flips instead: plain 1/2, lose 1/4 and fault-lose 1/4.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForSmallLoseOffensive()
	{
		if (RoundMatchBase.GetInstance().GetCurGameLev() <= 2)
		{
			int choice = UnityEngine.Random.Range(0, 3);
			if (choice == 0)
			{
				return this.BingoOpenFirstOffensive();
			}
			if (choice == 1)
			{
				return this.BingoOpenFirstLoseOffensiveWithCheating();
			}
			return this.BingoOpenFirstFaultLoseOffensiveWithCheating();
		}
		else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 4)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				return this.BingoOpenFirstOffensive();
			}
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				return this.BingoOpenFirstLoseOffensiveWithCheating();
			}
			return this.BingoOpenFirstFaultLoseOffensiveWithCheating();
		}
		else
		{
			int choice2 = UnityEngine.Random.Range(0, 3);
			if (choice2 == 0)
			{
				return this.BingoOpenFirstOffensive();
			}
			if (choice2 == 1)
			{
				return this.BingoOpenFirstLoseOffensiveWithCheating();
			}
			return this.BingoOpenFirstFaultLoseOffensiveWithCheating();
		}
	}

	/// <summary>
	/// Defensive version. At levels 3 and 4 plain takes 1/2, then Range(0, 3) == 1 sends a third of
	/// the rest to fault-lose, giving fault-lose 1/6 and lose 1/3.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForSamllLoseDefensive()
	{
		if (RoundMatchBase.GetInstance().GetCurGameLev() <= 2)
		{
			int choice = UnityEngine.Random.Range(0, 3);
			if (choice == 0)
			{
				return this.BingoOpenFirstDefensive();
			}
			if (choice == 1)
			{
				return this.BingoOpenFirstFaultLoseDefensiveWithCheating();
			}
			return this.BingoOpenFirstLoseDefensiveWithCheating();
		}
		else if (RoundMatchBase.GetInstance().GetCurGameLev() <= 4)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				return this.BingoOpenFirstDefensive();
			}
			if (UnityEngine.Random.Range(0, 3) == 1)
			{
				return this.BingoOpenFirstFaultLoseDefensiveWithCheating();
			}
			return this.BingoOpenFirstLoseDefensiveWithCheating();
		}
		else
		{
			int choice2 = UnityEngine.Random.Range(0, 3);
			if (choice2 == 0)
			{
				return this.BingoOpenFirstDefensive();
			}
			if (choice2 == 1)
			{
				return this.BingoOpenFirstFaultLoseDefensiveWithCheating();
			}
			return this.BingoOpenFirstLoseDefensiveWithCheating();
		}
	}

	/// <summary>
	/// Debacle always uses the debacle strategy for its side.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForDebacleOffensive()
	{
		return this.BingoDebacleOffensiveWithCheating();
	}

	protected TargetAndScore GeneralOneScoreForDebacleDefensive()
	{
		return this.BingoDebacleDefensiveWithCheating();
	}

	/// <summary>
	/// turnedLose splits evenly between the plain and fault-lose strategies.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForTurnLoseOffensive()
	{
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			return this.BingoOpenFirstOffensive();
		}
		return this.BingoOpenFirstFaultLoseOffensiveWithCheating();
	}

	protected TargetAndScore GeneralOneScoreForTurnLoseDefensive()
	{
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			return this.BingoOpenFirstDefensive();
		}
		return this.BingoOpenFirstFaultLoseDefensiveWithCheating();
	}

	/// <summary>
	/// faultAndPursue uses the fault-lose strategy only.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForFaultAndPursueOffensive()
	{
		return this.BingoOpenFirstFaultLoseOffensiveWithCheating();
	}

	protected TargetAndScore GeneralOneScoreForFaultAndPursueDefensive()
	{
		return this.BingoOpenFirstFaultLoseDefensiveWithCheating();
	}

	/// <summary>
	/// Any expectResult not matched in GeneralScoreWithExpectResult ends here and uses the
	/// fault-lose strategy.
	/// </summary>
	protected TargetAndScore GeneralOneScoreForLastFaultOffensive()
	{
		return this.BingoOpenFirstFaultLoseOffensiveWithCheating();
	}

	protected TargetAndScore GeneralOneScoreForLastFaultDefensive()
	{
		return this.BingoOpenFirstFaultLoseDefensiveWithCheating();
	}

	/// <summary>
	/// Board that every helper reads. Each bingoInfos entry supplies a score and a status, and its
	/// index is what TargetAndScore.paramIndex stores. It has to be assigned before any shot is
	/// computed, since every path dereferences it.
	/// </summary>
	public BingoTarget bingoTarget;

	protected bool isCheating;
}
