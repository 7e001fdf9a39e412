/*
 * Holds a user id, score, index and two collect counters.
 */
using UnityEngine;

public class SDKProcessData
{
     public string usrId = string.Empty;
     public int score;
     public int index;
     public int curCollectCount;
     public int collectCount;
}
