/*
 * Enumerations for scenes, visualization modes, numbered points of interest and languages.
 */
using UnityEngine;

/// <summary>
/// The active scene's build index is cast to this type, so member order must match the build order.
/// </summary>
public enum Scenes
{
    LOADING,
    MAIN,
    NAVIGATION,
    POINT_OF_INTEREST
}

public enum VisualizationMode
{
    VR,
    TOUCH,
    GYRO
}

public enum PointsOfInteres
{
    SAN_MAMES=3,
    EUSKALDUNA=4,
    GUGGENHEIM=5,
    MUSEO_MARITIMO=6,
    ZUBIZURI=7,
    CENTRO_AZKUNA=8,
    GRAN_VIA=9,
    AYUNTAMIENTO =10,
    TEATRO_ARRIAGA=11,
    MERCADO=12,
    PLAZA_NUEVA=13,
    CATEDRAL_SANTIAGO=14,
    TORRE_IBERDROLA=15
}

public enum Languages
{
    ES=0,
    EUS=1,
    EN=2
}
