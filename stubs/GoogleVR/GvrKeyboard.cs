// Plain stand-in for the Google VR SDK: the keyboard that IKeyboardProvider serves.
using UnityEngine;

public class GvrKeyboard : MonoBehaviour
{
    /// <summary>
    /// Takes the GvrKeyboardEvent that the keyboard service reports.
    /// </summary>
    public delegate void KeyboardCallback(GvrKeyboardEvent keyboardEvent);
}
