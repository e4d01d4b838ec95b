/*
 * Turns a one-finger drag into camera rotation and a two-finger pinch into field-of-view zoom on
 * every frame. Drag speed is scaled by the current zoom, so the view turns more slowly when zoomed
 * in, and pitch is clamped to ±45 degrees. A pinch changes the field of view between 30 and 60
 * once the fingers have moved past a threshold. OnEnable restores the rotation captured in Awake.
 */
using UnityEngine;

public class TouchController : MonoBehaviour
{
    #region Private Variables

    private float rotX;
    private float rotY;

    private Vector3 origRotation;

    private float rotSpeed = 0.125f;
    /// <summary>
    /// Sign applied to both drag axes; -1 reverses the drag.
    /// </summary>
    public float direction = 1f;

    /// <summary>
    /// Set once a pinch passes the threshold; after that, smaller moves also zoom until the finger
    /// count changes from two.
    /// </summary>
    private bool _bIsTouchZooming;
    private float _minTouchZoomThreshold = 5f;
    private float _targetFieldOfView = 60f;
    private float zoomSpeed = 0.075f;
    private float zoomFactor;
    private float zoomMaxLimit = 60f;
    private float zoomMinLimit = 30f;

    #endregion

    #region Main methods

    void Awake()
    {
        origRotation = this.gameObject.transform.eulerAngles;
        rotX = origRotation.x;
        rotY = origRotation.y;
    }

    void OnEnable()
    {
        transform.eulerAngles = origRotation;
        transform.localScale = Vector3.one;
    }

    void Update()
    {
        CameraMoveTouch();
        CameraZoomTouch();
    }

    #endregion

    #region Private methods

    void CameraMoveTouch()
    {
        if (Input.touchCount == 1)
        {

            Touch touch;
            touch = Input.touches[0];

            float fingerSpeedX = 0f;
            float fingerSpeedY = 0f;

            // Maps a field of view of 60 to 1 and 30 to 0, with a floor of 0.3; for example, 45
            // gives 0.5.
            zoomFactor = Mathf.Max(0.3f, (Camera.main.fieldOfView - 30f) / 30f);

            // When deltaTime is zero the speed stays zero instead of dividing by it.
            if (touch.deltaTime != 0f)
            {
                fingerSpeedX = touch.deltaPosition.x / touch.deltaTime;
                fingerSpeedY = touch.deltaPosition.y / touch.deltaTime;
            }

            this.rotX = fingerSpeedY * Time.deltaTime * this.rotSpeed * direction * zoomFactor;
            this.rotY = fingerSpeedX * Time.deltaTime * this.rotSpeed * direction * zoomFactor;

            // Pitch turns in local space and yaw turns about world up, so the horizon stays level.
            this.gameObject.transform.Rotate(new Vector3(this.rotX, 0, 0), Space.Self);
            this.gameObject.transform.Rotate(new Vector3(0, -this.rotY, 0), Space.World);

            float newRotXAngle = this.gameObject.transform.eulerAngles.x;

            // eulerAngles.x lies in 0..360; values above 180 become negative, so 350 becomes -10.
            if (newRotXAngle > 180)
                newRotXAngle -= 360;

            if (newRotXAngle >= 45)
            {
                this.gameObject.transform.eulerAngles = new Vector3(45, transform.eulerAngles.y, 0);
            }
            else if(newRotXAngle <= -45)
            {
                // 315 is -45 written in the 0..360 range.
                this.gameObject.transform.eulerAngles = new Vector3(315, transform.eulerAngles.y, 0);
            }
        }
    }

    void CameraZoomTouch()
    {
        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);

            // Obtenemos la posición anterior de cada uno de los toques
            Vector2 pos0 = touch0.position - touch0.deltaPosition;
            Vector2 pos1 = touch1.position - touch1.deltaPosition;

            // Obtenemos las magnitudes de los vectores
            float previousMagnitude = (pos0 - pos1).magnitude;
            float currentMagnitude = (touch0.position - touch1.position).magnitude;

            //Restamos una magnitud con otra y lo guardamos en una variable
            float mag = previousMagnitude - currentMagnitude;

            // Si no estamos haciendo zoom y la diferencia entre los dos dedos es inferior a el umbral de zoom
            if (!_bIsTouchZooming && Mathf.Abs(mag) < _minTouchZoomThreshold)
            {
                return;
            }

            // Si no estamos haciendo zoom marcamos como que si que lo estamos haciendo
            if (!_bIsTouchZooming)
            {
                _bIsTouchZooming = true;
            }

            // Actualizamos el FieldOfView de la cámara 
            _targetFieldOfView = Camera.main.fieldOfView;
            // Fingers moving apart give a negative mag, which lowers the field of view and zooms
            // in; spreading them by 20 pixels at 60 gives 58.5.
            _targetFieldOfView += mag * zoomSpeed;

            if (_targetFieldOfView < zoomMinLimit)
            {
                _targetFieldOfView = zoomMinLimit;
            }
            else if (_targetFieldOfView > zoomMaxLimit)
            {
                _targetFieldOfView = zoomMaxLimit;
            }

            Camera.main.fieldOfView = _targetFieldOfView;


        }
        else
        {
            // Any other finger count ends the pinch, so the threshold applies again to the next
            // one.
            _bIsTouchZooming = false;
        }
    }

    #endregion
}
