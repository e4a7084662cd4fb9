using System;
using System.Collections;
using System.Collections.Generic;

namespace ElleLix
{
    /// <summary>
    /// This class represents the @iHistOPC.aahStatus data type.
    /// This represents error information and provides validation and transaction information.
    /// </summary>
    public partial class HistorianAccessError : IEnumerable
    {
        /// <summary>
        /// Specifies the error types.
        /// </summary>
        public enum ErrorTypeValue
        {
            /// <summary>
            /// The members carry explicit numbers, so reordering them keeps each value, but
            /// renumbering one changes what a stored or cast integer means.
            /// </summary>
            CustomError = 4,
            ComError = 3,
            CrtError = 2,
            LastError = 1,
            NoError = 0
        };

        /// <summary>
        /// Lists the possible error codes that may be returned by aahClientManaged methods.
        /// </summary>
        public enum ErrorValue
        {
            /// <summary>
            /// Codes are fixed integers, not positions. Some numbers have no member (199, 200, 208,
            /// 209), and casting one of those gives an unnamed value that ToString prints as the
            /// bare number.
            /// </summary>
            InvalidAlarmEventSeverityRange = 217,
            AlarmEventPropertyNameIsAReservedName = 216,
            AlarmEventPropertyHasInvalidSpecialChar = 215,
            AlarmEventPropertyHasNonPrintableChar = 214,
            BadPropertiesOutOfRange = 213,
            InvalidAlarmEventPropertyLength = 212,
            InvalidGUIDValue = 211,
            InvalidAlarmEventPriorityRange = 210,
            ServerStopped = 207,
            FailedToSetParameter = 206,
            FailedToGetParameter = 205,
            ServerBusy = 204,
            InvalidDataValueCount = 203,
            ZeroTagKeyCannotBeProcessed = 202,
            MessageOnAndMessageoffAreEqual = 201,
            ConnectionAlreadyExists = 198,
            InvalidQueryType = 197,
            ElleLixUserNotFound = 196,
            InvalidTimeZone = 195,
            InvalidMessage = 194,
            InvalidServerName = 193,
            InvalidServerNameLength = 192,
            InvalidEngineeringUnitNameLength = 191,
            InvalidPasswordLength = 190,
            InvalidUserNameLength = 189,
            InvalidMessageLength = 188,
            InvalidTagDescriptionLength = 187,
            InvalidTagnameLength = 186,
            ValueOutsideRange = 185,
            FailedToAddTagsToStandbyStoreForward = 184,
            FailedToSynchronizeHistoryBlocks = 183,
            InvalidConnectionType = 182,
            FailedToOpenRegistryKey = 181,
            InvalidStoreForwardPathRegistrySetting = 180,
            CannotChangeConnectionParameters = 179,
            CannotDeleteTag = 178,
            StoreForwardNotEnabled = 177,
            BufferFull = 176,
            NoPointStreams = 175,
            CredentialMismatch = 174,
            TcpPortMismatch = 173,
            NotInRequestedGroup = 172,
            AuthenticationFailed = 171,
            TagNotActive = 170,
            OperationNotAllowedInReadOnlyMode = 169,
            TagNotAddedToServer = 168,
            NotManualTag = 167,
            ContextChanged = 166,
            OperationTimedOut = 165,
            CommunicationError = 164,
            FailedToGetConnection = 163,
            ConversionFailed = 162,
            InvalidBufferType = 161,
            InvalidBatchId = 160,
            ResultPending = 159,
            InvalidTagname = 158,
            CommitRequired = 157,
            CommitInProgress = 156,
            ConfigInProgress = 155,
            BlockInProgress = 154,
            FolderUnavailable = 153,
            NotLicensedForReplication = 152,
            StorageNodeLocked = 151,
            CommunicationBusy = 150,
            StorageNotAllowed = 149,
            NoValueInTransaction = 148,
            IncorrectOrderInSinglePointUpdate = 147,
            InsufficientValuesInTransaction = 146,
            FailedToConvertData = 145,
            ServerUnavailable = 144,
            OperationNotSupported = 143,
            TagNotRegistered = 142,
            FailedToAddValue = 141,
            InvalidTagType = 140,
            InsufficientSpace = 139,
            FailedToWriteLockStoreForwardFile = 138,
            StoreForwardPathExists = 137,
            StorageNotEnabled = 136,
            FailedToDisconnectServer = 135,
            StorageNodeNotFound = 134,
            FailedToInitialize = 133,
            OperationNotEnabled = 132,
            FailedToGetFromServer = 131,
            TagInfoNotFound = 130,
            TagNotFoundInCache = 129,
            RetrievalConnectionNotFound = 128,
            TagNotFound = 127,
            InvalidDataFilter = 126,
            InvalidRetrievalMode = 125,
            HistoryBlockSnapshotMergeFailed = 124,
            HistoryBlockSnapshotMergeNotNeeded = 123,
            HistoryBlockSnapshotMergeInProgress = 122,
            DuplicateTagId = 121,
            UnknownTagId = 120,
            UnsupportedDataType = 119,
            IndexingNotEnabled = 118,
            SubscriptionLimitReached = 117,
            InvalidSubscriberId = 116,
            SequenceViolationInTransactionLog = 115,
            EmptyLogRecord = 114,
            LogRecordNotFound = 113,
            InvalidModificationType = 112,
            UninitializedBlockCache = 111,
            FailedToReallocateExternalBuffer = 110,
            InvalidItemCount = 109,
            HistoryBlockMovedByDiskManagement = 108,
            UnexpectedEndOfStream = 107,
            FailedToRequestHistoryPatching = 106,
            HistoryBlockGapInTimeRange = 105,
            LastHistoryBlockOutsideOfTimeRange = 104,
            FirstHistoryBlockOutsideOfTimeRange = 103,
            NoHistoryBlocksInTimeRange = 102,
            FailedToWriteFileBlockBeyondFileSize = 101,
            FailedToReadFileBlockBeyondFileSize = 100,
            MinThresholdReached = 99,
            FailedToReserveHistoryTimeRange = 98,
            FailedToCreateTags = 97,
            CorruptedTransactionLog = 96,
            EmptyNextTagVtqBlockExpected = 95,
            NextTagVtqBlockExpected = 94,
            CorruptedHeader = 93,
            UnexpectedVtqPosition = 92,
            UninitializedVtqPosition = 91,
            FailedToInitializeReWriter = 90,
            FailedToCreateReWriter = 89,
            FailedToClearTransactionLog = 88,
            FailedToWriteTransactionLog = 87,
            UnknownStandardException = 86,
            UnknownException = 85,
            IncompleteUpdate = 84,
            FailedToSeekInFile = 83,
            PreemptedTransaction = 82,
            BlockedByDiskManagement = 81,
            FailedTransaction = 80,
            InvalidSerializationFormat = 79,
            SnapshotTooSmall = 78,
            SnapshotIncomplete = 77,
            Timeout = 76,
            ClientQueryIdMismatch = 75,
            TypeMismatch = 74,
            InvalidPacketVersion = 73,
            InvalidPacketId = 72,
            InvalidTimeRange = 71,
            TooManyClients = 70,
            NotStarted = 69,
            InvalidItemSize = 68,
            TimeInTheFuture = 67,
            TimeTooCloseToCurrentTime = 66,
            TimeTooOld = 65,
            SnapshotNotFound = 64,
            HistoryBlockNotFound = 63,
            EndOfFile = 62,
            Win32Exception = 61,
            FailedToRemoveClient = 60,
            FailedToAddClient = 59,
            NotInitialized = 58,
            InvalidPacketSize = 57,
            UnknownPacketVersion = 56,
            UnknownPacketType = 55,
            UnknownCommandVersion = 54,
            UnknownCommand = 53,
            UnknownClientVersion = 52,
            UnknownClient = 51,
            InvalidHeader = 50,
            InvalidResponse = 49,
            NoReply = 48,
            FailedToCreateSession = 47,
            FailedToConnect = 46,
            FailedToDeleteBuiltInType = 45,
            LockedItem = 44,
            InvalidFilePath = 43,
            NotApplicable = 42,
            NotFound = 41,
            AlreadyInitialized = 40,
            NoIndex = 39,
            Database = 38,
            InvalidTagLookupNodeVersion = 37,
            OutOfMemory = 36,
            InvalidItemVersion = 35,
            InvalidItemId = 34,
            InvalidSnapshotSignature = 33,
            InvalidBlockSize = 32,
            BufferTooSmall = 31,
            NoMoreData = 30,
            Stopping = 29,
            InvalidArgument = 28,
            HeapOverflow = 27,
            SnapshotTooBig = 26,
            FileCorrupted = 25,
            FileTooBig = 24,
            FileTooSmall = 23,
            InvalidSnapshotFormat = 22,
            ValidationFailed = 21,
            NotReady = 20,
            InvalidFileVersion = 19,
            InvalidFileId = 18,
            InvalidQueryId = 17,
            FailedToLocateData = 16,
            InvalidVtqPosition = 15,
            InvalidModificationOrder = 14,
            InvalidModificationFlags = 13,
            NotOrderedByTime = 12,
            InvalidTransactionId = 11,
            InvalidTagVtqBlockFormat = 10,
            NoData = 9,
            WriteToReadOnlyFile = 8,
            CacheOverflow = 7,
            NullPointerArgument = 6,
            InvalidFileHandle = 5,
            WriteSizeMismatch = 4,
            ReadSizeMismatch = 3,
            NotImplemented = 2,
            Failure = 1,
            Success = 0
        };

