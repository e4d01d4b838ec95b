/*
 * Per-zone skybox textures, rotations and text keys that the point-of-interest scene reads when it
 * switches zones.
 */
using UnityEngine;

public class ZonaBehaviour : MonoBehaviour
{
    #region Public variables

    public Texture skyboxTexture;
    public Texture nightSkyboxTexture;

    public float dayRotation;
    public float nightRotation;

    public string infoTextKey;
    public string infoHeaderTextKey;

    #endregion
}
