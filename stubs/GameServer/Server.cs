// Part of the game server stand-in (not the real server): owns the shared state and the fronts.
using System;

namespace GameServer
{
    /// <summary>
    /// The stand-in server: one <see cref="State"/> shared by its fronts, the HTTP front and the
    /// game socket front, started in <see cref="Start(int, string, State, int)"/> and stopped in
    /// <see cref="Dispose"/>.
    /// </summary>
    public sealed class Server : IDisposable
    {
        public State State { get; }
        public Cdn Cdn { get; }
        public HttpFront Http { get; }
        public SocketFront Socket { get; }

        /// <summary>The port the HTTP front really listens on (127.0.0.1).</summary>
        public int HttpPort => Http.Port;

        /// <summary>The port the game socket front really listens on (127.0.0.1).</summary>
        public int SocketPort => Socket.Port;

        Server(State state, Cdn cdn, HttpFront http, SocketFront socket)
        {
            State = state; Cdn = cdn; Http = http; Socket = socket;
        }

        /// <summary>Starts on 127.0.0.1:httpPort (0 = a free port), the socket on a free port,
        /// with a fresh default state.</summary>
        public static Server Start(int httpPort, string cdnRoot) => Start(httpPort, cdnRoot, null);

        /// <summary>Starts with the given state (null = a fresh default state); socketPort 0 =
        /// a free port.</summary>
        public static Server Start(int httpPort, string cdnRoot, State state, int socketPort = 0)
        {
            state = state ?? new State();
            var cdn = new Cdn(cdnRoot);
            state.ItemActions = cdn.ItemActions();
            var http = new HttpFront(state, cdn, httpPort);
            SocketFront socket;
            try { socket = new SocketFront(state, socketPort); }
            catch (Exception) { http.Dispose(); throw; }
            return new Server(state, cdn, http, socket);
        }

        /// <summary>
        /// Delivers a real-money order once the SDK stand-in reported it paid: the goods, VIP and
        /// recharge totals, and the "prod_delivery" push to the player. False for an unknown,
        /// finished or conch order.
        /// </summary>
        public bool DeliverPaidOrder(int userId, string orderId) => Socket.Requests.DeliverPaidOrder(userId, orderId);

        public void Dispose()
        {
            Http.Dispose();
            Socket.Dispose();
        }
    }
}
