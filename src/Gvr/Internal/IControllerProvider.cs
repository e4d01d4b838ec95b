namespace Gvr.Internal {
  // Represents a controller provider.
  internal interface IControllerProvider {
    /// <summary>
    /// A controller backend that pauses, resumes and copies its current state into a caller-owned
    /// object.
    /// </summary>
    void OnPause();
    void OnResume();
    void ReadState(ControllerState outState);
  }
}
