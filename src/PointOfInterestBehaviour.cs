/*
 * Fades over 2 seconds into the 360 scene for the chosen point of interest.
 */
using UnityEngine;

public class PointOfInterestBehaviour : MonoBehaviour
{
    public PointsOfInteres puntoInteres;

    public void GoTo360Scene()
    {
        Singleton<GeneralController>.Instance.FadeInToPointOfInterest(2f, puntoInteres);
    }

}
