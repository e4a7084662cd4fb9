// Stand-in for StudioToolkitWrapper.AlarmWrapper (the missing C++/CLI wrapper): a named alarm watcher queue on the
// runtime and the alarm list it keeps up to date.
using System;
using System.Collections.Generic;

namespace StudioToolkitWrapper
{
    public class AlarmWrapper : IDisposable
    {
        readonly string _name;
        readonly uint _queueSize;
        uint _timeout;
        bool _registered;
        bool _reloaded;
        List<AlarmItem> _changed;
        IntPtr _conn;

        /// <param name="name">The watcher queue's name on the runtime</param>
        /// <param name="queueSize">How many events the runtime keeps for it</param>
        /// <param name="timeout">Milliseconds the runtime keeps the queue without a check</param>
        public AlarmWrapper(string name, uint queueSize, uint timeout)
        {
            _name = name;
            _queueSize = queueSize;
            _timeout = timeout;
        }

        /// <summary>The alarm list (active or unacknowledged alarms) by key.</summary>
        public Dictionary<string, AlarmItem> Alarms { get; } = new Dictionary<string, AlarmItem>();

        /// <summary>The alarms changed since the last read, or null when none; reading takes them.</summary>
        public List<AlarmItem> ChangedAlarms
        {
            get
            {
                List<AlarmItem> changed = _changed;
                _changed = null;
                return changed;
            }
        }

        /// <summary>True once after the list was loaded whole; reading clears it.</summary>
        public bool Reloaded
        {
            get
            {
                bool reloaded = _reloaded;
                _reloaded = false;
                return reloaded;
            }
        }

        /// <summary>The queue is registered again, and the list reloaded, at the next check.</summary>
        public void Reset()
        {
            _registered = false;
        }

        public void SetTimeout(uint timeout)
        {
            _timeout = timeout;
            if (_registered)
                Channel.Call(_conn, "ALTIMEOUT", _name, timeout);
        }

        /// <summary>
        /// Registers the queue and loads the list when needed (on the calling thread's current connection); otherwise
        /// takes the queued events into the list and into ChangedAlarms.
        /// </summary>
        public void CheckAlarms()
        {
            if (!_registered || !Channel.IsAlive(_conn))
            {
                _conn = Channel.Current();
                if (!Channel.IsAlive(_conn) || Channel.RegisterWatcherQueue(_name, _timeout, _queueSize) == 0)
                    return;
                List<string[]> list = Channel.Call(_conn, "ALLIST");
                if (list == null)
                    return;
                Alarms.Clear();
                foreach (string[] r in list)
                {
                    AlarmItem item = AlarmItem.FromRecord(r);
                    Alarms[item.Key] = item;
                }
                _registered = true;
                _reloaded = true;
                return;
            }

            List<string[]> events = Channel.Call(_conn, "ALEVENTS", _name);
            if (events == null)
            {
                // The runtime dropped the queue (not checked within its timeout): register again.
                if (Channel.Refused != null)
                    _registered = false;
                return;
            }
            foreach (string[] r in events)
            {
                AlarmItem item = AlarmItem.FromRecord(r);
                if (item.Active || !item.Acked)
                    Alarms[item.Key] = item;
                else
                    Alarms.Remove(item.Key);
                if (_changed == null)
                    _changed = new List<AlarmItem>();
                _changed.Add(item);
            }
        }

        public void Dispose()
        {
            if (_registered && Channel.IsAlive(_conn))
                Channel.Call(_conn, "ALUNREG", _name);
            _registered = false;
        }
    }
}
