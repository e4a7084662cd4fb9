// Stand-in for StudioToolkitWrapper.TrendWrapper (the missing C++/CLI wrapper): history queries sent to the runtime.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace StudioToolkitWrapper
{
    public class TrendWrapper
    {
        readonly List<TrendRequest> _pending = new List<TrendRequest>();
        Dictionary<object, TrendRequest> _completed = new Dictionary<object, TrendRequest>();

        public void AddRequest(TrendRequest req)
        {
            lock (_pending) _pending.Add(req);
        }

        /// <summary>Sends the waiting requests on the calling thread's current connection. Each answered one is completed
        /// (failed when the runtime refuses it, e.g. for an unknown tag); without a link they wait.</summary>
        public void CheckRequests()
        {
            List<TrendRequest> pending;
            lock (_pending) pending = _pending.ToList();
            foreach (TrendRequest req in pending)
            {
                List<string[]> records = Channel.Call(IntPtr.Zero, "TRENDQUERY", req.Start.Ticks, req.End.Ticks, req.NumSamples, string.Join(";", req.Tags));
                if (records == null && Channel.Refused == null)
                    continue;
                if (records == null)
                    req.Result = TrendRequestResult.TrendFailed;
                else
                {
                    req.Samples = new Dictionary<string, List<TrendSample>>();
                    req.HasMoreData = new Dictionary<string, bool>();
                    foreach (string[] r in records)
                    {
                        if (r[0] == "M")
                        {
                            req.Samples[r[1]] = new List<TrendSample>();
                            req.HasMoreData[r[1]] = r[2] == "1";
                        }
                        else
                            req.Samples[r[1]].Add(new TrendSample
                            {
                                Time = new DateTime(long.Parse(r[2], CultureInfo.InvariantCulture), DateTimeKind.Utc),
                                Value = double.Parse(r[3], CultureInfo.InvariantCulture), Quality = uint.Parse(r[4], CultureInfo.InvariantCulture),
                            });
                    }
                    req.Result = TrendRequestResult.TrendSucceeded;
                }
                lock (_pending)
                {
                    _pending.Remove(req);
                    _completed[req.Context ?? req] = req;
                }
            }
        }

        /// <summary>The requests completed since the last call, by their Context.</summary>
        public Dictionary<object, TrendRequest> GetCompletedRequests()
        {
            lock (_pending)
            {
                Dictionary<object, TrendRequest> completed = _completed;
                _completed = new Dictionary<object, TrendRequest>();
                return completed;
            }
        }
    }
}
