using System;
using System.Collections.Generic;
using StudioToolkitWrapper;

namespace StudioToolkitNet
{
    //************************************************************
    // Class: StudioTagEventArgs
    //************************************************************
    /// <summary>
    /// Arguments passed to a StudioTagEventHandler.
    /// </summary>
    public class StudioTagEventArgs : EventArgs
    {
        /// <summary>
        /// Informs which tag has updated or changed.
        /// </summary>
        public TagInfo ChangedTag;

        /// <summary>
        /// Constructor StudioTagEventArgs.
        /// </summary>
        /// <param name="changedTag">Information about the updated or changed tag</param>
        public StudioTagEventArgs(TagInfo changedTag)
        {
            ChangedTag = changedTag;
        }
    }

    //************************************************************
    // Class: StudioTagConnectionStatusArgs
    //************************************************************
    /// <summary>
    /// Arguments passed to a StudioTagConnectionStatusEventHandler.
    /// </summary>
    public class StudioTagConnectionStatusArgs : EventArgs
    {      
        /// <summary>
        /// Connection status code: 0-->Disconnected, 1-->Connected
        /// </summary>
        private int _statusCode;
        /// <summary>
        /// Connection status message: "HasBeenDisconnected" or "HasBeenConnected".
        /// </summary>
        private string _statusMessage;

        /// <summary>
        /// StudioTagConnectionStatusArgs constructor.
        /// </summary>
        /// <param name="statusCode">0-->Disconnected, 1-->Connected</param>
        /// <param name="statusMessage">"HasBeenDisconnected" or "HasBeenConnected".</param>
        public StudioTagConnectionStatusArgs(int statusCode, string statusMessage)
        {
            this._statusCode = statusCode;
            this._statusMessage = statusMessage;
        }

        /// <summary>
        /// Connection status code: 0-->Disconnected, 1-->Connected
        /// </summary>
        public int StatusCode
        {
            get { return _statusCode; }
        }

        /// <summary>
        /// Connection status message: "HasBeenDisconnected" or "HasBeenConnected".
        /// </summary>
        public string StatusMessage
        {
            get { return _statusMessage; }
        }
    }

    /// <summary>
    /// This class allows the user to read and write any tag or variable that exists in StudioSupervisory
    /// application configured to the Studio Supervisory Server to which the client is connected.
    /// An instance of this class can check any tag for only one specific StudioSupervisory Server.
    /// </summary>
    public class StudioTag : IDisposable
    {
        /// <summary>
        /// The dispatcher instance is used by this StudioTag object to communicate with the Studio Supervisory application.
        /// </summary>
        private StudioDispatcherThread _dispatcher;

        /// <summary>
        /// Connection status code: 0-->Disconnected, 1-->Connected
        /// </summary>
        private int _lastStatusCode;
        /// <summary>
        /// Connection status message: "HasBeenDisconnected" or "HasBeenConnected".
        /// </summary>
        private string _lastStatusMessage;

        // *************************************************************************
        // METHODS
        // *************************************************************************

        /// <summary>
        /// This method is called by the Studio Dispatcher when it detects a connection status change.
        /// </summary>
        /// <param name="statusCode">0-->Disconnected, 1-->Connected</param>
        /// <param name="statusMessage">"HasBeenDisconnected" or "HasBeenConnected".</param>
        internal void NotifyStatusChanged(int statusCode, string statusMessage)
        {
            if (ConnectionChanged != null)
            {
                ConnectionChanged(this, new StudioTagConnectionStatusArgs(statusCode, statusMessage));
            }
            _lastStatusCode = statusCode;
            _lastStatusMessage = statusMessage;
        }

        /// <summary>
        /// Last connection status code
        /// </summary>
        public int LastStatusCode
        {
            get { return _lastStatusCode; }
        }

        /// <summary>
        /// Last connection status message
        /// </summary>
        public string LastStatusMessage
        {
            get { return _lastStatusMessage; }
        }

