// Stand-in for the Unity engine API (UnityEngine immediate-mode GUI): labels drawn in OnGUI are
// kept for the frame, so the host can print them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }
    public class GUIStyleState { public Color textColor; public Texture2D background; }
    public class RectOffset { public int left, right, top, bottom; }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), onHover = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public GUIStyle() { }
        public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
        /// <summary>
        /// Ignores the content and width and always gives 20 plus the top and bottom padding,
        /// unlike Unity, which measures the text wrapped to that width.
        /// </summary>
        public float CalcHeight(GUIContent content, float width) { return 20 + padding.top + padding.bottom; }
    }
    public class GUISkin : Object { }
    public class GUILayoutOption { }
    public enum FocusType { Passive, Keyboard }
    public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7, Layout = 8, mouseDown = 0, mouseUp = 1 }
    public class Event
    {
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition;
        public static Event current = new Event();
        public EventType GetTypeForControl(int id) { return type; }
    }
    public static class GUIUtility
    {
        public static int hotControl;
        static int next;
        public static int GetControlID(int hint, FocusType focus) { return ++next; }
    }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        /// <summary>The labels drawn in this frame's OnGUI calls.</summary>
        public static IReadOnlyList<string> Labels { get { return labels; } }
        public static GUISkin skin;
        public static void Label(Rect position, string text) { labels.Add(text); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { labels.Add(content.text); }
        public static void Box(Rect position, string text, GUIStyle style) { }
        /// <summary>
        /// Always returns selected unchanged, unlike Unity, which returns the index of a button the
        /// user clicks.
        /// </summary>
        public static int SelectionGrid(Rect position, int selected, GUIContent[] contents, int xCount, GUIStyle style) { return selected; }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.labels.Add(text); }
        public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float height) { return new GUILayoutOption(); }
    }
}
