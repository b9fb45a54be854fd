// Stand-in for UnityEngine.GUILayout (Unity engine, immediate-mode GUI): nothing is drawn; labels
// and buttons do nothing and buttons are never pressed.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(Texture image, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
        public static void Space(float pixels) { }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
    }
}
