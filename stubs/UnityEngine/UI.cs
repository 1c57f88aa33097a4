// Stand-in for Unity's UI: events (UnityEngine.Events), Text, Image, Button and Slider (UnityEngine.UI)
// and EventTrigger (UnityEngine.EventSystems), holding state and calling their listeners.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (UnityAction call in calls.ToList()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue, maxValue = 1f;
        float current;

        /// <summary>Kept between minValue and maxValue; every set calls onValueChanged.</summary>
        public float value
        {
            get => current;
            // Unlike Unity's Slider, which returns early when the value does not change, this
            // setter calls onValueChanged even when the new value equals the old one.
            set { current = Math.Clamp(value, minValue, maxValue); onValueChanged.Invoke(current); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        /// <summary>Calls the entries for this pointer event, as the event system would.</summary>
        public void Raise(EventTriggerType type)
        {
            foreach (Entry e in triggers.Where(e => e.eventID == type).ToList()) e.callback.Invoke(new BaseEventData());
        }
    }
}
