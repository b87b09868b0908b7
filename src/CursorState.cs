/*
 * Cursor states, plus the delegate type for handlers that receive a Cursor.
 */
using UnityEngine;

public enum CursorState
{
	None,
	Open,
	Closed,
	Disabled
};

public delegate void CursorEventHandler(Cursor cursor);
