// Plain stand-in for the Google VR SDK: the state objects that the providers fill.
namespace Gvr.Internal
{
    /// <summary>
    /// Filled by IControllerProvider.ReadState; nothing reads a member.
    /// </summary>
    public class ControllerState
    {
    }

    /// <summary>
    /// Filled by IKeyboardProvider.ReadState; nothing reads a member.
    /// </summary>
    public class KeyboardState
    {
    }
}
