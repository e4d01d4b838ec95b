/*
 * Drives the game from the console in place of a player: it builds each scene's objects, turns
 * typed commands into input or button calls, and prints a status line after each. Start resets the
 * engine, hooks BuildScene to scene loads, creates the GeneralController, ModeController and
 * LocalizationManager, loads NAVIGATION and runs one frame. Each time NAVIGATION or
 * POINT_OF_INTEREST loads, BuildScene creates the camera, the reticle, the event system and two
 * inactive menu prefabs, and stores what it built in static fields. Run dispatches on the
 * command's name and argument count, then runs one 0.1 s frame. Status reads the same static
 * fields and the controllers to describe the state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

/// <summary>
/// Does the host's part: builds what each scene would hold, and turns typed commands into a
/// player's input, with one frame of 0.1 s after each.
/// </summary>
public static class Game
{
    #region Private variables

    /// <summary>
    /// Every frame this program runs uses this as Time.deltaTime, and "wait" turns seconds into
    /// frames by dividing by it.
    /// </summary>
    private const float FrameTime = 0.1f;

    private const string Help = "commands: wait S | escape | drag DX DY | pinch D | look X Y | modes | languages | back | info | points | daynight | mode N | language N | goto N | zone N | poi";

    /// <summary>
    /// Set by BuildScene for the scene most recently built. The null checks on them use the
    /// engine's null comparison, so a destroyed object counts as null.
    /// </summary>
    private static GameObject _reticle;
    private static GameObject _eventSystem;
    private static PointOfInterestBehaviour _marker;
    private static PivotWithCamera _label;
    private static PointOfInteresSceneBehaviour _pointScene;

    #endregion

    #region Main methods

    /// <summary>
    /// Prints the starting status, then one status line per input line until ReadLine gives null at
    /// the end of input.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Builds what the LOADING scene holds, loads NAVIGATION and runs its first frame.
    /// </summary>
    public static string Start()
    {
        // Destroys every live object, persistent ones included, so the controllers below are the
        // only ones of their kind.
        Host.Reset();
        // Registered before the load below, so that NAVIGATION's objects get built.
        SceneManager.sceneLoaded += BuildScene;

        GameObject general = new GameObject("GeneralController");
        // The fade coroutines find the black overlay with GetComponent<CanvasGroup> on this same
        // object, and Status prints its alpha as fade.
        general.AddComponent<CanvasGroup>();
        general.AddComponent<GeneralController>().selectedMode = VisualizationMode.TOUCH;
        new GameObject("ModeController").AddComponent<ModeController>();
        new GameObject("LocalizationManager").AddComponent<LocalizationManager>().selectedLanguage = Languages.ES;

        // The Scenes value is used directly as the build index.
        SceneManager.LoadScene((int)Scenes.NAVIGATION);
        // One frame lets the new scene's scripts run Start before the first status is taken.
        Host.RunFrames(1, FrameTime);
        return Status();
    }

    /// <summary>
    /// Runs one command and the frame after it, and gives the status line.
    /// </summary>
    public static string Run(string command)
    {
        // Each word after the first must parse as an invariant-culture float into numbers[i],
        // where the lambda's index i counts from the second word. "drag 5 -3" gives numbers [5,
        // -3]. "drag 5 x", or an empty line, returns the help text. The Max keeps the array size
        // at zero when there are no words.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[Math.Max(words.Length - 1, 0)];
        if (words.Length == 0 || !words.Skip(1).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])).All(ok => ok))
        {
            return Help;
        }

        // FindObjectOfType skips components of inactive objects, so the prefab menus under the
        // inactive Prefabs object are never found, only their clones.
        TouchMenuBehaviour menu = Menu();
        // The key joins the name and the argument count, so a known name with the wrong number of
        // arguments falls to default and returns the help text.
        switch (words[0] + " " + numbers.Length)
        {
            case "wait 1":
                // Returns without the extra frame the other commands get. "wait 2" runs 20 frames,
                // and Math.Round rounds a half to the even number.
                Host.RunFrames((int)Math.Round(numbers[0] / FrameTime), FrameTime);
                return Status();
            case "escape 0":
                Host.PressKey(KeyCode.Escape);
                break;
            case "drag 2":
                // One finger, which ends at x 100 + DX, y 100 + DY after moving DX, DY this frame.
                Host.SetTouches(Finger(100f, numbers[0], numbers[1]));
                break;
            case "pinch 1":
                // Two fingers that start 1000 apart and each move D/2 outward. "pinch 200" ends
                // them at x -100 and 1100, so they are 1200 apart, and a negative D brings them
                // closer.
                Host.SetTouches(Finger(0f, -numbers[0] / 2f, 0f), Finger(1000f, numbers[0] / 2f, 0f));
                break;
            case "look 2":
                // BuildScene creates a camera only for NAVIGATION and POINT_OF_INTEREST, so other
                // scenes can have none.
                if (Camera.main != null)
                {
                    Camera.main.transform.eulerAngles = new Vector3(numbers[0], numbers[1], 0f);
                }
                break;
            case "modes 0":
                // With no menu found, nothing is clicked, but the frame below still runs.
                menu?.BtnChangeModeClick();
                break;
            case "languages 0":
                menu?.BtnChangeLanguageClick();
                break;
            case "back 0":
                menu?.GoBack();
                break;
            case "info 0":
                // Acts as a click only when the Button is interactable. The click handler runs
                // before the toggle flips, so it sees the state from before this click.
                if (menu != null && menu.infoButton.GetComponent<Button>().interactable)
                {
                    menu.BtnInfoClick(menu.infoButton.GetComponent<Button>());
                    menu.infoButton.BtnToggleStateChange();
                }
                break;
            case "points 0":
                if (menu != null && menu.pointsOfInterestButton.GetComponent<Button>().interactable)
                {
                    menu.BtnPointsOfInterestClick(menu.pointsOfInterestButton.GetComponent<Button>());
                    menu.pointsOfInterestButton.BtnToggleStateChange();
                }
                break;
            case "daynight 0":
                if (menu != null && menu.dayNightButton.activeSelf)
                {
                    // Only flips the toggle; the new state reaches listeners through its
                    // ButtonToggled event.
                    menu.dayNightButton.GetComponent<ButtonToggle>().BtnToggleStateChange();
                }
                break;
            case "mode 1":
                // Mode, language and goto act only while their panel's CanvasGroup is
                // interactable, and Panel builds each one non-interactable. A null menu gives a
                // null panel and so false, which is why the goto branch can use menu without a
                // check. (int) truncates, so "mode 1.9" selects 1.
                if (Interactable(menu?.modesPanel))
                {
                    // ChangeMode casts the number to VisualizationMode and raises
                    // HandleModeChanged.
                    Singleton<GeneralController>.Instance.ChangeMode((int)numbers[0]);
                }
                break;
            case "language 1":
                if (Interactable(menu?.languagesPanel))
                {
                    // Reads StreamingAssets/<language>.json and refreshes every active
                    // LocalizedText.
                    Singleton<LocalizationManager>.Instance.ChangeLanguage((int)numbers[0]);
                }
                break;
            case "goto 1":
                if (Interactable(menu?.pointsOfInterestPanel))
                {
                    menu.GoToPointOfInterestScene((int)numbers[0]);
                }
                break;
            case "zone 1":
                if (_pointScene != null)
                {
                    _pointScene.BtnNavigateClick((int)numbers[0]);
                }
                break;
            case "poi 0":
                if (_marker != null)
                {
                    _marker.GoTo360Scene();
                }
                break;
            default:
                return Help;
        }

        // Lets the command's effects pass through Start, Update and the waiting coroutines before
        // the status is read.
        Host.RunFrames(1, FrameTime);
        return Status();
    }

    /// <summary>
    /// The scene on show, the menu, the input the mode uses, and what the scene adds.
    /// </summary>
    public static string Status()
    {
        // Invariant formatting keeps the decimal point a dot whatever the machine's culture.
        string status = Invariant($"scene={SceneManager.GetActiveScene().buildIndex} mode={Singleton<GeneralController>.Instance.selectedMode} language={Singleton<LocalizationManager>.Instance.selectedLanguage} fade={Singleton<GeneralController>.Instance.GetComponent<CanvasGroup>().alpha:F2}");
        Camera camera = Camera.main;
        if (camera != null)
        {
            Vector3 angles = camera.transform.eulerAngles;
            status += Invariant($" camera={angles.x:F1},{angles.y:F1},{angles.z:F1} fov={camera.fieldOfView:F1}");
        }

        TouchMenuBehaviour menu = Menu();
        if (menu != null)
        {
            // Panel visibility is each CanvasGroup's alpha. The info panel's scroll position
            // becomes 1 whenever InfoTextBehaviour.UpdateText runs. The last two parts show which
            // of the reticle, the touch controller and the two input modules ModeController has
            // turned on.
            status += Invariant($" menu={menu.gameObject.name} modes={Alpha(menu.modesPanel)} languages={Alpha(menu.languagesPanel)} info={Alpha(menu.infoPanel)} points={Alpha(menu.pointsOfInterestPanel)}")
                + Invariant($" infoToggle={OnOff(menu.infoButton.isToggled)} pointsToggle={OnOff(menu.pointsOfInterestButton.isToggled)}")
                + Invariant($" header=\"{menu.headerPanelText.GetComponent<Text>().text}\" text=\"{menu.infoPanelText.GetComponent<Text>().text}\" scroll={menu.infoPanel.GetComponent<ScrollRect>().verticalNormalizedPosition:F2}")
                + Invariant($" reticle={OnOff(_reticle.activeSelf)} touch={OnOff(camera.GetComponent<TouchController>().enabled)}")
                + Invariant($" standalone={OnOff(_eventSystem.GetComponent<StandaloneInputModule>().enabled)} pointer={OnOff(_eventSystem.GetComponent<GvrPointerInputModule>().enabled)}");
        }
        if (_label != null)
        {
            status += Invariant($" label={_label.transform.eulerAngles.y:F1}");
        }
        if (_pointScene != null)
        {
            Material sky = _pointScene.pointOfInteresSceneMaterial;
            // zone is the index of the first active zone, or -1 if none is active. sky and
            // rotation come from the skybox material's _Tex and _Rotation, and a missing texture
            // prints nothing after sky=.
            status += Invariant($" zone={Array.FindIndex(_pointScene.zonesArray, z => z.activeSelf)} sky={sky.GetTexture("_Tex")?.name} rotation={sky.GetFloat("_Rotation"):F1}");
            if (menu != null)
            {
                // Printed as hidden when the day/night button's object is inactive.
                status += " daynight=" + (menu.dayNightButton.activeSelf ? OnOff(menu.dayNightButton.GetComponent<ButtonToggle>().isToggled) : "hidden");
            }
        }
        return status;
    }

    #endregion

    #region Scenes

    /// <summary>
    /// Builds what the loaded scene holds; MAIN holds nothing of this project's.
    /// </summary>
    private static void BuildScene(Scene scene, LoadSceneMode mode)
    {
        // Any other scene, such as MAIN, gets no camera, menu or static references.
        if (scene.buildIndex != (int)Scenes.NAVIGATION && scene.buildIndex != (int)Scenes.POINT_OF_INTEREST)
        {
            return;
        }

        // ModeController later turns these on or off for the mode: the reticle, the two input
        // modules and this TouchController.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<TouchController>();
        _reticle = new GameObject("GvrReticle");
        _eventSystem = new GameObject("EventSystem");
        _eventSystem.AddComponent<EventSystem>();
        _eventSystem.AddComponent<StandaloneInputModule>();
        _eventSystem.AddComponent<GvrPointerInputModule>();

        // Prefabs are not in the scene: only their clones run.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // The menus are children of an inactive object, so AddComponent skips their scripts' Awake
        // and OnEnable, and Host never runs them.
        GameObject touchCanvas = BuildMenu("TouchCanvas", prefabs);
        GameObject vrWorldCanvas = BuildMenu("VRWorldCanvas", prefabs);

        if (scene.buildIndex == (int)Scenes.NAVIGATION)
        {
            // The scene behaviour receives the shared objects and the keys of its info header and
            // text.
            NavigationSceneBehaviour navigation = new GameObject("NavigationScene").AddComponent<NavigationSceneBehaviour>();
            navigation.gvrReticle = _reticle;
            navigation.eventSystem = _eventSystem;
            navigation.touchCanvas = touchCanvas;
            navigation.vrWorldCanvas = vrWorldCanvas;
            navigation.infoKey = "NAVIGATION_INFO";
            navigation.headerInfoKey = "NAVIGATION_HEADER";

            _marker = new GameObject("SanMamesMarker").AddComponent<PointOfInterestBehaviour>();
            _marker.puntoInteres = PointsOfInteres.SAN_MAMES;
            _label = new GameObject("SanMamesLabel").AddComponent<PivotWithCamera>();
            // Returns so that the point-of-interest objects below are built only for that scene.
            return;
        }

        _pointScene = new GameObject("PointOfInterestScene").AddComponent<PointOfInteresSceneBehaviour>();
        _pointScene.gvrReticle = _reticle;
        _pointScene.eventSystem = _eventSystem;
        _pointScene.touchCanvas = touchCanvas;
        _pointScene.vrWorldCanvas = vrWorldCanvas;
        // Status reads this material's _Tex and _Rotation properties.
        _pointScene.pointOfInteresSceneMaterial = new Material { name = "Skybox" };
        _pointScene.zonesArray = new GameObject[3];
        for (int n = 1; n <= 3; n++)
        {
            // Blank placeholders stand for the sky textures; zone 2 has no night sky.
            ZonaBehaviour zone = new GameObject("Zone" + n).AddComponent<ZonaBehaviour>();
            // Deactivated only after AddComponent, so the ZonaBehaviour has already run Awake and
            // OnEnable. Status shows zone=-1 until something activates a zone.
            zone.gameObject.SetActive(false);
            zone.skyboxTexture = new Texture { name = "Zone" + n + "Day" };
            zone.nightSkyboxTexture = n == 2 ? null : new Texture { name = "Zone" + n + "Night" };
            // Gives each zone distinct angles: zone 3 gets a day rotation of 30 and a night
            // rotation of 130.
            zone.dayRotation = 10f * n;
            zone.nightRotation = 100f + 10f * n;
            zone.infoTextKey = "SAN_MAMES_ZONE_" + n + "_INFO";
            zone.infoHeaderTextKey = "SAN_MAMES_ZONE_" + n + "_HEADER";
            // Zone n goes at index n - 1, which is the index that Status prints as zone.
            _pointScene.zonesArray[n - 1] = zone.gameObject;
        }
    }

    /// <summary>
    /// The menu prefab: its panels hidden, the info panel holding the header and info texts.
    /// </summary>
    private static GameObject BuildMenu(string name, GameObject prefabs)
    {
        GameObject canvas = Child(name, prefabs);
        TouchMenuBehaviour menu = canvas.AddComponent<TouchMenuBehaviour>();
        menu.modesPanel = Panel("ModesPanel", canvas);
        menu.infoPanel = Panel("InfoPanel", canvas);
        // InfoTextBehaviour.UpdateText finds this ScrollRect with GetComponent, so both must sit
        // on the same object.
        menu.infoPanel.AddComponent<ScrollRect>();
        menu.infoPanel.AddComponent<InfoTextBehaviour>();
        menu.headerPanelText = Child("HeaderText", menu.infoPanel);
        menu.headerPanelText.AddComponent<Text>();
        menu.infoPanelText = Child("InfoText", menu.infoPanel);
        menu.infoPanelText.AddComponent<Text>();
        menu.pointsOfInterestPanel = Panel("PointsOfInterestPanel", canvas);
        menu.languagesPanel = Panel("LanguagesPanel", canvas);
        // The day/night button is kept as its GameObject, so Run and Status check activeSelf and
        // fetch the ButtonToggle themselves.
        menu.dayNightButton = ToggleButton("DayNightButton", canvas).gameObject;
        menu.infoButton = ToggleButton("InfoButton", canvas);
        menu.pointsOfInterestButton = ToggleButton("PointsOfInterestButton", canvas);
        return canvas;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // Parenting makes the child's activeInHierarchy follow the parent's, which keeps the
        // prefab's parts inactive.
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Builds a panel that is invisible, not interactable and blocks no raycasts. Interactable()
    /// reads the same interactable flag.
    /// </summary>
    private static GameObject Panel(string name, GameObject canvas)
    {
        CanvasGroup panel = Child(name, canvas).AddComponent<CanvasGroup>();
        panel.alpha = 0f;
        panel.interactable = false;
        panel.blocksRaycasts = false;
        return panel.gameObject;
    }

    private static ButtonToggle ToggleButton(string name, GameObject canvas)
    {
        GameObject button = Child(name, canvas);
        // The Button's interactable flag is what Run checks before it clicks the info or points
        // button.
        button.AddComponent<Button>();
        return button.AddComponent<ButtonToggle>();
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Returns the first TouchMenuBehaviour created among those whose object is active in the
    /// hierarchy, or null.
    /// </summary>
    private static TouchMenuBehaviour Menu()
    {
        return (TouchMenuBehaviour)UnityEngine.Object.FindObjectOfType(typeof(TouchMenuBehaviour));
    }

    private static bool Interactable(GameObject panel)
    {
        // A null panel gives false, so callers can pass menu?.panel.
        return panel != null && panel.GetComponent<CanvasGroup>().interactable;
    }

    /// <summary>
    /// A finger at x, moved by dx, dy over the frame.
    /// </summary>
    private static Touch Finger(float x, float dx, float dy)
    {
        // Finger(100, 5, -3) ends at (105, 97) with a delta of (5, -3) over one 0.1 s frame.
        return new Touch { position = new Vector2(x + dx, 100f + dy), deltaPosition = new Vector2(dx, dy), deltaTime = FrameTime };
    }

    private static string Alpha(GameObject panel)
    {
        return panel.GetComponent<CanvasGroup>().alpha.ToString("F2", CultureInfo.InvariantCulture);
    }

    private static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    #endregion
}
