/*
 * Food selection modes, with Owner as zero and thus the default value.
 */
using UnityEngine;

public enum FoodSelectMode
{
	Owner = 0,
	Either = 1,
	Both = 2,
	Tandem = 3
}
