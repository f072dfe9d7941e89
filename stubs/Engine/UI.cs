// Stand-in for the game engine's UI components (UnityEngine.UI): plain values the scripts set and
// read. The host calls the public method that a button is wired to.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public TextAnchor alignment;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        public float value, minValue, maxValue = 1f;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }
}

// The scripts import this namespace and use nothing from it.
namespace UnityEngine.Networking
{
    internal static class NetworkingPlaceholder { }
}
