// A plain stand-in of the Unity engine (UnityEngine.UI and TMPro), not the engine itself: the UI
// components hold what they show, and a button's onClick is raised by whoever clicks it.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }

    public class TMP_InputField : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>onValueChanged is raised when the text changes.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                if (value == m_Text)
                {
                    return;
                }
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

// Only its namespace is used (SetResolution's using).
namespace UnityEngine.SocialPlatforms { }
