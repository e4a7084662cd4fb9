// Stand-in for the product's runtime server: serves a Runtime to toolkit clients over TCP, one line a request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using StudioToolkitWrapper;

namespace StudioRuntime
{
    public class RuntimeServer : IDisposable
    {
        readonly Runtime _runtime;
        TcpListener _listener;
        readonly List<TcpClient> _clients = new List<TcpClient>();

        public RuntimeServer(Runtime runtime) { _runtime = runtime; }

        /// <summary>Loads a project and serves it on host:port (0: a free port, see Port).</summary>
        public static RuntimeServer Start(string projectFile, string host, int port)
        {
            RuntimeServer server = new RuntimeServer(new Runtime(projectFile));
            server.Start(host, port);
            return server;
        }

        public Runtime Runtime { get { return _runtime; } }

        /// <summary>The port it listens on (the one given, or the one the system chose for 0).</summary>
        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public void Start(string host, int port)
        {
            IPAddress address = Dns.GetHostAddresses(host).OrderBy(a => a.AddressFamily == AddressFamily.InterNetwork ? 0 : 1).First();
            _listener = new TcpListener(address, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "StudioRuntime listener" }.Start();
        }

        void Accept()
        {
            try
            {
                for (;;)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    lock (_clients) _clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true, Name = "StudioRuntime session" }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>Stops listening, drops every open connection and stops the runtime's clock.</summary>
        public void Dispose()
        {
            _listener.Stop();
            lock (_clients)
                foreach (TcpClient c in _clients) c.Close();
            _runtime.Dispose();
        }

        class Session
        {
            public string User;
            public readonly Dictionary<int, Runtime.TagGroup> TagGroups = new Dictionary<int, Runtime.TagGroup>();
            public readonly Dictionary<int, Dictionary<uint, Runtime.ExprSubscription>> ExprGroups = new Dictionary<int, Dictionary<uint, Runtime.ExprSubscription>>();
            public int NextGroup = 1;
        }

        void Serve(TcpClient client)
        {
            Session session = new Session();
            try
            {
                using (NetworkStream stream = client.GetStream())
                using (StreamReader reader = new StreamReader(stream, new UTF8Encoding(false)))
                using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n" })
                {
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        string answer;
                        try { answer = Handle(session, Wire.Split(line)); }
                        catch (Exception e) { answer = Error(0, 1, e.Message); }
                        writer.WriteLine(answer);
                        writer.Flush();
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                foreach (Runtime.TagGroup g in session.TagGroups.Values) _runtime.DeleteTagGroup(g);
                foreach (Dictionary<uint, Runtime.ExprSubscription> g in session.ExprGroups.Values) _runtime.DeleteExprGroup(g);
                lock (_clients) _clients.Remove(client);
                client.Close();
            }
        }

        static string Error(int type, uint code, string message) { return Wire.Join("ERR", type, code, message); }

        static string Ok(params object[] fields) { return Wire.Ok(new List<string> { Wire.Join(fields) }); }

        static string Records(IEnumerable<string[]> records) { return Wire.Ok(records.Select(r => Wire.Join(r)).ToList()); }

        static string Done(string error) { return error == null ? Wire.Ok(new List<string>()) : Error(0, 1, error); }

        static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

        static DateTime Time(string s) { return new DateTime(long.Parse(s, CultureInfo.InvariantCulture)); }

        string Handle(Session s, string[] f)
        {
            if (f[0] == "LOGIN")
            {
                string user = _runtime.Authenticate(f[1], f[2]);
                if (user == null) return Error(3, 1326, "The user name or password is incorrect");
                s.User = user;
                return Ok(user);
            }
            if (s.User == null) return Error(0, 5, "Not logged in");

            switch (f[0])
            {
                // tags
                case "VARID": return Ok(_runtime.TagId(f[1]));
                case "VARREAD":
                    {
                        string[] t = _runtime.Read(_runtime.TagName(Int(f[1])) ?? "");
                        return t == null ? Error(0, 1, "Unknown variable " + f[1]) : Ok(t[1]);
                    }
                case "VARWRITE": return Done(_runtime.Write(_runtime.TagName(Int(f[1])) ?? "", f[2], Runtime.GoodQuality, DateTime.UtcNow));
                case "TAGGROUP":
                    s.TagGroups[s.NextGroup] = _runtime.NewTagGroup();
                    return Ok(s.NextGroup++);
                case "TAGGROUPDEL":
                    {
                        Runtime.TagGroup g;
                        if (s.TagGroups.TryGetValue(Int(f[1]), out g)) { _runtime.DeleteTagGroup(g); s.TagGroups.Remove(Int(f[1])); }
                        return Done(null);
                    }
                case "TAGSUB":
                    {
                        Runtime.TagGroup g;
                        if (!s.TagGroups.TryGetValue(Int(f[1]), out g)) return Error(0, 1, "Unknown group");
                        return _runtime.Subscribe(g, f[2], f[3] == "1") ? Done(null) : Error(0, 1, "Unknown tag " + f[2]);
                    }
                case "TAGCHANGES":
                    {
                        Runtime.TagGroup g;
                        if (!s.TagGroups.TryGetValue(Int(f[1]), out g)) return Error(0, 1, "Unknown group");
                        return Records(_runtime.TakeChanges(g, f[2] == "1"));
                    }
                case "TAGWRITE": return Done(_runtime.Write(f[1], f[2], ushort.Parse(f[6], CultureInfo.InvariantCulture), Time(f[5])));
                case "TAGCREATE": return Ok(_runtime.CreateTag(f[1], Int(f[2]), f[3], f[4]));
                case "TAGREAD":
                    {
                        string[] t = _runtime.Read(f[1]);
                        return t == null ? Error(0, 1, "Unknown tag " + f[1]) : Records(new[] { t });
                    }
                case "TAGSETQUALITY": return Done(_runtime.SetQuality(f[1], ushort.Parse(f[2], CultureInfo.InvariantCulture)));
                case "TAGSETTIME": return Done(_runtime.SetTime(f[1], Time(f[2])));

                // alarms
                case "ALREG":
                    _runtime.RegisterAlarmQueue(f[1], uint.Parse(f[2], CultureInfo.InvariantCulture), uint.Parse(f[3], CultureInfo.InvariantCulture));
                    return Ok(1);
                case "ALUNREG":
                    _runtime.UnregisterAlarmQueue(f[1]);
                    return Done(null);
                case "ALTIMEOUT":
                    return _runtime.SetAlarmQueueTimeout(f[1], uint.Parse(f[2], CultureInfo.InvariantCulture)) ? Done(null) : Error(0, 1, "Unknown alarm queue " + f[1]);
                case "ALLIST": return Wire.Ok(_runtime.AlarmList());
                case "ALEVENTS":
                    {
                        List<string> events = _runtime.TakeAlarmEvents(f[1]);
                        return events == null ? Error(0, 1, "Unknown alarm queue " + f[1]) : Wire.Ok(events);
                    }
                case "ALACK": return Ok(_runtime.Ack(f[1], f[2], f[3], f[4], f[5]));

                // trends and data sources
                case "TRENDQUERY":
                    {
                        List<string[]> records = new List<string[]>();
                        foreach (string tag in f[4].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            bool more;
                            List<string[]> samples = _runtime.History(tag, Time(f[1]), Time(f[2]), Int(f[3]), out more);
                            if (samples == null) return Error(0, 1, "Unknown tag " + tag);
                            records.Add(new[] { "M", tag, more ? "1" : "0" });
                            records.AddRange(samples.Select(x => new[] { "S", tag }.Concat(x).ToArray()));
                        }
                        return Records(records);
                    }
                case "DSQUERY":
                    {
                        List<string[]> rows = _runtime.Query(Int(f[1]), f[2], f[3].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                        return rows == null ? Error(0, 1, "Unknown data source or column") : Records(rows);
                    }

                // expressions
                case "EXPRGROUP":
                    s.ExprGroups[s.NextGroup] = _runtime.NewExprGroup();
                    return Ok(s.NextGroup++);
                case "EXPRGROUPDEL":
                    {
                        Dictionary<uint, Runtime.ExprSubscription> g;
                        if (s.ExprGroups.TryGetValue(Int(f[1]), out g)) { _runtime.DeleteExprGroup(g); s.ExprGroups.Remove(Int(f[1])); }
                        return Done(null);
                    }
                case "EXPRSUB":
                case "EXPRUNSUB":
                    {
                        Dictionary<uint, Runtime.ExprSubscription> g;
                        if (!s.ExprGroups.TryGetValue(Int(f[1]), out g)) return Error(0, 1, "Unknown group");
                        uint id = uint.Parse(f[2], CultureInfo.InvariantCulture);
                        if (f[0] == "EXPRUNSUB") { _runtime.UnsubscribeExpression(g, id); return Done(null); }
                        return Done(_runtime.SubscribeExpression(g, id, f[4], f[3] == "1"));
                    }
                case "EXPRCHANGES":
                    {
                        Dictionary<uint, Runtime.ExprSubscription> g;
                        if (!s.ExprGroups.TryGetValue(Int(f[1]), out g)) return Error(0, 1, "Unknown group");
                        return Records(_runtime.TakeExpressionChanges(g).Select(x => new[] { x.Id.ToString(CultureInfo.InvariantCulture), x.Text, x.Value, x.Time.Ticks.ToString(CultureInfo.InvariantCulture) }));
                    }
                case "EXPREXEC": return Done(_runtime.Execute(f[1]));

                // security, translation, licence, helpers
                case "SECENABLED": return Ok(_runtime.SecurityEnabled ? 1 : 0);
                case "SECLOGON":
                    {
                        string user = _runtime.SecurityEnabled && !string.IsNullOrEmpty(f[1]) ? _runtime.Authenticate(f[1], f[2]) : null;
                        if (user == null) return Error(3, 1326, "The user name or password is incorrect");
                        s.User = user;
                        return Done(null);
                    }
                case "SECLOGOFF":
                    if (s.User.Length == 0) return Error(0, 1, "No user is logged on");
                    s.User = "";
                    return Done(null);
                case "SECUSER": return Records(new[] { _runtime.UserInfo(s.User) });
                case "TRANSLATE": return Ok(_runtime.Translate(uint.Parse(f[1], CultureInfo.InvariantCulture), f[2]));
                case "LICENSE": return Ok(0); // the stand-in holds no licence
                case "WEBPATH": return Ok(_runtime.WebPath);
                case "HELPERMSGS": return Wire.Ok(_runtime.MessagesAfter(Int(f[1])));
            }
            return Error(0, 1, "Unknown request " + f[0]);
        }
    }
}
