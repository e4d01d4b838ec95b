using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the reticle, the input modules and the touch controller of the scene on show on or off
/// for the selected visualization mode.
/// </summary>
public class ModeController : Singleton<ModeController>
{
    #region Private variables

    private GameObject _gvrReticle;
    private TouchController _touchController;
    private StandaloneInputModule _standaloneInputModule;
    private GvrPointerInputModule _pointerInputModule;

    #endregion

    #region Public methods

    public void SetGvrReticle(GameObject gvrReticle)
    {
        _gvrReticle = gvrReticle;
    }

    public void SetTouchController(TouchController touchController)
    {
        _touchController = touchController;
    }

    public void SetStandaloneInputModule(StandaloneInputModule standaloneInputModule)
    {
        _standaloneInputModule = standaloneInputModule;
    }

    public void SetPointerInputModule(GvrPointerInputModule pointerInputModule)
    {
        _pointerInputModule = pointerInputModule;
    }

    /// <summary>
    /// VR looks and clicks with the gaze pointer, TOUCH turns the camera by touch, and GYRO turns
    /// it with the phone; TOUCH and GYRO click on the screen.
    /// </summary>
    public void EnableCurrentMode()
    {
        VisualizationMode mode = Singleton<GeneralController>.Instance.selectedMode;

        _gvrReticle.SetActive(mode == VisualizationMode.VR);
        _pointerInputModule.enabled = mode == VisualizationMode.VR;
        _standaloneInputModule.enabled = mode != VisualizationMode.VR;
        _touchController.enabled = mode == VisualizationMode.TOUCH;
    }

    #endregion
}
