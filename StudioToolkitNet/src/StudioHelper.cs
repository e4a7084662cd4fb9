using System;
using System.Threading;
using StudioToolkitWrapper;

namespace StudioToolkitNet
{
    //************************************************************
    // Classe: StudioHelperEventArgs
    //************************************************************
    /// <summary>
    /// Arguments passed to a StudioHelperEventHandler.
    /// </summary>
    public class StudioHelperEventArgs : EventArgs
    {
        /// <summary>
        /// One StudioToolkitWrapper.HelperMessage message. The only message type is message display.
        /// </summary>
        public HelperMessage Message;

        /// <summary>
        /// StudioHelperEventArgs constructor.
        /// </summary>
        /// <param name="msg">One StudioToolkitWrapper.HelperMessage message</param>
        public StudioHelperEventArgs(HelperMessage msg)
        {
            Message = msg;
        }
    }

    //************************************************************
    // Class: StudioHelper
    //************************************************************
    /// <summary>
    /// This class allows the user to login/logoff from the security authentication for one specific supervisory receiver.
    /// An instance of this class can operate only for one specific StudioSupervisory Server.
    /// </summary>
    public class StudioHelper
    {
        /// <summary>
        /// The dispatcher instance is used by this Helper object to communicate with the security server.
        /// </summary>
        private StudioDispatcherThread _dispatcher;
        /// <summary>
        /// Time stamp used to make possible to filter messages according to the time they were sent.
        /// </summary>
        private DateTime _timeStamp;

        /// <summary>
        /// User name
        /// </summary>
        public String User { get; set; }
        /// <summary>
        /// User Password
        /// </summary>
        public String Password { get; set; }
        /// <summary>
        /// Current user levels
        /// </summary>
        public bool[] Levels { get; set; }
        /// <summary>
        /// Current user groups
        /// </summary>
        public String[] Groups { get; set; }
        /// <summary>
        /// Configured Auto logoff
        /// </summary>
        public int MinutesToAutoLogoff { get; set; }
        /// <summary>
        /// 'True' means that auto logoff countdown starts at Logon time; 'False' means that countdown starts from last user operation.
        /// </summary>
        public bool AutoLogoffCountingFromLogon { get; set; }

        /// <summary>
        /// Status of the operation
        /// </summary>
        public LogonHelperStatus Status { get; set; }
        
        /// <summary>
        /// Type of Studio Helper object.
        /// </summary>
        public StudioHelperType SHType { get; set; }

        /// <summary>
        /// Event fired when one Studio Supervisory Application sends a new message.
        /// </summary> 
        public event StudioHelperEventHandler ReceiveHelperMessage;

        /// <summary>
        /// Studio Helper constructor.
        /// </summary>
        /// <param name="server">The name of the Studio Supervisory Receiver to connect to.</param>
        /// <param name="port">The port number of the Studio Supervisory Receiver to connect to.</param>
        /// <param name="user">User name to connect to the Studio Supervisory Receiver.</param>
        /// <param name="password">Password to connect to the Studio Supervisory Receiver.</param>
        /// <param name="type">The type of the Helper object.</param>
        public StudioHelper(String server, int port, bool secureChannel, String user, String password, StudioHelperType type)
        {
            InitStudioHelper(server, port, secureChannel, user, password, type);
        }

        public StudioHelper(String server, int port, bool secureChannel, String user, String password)
        {
            InitStudioHelper(server, port, secureChannel, user, password);
        }

        /// <summary>
        /// This function is called by the receiver when it detects new help messages sent by the Studio Supervisory application
        /// </summary>
        /// <param name="msg"></param>
        public void DispatchMessage(HelperMessage msg)
        {
            if (ReceiveHelperMessage != null)
            {
                // Only messages stamped strictly later than the time this helper was initialised
                // are raised; older messages and messages with the same stamp are dropped.
                if (_timeStamp.CompareTo(msg.TimeStamp)<0) 
                {
                    ReceiveHelperMessage(this, new StudioHelperEventArgs(msg));
                }
            }
        }