        /// <summary>
        /// Event fired when a connection is changed.
        /// </summary>
        public event StudioTagConnectionStatusEventHandler ConnectionChanged;

        /// <summary>
        /// This method is called by the Studio Dispatcher when it detects a tag change.
        /// </summary>
        /// <param name="changedTag">Information about tag changed</param>
        internal void NotifyTagChanged(TagInfo changedTag)
        {
            // Save changed tag
            lock (_object_lock)
            {
                // Only the latest change of a tag since the last GetChangedTags call is kept; later
                // changes of the same tag before that call replace the earlier entry and
                // still raise TagChanged.
                _changedTags[changedTag.TagName] = changedTag;
            }

            // Fire 'OnTagChanged' event
            if (TagChanged != null)
            {
                TagChanged(this, new StudioTagEventArgs(changedTag));
            }
        }

        /// <summary>
        /// Raises TagCreated with the tag name and the code returned for the creation.
        /// </summary>
        internal void NotifyTagCreated(string name, int created)
        {
            if (TagCreated != null)
            {
                KeyValuePair<string, int> parms = new KeyValuePair<string,int>(name, created);
                TagCreated(this, parms);
            }
        }

        private Dictionary<String, TagInfo> _changedTags = new Dictionary<String, TagInfo>();
        private List<String> _subscribedTags = new List<String>();

        /// <summary>
        /// This object is used to synchronize the access to the member _changedTags
        /// </summary>
        private Object _object_lock = new Object();

        /// <summary>
        /// This method returns the tags changed since the last call.
        /// The 'OnChangedTag' event will fire when a subscribed tag has changed.
        /// </summary>
        /// <returns>The changed tags, keyed by tag name</returns>
        public Dictionary<string, TagInfo> GetChangedTags()
        {
            Dictionary<String, TagInfo> changedTags;

            // Copy the member _changedTags to 'changedTags' local to return and make a new instance for _changedTags
            lock (_object_lock)
            {
                // Swapping in a new dictionary under the lock hands the caller the old one
                // exclusively, so it is not changed after return and the next call sees only newer
                // changes.
                changedTags = _changedTags;
                _changedTags = new Dictionary<string, TagInfo>();
            }
            return changedTags;
        }

        /// <summary>
        /// This method connects the StudioTag object to the StudioSupervisory server, and subscribes the new StudioTag to the Tag and Timed event groups.
        /// So, all events related to tags or variables will be fired to the object instance that must be listening through the OnTagChanged event.
        /// </summary>
        /// <param name="server">The name of the WebView machine server</param>
        /// <param name="port">The port number of the WebView server</param>
        public StudioTag(String server, int port, String user, String password) : this(server, port, false, user, password) {}
        /// <summary>
        /// This method connects the StudioTag object to the StudioSupervisory server, and subscribes the new StudioTag to the Tag and Timed event groups.
        /// </summary>
        /// <param name="server">The name of the WebView machine server</param>
        /// <param name="port">The port number of the WebView server</param>
        public StudioTag(String server, int port, bool secureChannel, String user, String password)
        {
            // Only null and zero are rejected; an empty server name or a negative port passes this
            // check.
            if (server == null || port == 0) throw new ArgumentException("Invalid argument, server cannot be null and port must be different from 0");

            _dispatcher = StudioDispatcherThread.AddTagWatcher(server, port, secureChannel, user, password, this);
        }

        /// <summary>
        /// This method subscribes the StudioTag object to a specific variable or tag.
        /// </summary>
        /// <param name="tag">The name of the tag to subscribe</param>
        /// <param name="enable">'true' to enable or 'false' to disable the subscription</param>
        /// <returns>'true' if succeeds or 'false' if fails</returns>
        public bool Subscribe(String tag, Boolean enable)
        {
            return _dispatcher.Subscribe(tag, this, enable);
        }

