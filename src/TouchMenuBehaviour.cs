/*
 * Drives the touch menu's modes, languages, info and points-of-interest panels by fading their
 * CanvasGroups over half a second. Each button toggles its panel: if the panel is shown it fades
 * out, otherwise any open panel is closed at once and the chosen one fades in. One fade runs at a
 * time, because _currentCoroutine holds it until it finishes and clicks are ignored meanwhile. The
 * modes and languages panels also start an idle timer that fades them out after 5 seconds in VR or
 * gyro mode and 2 seconds in touch mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TouchMenuBehaviour : MonoBehaviour
{
    #region Public Variables

    public GameObject modesPanel;
    public GameObject infoPanel;
    public GameObject infoPanelText;
    public GameObject headerPanelText;
    public GameObject pointsOfInterestPanel;
    public GameObject languagesPanel;
    public GameObject dayNightButton;

    public ButtonToggle infoButton;
    public ButtonToggle pointsOfInterestButton;

    #endregion

    #region Private Variables

    /// <summary>
    /// Cached in Start from each assigned panel; the fades and CloseActivePanels act on these
    /// groups.
    /// </summary>
    private CanvasGroup _cachedModesPanelCanvasGroup;
    private CanvasGroup _cachedInfoPanelCanvasGroup;
    private CanvasGroup _cachedLanguagesPanelCanvasGroup;
    private CanvasGroup _cachedPointsOfInterestPanelCanvasGroup;

    /// <summary>
    /// Set true only when a show fade finishes, and false when a hide fade finishes or
    /// CloseActivePanels runs.
    /// </summary>
    private bool _modesPanelActive;
    private bool _infoPanelActive;
    private bool _languagePanelActive;
    private bool _pointsOfInterestPanelActive;

    /// <summary>
    /// Non-null while a fade runs; every button click returns early until the fade clears it.
    /// </summary>
    private Coroutine _currentCoroutine;
    /// <summary>
    /// Idle timer for the modes or languages panel; it is stopped when that panel is closed by its
    /// button or by CloseActivePanels.
    /// </summary>
    private Coroutine _panelIdlehandlerCoroutine;

    /// <summary>
    /// Seconds an open modes or languages panel stays up before PanelIdleHandler hides it.
    /// </summary>
    private float idlePanelTime;

    #endregion


    #region Main methods

    void Start()
    {
        if (modesPanel != null)
        {
            _cachedModesPanelCanvasGroup = modesPanel.GetComponent<CanvasGroup>();
        }
        if (infoPanel != null)
        {
            _cachedInfoPanelCanvasGroup = infoPanel.GetComponent<CanvasGroup>();
        }
        if (languagesPanel != null)
        {
            _cachedLanguagesPanelCanvasGroup = languagesPanel.GetComponent<CanvasGroup>();
        }
        if (pointsOfInterestPanel != null)
        {
            _cachedPointsOfInterestPanelCanvasGroup = pointsOfInterestPanel.GetComponent<CanvasGroup>();
        }

        // VR and gyro get 5 seconds, while touch gets 2.
        if (Singleton<GeneralController>.Instance.selectedMode == VisualizationMode.VR || Singleton<GeneralController>.Instance.selectedMode == VisualizationMode.GYRO)
        {
            idlePanelTime = 5f;
        }
        else
        {
            idlePanelTime = 2f;
        }
    }

    public void BtnChangeModeClick()
    {
        // Clicks during a fade are dropped, so two fades never drive panels at once.
        if (_currentCoroutine != null)
        {
            return;
        }
        if (_modesPanelActive)
        {
            _currentCoroutine = StartCoroutine(HideModesPanel());
            // The hide fade leaves _modesPanelActive true until it ends, so a still-running idle
            // timer would start a second hide.
            if (_panelIdlehandlerCoroutine != null)
            {
                StopCoroutine(_panelIdlehandlerCoroutine);
            }
        }
        else
        {
            // Must come before the new timer starts, since CloseActivePanels stops whatever
            // _panelIdlehandlerCoroutine holds.
            CloseActivePanels();
            _panelIdlehandlerCoroutine = StartCoroutine(PanelIdleHandler());
            _currentCoroutine = StartCoroutine(ShowModesPanel());
        }
    }

    public void BtnChangeLanguageClick()
    {
        if (_currentCoroutine != null)
        {
            return;
        }
        if (_languagePanelActive)
        {
            _currentCoroutine = StartCoroutine(HideLanguagesPanel());
            if (_panelIdlehandlerCoroutine != null)
            {
                StopCoroutine(_panelIdlehandlerCoroutine);
            }
        }
        else
        {
            CloseActivePanels();
            _panelIdlehandlerCoroutine = StartCoroutine(PanelIdleHandler());
            _currentCoroutine = StartCoroutine(ShowLanguagesPanel());
        }
    }

    /// <summary>
    /// Unlike the modes and languages panels, the info panel starts no idle timer and stays open
    /// until closed.
    /// </summary>
    public void BtnInfoClick(Button button)
    {
        if (_currentCoroutine != null)
        {
            return;
        }
        if (_infoPanelActive)
        {
            _currentCoroutine = StartCoroutine(HideInfoPanel(button));
        }
        else
        {
            CloseActivePanels();
            _currentCoroutine = StartCoroutine(ShowInfoPanel(button));
        }
    }

    /// <summary>
    /// Same toggle flow as the info panel, with the show and hide fades locking both toggle
    /// buttons.
    /// </summary>
    public void BtnPointsOfInterestClick(Button button)
    {
        if (_currentCoroutine != null)
        {
            return;
        }
        if (_pointsOfInterestPanelActive)
        {
            _currentCoroutine = StartCoroutine(HidePointsOfInterestPanel(button));
        }
        else
        {
            CloseActivePanels();
            _currentCoroutine = StartCoroutine(ShowPointsOfInterestPanel(button));
        }
    }

    public void ActivateDayNightButton()
    {
        dayNightButton.SetActive(true);
    }

    public void DeactivateDayNightButton()
    {
        dayNightButton.SetActive(false);
    }

    public void GoToPointOfInterestScene(int scene)
    {
        Singleton<GeneralController>.Instance.FadeInToScene(2f, Scenes.POINT_OF_INTEREST);
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Hides an open panel instantly, with no fade. Only the first active panel found in this order
    /// is closed. For the info and points-of-interest panels it also flips their toggle button
    /// back.
    /// </summary>
    public void CloseActivePanels()
    {
        if (_modesPanelActive)
        {
            _cachedModesPanelCanvasGroup.alpha = 0f;
            _cachedModesPanelCanvasGroup.interactable = false;
            _cachedModesPanelCanvasGroup.blocksRaycasts = false;

            _modesPanelActive = false;
        }
        else if (_languagePanelActive)
        {
            _cachedLanguagesPanelCanvasGroup.alpha = 0f;
            _cachedLanguagesPanelCanvasGroup.interactable = false;
            _cachedLanguagesPanelCanvasGroup.blocksRaycasts = false;

            _languagePanelActive = false;
        }
        else if (_pointsOfInterestPanelActive)
        {
            _cachedPointsOfInterestPanelCanvasGroup.interactable = false;
            _cachedPointsOfInterestPanelCanvasGroup.blocksRaycasts = false;
            _cachedPointsOfInterestPanelCanvasGroup.alpha = 0f;
            // Flips the toggle back, since the panel did not close through its own button.
            pointsOfInterestButton.BtnToggleStateChange();

            _pointsOfInterestPanelActive = false;
        }
        else if (_infoPanelActive)
        {
            _cachedInfoPanelCanvasGroup.interactable = false;
            _cachedInfoPanelCanvasGroup.blocksRaycasts = false;
            _cachedInfoPanelCanvasGroup.alpha = 0f;
            infoButton.BtnToggleStateChange();

            _infoPanelActive = false;
        }

        // Runs even when no panel was open, so a pending idle hide cannot fire after the close.
        if (_panelIdlehandlerCoroutine != null)
        {
            StopCoroutine(_panelIdlehandlerCoroutine);
        }
    }

    public void GoBack()
    {
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        // Relies on the Scenes values matching the build indices.
        Scenes currentScene = (Scenes)scene.buildIndex;

        // From navigation it goes back to main; from any other scene it goes to navigation.
        switch (currentScene)
        {
            case Scenes.NAVIGATION:
                Singleton<GeneralController>.Instance.FadeInToScene(1f, Scenes.MAIN);
                break;

            default:
                Singleton<GeneralController>.Instance.FadeInToScene(1f, Scenes.NAVIGATION);
                break;
        }
    }

    #endregion

    #region Private methods

    IEnumerator ShowModesPanel()
    {
        float timer = 0f;

        // Fades over about 0.5 seconds of frame time; at timer 0.25 the alpha is 0.5. Alpha is set
        // to exactly 1 after the loop, because the last step stops short of it.
        while (timer < 0.5f)
        {
            _cachedModesPanelCanvasGroup.alpha = Mathf.Lerp(0f, 1f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedModesPanelCanvasGroup.alpha = 1f;

        // Input is enabled only once the panel is fully visible.
        _cachedModesPanelCanvasGroup.interactable = true;
        _cachedModesPanelCanvasGroup.blocksRaycasts = true;

        _currentCoroutine = null;

        _modesPanelActive = true;
    }

    IEnumerator HideModesPanel()
    {
        // Input is turned off before fading, so the panel cannot be clicked while it disappears.
        _cachedModesPanelCanvasGroup.interactable = false;
        _cachedModesPanelCanvasGroup.blocksRaycasts = false;

        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedModesPanelCanvasGroup.alpha = Mathf.Lerp(1f, 0f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedModesPanelCanvasGroup.alpha = 0f;

        _currentCoroutine = null;

        _modesPanelActive = false;
    }

    /// <summary>
    /// Waits idlePanelTime seconds, then fades out the modes or languages panel if it is still
    /// open; the other two panels are not checked here.
    /// </summary>
    IEnumerator PanelIdleHandler()
    {
        float timer = 0f;

        while (timer < idlePanelTime)
        {
            timer += Time.deltaTime;

            yield return null;
        }

        if (_modesPanelActive)
        {
            // Claims _currentCoroutine, so clicks wait until the automatic hide finishes.
            _currentCoroutine = StartCoroutine(HideModesPanel());
        }
        else if (_languagePanelActive)
        {
            _currentCoroutine = StartCoroutine(HideLanguagesPanel());
        }
    }

    IEnumerator ShowLanguagesPanel()
    {
        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedLanguagesPanelCanvasGroup.alpha = Mathf.Lerp(0f, 1f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedLanguagesPanelCanvasGroup.alpha = 1f;

        _cachedLanguagesPanelCanvasGroup.interactable = true;
        _cachedLanguagesPanelCanvasGroup.blocksRaycasts = true;

        // The flag is set before _currentCoroutine is cleared, so the next accepted click sees the
        // panel as open.
        _languagePanelActive = true;

        _currentCoroutine = null;
    }

    IEnumerator HideLanguagesPanel()
    {
        _cachedLanguagesPanelCanvasGroup.interactable = false;
        _cachedLanguagesPanelCanvasGroup.blocksRaycasts = false;

        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedLanguagesPanelCanvasGroup.alpha = Mathf.Lerp(1f, 0f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedLanguagesPanelCanvasGroup.alpha = 0f;

        _languagePanelActive = false;

        _currentCoroutine = null;
    }

    IEnumerator ShowInfoPanel(Button button)
    {
        // Both toggle buttons are locked for the whole fade and unlocked at its end.
        infoButton.gameObject.GetComponent<Button>().interactable = false;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = false;

        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedInfoPanelCanvasGroup.alpha = Mathf.Lerp(0f, 1f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedInfoPanelCanvasGroup.alpha = 1f;

        _cachedInfoPanelCanvasGroup.interactable = true;
        _cachedInfoPanelCanvasGroup.blocksRaycasts = true;

        _infoPanelActive = true;

        _currentCoroutine = null;

        infoButton.gameObject.GetComponent<Button>().interactable = true;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = true;
    }

    IEnumerator HideInfoPanel(Button button)
    {
        // Locks the toggles so neither panel can be toggled again mid-fade.
        infoButton.gameObject.GetComponent<Button>().interactable = false;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = false;

        // Input is disabled before the fade starts.
        _cachedInfoPanelCanvasGroup.interactable = false;
        _cachedInfoPanelCanvasGroup.blocksRaycasts = false;

        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedInfoPanelCanvasGroup.alpha = Mathf.Lerp(1f, 0f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedInfoPanelCanvasGroup.alpha = 0f;

        _infoPanelActive = false;

        _currentCoroutine = null;

        infoButton.gameObject.GetComponent<Button>().interactable = true;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = true;
    }

    IEnumerator ShowPointsOfInterestPanel(Button button)
    {
        // Locks the toggles during the fade, as the info panel's fades do.
        infoButton.gameObject.GetComponent<Button>().interactable = false;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = false;

        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedPointsOfInterestPanelCanvasGroup.alpha = Mathf.Lerp(0f, 1f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedPointsOfInterestPanelCanvasGroup.alpha = 1f;

        _cachedPointsOfInterestPanelCanvasGroup.interactable = true;
        _cachedPointsOfInterestPanelCanvasGroup.blocksRaycasts = true;

        _pointsOfInterestPanelActive = true;

        _currentCoroutine = null;

        infoButton.gameObject.GetComponent<Button>().interactable = true;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = true;
    }

    IEnumerator HidePointsOfInterestPanel(Button button)
    {
        infoButton.gameObject.GetComponent<Button>().interactable = false;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = false;

        // Input is disabled before fading, so the panel cannot be clicked while it disappears.
        _cachedPointsOfInterestPanelCanvasGroup.interactable = false;
        _cachedPointsOfInterestPanelCanvasGroup.blocksRaycasts = false;

        float timer = 0f;

        while (timer < 0.5f)
        {
            _cachedPointsOfInterestPanelCanvasGroup.alpha = Mathf.Lerp(1f, 0f, (timer / 0.5f));

            timer += Time.deltaTime;

            yield return null;
        }

        _cachedPointsOfInterestPanelCanvasGroup.alpha = 0f;

        _pointsOfInterestPanelActive = false;

        _currentCoroutine = null;

        // Unlocked last, after the state flag and _currentCoroutine are settled, so the next click
        // acts on the final state.
        infoButton.gameObject.GetComponent<Button>().interactable = true;
        pointsOfInterestButton.gameObject.GetComponent<Button>().interactable = true;
    }

    #endregion
}
