/*
 * Generic base class that finds the single T in the scene on first access, caches it and keeps it
 * across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                if (instance == null)
                {
                    Debug.LogWarning("An instance of " + typeof(T).ToString() + " is needed by there is none in the scene.");
                }
            }

            return instance;
        }
    }

    protected void Awake()
    {
        // A duplicate that is not the cached instance destroys itself, so the first one found
        // survives.
        if (Singleton<T>.Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }
}
