// Stand-in for the telephone system unit (a device, not rebuilt): listens on 127.0.0.1, answers each
// request once from the scenario's rules and keeps a transcript. Used for the README's start and by the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnitStandIn
{
    /// <summary>The unit stand-in: one listener, one client connection at a time.</summary>
    public sealed class StandIn : IDisposable
    {
        private readonly Scenario _scenario;
        private readonly Action<string> _echo;
        private readonly object _gate = new object();
        private readonly List<string> _transcript = new List<string>();
        private readonly Dictionary<string, string> _store = new Dictionary<string, string>();
        private readonly Socket _listener;
        private readonly Thread _acceptThread;
        private Socket _client;
        private bool _stopped;

        private StandIn(Scenario scenario, int port, Action<string> echo)
        {
            _scenario = scenario;
            _echo = echo;
            // No SO_REUSEADDR: Mono adds SO_REUSEPORT to it, and a second stand-in could then share a busy port.
            // The port is free again at once because the stand-in never leaves a TIME_WAIT behind (see Drop).
            _listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                _listener.Bind(new IPEndPoint(IPAddress.Loopback, port));
                _listener.Listen(8);
            }
            catch (Exception)
            {
                _listener.Close(); // port busy: nothing is left open
                throw;
            }
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "UnitStandIn accept" };
            _acceptThread.Start();
        }

        /// <summary>Starts listening on 127.0.0.1:<paramref name="port"/> with the rules of a scenario file's JSON text.</summary>
        public static StandIn Start(string rulesJson, int port = 51003) => Start(rulesJson, port, null);

        internal static StandIn Start(string rulesJson, int port, Action<string> echo)
            => new StandIn(Scenario.Parse(rulesJson), port, echo);

        /// <summary>Snapshot of the transcript: "open", "&gt; key", "&lt; reply", "close".</summary>
        public IReadOnlyList<string> Transcript
        {
            get { lock (_gate) { return _transcript.ToArray(); } }
        }

        /// <summary>Stops listening and closes the client connection; the port is free again at once.</summary>
        public void Dispose()
        {
            Socket client;
            lock (_gate)
            {
                if (_stopped) return;
                _stopped = true;
                client = _client;
                _client = null;
            }
            _listener.Close();
            if (client != null) Drop(client);
            _acceptThread.Join(1000);
        }

        private void AcceptLoop()
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = _listener.Accept();
                }
                catch (Exception)
                {
                    return; // listener closed
                }
                Socket old;
                lock (_gate)
                {
                    if (_stopped)
                    {
                        Drop(socket);
                        return;
                    }
                    old = _client;
                    _client = socket;
                }
                if (old != null) Drop(old); // a new connection replaces the old one
                new Thread(() => Serve(socket)) { IsBackground = true, Name = "UnitStandIn client" }.Start();
            }
        }

        private void Serve(Socket socket)
        {
            Log("open");
            try
            {
                while (true)
                {
                    var head = ReadExactly(socket, 6);
                    if (head == null) break;
                    var text = Encoding.ASCII.GetString(head);
                    if (!text.StartsWith("IW")
                        || !int.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var total)
                        || total < 6)
                    {
                        break; // not a request header: drop the connection
                    }
                    var body = ReadExactly(socket, total - 6);
                    if (body == null) break;
                    var reply = Answer(Protocol.Sjis.GetString(head) + Protocol.Sjis.GetString(body));
                    var bytes = Protocol.Sjis.GetBytes(reply);
                    var segment = _scenario.Segment > 0 ? _scenario.Segment : bytes.Length;
                    for (var sent = 0; sent < bytes.Length; sent += segment)
                    {
                        if (sent > 0) Thread.Sleep(20);
                        socket.Send(bytes, sent, Math.Min(segment, bytes.Length - sent), SocketFlags.None);
                    }
                }
            }
            catch (Exception)
            {
                // the connection was closed (by the client, a newer connection or Dispose): it ends here
            }
            finally
            {
                Drop(socket);
                Log("close");
            }
        }

        /// <summary>Closes with a reset (linger 0), so that no TIME_WAIT holds the port after the stand-in closes first.</summary>
        private static void Drop(Socket socket)
        {
            try
            {
                socket.LingerState = new LingerOption(true, 0);
            }
            catch (Exception)
            {
                // already closed
            }
            socket.Close();
        }

        private static byte[] ReadExactly(Socket socket, int count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = socket.Receive(buffer, read, count - read, SocketFlags.None);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }

        /// <summary>Store first (reads), then the rules in order, then the defaults.</summary>
        private string Answer(string text)
        {
            var request = Protocol.Decode(text);
            var key = request.Key;
            string reply;
            lock (_gate)
            {
                Log("> " + key);
                var data = "";
                string status = null;
                string raw = null;
                if (_scenario.Store && (request.Mnemonic == "SDR" || request.Mnemonic == "PDR")
                    && _store.TryGetValue(key, out var stored))
                {
                    data = stored;
                    status = "ACK";
                }
                else
                {
                    foreach (var rule in _scenario.Rules)
                    {
                        if (!rule.Matches(key)) continue;
                        raw = rule.Raw;
                        data = rule.Data ?? "";
                        status = rule.Status ?? "ACK";
                        break;
                    }
                }
                status ??= Protocol.IsWrite(request) ? _scenario.Defaults.Write : _scenario.Defaults.Read;
                reply = raw ?? Protocol.Build(request, data, status);

                // SDW/PDW "X,...,V" keeps V for a later SDR/PDR "X,...".
                var comma = request.Payload.LastIndexOf(',');
                if (_scenario.Store && raw == null && Protocol.IsOk(status) && comma > 0
                    && (request.Mnemonic == "SDW" || request.Mnemonic == "PDW"))
                {
                    var read = request.Mnemonic == "SDW" ? "SDR " : "PDR ";
                    _store[read + request.Payload.Substring(0, comma)] = request.Payload.Substring(comma + 1);
                }
                Log("< " + reply);
            }
            return reply;
        }

        private void Log(string line)
        {
            lock (_gate)
            {
                _transcript.Add(line);
                try
                {
                    _echo?.Invoke(line);
                }
                catch (Exception)
                {
                    // stdout gone: the transcript is still kept
                }
            }
        }
    }
}
