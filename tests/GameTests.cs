/*
 * Drives the example game end to end through Game.Start and Game.Run, which take the player's text
 * commands and each return a status line of name=value fields. Every test checks those fields
 * after a step. Wait commands let time pass, so most asserts fall just before or after a fade
 * ends. The helpers pull out one field, several fields joined by spaces, or a number. Some tests
 * also reach past the commands into the singletons, the scene manager's event or a scene's
 * components, to set up a state or to watch calls.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the example afresh and drives it with the player's commands; the engine
/// stand-in's state is static, so the tests of this one class run one at a time.
/// </summary>
public class GameTests
{
    #region Helpers

    /// <summary>
    /// Starts the game, runs the commands, and gives the last status line.
    /// </summary>
    private static string Play(params string[] commands)
    {
        // With no commands this returns Game.Start's own status, which the first test reads for
        // the opening fade.
        string status = Game.Start();
        foreach (string command in commands)
        {
            status = Game.Run(command);
        }
        return status;
    }

    private static string Field(string status, string name)
    {
        // A field is name= at the start of the line or after a space, so a name cannot match the
        // tail of a longer one. Its value is either a quoted run with no inner quote, which may
        // hold spaces as header="San Mamés: exterior" does, or the run up to the next space. The
        // surrounding quotes are trimmed.
        return Regex.Match(status, "(?:^| )" + name + "=(\"[^\"]*\"|\\S*)").Groups[1].Value.Trim('"');
    }

    /// <summary>
    /// The fields' values, space-separated.
    /// </summary>
    private static string Fields(string status, params string[] names)
    {
        // The values keep the order of the names, so "off on on off" reads as reticle, touch,
        // standalone and pointer.
        return string.Join(" ", System.Array.ConvertAll(names, name => Field(status, name)));
    }

    private static float Number(string status, string name)
    {
        // The invariant culture makes 0.50 parse the same on machines that use a decimal comma,
        // and a non-numeric value throws FormatException.
        return float.Parse(Field(status, name), CultureInfo.InvariantCulture);
    }

    #endregion

    #region One test a job

    /// <summary>
    /// The scene opens at full fade with the camera unturned. A second later the fade is gone, the
    /// yaw reads 348, and the touch menu is up with its Spanish texts and with touch and standalone
    /// input on.
    /// </summary>
    [Fact]
    public void NavigationSceneFadesInWithTheModesMenuAndTurnsTheCamera()
    {
        string status = Play();
        Assert.Equal("1.00", Field(status, "fade"));
        Assert.Equal("0.0,0.0,0.0", Field(status, "camera"));

        status = Game.Run("wait 1");
        Assert.Equal("0.00", Field(status, "fade"));
        Assert.Equal("0.0,348.0,0.0", Field(status, "camera"));
        Assert.Equal("TouchCanvas(Clone)", Field(status, "menu"));
        Assert.Equal("Navegación", Field(status, "header"));
        Assert.Equal("Elige un punto de interés en el mapa para verlo en 360°.", Field(status, "text"));
        Assert.Equal("off on on off", Fields(status, "reticle", "touch", "standalone", "pointer"));
    }

    [Fact]
    public void EscapeFadesToMainOnceEvenWhenPressedAgain()
    {
        // Half a second in, the fade is near half, so it takes about a second. The later escape
        // must not restart it, which the rising value shows, and 0.6 s after that scene 1 has
        // loaded and starts at full fade.
        string status = Play("wait 1", "escape", "wait 0.5");
        float half = Number(status, "fade");
        Assert.InRange(half, 0.4f, 0.6f);

        status = Game.Run("escape");
        Assert.True(Number(status, "fade") > half);

        status = Game.Run("wait 0.6");
        Assert.Equal("1", Field(status, "scene"));
        Assert.Equal("1.00", Field(status, "fade"));
    }

    [Fact]
    public void ModeButtonReloadsTheSceneWithThatModesMenuAndInput()
    {
        // The wait 0.5 lets the modes panel finish fading in, because clicks during a panel fade
        // are ignored. Mode 2 is GYRO, and after the reload it brings the world-space canvas with
        // only standalone input on.
        string status = Play("wait 1", "modes", "wait 0.5", "mode 2", "wait 1.2");

        Assert.Equal("2", Field(status, "scene"));
        Assert.Equal("GYRO", Field(status, "mode"));
        Assert.Equal("VRWorldCanvas(Clone)", Field(status, "menu"));
        Assert.Equal("Navegación", Field(status, "header"));
        Assert.Equal("off off on off", Fields(status, "reticle", "touch", "standalone", "pointer"));
    }

    [Fact]
    public void MarkerOpensItsPointOfInterestScene()
    {
        string status = Play("wait 1", "poi", "wait 2.1");

        Assert.Equal("3", Field(status, "scene"));
    }

    [Fact]
    public void PointOfInterestSceneShowsItsFirstZone()
    {
        // poi is sent during the opening fade. The 3.2 s covers about two seconds of fading out
        // plus the new scene's fade in.
        string status = Play("poi", "wait 3.2");

        Assert.Equal("0.00", Field(status, "fade"));
        Assert.Equal("TouchCanvas(Clone)", Field(status, "menu"));
        Assert.Equal("0", Field(status, "zone"));
        Assert.Equal("Zone1Day", Field(status, "sky"));
        Assert.Equal("10.0", Field(status, "rotation"));
        Assert.Equal("San Mamés: exterior", Field(status, "header"));
        Assert.Equal("La fachada del estadio del Athletic Club, inaugurado en 2013.", Field(status, "text"));
        Assert.Equal("off", Field(status, "daynight"));
    }

    [Fact]
    public void ZoneButtonSwapsZoneSkyTextsScrollAndCamera()
    {
        // The view is turned and the text scrolled first, so the asserts can see both reset: the
        // scroll back to the top (1.00) and the camera to 0,0,0.
        Play("poi", "wait 3.2", "look 10 20");
        Object.FindObjectsOfType<ScrollRect>()[0].verticalNormalizedPosition = 0.3f;

        string status = Game.Run("zone 1");
        status = Game.Run("wait 2.1");

        Assert.Equal("0.00", Field(status, "fade"));
        Assert.Equal("1", Field(status, "zone"));
        Assert.Equal("Zone2Day", Field(status, "sky"));
        Assert.Equal("20.0", Field(status, "rotation"));
        Assert.Equal("San Mamés: gradas", Field(status, "header"));
        Assert.Equal("Desde la grada se ve todo el terreno de juego.", Field(status, "text"));
        Assert.Equal("1.00", Field(status, "scroll"));
        Assert.Equal("0.0,0.0,0.0", Field(status, "camera"));
    }

    [Fact]
    public void DayNightButtonSwitchesTheSkyAndBack()
    {
        // Night swaps the sky and moves the rotation from 10 to 110, and a second press restores
        // both.
        string status = Play("poi", "wait 3.2", "daynight");
        Assert.Equal("Zone1Night 110.0 on", Fields(status, "sky", "rotation", "daynight"));

        status = Game.Run("daynight");
        Assert.Equal("Zone1Day 10.0 off", Fields(status, "sky", "rotation", "daynight"));
    }

    [Fact]
    public void EscapeLeavesThePointOfInterestForNavigation()
    {
        string status = Play("poi", "wait 3.2", "escape", "wait 1.1");

        Assert.Equal("2", Field(status, "scene"));
    }

    [Fact]
    public void InfoPanelFadesInAndOutWithItsToggle()
    {
        // At 0.2 s the panel is partway in and at 0.5 s it is full, so its fade takes about half a
        // second each way, with the toggle following it.
        string status = Play("wait 1", "info", "wait 0.2");
        Assert.InRange(Number(status, "info"), 0.2f, 0.8f);

        status = Game.Run("wait 0.3");
        Assert.Equal("1.00 on", Fields(status, "info", "infoToggle"));

        status = Game.Run("info");
        status = Game.Run("wait 0.5");
        Assert.Equal("0.00 off", Fields(status, "info", "infoToggle"));
    }

    [Fact]
    public void BackAndThePointsPanelNavigate()
    {
        // back leads from navigation to scene 1 and from a point of interest to scene 2. The wait
        // 1 lets the new scene's fade end before the points panel is opened.
        Assert.Equal("1", Field(Play("wait 1", "back", "wait 1.1"), "scene"));

        string status = Play("poi", "wait 3.2", "back", "wait 1.1");
        Assert.Equal("2", Field(status, "scene"));

        status = Game.Run("wait 1");
        status = Game.Run("points");
        status = Game.Run("wait 0.5");
        status = Game.Run("goto 3");
        status = Game.Run("wait 2.1");
        Assert.Equal("3", Field(status, "scene"));
    }

    [Fact]
    public void LanguageButtonChangesEveryTextAndAMissingKeyShowsItself()
    {
        string status = Play("wait 1", "languages", "wait 0.5", "language 2");

        Assert.Equal("EN", Field(status, "language"));
        Assert.Equal("Navigation", Field(status, "header"));
        Assert.Equal("Choose a point of interest on the map to see it in 360°.", Field(status, "text"));
        // A key missing from the table comes back as the key itself.
        Assert.Equal("NO_SUCH_KEY", Singleton<LocalizationManager>.Instance.GetLocalizedValue("NO_SUCH_KEY"));
    }

    [Fact]
    public void TouchTurnsAndZoomsTheCameraAndTouchBackOnResetsIt()
    {
        // From yaw 348, a drag of 0 80 raises the pitch by 10 and a drag of 80 0 lowers the yaw by
        // 10, to 338. A pinch of 100 narrows the field of view from 60 to 52.5.
        string status = Play("wait 1", "drag 0 80");
        Assert.Equal("10.0,348.0,0.0", Field(status, "camera"));

        status = Game.Run("drag 80 0");
        Assert.Equal("10.0,338.0,0.0", Field(status, "camera"));

        status = Game.Run("pinch 100");
        Assert.Equal("52.5", Field(status, "fov"));

        // Switching to GYRO and back to TOUCH must bring the camera back to 0,0,0.
        Singleton<GeneralController>.Instance.selectedMode = VisualizationMode.GYRO;
        Singleton<ModeController>.Instance.EnableCurrentMode();
        Singleton<GeneralController>.Instance.selectedMode = VisualizationMode.TOUCH;
        Singleton<ModeController>.Instance.EnableCurrentMode();
        Assert.Equal("0.0,0.0,0.0", Field(Game.Status(), "camera"));

        // A camera that starts turned keeps that turn as where it started.
        GameObject turned = new GameObject("Turned Camera");
        turned.transform.eulerAngles = new Vector3(0f, 30f, 0f);
        turned.AddComponent<TouchController>();
        // The 3 is the number of decimal places the yaw is compared to.
        Assert.Equal(30f, turned.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void LabelFacesTheCameraOnlyOnceTheViewHasMovedNinetyDegrees()
    {
        // At 89 degrees the label stays at 0, and at 90 it turns to face the camera.
        string status = Play("wait 1", "look 0 89");
        Assert.Equal("0.0", Field(status, "label"));

        status = Game.Run("look 0 90");
        Assert.Equal("90.0", Field(status, "label"));
    }

    [Fact]
    public void ControllersOutliveLoadsAndLaterCopiesAreDestroyed()
    {
        Play();
        GeneralController general = Singleton<GeneralController>.Instance;
        ModeController mode = Singleton<ModeController>.Instance;
        LocalizationManager localization = Singleton<LocalizationManager>.Instance;

        GeneralController copy = new GameObject("Copy").AddComponent<GeneralController>();
        // A second GeneralController is destroyed as soon as it is added. The check uses == so
        // that Object's equality decides whether it counts as null.
        Assert.True(copy == null);

        Game.Run("escape");
        Assert.Equal("1", Field(Game.Run("wait 1.1"), "scene"));
        // After the load the same three instances are still live and still registered, so they
        // outlive the scene change.
        Assert.True(general != null && mode != null && localization != null);
        Assert.Same(general, Singleton<GeneralController>.Instance);
        Assert.Same(mode, Singleton<ModeController>.Instance);
        Assert.Same(localization, Singleton<LocalizationManager>.Instance);
    }

    #endregion

    #region The rules the jobs rest on

    [Fact]
    public void SceneChangesOnlyWhenItsFadeIsFullAndZoneAtTheMiddleOfItsFade()
    {
        // At 1.8 s the fade reads between 0.8 and 0.99 and the scene is still 2. The load waits
        // for the full fade, which comes within the next 0.3 s.
        string status = Play("poi", "wait 1.8");
        Assert.Equal("2", Field(status, "scene"));
        Assert.InRange(Number(status, "fade"), 0.8f, 0.99f);
        Assert.Equal("3", Field(Game.Run("wait 0.3"), "scene"));

        Game.Run("wait 1");
        Game.Run("zone 1");
        status = Game.Run("wait 0.8");
        // The zone swaps between 0.8 s and 1.1 s after the click, while the fade reads 0.8 or
        // more.
        Assert.Equal("0", Field(status, "zone"));
        status = Game.Run("wait 0.3");
        Assert.Equal("1", Field(status, "zone"));
        Assert.InRange(Number(status, "fade"), 0.8f, 1f);
    }

    [Fact]
    public void ZoneOnShowChangesNothingAndNightFollowsTheZonesSkies()
    {
        // Choosing the zone already on show leaves the camera at 10,20,0 rather than resetting it.
        string status = Play("poi", "wait 3.2", "look 10 20", "zone 0", "wait 2.1");
        Assert.Equal("10.0,20.0,0.0", Field(status, "camera"));

        // With night chosen on zone 0, zone 1 shows its day sky with the button hidden, and zone 2
        // then shows day with the button off. Night chosen on zone 2 carries over to zone 0 as
        // Zone1Night.
        Game.Run("daynight");
        Game.Run("zone 1");
        status = Game.Run("wait 2.1");
        Assert.Equal("Zone2Day hidden", Fields(status, "sky", "daynight"));

        Game.Run("zone 2");
        status = Game.Run("wait 2.1");
        Assert.Equal("Zone3Day off", Fields(status, "sky", "daynight"));

        Game.Run("daynight");
        Game.Run("zone 0");
        status = Game.Run("wait 2.1");
        Assert.Equal("Zone1Night 110.0 on", Fields(status, "sky", "rotation", "daynight"));
    }

    [Fact]
    public void PanelClicksDuringAFadeAreIgnoredAndOpeningOneClosesTheOther()
    {
        // languages arrives while modes is still fading in, so it is ignored. info then opens and
        // closes modes, whose canvas group stops blocking raycasts.
        string status = Play("wait 1", "modes", "languages", "wait 0.5");
        Assert.Equal("1.00 0.00", Fields(status, "modes", "languages"));

        Game.Run("info");
        status = Game.Run("wait 0.5");
        Assert.Equal("0.00 1.00 on", Fields(status, "modes", "info", "infoToggle"));
        Assert.False(Object.FindObjectsOfType<TouchMenuBehaviour>()[0].modesPanel.GetComponent<CanvasGroup>().blocksRaycasts);

        // Opening points drops info to 0 with no wait and switches both toggles at once.
        status = Game.Run("points");
        Assert.Equal("0.00 off on", Fields(status, "info", "infoToggle", "pointsToggle"));
    }

    [Fact]
    public void ModesPanelHidesByItselfAfterTwoSecondsInTouchAndFiveInVR()
    {
        // In touch mode the panel is still full 1.8 s after the click and gone 0.8 s later. After
        // mode 0 reloads the scene into VR, the panel is still full at 4.8 s and gone by 5.6 s.
        string status = Play("wait 1", "modes", "wait 1.8");
        Assert.Equal("1.00", Field(status, "modes"));
        Assert.Equal("0.00", Field(Game.Run("wait 0.8"), "modes"));

        Play("wait 1", "modes", "wait 0.5", "mode 0", "wait 2.2", "modes");
        Assert.Equal("1.00", Field(Game.Run("wait 4.8"), "modes"));
        Assert.Equal("0.00", Field(Game.Run("wait 0.8"), "modes"));
    }

    [Fact]
    public void ModeChangeInThePointsSceneReloadsThatSceneAlone()
    {
        Play("wait 1", "poi", "wait 3.2", "modes", "wait 0.5");
        List<int> loaded = new List<int>();
        // The handler is added after the setup, so it records only the loads that mode 0 causes:
        // just scene 3, with no stop at navigation.
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.buildIndex);

        Game.Run("mode 0");
        string status = Game.Run("wait 2");

        Assert.Equal(new[] { 3 }, loaded);
        Assert.Equal("VRWorldCanvas(Clone)", Field(status, "menu"));
        Assert.Equal("on off off on", Fields(status, "reticle", "touch", "standalone", "pointer"));
    }

    [Fact]
    public void TouchCameraKeepsItsPitchAndZoomWithinTheirLimits()
    {
        // A pinch of 3 leaves the field of view at 60. Pinches of 1000 and -1000 hit the limits of
        // 30 and 60, and 200 from 60 gives 45.
        string status = Play("wait 1", "pinch 3");
        Assert.Equal("60.0", Field(status, "fov"));

        Assert.Equal("30.0", Field(Game.Run("pinch 1000"), "fov"));
        Assert.Equal("60.0", Field(Game.Run("pinch -1000"), "fov"));
        Assert.Equal("45.0", Field(Game.Run("pinch 200"), "fov"));

        // At a field of view of 45, a drag of 0 80 raises the pitch by only 5. The pitch stops at
        // 45 upward and at -45 downward, which eulerAngles reports as 315.
        Assert.Equal("5.0,348.0,0.0", Field(Game.Run("drag 0 80"), "camera"));
        Assert.Equal("45.0,348.0,0.0", Field(Game.Run("drag 0 800"), "camera"));
        Assert.Equal("315.0,348.0,0.0", Field(Game.Run("drag 0 -2000"), "camera"));
    }

    #endregion
}
