// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: the fields the scripts set
// and read, and events that call their listeners. Drawing is left to the screen print of Engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Delegates and events that call their listeners in the order added, and UI fields the scripts
    /// set and read.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction mCalls;

        public void AddListener(UnityAction call) { mCalls += call; }
        public void Invoke() { if (mCalls != null) mCalls(); }
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> mCalls;

        public void AddListener(UnityAction<T0> call) { mCalls += call; }
        public void Invoke(T0 arg0) { if (mCalls != null) mCalls(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
        public Sprite sprite;
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float mValue;

        /// Setting a new value calls the listeners, as dragging the handle does.
        public float value
        {
            get { return mValue; }
            set
            {
                // Unlike Unity's Slider, which clamps to minValue and maxValue, any value is
                // stored as given.
                if (mValue != value)
                {
                    mValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerDown, PointerUp
    }

    public class EventTrigger : Behaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
