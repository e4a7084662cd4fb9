// Stand-in for StudioToolkitWrapper.DataSourceRequest (the missing C++/CLI wrapper): a data-source query and its rows.
using System.Collections.Generic;

namespace StudioToolkitWrapper
{
    public class DataSourceRequest
    {
        public class RequestParameters
        {
            /// <summary>The data-source type and its settings (for a table: the table name).</summary>
            public int Type { get; set; }
            public string Settings { get; set; }
        }

        public string ID { get; set; }
        /// <summary>Columns to return, in this order; none gives every column.</summary>
        public List<string> Fields { get; set; }
        public RequestParameters Parameters { get; private set; }
        /// <summary>Waiting times; the stand-in answers at once.</summary>
        public int ShortTimeOut { get; set; }
        public int LongTimeOut { get; set; }
        public object Context { get; set; }
        public DataSourceRequestResult Result { get; set; }
        public List<List<string>> Lines { get; set; }

        public DataSourceRequest()
        {
            Parameters = new RequestParameters();
            Result = DataSourceRequestResult.RequestPending;
        }
    }
}
