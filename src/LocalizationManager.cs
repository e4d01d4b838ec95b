using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Gives each key's text in the selected language, read from StreamingAssets/&lt;language&gt;.json.
/// </summary>
public class LocalizationManager : Singleton<LocalizationManager>
{
    #region Public variables

    public Languages selectedLanguage;

    #endregion

    #region Private variables

    /// <summary>
    /// Null until a text is first asked for.
    /// </summary>
    private Dictionary<string, string> _localizedText;

    #endregion

    #region Public methods

    /// <summary>
    /// A key with no entry in the language gives the key itself.
    /// </summary>
    public string GetLocalizedValue(string key)
    {
        if (_localizedText == null)
        {
            LoadLanguage(selectedLanguage);
        }

        string value;

        return _localizedText.TryGetValue(key, out value) ? value : key;
    }

    /// <summary>
    /// The languages panel's buttons pass the Languages number.
    /// </summary>
    public void ChangeLanguage(int language)
    {
        LoadLanguage((Languages)language);

        foreach (LocalizedText localizedText in FindObjectsOfType<LocalizedText>())
        {
            localizedText.ForceTextUpdate();
        }
    }

    #endregion

    #region Private methods

    private void LoadLanguage(Languages language)
    {
        string path = Path.Combine(Application.streamingAssetsPath, language.ToString() + ".json");
        LocalizationData data = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(path));

        _localizedText = new Dictionary<string, string>();

        foreach (LocalizationItem item in data.items)
        {
            _localizedText[item.key] = item.value;
        }

        selectedLanguage = language;
    }

    #endregion
}
