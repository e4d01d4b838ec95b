using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// @cond
/// <summary>Represents a processing unit designed to handle raycasting results.</summary>
public interface IGvrInputModuleController
{
    /// <summary>The event system of the object.</summary>
    EventSystem eventSystem { get; }

    /// <summary>Returns the storage used to keep all pending raycast results to be sorted.</summary>
    List<RaycastResult> RaycastResultCache { get; }

    /// <summary>Returns true if the input module should activate. Checks currents states and if this input module should
    /// be activated given the current state.</summary>
    bool ShouldActivate();

    /// <summary>Deactivates the input module.</summary>
    void Deactivate();

    /// <summary>Given two objects, finds the deepest object that exists in both parent trees.
    /// Note: Objects up the hierarchy are not counted as having a common parent; hierarchical events always affect
    /// child objects. Common parents, when unknown, need to pop up to the root object regardless.</summary>
    GameObject FindCommonRoot(GameObject g1, GameObject g2);

    /// <summary>Returns a BaseEventData that can be used by the event system.</summary>
    BaseEventData GetBaseEventData();

    /// <summary>Given a list of raycast results, find the first element that is valid and useful.</summary>
    RaycastResult FindFirstRaycast(List<RaycastResult> candidates);
}
/// @endcond
