/*
 * Turns this object to the camera's horizontal facing, but only after the camera's flattened
 * forward has swung 90 degrees or more from the last direction it adopted.
 */
using UnityEngine;

public class PivotWithCamera : MonoBehaviour {

    private Vector3 _forwardXZ;
    private Vector3 _cameraReferenceForwardXZ;

    // Use this for initialization
    void Start () {

        _cameraReferenceForwardXZ = Camera.main.transform.forward;
        _cameraReferenceForwardXZ.y = 0.0f;
        _cameraReferenceForwardXZ.Normalize();
        _forwardXZ = _cameraReferenceForwardXZ;
	}
	
	// Update is called once per frame
	void Update () {
        _cameraReferenceForwardXZ = Camera.main.transform.forward;
        _cameraReferenceForwardXZ.y = 0.0f;
        _cameraReferenceForwardXZ.Normalize();

        // A 60 degree turn leaves the object in place, while a 95 degree turn snaps it and resets
        // the reference.
        if (Vector3.Angle(_forwardXZ, _cameraReferenceForwardXZ) >= 90)
        {
            this.gameObject.transform.forward = _cameraReferenceForwardXZ;
            _forwardXZ = _cameraReferenceForwardXZ;
        }
	}
}
