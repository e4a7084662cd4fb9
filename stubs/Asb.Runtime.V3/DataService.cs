// Stand-in for the data bus's IData service: runs in this process under a name, holds its items' values in memory,
// gives each client a session, and tells the subscriptions of the items that change. It has no licence, so it
// reports demo mode.
namespace Asb.Runtime.V3
{
    using System;
    using System.Collections.Generic;

    public sealed class DataService
    {
        /// <summary>The connection status the service reports: 3, demo mode, since no licence is installed.</summary>
        private const uint DemoModeStatus = 3;

        private static readonly Dictionary<string, DataService> Running = new Dictionary<string, DataService>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, Tuple<object, DateTime>> items = new Dictionary<string, Tuple<object, DateTime>>(StringComparer.OrdinalIgnoreCase);

        private DataService(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public bool IsRunning { get; private set; }

        internal Dictionary<Guid, DataSession> Sessions { get; } = new Dictionary<Guid, DataSession>();

        /// <summary>
        /// Starts a service under the name; one already running under it is stopped first.
        /// </summary>
        public static DataService Start(string name)
        {
            lock (Running)
            {
                DataService running;
                if (Running.TryGetValue(name, out running))
                {
                    running.Stop();
                }

                var service = new DataService(name) { IsRunning = true };
                Running[name] = service;
                return service;
            }
        }

        /// <summary>
        /// Stops the service: its sessions end, and clients connected to it lose their connection.
        /// </summary>
        public void Stop()
        {
            lock (Running)
            {
                lock (this)
                {
                    this.IsRunning = false;
                    this.Sessions.Clear();
                }

                DataService running;
                if (Running.TryGetValue(this.Name, out running) && running == this)
                {
                    Running.Remove(this.Name);
                }
            }
        }

        /// <summary>
        /// Sets an item's value, adding the item if it is new, and marks it changed in every subscription that monitors it.
        /// </summary>
        public void SetValue(string itemName, object value)
        {
            lock (this)
            {
                this.items[itemName] = Tuple.Create(value, DateTime.UtcNow);
                foreach (var session in this.Sessions.Values)
                {
                    foreach (var subscription in session.Subscriptions.Values)
                    {
                        foreach (var item in subscription.Items)
                        {
                            if (string.Equals(item.Value, itemName, StringComparison.OrdinalIgnoreCase))
                            {
                                subscription.Changed.Add(item.Key);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets an item's value; null for an item the service does not have.
        /// </summary>
        public object GetValue(string itemName)
        {
            lock (this)
            {
                Tuple<object, DateTime> item;
                return this.items.TryGetValue(itemName, out item) ? item.Item1 : null;
            }
        }

        internal static DataService Find(string name)
        {
            lock (Running)
            {
                DataService service;
                return Running.TryGetValue(name, out service) ? service : null;
            }
        }

        internal static IEnumerable<string> RunningNames()
        {
            lock (Running)
            {
                return new List<string>(Running.Keys);
            }
        }

        internal bool HasItem(string itemName)
        {
            return this.items.ContainsKey(itemName);
        }

        internal RuntimeValue ReadItem(string itemName)
        {
            var item = this.items[itemName];
            return new RuntimeValue { Value = Variant.Create(item.Item1), Timestamp = item.Item2, Status = new ASBStatus { Quality = 192 } };
        }

        internal object GetStatus(string name)
        {
            return name == "ConnectionStatus" ? (object)DemoModeStatus : null;
        }
    }
}
