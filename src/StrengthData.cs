/*
 * Plain record with id, price, counts, bonus, description and coin path.
 */
using UnityEngine;

public	class	StrengthData {
	public int id;
	public float price;
	public int count;
	public int orgcount;
	public string desc;
	public int bonus;
	public string coinPath;
}
