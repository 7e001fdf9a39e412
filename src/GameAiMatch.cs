/*
 * Tuning for one AI level: CalAiOneShootResult draws shot scores between minScore and maxScore,
 * and the level walks in GameDentargBase compare evaluations against minEvaluate.
 */
using UnityEngine;

public class GameAiMatch
{
    public int id;
    public float minScore;
    public float maxScore;
    public int needIntegration;
    public int grow;
    public float diffcultResistance;
    public int minEvaluate;
    public float normPlayProb = 0.6f;
    public float minShootInterval = 10f;
    public float maxShootInterval = 12f;
    public float reWinRate;
}
