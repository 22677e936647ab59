// Stands in for UnityEngine.GUILayout (immediate-mode buttons drawn in OnGUI). Nothing is drawn; a
// button reports true when the host clicked its label with GUILayout.Click before that frame's OnGUI.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;
        internal GUILayoutOption(string kind, float value) { m_Kind = kind; m_Value = value; }
    }

    public static class GUILayout
    {
        static readonly List<string> s_Pending = new List<string>();
        static readonly List<string> s_Clicks = new List<string>();

        /// <summary>Host side: the next OnGUI reports a click on the button with this label.</summary>
        public static void Click(string label) { s_Pending.Add(label); }

        public static bool Button(string text, params GUILayoutOption[] options) { return s_Clicks.Remove(text); }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }

        internal static void BeginFrame() { s_Clicks.AddRange(s_Pending); s_Pending.Clear(); }
        internal static void EndFrame() { s_Clicks.Clear(); }
        internal static void Reset() { s_Pending.Clear(); s_Clicks.Clear(); }
    }
}
