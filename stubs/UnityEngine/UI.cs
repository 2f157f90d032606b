// Part of the engine stand-in (stubs/UnityEngine): UI components and events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<Delegate> calls = new List<Delegate>();

        // A copy for a cloned hierarchy: listeners on objects of the original call their clones.
        internal UnityEventBase Clone(IDictionary<Object, Object> map)
        {
            UnityEventBase e = (UnityEventBase)MemberwiseClone();
            e.calls = calls.Select(d => d.Target is Object o && map.TryGetValue(o, out Object n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d).ToList();
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string value = "";
        public int characterLimit;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public bool isFocused { get; private set; }

        public string text
        {
            get => value;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit)
                    v = v.Substring(0, characterLimit);
                if (v == this.value)
                    return;
                this.value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void ActivateInputField() => isFocused = true;
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float current;
        /// <summary>
        /// These are plain fields here, so changing a bound leaves the current value unclamped,
        /// where Unity's Slider clamps its value again whenever either bound changes.
        /// </summary>
        public float minValue, maxValue = 1;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => current;
            set
            {
                // Clamps but never rounds, where Unity's Slider also rounds to whole numbers when
                // its wholeNumbers option is set.
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current)
                    return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
