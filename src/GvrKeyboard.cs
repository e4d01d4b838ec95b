// Represents error code returned by keyboard service.
public enum GvrKeyboardError {
  /// <summary>
  /// These values match the first four GvrKeyboardEvent values.
  /// </summary>
  UNKNOWN = 0,
  SERVICE_NOT_CONNECTED = 1,
  NO_LOCALES_FOUND = 2,
  SDK_LOAD_FAILED = 3
}

// Keyboard input mode. DEFAULT allows for standard typing, NUMERIC is for inputting numbers
// and numerical symbols.
public enum GvrKeyboardInputMode {
  DEFAULT = 0,
  NUMERIC = 1
}

// Events passed to the GvrKeyboardCallback.
/// <summary>
/// Values 0 to 3 are errors with the same numbers as GvrKeyboardError; values from 4 up report
/// keyboard state.
/// </summary>
public enum GvrKeyboardEvent {
  // These error events are passed to the GvrKeyboardCallback.
  GVR_KEYBOARD_ERROR_UNKNOWN = 0,
  GVR_KEYBOARD_ERROR_SERVICE_NOT_CONNECTED = 1,
  GVR_KEYBOARD_ERROR_NO_LOCALES_FOUND = 2,
  GVR_KEYBOARD_ERROR_SDK_LOAD_FAILED = 3,
  GVR_KEYBOARD_SHOWN = 4,
  GVR_KEYBOARD_HIDDEN = 5,
  GVR_KEYBOARD_TEXT_UPDATED = 6,
  GVR_KEYBOARD_TEXT_COMMITTED = 7
}
