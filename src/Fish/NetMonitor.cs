/*
 * Runs one TCP connection per Connect on a background thread and hands its results to the main
 * loop through a locked queue. Run connects with a timeout, publishes the client and stream under
 * the lock only if its generation is still current, then reads length-prefixed frames, parses each
 * body and posts it tagged with the generation it started under. Update drains that queue on the
 * main thread, skips stale items and turns the rest into state changes, the login send, events and
 * dispatches. Send writes a whole frame on the caller's thread. Shutdown, used by Connect, Close
 * and failure handling, bumps the generation so a thread left over from an earlier connection can
 * neither install its socket nor deliver anything.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// The game server socket. A frame is a 4-byte big-endian length and that many bytes of UTF-8
    /// JSON. Connect opens the socket on a background thread, which queues what it receives;
    /// Update (called by Global once a frame) delivers it on the main loop: on connect it sends
    /// the login request (bind_user, with the sign-in's token) and raises
    /// "socket_connect_success"; a failed connect or a lost connection raises
    /// "socket_connect_failed"; messages go to NetCenter. Close raises nothing.
    /// </summary>
    public class NetMonitor
    {
        /// <summary>
        /// A connect that has not finished within 5000 ms is reported as Failed with the
        /// TimeoutException's message.
        /// </summary>
        const int ConnectTimeoutMs = 5000;
        /// <summary>
        /// Largest accepted body, 16 * 1024 * 1024 = 16,777,216 bytes; a header announcing more, or
        /// a negative length, ends the connection as Dropped.
        /// </summary>
        const int MaxFrameBytes = 16 * 1024 * 1024;

        /// <summary>
        /// Run posts Connected, Failed and Dropped; Message carries either a parsed object or, with
        /// msg left null, an error text for a body that did not parse.
        /// </summary>
        enum Kind { Connected, Failed, Dropped, Message }

        struct Item
        {
            public Kind kind;
            public int generation;
            public JObject msg;
            public string text;
        }

        static NetMonitor inst;

        public static NetMonitor Inst
        {
            // Created on first access without a lock, so the first access has to happen on a
            // single thread.
            get { return inst ?? (inst = new NetMonitor()); }
        }

        /// <summary>
        /// Guards inbox, generation, client and stream, which both threads touch; connecting and
        /// connected are written only by Connect, Shutdown and Update, outside the lock.
        /// </summary>
        readonly object sync = new object();
        readonly Queue<Item> inbox = new Queue<Item>();
        // Bumped by every Connect and Close; queued items of an older connection are dropped.
        int generation;
        TcpClient client;
        NetworkStream stream;
        bool connecting;
        bool connected;
        string ip;
        int port;

        public bool IsConnected
        {
            get { return connected; }
        }

        /// <summary>
        /// Shutdown first discards the previous socket and its queued items. The generation read
        /// after it is captured by the thread, so Run and Post can tell whether they still belong
        /// to the current connection. connecting stays true until Update handles the outcome, which
        /// keeps CheckState from starting a second attempt.
        /// </summary>
        public void Connect(string ip, int port)
        {
            Shutdown();
            this.ip = ip;
            this.port = port;
            connecting = true;
            int gen;
            lock (sync)
                gen = generation;
            var thread = new Thread(() => Run(ip, port, gen)) { IsBackground = true, Name = "NetMonitor" };
            thread.Start();
        }

        /// <summary>
        /// Reconnects to the last address when the socket is down.
        /// </summary>
        public void CheckState()
        {
            // ip is null until the first Connect, so nothing reconnects before an address is
            // known; Shutdown leaves ip and port set, so CheckState also reconnects after Close.
            if (!connected && !connecting && ip != null)
            {
                Debug.Log("NetMonitor: socket is down, reconnecting to " + ip + ":" + port);
                Connect(ip, port);
            }
        }

        public void Close()
        {
            Shutdown();
        }

        /// <summary>
        /// Disposing the client closes the socket, so a Read blocked in Run throws or returns 0;
        /// that thread then posts Dropped under the old generation, which Post discards.
        /// </summary>
        void Shutdown()
        {
            lock (sync)
            {
                generation++;
                inbox.Clear();
                client?.Dispose();
                client = null;
                stream = null;
            }
            connecting = false;
            connected = false;
        }

        public void Send(JObject msg)
        {
            NetworkStream s;
            // The stream is used only once Update has handled Connected; messages sent between Run
            // publishing the stream and that point are logged and dropped.
            lock (sync)
                s = connected ? stream : null;
            string text = msg.ToString(Formatting.None);
            if (s == null)
            {
                Debug.LogWarning("NetMonitor: not connected, not sent: " + text);
                return;
            }
            // Example: the body "{}" is 2 bytes, so the frame is 00 00 00 02 followed by those 2
            // bytes.
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
            Buffer.BlockCopy(body, 0, frame, 4, body.Length);
            try
            {
                s.Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // The reading thread sees the same break and reports the lost connection.
                Debug.LogWarning("NetMonitor: send failed: " + e.Message);
            }
        }

        /// <summary>
        /// Delivers what the socket thread queued: connection events and messages, in order.
        /// </summary>
        public void Update()
        {
            // Each item is taken under the lock but handled outside it, because the handlers call
            // Shutdown and Send, which take the lock themselves. After a handler runs Shutdown,
            // the queue is empty and the generation has moved on, so nothing more from that
            // connection is delivered.
            while (true)
            {
                Item item;
                lock (sync)
                {
                    if (inbox.Count == 0)
                        return;
                    item = inbox.Dequeue();
                    if (item.generation != generation)
                        continue;
                }
                switch (item.kind)
                {
                    case Kind.Connected:
                        connecting = false;
                        connected = true;
                        Debug.Log("NetMonitor: connected to " + ip + ":" + port);
                        // The login goes out before the event, so it is the first frame sent even
                        // if a success listener sends right away.
                        SendLogin();
                        EventCenter.Trigger("socket_connect_success");
                        break;
                    case Kind.Failed:
                        // Shutdown runs before the event, so a listener that calls CheckState or
                        // Connect finds the socket marked down and can start a new attempt.
                        Shutdown();
                        Debug.LogWarning("NetMonitor: cannot connect to " + ip + ":" + port + ": " + item.text);
                        EventCenter.Trigger("socket_connect_failed");
                        break;
                    case Kind.Dropped:
                        Shutdown();
                        Debug.LogWarning("NetMonitor: connection lost: " + item.text);
                        EventCenter.Trigger("socket_connect_failed");
                        break;
                    case Kind.Message:
                        if (item.msg == null)
                            Debug.LogWarning("NetMonitor: " + item.text);
                        else
                            NetCenter.Dispatch(item.msg);
                        break;
                }
            }
        }

        /// <summary>
        /// The values are read from Global at send time, that is, on every successful connect.
        /// </summary>
        void SendLogin()
        {
            Send(new JObject
            {
                ["cmd"] = "bind_user",
                ["params"] = new JObject
                {
                    ["gameId"] = Global.gameId,
                    ["clientId"] = Global.clientId,
                    ["token"] = Global.token,
                    ["jwttoken"] = Global.jwttoken,
                    ["authorCode"] = Global.authorCode,
                },
            });
        }

        void Post(Kind kind, int gen, JObject msg, string text)
        {
            lock (sync)
            {
                // The generation check and the enqueue share one lock, so nothing from an old
                // connection can be queued after a Shutdown has cleared the queue.
                if (gen == generation)
                    inbox.Enqueue(new Item { kind = kind, generation = gen, msg = msg, text = text });
            }
        }

        // The socket thread: connect, then read frames until the connection ends.
        void Run(string ip, int port, int gen)
        {
            var c = new TcpClient();
            try
            {
                // Wait wraps a connect error in an AggregateException; the catch below reports the
                // inner exception's message when there is one.
                if (!c.ConnectAsync(ip, port).Wait(ConnectTimeoutMs))
                    throw new TimeoutException("no answer in " + ConnectTimeoutMs + " ms");
                c.NoDelay = true;
            }
            catch (Exception e)
            {
                c.Dispose();
                Post(Kind.Failed, gen, null, (e as AggregateException)?.InnerException?.Message ?? e.Message);
                return;
            }

            NetworkStream s = c.GetStream();
            lock (sync)
            {
                // Close or a new Connect ran while this thread was connecting, so this socket is
                // closed without ever becoming the current one.
                if (gen != generation)
                {
                    c.Dispose();
                    return;
                }
                client = c;
                stream = s;
            }
            Post(Kind.Connected, gen, null, null);

            // Kept when ReadFull returns false, that is, when Read returned 0 at a frame boundary
            // or in the middle of a frame.
            string reason = "closed by the server";
            try
            {
                var head = new byte[4];
                while (ReadFull(s, head))
                {
                    // The length is read as a signed value, so a header of 2^31 or more comes out
                    // negative and is rejected by the same check.
                    int length = BinaryPrimitives.ReadInt32BigEndian(head);
                    if (length < 0 || length > MaxFrameBytes)
                        throw new InvalidDataException("bad frame length " + length);
                    var body = new byte[length];
                    if (!ReadFull(s, body))
                        break;
                    string text = Encoding.UTF8.GetString(body);
                    try
                    {
                        // JObject.Parse throws a JsonException for text that is not a JSON object,
                        // such as "[1]" or "hi"; the text is posted as a warning and reading goes
                        // on.
                        Post(Kind.Message, gen, JObject.Parse(text), null);
                    }
                    catch (JsonException e)
                    {
                        Post(Kind.Message, gen, null, "not a JSON object (" + e.Message + "): " + text);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException || e is InvalidDataException)
            {
                reason = e.Message;
            }
            // Posted on every way out of the read loop, including after Close; Post drops it when
            // the generation has changed.
            Post(Kind.Dropped, gen, null, reason);
        }

        /// <summary>
        /// Read may return fewer bytes than asked, so it loops: a 4-byte header arriving as 1 then
        /// 3 bytes takes two Reads. A return of 0 means end of stream and gives false with the
        /// buffer partly filled.
        /// </summary>
        static bool ReadFull(NetworkStream s, byte[] buffer)
        {
            int have = 0;
            while (have < buffer.Length)
            {
                int n = s.Read(buffer, have, buffer.Length - have);
                if (n <= 0)
                    return false;
                have += n;
            }
            return true;
        }
    }
}
