using UnityEngine;

/// <summary>
/// Callback that receives the button raising the event.
/// </summary>
public delegate void ButtonEventHandler(Button button);
