using UnityEngine.EventSystems;

/// <summary> Interface to be implemented by any script that wishes to receive pointer hover callbacks.
/// </summary>
public interface IGvrPointerHoverHandler : IEventSystemHandler {
  /// <summary> Called when the Pointer enters an object. This is where any "on hover" state should be
  /// applied. </summary>
  void OnGvrPointerHover(PointerEventData eventData);
}