        /// <summary>
        /// This is the method that user must call to execute a Logon
        /// 'Status' property of Studio Helper object will contain a 'LogonHelperStatus' value.
        /// If Logon operation was successfull the Levels and Groups will be retrived from the Security System.
        /// </summary>
        /// <param name="user">Name of the user</param>
        /// <param name="password">User password</param>
        public void Logon(String user, String password)
        {
            this.User = user;
            this.Password = password;
            // Status and task code are set before the watcher is added, because the dispatcher
            // thread reads them in DoWork.
            this.Status = LogonHelperStatus.WAITING;
            this._taskCode = LogonHelperTaskCode.LOGON;

            // The handle is created before the watcher is added, because the dispatcher thread may
            // run DoWork as soon as it is added.
            _eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _dispatcher = StudioDispatcherThread.AddHelperWatcher(_dispatcherServer, _dispatcherPort, _dispatcherSecureChannel, _dispatcherUser, _dispatcherPassword, this);

            _eventWaitHandle.WaitOne();
            _eventWaitHandle.Close();
            _eventWaitHandle = null;
        }

        /// <summary>
        /// This is the method that user must call to execute a Logoff
        /// 'Status' property of Studio Helper object will contain a 'LogonHelperStatus' value.
        /// </summary>
        public void Logoff()
        {
            this.Status = LogonHelperStatus.WAITING;
            this._taskCode = LogonHelperTaskCode.LOGOUT;

            _eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _dispatcher = StudioDispatcherThread.AddHelperWatcher(_dispatcherServer, _dispatcherPort, _dispatcherSecureChannel, _dispatcherUser, _dispatcherPassword, this);

            _eventWaitHandle.WaitOne();
            _eventWaitHandle.Close();
            _eventWaitHandle = null;

        }

        /// <summary>
        /// This method checks if the Security System of the server is configured or not
        /// </summary>
        /// <returns></returns>
        public bool IsSecurityEnabled()
        {
            this.Status = LogonHelperStatus.WAITING;
            this._taskCode = LogonHelperTaskCode.CHECK_SECURITY_SYSTEM;

            _eventWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
            _dispatcher = StudioDispatcherThread.AddHelperWatcher(_dispatcherServer, _dispatcherPort, _dispatcherSecureChannel, _dispatcherUser, _dispatcherPassword, this);

            _eventWaitHandle.WaitOne();
            _eventWaitHandle.Close();
            _eventWaitHandle = null;

            return (this.Status == LogonHelperStatus.SECURITY_SYSTEM_ENABLED);
        }

        /// <summary>
        /// This method is called only at dispatcher thread, when it has to execute the task from GUI thread.
        /// </summary>
        /// <param name="connHandle">The connection handle</param>
        public void DoWork(IntPtr connHandle)
        {
            RemoteAuthentication objRemoteAuthentication = new RemoteAuthentication(connHandle);

            // Do the task
            switch (_taskCode)
            {
                case LogonHelperTaskCode.LOGON:
                    // Logon Task (switch channel)
                    // Checking if security system is enabled
                    if (!objRemoteAuthentication.IsSecurityEnabled())
                    {
                        // Security system disabled, logoff Helper connection.
                        this.Status = LogonHelperStatus.SECURITY_SYSTEM_DISABLED;
                        // With security off, the helper connection is logged off and Status stays
                        // SECURITY_SYSTEM_DISABLED; the user data below is still read.
                        objRemoteAuthentication.Logoff();
                        break;
                    }
                    // Execute the Logon                    
                    if (!objRemoteAuthentication.Logon(this.User, this.Password))
                    {
                        this.Status = LogonHelperStatus.FAIL;
                        break;
                    }
                    this.Status = LogonHelperStatus.OK;
                    break;

                case LogonHelperTaskCode.LOGOUT:
                    // Logoff
                    // Checking if security system is enabled
                    if (!objRemoteAuthentication.IsSecurityEnabled())
                    {
                        this.Status = LogonHelperStatus.SECURITY_SYSTEM_DISABLED;
                    }
                    if (this.Status == LogonHelperStatus.SECURITY_SYSTEM_DISABLED ||
                        !objRemoteAuthentication.Logoff())
                    {
                        // security system disabled or logoff fails
                        this.User = "";
                        this.Status = LogonHelperStatus.FAIL;
                        break;
                    }
                    // Logoff ok
                    this.Status = LogonHelperStatus.OK;
                    break;

                case LogonHelperTaskCode.CHECK_SECURITY_SYSTEM:
                    if (!objRemoteAuthentication.IsSecurityEnabled())
                    {
                        this.Status = LogonHelperStatus.SECURITY_SYSTEM_DISABLED;
                    }
                    else
                    {
                        this.Status = LogonHelperStatus.SECURITY_SYSTEM_ENABLED;
                    }
                    break;

                default:
                    // An unknown task code returns without signalling, which leaves any waiting
                    // caller blocked.
                    return;
            }

            // Recover user data

            this.User = objRemoteAuthentication.GetCurrentUserName();
            this.Levels = objRemoteAuthentication.GetSecurityLevelArray(false);
            this.Groups = objRemoteAuthentication.GetSecurityGroups();
            this.AutoLogoffCountingFromLogon = objRemoteAuthentication.IsAutoLogoffCountingFromLogon();
            this.MinutesToAutoLogoff = objRemoteAuthentication.GetAutoLogoffMinutes();

            // The waiting call closes and clears the handle once it is set, so each blocking call
            // needs a fresh handle.
            _eventWaitHandle.Set();
        }

