// Plain stand-in for the Unity engine: the UI components the scripts use.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// 1 at the top of the content, 0 at its bottom.
        /// </summary>
        public float verticalNormalizedPosition;
    }
}
