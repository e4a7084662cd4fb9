// Stand-in for StudioToolkitWrapper.TagWrapper (the missing C++/CLI wrapper): a tag group on the runtime, its
// subscriptions, reads and writes. Subscriptions are kept here and sent by UpdateSubscriptions on the dispatcher's thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace StudioToolkitWrapper
{
    public class TagWrapper : IDisposable
    {
        readonly object _lock = new object();
        readonly List<KeyValuePair<string, object>> _subscriptions = new List<KeyValuePair<string, object>>();
        readonly HashSet<string> _sent = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        IntPtr _conn;
        int _group;

        /// <summary>True while the group exists on a live connection.</summary>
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
            List<string[]> r = Channel.Call(_conn, "TAGGROUP");
            if (r != null)
                _group = int.Parse(r[0][0], CultureInfo.InvariantCulture);
        }

        /// <summary>Adds (or with enable false, removes) the subscription of a tag for one subscriber.</summary>
        public bool Subscribe(string tagName, object data, bool enable)
        {
            lock (_lock)
            {
                int i = _subscriptions.FindIndex(s => string.Equals(s.Key, tagName, StringComparison.OrdinalIgnoreCase) && s.Value == data);
                if (enable)
                {
                    if (i < 0) _subscriptions.Add(new KeyValuePair<string, object>(tagName, data));
                    return true;
                }
                if (i < 0) return false;
                _subscriptions.RemoveAt(i);
                return true;
            }
        }

        public void RemoveSubscriptionByData(object data)
        {
            lock (_lock) _subscriptions.RemoveAll(s => s.Value == data);
        }

        /// <summary>Sends new subscriptions and withdrawals to the runtime. A tag the runtime does not know is dropped.</summary>
        public void UpdateSubscriptions()
        {
            if (!IsStarted) return;
            List<string> wanted, add, remove;
            lock (_lock)
            {
                wanted = _subscriptions.Select(s => s.Key).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                add = wanted.Where(n => !_sent.Contains(n)).ToList();
                remove = _sent.Where(n => !wanted.Contains(n, StringComparer.OrdinalIgnoreCase)).ToList();
            }
            foreach (string name in add)
            {
                if (Channel.Call(_conn, "TAGSUB", _group, name, 1) != null)
                    lock (_lock) _sent.Add(name);
                else if (Channel.Refused != null)
                    lock (_lock) _subscriptions.RemoveAll(s => string.Equals(s.Key, name, StringComparison.OrdinalIgnoreCase));
            }
            foreach (string name in remove)
                if (Channel.Call(_conn, "TAGSUB", _group, name, 0) != null)
                    lock (_lock) _sent.Remove(name);
        }

        /// <summary>The tags changed since the last call (all subscribed ones when all is true), one entry a subscriber.</summary>
        public TagInfo[] GetChangedTags(bool all)
        {
            if (!IsStarted) return null;
            List<string[]> records = Channel.Call(_conn, "TAGCHANGES", _group, all ? 1 : 0);
            if (records == null) return null;
            List<TagInfo> changed = new List<TagInfo>();
            lock (_lock)
            {
                foreach (string[] r in records)
                    foreach (KeyValuePair<string, object> s in _subscriptions.Where(x => string.Equals(x.Key, r[0], StringComparison.OrdinalIgnoreCase)))
                        changed.Add(new TagInfo
                        {
                            TagName = r[0], TagValue = r[1], Quality = uint.Parse(r[2], CultureInfo.InvariantCulture),
                            Timestamp = new DateTime(long.Parse(r[3], CultureInfo.InvariantCulture)), TagData = s.Value,
                        });
            }
            return changed.ToArray();
        }

        /// <summary>Writes a value with its quality and time stamp; user and station go with the request.</summary>
        public bool Write(string tagName, string value, string user, string station, DateTime timeStamp, ushort quality)
        {
            return Channel.Call(_conn, "TAGWRITE", tagName, value, user, station, timeStamp.Ticks, quality) != null;
        }

        /// <summary>Creates a tag (an array type gives one tag a position); created is set to how many were made.
        /// The stand-in runs one application, so local and shared tags are alike.</summary>
        public bool CreateTags(string tagName, int tagSize, string tagType, string tagDesc, bool tagLocal, ref int created)
        {
            List<string[]> r = Channel.Call(_conn, "TAGCREATE", tagName, tagSize, tagType, tagDesc);
            created = r == null ? 0 : int.Parse(r[0][0], CultureInfo.InvariantCulture);
            return created > 0;
        }

        /// <summary>The tag's quality, or -1 when it cannot be read.</summary>
        public int GetQuality(string tagName)
        {
            List<string[]> r = Channel.Call(_conn, "TAGREAD", tagName);
            return r == null ? -1 : int.Parse(r[0][2], CultureInfo.InvariantCulture);
        }

        public bool SetQuality(string tagName, ushort quality)
        {
            return Channel.Call(_conn, "TAGSETQUALITY", tagName, quality) != null;
        }

        /// <summary>Reads the tag's time stamp; false when it cannot be read.</summary>
        public bool GetTimeStamp(string tagName, out DateTime timeStamp)
        {
            List<string[]> r = Channel.Call(_conn, "TAGREAD", tagName);
            timeStamp = r == null ? DateTime.MinValue : new DateTime(long.Parse(r[0][3], CultureInfo.InvariantCulture));
            return r != null;
        }

        public bool SetTimeStamp(string tagName, DateTime timeStamp)
        {
            return Channel.Call(_conn, "TAGSETTIME", tagName, timeStamp.Ticks) != null;
        }

        public void Dispose()
        {
            if (IsStarted)
                Channel.Call(_conn, "TAGGROUPDEL", _group);
            _group = 0;
        }
    }
}
