/*
 * Data for one leaderboard entry; id starts as an empty string, not null.
 */
using UnityEngine;

public class GooglePlayScoreInfo
{
    public string id = string.Empty;
    public string name ;
    public int score;
    public int trophies;
    public int rank;
    public string headUri ;
    public int country;
    public int head;
   
}
