// Stand-in for the product's runtime server: the in-memory state of a running application (tags with value,
// quality and history, alarms and their watcher queues, data-source tables, expressions, users and security,
// translations, helper messages), loaded from a small project file and changed only by its clock and clients.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace StudioRuntime
{
    public class Runtime : IDisposable
    {
        public const ushort GoodQuality = 192;
        const int SecurityLevels = 256;
        const int HistoryLimit = 100000;
        static readonly string[] TagTypes = { "INT", "REAL", "BIT", "TEXT", "ARRAYOFINT", "ARRAYOFREAL", "ARRAYOFBIT", "ARRAYOFTEXT" };

        class Sample { public DateTime Time; public string Value; public ushort Quality; }

        class Tag
        {
            public int Id;
            public string Name, Type, Description, Value;
            public ushort Quality = GoodQuality;
            public DateTime Time = DateTime.UtcNow;
            public bool ReadOnly;
            public readonly List<Sample> History = new List<Sample>();
        }

        class Alarm
        {
            public string TagName, Type, Message, Value = "", Comment = "", User = "", Station = "";
            public double Limit;
            public bool Active, Acked = true;
            public DateTime Time;
            public string Key { get { return TagName + "." + Type; } }
            public bool Listed { get { return Active || !Acked; } }
        }

        class AlarmQueue
        {
            public readonly Queue<string> Events = new Queue<string>();
            public uint Size, Timeout;
            public DateTime LastPoll = DateTime.UtcNow;
        }

        class User
        {
            public string Name, Password;
            public string[] Groups = new string[0];
            public bool[] Levels = new bool[SecurityLevels];
            public int AutoLogoffMinutes;
            public bool AutoLogoffFromLogon;
        }

        class Table { public string[] Columns; public readonly List<string[]> Rows = new List<string[]>(); }

        public class TagGroup
        {
            public readonly HashSet<string> Names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly HashSet<string> Changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public class ExprSubscription
        {
            public uint Id;
            public string Text, Value;
            public bool IsString, Changed = true;
            public DateTime Time = DateTime.UtcNow;
            internal Expression Parsed;
        }

        readonly object _sync = new object();
        readonly Dictionary<string, Tag> _tags = new Dictionary<string, Tag>(StringComparer.OrdinalIgnoreCase);
        readonly List<Tag> _tagsById = new List<Tag>();
        readonly List<Alarm> _alarms = new List<Alarm>();
        readonly Dictionary<string, AlarmQueue> _queues = new Dictionary<string, AlarmQueue>();
        readonly Dictionary<string, User> _users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Table> _tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, string> _translations = new Dictionary<string, string>();
        readonly List<string> _messages = new List<string>();
        readonly List<TagGroup> _tagGroups = new List<TagGroup>();
        readonly List<Dictionary<uint, ExprSubscription>> _exprGroups = new List<Dictionary<uint, ExprSubscription>>();
        readonly Timer _clock;

        public bool SecurityEnabled { get; private set; }
        public string WebPath { get; private set; }

        /// <summary>
        /// Reads the project file: one item a line, fields split by '|', lists by ';'.
        ///   security|on
        ///   user|name|password|group;group|0-100;250|auto logoff minutes|1 when counted from logon
        ///   tag|name|INT/REAL/BIT/TEXT (ARRAYOF... with |size)|initial value|description
        ///   alarm|tag|Hi/HiHi/Lo/LoLo|limit|message
        ///   table|type|name|column;column   and   row|type|name|value;value
        ///   translation|LCID|text|translated text
        /// The system tag Second (read-only) follows the clock.
        /// </summary>
        public Runtime(string projectFile)
        {
            WebPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(projectFile)), "Web");
            AddTag("Second", "INT", DateTime.Now.Second.ToString(CultureInfo.InvariantCulture), "System second", true);
            foreach (string raw in File.ReadAllLines(projectFile, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('|');
                switch (f[0])
                {
                    case "security":
                        SecurityEnabled = f[1] == "on";
                        break;
                    case "user":
                        User u = new User { Name = f[1], Password = f[2], Groups = f[3].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries),
                            AutoLogoffMinutes = int.Parse(f[5], CultureInfo.InvariantCulture), AutoLogoffFromLogon = f[6] == "1" };
                        foreach (string range in f[4].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] ends = range.Split('-');
                            int from = int.Parse(ends[0], CultureInfo.InvariantCulture), to = int.Parse(ends[ends.Length - 1], CultureInfo.InvariantCulture);
                            for (int l = from; l <= to && l < SecurityLevels; l++) u.Levels[l] = true;
                        }
                        _users[u.Name] = u;
                        break;
                    case "tag":
                        if (CreateTag(f[1], f.Length > 5 ? int.Parse(f[5], CultureInfo.InvariantCulture) : 0, f[2], f[4]) == 0)
                            throw new InvalidDataException("Invalid tag line: " + line);
                        if (f[3].Length > 0) Write(f[1], f[3], GoodQuality, DateTime.UtcNow);
                        break;
                    case "alarm":
                        _alarms.Add(new Alarm { TagName = f[1], Type = f[2], Limit = double.Parse(f[3], CultureInfo.InvariantCulture), Message = f[4] });
                        break;
                    case "table":
                        _tables[f[1] + "|" + f[2]] = new Table { Columns = f[3].Split(';') };
                        break;
                    case "row":
                        _tables[f[1] + "|" + f[2]].Rows.Add(f[3].Split(';'));
                        break;
                    case "translation":
                        _translations[f[1] + "|" + f[2]] = f[3];
                        break;
                    default:
                        throw new InvalidDataException("Unknown project line: " + line);
                }
            }
            lock (_sync)
                foreach (Alarm a in _alarms)
                    Evaluate(a);
            _clock = new Timer(_ => Tick(), null, 100, 100);
        }

        void Tick()
        {
            string second = DateTime.Now.Second.ToString(CultureInfo.InvariantCulture);
            lock (_sync)
            {
                Tag t = _tags["Second"];
                if (t.Value != second)
                    Change(t, second, GoodQuality, DateTime.UtcNow);
            }
        }

        public void Dispose() { _clock.Dispose(); }

        // ---- tags ----

        void AddTag(string name, string type, string value, string description, bool readOnly)
        {
            Tag t = new Tag { Id = _tagsById.Count + 1, Name = name, Type = type, Value = value, Description = description, ReadOnly = readOnly };
            _tags[name] = t;
            _tagsById.Add(t);
        }

        static string DefaultValue(string type) { return type == "TEXT" ? "" : "0"; }

        /// <summary>Creates a tag, or for an array type one tag a position (name[0] ...). Returns how many were made.</summary>
        public int CreateTag(string name, int size, string type, string description)
        {
            type = (type ?? "").ToUpperInvariant();
            lock (_sync)
            {
                if (string.IsNullOrEmpty(name) || Array.IndexOf(TagTypes, type) < 0 || _tags.ContainsKey(name)) return 0;
                if (!type.StartsWith("ARRAYOF"))
                {
                    AddTag(name, type, DefaultValue(type), description ?? "", false);
                    return 1;
                }
                if (size <= 0 || _tags.ContainsKey(name + "[0]")) return 0;
                string element = type.Substring(7);
                for (int i = 0; i < size; i++)
                    AddTag(name + "[" + i + "]", element, DefaultValue(element), description ?? "", false);
                return size;
            }
        }

        static bool Valid(string type, string value)
        {
            double d;
            long l;
            switch (type)
            {
                case "INT": return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l);
                case "REAL": return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
                case "BIT": return value == "0" || value == "1";
                default: return value != null;
            }
        }

        /// <summary>A client's write: refused for an unknown or read-only tag or a value the type does not take.</summary>
        public string Write(string name, string value, ushort quality, DateTime time)
        {
            lock (_sync)
            {
                Tag t;
                if (!_tags.TryGetValue(name, out t)) return "Unknown tag " + name;
                if (t.ReadOnly) return "Tag " + name + " is read-only";
                if (!Valid(t.Type, value)) return "Invalid value '" + value + "' for " + t.Type + " tag " + name;
                Change(t, value, quality, time);
                return null;
            }
        }

        public string SetQuality(string name, ushort quality)
        {
            lock (_sync)
            {
                Tag t;
                if (!_tags.TryGetValue(name, out t) || t.ReadOnly) return "Tag " + name + " is not writable";
                Change(t, t.Value, quality, t.Time);
                return null;
            }
        }

        public string SetTime(string name, DateTime time)
        {
            lock (_sync)
            {
                Tag t;
                if (!_tags.TryGetValue(name, out t) || t.ReadOnly) return "Tag " + name + " is not writable";
                Change(t, t.Value, t.Quality, time);
                return null;
            }
        }

        /// <summary>Value, quality and time stamp of a tag, or null for an unknown tag.</summary>
        public string[] Read(string name)
        {
            lock (_sync)
            {
                Tag t;
                if (!_tags.TryGetValue(name, out t)) return null;
                return new[] { t.Name, t.Value, t.Quality.ToString(CultureInfo.InvariantCulture), t.Time.Ticks.ToString(CultureInfo.InvariantCulture) };
            }
        }

        public int TagId(string name)
        {
            lock (_sync)
            {
                Tag t;
                return _tags.TryGetValue(name, out t) ? t.Id : 0;
            }
        }

        public string TagName(int id)
        {
            lock (_sync)
                return id > 0 && id <= _tagsById.Count ? _tagsById[id - 1].Name : null;
        }

        /// <summary>Sets the tag and passes the change on: history, subscribed groups, alarms, expressions.</summary>
        void Change(Tag t, string value, ushort quality, DateTime time)
        {
            t.Value = value;
            t.Quality = quality;
            t.Time = time;
            t.History.Add(new Sample { Time = time, Value = value, Quality = quality });
            if (t.History.Count > HistoryLimit) t.History.RemoveRange(0, t.History.Count - HistoryLimit);
            foreach (TagGroup g in _tagGroups)
                if (g.Names.Contains(t.Name)) g.Changed.Add(t.Name);
            foreach (Alarm a in _alarms)
                if (string.Equals(a.TagName, t.Name, StringComparison.OrdinalIgnoreCase)) Evaluate(a);
            foreach (Dictionary<uint, ExprSubscription> g in _exprGroups)
                foreach (ExprSubscription s in g.Values)
                    if (s.Parsed.Tags.Contains(t.Name)) Recalculate(s);
        }

        // ---- tag groups ----

        public TagGroup NewTagGroup()
        {
            lock (_sync)
            {
                TagGroup g = new TagGroup();
                _tagGroups.Add(g);
                return g;
            }
        }

        public void DeleteTagGroup(TagGroup g) { lock (_sync) _tagGroups.Remove(g); }

        public bool Subscribe(TagGroup g, string name, bool enable)
        {
            lock (_sync)
            {
                if (!enable) return g.Names.Remove(name) | g.Changed.Remove(name);
                if (!_tags.ContainsKey(name)) return false;
                g.Names.Add(name);
                g.Changed.Add(name); // the first read of a new subscription gives its value
                return true;
            }
        }

        public List<string[]> TakeChanges(TagGroup g, bool all)
        {
            lock (_sync)
            {
                List<string[]> records = new List<string[]>();
                foreach (string name in all ? g.Names : g.Changed)
                    records.Add(Read(name));
                g.Changed.Clear();
                return records;
            }
        }

        // ---- alarms ----

        void Evaluate(Alarm a)
        {
            Tag t;
            if (!_tags.TryGetValue(a.TagName, out t)) return;
            double v;
            bool numeric = double.TryParse(t.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
            bool active = numeric && (a.Type.StartsWith("Hi") ? v > a.Limit : v < a.Limit);
            if (active == a.Active && (!active || a.Value == t.Value)) return;
            a.Value = t.Value;
            a.Time = t.Time;
            if (active && !a.Active)
            {
                a.Acked = false;
                a.Comment = a.User = a.Station = "";
            }
            a.Active = active;
            Publish(a);
        }

        static string Record(Alarm a)
        {
            return StudioToolkitWrapper.Wire.Join(a.Key, a.TagName, a.Type, a.Message, a.Value, a.Active ? 1 : 0, a.Acked ? 1 : 0,
                a.Time.Ticks, a.Comment, a.User, a.Station);
        }

        void Publish(Alarm a)
        {
            DropIdleQueues();
            string record = Record(a);
            foreach (AlarmQueue q in _queues.Values)
            {
                q.Events.Enqueue(record);
                while (q.Events.Count > q.Size) q.Events.Dequeue();
            }
        }

        void DropIdleQueues()
        {
            DateTime now = DateTime.UtcNow;
            foreach (string name in _queues.Where(kv => (now - kv.Value.LastPoll).TotalMilliseconds > kv.Value.Timeout).Select(kv => kv.Key).ToList())
                _queues.Remove(name);
        }

        public void RegisterAlarmQueue(string name, uint timeout, uint size)
        {
            lock (_sync)
                _queues[name] = new AlarmQueue { Timeout = timeout, Size = Math.Max(size, 1) };
        }

        public void UnregisterAlarmQueue(string name) { lock (_sync) _queues.Remove(name); }

        public bool SetAlarmQueueTimeout(string name, uint timeout)
        {
            lock (_sync)
            {
                AlarmQueue q;
                if (!_queues.TryGetValue(name, out q)) return false;
                q.Timeout = timeout;
                return true;
            }
        }

        /// <summary>The alarms now in the list: active, or not yet acknowledged.</summary>
        public List<string> AlarmList()
        {
            lock (_sync)
                return _alarms.Where(a => a.Listed).Select(Record).ToList();
        }

        /// <summary>The events queued for a watcher since its last call, or null when the queue is unknown or was dropped.</summary>
        public List<string> TakeAlarmEvents(string name)
        {
            lock (_sync)
            {
                DropIdleQueues();
                AlarmQueue q;
                if (!_queues.TryGetValue(name, out q)) return null;
                q.LastPoll = DateTime.UtcNow;
                List<string> events = q.Events.ToList();
                q.Events.Clear();
                return events;
            }
        }

        /// <summary>Acknowledges the listed, unacknowledged alarms of the given tags and types (';' lists, empty for all).
        /// Returns 1 when any was acknowledged, -1 when none was.</summary>
        public int Ack(string tags, string types, string comment, string user, string station)
        {
            string[] tagList = (tags ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string[] typeList = (types ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int ret = -1;
            lock (_sync)
            {
                foreach (Alarm a in _alarms)
                {
                    if (!a.Listed || a.Acked) continue;
                    if (tagList.Length > 0 && !tagList.Contains(a.TagName, StringComparer.OrdinalIgnoreCase)) continue;
                    if (typeList.Length > 0 && !typeList.Contains(a.Type, StringComparer.OrdinalIgnoreCase)) continue;
                    a.Acked = true;
                    a.Comment = comment ?? "";
                    a.User = string.IsNullOrEmpty(user) ? "Application" : user;
                    a.Station = string.IsNullOrEmpty(station) ? "Local" : station;
                    a.Time = DateTime.UtcNow;
                    Publish(a);
                    ret = 1;
                }
            }
            return ret;
        }

        // ---- history, data sources, translation, messages ----

        /// <summary>Up to count numeric samples of a tag between start and end, and whether more lie in that span;
        /// null for an unknown tag.</summary>
        public List<string[]> History(string name, DateTime start, DateTime end, int count, out bool more)
        {
            more = false;
            lock (_sync)
            {
                Tag t;
                if (!_tags.TryGetValue(name, out t)) return null;
                List<string[]> samples = new List<string[]>();
                foreach (Sample s in t.History)
                {
                    double d;
                    if (s.Time < start || s.Time > end || !double.TryParse(s.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) continue;
                    if (samples.Count == count) { more = true; break; }
                    samples.Add(new[] { s.Time.Ticks.ToString(CultureInfo.InvariantCulture), s.Value, s.Quality.ToString(CultureInfo.InvariantCulture) });
                }
                return samples;
            }
        }

        /// <summary>The rows of a data-source table in the columns asked (all when none); null when the table or a column is unknown.</summary>
        public List<string[]> Query(int type, string settings, string[] columns)
        {
            lock (_sync)
            {
                Table t;
                if (!_tables.TryGetValue(type + "|" + settings, out t)) return null;
                int[] index = columns.Length == 0 ? Enumerable.Range(0, t.Columns.Length).ToArray()
                    : columns.Select(c => Array.FindIndex(t.Columns, x => string.Equals(x, c, StringComparison.OrdinalIgnoreCase))).ToArray();
                if (index.Contains(-1)) return null;
                return t.Rows.Select(r => index.Select(i => i < r.Length ? r[i] : "").ToArray()).ToList();
            }
        }

        public string Translate(uint language, string text)
        {
            string t;
            return _translations.TryGetValue(language.ToString(CultureInfo.InvariantCulture) + "|" + text, out t) ? t : text;
        }

        /// <summary>Sends a message from the application to the toolkit clients' helpers.</summary>
        public void PostMessage(string text)
        {
            lock (_sync)
                _messages.Add(StudioToolkitWrapper.Wire.Join(_messages.Count + 1, DateTime.Now.Ticks, text));
        }

        public List<string> MessagesAfter(int sequence)
        {
            lock (_sync)
                return _messages.Skip(Math.Max(0, sequence)).ToList();
        }

        // ---- expressions ----

        object ReadForExpression(string name)
        {
            Tag t;
            if (!_tags.TryGetValue(name, out t)) throw new KeyNotFoundException("Unknown tag " + name);
            return t.Value;
        }

        void Recalculate(ExprSubscription s)
        {
            string value;
            try
            {
                object v = s.Parsed.Evaluate();
                value = s.IsString ? Expression.Format(v) : Expression.Format(Expression.ToNumber(v));
            }
            catch (Exception e) { value = "#Error: " + e.Message; }
            if (value == s.Value) return;
            s.Value = value;
            s.Time = DateTime.UtcNow;
            s.Changed = true;
        }

        public Dictionary<uint, ExprSubscription> NewExprGroup()
        {
            lock (_sync)
            {
                Dictionary<uint, ExprSubscription> g = new Dictionary<uint, ExprSubscription>();
                _exprGroups.Add(g);
                return g;
            }
        }

        public void DeleteExprGroup(Dictionary<uint, ExprSubscription> g) { lock (_sync) _exprGroups.Remove(g); }

        /// <summary>Adds an expression to a group and works out its value; returns an error text, or null.</summary>
        public string SubscribeExpression(Dictionary<uint, ExprSubscription> g, uint id, string text, bool isString)
        {
            lock (_sync)
            {
                ExprSubscription s = new ExprSubscription { Id = id, Text = text, IsString = isString };
                try { s.Parsed = new Expression(text, false, ReadForExpression); }
                catch (Exception e) { return e.Message; }
                Recalculate(s);
                s.Changed = true;
                g[id] = s;
                return null;
            }
        }

        public void UnsubscribeExpression(Dictionary<uint, ExprSubscription> g, uint id) { lock (_sync) g.Remove(id); }

        public List<ExprSubscription> TakeExpressionChanges(Dictionary<uint, ExprSubscription> g)
        {
            lock (_sync)
            {
                List<ExprSubscription> changed = g.Values.Where(s => s.Changed).ToList();
                foreach (ExprSubscription s in changed) s.Changed = false;
                return changed;
            }
        }

        /// <summary>Runs an expression; "Tag = expression" writes its result to the tag. Returns an error text, or null.</summary>
        public string Execute(string text)
        {
            lock (_sync)
            {
                try
                {
                    Expression e = new Expression(text, true, ReadForExpression);
                    object v = e.Evaluate();
                    return e.Target == null ? null : Write(e.Target, Expression.Format(v), GoodQuality, DateTime.UtcNow);
                }
                catch (Exception ex) { return ex.Message; }
            }
        }

        // ---- security ----

        /// <summary>The user a connection or logon gets, or null when the credentials are refused.
        /// With security off no one is checked and the user is empty; an empty name is the guest.</summary>
        public string Authenticate(string user, string password)
        {
            if (!SecurityEnabled || string.IsNullOrEmpty(user)) return "";
            User u;
            return _users.TryGetValue(user, out u) && u.Password == (password ?? "") ? u.Name : null;
        }

        /// <summary>Name, security levels (one '0'/'1' a level), groups, auto logoff minutes and whether it counts from logon.</summary>
        public string[] UserInfo(string user)
        {
            User u;
            if (!_users.TryGetValue(user ?? "", out u)) u = new User { Name = user ?? "" };
            return new[] { u.Name, new string(u.Levels.Select(l => l ? '1' : '0').ToArray()), string.Join(";", u.Groups),
                u.AutoLogoffMinutes.ToString(CultureInfo.InvariantCulture), u.AutoLogoffFromLogon ? "1" : "0" };
        }
    }
}
