namespace Gvr.Internal {
  using UnityEngine;

  // Represents a keyboard provider.
  /// <summary>
  /// A keyboard backend that the keyboard calls to pause, resume, copy out its state, render each
  /// eye and show or hide.
  /// </summary>
  internal interface IKeyboardProvider {
    void OnPause();
    void OnResume();
    /// <summary>
    /// Fills the state object the caller passes in, so no new state object is created on each read.
    /// </summary>
    void ReadState(KeyboardState outState);
    bool Create(GvrKeyboard.KeyboardCallback keyboardEvent);
    void UpdateData();
    void Render(int eye, Matrix4x4 modelview, Matrix4x4 projection, Rect viewport);
    void Hide();
    void Show(Matrix4x4 controllerMatrix, bool useRecommended, float distance, Matrix4x4 model);
    string EditorText { get; set; }
    void SetInputMode(GvrKeyboardInputMode mode);
  }
}
