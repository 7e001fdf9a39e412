/*
 * Plain data record: an AiMood, a min/max delay pair and an isInShow flag.
 */
using UnityEngine;


public class AiFaceInfo
{
    public AiMood aiMood;
    public float minDelay;
    public float maxDelay;
    public bool isInShow;
}
