// Part of the game server stand-in (not the real server): the command line entry point.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// GameServer [--http-port N] [--socket-port N] [--cdn DIR] [--sign-key KEY] [--new-player-exp N] [--privacy-version V] [--robots N] [--state FILE] [--groups ID,...]
        /// Defaults: HTTP port 8090, socket port 8091 (0 = a free port), the "cdn" folder beside
        /// the executable, the State's sign key, no robots (--robots: seated at each table a player
        /// opens). --state reads a state file (State.Apply: a new player's state and the hall's
        /// flags). --groups: the fish groups each new table brings in right after its first one.
        /// Runs until killed.
        /// </summary>
        public static int Main(string[] args)
        {
            int httpPort = 8090;
            int socketPort = 8091;
            string cdnRoot = Path.Combine(AppContext.BaseDirectory, "cdn");
            string signKey = null;
            long newPlayerExp = 0;
            string privacyVersion = null;
            int robots = 0;
            string stateFile = null;
            string groups = null;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                string next = i + 1 < args.Length ? args[i + 1] : null;
                if (a == "--http-port" && next != null && int.TryParse(next, out int p) && p >= 0 && p <= 65535) { httpPort = p; i++; }
                else if (a == "--socket-port" && next != null && int.TryParse(next, out int sp) && sp >= 0 && sp <= 65535) { socketPort = sp; i++; }
                else if (a == "--cdn" && next != null) { cdnRoot = next; i++; }
                else if (a == "--sign-key" && next != null) { signKey = next; i++; }
                else if (a == "--privacy-version" && next != null) { privacyVersion = next; i++; }
                else if (a == "--new-player-exp" && next != null && long.TryParse(next, out long exp) && exp >= 0) { newPlayerExp = exp; i++; }
                else if (a == "--robots" && next != null && int.TryParse(next, out int r) && r >= 0) { robots = r; i++; }
                else if (a == "--state" && next != null && File.Exists(next)) { stateFile = next; i++; }
                else if (a == "--groups" && next != null) { groups = next; i++; }
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--http-port N] [--socket-port N] [--cdn DIR] [--sign-key KEY] [--new-player-exp N] [--privacy-version V] [--robots N] [--state FILE] [--groups ID,...]");
                    return 2;
                }
            }

            var state = new State();
            if (signKey != null) state.SignKey = signKey;
            if (privacyVersion != null) state.PrivacyVersion = privacyVersion;
            state.NewPlayerExp = newPlayerExp;
            state.Robots = robots;
            if (stateFile != null) state.Apply(JObject.Parse(File.ReadAllText(stateFile)));
            if (groups != null) state.FirstGroups.AddRange(groups.Split(',', StringSplitOptions.RemoveEmptyEntries));
            Server server = Server.Start(httpPort, cdnRoot, state, socketPort);
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + server.HttpPort + "/ and socket 127.0.0.1:" + server.SocketPort);
            Console.Out.Flush();
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
