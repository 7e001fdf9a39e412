/*
 * Holds a purchase id, -1 when unset, and a JSON object.
 */
using SimpleJSON;

using UnityEngine;

public class IapLostData
{
	public int iapId = -1;
	public JSONClass chest;
}
