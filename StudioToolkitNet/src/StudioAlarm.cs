using System;
using System.Collections.Generic;
using StudioToolkitWrapper;


namespace StudioToolkitNet
{
    //************************************************************
    // Classe: StudioAlarmEventArgs
    //************************************************************
    /// <summary>
    /// Arguments passed to a StudioAlarmEventHandler.
    /// </summary>
    public class StudioAlarmEventArgs:EventArgs
    {
        /// <summary>
        /// An alarm item, one alarm changed or updated.
        /// </summary>
	    public AlarmItem Alarm { get; set; }

        /// <summary>
        /// Constructor StudioAlarmEventArgs.
        /// </summary>
        /// <param name="item">An alarm item</param>
	    public StudioAlarmEventArgs(AlarmItem item)
        {
            this.Alarm = item;
        }
    }

    //************************************************************
    // Classe: StudioAlarmConnectionStatusArgs
    //************************************************************
    /// <summary>
    /// Arguments passed to a StudioAlarmConnectionStatusEventHandler.
    /// </summary>
    public class StudioAlarmConnectionStatusArgs : EventArgs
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
        /// StudioAlarmConnectionStatusArgs constructor.
        /// </summary>
        /// <param name="statusCode">0-->Disconnected, 1-->Connected</param>
        /// <param name="statusMessage">"HasBeenDisconnected" or "HasBeenConnected".</param>
        public StudioAlarmConnectionStatusArgs(int statusCode, string statusMessage)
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

    //************************************************************
    // Classe: StudioAlarm
    //************************************************************
    /// <summary>
    /// This class allows the user to read.ack Active or Historical Alarms associated with the server to which client is connected to.
    /// An instance of this class can check only the Active Alarms or only the Historical Alarms for one specific StudioAlarm Server.
    /// </summary>
    public class StudioAlarm : IDisposable
    {
        /// <summary>
        /// Name of the watcher. This name is used to identify uniquely a Studio Supervisory or Studio Historian receiver configured in Administrator. 
        /// </summary>
        /// <remarks>
        /// Make sure to check the configuration before changing this value.
        /// </remarks>
        private static string _watcherName = Guid.NewGuid().ToString();

        /// <summary>
        /// This is the size of the alarm queue in the client side.
        /// </summary>
        private static uint _watcherQueueSize = 16384;

        /// <summary>
        /// This is the amount of time (in milliseconds) between check alarms.
        /// </summary>
        private static uint _watcherTimeout =60000;
        
        /// <summary>
        /// Name of the watcher used to identify uniquely the ACTIVE or HISTORY configuration of Alarm in Studio Supervisory or Studio Historian receiver configured in Administrator.
        /// </summary>
        public static string WatcherName
        {
            get { return StudioAlarm._watcherName; }
            set { StudioAlarm._watcherName = value; }
        }

        /// <summary>
        /// This is the amount of time (in milliseconds) between checks alarms (1 minute by default).
        /// </summary>
        public static uint WatcherTimeout
        {
            get { return StudioAlarm._watcherTimeout; }
            set { StudioAlarm._watcherTimeout = value; }
        }

        /// <summary>
        /// This is the maximum number of alarms retrieved from the server.
        /// </summary>
        public static uint WatcherQueueSize
        {
            get { return StudioAlarm._watcherQueueSize; }
            set { StudioAlarm._watcherQueueSize = value; }
        }

        /// <summary>
        /// Connection status code: 0-->Disconnected, 1-->Connected
        /// </summary>
        private int _lastStatusCode;
        /// <summary>
        /// Connection status message: "HasBeenDisconnected" or "HasBeenConnected".
        /// </summary>
        private string _lastStatusMessage;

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
        /// Private member of the alarm dictionary. All alarms are retrieved and stored in this dictionary.
        /// </summary>
        private Dictionary<string, AlarmItem> _alarms;
        
        /// <summary>
        /// Public property of the alarm dictionary. All alarms are retrieved and stored in this dictionary.
        /// </summary>
        public Dictionary<string, AlarmItem> Alarms
        {
            get 
            {
                // The lock guards only the read of the reference; callers then use the dictionary
                // without the lock, so it must not be replaced or changed while they iterate it.
                lock (this)
                {
                    return _alarms;
                }
            }
            internal set
            {
                _alarms = value;
            }
        }

