// Stand-in for StudioToolkitWrapper.ExprWrapper (the missing C++/CLI wrapper): an expression group on the runtime.
// Subscriptions and executions are kept here and sent by UpdateSubscriptions on the dispatcher's thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace StudioToolkitWrapper
{
    public class ExprWrapper : IDisposable
    {
        class Subscription { public string Expression; public object Data; public ExprType Type; }

        readonly object _lock = new object();
        readonly Dictionary<uint, Subscription> _subscriptions = new Dictionary<uint, Subscription>();
        readonly HashSet<uint> _sent = new HashSet<uint>();
        readonly Queue<string> _executions = new Queue<string>();
        uint _lastId;
        IntPtr _conn;
        int _group;

        public bool IsStarted
        {
            get { return _group != 0 && Channel.IsAlive(_conn); }
        }

        /// <summary>Makes a new group on the calling thread's current connection; every subscription is sent again.</summary>
        public void Reset()
        {
            _conn = Channel.Current();
            _group = 0;
            lock (_lock) _sent.Clear();
            List<string[]> r = Channel.Call(_conn, "EXPRGROUP");
            if (r != null)
                _group = int.Parse(r[0][0], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// With enable, adds the expression and returns its id. Without, removes the subscriber's expression given by
        /// its text or by its id's text, and returns that id (0 when none matched).
        /// </summary>
        public uint Subscribe(string expression, object data, ExprType type, bool enable)
        {
            lock (_lock)
            {
                if (enable)
                {
                    _subscriptions[++_lastId] = new Subscription { Expression = expression, Data = data, Type = type };
                    return _lastId;
                }
                foreach (KeyValuePair<uint, Subscription> s in _subscriptions)
                {
                    if (s.Value.Data == data && (s.Value.Expression == expression || s.Key.ToString(CultureInfo.InvariantCulture) == expression))
                    {
                        _subscriptions.Remove(s.Key);
                        return s.Key;
                    }
                }
                return 0;
            }
        }

        public void RemoveSubscriptionByData(object data)
        {
            lock (_lock)
                foreach (uint id in _subscriptions.Where(s => s.Value.Data == data).Select(s => s.Key).ToList())
                    _subscriptions.Remove(id);
        }

        /// <summary>Runs the expression on the runtime ("Tag = value" writes), at the next UpdateSubscriptions.</summary>
        public void ExecuteExpression(string expression)
        {
            lock (_lock) _executions.Enqueue(expression);
        }

        /// <summary>Sends new subscriptions, withdrawals and queued executions. An expression the runtime refuses is dropped.</summary>
        public void UpdateSubscriptions()
        {
            if (!IsStarted) return;
            List<KeyValuePair<uint, Subscription>> add;
            List<uint> remove;
            List<string> executions;
            lock (_lock)
            {
                add = _subscriptions.Where(s => !_sent.Contains(s.Key)).ToList();
                remove = _sent.Where(id => !_subscriptions.ContainsKey(id)).ToList();
                executions = _executions.ToList();
                _executions.Clear();
            }
            foreach (KeyValuePair<uint, Subscription> s in add)
            {
                if (Channel.Call(_conn, "EXPRSUB", _group, s.Key, s.Value.Type == ExprType.String ? 1 : 0, s.Value.Expression) != null)
                    lock (_lock) _sent.Add(s.Key);
                else if (Channel.Refused != null)
                    lock (_lock) _subscriptions.Remove(s.Key);
            }
            foreach (uint id in remove)
                if (Channel.Call(_conn, "EXPRUNSUB", _group, id) != null)
                    lock (_lock) _sent.Remove(id);
            foreach (string e in executions)
                Channel.Call(_conn, "EXPREXEC", e);
        }

        /// <summary>The expressions whose result changed since the last call.</summary>
        public ExprInfo[] GetChangedExprs()
        {
            if (!IsStarted) return null;
            List<string[]> records = Channel.Call(_conn, "EXPRCHANGES", _group);
            if (records == null) return null;
            List<ExprInfo> changed = new List<ExprInfo>();
            lock (_lock)
            {
                foreach (string[] r in records)
                {
                    Subscription s;
                    uint id = uint.Parse(r[0], CultureInfo.InvariantCulture);
                    if (_subscriptions.TryGetValue(id, out s))
                        changed.Add(new ExprInfo { Id = id, Expression = r[1], Value = r[2], Timestamp = new DateTime(long.Parse(r[3], CultureInfo.InvariantCulture)), ExprData = s.Data });
                }
            }
            return changed.ToArray();
        }

        public void Dispose()
        {
            if (IsStarted)
                Channel.Call(_conn, "EXPRGROUPDEL", _group);
            _group = 0;
        }
    }
}
