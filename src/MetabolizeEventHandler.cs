/*
 * Delegate type for handlers that receive the Metabolize raising the event.
 */
using UnityEngine;

public delegate void MetabolizeEventHandler(Metabolize metabolize);
