// Part of the stand-in for the Unity engine (not the engine): the uGUI components the scripts set
// (UnityEngine.UI) and the event system's input modules (UnityEngine.EventSystems).
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { }
    public class Toggle : Selectable { public bool isOn; }
    public class Slider : Selectable { public float value; }
    public class ScrollRect : Behaviour { public float horizontalNormalizedPosition; }
}

namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : Behaviour { }
    public class TouchInputModule : Behaviour { }
}
