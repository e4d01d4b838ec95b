using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the game's state across scenes and changes scene behind the black overlay, the
/// CanvasGroup on its own object.
/// </summary>
public class GeneralController : Singleton<GeneralController>
{
    #region Public variables

    public VisualizationMode selectedMode;

    /// <summary>
    /// Raised by ChangeMode once selectedMode holds the new mode.
    /// </summary>
    public event Action<VisualizationMode> HandleModeChanged;

    #endregion

    #region Public methods

    /// <summary>
    /// The modes panel's buttons pass the VisualizationMode's number.
    /// </summary>
    public void ChangeMode(int mode)
    {
        selectedMode = (VisualizationMode)mode;

        if (HandleModeChanged != null)
        {
            HandleModeChanged(selectedMode);
        }
    }

    public void FadeOutCurrentScene(float time)
    {
        StartCoroutine(Fade(time, 1f, 0f));
    }

    public void FadeInToScene(float time, Scenes scene)
    {
        StartCoroutine(FadeAndLoad(time, (int)scene));
    }

    /// <summary>
    /// Each point of interest has its own scene, whose build index is the point's value.
    /// </summary>
    public void FadeInToPointOfInterest(float time, PointsOfInteres point)
    {
        StartCoroutine(FadeAndLoad(time, (int)point));
    }

    /// <summary>
    /// Fades to black in half the time, calls back with the value, and fades back in.
    /// </summary>
    public void FadeInOutWithCallback<T>(float time, Action<T> callback, T value)
    {
        StartCoroutine(FadeWithCallback(time, callback, value));
    }

    #endregion

    #region Private methods

    IEnumerator Fade(float time, float from, float to)
    {
        CanvasGroup overlay = GetComponent<CanvasGroup>();

        float timer = 0f;

        while (timer < time)
        {
            overlay.alpha = Mathf.Lerp(from, to, (timer / time));

            timer += Time.deltaTime;

            yield return null;
        }

        overlay.alpha = to;
    }

    IEnumerator FadeAndLoad(float time, int buildIndex)
    {
        IEnumerator fade = Fade(time, 0f, 1f);

        while (fade.MoveNext())
        {
            yield return null;
        }

        // The scene left behind registers no more; the next one registers again in its Start.
        HandleModeChanged = null;

        SceneManager.LoadScene(buildIndex);
    }

    IEnumerator FadeWithCallback<T>(float time, Action<T> callback, T value)
    {
        IEnumerator fade = Fade(time / 2f, 0f, 1f);

        while (fade.MoveNext())
        {
            yield return null;
        }

        callback(value);

        fade = Fade(time / 2f, 1f, 0f);

        while (fade.MoveNext())
        {
            yield return null;
        }
    }

    #endregion
}
