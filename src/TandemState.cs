using UnityEngine;

/// <summary>
/// Values step from None to Waiting to Active.
/// </summary>
public enum TandemState
{
	None = 0,
	Waiting = 1, // Placed food and waiting for other players to place
	Active = 2 // Tandem is started
};