        //region Member Variables

        private string serverName;
        /// <summary>
        /// Code and type are held apart, so a status can pair any code with any type. Only a change
        /// of code rebuilds the description.
        /// </summary>
        private ErrorValue _errorCode;
        private ErrorTypeValue _errorType;
        private string _errorDescription;

        // If any partner nodes returned a failure, then the information is stored in this list.  Length of the list is
        // equal to the number of partners that returned an error.
        private List<HistorianAccessError> statusObjects;

        //region Properties

        /// <summary>
        /// Specifies the server name; this is used for drill down failures.
        /// </summary>
        public string ServerName
        {
            // Read-only from outside. The two-argument constructor leaves this null, the default
            // constructor sets it to "", and SetServerName changes it later.
            get { return serverName; }
        }

        /// <summary>
        /// Specifies the error type.
        /// </summary>
        public ErrorTypeValue ErrorType

        {
            // Setting the type does not touch the description, so ErrorDescription keeps
            // reflecting the code as it was last set.
            get { return _errorType; }
            set
            {
                _errorType = value;
            }
        }

        /// <summary>
        /// Specifies the error value. 
        /// This will have one of the values given in the <see cref="ErrorValue"/> enumeration.
        /// </summary>
        public ErrorValue ErrorCode
        {
            get { return _errorCode; }
            set
            {
                _errorCode = value;
                // Every code change rebuilds the description, which keeps ErrorDescription in step
                // with ErrorCode.
                SetCustomErrorDescription();
            }
        }

