/*
 * Data holder for a Facebook user's id, name, score and image source.
 */
using UnityEngine;

public class FacebookUserInfo
{
    public string id;
    public string name;
    public int score;
    public string imageSource;
  
}
