/*
 * Delegate type for pause handlers, which take no arguments and return nothing.
 */
using UnityEngine;

public delegate void PauseEventHandler();
