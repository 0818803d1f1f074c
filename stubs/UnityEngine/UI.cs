// Part of the stand-in for the Unity engine (not the engine): the uGUI components the scripts set
// (UnityEngine.UI), the events a Toggle fires (UnityEngine.Events) and the event system's input
// modules (UnityEngine.EventSystems).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable { }
    public class Toggle : Selectable
    {
        bool state;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn { get { return state; } set { if (state == value) return; state = value; onValueChanged.Invoke(value); } }
    }
    public class Slider : Selectable { public float value; }
    public class ScrollRect : Behaviour { public float horizontalNormalizedPosition; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : Behaviour { }
    public class TouchInputModule : Behaviour { }
}
