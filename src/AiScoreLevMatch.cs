/*
 * Holds one score band from minScore to maxScore, with an id and a reWinRate.
 */
using UnityEngine;

public class AiScoreLevMatch
{
    public int id;
    public int minScore;
    public int maxScore;
    public float reWinRate;
}
