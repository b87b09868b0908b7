using UnityEngine;

/// <summary>
/// Exercise events carry no arguments.
/// </summary>
public delegate void ExerciseEventHandler();
