// Stand-in for the Unity engine's UI pieces (UnityEngine.UI Graphic, Image, Button, AspectRatioFitter; TMPro
// TextMeshProUGUI; UnityEngine.Events UnityEvent, UnityAction; UnityEngine.Audio AudioMixer), written for this
// project from its calls; not Unity's code. Nothing is drawn: the host's `show` prints the texts.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A list of listeners, called in the order they were added.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                if (call != null) call();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Something drawn; raycastTarget says whether pointer events may hit it.</summary>
    public class Graphic : MonoBehaviour
    {
        public bool raycastTarget = true;
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
    }

    /// <summary>A click on it (enabled and active) invokes onClick.</summary>
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    /// <summary>Only its enabled switch matters here.</summary>
    public class AspectRatioFitter : MonoBehaviour
    {
    }
}

namespace TMPro
{
    /// <summary>A UI text: its text is a serialized field, so copies keep it.</summary>
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Named float parameters; an unknown name reads as missing.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool GetFloat(string name, out float value)
        {
            if (name != null && parameters.TryGetValue(name, out value)) return true;
            value = 0f;
            return false;
        }

        public bool SetFloat(string name, float value)
        {
            if (string.IsNullOrEmpty(name)) return false;
            parameters[name] = value;
            return true;
        }
    }
}
