/*
 * Plain data holder for one border; defaults to flyFromTop showing and move creation.
 */
using UnityEngine;

public class BorderInfo
{
    public string name;
    public float initPosY;
    public MonoBehaviour self;
    public bool isRemoveWhenExit;
    public BorderShowMode showMode = BorderShowMode.flyFromTop;
    public BorderCreateMode createMode = BorderCreateMode.move;
}
