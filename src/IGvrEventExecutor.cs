using UnityEngine;
using UnityEngine.EventSystems;

/// @cond
/// <summary>Handles processing events both on itself and down the hierarchy given an input module object.
/// Useful for sending events to the gaze pointer since it cannot detect 3D objects on its own.</summary>
public interface IGvrEventExecutor
{
    /// <summary>Execute the method 'functor' on 'target' only.</summary>
    bool Execute<T>(GameObject target, BaseEventData eventData, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler;

    /// <summary>Execute the method 'functor' on all valid objects down the hierarchy starting at root (invokes
    /// the 'functor' on root as well).</summary>
    /// <returns>New hover object if exists, null otherwise. Is determined before calling 'functor'.</returns>
    GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, ExecuteEvents.EventFunction<T> callbackFunction) where T : IEventSystemHandler;

    /// <summary>Helper function for grabbing the GameObject (or nothing) that has an implementation of T.</summary>
    GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler;
}
/// @endcond
