// Part of the game server stand-in (not the real server): owns the shared state and the fronts.
using System;

namespace GameServer
{
    /// <summary>
    /// The stand-in server: one <see cref="State"/> shared by its fronts. Today there is the HTTP
    /// front; the game socket front is to be added beside it, started in <see cref="Start(int, string, State)"/>
    /// and stopped in <see cref="Dispose"/>.
    /// </summary>
    public sealed class Server : IDisposable
    {
        public State State { get; }
        public Cdn Cdn { get; }
        public HttpFront Http { get; }

        /// <summary>The port the HTTP front really listens on (127.0.0.1).</summary>
        public int HttpPort => Http.Port;

        Server(State state, Cdn cdn, HttpFront http)
        {
            State = state; Cdn = cdn; Http = http;
        }

        /// <summary>Starts on 127.0.0.1:httpPort (0 = a free port) with a fresh default state.</summary>
        public static Server Start(int httpPort, string cdnRoot) => Start(httpPort, cdnRoot, null);

        /// <summary>Starts with the given state (null = a fresh default state).</summary>
        public static Server Start(int httpPort, string cdnRoot, State state)
        {
            state = state ?? new State();
            var cdn = new Cdn(cdnRoot);
            var http = new HttpFront(state, cdn, httpPort);
            return new Server(state, cdn, http);
        }

        public void Dispose()
        {
            Http.Dispose();
        }
    }
}
