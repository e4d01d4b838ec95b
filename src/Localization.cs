using System;
using UnityEngine;

/// <summary>
/// Serializable so JsonUtility or the Unity inspector can fill the items array from translation
/// data.
/// </summary>
[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;

}

[Serializable]
public class LocalizationItem
{
    /// <summary>
    /// Key used to find the a value in the selected language
    /// </summary>
    public string key;

    /// <summary>
    /// The value of the selected language
    /// </summary>
    public string value;
}
