namespace Gvr.Internal {
  // Represents a controller provider.
  /// <summary>
  /// A controller backend that pauses, resumes and copies its current state into a caller-owned
  /// object.
  /// </summary>
  internal interface IControllerProvider {
    void OnPause();
    void OnResume();
    void ReadState(ControllerState outState);
  }
}