        /// <summary>
        /// This method writes one value for a specific tag.
        /// </summary>
        /// <param name="tag">The name of the tag to write</param>
        /// <param name="value">The value of the tag</param>
        /// <param name="user">A user to send as write parameter</param>
        /// <param name="station">An ip address to send as write parameter</param>
        /// <param name="timeStamp">A TimeStamp to send as write parameter</param>
        /// <param name="quality">A hex value to send as quality parameter</param>
        /// <returns>'true' if succeeds or 'false' if fails</returns>
        public bool Write(String tag, String value, String user, String station, DateTime timeStamp, UInt32 quality)
        {
            _dispatcher.WriteTag(tag, value, user, station, timeStamp, quality);

            return true;
        }

        /// <summary>
        /// This method creates a tag
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <param name="tagSize">The tag size (only for array tags)</param>
        /// <param name="tagType">The tag type: INT, REAL, BIT, TEXT, ARRAYOFREAL, ARRAYOFTEXT</param>
        /// <param name="tagDesc">The tag description</param>
        /// <param name="tagLocal">'true' if the tag is to be only for the server application or 'false' if the tag is to be shared to all applications connected to a network</param>
        /// <returns>'true' if succeeds or 'false' if fails</returns>
        public bool CreateTag(String tagName, int tagSize, String tagType, String tagDesc, bool tagLocal)
        {
            _dispatcher.CreateTag(tagName, tagSize, tagType, tagDesc, tagLocal, this);

            return true;
        }

        /// <summary>
        /// This event is called by the Studio Dispatcher when it detects that one subscribed tag has changed 
        /// </summary>
        public event StudioTagEventHandler TagChanged;

        /// <summary>
        /// This event is called by the Studio Dispatcher when it detects that one tag has been created
        /// </summary>
        public event StudioCreateTagEventHandler TagCreated;

        /// <summary>
        /// Use this method to set the publish rate of the tags associated with this StudioTag object. Publish rate is the delay between each poll operation on Supervisory server. 'OnChangedTag' will only fire when the StudioSupervisory
        /// detects a update or change on a subscribed tag.
        /// </summary>
        /// <param name="period_ms">Indicates the interval, in milliseconds, with which the client will check for updated values.</param>
        public void SetPublishRate(int period_ms)
        {
            // Publish type 0 selects tags; StudioTrend uses 1 for trends on the same dispatcher
            // call.
            _dispatcher.SetPublishRate(period_ms, 0); // Publish type = 0 ==> TAGS
        }

        /// <summary>
        /// This method unsubscribes the StudioTag object from all events received from the Studio Supervisory server.
        /// </summary>
        public void Dispose()
        {
            if (_dispatcher != null)
            {
                _dispatcher.RemoveTagWatcher(this);
                _dispatcher = null;
            }
        }

        /// <summary>
        /// This method allows to read the quality of a tag
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <returns>The quality code</returns>
        public int GetQuality(String tagName)
        {
            return _dispatcher.GetQuality(tagName);
        }

        /// <summary>
        /// This method allows the client to change the quality of a writable tag
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <param name="quality">The quality code</param>
        /// <returns>'true' if succeeds, 'false' if it fails (tag not writable)</returns>
        public bool SetQuality(String tagName, UInt16 quality)
        {
            return _dispatcher.SetQuality(tagName, quality);
        }

        /// <summary>
        /// This method allows to read the timestamp of a tag
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <param name="timeStamp">The time stamp</param>
        /// <returns>'true' if succeeds, 'false' if it fails</returns>
        public bool GetTimeStamp(String tagName, out DateTime timeStamp)
        {
            return _dispatcher.GetTimeStamp(tagName, out timeStamp);
        }

        /// <summary>
        /// This method allows the client to change the timestamp of a writable tag
        /// </summary>
        /// <param name="tagName">The tag name</param>
        /// <param name="timeStamp">The time stamp</param>
        /// <returns>'true' if succeeds, 'false' if it fails (tag not writable)</returns>
        public bool SetTimeTamp(String tagName, DateTime timeStamp)
        {
            return _dispatcher.SetTimeStamp(tagName, timeStamp);
        }
    }
}
