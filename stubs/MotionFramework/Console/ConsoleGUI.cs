// Stand-in for MotionFramework (an outside library): ConsoleGUI, the console's drawing helpers.
// There is no renderer: the last lines drawn are kept and can be read back.
using System.Collections.Generic;

namespace MotionFramework.Console
{
    public static class ConsoleGUI
    {
        const int MaxLines = 100;
        static readonly List<string> lines = new List<string>();

        /// <summary>The last lines drawn, oldest first (at most 100).</summary>
        public static IReadOnlyList<string> Lines { get { return lines; } }

        /// <summary>Draws a label: here, keeps its text.</summary>
        public static void Lable(string text)
        {
            lines.Add(text);
            if (lines.Count > MaxLines)
                lines.RemoveAt(0);
        }
    }
}
