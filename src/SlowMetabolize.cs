using UnityEngine;

public class SlowMetabolize : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Half speed makes the "MetabolizeSpiral" clip play twice as long as authored.
		animation["MetabolizeSpiral"].speed = 0.5f;
	}
}
