// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle, GUIContent, Event): controls answer
// the input event that StandIn.Engine hands to the current OnGUI pass, and what is drawn is
// recorded in StandIn.Engine.Drawn instead of being rendered.
namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7, Layout = 8, Used = 12 }

    public class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }

        public Vector2 mousePosition { get; set; }

        public void Use() => type = EventType.Used;
    }

    public class GUIContent
    {
        public static GUIContent none => new();

        public string text { get; set; } = "";
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;

        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }

        /// <summary>
        /// Copies only font size, rich text and the normal state, while Unity's copy constructor
        /// copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            richText = other.richText;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }

        public int fontSize { get; set; }

        public bool richText { get; set; }

        public GUIStyleState normal { get; set; } = new();
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new() { normal = new GUIStyleState { textColor = Color.white } };
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new();

        public static Color color { get; set; } = Color.white;

        public static Color backgroundColor { get; set; } = Color.white;

        public static Color contentColor { get; set; } = Color.white;

        public static void Box(Rect position, GUIContent content, GUIStyle style) => StandIn.Engine.Draw("Box", position, content.text, color, style);

        public static void Label(Rect position, string text) => StandIn.Engine.Draw("Label", position, text, color);

        public static void Label(Rect position, string text, GUIStyle style) => StandIn.Engine.Draw("Label", position, text, color, style);

        /// <summary>True when the current event is a press inside the button.</summary>
        public static bool Button(Rect position, string text)
        {
            StandIn.Engine.Draw("Button", position, text, backgroundColor);
            Event e = Event.current;
            // Unity's GUI.Button reports a click when the mouse is released over a button pressed
            // earlier; this stub answers the press itself.
            if (e == null || e.type != EventType.MouseDown || !position.Contains(e.mousePosition))
                return false;
            e.Use();
            return true;
        }

        /// <summary>A press or drag inside the bar moves the value to that point.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            StandIn.Engine.Draw("Slider", position, value.ToString(), backgroundColor);
            Event e = Event.current;
            if (e == null || (e.type != EventType.MouseDown && e.type != EventType.MouseDrag) || !position.Contains(e.mousePosition))
                return value;
            e.Use();
            return leftValue + (e.mousePosition.x - position.x) / position.width * (rightValue - leftValue);
        }
    }
}
