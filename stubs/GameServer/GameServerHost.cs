// Stand-in for the game's server: a plain HTTP server on 127.0.0.1 that answers the paths the game
// scripts call (the engine stand-in's WWW sends every http(s) request here, keeping path and query).
// Form fields come from the query string and from an application/x-www-form-urlencoded body. A path that
// no service answers is served from the files under www/ (the news images), if there is one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class GameServerHost
    {
        private static readonly object _Lock = new object();
        private static HttpListener _Listener;
        private static Thread _Thread;
        private static GameServerState _State;
        private static string _BaseUrl;

        /// <summary>The base URL while running ("http://127.0.0.1:PORT/"), else null.</summary>
        public static string BaseUrl { get { lock (_Lock) return _BaseUrl; } }

        /// <summary>The running server's data, for a test to change an answer (such as the ad service); else null.</summary>
        internal static ServerData Data { get { lock (_Lock) return _State == null ? null : _State.Data; } }

        /// <summary>
        /// Starts the server on 127.0.0.1 (port 0 = a free port) with fresh state and returns its base
        /// URL. When it is already running, returns the running server's URL.
        /// </summary>
        public static string Start(int port = 0)
        {
            lock (_Lock)
            {
                if (_Listener != null) return _BaseUrl;

                string dataPath = Path.Combine(AppContext.BaseDirectory, "GameServer", "serverdata.json");
                GameServerState state = new GameServerState(ServerData.Load(dataPath));

                HttpListener listener = null;
                for (int attempt = 0; listener == null; attempt++)
                {
                    int tryPort = port != 0 ? port : FreePort();
                    HttpListener candidate = new HttpListener();
                    candidate.Prefixes.Add("http://127.0.0.1:" + tryPort + "/");
                    try
                    {
                        candidate.Start();
                        listener = candidate;
                        _BaseUrl = "http://127.0.0.1:" + tryPort + "/";
                    }
                    catch (HttpListenerException)
                    {
                        candidate.Close();
                        if (port != 0 || attempt >= 10) throw;
                    }
                }

                _Listener = listener;
                _State = state;
                _Thread = new Thread(() => Serve(listener, state)) { IsBackground = true, Name = "GameServer" };
                _Thread.Start();
                Console.WriteLine("[GameServer] listening on " + _BaseUrl);
                return _BaseUrl;
            }
        }

        /// <summary>Stops the server; does nothing when it is not running.</summary>
        public static void Stop()
        {
            Thread thread;
            lock (_Lock)
            {
                if (_Listener == null) return;
                try { _Listener.Stop(); _Listener.Close(); } catch (ObjectDisposedException) { }
                _Listener = null;
                _State = null;
                _BaseUrl = null;
                thread = _Thread;
                _Thread = null;
            }
            if (thread != null && thread != Thread.CurrentThread) thread.Join(2000);
        }

        /// <summary>
        /// Ends a running event now, as the server's operator would close it (so that its prizes can be
        /// collected without waiting for the date in the data file).
        /// </summary>
        public static void EndEvent(string eventId)
        {
            lock (_Lock)
            {
                if (_State == null) throw new InvalidOperationException("the game server is not running");
                _State.EndEvent(eventId);
            }
            Console.WriteLine("[GameServer] event " + eventId + " ended");
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Answers requests one after another, so the state needs no locking.</summary>
        private static void Serve(HttpListener listener, GameServerState state)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(context, state);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[GameServer] error: " + e.Message);
                    try { context.Response.StatusCode = 500; context.Response.Close(); } catch (Exception) { }
                }
            }
        }

        private static void Answer(HttpListenerContext context, GameServerState state)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;

            Dictionary<string, string> fields = new Dictionary<string, string>();
            ParseForm(request.Url.Query, fields);
            if (request.HasEntityBody)
            {
                string body;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string type = request.ContentType ?? "";
                if (type == "" || type.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                    ParseForm(body, fields);
            }

            string service;
            fields.TryGetValue("Service", out service);
            Console.WriteLine("[GameServer] " + request.HttpMethod + " " + path + (service != null ? " Service=" + service : ""));

            string reply = state.Handle(path, fields);

            HttpListenerResponse response = context.Response;
            byte[] bytes;
            string file = Path.Combine(AppContext.BaseDirectory, "GameServer", "www", path.TrimStart('/'));
            if (reply == null && File.Exists(file))
            {
                // Files it ships with, such as the news images.
                bytes = File.ReadAllBytes(file);
                response.ContentType = "application/octet-stream";
            }
            else
            {
                if (reply == null)
                {
                    response.StatusCode = 404;
                    reply = "Not found";
                }
                bytes = Encoding.UTF8.GetBytes(reply);
                response.ContentType = reply.StartsWith("{") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            }
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void ParseForm(string text, Dictionary<string, string> fields)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (text.StartsWith("?")) text = text.Substring(1);
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                fields[key] = value;
            }
        }
    }
}
