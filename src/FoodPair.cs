/*
 * A serializable pairing of two foods, each with its own quality value.
 */
using UnityEngine;

[System.Serializable]
public class FoodPair
{
	public Food Food1;
	public Food Food2;
	public float Quality1;
	public float Quality2;
}
