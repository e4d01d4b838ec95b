/*
 * Sets up the navigation scene. It gives the reticle, the touch controller and both input modules
 * to the ModeController singleton before enabling the current mode, then instantiates the touch
 * canvas or the world canvas according to the selected mode. Both canvas prefabs need a
 * TouchMenuBehaviour in their children, because its info and header texts get LocalizedText
 * components keyed by infoKey and headerInfoKey. A mode change reloads this same scene, so Start
 * runs again and builds the panels for the new mode, while Escape fades back to the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class NavigationSceneBehaviour : MonoBehaviour
{
    public GameObject gvrReticle;
    public GameObject eventSystem;

    public GameObject touchCanvas;
    public GameObject vrWorldCanvas;

    public string infoKey;
    public string headerInfoKey;

    //Local copy of our UI menu
    private GameObject _menuReference;

    /// <summary>
    /// Set once the return to the main scene has started, so later Escape presses do not request
    /// the fade again.
    /// </summary>
    private bool _goingToMainMenu;

    // Use this for initialization
    void Start()
    {
        _goingToMainMenu = false;

        // Set the reticle
        Singleton<ModeController>.Instance.SetGvrReticle(gvrReticle);
        Singleton<ModeController>.Instance.SetTouchController(Camera.main.GetComponent<TouchController>());
        Singleton<ModeController>.Instance.SetStandaloneInputModule(eventSystem.GetComponent<StandaloneInputModule>());
        Singleton<ModeController>.Instance.SetPointerInputModule(eventSystem.GetComponent<GvrPointerInputModule>());
        Singleton<ModeController>.Instance.EnableCurrentMode();

        Singleton<GeneralController>.Instance.FadeOutCurrentScene(1);

        // TOUCH gets the touch canvas; VR and GYRO get the world canvas.
        if (Singleton<GeneralController>.Instance.selectedMode != VisualizationMode.TOUCH)
        {
            _menuReference = Instantiate(vrWorldCanvas) as GameObject;
        }
        else
        {
            _menuReference = Instantiate(touchCanvas) as GameObject;
        }

        LocalizedText infoLocText = _menuReference.GetComponentInChildren<TouchMenuBehaviour>().infoPanelText.AddComponent<LocalizedText>();
        infoLocText.key = infoKey;

        LocalizedText headerLocText = _menuReference.GetComponentInChildren<TouchMenuBehaviour>().headerPanelText.AddComponent<LocalizedText>();
        headerLocText.key = headerInfoKey;

        // Register an event handler to handle game mode changes, to reload the panels
        Singleton<GeneralController>.Instance.HandleModeChanged += ChangeModePanels;

        // set the rotation
        StartCoroutine(WaitAndSetRotation());
    }

    public void Update()
    {
        if (!_goingToMainMenu && Input.GetKeyDown(KeyCode.Escape))
        {
            GoToMainScene();
        }
    }

    public void GoToMainScene()
    {
        Singleton<GeneralController>.Instance.FadeInToScene(1, Scenes.MAIN);
        _goingToMainMenu = true;
    }

    public void ChangeModePanels(VisualizationMode mode)
    {
        // The mode argument is not read here; reloading the scene rebuilds the input setup and the
        // menu from GeneralController's selected mode.
        Singleton<GeneralController>.Instance.FadeInToScene(1, Scenes.NAVIGATION);
    }

    private IEnumerator WaitAndSetRotation()
    {
        // Waits one frame, so the camera rotation is applied after Start rather than during it.
        yield return null;
        if (Camera.main != null)
        {
            // Sets a yaw of -12 degrees with no pitch or roll.
            Camera.main.transform.eulerAngles = new Vector3(0, -12, 0);
        }
    }
}
