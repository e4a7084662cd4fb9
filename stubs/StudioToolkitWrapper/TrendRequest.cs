// Stand-in for StudioToolkitWrapper.TrendRequest (the missing C++/CLI wrapper): a history query and its answer.
using System;
using System.Collections.Generic;

namespace StudioToolkitWrapper
{
    public class TrendRequest
    {
        public List<string> Tags { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        /// <summary>At most this many samples a tag are returned, the oldest first.</summary>
        public int NumSamples { get; set; }
        /// <summary>Waiting times for new data; the stand-in answers at once with what its history holds.</summary>
        public int ShortTimeOut { get; set; }
        public int LongTimeOut { get; set; }
        /// <summary>The requester; completed requests are handed back under it.</summary>
        public object Context { get; set; }
        public TrendRequestResult Result { get; set; }
        public Dictionary<string, List<TrendSample>> Samples { get; set; }
        /// <summary>Per tag: true when the span holds more samples than NumSamples.</summary>
        public Dictionary<string, bool> HasMoreData { get; set; }

        public TrendRequest()
        {
            Result = TrendRequestResult.TrendPending;
            HasMoreData = new Dictionary<string, bool>();
        }
    }
}
