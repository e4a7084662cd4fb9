// Stand-in for StudioToolkitWrapper.DataSourceWrapper (the missing C++/CLI wrapper): data-source queries sent to the runtime.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StudioToolkitWrapper
{
    public class DataSourceWrapper
    {
        readonly Dictionary<string, DataSourceRequest> _pending = new Dictionary<string, DataSourceRequest>();
        Dictionary<string, DataSourceRequest> _completed = new Dictionary<string, DataSourceRequest>();

        /// <summary>Queues a request; one waiting under the same ID is replaced.</summary>
        public void AddRequest(DataSourceRequest req)
        {
            lock (_pending) _pending[req.ID] = req;
        }

        public void CancelRequest(string id)
        {
            lock (_pending)
            {
                _pending.Remove(id);
                _completed.Remove(id);
            }
        }

        /// <summary>Sends the waiting requests on the calling thread's current connection; each answered one is completed
        /// (failed when the runtime knows no such source or column); without a link they wait.</summary>
        public void CheckRequests()
        {
            List<DataSourceRequest> pending;
            lock (_pending) pending = _pending.Values.ToList();
            foreach (DataSourceRequest req in pending)
            {
                List<string[]> rows = Channel.Call(IntPtr.Zero, "DSQUERY", req.Parameters.Type, req.Parameters.Settings, string.Join(";", req.Fields));
                if (rows == null && Channel.Refused == null)
                    continue;
                req.Lines = rows == null ? null : rows.Select(r => r.ToList()).ToList();
                req.Result = rows == null ? DataSourceRequestResult.RequestFailed : DataSourceRequestResult.RequestSucceeded;
                lock (_pending)
                {
                    // A request cancelled or replaced meanwhile is not completed.
                    DataSourceRequest current;
                    if (!_pending.TryGetValue(req.ID, out current) || current != req)
                        continue;
                    _pending.Remove(req.ID);
                    _completed[req.ID] = req;
                }
            }
        }

        /// <summary>The requests completed since the last call, by ID.</summary>
        public Dictionary<string, DataSourceRequest> GetCompletedRequests()
        {
            lock (_pending)
            {
                Dictionary<string, DataSourceRequest> completed = _completed;
                _completed = new Dictionary<string, DataSourceRequest>();
                return completed;
            }
        }
    }
}
