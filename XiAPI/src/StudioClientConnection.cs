/*
 * Manages a client session with an Xi server and the groups of data items read, written and
 * watched through it. StudioClientConnection discovers the server's endpoints from a URL and picks
 * one endpoint per service by protocol, with fallbacks. It initiates a context on the resource
 * endpoint and, at runtime, opens read and write endpoints plus either a callback or a poll
 * endpoint. StudioGroup takes that context, builds a data list and adds StudioItem entries keyed
 * by integer index, mapping instance id strings back to indexes so notifications, reads and writes
 * report by index. Log sends every trace to a registered callback interface, or to the console
 * when none is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel.Description;

namespace XiAPI {
            
    /// <summary>
    /// Owns one discovery result and one context. Clear releases both and is run by the
    /// constructor, Dispose and the finalizer, so a new instance starts with both fields null.
    /// </summary>
    public class StudioClientConnection : IDisposable {
        ~StudioClientConnection() {
            Clear();
        }
        public void Dispose() {
            Clear();
        }
        /// <summary>
        /// Polling stops before endpoints are disposed. Read and write disposal sit in their own
        /// try, so a failure there still reaches the context's Dispose. The outer catch swallows
        /// every error, so _XiContext always ends up null.
        /// </summary>
        public void Clear() {
            _endPoints = null;
            try {
                if (_XiContext != null) {
                    _XiContext.StopPolling();
                    if (_XiContext.PollEndpoint != null) _XiContext.PollEndpoint.Dispose();
                    if (_XiContext.CallbackEndpoint != null) _XiContext.CallbackEndpoint.Dispose();
                    try {
                        if (_XiContext.ReadEndpoint != null) _XiContext.ReadEndpoint.Dispose();
                        if (_XiContext.WriteEndpoint != null) _XiContext.WriteEndpoint.Dispose();
                    }
                    catch { }
                    _XiContext.Dispose();
                }
            }
            catch { }
            _XiContext = null;
        }
        public StudioClientConnection() {
            Clear();
        }
        /// <summary>
        /// The out lists are created before discovery, so callers always get non-null lists,
        /// possibly partly filled when false is returned. The discovery result is kept in
        /// _endPoints, which Connect reads directly.
        /// </summary>
        public bool GetEndPoints(string serverUrl, out List<string> epRead, out List<string> epWrite, out List<string> epCB, out List<string> epPoll, out List<string> epResource) {
            epRead = new List<string>();
            epWrite = new List<string>();
            epCB = new List<string>();
            epPoll = new List<string>();
            epResource = new List<string>();

            try {
                _endPoints = new Xi.Client.Base.XiEndpointDiscovery(serverUrl);
                IEnumerator<ServiceEndpoint> r = _endPoints.ReadServiceEndpoints.GetEnumerator();
                IEnumerator<ServiceEndpoint> w = _endPoints.WriteServiceEndpoints.GetEnumerator();
                IEnumerator<ServiceEndpoint> cb = _endPoints.RegisterForCallbackServiceEndpoints.GetEnumerator();
                IEnumerator<ServiceEndpoint> p = _endPoints.PollServiceEndpoints.GetEnumerator();
                IEnumerator<ServiceEndpoint> rm = _endPoints.ResourceManagementServiceEndpoints.GetEnumerator();

                r.Reset();
                w.Reset();
                cb.Reset();
                p.Reset();
                rm.Reset();
                // Each list gets the absolute URI of every endpoint of its service, in the order
                // discovery enumerates them.
                while (r.MoveNext())
                    epRead.Add(r.Current.Address.Uri.AbsoluteUri);

                while (w.MoveNext())
                    epWrite.Add(w.Current.Address.Uri.AbsoluteUri);

                while (cb.MoveNext())
                    epCB.Add(cb.Current.Address.Uri.AbsoluteUri);

                while (p.MoveNext())
                    epPoll.Add(p.Current.Address.Uri.AbsoluteUri);

                while (rm.MoveNext())
                    epResource.Add(rm.Current.Address.Uri.AbsoluteUri);
            }
            catch {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Only these three protocols map to a binding scheme. Any other value gives an empty
        /// string, which then matches only an endpoint whose scheme is empty.
        /// </summary>
        private static string GetScheme(StudioXiProtocol Protocol) {
            switch (Protocol) {
                case StudioXiProtocol.Http: return "http";
                case StudioXiProtocol.NetPipe: return "net.pipe";
                case StudioXiProtocol.NetTcp: return "net.tcp";
            }
            return "";
        }
        /// <summary>
        /// Upper-cases before the substring test, so "basic", "Basic" and "BASIC" anywhere in the
        /// address all count. GetSEP uses this to split http endpoints into two kinds.
        /// </summary>
        private bool IsBasic(string url) {
            return url.ToUpper().Contains("BASIC");
        }
        /// <summary>
        /// Returns the first endpoint in enumeration order that meets the protocol's rule, or null.
        /// Auto takes any scheme but net.pipe. Custom needs the absolute URI to equal url exactly.
        /// wsHttp takes http addresses without BASIC. Every other protocol compares schemes. url is
        /// used only by Custom.
        /// </summary>
        private ServiceEndpoint GetSEP(IEnumerable<ServiceEndpoint> endpoits, StudioXiProtocol Protocol, string url) {
            IEnumerator<ServiceEndpoint> e = endpoits.GetEnumerator();
            e.Reset();
            while (e.MoveNext()) {
                switch (Protocol) {
                    case StudioXiProtocol.Auto:
                        if (e.Current.Binding.Scheme != "net.pipe")
                            return e.Current;
                        break;

                    case StudioXiProtocol.Custom:
                        if (e.Current.Address.Uri.AbsoluteUri == url)
                            return e.Current;
                        break;

                    case StudioXiProtocol.wsHttp:

                        if (e.Current.Binding.Scheme == "http" && !IsBasic(e.Current.Address.Uri.AbsoluteUri))
                            return e.Current;
                        break;

                    default:
                        if (e.Current.Binding.Scheme == GetScheme(Protocol))
                            return e.Current;

                        break;

                }

            }
            return null;
        }
        /// <summary>
        /// Falls back in three steps: the requested protocol, then Auto, then the first endpoint of
        /// any kind. Example: NetTcp requested, server offers http and net.pipe, so step one gives
        /// null and Auto returns the first http endpoint. With only net.pipe offered, step three
        /// returns the first net.pipe endpoint.
        /// </summary>
        private ServiceEndpoint GetServiceEndpoint(IEnumerable<ServiceEndpoint> endpoits, StudioXiProtocol Protocol, string url) {
            ServiceEndpoint sep = GetSEP(endpoits, Protocol, url);
            if (sep != null) return sep;
            sep = GetSEP(endpoits, StudioXiProtocol.Auto, url);
            if (sep != null) return sep;
            IEnumerator<ServiceEndpoint> e = endpoits.GetEnumerator();
            e.Reset();
            e.MoveNext();
            return e.Current;
        }
        /// <summary>
        /// Discovers endpoints, then initiates the context on the resource endpoint, then opens the
        /// data endpoints only when runtime is true. Errors are traced when runtime is true and
        /// shown in a message box otherwise. Any exception clears the partly built session and
        /// returns false.
        /// </summary>
        public bool Connect(StudioServerInfo serverInfo, bool runtime) {
            if (serverInfo == null) return false;
            try {
                List<string> epRead = new List<string>();
                List<string> epWrite = new List<string>();
                List<string> epCB = new List<string>();
                List<string> epPoll = new List<string>();
                List<string> epResource = new List<string>();

                // Get Endpoints from server...
                if (!GetEndPoints(serverInfo.ServerUrl, out epRead, out epWrite, out epCB, out epPoll, out epResource)) {
                    if (runtime) Log.Trace(TraceOption.connection, TraceVerbosity.traceError, String.Format(Strings.InvalidServerConnection));
                    else MessageBox.Show(String.Format(Strings.InvalidServerConnection), String.Format(Strings.OpcDotNet), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The resource endpoint is chosen first because the context is initiated on it.
                // The read, write, callback or poll endpoints are opened on that context
                // afterwards.
                ServiceEndpoint sepResource = GetServiceEndpoint(_endPoints.ResourceManagementServiceEndpoints, serverInfo.Protocol, serverInfo.ResourceUrl);
                Log.Trace(TraceOption.connection, TraceVerbosity.traceInfo, String.Format(Strings.GetEndPoints));
                // The encoder's Encode and its Id both go into the user info, so they come from
                // this single GetXiEncode result.
                Xi.Client.Base.XiEncode xi_encode = Xi.Client.Base.XiContext.GetXiEncode();
                Xi.Client.Credentials.XiUserInfo user_info = new Xi.Client.Credentials.XiUserInfo(xi_encode.Encode, serverInfo.Username, serverInfo.Password);
                user_info.Id = xi_encode.Id;
                // Passes the server timeout, 0, the current thread's culture LCID and a new GUID
                // string for each connect attempt.
                _XiContext = Xi.Client.Base.XiContext.Initiate(sepResource, _endPoints.ServerEntry, serverInfo.TimeOut, 0, (uint)System.Threading.Thread.CurrentThread.CurrentCulture.LCID, System.Guid.NewGuid().ToString(), user_info) as Xi.Client.Base.XiContext;
                Log.Trace(TraceOption.connection, TraceVerbosity.traceInfo, String.Format(Strings.Initiate));
                // Without runtime, the session stops at the initiated context, with no read,
                // write, callback or poll endpoint opened.
                if (runtime) {
                    ServiceEndpoint sepRead = GetServiceEndpoint(_endPoints.ReadServiceEndpoints, serverInfo.Protocol, serverInfo.ReadUrl);
                    ServiceEndpoint sepWrite = GetServiceEndpoint(_endPoints.WriteServiceEndpoints, serverInfo.Protocol, serverInfo.WriteUrl);

                    // Read and write endpoints are required at runtime. When they are missing,
                    // the context initiated above is released and Connect returns false.
                    if (sepRead == null || sepWrite == null) { Clear(); return false; }

                    // 1000 ms, passed as the last argument of each OpenEndpoint call below.
                    TimeSpan loadBalancerChecks = new TimeSpan(0, 0, 0, 0, 1000);
                    _XiContext.OpenEndpoint(sepRead, (int)serverInfo.TimeOut, (int)serverInfo.TimeOut, serverInfo.KeepAlive, loadBalancerChecks);

                    _XiContext.OpenEndpoint(sepWrite, (int)serverInfo.TimeOut, (int)serverInfo.TimeOut, serverInfo.KeepAlive, loadBalancerChecks);
                    Log.Trace(TraceOption.connection, TraceVerbosity.traceInfo, String.Format(Strings.OpenReadWrite));
                    // Callback and poll are alternatives, and only the one chosen by
                    // CallBackChecked is opened. StudioGroup.CreateSubcription must get the
                    // matching flag, since it attaches the list to CallbackEndpoint or
                    // PollEndpoint.
                    if (serverInfo.CallBackChecked) {
                        ServiceEndpoint sepCB = GetServiceEndpoint(_endPoints.RegisterForCallbackServiceEndpoints, serverInfo.Protocol, serverInfo.CallbackUrl);

                        _XiContext.OpenEndpoint(sepCB, (int)serverInfo.TimeOut, (int)serverInfo.TimeOut, serverInfo.KeepAlive, loadBalancerChecks);
                        Log.Trace(TraceOption.connection, TraceVerbosity.traceInfo, String.Format(Strings.OpenCallback));
                    }
                    else {
                        ServiceEndpoint sepPoll = GetServiceEndpoint(_endPoints.PollServiceEndpoints, serverInfo.Protocol, serverInfo.PollUrl);
                        _XiContext.OpenEndpoint(sepPoll, (int)serverInfo.TimeOut, (int)serverInfo.TimeOut, serverInfo.KeepAlive, loadBalancerChecks);
                        Log.Trace(TraceOption.connection, TraceVerbosity.traceInfo, String.Format(Strings.OpenPolling));
                        // Start polling for the latest data values 
                        try {
                            // Polls every 1000 ms until SetSubscription changes
                            // PollRateInMilliseconds. A failure here is only traced, so Connect
                            // still returns true with the poll endpoint open.
                            _XiContext.StartPolling(1000, true);
                            Log.Trace(TraceOption.connection, TraceVerbosity.traceInfo, String.Format(Strings.StartPolling));
                        }
                        catch (Exception e) {
                            Log.Trace(TraceOption.connection, TraceVerbosity.traceError, e.ToString());
                        }
                    }
                }
            }
            catch (Exception e) {
                // Releases whatever was initiated or opened before the exception, leaving
                // GetContext returning null.
                Clear();
                string msg = e.Message;
                if (runtime) Log.Trace(TraceOption.connection, TraceVerbosity.traceError, msg);
                else MessageBox.Show(msg, String.Format(Strings.OpcDotNet), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Counts as connected when the first status entry reports Running or StartPending. Any
        /// exception, such as an empty list or a failed cast to List, gives false.
        /// </summary>
        public bool IsConnected() {
            if (_XiContext == null)
                return false;
            try {
                List<Xi.Contracts.Data.ServerStatus> status = (List<Xi.Contracts.Data.ServerStatus>)_XiContext.Status();

                if (status[0].ServerState == Xi.Contracts.Data.ServerState.Running || status[0].ServerState == Xi.Contracts.Data.ServerState.StartPending)
                    return true;
            }
            catch {
            }
            return false;
        }
        /// <summary>
        /// Null before Connect, after Clear or after a failed Connect. CreateSubcription returns
        /// false when given null.
        /// </summary>
        public Xi.Client.Base.XiContext GetContext() {
            return _XiContext;
        }

        // Private variables
        Xi.Client.Base.XiEndpointDiscovery _endPoints;
        /// <summary>
        /// Set by Connect and nulled by Clear. _endPoints is set by GetEndPoints and nulled by
        /// Clear.
        /// </summary>
        Xi.Client.Base.XiContext _XiContext;
    }
    //---------------------------------------------------------------------------------//
    class StudioGroup {
        /// <summary>
        /// Runs Clear, which disposes the data list.
        /// </summary>
        ~StudioGroup() {
            Clear();
        }
        /// <summary>
        /// Gives empty maps and no list, callback or group number. The subscription flag and
        /// publish rate are kept.
        /// </summary>
        public void Clear() {
            Disconnect();
            _idIndexList = new Dictionary<string, int>();
            _xiFailedItems = new Dictionary<int, StudioItem>();
            _xiItems = new Dictionary<int, StudioItem>();
            _callback = null;
            _group = 0;
        }

        /// <summary>
        /// Dispose errors are ignored and the field always ends null, so IsConnected and
        /// IsDataListCreated both report false afterwards.
        /// </summary>
        public void Disconnect() {
            if (_xiDataList != null) {
                try {
                    _xiDataList.Dispose();
                }
                catch { }
            }
            _xiDataList = null;
        }
        public bool IsConnected() {
            if (_xiDataList == null)
                return false;
            return true;
        }

        /// <summary>
        /// Handles data list updates. Each value is looked up by its instance id string. Unknown
        /// ids, null values and values whose timestamp equals the item's LastUpdate are skipped, so
        /// a repeated sample is not reported twice. Example: timestamps T1, T1, T2 give two
        /// callbacks, for T1 and T2.
        /// </summary>
        public void OnValuesNotification(object sender, Xi.Client.Base.API.XiValuesNotificationData infoData) {
            IEnumerator<Xi.Client.Base.API.IXiDataListValue> e = infoData.DataList.GetEnumerator();
            if (_callback == null) return;
            while (e.MoveNext()) {
                string sId = e.Current.InstanceIdAsString();
                Object receivedValue = e.Current.DataValue.Value;
                int index;
                if (_idIndexList.TryGetValue(sId, out index))
                    if (receivedValue != null)
                        if (e.Current.DataValue.TimeStamp != _xiItems[index].LastUpdate) {
                            _xiItems[index].LastUpdate = e.Current.DataValue.TimeStamp;
                            XiValue value = new XiValue();
                            value.Value = e.Current.DataValue.Value;
                            value.TimeStamp = e.Current.DataValue.TimeStamp;
                            value.StatusCode = e.Current.DataValue.StatusCode;
                            value.StatusMessage = Xi.Common.Support.FaultStrings.Get(value.StatusCode);
                            _callback.dataReceived(_group, index, value, true);
                        }
            }
        }
        /// <summary>
        /// Clear runs first because it creates the maps and nulls the callback, which would
        /// otherwise wipe the values set next.
        /// </summary>
        public StudioGroup(ICallBack callback, int group) {
            Clear();
            _callback = callback;
            _group = group;
        }
        public bool IsDataListCreated() {
            if (_xiDataList == null)
                return false;
            return true;

        }

        /// <summary>
        /// Needs a context from a runtime Connect, whose endpoints are opened there. Items given to
        /// AddItem are sent to the server here or in RetryFailedItems, not in AddItem itself.
        /// </summary>
        public bool CreateSubcription(Xi.Client.Base.XiContext context, uint updateRate, bool callback) {
            if (context == null)
                return false;
            try {
                _xiDataList = context.NewDataList(updateRate, 0, null) as Xi.Client.Base.XiDataList;
                // Must match how Connect opened endpoints: callback true needs CallbackEndpoint,
                // false needs PollEndpoint.
                if (callback)
                    _xiDataList.AddListToEndpoint(context.CallbackEndpoint);
                else
                    _xiDataList.AddListToEndpoint(context.PollEndpoint);
                _xiDataList.AddListToEndpoint(context.ReadEndpoint);
                _xiDataList.AddListToEndpoint(context.WriteEndpoint);

                // Uses the rate last stored by SetSubscription, or 0 if it was never called.
                _xiDataList.ModifyListAttributes(_publishRate, null);


                // Enables the data list to begin notifying the callback/poll 
                System.Threading.Thread.Sleep(100);

                _xiDataList.EnableListUpdating(true);
                // Sets up the handler function to be called when a callback/poll takes place
                if (_isSubscriptionEnabled) {
                    _xiDataList.ValuesUpdateEvent += new Xi.Client.Base.API.XiValuesNotification(this.OnValuesNotification);
                }

                // Add items...
                AddAndEnableItems(_xiItems, out _xiFailedItems);
            }
            catch (Exception e) {
                // Disposes the partly built list but keeps the item maps, so a later call can
                // rebuild from them.
                Disconnect();
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Touches the list only when the flag or rate differs from the stored values. The values
        /// are stored even with no list, so a call before CreateSubcription sets the rate and
        /// handler choice used there.
        /// </summary>
        public void SetSubscription(bool enable, uint publishRate, bool callBack) {
            if (_xiDataList != null)
                if (_isSubscriptionEnabled != enable || _publishRate != publishRate) {
                    _xiDataList.ModifyListAttributes(publishRate, null);
                    // With polling, the poll rate is set on the list's context to the publish
                    // rate.
                    if (!callBack) _xiDataList.Context.PollRateInMilliseconds = publishRate;
                    // Add and remove are guarded by the flag change, so the handler is attached at
                    // most once. Removing a new delegate works because delegates on the same
                    // target and method compare equal.
                    if (enable != _isSubscriptionEnabled) {
                        if (enable) {
                            _xiDataList.ValuesUpdateEvent += new Xi.Client.Base.API.XiValuesNotification(this.OnValuesNotification);
                        }
                    }
                    if (enable != _isSubscriptionEnabled) {
                        if (!enable) {
                            _xiDataList.ValuesUpdateEvent -= new Xi.Client.Base.API.XiValuesNotification(this.OnValuesNotification);
                        }
                    }
                }

            _isSubscriptionEnabled = enable;
            _publishRate = publishRate;
        }
        /// <summary>
        /// Builds an id whose FullyQualifiedId is the same string, like StudioItem.GetInstanceId.
        /// </summary>
        public Xi.Contracts.Data.InstanceId GetInstanceId(string sInstanceID) {
            Xi.Contracts.Data.InstanceId id = new Xi.Contracts.Data.InstanceId(sInstanceID);
            id.FullyQualifiedId = sInstanceID;
            return id;
        }

        /// <summary>
        /// Replaces any existing entry for the index or the id and always returns true. If one id
        /// is added under two indexes, notifications go to the later index.
        /// </summary>
        public Boolean AddItem(int itemIndex, string sInstanceID, bool active) {
            StudioItem item = new StudioItem(sInstanceID, active);
            if (_xiItems.ContainsKey(itemIndex)) {
                _xiItems[itemIndex] = item;
            }
            else {
                _xiItems.Add(itemIndex, item);
            }

            if (_idIndexList.ContainsKey(sInstanceID)) {
                _idIndexList[sInstanceID] = itemIndex;
            }
            else {
                _idIndexList.Add(sInstanceID, itemIndex);
            }
            return true;
        }
        /// <summary>
        /// Returns false with no list or null items, and true for an empty list without calling the
        /// server. Indexes not in _xiItems are skipped, and Active changes only for known items.
        /// </summary>
        public Boolean SetEnableItems(bool enable, List<int> items) {
            // Check data list
            if (_xiDataList == null) {
                return false;
            }

            // check that there is something to do
            if (items == null) {
                return false;
            }
            if (items.Count == 0) {
                return true;
            }

            List<Xi.Client.Base.API.IXiDataListValue> list = new List<Xi.Client.Base.API.IXiDataListValue>();

            foreach (int index in items) {
                StudioItem item = null;
                if (_xiItems.TryGetValue(index, out item)) {
                    list.Add(item.DataVal);
                    item.Active = enable;
                }
            }

            _xiDataList.EnableListElementUpdating(enable, list);

            return true;

        }
        /// <summary>
        /// Creates a list value per item locally, then commits them in one call. Results with a
        /// non-zero ResultCode are traced, prepared for removal and recorded as failed, then
        /// removed in one commit. Updating is then enabled for the active items. Any exception
        /// returns false with itemsFailed possibly partial.
        /// </summary>
        private bool AddAndEnableItems(Dictionary<int, StudioItem> itemsToAdd, out Dictionary<int, StudioItem> itemsFailed) {
            itemsFailed = new Dictionary<int, StudioItem>();
            if (_xiDataList == null) {
                return false;
            }
            IEnumerable<Xi.Client.Base.API.IXiValueBase> valuesAdded = new List<Xi.Client.Base.API.IXiValueBase>();
            List<Xi.Client.Base.API.IXiDataListValue> activated = new List<Xi.Client.Base.API.IXiDataListValue>();
            foreach (KeyValuePair<int, StudioItem> pair in itemsToAdd) {
                Xi.Client.Base.API.IXiDataListValue val = _xiDataList.NewDataListValue(pair.Value.GetInstanceId(), true);
                // DataVal is replaced so later Read, Write and SetEnableItems use the new list
                // value.
                pair.Value.DataVal = val;
                if (pair.Value.Active)
                    activated.Add(val);
                Log.Trace(TraceOption.subscription, TraceVerbosity.traceInfo, pair.Value.GetStringInstanceId());
                System.Resources.ResourceManager resMan = new System.Resources.ResourceManager("XiAPI.Properties.Resources", typeof(XiAPI.Properties.Resources).Assembly);
                // The "additem" resource format gets the item index and the instance id.
                string strMsg = String.Format(resMan.GetString("additem"), pair.Key, pair.Value.DataVal.InstanceIdAsString());
                Log.Trace(TraceOption.subscription, TraceVerbosity.traceInfo, strMsg);
            }

            try {
                valuesAdded = _xiDataList.CommitAddValuesToServerList();
                List<Xi.Client.Base.API.IXiValueBase> valuesAddedList = new List<Xi.Client.Base.API.IXiValueBase>(valuesAdded);
                foreach (Xi.Client.Base.API.IXiValueBase value in valuesAddedList) {
                    string strInstanceId = value.InstanceIdAsString();
                    // Maps each returned value back to its index by id string. An id missing from
                    // the map throws, which is caught below.
                    int index = _idIndexList[strInstanceId];
                    if (value.ResultCode != 0) {
                        System.Resources.ResourceManager resMan = new System.Resources.ResourceManager("XiAPI.Properties.Resources", typeof(XiAPI.Properties.Resources).Assembly);
                        Log.Trace(TraceOption.subscription, TraceVerbosity.traceError, String.Format(resMan.GetString("failadditem"), index, itemsToAdd[index].GetStringInstanceId()));
                        itemsToAdd[index].DataVal.PrepForRemove();
                        itemsFailed[index] = itemsToAdd[index];
                    }
                }

                // Runs after all failed values are prepared, so they leave the server list in one
                // commit.
                _xiDataList.CommitRemoveValuesFromServerList();

                _xiDataList.EnableListElementUpdating(true, activated);
            }
            catch (Exception e) {
                Log.Trace(TraceOption.subscription, TraceVerbosity.traceError, e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Retries only the failed set and replaces it with the items that fail again.
        /// </summary>
        public void RetryFailedItems() {
            if (_xiFailedItems.Count > 0) {
                Dictionary<int, StudioItem> itemsFailed;
                AddAndEnableItems(_xiFailedItems, out itemsFailed);
                _xiFailedItems = itemsFailed;
            }
        }
        /// <summary>
        /// Returns false for an unknown index. Otherwise it points the new id string at the index
        /// now mapped from the item's old id and stores the new id in the item. The item's list
        /// value is not recreated here.
        /// </summary>
        public Boolean SetInstanceId(int item, string instanceid) {
            // Check Items
            if (!_xiItems.ContainsKey(item)) {
                return false;
            }
            string strId = _xiItems[item].GetStringInstanceId();
            int itemIndex = _idIndexList[strId];
            _idIndexList.Remove(instanceid);
            _idIndexList[instanceid] = itemIndex;

            _xiItems[item].SetInstanceId(instanceid);

            // verify if mapping on valid items
            if (_xiFailedItems.ContainsKey(item)) {
                _xiFailedItems[item].SetInstanceId(instanceid);
            }

            return true;
        }
        /// <summary>
        /// Any read exception is traced and becomes ErrorSendingReadMessage.
        /// </summary>
        private XiError InternalRead(List<Xi.Client.Base.API.IXiDataListValue> readList) {
            try {
                _xiDataList.ReadData(readList);
            }
            catch (Exception e) {
                Log.Trace(TraceOption.read, TraceVerbosity.traceError, e.Message);
                return XiError.ErrorSendingReadMessage;
            }
            return XiError.XiSuccess;
        }
        /// <summary>
        /// Readable means active, with a list value that has a DataValue and reports IsReadable.
        /// </summary>
        private bool IsItemReadable(StudioItem item) {
            if (!item.Active)
                return false;
            if (item.DataVal == null)
                return false;
            if (item.DataVal.DataValue == null)
                return false;
            if (!item.DataVal.IsReadable)
                return false;
            return true;
        }
        /// <summary>
        /// Reads in batches of maxItemsPerRead. Example: 5 readable items with max 2 give reads of
        /// 2, 2 and 1. A max of 0 or less sends each item alone. A failed batch returns its error
        /// with values still empty. Results come from each item's DataVal, and null values are left
        /// out.
        /// </summary>
        public XiError Read(int maxItemsPerRead, out Dictionary<int, XiValue> values) {
            values = new Dictionary<int, XiValue>();
            if (_xiDataList == null)
                return XiError.InvalidConnection;
            XiError Result = XiError.XiSuccess;
            List<Xi.Client.Base.API.IXiDataListValue> readList = new List<Xi.Client.Base.API.IXiDataListValue>();
            int retrieved = 0;
            List<int> itemsToProcess = new List<int>();

            foreach (KeyValuePair<int, StudioItem> elem in _xiItems) {
                if (!IsItemReadable(elem.Value))
                    Result = XiError.InvalidItem;
                else {
                    readList.Add(elem.Value.DataVal);
                    retrieved++;
                    itemsToProcess.Add(elem.Key);
                    if (retrieved >= maxItemsPerRead) {
                        XiError rst = InternalRead(readList);
                        if (rst != XiError.XiSuccess) return rst;
                        retrieved = 0;
                        readList.Clear();
                    }
                }
            }
            if (readList.Count != 0) {
                XiError rst = InternalRead(readList);
                if (rst != XiError.XiSuccess) return rst;
            }
            // With no readable item, the result from the loop is returned, which is InvalidItem if
            // any item was skipped.
            if (itemsToProcess.Count == 0) return Result;
            foreach (int itemIndex in itemsToProcess) {
                StudioItem item = _xiItems[itemIndex];
                if (item.DataVal.DataValue.Value != null) {
                    XiValue val = new XiValue();
                    val.Value = item.DataVal.DataValue.Value;
                    val.TimeStamp = item.DataVal.DataValue.TimeStamp;
                    val.StatusCode = item.DataVal.DataValue.StatusCode;

                    val.StatusMessage = Xi.Common.Support.FaultStrings.Get(val.StatusCode);
                    values[itemIndex] = val;
                }
            }
            return XiError.XiSuccess;
        }
        /// <summary>
        /// values[i] belongs to itemsIndexes[i]. Writes are prepared per item, then sent in one
        /// CommitWriteData. Inactive items are skipped without changing the result, while invalid
        /// or unwritable ones set Result and the loop goes on.
        /// </summary>
        public XiError Write(List<int> itemsIndexes, List<Object> values) {
            if (_xiDataList == null)
                return XiError.InvalidConnection;
            int i = 0;
            XiError Result = XiError.XiSuccess;
            int writes = 0;
            List<string> writeTraces = new List<string>();
            System.Resources.ResourceManager resMan = new System.Resources.ResourceManager("XiAPI.Properties.Resources", typeof(XiAPI.Properties.Resources).Assembly);
            if (itemsIndexes.Count == 0)
                return XiError.XiSuccess;
            for (i = 0; i < itemsIndexes.Count; i++) {
                int index = itemsIndexes[i];
                if (!_xiItems.ContainsKey(index))
                    Result = XiError.InvalidItem;
                else {
                    if (_xiItems[index].Active) {
                        if (_xiItems[index].DataVal == null) Result = XiError.InvalidItem;
                        else
                            if (_xiItems[index].DataVal.DataValue == null) Result = XiError.InvalidItem;
                            else
                                if (!_xiItems[index].DataVal.IsWritable) {
                                    Log.Trace(TraceOption.write, TraceVerbosity.traceError, String.Format(Strings.ItemNotWritebleWarning, _xiItems[index].GetStringInstanceId()));
                                    Result = XiError.ItemIsNotWriteble;
                                }
                                else {
                                    string strVal;
                                    try {
                                        // Trace numbers are one-based: index + 1 here, and _group
                                        // + 1 in the write message below.
                                        strVal = String.Format(resMan.GetString("writeitemvalue"), index + 1, values[i].ToString());
                                        writeTraces.Add(strVal);
                                        // Wraps the value with the item's data type id, 0 and the
                                        // local DateTime.Now as timestamp.
                                        Xi.Client.Base.API.XiDataValue val = new Xi.Client.Base.API.XiDataValue(_xiItems[index].DataVal.DataTypeId, 0, DateTime.Now, values[i]);
                                        _xiItems[index].DataVal.PrepWriteValue(val);
                                    }
                                    catch (Exception e) {
                                        Log.Trace(TraceOption.write, TraceVerbosity.traceError, e.Message);
                                        return XiError.InvalidConnection;
                                    }

                                    writes++;

                                }
                    }
                }
            }
            // When nothing was prepared, the result gathered in the loop is returned and no commit
            // is sent.
            if (writes == 0) return Result;

            string strMsg = String.Format(resMan.GetString("writemessage"), _group + 1);
            Log.Trace(TraceOption.write, TraceVerbosity.traceInfo, strMsg);
            foreach (string s in writeTraces)
                Log.Trace(TraceOption.write, TraceVerbosity.traceInfo, s);

            try {
                _xiDataList.CommitWriteData();
                Log.Trace(TraceOption.write, TraceVerbosity.traceInfo, String.Format(Strings.WriteComplete));
            }
            catch (Exception e) {
                Log.Trace(TraceOption.write, TraceVerbosity.traceError, e.Message);
                return XiError.ErrorSendingWriteMessage;
            }
            return XiError.XiSuccess;
        }
        // Private stuff
        private Xi.Client.Base.XiDataList _xiDataList;
        /// <summary>
        /// Item index to item. Filled by AddItem and read by notifications, reads and writes.
        /// </summary>
        private Dictionary<int, StudioItem> _xiItems;
        /// <summary>
        /// Items whose add the server rejected, kept for RetryFailedItems.
        /// </summary>
        private Dictionary<int, StudioItem> _xiFailedItems;
        /// <summary>
        /// Instance id string to item index, used to route notifications and commit results.
        /// </summary>
        private Dictionary<String, int> _idIndexList;
        private ICallBack _callback;
        /// <summary>
        /// Last values given to SetSubscription, read by CreateSubcription.
        /// </summary>
        private bool _isSubscriptionEnabled;
        private uint _publishRate;
        /// <summary>
        /// Group number passed back in callbacks.
        /// </summary>
        private int _group;
    }

    //---------------------------------------------------------------------------------//
    class StudioItem {
        /// <summary>
        /// Starts with no list value and LastUpdate at DateTime.MinValue, so the first notification
        /// with any other timestamp is reported.
        /// </summary>
        public StudioItem(string sInstanceId, bool bActive) {
            _bActive = bActive;
            _sInstanceId = sInstanceId;
            _DataVal = null;
            _lastUpdate = DateTime.MinValue;
        }
        public Xi.Client.Base.API.IXiDataListValue DataVal {
            get { return _DataVal; }
            set { _DataVal = value; }
        }
        public bool Active {
            get { return _bActive; }
            set { _bActive = value; }
        }
        public DateTime LastUpdate {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
        public string GetStringInstanceId() {
            return _sInstanceId;
        }
        /// <summary>
        /// Returns a new id object on each call, with FullyQualifiedId equal to the stored string.
        /// </summary>
        public Xi.Contracts.Data.InstanceId GetInstanceId() {
            Xi.Contracts.Data.InstanceId id = new Xi.Contracts.Data.InstanceId(_sInstanceId);
            id.FullyQualifiedId = _sInstanceId;
            return id;
        }

        /// <summary>
        /// Changes only the string. DataVal still refers to the value created for the old id.
        /// </summary>
        public void SetInstanceId(string s) {
            _sInstanceId = s;
        }

        // Private stuff
        private bool _bActive;
        /// <summary>
        /// Set by StudioGroup.AddAndEnableItems and null until then, which IsItemReadable and Write
        /// treat as an invalid item.
        /// </summary>
        private Xi.Client.Base.API.IXiDataListValue _DataVal;
        private string _sInstanceId;
        private DateTime _lastUpdate;
    }

    //---------------------------------------------------------------------------------//
    public class Log {
        /// <summary>
        /// Static and shared by every class here. While it is null, traces go to the console.
        /// </summary>
        public static ICallBack _callBacks;
        public static void SetCallBackInterface(ICallBack callBacks) {
            _callBacks = callBacks;
        }

        /// <summary>
        /// The option and verbosity enums are passed as their int values.
        /// </summary>
        public static void Trace(TraceOption traceOpt, TraceVerbosity verbosity, string msg) {
            if (_callBacks == null) {
                Console.WriteLine(msg);
            }
            else {
                _callBacks.TraceMessage((int)traceOpt, (int)verbosity, msg);
            }
        }

    }

}
