/*
 * Runs the 360 point-of-interest scene. Start hands the reticle, the touch controller and both
 * input modules to the mode controller, creates the menu canvas that suits the selected mode, and
 * shows zone 0. The zones are GameObjects in zonesArray, and ChangeZone keeps one of them active
 * at a time. ChangeZone also loads the menu's header and info text from that zone's keys and sets
 * the shared skybox material to the zone's day or night texture. The day/night button drives
 * ChangeDayNight only while the current zone has a night texture. Escape fades back to navigation
 * once, and a mode change reloads this scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointOfInteresSceneBehaviour : MonoBehaviour
{

    #region Public variables

    public GameObject gvrReticle;

    public GameObject eventSystem;

    public GameObject touchCanvas;

    public GameObject vrWorldCanvas;

    public GameObject[] zonesArray;

    public Material pointOfInteresSceneMaterial;

    #endregion


    #region Private variables

    /// <summary>
    /// The canvas instantiated in Start; ChangeZone reads its TouchMenuBehaviour and
    /// InfoTextBehaviour, so it must exist before the first ChangeZone.
    /// </summary>
    private GameObject _menuReference;

    private bool _goingToNavigationScene;

    /// <summary>
    /// -1 means no zone is shown yet, so the first ChangeZone has no previous zone to deactivate.
    /// </summary>
    private int _currentZone = -1;

    /// <summary>
    /// Carried across zone changes, so a new zone with a night texture opens in the same day or
    /// night state.
    /// </summary>
    private bool _isNight;

    #endregion


    #region Main methods

    void Start()
    {

        _goingToNavigationScene = false;

        Singleton<ModeController>.Instance.SetGvrReticle(gvrReticle);

        Singleton<ModeController>.Instance.SetTouchController(Camera.main.GetComponent<TouchController>());

        Singleton<ModeController>.Instance.SetStandaloneInputModule(eventSystem.GetComponent<StandaloneInputModule>());

        Singleton<ModeController>.Instance.SetPointerInputModule(eventSystem.GetComponent<GvrPointerInputModule>());

        Singleton<ModeController>.Instance.EnableCurrentMode();

        Singleton<GeneralController>.Instance.FadeOutCurrentScene(1f);

        // TOUCH gets the touch canvas; VR and GYRO get the world canvas.
        if (Singleton<GeneralController>.Instance.selectedMode != VisualizationMode.TOUCH)
        {
            _menuReference = Instantiate(vrWorldCanvas) as GameObject;
        }
        else
        {
            _menuReference = Instantiate(touchCanvas) as GameObject;
        }

        // Any mode change goes through ChangeModePanels, which reloads this scene.
        Singleton<GeneralController>.Instance.HandleModeChanged += ChangeModePanels;

        // Runs after _menuReference is set, because ChangeZone fills that canvas's texts.
        ChangeZone(0);
    }

    public void Update()
    {
        // After the first Escape the fade is under way, so further presses do not request the
        // scene again.
        if (!_goingToNavigationScene)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GoToNavigationScene();
            }
        }
    }

    public void GoToNavigationScene()
    {
        Singleton<GeneralController>.Instance.FadeInToScene(1f, Scenes.NAVIGATION);

        _goingToNavigationScene = true;
    }

    public void BtnNavigateClick (int zone)
    {
        // Hands ChangeZone and the chosen index to the controller's fade helper with a 2-second
        // duration.
        Singleton<GeneralController>.Instance.FadeInOutWithCallback<int>(2f, ChangeZone, zone);
    }

    public void ChangeModePanels(VisualizationMode mode)
    {
        // Reloads this scene so that Start builds the canvas again for the new mode.
        Singleton<GeneralController>.Instance.FadeInToScene(1f, Scenes.POINT_OF_INTEREST);

    }

    #endregion

    #region Private methods

    private void ChangeZone(int zone)
    {
        // Choosing the zone already shown does nothing, so no extra LocalizedText is added.
        if (zone == _currentZone)
        {
            return;
        }

        if (_currentZone >= 0)
        {
            // Hides the previous zone before showing the new one, so only one zone is active.
            zonesArray[_currentZone].SetActive(false);
        }

        zonesArray[zone].SetActive(true);

        ZonaBehaviour newZonaValue = zonesArray[zone].GetComponent<ZonaBehaviour>();

        TouchMenuBehaviour touchMenuBehaviour = _menuReference.GetComponentInChildren<TouchMenuBehaviour>();

        // A LocalizedText is added on every zone change; ForceTextUpdate applies the new key right
        // away.
        LocalizedText newInfoTextValue = touchMenuBehaviour.infoPanelText.AddComponent<LocalizedText>();
        newInfoTextValue.key = newZonaValue.infoTextKey;
        newInfoTextValue.ForceTextUpdate();
        // The info text component is refreshed after its localized text has changed.
        _menuReference.GetComponentInChildren<InfoTextBehaviour>().UpdateText();

        LocalizedText newHeaderTextValue = touchMenuBehaviour.headerPanelText.AddComponent<LocalizedText>();
        newHeaderTextValue.key = newZonaValue.infoHeaderTextKey;
        newHeaderTextValue.ForceTextUpdate();

        if (touchMenuBehaviour != null)
        {
            if (newZonaValue.nightSkyboxTexture != null)
            {
                touchMenuBehaviour.ActivateDayNightButton();
                // Dropped first, so a zone change that has a night sky attaches the handler once.
                touchMenuBehaviour.dayNightButton.GetComponent<ButtonToggle>().ButtonToggled -= ChangeDayNight;
                touchMenuBehaviour.dayNightButton.GetComponent<ButtonToggle>().ButtonToggled += ChangeDayNight;

                // The saved _isNight decides which texture the new zone starts with.
                if (!_isNight)
                {
                    pointOfInteresSceneMaterial.SetTexture("_Tex", newZonaValue.skyboxTexture);
                    pointOfInteresSceneMaterial.SetFloat("_Rotation", newZonaValue.dayRotation);
                }
                else
                {
                    pointOfInteresSceneMaterial.SetTexture("_Tex", newZonaValue.nightSkyboxTexture);
                    pointOfInteresSceneMaterial.SetFloat("_Rotation", newZonaValue.nightRotation);
                }
            }
            else
            {
                touchMenuBehaviour.DeactivateDayNightButton();

                touchMenuBehaviour.dayNightButton.GetComponent<ButtonToggle>().ButtonToggled -= ChangeDayNight;

                // Turns the button back off so its look matches the forced day state.
                if (touchMenuBehaviour.dayNightButton.GetComponent<ButtonToggle>().isToggled)
                {
                    touchMenuBehaviour.dayNightButton.GetComponent<ButtonToggle>().BtnToggleStateChange();
                }
                _isNight = false;

                pointOfInteresSceneMaterial.SetTexture("_Tex", newZonaValue.skyboxTexture);
                pointOfInteresSceneMaterial.SetFloat("_Rotation", newZonaValue.dayRotation);
            }
        }


        // Stored only after the switch, so ChangeDayNight and the next ChangeZone work with the
        // new index.
        _currentZone = zone;

        // Each new zone starts looking straight ahead.
        Camera.main.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Handler for the day/night button; it is only subscribed while the current zone has a night
    /// texture.
    /// </summary>
    private void ChangeDayNight(bool isNight)
    {
        ZonaBehaviour currentZonaValue = zonesArray[_currentZone].GetComponent<ZonaBehaviour>();

        if (!isNight)
        {
            pointOfInteresSceneMaterial.SetTexture("_Tex", currentZonaValue.skyboxTexture);
            pointOfInteresSceneMaterial.SetFloat("_Rotation", currentZonaValue.dayRotation);
        }
        else
        {
            pointOfInteresSceneMaterial.SetTexture("_Tex", currentZonaValue.nightSkyboxTexture);
            pointOfInteresSceneMaterial.SetFloat("_Rotation", currentZonaValue.nightRotation);
        }

        _isNight = isNight;
    }

    #endregion
}
