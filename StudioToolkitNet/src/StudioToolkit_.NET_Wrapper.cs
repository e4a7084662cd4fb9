using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace StudioToolkitNet
{
    /// <summary>
    /// Error type
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// Execution error
        /// </summary>
        EXECUTION = 0,    // Regular execution error 
        /// <summary>
        /// Socket error
        /// </summary>
        SOCKET = 1,       // Socket error
        /// <summary>
        /// Secure channel error
        /// </summary>
        SECURE_CHANNEL = 2,         // Secure channel error
        /// <summary>
        /// Credential error
        /// </summary>
        CREDENTIALS = 3,            // Credentials error
        /// <summary>
        /// Password error
        /// </summary>
        CONN_PASSWORD = 4
    }

    /// <summary>
    /// The .NET wrapper for the Studio toolkit
    /// </summary>
    [ComVisible(true)]
    public class StudioToolkit : IDisposable
    {
        /// <summary>
        /// Counts live StudioToolkit instances across the process; the first constructor
        /// initializes the native toolkit and the last Dispose cleans it up. Only touched while
        /// holding _monitorObj.
        /// </summary>
        static int _refCount;

        /// <summary>
        /// Last error code read from the native connection. Connect sets it to 0 on success and
        /// IsConnected refreshes it on every read.
        /// </summary>
        uint _error;
        /// <summary>
        /// Raw error type as returned by the native side, cast to ErrorType only when handed out by
        /// GetLastError.
        /// </summary>
        int _error_type;

        [DllImport("StudioToolkit.dll", EntryPoint = "StudioEnableContainer")]
        protected static extern int Init();
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioCleanup")]
        protected static extern void Cleanup();
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_New")]
        protected static extern IntPtr Connection_New();
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_Delete")]
        protected static extern void Connection_Delete(ref IntPtr conn);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetTimeout")]
        protected static extern void Connection_SetTimeout(IntPtr conn, uint dwTimeOut);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetRemote", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetRemote(IntPtr conn, string pszRemoteAddress, int nRemotePort);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetProxy", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetProxy(IntPtr conn, string pszProxyAddress, int nProxyPort);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetGateway", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetGateway(IntPtr conn, string pszGatewayIPAddress, int httpPolling);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetCredential", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetCredential(IntPtr conn, string pszUserName, string pszPassword, int bUsingPasswordHash);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetModuleName", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetModuleName(IntPtr conn, string pszModuleName);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_EnableSecureChannel")]
        protected static extern void Connection_EnableSecureChannel(IntPtr conn);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetSecureChannel", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetSecureChannel(IntPtr conn, string trustedCertificatePath, string certificateStoreDir, int autoTrust);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_EnableSecureChannelUI", CharSet = CharSet.Unicode)]
        protected static extern void Connection_EnableSecureChannelUI(IntPtr conn, string trustedCertificatePath, IntPtr parentUi);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetPassword", CharSet = CharSet.Unicode)]
        protected static extern void Connection_SetPassword(IntPtr conn, string connection_password);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_EnablePasswordUI")]
        protected static extern void Connection_EnablePasswordUI(IntPtr conn, IntPtr parentUi);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_Connect")]
        protected static extern int Connection_Connect(IntPtr conn);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_Disconnect")]
        protected static extern void Connection_Disconnect(IntPtr conn);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_GetLastError")]
        protected static extern void Connection_GetLastError(IntPtr conn, out uint error, out int error_type);
        [DllImport("StudioToolkit.dll", EntryPoint = "StudioConnection_SetCurrent")]
        protected static extern int Connection_SetCurrent(IntPtr conn);

        /// <summary>
        /// Registers the Alarm Queue watcher
        /// </summary>
        /// <param name="szProcName"></param>
        /// <param name="dwTimeout"></param>
        /// <param name="dwQueueSize"></param>
        /// <returns></returns>
        [DllImport("StudioToolkit.dll", EntryPoint = "ALRegisterWatcherQueue", CharSet = CharSet.Unicode)]
        public static extern int RegisterAlarmQueue(string szProcName, uint dwTimeout, uint dwQueueSize);

        /// <summary>
        /// IntPtr.Zero means no connection is open; IsConnected and Disconnect both test against
        /// it.
        /// </summary>
        IntPtr _connHandle = IntPtr.Zero;

        /// <summary>
        /// Set once this instance has released its share of the reference count.
        /// </summary>
        bool _disposed;
        
        /// <summary>
        /// Shared lock for the reference count. It is static, so Init and Cleanup are serialized
        /// across every instance.
        /// </summary>
        static object _monitorObj = new System.Text.StringBuilder();

        /// <summary>
        /// Constructor
        /// </summary>
        public StudioToolkit()
        {
            try
            {
                // Enter sits inside the try, so if Init throws, finally still releases the lock
                // and the count is not incremented.
                System.Threading.Monitor.Enter(StudioToolkit._monitorObj);

                // Only the first live instance initializes the native toolkit. Later instances
                // share that initialization.
                if (0 == StudioToolkit._refCount)
                {
                    int ret = Init();

                    // The native init reports success with exactly 1. Any other value aborts
                    // construction, leaving _refCount unchanged.
                    if (1 != ret)
                        throw new System.SystemException("Error initializing toolkit, please check if the toolkit DLL is in the same folder as the assembly");
                }

                StudioToolkit._refCount++;
            }
            finally
            {
                System.Threading.Monitor.Exit(StudioToolkit._monitorObj);
            }
        }

        /// <summary>
        /// Connects to the application on the local computer
        /// </summary>
        [ComVisible(false)]
        public int Connect()
        {
            // Defaults to the local loopback address on port 1234 with empty credentials and no
            // secure channel.
            return this.Connect("127.0.0.1", 1234, "", "");
        }

        /// <summary>
        /// Connects to a remote application
        /// </summary>
        /// <param name="host">The IP address of the computer</param>
        /// <param name="port">The port (normally 1234) where the Studio application is listening</param>
        /// <param name="user">The user name</param>
        /// <param name="password">The user password</param>
        /// <returns></returns>
        [ComVisible(true)]
        public int Connect(string host, int port, string user, string password)
        {
            return this.Connect(host, port, false, user, password);
        }

        /// <summary>
        /// Connects to a remote application
        /// </summary>
        /// <param name="host">The IP address of the computer</param>
        /// <param name="port">The port</param>
        /// <param name="secureChannel">Enables secure channel</param>
        /// <param name="user">The user name</param>
        /// <param name="password">The user password</param>
        /// <returns></returns>
        [ComVisible(true)]
        public int Connect(string host, int port, bool secureChannel, string user, string password)
        {
            // This reads IsConnected, which queries the native error and, if one is pending, drops
            // the old handle. A broken connection therefore lets a reconnect go through instead of
            // throwing.
            if (this.IsConnected)
                throw new InvalidOperationException("Invalid operation, toolkit is already connected");

            // Every attempt allocates a new native connection. On failure it is deleted below, so
            // a failed Connect leaves no handle behind.
            this._connHandle = Connection_New();

            Connection_SetRemote(this._connHandle, host, port);

            // The last argument, 0, passes the password as given rather than as a hash.
            Connection_SetCredential(this._connHandle, user, password, 0);

            // The secure channel must be enabled before Connection_Connect, because all settings
            // are applied to the handle ahead of the connect call.
            if (secureChannel)
                Connection_EnableSecureChannel(this._connHandle);
            
            bool connected = (Connection_Connect(this._connHandle) != 0);

            if (connected) // No errors
            {
                // Makes this connection the target of the toolkit's global functions, such as
                // AL.AckAlarms. With several instances, the last successful Connect or Activate
                // wins.
                Connection_SetCurrent(this._connHandle);

                this._error = 0;
                return 0;
            }
            else
            {
                // The error has to be read before Connection_Delete, because the delete releases
                // the handle it is read from.
                Connection_GetLastError(this._connHandle, out this._error, out this._error_type);
                Connection_Delete(ref this._connHandle);

                // The native code is unsigned. Any value above int.MaxValue, such as 0x80000000,
                // would overflow Convert.ToInt32, so -1 is returned instead. The full value is
                // still available from GetLastError.
                if (this._error > int.MaxValue)
                    return -1;

                return System.Convert.ToInt32(this._error);
            }
        }

        /// <summary>
        /// Disconnects from remote application
        /// </summary>
        [ComVisible(false)]
        public void Disconnect()
        {
            // Safe to call repeatedly; after the first delete the handle is zero and this does
            // nothing.
            if (this._connHandle != IntPtr.Zero)
            {
                Connection_Delete(ref this._connHandle);
            }
        }


        /// <summary>
        /// Verifies if the toolkit is connected to a remote application
        /// </summary>
        [ComVisible(true)]
        public bool IsConnected
        {
            get
            {
                if (this._connHandle != IntPtr.Zero)
                {
                    // Reading this property has side effects: it overwrites _error and
                    // _error_type, and on any nonzero error it disconnects. An error recorded by a
                    // failed Connect is replaced only while a handle exists.
                    Connection_GetLastError(this._connHandle, out this._error, out this._error_type);

                    if (this._error != 0)
                    {
                        this.Disconnect();
                        return false;
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the last error occured in the toolkit.
        /// </summary>
        /// <param name="error">The address of a variable that will 
        /// receive the error code</param>
        /// <param name="error_type">The address of a variable that will 
        /// receive the error type <seealso cref="ErrorType"/></param>        
        [ComVisible(true)]
        public void GetLastError(out uint error, out ErrorType error_type)
        {
            error       = this._error;
            error_type  = (ErrorType) this._error_type;
        }

        /// <summary>
        /// Gets a variable wrapper that can be used for reading and writing
        /// variables
        /// </summary>
        /// <param name="tagName">The variable tag name without Task path (e.g. VAR1)</param>
        /// <returns>An instance of a variable wrapper</returns>
        [ComVisible(false)]
        public StudioVariable CreateVariable(string tagName)
        {
            // The connection check also drops a handle that has a pending error, so the variable
            // is never created on a connection already known to be broken.
            if (!this.IsConnected) 
                throw new InvalidOperationException();

            return new StudioVariable(this, tagName);
        }
        
        /// <summary>
        /// Ack alarms in Studio 
        /// </summary>
        /// <param name="tag">List of tags to be acknowledged separated by ';'.
        /// Set it to empty string to ack all unacknowledged alarms</param>
        /// <param name="types">List of alarm types delimited by ; to be Ack
        /// (e.g. "High;Low"). Set it to empty string to ack all types</param>
        /// <param name="comment">The comment being attached to the acknowledgement 
        /// events. Usually it carries the name of the function which causes the ACK</param>
        /// <param name="user">This string must be set to the user name who acknowledged the 
        /// alarms. It's saved to the ALACKIV file. Pass empty string to indentify acknowledgement in with "Application"</param>
        /// <param name="station">This string must be set to the station number which acknowledged the 
        /// alarms. It's saved to the ALACKIV file. Pass empty string to indentify acknowledgement in with "Local"</param>
        /// <returns>Combination of flags (-1 : no events were processed; 0 : unknown; 1 : success, 2 : no user events were found - only formal aknowledgements </returns>
        public int AckAlarms(string tag, string types, string comment, string user, string station)
        {
            // Returns 0, documented as "unknown", rather than throwing when not connected.
            if (!this.IsConnected)
                return 0;

            // AL acts on whichever connection was last made current, which may not be this
            // instance's.
            return AL.AckAlarms(tag, types, comment, user, station);
        }

        /// <summary>
        /// Gets Alarm information that will be dispatched by the ALARM event.
        /// THIS FUNCTION MUST BE CALLED WITHIN THE ALARM EVENT HANDLER
        /// </summary>
        /// <param name="procName">Procedure name to monitor or empty string to monitor all procedures</param>
        /// <param name="alm">Alarm informatiom</param>
        /// <returns>Same values as ALGetLastAlarm</returns>
        public int CheckAlarm(string procName, out StudioToolkitWrapper.AlarmItem alm)
        {
            // Note: this function SHOULD NOT HAVE the ComVisible attribute because
            // of the C++ dependency
            alm = null;
            return 0;
        }

        public IntPtr Handle
        {
            // Raw native handle; it becomes IntPtr.Zero after Disconnect or a failed Connect.
            get { return this._connHandle; }
        }

        /// <summary>
        /// Activates all functions in the interface to target this conection
        /// </summary>
        public void Activate()
        {
            // With no open connection this passes IntPtr.Zero to the native call.
            Connection_SetCurrent(this._connHandle);
        }

        /// <summary>
        /// Gets the Screenview control schema
        /// </summary>
        /// <returns>The schema</returns>
        public static string GetScreenSchema()
        {
            return Resource1.screen;
        }


        /// <summary>
        /// Releases the connection and the toolkit
        /// </summary>
        [ComVisible(true)]
        public void Dispose()
        {
            try
            {
                System.Threading.Monitor.Enter(StudioToolkit._monitorObj);

                // The connection is released before the count drops, so its handle is deleted
                // while the toolkit is still initialized.
                this.Disconnect();

                if (this._disposed)
                    return;

                this._disposed = true;
                StudioToolkit._refCount--;

                // The last live instance tears down the native toolkit. A later constructor will
                // initialize it again.
                if (0 == StudioToolkit._refCount)
                    Cleanup();
            }
            finally
            {
                System.Threading.Monitor.Exit(StudioToolkit._monitorObj);
            }
        }
    }
}
