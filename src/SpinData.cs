/*
 * Holds one spin result: award type, card quality, ids and count; id, awardId and prop start at
 * −1, and type starts as free.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using SimpleJSON;

public class SpinData
{
    public AwardType awType;
    public CardQuality qa;
    public int id=-1;
    public int count;
    public SpinType type= SpinType.free;
    public int awardId=-1;
    public int prop =-1;
}
