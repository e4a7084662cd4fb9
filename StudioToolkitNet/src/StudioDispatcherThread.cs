/*
 * Runs one background worker per server and port that keeps a StudioToolkit connection open and
 * serves the tag, alarm, trend, expression, data source and helper watchers of that address over
 * it. Static Add*Watcher methods find or create the instance in a shared registry, register the
 * watcher, create the matching wrapper when needed and start the worker. Most calls from other
 * threads only queue work or change settings under _lock_obj. The worker polls each wrapper on its
 * own period, raises watcher events, then drains the queued acks, writes and creates. When every
 * watcher list is empty the worker stops itself, and a later Add call starts a new one on the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using StudioToolkitWrapper;

#nullable enable
namespace StudioToolkitNet
{
    /// <summary>
    /// The constructor is private, so instances come only from the static Add*Watcher methods, and
    /// one instance serves every watcher of a given server and port.
    /// </summary>
    class StudioDispatcherThread
    {
        /// <summary>
        /// The worker fills this from the trend wrapper, keyed by the object that owns each
        /// request; GenerateTrendEvents hands each value to its key when the key is a StudioTrend,
        /// then clears the map.
        /// </summary>
        Dictionary<object, TrendRequest>? _completedTrendRequests;
        /// <summary>
        /// Keyed by request id, so CancelDataSourceRequest can drop a finished request before its
        /// event is raised.
        /// </summary>
        Dictionary<string, DataSourceRequest>? _completedDataSourceRequests;
        /// <summary>
        /// Replaced on every pass from the helpers wrapper and cleared after it has been dispatched
        /// to message helpers.
        /// </summary>
        List<HelperMessage>? _helperMessages;
        /// <summary>
        /// The counts of these watcher lists, together with pending acks, decide in CheckThreadStop
        /// whether the worker keeps running.
        /// </summary>
        readonly List<StudioAlarm> _alarms = new List<StudioAlarm>();
        readonly List<StudioTag> _tags = new List<StudioTag>();
        /// <summary>
        /// Filled by Ack on any thread and sent and emptied by the worker in AckAlarms.
        /// </summary>
        readonly List<AlarmItem> _alarmsToAck = new List<AlarmItem>();
        readonly List<StudioTrend> _trends = new List<StudioTrend>();
        readonly List<StudioDataSource> _dataSources = new List<StudioDataSource>();
        readonly List<StudioExpression> _expressions = new List<StudioExpression>();
        readonly List<StudioHelper> _helpers = new List<StudioHelper>();
        /// <summary>
        /// Keyed by tag name, so a second WriteTag for the same tag before the next pass replaces
        /// the first, and only the latest value is written.
        /// </summary>
        readonly Dictionary<string, PendingWrite> _pendingWrites = new Dictionary<string, PendingWrite>();
        /// <summary>
        /// Keyed by tag name like _pendingWrites, so only the latest create request per name
        /// survives until the worker runs it.
        /// </summary>
        readonly Dictionary<string, PendingCreate> _pendingCreates = new Dictionary<string, PendingCreate>();
        /// <summary>
        /// Each wrapper is created lazily by its Add*Watcher; the tag, alarm and expression
        /// wrappers go back to null when the worker stops, while the trend, data source and helper
        /// wrappers are kept.
        /// </summary>
        AlarmWrapper? _alarmWrapper = null;
        TagWrapper? _tagsWrapper = null;
        TrendWrapper? _trendWrapper = null;
        DataSourceWrapper? _dataSourceWrapper = null;
        ExprWrapper? _exprWrapper = null;
        Helpers? _helpersWrapper = null;
        /// <summary>
        /// Set only by CheckThreadStop and cleared by CheckThreadStart before a new worker is
        /// launched.
        /// </summary>
        bool _stopThread = false;
        string _server;
        int _port;
        /// <summary>
        /// Taken from the call that created the instance; later Add*Watcher calls for the same key
        /// do not change it.
        /// </summary>
        bool _secureChannel;
        /// <summary>
        /// Overwritten by every Add*Watcher call and read at each Connect, so the latest caller's
        /// credentials are used on the next reconnect.
        /// </summary>
        string _user;
        string _password;
        string _key;
        /// <summary>
        /// Set by SetAlarmTimeout and cleared by the worker after it passes _timeout to the alarm
        /// wrapper on its own thread.
        /// </summary>
        bool _changeTimeout = false;

        /// <summary>
        /// Holds the last connect error code, with 0 meaning connected; the tag and expression
        /// wrappers are only reset while it is 0.
        /// </summary>
        uint _connStatus = 0xffffffff;
        /// <summary>
        /// Guards the watcher lists, the pending queues, the completed data source requests,
        /// wrapper creation and worker start and stop.
        /// </summary>
        object _lock_obj = new object();
        /// <summary>
        /// These periods are in milliseconds and are compared against Environment.TickCount
        /// differences. A value of 0 or less turns that poll off. Tags and alarms share one period.
        /// </summary>
        int _tagsAlarmsPublishRate = 30;
        int _trendPoolingPeriod = 30;
        int _exprPoolingPeriod = 30;
        int _dataSourcePoolingPeriod = 30;

        bool _enableCheckAlarm = true;
        uint _timeout = StudioAlarm.WatcherQueueSize;
        /// <summary>
        /// The current worker. A thread whose reference no longer matches this field leaves its
        /// loop.
        /// </summary>
        Thread? _executionThread = null;
        /// <summary>
        /// Registry keyed by "server:port" and locked by the static methods. Entries stay after
        /// their worker stops, so the instance and its kept wrappers are reused when a watcher is
        /// added again.
        /// </summary>
        static Dictionary<string, StudioDispatcherThread> _threads = new Dictionary<string, StudioDispatcherThread>();
        private StudioDispatcherThread(string server, int port, bool secureChannel, string user, string password)
        {
            _server = server;
            _port = port;
            _user = user;
            _password = password;
            _secureChannel = secureChannel;
            // Uses the same "server:port" form that the static methods use as the registry key.
            _key = server + ":" + port.ToString();
        }

        /// <summary>
        /// Worker loop for one server connection. The first connect happens before the loop and its
        /// result is reported to tag and alarm watchers. Each pass then reconnects if needed, polls
        /// each wrapper whose period has elapsed, raises events, sends queued acks, writes and
        /// creates, and sleeps 30 ms. The loop ends when CheckThreadStop sets _stopThread or a newer
        /// worker has taken its place, and the toolkit is disposed after that.
        /// </summary>
        private void ThreadProc()
        {
            // The toolkit is created and disposed on this thread, so every connection call here,
            // including connects, acks and helper work, runs on the worker.
            StudioToolkit toolkit = new StudioToolkit();
            // Each poll kind has its own start time, moved forward only when that poll runs.
            // Subtracting TickCount values in int arithmetic stays correct across its wraparound.
            int start_tag = Environment.TickCount;
            int start_trend = Environment.TickCount;
            int start_expr = Environment.TickCount;
            int start_dataSource = Environment.TickCount;
            // Passed to GetChangedTags; it is true at start and again after every reconnect.
            bool tagGroupRestarted = true;
            bool publishTags = false;
            uint error;
            ErrorType et;
            // The first connect happens before the loop so watchers get a status at once; if
            // IsConnected is false afterwards, the first pass retries.
            toolkit.Connect(_server, _port, _secureChannel, _user, _password);
            toolkit.GetLastError(out error, out et);
            ReportConnStatus(error, et);

            while (!_stopThread && _executionThread == Thread.CurrentThread)
            {
                try
                {
                    // Each failed attempt is reported, then the worker waits 1 s and calls
                    // CheckThreadStop, so it can still end while the server is unreachable.
                    if (!toolkit.IsConnected)
                    {
                        tagGroupRestarted = true;
                        toolkit.Connect(_server, _port, _secureChannel, _user, _password);
                        toolkit.GetLastError(out error, out et);
                        ReportConnStatus(error, et);
                        if (error != 0)
                        {
                            Thread.Sleep(1000);
                            CheckThreadStop();
                            continue;
                        }
                        // Only the alarm and tag wrappers are reset after a successful reconnect;
                        // the expression wrapper is handled by its IsStarted check below.
                        if (_alarmWrapper != null)
                            _alarmWrapper.Reset();
                        if (_tagsWrapper != null)
                            _tagsWrapper.Reset();
                    }

                    TagInfo[] tags = null!;
                    ExprInfo[] exprs = null!;
                    StudioAlarm[] alarms_local = null!;
                    // Watchers are copied under the lock so alarm events can be raised without
                    // holding it while other threads add or remove watchers.
                    lock (_lock_obj)
                    {
                        alarms_local = _alarms.ToArray();
                    }
                    // A timeout change from SetAlarmTimeout is applied here, on the worker thread,
                    // at the start of the next pass.
                    if (_changeTimeout)
                    {
                        if (_alarmWrapper != null)
                            _alarmWrapper.SetTimeout(_timeout);

                        _changeTimeout = false;
                    }

                    //TAGS
                    if (_tagsWrapper != null)
                    {
                        // A tag wrapper that has not started is reset only while the last connect
                        // succeeded.
                        if (!_tagsWrapper.IsStarted && _connStatus == 0)
                            _tagsWrapper.Reset();

                        // For example, with rate 30 and start_tag 1000, nothing runs at TickCount
                        // 1020, and at 1031 subscriptions are updated and changed tags are read.
                        // start_tag is not moved here, so the alarm check below sees the same
                        // elapsed time.
                        if (_tagsAlarmsPublishRate > 0 && System.Environment.TickCount - start_tag >= _tagsAlarmsPublishRate)
                        {
                            _tagsWrapper.UpdateSubscriptions();

                            // get only changed tags
                            tags = _tagsWrapper.GetChangedTags(tagGroupRestarted);
                            publishTags = true;
                        }
                    }

                    // get completed requests
                    if (_trendWrapper != null)
                    {
                        // Completed requests are kept in the field and raised later in this pass
                        // by GenerateTrendEvents.
                        if (_trendPoolingPeriod > 0 && System.Environment.TickCount - start_trend >= _trendPoolingPeriod)
                        {
                            _trendWrapper.CheckRequests();
                            _completedTrendRequests = _trendWrapper.GetCompletedRequests();
                            start_trend = System.Environment.TickCount;
                        }
                    }
                    
                    //Expressions
                    if (_exprWrapper != null)
                    {
                        if (!_exprWrapper.IsStarted && _connStatus == 0)
                            _exprWrapper.Reset();

                        if (_exprPoolingPeriod > 0 && System.Environment.TickCount - start_expr >= _exprPoolingPeriod)
                        {
                            _exprWrapper.UpdateSubscriptions();
                            exprs = _exprWrapper.GetChangedExprs();
                            start_expr = System.Environment.TickCount;
                        }
                    }

                    // ALARMS
                    if (_alarmWrapper != null)
                    {
                        // Uses the same start_tag test as tags, so both fire in the same pass.
                        // With _enableCheckAlarm false, CheckAlarms is skipped but
                        // GenerateAlarmEvents still runs.
                        if ((_tagsAlarmsPublishRate > 0 && System.Environment.TickCount - start_tag >= _tagsAlarmsPublishRate) && _enableCheckAlarm)
                        {
                            _alarmWrapper.CheckAlarms();
                            publishTags = true;
                        }
                    }

                    // start_tag is reset once, after both tags and alarms have had their chance. A
                    // poll at 1031 sets it to about 1031, so the next one falls due at 1061 with
                    // rate 30.
                    if (publishTags)
                    {
                        start_tag = System.Environment.TickCount;
                        publishTags = false;
                    }

                    //ADO
                    if (_dataSourceWrapper != null)
                    {
                        if (_dataSourcePoolingPeriod > 0 && System.Environment.TickCount - start_dataSource >= _dataSourcePoolingPeriod)
                        {
                            _dataSourceWrapper.CheckRequests();
                            // Results wait in the field until GenerateADOEvents copies them out.
                            _completedDataSourceRequests = _dataSourceWrapper.GetCompletedRequests();
                            start_dataSource = System.Environment.TickCount;
                        }
                    }

                    //Helpers
                    if (_helpersWrapper != null)
                    {
                        // Helper messages are fetched on every pass, with no period.
                        _helperMessages = _helpersWrapper.GetHelperMessages();
                    }
                                        
                    // generate alarm Events
                    GenerateAlarmEvents(alarms_local);
                    // generate tag events
                    if (tags != null)
                        GenerateTagEvents(tags);
                    // generate expression events
                    if (exprs != null)
                        GenerateExpressionEvents(exprs);
                    // generate trend events
                    if (_completedTrendRequests != null)
                        GenerateTrendEvents();
                    // generate data source events
                    if (_completedDataSourceRequests != null)
                        GenerateADOEvents();
                        // generate helpers events
                    GenerateHelperEvents(toolkit);

                    // ACKS
                    AckAlarms(toolkit);

                    // WRITES
                    if (_tagsWrapper != null)
                    {
                        // Writes and creates need the tag wrapper, so they stay queued while it is
                        // null.
                        WriteTags();
                        CreatePendingTags();
                    }

                    // Once a tag read has come back after a (re)connect, later reads ask only for
                    // changes.
                    if (tagGroupRestarted)
                    {
                        if (tags != null)
                            tagGroupRestarted = false;
                    }

                    // When every watcher list is empty, this sets the stop state that the while
                    // condition reads next.
                    CheckThreadStop();

                    Thread.Sleep(30);
                }
                catch { Thread.Sleep(30); }
            }

            // Only the toolkit is disposed here; the wrappers are disposed in CheckThreadStop.
            toolkit.Dispose();
        }

        /// <summary>
        /// Stores the error as _connStatus and, under the lock, sends the code and a message to
        /// every tag and alarm watcher. Trend, expression, data source and helper watchers get no
        /// status.
        /// </summary>
        private void ReportConnStatus(uint error, ErrorType error_type)
        {
            _connStatus = error;
            string statusMessage;
            if (error == 0)
                statusMessage = string.Format("Connected to server '{0}:{1}'", _server, _port);
            else
            {
                string failure = string.Format("Fail to connect to server '{0}:{1}'.", _server, _port);
                // This is the default text for error types the switch does not name. Each choice
                // has one {0} slot for the code, so code 5 with ErrorType.SOCKET gives "Fail to
                // connect to server 'host:4000'. Communication error: 5."
                string detail = "Internal error ({0}).";
                switch (error_type)
                {
                    case ErrorType.EXECUTION:
                        detail = "Function execution error: {0}.";
                        break;
                    case ErrorType.SOCKET:
                        detail = "Communication error: {0}.";
                        break;
                    case ErrorType.SECURE_CHANNEL:
                        detail = "Encrypted Channel is not trusted ({0}).";
                        break;
                    case ErrorType.CREDENTIALS:
                        detail = "Invalid Credentials ({0}).";
                        break;
                }

                detail = string.Format(detail, error);

                statusMessage = failure + " " + detail;
            }

            lock (_lock_obj)
            {
                foreach (StudioAlarm sa in _alarms)
                {
                    // The uint code is cast to int, so a code above int.MaxValue turns negative;
                    // 0xFFFFFFFF arrives as -1.
                    sa.NotifyStatusChanged((int)error, statusMessage);
                }

                foreach (StudioTag st in _tags)
                {
                    st.NotifyStatusChanged((int)error, statusMessage);
                }
            }
        }

        /// <summary>
        /// Each TagInfo carries its watcher in TagData, and items whose TagData is not a StudioTag
        /// are skipped.
        /// </summary>
        private void GenerateTagEvents(TagInfo[] tags)
        {
            if (tags == null || tags.Length == 0)
                return;

            foreach (TagInfo ti in tags)
            {
                StudioTag? st = ti.TagData as StudioTag;
                if (st != null)
                    st.NotifyTagChanged(ti);
            }
        }

        /// <summary>
        /// Works the same way for expressions, using ExprData to find the StudioExpression to
        /// notify.
        /// </summary>
        private void GenerateExpressionEvents(ExprInfo[] exprs)
        {
            if (exprs == null || exprs.Length == 0)
                return;

            foreach (ExprInfo ei in exprs)
            {
                StudioExpression? se = ei.ExprData as StudioExpression;
                if (se != null)
                    se.NotifyExpressionChanged(ei);
            }
        }

        /// <summary>
        /// Only StudioTrend keys are notified, but the whole map is cleared, including entries with
        /// other key types.
        /// </summary>
        private void GenerateTrendEvents()
        {
            if (_completedTrendRequests == null || _completedTrendRequests.Count == 0)
                return;

            foreach (object key in _completedTrendRequests.Keys)
            {
                StudioTrend? st = key as StudioTrend;
                if (st != null)
                    st.CompleteRequest(_completedTrendRequests[key]);
            }
            _completedTrendRequests.Clear();//Clear requests;
        }

        /// <summary>
        /// Each request is handed back to the StudioDataSource stored in its Context; null entries
        /// are skipped.
        /// </summary>
        private void GenerateADOEvents()
        {
            List<DataSourceRequest> completed;
            // Copied and cleared under the lock that CancelDataSourceRequest removes entries with,
            // then raised without it.
            lock (_lock_obj)
            {
                if (_completedDataSourceRequests == null || _completedDataSourceRequests.Count == 0)
                    return;
                completed = new List<DataSourceRequest>(_completedDataSourceRequests.Values);
                _completedDataSourceRequests.Clear();//Clear requests;
            }

            foreach (DataSourceRequest dsr in completed)
            {
                if (dsr != null)
                    (dsr.Context as StudioDataSource)!.CompleteRequest(dsr);
            }
        }

        /// <summary>
        /// SENDER helpers run DoWork once with the connection handle and are then dropped from
        /// _helpers. MESSAGE helpers stay and receive every message fetched this pass. The whole
        /// dispatch holds _lock_obj.
        /// </summary>
        private void GenerateHelperEvents(StudioToolkit connection)
        {
            if (_helpers != null && _helpers.Count > 0)
            {
                lock (_lock_obj)
                {
                    // Removal goes through a queue because removing from _helpers inside its own
                    // foreach would throw.
                    Queue<StudioHelper> helpersToRemove = new Queue<StudioHelper>();
                    foreach (StudioHelper sh in _helpers)
                    {
                        if (sh.SHType == StudioHelperType.SENDER)
                        {
                            sh.DoWork(connection.Handle);
                            helpersToRemove.Enqueue(sh);
                        }
                    }

                    while (helpersToRemove.Count > 0)
                    {
                        _helpers.Remove(helpersToRemove.Dequeue());
                    }

                    if (_helperMessages != null && _helperMessages.Count > 0)
                    {
                        foreach (HelperMessage hm in _helperMessages)
                        {
                            foreach (StudioHelper sh in _helpers)
                            {
                                if (sh.SHType == StudioHelperType.MESSAGE)
                                    sh.DispatchMessage(hm);
                            }
                        }
                        _helperMessages.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// alarms is the snapshot taken in ThreadProc. The ! on _alarmWrapper relies on
        /// AddAlarmWatcher creating the wrapper before any alarm watcher is listed.
        /// </summary>
        private void GenerateAlarmEvents(StudioAlarm[] alarms)
        {
            if (alarms == null || alarms.Length == 0)
                return;

            List<AlarmItem>? changedAlarms = _alarmWrapper!.ChangedAlarms;
            if (changedAlarms != null || _alarmWrapper.Reloaded)
            {
                // When anything changed or the wrapper reloaded, the wrapper's alarm map is
                // copied, and that one copy is given to every watcher instead of the wrapper's own
                // dictionary.
                Dictionary<string, AlarmItem> clonedAlarms = new Dictionary<string, AlarmItem>();
                foreach (KeyValuePair<string, AlarmItem> kvp in _alarmWrapper.Alarms)
                {
                    clonedAlarms[kvp.Key] = kvp.Value;
                }

                foreach (StudioAlarm alarm in alarms)
                {
                    alarm.Alarms = clonedAlarms;
                }
            }

            if (changedAlarms == null)
                return;

            // Each changed item goes to each watcher, so 3 items and 2 watchers make 6
            // NotifyAlarmChanged calls.
            foreach (AlarmItem ai in changedAlarms)
            {
                foreach (StudioAlarm alarm in alarms)
                {
                    alarm.NotifyAlarmChanged(ai);
                }
            }
        }

        /// <summary>
        /// Every caller already holds _lock_obj, and the lock is entered again here. A null
        /// _executionThread means no worker, or one that CheckThreadStop has told to end. In either
        /// case a new thread starts, and the old one leaves its loop because the field no longer
        /// points to it.
        /// </summary>
        private void CheckThreadStart()
        {
            lock (_lock_obj)
            {
                if (_executionThread != null)
                    return;

                _stopThread = false;
                _executionThread = new Thread(ThreadProc);
                _executionThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker, so acks queued from any thread go out over the worker's connection.
        /// The list is sent in full under the lock, then cleared.
        /// </summary>
        private void AckAlarms(StudioToolkit connection)
        {
            lock (_lock_obj)
            {
                foreach (AlarmItem ai in _alarmsToAck)
                {
                    connection.AckAlarms(ai.TagName!, ai.Type.ToString()!, ai.Comment!, ai.UserName!, ai.Station!);
                }
                _alarmsToAck.Clear();
            }
        }

        /// <summary>
        /// Each entry's quality is narrowed to ushort before it is passed to the wrapper.
        /// </summary>
        private void WriteTags()
        {
            lock (_lock_obj)
            {
                foreach (string tag in _pendingWrites.Keys)
                {
                    _tagsWrapper!.Write(tag, _pendingWrites[tag].value, _pendingWrites[tag].user, _pendingWrites[tag].station, _pendingWrites[tag].timeStamp, Convert.ToUInt16(_pendingWrites[tag].quality));
                }
                _pendingWrites.Clear();
            }
        }

        /// <summary>
        /// created is reset to 0 before each call, and whatever CreateTags leaves in it is passed
        /// to the requesting StudioTag together with the tag name.
        /// </summary>
        private void CreatePendingTags()
        {
            int created;
            lock (_lock_obj)
            {
                foreach (string tag in _pendingCreates.Keys)
                {
                    created = 0;
                    _tagsWrapper!.CreateTags(tag, _pendingCreates[tag].tagSize, _pendingCreates[tag].tagType, _pendingCreates[tag].tagDesc, _pendingCreates[tag].tagLocal, ref created);
                    _pendingCreates[tag].studioTag.NotifyTagCreated(tag, created);
                }
                _pendingCreates.Clear();
            }
        }

        /// <summary>
        /// Stops the worker once no alarm, tag, ack, expression, trend, data source or helper work is
        /// left. The tag, alarm and expression wrappers are disposed, so they are created again when
        /// new watchers are added.
        /// </summary>
        private void CheckThreadStop()
        {
            lock (_lock_obj)
            {
                if (_executionThread == null)
                    return;

                // A queued ack keeps the worker alive until it is sent; pending writes and creates
                // are not counted.
                if (_alarms.Count > 0 || _tags.Count > 0 || _alarmsToAck.Count > 0 || _expressions.Count > 0 || _trends.Count > 0 || _dataSources.Count > 0 || _helpers.Count > 0)
                    return;

                if (_tagsWrapper != null)
                {
                    _tagsWrapper.Dispose();
                    _tagsWrapper = null;
                }
                if (_alarmWrapper != null)
                {
                    _alarmWrapper.Dispose();
                    _alarmWrapper = null;
                }
                if (_exprWrapper != null)
                {
                    _exprWrapper.Dispose();
                    _exprWrapper = null;
                }
                // Clearing _executionThread lets CheckThreadStart launch a new worker even before
                // this one has left its loop.
                _stopThread = true;
                _executionThread = null;
            }
        }

        /// <summary>
        /// Reached only through the static AddAlarmWatcher, which holds the registry lock. The
        /// queue size is WatcherQueueSize plus the publish rate, so a rate of 30 adds 30 and a
        /// negative rate adds nothing.
        /// </summary>
        private void AddAlarmWatcher(StudioAlarm aw, string user, string password)
        {
            lock (_lock_obj)
            {
                if (_alarmWrapper == null)
                {
                    uint queue;
                    if (_tagsAlarmsPublishRate >= 0)
                        queue = StudioAlarm.WatcherQueueSize + Convert.ToUInt32(_tagsAlarmsPublishRate);
                    else
                        queue = StudioAlarm.WatcherQueueSize;

                    _alarmWrapper = new AlarmWrapper(StudioAlarm.WatcherName, queue, StudioAlarm.WatcherTimeout);
                }
                _user = user;
                _password = password;
                _alarms.Add(aw);
                
                CheckThreadStart();
            }
        }
        /// <summary>
        /// Only takes the watcher out of the list; the alarm wrapper stays until CheckThreadStop
        /// finds every list empty.
        /// </summary>
        public void RemoveAlarmWatcher(StudioAlarm aw)
        {
            lock (_lock_obj)
            {
                _alarms.RemoveAll((x) => { return x == aw; });
            }
        }

        /// <summary>
        /// Needs an earlier AddTrendWatcher on this instance, because _trendWrapper is used without
        /// a null check. Results come back through GenerateTrendEvents.
        /// </summary>
        public void PerformRequest(TrendRequest req)
        {
            lock (_lock_obj)
            {
                _trendWrapper!.AddRequest(req);
            }
        }

        /// <summary>
        /// Needs an earlier AddDataSourceWatcher; results come back through GenerateADOEvents.
        /// </summary>
        public void PerformRequest(DataSourceRequest req)
        {
            lock (_lock_obj)
            {
                _dataSourceWrapper!.AddRequest(req);
            }
        }

        /// <summary>
        /// Drops a finished but not yet raised result, then asks the wrapper to cancel it. Both
        /// steps hold the lock that GenerateADOEvents copies results under, so a result is either
        /// already in that copy or removed.
        /// </summary>
        public void CancelDataSourceRequest(string id)
        {
            lock (_lock_obj)
            {
                if (_completedDataSourceRequests != null && _completedDataSourceRequests.ContainsKey(id))
                {
                    _completedDataSourceRequests.Remove(id);
                }
                _dataSourceWrapper!.CancelRequest(id);                
            }
        }

        /// <summary>
        /// The trend wrapper is not disposed when the worker stops, so a later call reuses it.
        /// </summary>
        private void AddTrendWatcher(StudioTrend tw, string user, string password)
        {
            lock (_lock_obj)
            {
                _user = user;
                _password = password;
                _trends.Add(tw);
                if (_trendWrapper == null)
                    _trendWrapper = new TrendWrapper();

                CheckThreadStart();
            }
        }
        /// <summary>
        /// Follows the same pattern as AddTrendWatcher, for data sources.
        /// </summary>
        private void AddDataSourceWatcher(StudioDataSource dsw, string user, string password)
        {
            lock (_lock_obj)
            {
                _user = user;
                _password = password;
                _dataSources.Add(dsw);
                if (_dataSourceWrapper == null)
                    _dataSourceWrapper = new DataSourceWrapper();

                CheckThreadStart();
            }
        }
        /// <summary>
        /// The helpers wrapper is created once and kept across stops. A new SENDER helper runs on
        /// the next pass.
        /// </summary>
        private void AddHelperWatcher(StudioHelper hp, string user, string password)
        {
            lock (_lock_obj)
            {
                _user = user;
                _password = password;
                _helpers.Add(hp);
                if (_helpersWrapper == null)
                    _helpersWrapper = new Helpers();

                CheckThreadStart();
            }
        }

        /// <summary>
        /// Requests already completed for this watcher are still delivered by GenerateTrendEvents,
        /// which does not consult _trends.
        /// </summary>
        public void RemoveTrendWatcher(StudioTrend tw)
        {
            lock (_lock_obj)
            {
                _trends.RemoveAll((x) => { return x == tw; });
            }
        }

        public void RemoveDataSourceWatcher(StudioDataSource dsw)
        {
            lock (_lock_obj)
            {
                _dataSources.RemoveAll((x) => { return x == dsw; });
            }
        }
        /// <summary>
        /// A SENDER helper that has already run was removed by GenerateHelperEvents, so removing it
        /// again changes nothing.
        /// </summary>
        public void RemoveHelperWatcher(StudioHelper sh)
        {
            lock (_lock_obj)
            {
                _helpers.RemoveAll((x) => { return x == sh; });
            }
        }

        /// <summary>
        /// Only registers the watcher; tags are subscribed separately through Subscribe.
        /// </summary>
        private void AddTagWatcher(StudioTag tw, string user, string password)
        {
            lock (_lock_obj)
            {
                _user = user;
                _password = password;
                _tags.Add(tw);
                if (_tagsWrapper == null)
                    _tagsWrapper = new TagWrapper();
            
                CheckThreadStart();
            }
        }

        /// <summary>
        /// Requires AddTagWatcher first. tw is passed as the subscription's data, which
        /// RemoveTagWatcher later removes subscriptions by.
        /// </summary>
        public bool Subscribe(string tagName, StudioTag tw, bool enable)
        {
            lock (_lock_obj)
            {
                return _tagsWrapper!.Subscribe(tagName, tw, enable);
            }
        }

        public void RemoveTagWatcher(StudioTag tw)
        {
            lock (_lock_obj)
            {
                _tags.RemoveAll((x) => { return x == tw; });
                if (_tagsWrapper != null)
                    _tagsWrapper.RemoveSubscriptionByData(tw);
            }
        }

        private void AddExprWatcher(StudioExpression ew, string user, string password)
        {
            lock (_lock_obj)
            {
                _user = user;
                _password = password;
                _expressions.Add(ew);
                if (_exprWrapper == null)
                    _exprWrapper = new ExprWrapper();

                CheckThreadStart();
            }
        }

        /// <summary>
        /// Works the same way for expressions, and the returned uint comes straight from the
        /// wrapper.
        /// </summary>
        public uint Subscribe(string expression, StudioExpression ew, ExprType exprType, bool enable)
        {
            lock (_lock_obj)
            {
                return _exprWrapper!.Subscribe(expression, ew, exprType, enable);
            }
        }

        public void RemoveExpressionWatcher(StudioExpression ew)
        {
            lock (_lock_obj)
            {
                _expressions.RemoveAll((x) => { return x == ew; });
                if (_exprWrapper != null)
                    _exprWrapper.RemoveSubscriptionByData(ew);
            }
        }

        /// <summary>
        /// Runs on the caller's thread without _lock_obj, and does nothing while the expression
        /// wrapper is null.
        /// </summary>
        public void ExecuteExpression(string expression)
        {
            if (_exprWrapper != null)
            {
                _exprWrapper.ExecuteExpression(expression);
            }
        }

        /// <summary>
        /// Only queues the ack; AckAlarms sends it on the next pass.
        /// </summary>
        internal void Ack(AlarmItem item)
        {
            lock (_lock_obj)
            {
                _alarmsToAck.Add(item);
            }
        }
        /// <summary>
        /// Queued under the lock. The worker sends it on the next pass that has a tag wrapper, and
        /// it replaces any earlier write for the same tag.
        /// </summary>
        internal void WriteTag(string tag, string value, string user, string station, DateTime timeStamp, uint quality)
        {
            lock (_lock_obj)
            {
                _pendingWrites[tag] = new PendingWrite(value, user, station, timeStamp, quality);
            }
        }
        /// <summary>
        /// Looks up or creates the instance for server:port under the registry lock, then registers
        /// the watcher, which starts the worker if none is running. For an existing key the
        /// secureChannel argument is not used.
        /// </summary>
        public static StudioDispatcherThread AddTagWatcher(string server, int port, bool secureChannel, string user, string password, StudioTag tw)
        {
            lock (_threads)
            {
                string key = server + ":" + port.ToString();

                if (!_threads.ContainsKey(key))
                {
                    _threads.Add(key, new StudioDispatcherThread(server, port, secureChannel, user, password));
                }
                _threads[key].AddTagWatcher(tw, user, password);
                return _threads[key];
            }
        }
        /// <summary>
        /// Uses the same lookup as AddTagWatcher, then registers an alarm watcher.
        /// </summary>
        public static StudioDispatcherThread AddAlarmWatcher(string server, int port, bool secureChannel, string user, string password, StudioAlarm aw)
        {
            lock (_threads)
            {
                string key = server + ":" + port.ToString();

                if (!_threads.ContainsKey(key))
                {
                    _threads.Add(key, new StudioDispatcherThread(server, port, secureChannel, user, password));
                }
                _threads[key].AddAlarmWatcher(aw, user, password);
                return _threads[key];
            }
        }

        /// <summary>
        /// Uses the same lookup, then registers a trend watcher.
        /// </summary>
        public static StudioDispatcherThread AddTrendWatcher(string server, int port, bool secureChannel, string user, string password, StudioTrend tw)
        {
            lock (_threads)
            {
                string key = server + ":" + port.ToString();

                if (!_threads.ContainsKey(key))
                {
                    _threads.Add(key, new StudioDispatcherThread(server, port, secureChannel, user, password));
                }
                _threads[key].AddTrendWatcher(tw, user, password);
                return _threads[key];
            }
        }

        /// <summary>
        /// Uses the same lookup, then registers a data source watcher.
        /// </summary>
        public static StudioDispatcherThread AddDataSourceWatcher(string server, int port, bool secureChannel, string user, string password, StudioDataSource dsw)
        {
            lock (_threads)
            {
                string key = server + ":" + port.ToString();

                if (!_threads.ContainsKey(key))
                {
                    _threads.Add(key, new StudioDispatcherThread(server, port, secureChannel, user, password));
                }
                _threads[key].AddDataSourceWatcher(dsw, user, password);
                return _threads[key];
            }
        }

        /// <summary>
        /// Uses the same lookup, then registers a helper watcher.
        /// </summary>
        public static StudioDispatcherThread AddHelperWatcher(string server, int port, bool secureChannel, string user, string password, StudioHelper sh)
        {
            lock (_threads)
            {
                string key = server + ":" + port.ToString();

                if (!_threads.ContainsKey(key))
                {
                    _threads.Add(key, new StudioDispatcherThread(server, port, secureChannel, user, password));
                }
                _threads[key].AddHelperWatcher(sh, user, password);
                return _threads[key];
            }
        }

        /// <summary>
        /// Uses the same lookup, then registers an expression watcher.
        /// </summary>
        public static StudioDispatcherThread AddExpressionWatcher(string server, int port, bool secureChannel, string user, string password, StudioExpression ew)
        {
            lock (_threads)
            {
                string key = server + ":" + port.ToString();

                if (!_threads.ContainsKey(key))
                {
                    _threads.Add(key, new StudioDispatcherThread(server, port, secureChannel, user, password));
                }
                _threads[key].AddExprWatcher(ew, user, password);
                return _threads[key];
            }
        }

        /// <summary>
        /// type selects which period changes, and other values do nothing. The worker reads the new
        /// period on its next pass, but the alarm queue size fixed when the wrapper was created
        /// stays the same.
        /// </summary>
        public void SetPublishRate(int period, int type)
        {
            lock (_lock_obj)
            {
                switch (type)
                {
                    case 0: //Tags e Alarms
                        _tagsAlarmsPublishRate = period;
                        break;
                    case 1: //Trends
                        _trendPoolingPeriod = period;
                        break;
                    case 2: //Expressions
                        _exprPoolingPeriod = period;
                        break;
                    case 3: //DataSource
                        _dataSourcePoolingPeriod = period;
                        break;
                }
            }
        }

        /// <summary>
        /// Read by the worker on each pass; false skips CheckAlarms.
        /// </summary>
        public void SetEnableCheckAlarms(bool enable)
        {
            _enableCheckAlarm = enable;
        }

        /// <summary>
        /// Works like the queue size: timeout 10 gives WatcherQueueSize + 10, and a negative value
        /// gives WatcherQueueSize.
        /// </summary>
        public void SetAlarmTimeout(int timeout)
        {
            _changeTimeout = true;
            if (timeout >= 0)
                _timeout = StudioAlarm.WatcherQueueSize + Convert.ToUInt32(timeout);
            else
                _timeout = StudioAlarm.WatcherQueueSize;
        }

        /// <summary>
        /// This and the three methods after it call the tag wrapper directly on the caller's thread
        /// and require it to exist.
        /// </summary>
        public int GetQuality(string tagName)
        {
            return _tagsWrapper!.GetQuality(tagName);
        }

        public bool SetQuality(string tagName, ushort quality)
        {
            return _tagsWrapper!.SetQuality(tagName, quality);
        }


        public bool GetTimeStamp(string tagName, out DateTime timeStamp)
        {
            return _tagsWrapper!.GetTimeStamp(tagName, out timeStamp);
        }

        public bool SetTimeStamp(string tagName, DateTime timeStamp)
        {
            return _tagsWrapper!.SetTimeStamp(tagName, timeStamp);
        }

        /// <summary>
        /// Creation is left to the worker, so this always returns true, and the real result reaches
        /// studioTag through NotifyTagCreated. A second call for the same name before the next pass
        /// replaces the first.
        /// </summary>
        public bool CreateTag(string tagName, int tagSize, string? tagType, string? tagDesc, bool tagLocal, StudioTag studioTag)
        {
            lock (_lock_obj)
            {
                _pendingCreates[tagName] = new PendingCreate(tagName, tagSize, tagType, tagDesc, tagLocal, studioTag);
            }

            return true;
        }
    }
}
