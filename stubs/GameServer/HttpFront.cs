// Part of the game server stand-in (not the real server): the HTTP front, a minimal HTTP/1.1
// server on a TcpListener bound to 127.0.0.1.
using System;
using System.Collections.Generic;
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
    /// Answers GET /fish3d/user/gameinfo?..., GET /fish3d/sales/getUserInfo?..., GET
    /// /sdk/realname?..., GET /agreement/ty/byVersion.json, GET /cdn/manifest.json and GET /cdn/&lt;file&gt;.
    /// One request per connection (the reply says "Connection: close").
    /// </summary>
    public sealed class HttpFront : IDisposable
    {
        /// <summary>
        /// Accepts loopback TCP connections on a background loop and serves each connection on its
        /// own task. ReadRequest collects the head up to the blank line and gives up past 64 KiB or
        /// when the stream closes. Handle routes the path to a JSON reply or a file reply, and
        /// WriteResponse sends it with a Content-Length and closes the connection. The version
        /// check accepts a query only when its code matches Sign.CodeFor of the text before
        /// "&amp;code=" and the sign key; otherwise it answers code 1001. Dispose cancels the loop,
        /// stops the listener and waits up to two seconds for the loop to end.
        /// </summary>
        const int MaxHeadBytes = 64 * 1024;

        readonly State state;
        readonly Cdn cdn;
        readonly TcpListener listener;
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly Task acceptLoop;

        public int Port { get; }

        public HttpFront(State state, Cdn cdn, int port)
        {
            this.state = state;
            this.cdn = cdn;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptLoop = Task.Run(AcceptLoop);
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

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 10000;
                    Request req = await ReadRequest(stream);
                    if (req == null) return;
                    Response resp;
                    try { resp = Handle(req); }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("GameServer: error on " + req.Target + ": " + e);
                        resp = Response.Text(500, "internal error");
                    }
                    await WriteResponse(stream, resp, req.Method == "HEAD");
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }
        }

        // ---- routing ----

        /// <summary>Builds the reply to one request. Public so it can be called without a socket.</summary>
        public Response Handle(Request req)
        {
            if (req.Method != "GET" && req.Method != "HEAD")
                return Response.Text(405, "method not allowed");
            string path = req.Path;
            if (path == "/fish3d/user/gameinfo")
                return Response.Json(GameInfo(req.Query));
            if (path == "/fish3d/sales/getUserInfo")
                return Response.Json(SalesUserInfo.Answer(state, req.Query));
            if (path == "/sdk/realname")
                return Response.Json(RealName(req.Query));
            if (path == "/agreement/ty/byVersion.json")
            {
                string site = "http://" + (req.Headers.TryGetValue("Host", out string host) ? host : "127.0.0.1") + "/agreement/ty/";
                lock (state.SyncRoot)
                    return Response.Json(new JObject { ["version"] = state.PrivacyVersion, ["service_url"] = site + "service.html", ["policy_url"] = site + "policy.html" });
            }
            if (path == "/cdn/manifest.json")
            {
                int version;
                lock (state.SyncRoot) version = state.ResourceVersion;
                return Response.Json(cdn.BuildManifest(version));
            }
            if (path.StartsWith("/cdn/", StringComparison.Ordinal))
            {
                string rel;
                try { rel = Uri.UnescapeDataString(path.Substring("/cdn/".Length)); }
                catch (Exception) { return Response.Text(404, "not found"); }
                string file = cdn.FindFile(rel);
                if (file == null) return Response.Text(404, "not found");
                return new Response(200, "application/octet-stream", File.ReadAllBytes(file));
            }
            return Response.Text(404, "not found");
        }

        /// <summary>/sdk/realname?userId=N&amp;age=A: the sign-in SDK's service tells of a player its
        /// own real-name view verified (as the game's certification request does); code 1 for a
        /// bad id or age.</summary>
        JObject RealName(string query)
        {
            var args = ParseQuery(query);
            if (!args.TryGetValue("userId", out string id) || !int.TryParse(id, out int userId) || userId <= 0
                || !args.TryGetValue("age", out string ageText) || !int.TryParse(ageText, out int age) || age < 0)
                return new JObject { ["code"] = 1 };
            lock (state.SyncRoot)
            {
                User u = state.FindUser(userId) ?? state.Login(userId.ToString());
                u.Verified = true;
                u.Age = age;
            }
            return new JObject { ["code"] = 0 };
        }

        /// <summary>
        /// The version check. query is the raw text after "?": sorted key=value pairs (values
        /// escaped with Uri.EscapeDataString) then "&amp;code=md5(text before &amp;code= + SignKey)".
        /// </summary>
        public JObject GameInfo(string query)
        {
            State s = state;
            string gameVersion, appUrl, forceBelow, signKey;
            int resourceVersion;
            lock (s.SyncRoot)
            {
                gameVersion = s.GameVersion; appUrl = s.AppUrl; forceBelow = s.ForceInstallBelow;
                signKey = s.SignKey; resourceVersion = s.ResourceVersion;
            }

            Dictionary<string, string> args = SignedArgs(query, signKey);
            if (args == null) return BadSign();
            args.TryGetValue("appVersion", out string appVersion);
            return new JObject
            {
                ["code"] = 0,
                ["result"] = new JObject
                {
                    ["gameVersion"] = gameVersion,
                    ["resourceVersion"] = resourceVersion,
                    ["foundNewApp"] = Sign.IsLower(appVersion, gameVersion),
                    ["forceInstall"] = Sign.IsLower(appVersion, forceBelow),
                    ["appURL"] = appUrl,
                },
            };
        }

        public static JObject BadSign() => new JObject { ["code"] = 1001, ["msg"] = "bad sign" };

        /// <summary>
        /// The arguments of a signed query (sorted key=value pairs, values escaped with
        /// Uri.EscapeDataString, then "&amp;code=md5(text before &amp;code= + signKey)"), or null
        /// when the code is missing or wrong.
        /// </summary>
        public static Dictionary<string, string> SignedArgs(string query, string signKey)
        {
            query = query ?? "";
            int at = query.IndexOf("&code=", StringComparison.Ordinal);
            if (at < 0) return null;
            string signed = query.Substring(0, at);
            string code = query.Substring(at + "&code=".Length);
            int amp = code.IndexOf('&');
            if (amp >= 0) code = code.Substring(0, amp);
            if (!string.Equals(code, Sign.CodeFor(signed, signKey), StringComparison.OrdinalIgnoreCase))
                return null;
            return ParseQuery(signed);
        }

        /// <summary>key=value&amp;key=value, keys and values unescaped; a later key wins.</summary>
        public static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>(StringComparer.Ordinal);
            if (string.IsNullOrEmpty(query)) return result;
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                result[Unescape(key)] = Unescape(value);
            }
            return result;
        }

        static string Unescape(string s)
        {
            try { return Uri.UnescapeDataString(s); } catch (Exception) { return s; }
        }

        // ---- the wire ----

        public sealed class Request
        {
            public string Method;
            /// <summary>The request target as sent, e.g. "/cdn/manifest.json?x=1".</summary>
            public string Target;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public byte[] Body = Array.Empty<byte>();

            /// <summary>The target before "?" (absolute-form "http://host/..." is cut to its path).</summary>
            public string Path
            {
                get
                {
                    string t = Target ?? "";
                    int q = t.IndexOf('?');
                    if (q >= 0) t = t.Substring(0, q);
                    if (t.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    {
                        int slash = t.IndexOf('/', "http://".Length);
                        t = slash < 0 ? "/" : t.Substring(slash);
                    }
                    return t;
                }
            }

            /// <summary>The raw text after the first "?", not unescaped ("" when none).</summary>
            public string Query
            {
                get
                {
                    string t = Target ?? "";
                    int q = t.IndexOf('?');
                    return q < 0 ? "" : t.Substring(q + 1);
                }
            }
        }

        public sealed class Response
        {
            public int Status;
            public string ContentType;
            public byte[] Body;

            public Response(int status, string contentType, byte[] body)
            {
                Status = status; ContentType = contentType; Body = body ?? Array.Empty<byte>();
            }

            public static Response Json(JToken json) =>
                new Response(200, "application/json; charset=utf-8",
                    Encoding.UTF8.GetBytes(json.ToString(Formatting.None)));

            public static Response Text(int status, string text) =>
                new Response(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        static async Task<Request> ReadRequest(NetworkStream stream)
        {
            // Read until the blank line that ends the head; keep what came after it (body start).
            var buffer = new MemoryStream();
            var chunk = new byte[8192];
            int headEnd = -1;
            while (headEnd < 0)
            {
                int n = await stream.ReadAsync(chunk, 0, chunk.Length);
                if (n <= 0) return null;
                buffer.Write(chunk, 0, n);
                headEnd = IndexOfBlankLine(buffer.GetBuffer(), (int)buffer.Length);
                if (headEnd < 0 && buffer.Length > MaxHeadBytes) return null;
            }
            byte[] all = buffer.ToArray();
            string head = Encoding.ASCII.GetString(all, 0, headEnd);
            string[] lines = head.Split("\r\n");
            string[] first = lines[0].Split(' ');
            if (first.Length < 2) return null;
            var req = new Request { Method = first[0].ToUpperInvariant(), Target = first[1] };
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0) req.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }

            // Body by Content-Length (none of the current paths use it, but read it off the wire).
            int bodyStart = headEnd + 4;
            if (req.Headers.TryGetValue("Content-Length", out string lenText) && int.TryParse(lenText, out int len) && len > 0)
            {
                var body = new byte[len];
                int have = Math.Min(len, all.Length - bodyStart);
                Array.Copy(all, bodyStart, body, 0, have);
                while (have < len)
                {
                    int n = await stream.ReadAsync(body, have, len - have);
                    if (n <= 0) break;
                    have += n;
                }
                req.Body = body;
            }
            return req;
        }

        static int IndexOfBlankLine(byte[] data, int length)
        {
            for (int i = 0; i + 3 < length; i++)
                if (data[i] == '\r' && data[i + 1] == '\n' && data[i + 2] == '\r' && data[i + 3] == '\n')
                    return i;
            return -1;
        }

        static async Task WriteResponse(NetworkStream stream, Response resp, bool headOnly)
        {
            string head =
                "HTTP/1.1 " + resp.Status + " " + Reason(resp.Status) + "\r\n" +
                "Content-Type: " + resp.ContentType + "\r\n" +
                "Content-Length: " + resp.Body.Length + "\r\n" +
                "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            await stream.WriteAsync(headBytes, 0, headBytes.Length);
            if (!headOnly) await stream.WriteAsync(resp.Body, 0, resp.Body.Length);
            await stream.FlushAsync();
        }

        static string Reason(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 404: return "Not Found";
                case 405: return "Method Not Allowed";
                default: return "Internal Server Error";
            }
        }

        public void Dispose()
        {
            if (stop.IsCancellationRequested) return;
            stop.Cancel();
            try { listener.Stop(); } catch (Exception) { }
            try { acceptLoop.Wait(2000); } catch (Exception) { }
        }
    }
}
