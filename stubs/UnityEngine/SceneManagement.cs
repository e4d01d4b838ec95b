// Plain stand-in for the Unity engine: scene loading by build index.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        private static int _activeScene;

        /// <summary>
        /// Raised once a scene is the active one; the host builds that scene's objects in it.
        /// </summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = _activeScene };
        }

        /// <summary>
        /// Destroys the active scene's objects, all but those kept with DontDestroyOnLoad.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject root in Object._live.OfType<GameObject>().Where(g => g.transform.parent == null && !g._persistent).ToArray())
            {
                Object.Destroy(root);
            }
            _activeScene = sceneBuildIndex;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            _activeScene = 0;
            sceneLoaded = null;
        }
    }
}
