// Stand-in for Unity's UI module, not Unity's code: texts, images, sliders and buttons with their
// events (no renderer: they keep what is shown).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (Action call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();
        public void AddListener(Action<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in listeners.ToArray()) call(arg);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Sprite : Object
    {
        /// <summary>
        /// Made from a name alone here; Unity's Sprite is made with Sprite.Create from a texture.
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class Graphic : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Component
    {
        float current;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        // A new value, kept within 0..1, raises onValueChanged, as in Unity.
        public float value
        {
            get => current;
            set
            {
                float next = Mathf.Clamp(value, 0f, 1f);
                if (next == current) return;
                current = next;
                onValueChanged.Invoke(next);
            }
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public readonly UnityEvent onClick = new UnityEvent();
    }
}
