using System;
using System.Collections.Generic;
using StudioToolkitWrapper;

namespace StudioToolkitNet
{
    //************************************************************
    // Classe: StudioTrendEventArgs
    //************************************************************
    /// <summary>
    /// Arguments passed to a StudioTrendEventHandler.
    /// </summary>
    public class StudioTrendEventArgs : EventArgs
    {
        /// <summary>
        /// A Trend Request to store parametrization of request and recover data of Historian
        /// </summary>
	    public TrendRequest Request { get; set; }

        /// <summary>
        /// Constructor StudioTrendEventArgs.
        /// </summary>
        /// <param name="req">Trend request with data collected</param>
	    public StudioTrendEventArgs(TrendRequest req)
        {
            this.Request = req;
        }
    }

    /// <summary>
    /// This class allows the user to do requests and read historical tags from Studio Historian servers
    /// An instance of this class can read tags in one specific Studio Historian Server.
    /// </summary>
    public class StudioTrend
    {
        /// <summary>
        /// The dispatcher instance is used by this StudioTrend object to communicate with the Studio Historian application.
        /// </summary>
        private StudioDispatcherThread _dispatcher;
        /// <summary>
        /// Last request
        /// </summary>
        private TrendRequest _lastRequest;

        /// <summary>
        /// This is the method that must be called by the trend thread when it detects that some pending trend request has been completed!!! 
        /// </summary>
        /// <param name="req"></param>
        internal void CompleteRequest(TrendRequest req)
        {
            if (RequestCompleted != null)
            {
                // Only the most recent request raises the event; completion of a request replaced
                // by a later PerformRequest is ignored.
                if (req == _lastRequest)
                {
                    RequestCompleted(this, new StudioTrendEventArgs(req));
                }
            }
        }

        public StudioTrend(String server, int port, String user, String password) : this(server, port, false, user, password) { }

        /// <summary>
        /// This method connects the StudioTrend object to the StudioHistorian server
        /// </summary>
        /// <param name="server">The name of the StudioHistorian server</param>
        /// <param name="port">The port number of the StudioHistorian server</param>
        public StudioTrend(String server, int port, bool secureChannel, String user, String password)
        {
            // Only null and zero are rejected; an empty server name or a negative port passes this
            // check.
            if (server == null || port == 0) throw new ArgumentException("Invalid argument, server cannot be null and port must be different from 0");

            _dispatcher = StudioDispatcherThread.AddTrendWatcher(server, port, secureChannel, user, password, this);
        }

        /// <summary>
        /// Perform a new trend request
        /// </summary>
        /// <param name="tags">List of tags to request</param>
        /// <param name="start">Start Date and time UTC</param>
        /// <param name="end">End Date and time UTC</param>
        /// <param name="numSamples">The number of samples of the desired tag to return in the request</param>
        /// <param name="shortTimeOut">Tells the server how many milliseconds to wait before returning the data if no new data is available </param>
        /// <param name="longTimeOut">Tells the server the maximum time out</param>
        /// <returns>'true' if succeeds</returns>
        public bool PerformRequest(String[] tags, DateTime start, DateTime end, int numSamples, int shortTimeOut, int longTimeOut)
        {
            // Create a pending trend request
            _lastRequest = new TrendRequest();
            _lastRequest.Tags = new List<string>();
            // A null tags array throws ArgumentNullException here, before anything is sent.
            _lastRequest.Tags.AddRange(tags);
            _lastRequest.Start = start;
            _lastRequest.End = end;
            _lastRequest.NumSamples = numSamples;
            _lastRequest.ShortTimeOut = shortTimeOut;
            _lastRequest.LongTimeOut = longTimeOut;
            // The context lets the completed request be routed back to this StudioTrend.
            _lastRequest.Context = this;

            // Always returns true after queueing; the outcome is read later through CheckResult or
            // RequestCompleted.
            _dispatcher.PerformRequest(_lastRequest);

            return true;
        }

        /// <summary>
        /// This function returns the status of the last request
        /// </summary>
        /// <returns></returns>
        public TrendRequestResult CheckResult()
        {
            // With no request yet made, this returns TrendFailed rather than a pending state.
            if (_lastRequest == null) return TrendRequestResult.TrendFailed;

            return _lastRequest.Result;
        }

        /// <summary>
        /// This function returns the data of the last request.
        /// The result is stored in a Dictionary: each tag name is the key, and the data is recovered in a list
        /// </summary>
        /// <returns></returns>
        public Dictionary<String,List<TrendSample>> GetRequestData()
        {
            if (_lastRequest == null || _lastRequest.Samples == null) return null;

            return _lastRequest.Samples;
        }

        /// <summary>
        /// Check if a tag has more data that is not part of the last request 
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public bool CheckHasMoreData(String tagName)
        {
            bool hasMoreData = false;

            if (_lastRequest == null) return false;
            // A tag not in the last request reports no more data.
            if (!_lastRequest.HasMoreData.TryGetValue(tagName, out hasMoreData)) return false;

            return hasMoreData;
        }

        /// <summary>
        /// This event is called by the Studio Dispatcher when it detects that the last request has been completed
        /// </summary>
        public event StudioTrendEventHandler RequestCompleted;

        /// <summary>
        /// Use this method to set the overall publish rate of the Historian Client.
        /// Publish rate is the delay between each poll operation on Historian server.
        /// </summary>
        /// <param name="period_ms">Indicates the interval, in milliseconds, with which the client will check for updated values.</param>
        public void SetPublishRate(int period_ms)
        {
            // Publish type 1 selects trends.
            _dispatcher.SetPublishRate(period_ms, 1); // Publish type = 1 ==> TRENDS
        }

        /// <summary>
        /// This method unsubscribes the StudioTrend object from all events received from the Studio Historian server.
        /// </summary>
        public void Dispose()
        {
            if (_dispatcher != null)
            {
                _dispatcher.RemoveTrendWatcher(this);
                _dispatcher = null;
            }
        }
    }
}
