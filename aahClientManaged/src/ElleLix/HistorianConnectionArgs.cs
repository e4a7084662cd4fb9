namespace ElleLix
{
    /// <summary>
    /// This class represents the @iHistOPC.aahReaderCredentials data type which is used when 
    /// logging in using @aahClientManaged.
    /// @aahClientManaged communicates with the Enhanced Historian Server either in read-only or 
    /// read-write modes.
    /// <para>
    /// There are several parameters that must be specified when connecting to the Enhanced
    /// Historian Server.  Most of these parameters are useful for security and performance 
    /// purposes.
    /// </para>
    /// </summary>
    public class HistorianConnectionArgs
    {

        //region Member Variables
        private ushort tcpPort;
        /// <summary>
        /// The setters store every value as given; nothing in this class checks ranges, nulls or
        /// empty strings.
        /// </summary>
        private string serverName;
        private bool useElleLixUser;
        private string userName;
        private string password;
        private bool readOnly;
        private uint bandwidthLimit;
        private bool compression;
        /// <summary>
        /// Milliseconds, so 5000 means a five-second limit per exchange. Data retrieval requests
        /// are not covered by it.
        /// </summary>
        private uint packetTimeout;
        private string storeForwardPath;
        private uint storeForwardFreeDiskSpace;
        private uint minStoreForwardDuration;
        /// <summary>
        /// Megabytes. Being a ushort, it cannot exceed 65535 MB.
        /// </summary>
        private ushort bufferMemory;
        private HistorianConnectionType connectionType;
        private HistorianSecurityInfo securityInfo;

        public HistorianConnectionArgs Copy()
        {
            // Shallow copy. Strings are immutable, so changing one on the copy does not affect the
            // original. A reference-typed member such as SecurityInfo would be shared rather than
            // duplicated.
            return (HistorianConnectionArgs)MemberwiseClone();
        }

        //region Properties

        /// <summary>
        /// The type of historian connection.  This parameter determines whether 
        /// aahClientManaged connects in raw mode or through the managed server 
        /// running in AF.
        /// </summary>
        public HistorianConnectionType ConnectionType
        {
            get { return connectionType; }
            set { connectionType = value; }
        }

        /// <summary>
        /// This specifies the network port of the enhanced historian.
        /// </summary>
        public ushort TcpPort
        {
            get { return tcpPort; }
            set { tcpPort = value; }
        }

        /// <summary>
        /// This specifies the network address of the enhanced historian.
        /// </summary>
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }

        /// <summary>
        /// This specifies whether the user does not have an Active Directory account.
        /// Set this parameter to true if the user does not have an Active Directory 
        /// account.  Otherwise, set it to false.
        /// </summary>
        public bool UseElleLixUser
        {
            get { return useElleLixUser; }
            set { useElleLixUser = value; }
        }

        /// <summary>
        /// This specifies the Windows domain user name.
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// This specifies the Windows domain password.
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// This specifies whether the user is authorized to write data to the enhanced historian.
        /// Set this value to 'false' to allow read-write access; otherwise, set it to 'true' to
        /// allow read-only access.
        /// <para>
        /// An aaSDK client must be read-only when retrieving data.  
        /// </para>
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// This specifies the total network bandwidth that the aaSDK client cannot exceed.
        /// The value is specified in Kbps (kilobits per second).  
        /// <para>
        /// The throttling
        /// resolution is 100 Kbps, so setting an incremental value of less than will
        /// have no effect.  When the limit is reached, transfers are delayed accordingly.
        /// </para>
        /// <para>
        /// Setting this value to '0' specifies that no limit is set.
        /// </para>
        /// <para>
        /// The throttling will be enforced by the SendData() function.
        /// </para>
        /// </summary>
        public uint BandwidthLimit
        {
            // Kbps, so 1000 asks for roughly 1 Mbps; zero means no limit.
            get { return bandwidthLimit; }
            set { bandwidthLimit = value; }
        }

        /// <summary>
        /// This specifies whether packet compression is set.
        /// </summary>
        /// <para>
        /// If true - data compression is enabled.
        /// if false - data compression is disabled.
        /// </para>
        public bool Compression
        {
            get { return compression; }
            set { compression = value; }
        }

        /// <summary>
        /// This specifies the time in milliseconds before 
        /// aahClientManaged will timeout when communicating with 
        /// the Enhanced Historian Server (excluding data 
        /// retrieval requests).
        /// </summary>
        public uint PacketTimeout
        {
            get { return packetTimeout; }
            set { packetTimeout = value; }
        }

        /// <summary>
        /// This specifies the path to the store forward path.
        /// If an empty string is specified, store forward is
        /// disabled.
        /// </summary>
        public string StoreForwardPath
        {
            // An empty string turns store-and-forward off, which is the constructor's default.
            get { return storeForwardPath; }
            set { storeForwardPath = value; }
        }

        /// <summary>
        /// This specifies the amount of free store forward disk space
        /// in MB.  This can be used to introduce a delay while starting
        /// store forward during an outage if managing disk space is
        /// required.
        /// <para>
        /// Setting this parameter to '0' (zero) disables this feature.
        /// </para>
        /// </summary>
        public uint StoreForwardFreeDiskSpace
        {
            get { return storeForwardFreeDiskSpace; }
            // Megabytes; zero turns the free-space check off.
            set { storeForwardFreeDiskSpace = value; }
        }

        /// <summary>
        /// This specifies the minimum store forward duration in seconds.
        /// This gives the historian client the store forward requests during 
        /// short network outages.
        /// <para>
        /// Setting this parameter to '0' (zero) disables this feature.
        /// </para>
        /// </summary>
        public uint MinStoreForwardDuration
        {
            get { return minStoreForwardDuration; }
            // Seconds; zero turns the feature off.
            set { minStoreForwardDuration = value; }
        }

        /// <summary>
        /// This specifies the amount of buffer memory to use in MB 
        /// when retrieving (acquiring) data.  Specifying larger amount
        /// of buffer can improve the performance when retrieving large
        /// amount of data.
        /// </summary>
        public ushort BufferMemory
        {
            get { return bufferMemory; }
            set { bufferMemory = value; }
        }

        /// <summary>
        /// This is described in the aahSecurityInfo.h header file and contains options and settings related
        /// to user authentitcation on the EH server.
        /// </summary>
        public HistorianSecurityInfo SecurityInfo
        {
            get { return securityInfo; }
            set { securityInfo = value; }
        }        

        public HistorianConnectionArgs()
        {
            // Port, server name, timeout, free disk space, store-and-forward duration and buffer
            // memory all come from aahDefault, so changing a default there changes every new
            // instance.
            tcpPort = aahDefault.Port;
            serverName = aahDefault.ServerName;
            useElleLixUser = false;
            // Credentials start as empty strings rather than null.
            userName = string.Empty;
            password = string.Empty;
            // New connections are read-only until a caller clears this, so writing requires an
            // explicit opt-in.
            readOnly = true;
            // Zero means no bandwidth limit.
            bandwidthLimit = 0;
            compression = false;
            packetTimeout = aahDefault.PacketTimeout;
            // Store-and-forward is off by default because the path is empty.
            storeForwardPath = string.Empty;
            storeForwardFreeDiskSpace = aahDefault.StoreForwardFreeDiskSpace;
            minStoreForwardDuration = aahDefault.MinStoreForwardDuration;
            bufferMemory = aahDefault.BufferMemory;
            // Security info is not set here and keeps its type's default value.
            connectionType = HistorianConnectionType.Default;
        }
    }
}