        /// <summary>
        /// Provides a description of the error code.
        /// </summary>
        public string ErrorDescription
        {
            get { return _errorDescription; }

        }


        //region Public Methods

        /// <summary>
        /// Returns the number of the child objects that represents the drill down status failures.
        /// </summary>
        public int Length
        {
            get
            {
                // Zero when no partner reported a failure. Every constructor creates the list, so
                // this does not start out null.
                return statusObjects.Count;
            }

        }

        /// <summary>
        /// Returns the child object specific to the index value. It also represents the drill down failures.
        /// </summary>
        /// <param name="index">Index value of the child object.</param>
        /// <returns>An @iHistOPC.aahStatus object.</returns>
        public HistorianAccessError this[int index]
        {
            get
            {
                // Indexes the partner failures only, not this status itself. An index outside 0 to
                // Length-1 throws ArgumentOutOfRangeException from List.
                return statusObjects[index];
            }
        }

        /// <summary>
        /// This overloaded constructor is to be used when (at least one partner node is invloved) and there
        /// is at least one error associated with that partner.
        /// </summary>
        /// <param name="server">Specifies the server name for which the this status was created; this can be a standalone or a partner.</param>
        /// <param name="type">Specifies the error type.</param>
        /// <param name="value">Specifies the error value.</param>
        public HistorianAccessError(string server, ErrorTypeValue type, ErrorValue value)
        {
            // The child list starts empty. Partner failures are attached afterwards through
            // AddPartnerErrorStatus.
            serverName = server;
            _errorCode = value;
            _errorType = type;
            // create the localized error string
            SetCustomErrorDescription();

            // Created here so Length, the indexer and enumeration work before any partner failure
            // is added.
            statusObjects = new List<HistorianAccessError>();
        }

