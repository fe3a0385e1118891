// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, TextMeshPro and the canvas
// components): graphics with colours, images with sprites, buttons, toggles and sliders with
// their events, layout and mask components. Toggle.isOn and Slider.value raise their event only
// on a change; nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Unity's UnityAction is a delegate type; here it is a class wrapping an Action, made only by
    /// the implicit conversion, which turns a null Action into null.
    /// </summary>
    public sealed class UnityAction
    {
        private readonly Action action;

        private UnityAction(Action action) => this.action = action;

        public void Invoke() => action();

        public static implicit operator UnityAction(Action action) => action == null ? null : new UnityAction(action);
    }

    public sealed class UnityAction<T0>
    {
        private readonly Action<T0> action;

        private UnityAction(Action<T0> action) => this.action = action;

        public void Invoke(T0 arg0) => action(arg0);

        public static implicit operator UnityAction<T0>(Action<T0> action) => action == null ? null : new UnityAction<T0>(action);
    }

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call.Invoke();
        }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = listeners.ToList();
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> listeners = new();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
                call.Invoke(arg0);
        }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent<T0>)MemberwiseClone();
            copy.listeners = listeners.ToList();
            return copy;
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        public Sprite overrideSprite { get; set; }

        public float pixelsPerUnitMultiplier { get; set; } = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        private bool value;

        public ToggleEvent onValueChanged { get; set; } = new();

        public bool isOn
        {
            get => value;
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        private float min, max = 1f, current;

        public SliderEvent onValueChanged { get; set; } = new();

        public float minValue { get => min; set { min = value; this.value = current; } }

        public float maxValue { get => max; set { max = value; this.value = current; } }

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, min, Math.Max(min, max));
                if (current == clamped)
                    return;
                current = clamped;
                onValueChanged?.Invoke(clamped);
            }
        }
    }

    public class Scrollbar : Selectable { }

    public class ScrollRect : Behaviour
    {
        public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }

        public Scrollbar verticalScrollbar { get; set; }

        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
    }

    public class LayoutElement : Behaviour { }

    /// <summary>
    /// Unity's layout groups position and size their children; here they only hold settings and
    /// never move anything.
    /// </summary>
    public class LayoutGroup : Behaviour
    {
        public TextAnchor childAlignment { get; set; }
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new(100f, 100f);
    }

    public class RectMask2D : Behaviour { }

    public class GraphicRaycaster : Behaviour { }
}

namespace TMPro
{
    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3 }

    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text { get; set; } = "";

        public float fontSize { get; set; } = 36f;

        public float fontSizeMax { get; set; } = 72f;

        public bool enableAutoSizing { get; set; }

        public bool enableWordWrapping { get; set; } = true;

        public TextOverflowModes overflowMode { get; set; }

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
