using System;
using UnityEngine;

/// <summary>
/// A button with an on and an off state, flipped by its click.
/// </summary>
public class ButtonToggle : MonoBehaviour
{
    #region Public variables

    public bool isToggled;

    public event Action<bool> ButtonToggled;

    #endregion

    #region Public methods

    public void BtnToggleStateChange()
    {
        isToggled = !isToggled;

        if (ButtonToggled != null)
        {
            ButtonToggled(isToggled);
        }
    }

    #endregion
}
