/*
 * Plain data holder for one classic solo entry, combining fee, reward, exp and online bounds with
 * its per-round ClassicRoundData list; the field initialisers supply defaults when the config
 * omits a value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClassicSoloData
{
    public int id;
    public int reward;
    public int exp;
    public int fee;
    public string mapPath;
    public int minOnline;
    public int maxOnline;
    public int integration;
    public int bridleCount = 1;
    public Vector3 partiOffset;
    public List<ClassicRoundData> roundDatas;

    public int self;
    public float degreeOfDifficulty = 1f;
    public int scene = 1; //地图
    public string umengID;
    public int threshold = -1;
    public int stage = 2;
}