        /// <summary>
        /// Refresh the item when arrives from alarm dispatcher.
        /// </summary>
        /// <param name="item">Original item</param>
        /// <returns>Refreshed item</returns>
        public bool Refresh(ref AlarmItem item)
        {
            string key;
            
            // Locks the same object as the Alarms getter, so the scan does not overlap a
            // replacement of the dictionary through that getter.
            lock (this)
            {
                key = item.Key;

                foreach (AlarmItem alarmItem in _alarms.Values)
                {
                    if (alarmItem.Key != key) continue;

                    item = alarmItem;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends one ack command to the server.
        /// </summary>
        /// <param name="item">AlarmItem with the ack info</param>
        /// <returns></returns>
        public bool Ack(AlarmItem item)
        {
            _dispatcher.Ack(item);
            return true;
        }

        private StudioDispatcherThread _dispatcher;

        /// <summary>
        /// Custom object stored in StudioAlarm instance.
        /// </summary>
        /// <example>Use Tag word to store custom info in the StudioAlarm object, like another Object (View) for example</example>
        public Object Tag { get; set; }

        /// <summary>
        /// Event fired when an alarm is changed or created.
        /// </summary>
        public event StudioAlarmEventHandler AlarmChanged;

        /// <summary>
        /// Event fired when a connection is changed.
        /// </summary>
        public event StudioAlarmConnectionStatusEventHandler ConnectionChanged;

        /// <summary>
        /// StudioAlarm constructor (without authentication parameters).
        /// </summary>
        /// <param name="server">Name of the server</param>
        /// <param name="port">Port of the server</param>
        public StudioAlarm(String server, int port, String user, String password) : this(server, port, false, user, password) { }

        /// <summary>
        /// StudioAlarm constructor (without authentication parameters with secure channel).
        /// </summary>
        /// <param name="server">Name of the server</param>
        /// <param name="port">Port of the server</param>
        /// <param name="secureChannel">Flag to configure secure channel or not</param>
	    public StudioAlarm(String server, int port, bool secureChannel, String user, String password)
        {
            // Only null and zero are rejected; an empty server name or a negative port passes this
            // check.
            if (server == null || port == 0) throw new ArgumentException("Invalid argument, server cannot be null and port must be different from 0");

            // The watcher is registered with this instance, so events can reach it before the
            // constructor returns.
            _dispatcher = StudioDispatcherThread.AddAlarmWatcher(server, port, secureChannel, user, password, this);
        }

        /// <summary>
        /// This method is called by the Studio Dispatcher when it detects an alarm send.
        /// </summary>
        /// <param name="item">Alarm item</param>
        internal void NotifyAlarmChanged(AlarmItem item)
        {
            // Handlers run on the caller's thread, which is the dispatcher's thread when the
            // dispatcher calls this.
            if (AlarmChanged != null)
            {
                AlarmChanged(this, new StudioAlarmEventArgs(item));
            }
        }

        /// <summary>
        /// This method is called by the Studio Dispatcher when it detects a connection status change.
        /// </summary>
        /// <param name="statusCode">0-->Disconnected, 1-->Connected</param>
        /// <param name="statusMessage">"HasBeenDisconnected" or "HasBeenConnected".</param>
        internal void NotifyStatusChanged(int statusCode, string statusMessage)
        {
            // Handlers run before the stored status is updated, so LastStatusCode and
            // LastStatusMessage still hold the previous values while ConnectionChanged handlers
            // run.
            if (ConnectionChanged != null)
            {
                ConnectionChanged(this, new StudioAlarmConnectionStatusArgs(statusCode, statusMessage));
            }
            _lastStatusCode = statusCode;
            _lastStatusMessage = statusMessage;
        }

        /// <summary>
        /// This method notifies the server to stop checking alarms.
        /// </summary>
        public void DisableCheckAlarms()
        {
            _dispatcher.SetEnableCheckAlarms(false);
        }

        /// <summary>
        /// This method notifies the server to start checking alarms (the default)
        /// </summary>
        public void EnableCheckAlarms()
        {
            _dispatcher.SetEnableCheckAlarms(true);
        }

        /// <summary>
        /// This method allows the control of the period between alarm checks.
        /// </summary>
        /// <param name="timeout">The period in milliseconds</param>
        public void SetAlarmTimeout(int timeout)
        {
            _dispatcher.SetAlarmTimeout(timeout);
        }

        /// <summary>
        /// This method unsubscribes the StudioAlarm object from all events received from the Studio Supervisory server.
        /// </summary>
        public void Dispose()
        {
            // Setting the dispatcher to null makes a second Dispose do nothing, but any other
            // member called after Dispose throws NullReferenceException.
            if (_dispatcher != null)
            {
                _dispatcher.RemoveAlarmWatcher(this);
                _dispatcher = null;
            }
        }
    }
}
