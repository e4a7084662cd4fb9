/*
 * Tracks data-source requests sent through a shared dispatcher, keeping each one by ID in a
 * pending map until CompleteRequest moves it to a completed map and raises RequestCompleted.
 * Callers call PerformRequest, then either handle the event or poll CheckResult and take the
 * finished request with GetCompletedRequestData. Each map is guarded by locking the map itself.
 * Dispose detaches from the dispatcher, so it should be the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StudioToolkitWrapper;

namespace StudioToolkitNet
{
    public class StudioDataSourceEventArgs : EventArgs
    {
        public DataSourceRequest Request { get; set; }
        
        public StudioDataSourceEventArgs(DataSourceRequest req)
        {
            Request = req;
        }
    }

   public class StudioDataSource
    {
       private StudioDispatcherThread _dispatcher;
       private Dictionary<String, DataSourceRequest> _completedRequests;
       private Dictionary<String, DataSourceRequest> _pendingRequests;

       public event StudioADOEventHandler RequestCompleted;

       /// <summary>
       /// Only code in this assembly can report a completion, and the request moves from pending to
       /// completed before subscribers hear of it.
       /// </summary>
       internal void CompleteRequest(DataSourceRequest req)
        {
            lock (_completedRequests)
            {
                // Replaces an older completed entry with the same ID, since Add throws on a
                // duplicate key.
                if (_completedRequests.ContainsKey(req.ID))
                    _completedRequests.Remove(req.ID);

                _completedRequests.Add(req.ID, req);

                lock (_pendingRequests)
                {
                    if (_pendingRequests.ContainsKey(req.ID))
                    {
                        if (!_pendingRequests.Remove(req.ID))
                            throw new Exception("Was not possible to remove a data source request from the pending request map.");
                    }
                }
            }

            // Raised after both locks are released, so handlers run without holding either map.
            if (RequestCompleted != null)
            {
                StudioDataSourceEventArgs e = new StudioDataSourceEventArgs(req);
                RequestCompleted(this, e);
            }
        }

       
       public StudioDataSource(String server, int port, String user, String password)
            : this(server, port, false, user, password)
        {

        }
        /// <summary>
        /// A null server or port 0 is rejected before anything reaches the dispatcher.
        /// </summary>
        public StudioDataSource(String server, int port, bool secureChannel, String user, String password)
        {
            if (server == null || port == 0)
                throw new ArgumentException("Invalid argument, server cannot be null and port must be different from 0");

            _dispatcher = StudioDispatcherThread.AddDataSourceWatcher(server, port, secureChannel, user, password, this);
            _completedRequests = new Dictionary<String, DataSourceRequest>();
            _pendingRequests = new Dictionary<String, DataSourceRequest>();
        }

        /// <summary>
        /// Registers the request as pending, then hands it to the dispatcher; the outcome arrives
        /// later through CompleteRequest, and true is returned regardless.
        /// </summary>
        public bool PerformRequest(String id, int type, String settings, String[] columns, int shortTimeOut, int longTimeOut)
        {
            DataSourceRequest req = new DataSourceRequest();

            req = new DataSourceRequest();
            req.Fields = new List<String>();
            req.Fields.AddRange(columns);
            req.Parameters.Settings = settings;
            req.Parameters.Type = type;
            req.ShortTimeOut = shortTimeOut;
            req.LongTimeOut = longTimeOut;
            req.Context = this;
            req.ID = id;
            
            // This map is changed here under the same lock that CancelRequest takes on it.
            lock (_pendingRequests)
            {
                // Reusing an ID replaces the earlier pending request under that ID.
                if (_pendingRequests.ContainsKey(id))
                    _pendingRequests.Remove(id);
                _pendingRequests.Add(id, req); 
            }
            
            
            // Sent after the lock is released, so completion may come before this method returns.
            _dispatcher.PerformRequest(req);

            return true;
        }

        /// <summary>
        /// Hands over a finished request once: it is removed, so a second call with the same ID,
        /// like an unknown ID, yields null.
        /// </summary>
        public DataSourceRequest GetCompletedRequestData(String id)
        {
            lock (_completedRequests)
            {
                if (_completedRequests == null || _completedRequests.Count == 0 || !_completedRequests.ContainsKey(id))
                    return null;
                
                DataSourceRequest req = _completedRequests[id];
                
                if (!_completedRequests.Remove(id))
                    throw new Exception("Was not possible to remove a data source request from the completed request map.");
                
                return req;

            }

        }

        /// <summary>
        /// True while any request is sent but not yet completed or cancelled.
        /// </summary>
        public bool CheckHasMoreData()
        {
            if (_pendingRequests == null || _pendingRequests.Count == 0)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Checks pending then completed without removing anything; an ID in neither, as after
        /// GetCompletedRequestData or CancelRequest, gives RequestNotFound.
        /// </summary>
        public DataSourceRequestResult CheckResult(String id)
        {
            lock (_pendingRequests)
            {
                if (_pendingRequests.ContainsKey(id))
                    return _pendingRequests[id].Result;
            }

            lock (_completedRequests)
            {
                if (_completedRequests.ContainsKey(id))
                    return _completedRequests[id].Result;
            }

            return DataSourceRequestResult.RequestNotFound;
        }
        
        /// <summary>
        /// Drops the ID from both local maps before telling the dispatcher to cancel it.
        /// </summary>
        public void CancelRequest(String id)
        {
            lock (_pendingRequests)
            {
                if (_pendingRequests.ContainsKey(id))
                    _pendingRequests.Remove(id);
            }
            
            lock (_completedRequests)
            {
                if (_completedRequests.ContainsKey(id))
                    _completedRequests.Remove(id);
            }

            _dispatcher.CancelDataSourceRequest(id);
        }

        public void SetPublishRate(int period_ms)
        {
            _dispatcher.SetPublishRate(period_ms, (int)StudioToolkitEvent.STUDIO_TOOLKIT_EVENT_DATASOURCE);
        }

        /// <summary>
        /// The null check makes calls after the first do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_dispatcher != null)
            {
                _dispatcher.RemoveDataSourceWatcher(this);
                _dispatcher = null;
            }
        }
    }
}
