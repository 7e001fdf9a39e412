/*
 * Pairs an id with a list of AiScoreLevMatch bands; both streak fields default to -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreAiLevData
{
    public int id;
    public List<AiScoreLevMatch> matchData;
    public int loseStreak = -1;
    public int winStreak = -1;
}
