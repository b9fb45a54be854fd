// Part of the game server stand-in (not the real server): the game socket front, on a
// TcpListener bound to 127.0.0.1.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The client's socket protocol. A frame is a 4-byte big-endian length and that many bytes of
    /// UTF-8 JSON. Requests are {"cmd":C,"params":{"action":A,...}}; <see cref="Requests"/> answers
    /// them with messages {"cmd":C,"result":{"action":A,...}}.
    /// </summary>
    public sealed class SocketFront : IDisposable
    {
        const int MaxFrameBytes = 16 * 1024 * 1024;

        readonly Requests requests;
        readonly TcpListener listener;
        readonly Timer tick;
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly Task acceptLoop;

        public int Port { get; }

        /// <summary>The request answers (and the server's own pushes, such as a paid delivery).</summary>
        public Requests Requests => requests;

        public SocketFront(State state, int port)
        {
            requests = new Requests(state);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptLoop = Task.Run(AcceptLoop);
            tick = new Timer(_ => requests.Tick(), null, 1000, 1000);
        }

        async Task AcceptLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(stop.Token); }
                catch (OperationCanceledException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { if (stop.IsCancellationRequested) return; continue; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            client.NoDelay = true;
            using (client)
            using (stop.Token.Register(client.Dispose))
            {
                var session = new Session(client.GetStream());
                try
                {
                    while (true)
                    {
                        byte[] body = ReadFrame(session.Stream);
                        if (body == null) return;
                        JObject msg;
                        try { msg = JObject.Parse(Encoding.UTF8.GetString(body)); }
                        catch (JsonException e)
                        {
                            Console.Error.WriteLine("GameServer: socket: not a JSON object: " + e.Message);
                            continue;
                        }
                        requests.Handle(session, msg);
                    }
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidDataException e) { Console.Error.WriteLine("GameServer: socket: " + e.Message); }
                finally { requests.Disconnect(session); }
            }
        }

        static byte[] ReadFrame(Stream stream)
        {
            var head = new byte[4];
            if (!ReadFull(stream, head)) return null;
            int length = BinaryPrimitives.ReadInt32BigEndian(head);
            if (length < 0 || length > MaxFrameBytes) throw new InvalidDataException("bad frame length " + length);
            var body = new byte[length];
            return ReadFull(stream, body) ? body : null;
        }

        static bool ReadFull(Stream stream, byte[] buffer)
        {
            int have = 0;
            while (have < buffer.Length)
            {
                int n = stream.Read(buffer, have, buffer.Length - have);
                if (n <= 0) return false;
                have += n;
            }
            return true;
        }

        public void Dispose()
        {
            if (stop.IsCancellationRequested) return;
            stop.Cancel();
            tick.Dispose();
            try { listener.Stop(); } catch (Exception) { }
            try { acceptLoop.Wait(2000); } catch (Exception) { }
        }
    }

    /// <summary>One client connection: the user it logged in as, and the way to push to it.</summary>
    public sealed class Session
    {
        readonly object writeLock = new object();

        public NetworkStream Stream { get; }

        /// <summary>Null until the login request.</summary>
        public User User;

        public Session(NetworkStream stream)
        {
            Stream = stream;
        }

        /// <summary>Sends {"cmd":cmd,"result":{"action":action (when not null),...result}}.</summary>
        public void Send(string cmd, string action, JObject result)
        {
            var body = new JObject();
            if (action != null) body["action"] = action;
            foreach (var prop in result.Properties()) body[prop.Name] = prop.Value;
            Send(new JObject { ["cmd"] = cmd, ["result"] = body });
        }

        public void Send(JObject msg)
        {
            byte[] body = Encoding.UTF8.GetBytes(msg.ToString(Formatting.None));
            var frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            try
            {
                lock (writeLock) Stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The reading side ends the session.
            }
        }
    }
}
