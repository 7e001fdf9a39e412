/*
 * Scene settings read by BingoTarget: ban after a hit, random layout, and how many numbers are
 * shown.
 */
using UnityEngine;
using LitJson;

public class BingoParam : MonoBehaviour
{
    public bool isBan = true;

    public bool isRandomSort = true;


    public int showCount = 7;

}
