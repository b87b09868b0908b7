/*
 * Difficulty levels numbered from one, so a default Difficulty matches no member.
 */
using UnityEngine;

public enum Difficulty
{
	Easy = 1,
	Medium = 2,
	Hard = 3
};
