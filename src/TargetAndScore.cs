/*
 * Plain data holder for a target's parameter index, scores, hit node and continuity.
 */
using UnityEngine;

public class TargetAndScore
{
    public int paramIndex;
    public int score;
    public float exactScore;
    public int hitNode;
    public float continuity;
    public TargetAndScore()
    {
    }
}
