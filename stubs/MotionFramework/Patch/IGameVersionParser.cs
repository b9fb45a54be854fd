// Stand-in for MotionFramework (an outside library): IGameVersionParser, the game's reader of the
// web server's version reply, which the patch manager calls during InitializeAsync.
using System;

namespace MotionFramework.Patch
{
    public interface IGameVersionParser
    {
        Version GameVersion { get; }
        int ResourceVersion { get; }
        bool FoundNewApp { get; }
        bool ForceInstall { get; }
        string AppURL { get; }

        /// <summary>Reads the reply text into the properties; false when it cannot.</summary>
        bool ParseContent(string content);
    }
}
