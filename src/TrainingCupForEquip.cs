/*
 * Adds nothing to FreeWayForEquip and inherits all of its behaviour unchanged.
 */
using UnityEngine;

public class TrainingCupForEquip : FreeWayForEquip {

}
