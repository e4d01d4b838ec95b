/// Represents connection state of the controller.
public enum GvrConnectionState {
  /// <summary>
  /// Negative means an error; states from Disconnected to Connected rise in order.
  /// </summary>
  Error = -1,
  Disconnected = 0,
  Scanning = 1,
  Connecting = 2,
  Connected = 3,
}

/// Represents the status of the controller API.
public enum GvrControllerApiStatus {
  /// <summary>
  /// Ok is 0; Error is -1 and every other non-zero value is a specific failure.
  /// </summary>
  Error = -1,
  Ok = 0,
  Unsupported = 1,
  NotAuthorized = 2,
  Unavailable = 3,
  ApiServiceObsolete = 4,
  ApiClientObsolete = 5,
  ApiMalfunction = 6,
}

/// Represents the controller's current battery level.
public enum GvrControllerBatteryLevel {
  /// <summary>
  /// Levels from CriticalLow to Full are in increasing order, so they can be compared.
  /// </summary>
  Error = -1,
  Unknown = 0,
  CriticalLow = 1,
  Low = 2,
  Medium = 3,
  AlmostFull = 4,
  Full = 5,
}
