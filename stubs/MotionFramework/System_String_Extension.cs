// Stand-in for MotionFramework (an outside library): its string extension RemoveLastChar.
namespace MotionFramework
{
    public static class System_String_Extension
    {
        /// <summary>The string without its last character; an empty (or null) string comes back unchanged.</summary>
        public static string RemoveLastChar(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            return str.Substring(0, str.Length - 1);
        }
    }
}
