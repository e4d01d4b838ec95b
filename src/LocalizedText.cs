using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the value of its key, in the selected language, in the Text beside it.
/// </summary>
public class LocalizedText : MonoBehaviour
{
    #region Public variables

    public string key;

    #endregion

    #region Main methods

    void Start()
    {
        ForceTextUpdate();
    }

    #endregion

    #region Public methods

    public void ForceTextUpdate()
    {
        GetComponent<Text>().text = Singleton<LocalizationManager>.Instance.GetLocalizedValue(key);
    }

    #endregion
}
