/*
 * Declares an empty plain class with no members; it derives from no Unity type.
 */
using UnityEngine;
using DG.Tweening;

public class EquipUnlockCondManager
{
}