        /// <summary>
        /// Constructor of Studio Helper. Type of Helper is 'HELPER_MESSAGE' by default.
        /// </summary>
        /// <param name="server">The name of the Studio Supervisory Receiver to connect to.</param>
        /// <param name="port">The port number of the Studio Supervisory Receiver to connect to.</param>
        /// <param name="user">User name to connect to the Studio Supervisory Receiver.</param>
        /// <param name="password">Password to connect to the Studio Supervisory Receiver.</param>
        /// <returns>Returns 'true' if successfully initialized or 'false' if fails.</returns>
        private bool InitStudioHelper(String server, int port, bool secureChannel, String user, String password)
        {

            // Initialize StudioHelper object (Helper type 'HELPER_MESSAGE')
            return InitStudioHelper(server, port, secureChannel, user, password, StudioHelperType.MESSAGE);
        }

        /// <summary>
        /// Helper constructor for servers where is needed specify type of Helper object (HELPER_MESSAGE or HELPER_SECURITY). 
        /// </summary>
        /// <param name="server">The name of the Studio Supervisory Receiver to connect to.</param>
        /// <param name="port">The port number of the Studio Supervisory Receiver to connect to.</param>
        /// <param name="user">User name to connect to the Studio Supervisory Receiver.</param>
        /// <param name="password">Password to connect to the Studio Supervisory Receiver.</param>
        /// <param name="type">The type of the Helper object.</param>
        /// <returns>Returns 'true' if successfully initialized or 'false' if fails.</returns>
        private bool InitStudioHelper(String server, int port, bool secureChannel, String user, String password, StudioHelperType type)
        {

            if (server == null || port == 0) throw new ArgumentException("Invalid argument, server cannot be null and port must be different from 0");

            _dispatcherServer = server;
            _dispatcherPort = port;
            _dispatcherSecureChannel = secureChannel;
            _dispatcherUser = user;
            _dispatcherPassword = password;
            this.SHType = type;
            // Only the MESSAGE type registers at construction; other types first register in
            // Logon, Logoff or IsSecurityEnabled.
            if (this.SHType == StudioHelperType.MESSAGE)
                _dispatcher = StudioDispatcherThread.AddHelperWatcher(_dispatcherServer, _dispatcherPort, _dispatcherSecureChannel, _dispatcherUser, _dispatcherPassword, this);
            // This stamp is the lower bound DispatchMessage uses, so messages sent before
            // construction are not raised.
            _timeStamp = new DateTime(System.DateTime.Now.Ticks);
            
            return true;
        }

        /// <summary>
        /// This method unsubscribes the StudioHelper object from all events received from the Studio Supervisory server.
        /// </summary>
        public void Dispose()
        {
            if (_dispatcher != null)
            {
                _dispatcher.RemoveHelperWatcher(this);
                _dispatcher = null;
            }
        }

        private EventWaitHandle _eventWaitHandle = null;
        private LogonHelperTaskCode _taskCode;
        string _dispatcherServer;
        int _dispatcherPort;
        bool _dispatcherSecureChannel;
        String _dispatcherUser;
        String _dispatcherPassword;
    }
}
