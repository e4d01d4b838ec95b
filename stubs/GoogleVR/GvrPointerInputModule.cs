// Plain stand-in for the Google VR SDK: the gaze pointer's input module.
using UnityEngine.EventSystems;

/// <summary>
/// The input module of the gaze pointer, which the scenes hand to ModeController to turn on and off.
/// </summary>
public class GvrPointerInputModule : BaseInputModule
{
}
