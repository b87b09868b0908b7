/*
 * Delegate type for handlers that receive the Level raising the event.
 */
using UnityEngine;

public delegate void LevelEventHandler(Level level);
