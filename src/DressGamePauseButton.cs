using UnityEngine;

/// <summary>
/// Marks the tug-of-war's pause button (a button keyed "button_pause").
/// </summary>
public class DressGamePauseButton : MonoBehaviour
{
}
