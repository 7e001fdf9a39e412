/*
 * Holds an integer id paired with a description, which is empty by default.
 */
using UnityEngine;

public class DsecPrimitive {
	public int id;
	public string desc = string.Empty;
}