        /// <summary>
        /// This overloaded constructor is to be used when in a standalone scenario and we are creating an aahStatus
        /// object with a valid error. In that case we don't need a serverName parameter.
        /// </summary>
        /// <param name="type">Specifies the error type.</param>
        /// <param name="value">Specifies the error value.</param>
        public HistorianAccessError(ErrorTypeValue type, ErrorValue value)
        {
            // No server name is set, so ServerName returns null rather than an empty string until
            // SetServerName is called.
            _errorCode = value;
            _errorType = type;
            // create the localized error string
            SetCustomErrorDescription();

            statusObjects = new List<HistorianAccessError>();
        }

        /// <summary>
        /// This is the default constructor of the aahStatus object. The C# interop requires that all objects
        /// being passed back and forth have a publicly available default constructor.
        /// </summary>
        public HistorianAccessError()
        {
            // The defaults describe a success: empty server name, code Success and type NoError. A
            // status built this way has no children.
            serverName = "";
            _errorCode = ErrorValue.Success;
            // create the localized error string
            SetCustomErrorDescription();

            _errorType = ErrorTypeValue.NoError;
            // create the localized error string
            SetCustomErrorDescription();
            statusObjects = new List<HistorianAccessError>();
        }

        //region IEnumerable

#pragma warning disable 0419
        /// <summary>
        /// Returns an IEnumerator object that represents the drill down errors for this error object.
        /// This method is called implicitly by the framework while iterating through this error object.
        /// </summary>
        public virtual IEnumerator GetEnumerator()
        {
            if (statusObjects != null)
            {
                // Enumeration visits the partner failures, not this status. Adding partners while
                // a foreach is running makes the List enumerator throw InvalidOperationException.
                return this.statusObjects.GetEnumerator();
            }
            return null;
        }
#pragma warning restore 0419

        /// <summary>
        /// Populates the child objects for this status object with the given list of status.
        /// </summary>
        /// <param name="listOfStatus">List of error objects that needs to be added.</param>
        internal void AddPartnerErrorStatus(List<HistorianAccessError> listOfStatus)
        {
            // Appends to what is already there rather than replacing it. Calling this twice with
            // the same list stores each entry twice.
            if (statusObjects == null)
                statusObjects = new List<HistorianAccessError>();

            // The same objects are stored, not copies, so later changes to them show through this
            // status. A null list makes AddRange throw ArgumentNullException.
            statusObjects.AddRange(listOfStatus);
        }

        /// <summary>
        /// Lets internal code tag a status with its server after construction. The value is stored
        /// as given, including null or empty.
        /// </summary>
        internal void SetServerName(string server)
        {
            serverName = server;
        }
    }
}
