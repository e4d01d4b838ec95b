using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the info panel's scroll view: a new text is read from its top.
/// </summary>
public class InfoTextBehaviour : MonoBehaviour
{
    #region Public methods

    public void UpdateText()
    {
        GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
    }

    #endregion
}
