// Part of the game server stand-in (not the real server): the server's own state.
namespace GameServer
{
    /// <summary>
    /// Everything the stand-in server knows. Plain public fields so later work can add the
    /// logged-in user, gold, bag, table... Lock on <see cref="SyncRoot"/> when a change must be
    /// seen as a whole by the other front (HTTP and socket run on their own threads).
    /// </summary>
    public sealed class State
    {
        public readonly object SyncRoot = new object();

        /// <summary>The newest game (app) version; the client's appVersion is compared with it.</summary>
        public string GameVersion = "5.188.0";

        /// <summary>The version of the resources on the CDN; also written in the manifest.</summary>
        public int ResourceVersion = 1;

        /// <summary>Where a new app can be fetched; sent as "appURL".</summary>
        public string AppUrl = "";

        /// <summary>An appVersion lower than this must install the new app ("forceInstall").</summary>
        public string ForceInstallBelow = "5.0.0";

        /// <summary>Appended to the query text before its MD5 is taken (the "code" parameter).</summary>
        public string SignKey = "fish-local-sign-key";
    }
}
