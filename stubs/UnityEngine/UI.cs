// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image, Button and Slider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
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
        public bool preserveAspect;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override void Remap(Dictionary<Object, Object> map)
        {
            base.Remap(map);
            onClick = onClick.CopyFor(map);
        }

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) => listeners.Add(call);

            public void Invoke()
            {
                foreach (Action call in listeners.ToList()) call();
            }

            // A listener on a component inside the copied object is bound to the copy's component.
            internal ButtonClickedEvent CopyFor(Dictionary<Object, Object> map)
            {
                var copy = new ButtonClickedEvent();
                foreach (Action call in listeners)
                    copy.listeners.Add(call.Target is Object target && map.TryGetValue(target, out Object to)
                        ? (Action)Delegate.CreateDelegate(typeof(Action), to, call.Method)
                        : call);
                return copy;
            }
        }
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        float current;

        public float value
        {
            get => current;
            // Clamps as Unity's Slider does, but no onValueChanged event exists or fires in this
            // stub.
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}
