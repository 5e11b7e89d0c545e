// Stand-in for the game engine: immediate-mode GUI (GUI, GUIStyle, GUISkin) that records what is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            font = other.font; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap;
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active);
        }
        static GUIStyleState Copy(GUIStyleState s) => new GUIStyleState { background = s.background, textColor = s.textColor };
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle { wordWrap = true };
        public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
        public GUIStyle textField = new GUIStyle();
    }

    // One recorded GUI call: kind, rect on screen (after GUI.matrix), text or texture name.
    public sealed record GuiEintrag(string Art, Rect Rect, string Text);

    public static class GUI
    {
        /// <summary>
        /// The setter is private here, unlike Unity, where scripts may assign GUI.skin.
        /// </summary>
        public static GUISkin skin { get; private set; } = new GUISkin();
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        internal static List<GuiEintrag> current = new List<GuiEintrag>();
        internal static List<GuiEintrag> last = new List<GuiEintrag>();

        internal static void Reset()
        {
            skin = new GUISkin();
            matrix = Matrix4x4.identity;
            current = new List<GuiEintrag>();
            last = new List<GuiEintrag>();
        }
        internal static void EndFrame() { last = current; current = new List<GuiEintrag>(); }

        static Rect OnScreen(Rect r)
        {
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.xMin, r.yMin, 0f));
            Vector3 b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0f));
            float x0 = Mathf.Min(a.x, b.x), y0 = Mathf.Min(a.y, b.y);
            return new Rect(x0, y0, Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
        }

        static Rect Record(string art, Rect r, string text)
        {
            Rect s = OnScreen(r);
            current.Add(new GuiEintrag(art, s, text ?? ""));
            return s;
        }

        // The click of this frame goes to the first button drawn under it.
        static bool Clicked(Rect screen)
        {
            // A button here is true in the same frame as the queued click, while Unity returns
            // true on mouse-up after a press inside it.
            if (Input.guiClick is Vector2 p && !Input.clickUsed && screen.Contains(p))
            {
                Input.clickUsed = true;
                return true;
            }
            return false;
        }

        static string Name(Texture t) => t is null ? "" : t.name;

        public static void Label(Rect position, string text) => Record("Label", position, text);
        /// <summary>
        /// This stub ignores the style argument, while Unity draws with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text);

        public static bool Button(Rect position, string text) => Clicked(Record("Button", position, text));
        public static bool Button(Rect position, string text, GUIStyle style) => Clicked(Record("Button", position, text));
        public static bool Button(Rect position, Texture image) => Clicked(Record("Button", position, Name(image)));
        public static bool Button(Rect position, Texture image, GUIStyle style) => Clicked(Record("Button", position, Name(image)));

        /// <summary>
        /// True only in a frame with a click, unlike Unity, which returns true in every frame the
        /// button is held.
        /// </summary>
        public static bool RepeatButton(Rect position, Texture image) => Clicked(Record("RepeatButton", position, Name(image)));
        public static bool RepeatButton(Rect position, string text) => Clicked(Record("RepeatButton", position, text));

        // The first text field of a frame receives the text given to Engine.Type.
        public static string TextField(Rect position, string text, int maxLength) => TextField(position, text, maxLength, null);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            // The whole text is replaced by the typed string, not edited keystroke by keystroke as
            // in Unity.
            if (Input.typed is not null && !Input.typeUsed)
            {
                Input.typeUsed = true;
                text = Input.typed;
                if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            }
            Record("TextField", position, text);
            return text;
        }

        public static void DrawTexture(Rect position, Texture image) => Record("DrawTexture", position, Name(image));
    }
}
