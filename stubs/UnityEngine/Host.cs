// Plain stand-in for the Unity engine: the host's part, which runs frames and sets their input.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's frames in place of the Unity player.
    /// </summary>
    public static class Host
    {
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        internal static int _frame;

        /// <summary>
        /// Each frame: Start where it has not run, then Update, then the coroutines that were
        /// waiting for this frame; its keys and touches are cleared after it.
        /// </summary>
        public static void RunFrames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
            {
                _frame++;
                Time.deltaTime = deltaTime;
                foreach (MonoBehaviour behaviour in Running().Where(b => !b._started))
                {
                    behaviour._started = true;
                    behaviour.Send("Start");
                }
                foreach (MonoBehaviour behaviour in Running())
                {
                    behaviour.Send("Update");
                }
                foreach (Coroutine coroutine in _coroutines.ToArray())
                {
                    if (coroutine._owner == null || (coroutine._frame < _frame && _coroutines.Contains(coroutine) && !coroutine.Step()))
                    {
                        _coroutines.Remove(coroutine);
                    }
                }
                Input._keysDown.Clear();
                Input._touches = new Touch[0];
            }
        }

        public static void PressKey(KeyCode key)
        {
            Input._keysDown.Add(key);
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input._touches = touches;
        }

        /// <summary>
        /// Destroys every object, persistent ones too, so that the game can start afresh.
        /// </summary>
        public static void Reset()
        {
            foreach (Object obj in Object._live.ToArray())
            {
                Object.Destroy(obj);
            }
            _coroutines.Clear();
            _frame = 0;
            Input._keysDown.Clear();
            Input._touches = new Touch[0];
            SceneManager.Reset();
        }

        private static List<MonoBehaviour> Running()
        {
            return Object._live.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }
    }
}
