using System;
using System.Collections.Generic;
using System.Threading;
using StudioOpcManaged.XmlClient;

namespace StudioOpcManaged.DaClient
{
    /// <summary>
    /// The OPC DA client the driver calls: it creates the driver's groups on one server with the driver's callbacks,
    /// runs them on its own thread (each pool creates the subscriptions of enabled groups, commits item activation
    /// and performs the pending reads and writes), and removes them.
    /// </summary>
    public class StudioOpcDaClient : IDisposable
    {
        /// <summary>Time between two pools of the groups, in milliseconds.</summary>
        private const int PoolPeriod = 20;

        private readonly Opc.Da.Server _server;
        private readonly string _serverSpecVersion;
        private readonly IStudioOpcClientCallBacks _callBacks;
        private readonly Dictionary<int, IStudioOpcXmlDaGroup> _groups = new Dictionary<int, IStudioOpcXmlDaGroup>();
        private readonly ManualResetEvent _stop = new ManualResetEvent(false);
        private readonly Thread _poolThread;

        /// <param name="server">The connected Opc server</param>
        /// <param name="serverSpecVersion">Description of the specification the server implements</param>
        /// <param name="callBacks">The driver's callbacks, handed to every group</param>
        public StudioOpcDaClient(Opc.Da.Server server, string serverSpecVersion, IStudioOpcClientCallBacks callBacks)
        {
            _server = server;
            _serverSpecVersion = serverSpecVersion;
            _callBacks = callBacks;
            _poolThread = new Thread(Pool) { IsBackground = true, Name = "StudioOpcDaClient" };
            _poolThread.Start();
        }

        public bool AddGroup(int nGroup, int numItems, bool bRefreshNodesOnStartup, string pszStartingNode)
        {
            lock (_groups)
            {
                if (_groups.ContainsKey(nGroup))
                    return false;
                _groups[nGroup] = new StudioOpcDaGroup(nGroup, numItems, bRefreshNodesOnStartup, pszStartingNode, _callBacks, _serverSpecVersion);
                return true;
            }
        }

        /// <summary>
        /// Releases the group's waiting requests, removes its subscription from the server and stops its callbacks.
        /// </summary>
        public bool RemoveGroup(int nGroup)
        {
            lock (_groups)
            {
                IStudioOpcXmlDaGroup group;
                if (!_groups.TryGetValue(nGroup, out group))
                    return false;
                _groups.Remove(nGroup);
                group.Dead = true;
                group.CancelRequests();
                group.CancelSubscription(_server);
                return true;
            }
        }

        public bool SetItem(int nGroup, int nItemConfigLine, int nItem, string pszItemPath, string pszArrayIndex, bool bActive)
        {
            return WithGroup(nGroup, group => group.SetItem(nItemConfigLine, nItem, pszItemPath, pszArrayIndex, bActive));
        }

        public bool SetActive(int nGroup, int[] items, bool[] active)
        {
            return WithGroup(nGroup, group =>
            {
                bool done = true;
                for (int i = 0; i < items.Length; i++)
                    done &= group.SetActive(items[i], active[i]);
                return done;
            });
        }

        /// <summary>
        /// Stores the group's subscription values, and marks them changed so that the next pool sends them to a
        /// subscription already on the server.
        /// </summary>
        public bool SetSubscription(int nGroup, bool enable, uint publishRate, float percentDeadband)
        {
            return WithGroup(nGroup, group => group.SetSubscription(enable, publishRate, false, percentDeadband)
                && group.SetSubscription(enable, publishRate, true, percentDeadband));
        }

        /// <summary>An enabled group gets its subscription and items on the server at the next pool.</summary>
        public bool EnableGroup(int nGroup, bool enable)
        {
            return WithGroup(nGroup, group =>
            {
                group.Enable = enable;
                return true;
            });
        }

        /// <summary>
        /// Hands the group a read and waits until a pool performed it; the values and the status come through the
        /// callbacks. False when the group does not exist or the read was cancelled.
        /// </summary>
        public bool ReadItemValues(int nGroup, int nMaxItemsPerRead, int nMaxAging, bool bAsync)
        {
            StudioXmlReadRequest request = new StudioXmlReadRequest(nMaxItemsPerRead, nMaxAging, bAsync);
            return HandOn(nGroup, group => group.ReadRequestPending = request, request.Completed) && request.Status == null;
        }

        /// <summary>
        /// Hands the group a write of values[i] to its item items[i] and waits until a pool performed it; the status
        /// comes through the callbacks. False when the group does not exist or the write was cancelled.
        /// </summary>
        public bool WriteItemValues(int nGroup, int[] items, OpcValue[] values, int nMaxItemsPerWrite, bool bAsync)
        {
            StudioXmlWriteRequest request = new StudioXmlWriteRequest(items, values, nMaxItemsPerWrite, bAsync);
            return HandOn(nGroup, group => group.WriteRequestPending = request, request.Completed) && request.Status == null;
        }

        /// <summary>Stops the pools and removes every group.</summary>
        public void Dispose()
        {
            _stop.Set();
            _poolThread.Join();
            lock (_groups)
            {
                foreach (int nGroup in new List<int>(_groups.Keys))
                    RemoveGroup(nGroup);
            }
        }

        private bool WithGroup(int nGroup, Func<IStudioOpcXmlDaGroup, bool> action)
        {
            lock (_groups)
            {
                IStudioOpcXmlDaGroup group;
                return _groups.TryGetValue(nGroup, out group) && action(group);
            }
        }

        /// <summary>Hands the group its request and waits until the request is completed.</summary>
        private bool HandOn(int nGroup, Action<IStudioOpcXmlDaGroup> setPending, WaitHandle completed)
        {
            if (!WithGroup(nGroup, group =>
            {
                setPending(group);
                return true;
            }))
                return false;
            completed.WaitOne();
            return true;
        }

        private void Pool()
        {
            while (!_stop.WaitOne(PoolPeriod))
            {
                lock (_groups)
                {
                    foreach (IStudioOpcXmlDaGroup group in _groups.Values)
                    {
                        if (group.Enable)
                        {
                            group.UpdateSubscription(_server);
                            group.CommitItemActivation();
                        }
                        group.PerformWriteRequest(_server);
                        group.PerformReadRequest(_server);
                    }
                }
            }
        }
    }
}
