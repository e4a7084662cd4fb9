using System.Diagnostics.CodeAnalysis;

namespace ElleLix.CloudHistorian.Contract
{
   /// <summary>
   /// Error codes returned by the Storage service
   /// </summary>
   public enum ErrorCode
   {
      /// <summary>
      /// Success
      /// </summary>
      Success,


      #region Storage engine error codes
      /// <summary>
      /// Error code 1--General exception
      /// </summary>
      Failure,

      /// <summary>
      /// Error code 2--Not implemented
      /// </summary>
      NotImplemented,

      /// <summary>
      /// Error code 3--Read size mismatch
      /// </summary>
      ReadSizeMismatch,

      /// <summary>
      /// Error code 4--Write size mismatch
      /// </summary>
      WriteSizeMismatch,

      /// <summary>
      /// Error code 5--Invalid file handle
      /// </summary>
      InvalidFileHandle,

      /// <summary>
      /// Error code 6--Null pointer argument
      /// </summary>
      NullPointerArgument,

      /// <summary>
      /// Error code 7--Cache overflow
      /// </summary>
      CacheOverflow,

      /// <summary>
      /// Error code 8--Write to Read-Only file
      /// </summary>
      WriteToReadOnlyFile,

      /// <summary>
      /// Error code 9--No data in memory mapping
      /// </summary>
      NoData,

      /// <summary>
      /// Error code 10--Invalid Tag VTQ block format
      /// </summary>
      InvalidTagVtqBlockFormat,

      /// <summary>
      /// Error code 11--Invalid transaction Id
      /// </summary>
      InvalidTransactionId,

      /// <summary>
      /// Error code 12--Not ordered by time
      /// </summary>
      NotOrderedByTime,

      /// <summary>
      /// Error code 13--Invalid modification flags
      /// </summary>
      [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
      InvalidModificationFlags,

      /// <summary>
      /// Error code 14--Invalid modification order
      /// </summary>
      InvalidModificationOrder,

      /// <summary>
      /// Error code 15--Invalid VTQ position
      /// </summary>
      InvalidVtqPosition,

      /// <summary>
      /// Error code 16--Failed to locate tag/time
      /// </summary>
      FailedToLocateData,

      /// <summary>
      /// Error code 17--Invalid query Id
      /// </summary>
      InvalidQueryId,

      /// <summary>
      /// Error code 18--File Id mismatch
      /// </summary>
      InvalidFileId,

      /// <summary>
      /// Error code 19--File version mismatch
      /// </summary>
      InvalidFileVersion,

      /// <summary>
      /// Error code 20--History was not ready when search was performed
      /// </summary>
      NotReady,

      /// <summary>
      /// Error code 21--Validation failed
      /// </summary>
      ValidationFailed,

      /// <summary>
      /// Error code 22--Invalid shapshot format
      /// </summary>
      InvalidSnapshotFormat,

      /// <summary>
      /// Error code 23--File too small
      /// </summary>
      FileTooSmall,

      /// <summary>
      /// Error code 24--File too big
      /// </summary>
      FileTooBig,


      /// <summary>
      /// Error code 25--File corrupted
      /// </summary>
      FileCorrupted,


      /// <summary>
      /// Error code 26--Snapshot too big
      /// </summary>
      SnapshotTooBig,

      /// <summary>
      /// Error code 27--Heap overflow
      /// </summary>
      HeapOverflow,

      /// <summary>
      /// Error code 28--Invalid argument
      /// </summary>
      InvalidArgument,

      /// <summary>
      /// Error code 29--Currently stopping
      /// </summary>
      Stopping,

      /// <summary>
      /// Error code 30--No more data - used for queries only
      /// </summary>
      NoMoreData,

      /// <summary>
      /// Error code 31--Buffer is too small for the request
      /// </summary>
      BufferTooSmall,

      /// <summary>
      /// Error code 32--Invalid block size
      /// </summary>
      InvalidBlockSize,

      /// <summary>
      /// Error code 33--Invalid snapshot signature
      /// </summary>
      InvalidSnapshotSignature,

      /// <summary>
      /// Error code 34--Invalid item Id
      /// </summary>
      InvalidItemId,

      /// <summary>
      /// Error code 35--Invalid item version
      /// </summary>
      InvalidItemVersion,

      /// <summary>
      /// Error code 36--Out of memory
      /// </summary>
      OutOfMemory,

      /// <summary>
      /// Error code 37--Invalid tag look-up node version
      /// </summary>
      InvalidTagLookupNodeVersion,

      /// <summary>
      /// Error code 38--Database operation failed
      /// </summary>
      Database,

      /// <summary>
      /// Error code 39--No index for this tag
      /// </summary>
      NoIndex,

      /// <summary>
      /// Error code 40--Already initialized
      /// </summary>
      AlreadyInitialized,

      /// <summary>
      /// Error code 41--Item not found: history block, tag, table, etc.
      /// </summary>
      NotFound,

      /// <summary>
      /// Error code 42--Not applicable: knob, switch, etc.
      /// </summary>
      NotApplicable,

      /// <summary>
      /// Error code 43--Invalid file path
      /// </summary>
      InvalidFilePath,

      /// <summary>
      /// Error code 44--Locked Item 
      /// </summary>
      LockedItem,

      /// <summary>
      /// Error code 45--Failed To Delete Built-in type
      /// </summary>
      FailedToDeleteBuiltInType,

      /// <summary>
      /// Error code 46--Failed to connect
      /// </summary>
      FailedToConnect,

      /// <summary>
      /// Error code 47--Failed to create session in request pipeline
      /// </summary>
      FailedToCreateSession,

      /// <summary>
      /// Error code 48--No reply from the server
      /// </summary>
      NoReply,

      /// <summary>
      /// Error code 49--Invalid response from the server
      /// </summary>
      InvalidResponse,

      /// <summary>
      /// Error code 50--Invalid packet header
      /// </summary>
      InvalidHeader,

      /// <summary>
      /// Error code 51--Unknown client
      /// </summary>
      UnknownClient,

      /// <summary>
      /// Error code 52--Unknown client version
      /// </summary>
      UnknownClientVersion,

      /// <summary>
      /// Error code 53--Unknown command
      /// </summary>
      UnknownCommand,

      /// <summary>
      /// Error code 54--Unknown command version
      /// </summary>
      UnknownCommandVersion,

      /// <summary>
      /// Error code 55--Unknown packet type
      /// </summary>
      UnknownPacketType,

      /// <summary>
      /// Error code 56--Unknown packet version
      /// </summary>
      UnknownPacketVersion,

      /// <summary>
      /// Error code 57--Invalid packet size
      /// </summary>
      InvalidPacketSize,

      /// <summary>
      /// Error code 58--Not initialized
      /// </summary>
      NotInitialized,

      /// <summary>
      /// Error code 59--Failed to add clients
      /// </summary>
      FailedToAddClient,

      /// <summary>
      /// Error code 60--Failed to remove clients
      /// </summary>
      FailedToRemoveClient,

      /// <summary>
      /// Error code 61--Win32 exception
      /// </summary>
      Win32Exception,

      /// <summary>
      /// Error code 62--End of file
      /// </summary>
      EndOfFile,
      #endregion

      /// <summary>
      /// Error code 63--History block not found
      /// </summary>
      HistoryBlockNotFound,

      /// <summary>
      /// Error code 64--Snapshot not found
      /// </summary>
      SnapshotNotFound,

      /// <summary>
      /// Error code 65--Time is too old
      /// </summary>
      TimeTooOld,

      /// <summary>
      /// Error code 66--Time is too close to current time
      /// </summary>
      TimeTooCloseToCurrentTime,

      /// <summary>
      /// Error code 67--Time is in the future
      /// </summary>
      TimeInTheFuture,

      /// <summary>
      /// Error code 68--Invalid item size
      /// </summary>
      InvalidItemSize,

      /// <summary>
      /// Error code 69--Not started
      /// </summary>
      NotStarted,

      /// <summary>
      /// Error code 70--Too many clients
      /// </summary>
      TooManyClients,

      /// <summary>
      /// Error code 71--Invalid time range
      /// </summary>
      InvalidTimeRange,

      /// <summary>
      /// Error code 72--Invalid packet Id
      /// </summary>
      InvalidPacketId,

      /// <summary>
      /// Error code 73--Invalid packet version
      /// </summary>
      InvalidPacketVersion,

      /// <summary>
      /// Error code 74--Data types mismatch
      /// </summary>
      TypeMismatch,

      /// <summary>
      /// Error code 75--Query Id mismatch for protocol client version above 1
      /// </summary>
      ClientQueryIdMismatch,

      /// <summary>
      /// Error code 76--Timeout
      /// </summary>
      Timeout,

      /// <summary>
      /// Error code 77--Snapshot is incomplete
      /// </summary>
      SnapshotIncomplete,

      /// <summary>
      /// Error code 78--Snapshot is too small
      /// </summary>
      SnapshotTooSmall,

      /// <summary>
      /// Error code 79--Serialization format is invalid/unrecognized
      /// </summary>
      InvalidSerializationFormat,

      /// <summary>
      /// Error code 80--Transaction failed
      /// </summary>
      FailedTransaction,

      /// <summary>
      /// Error code 81--Operation blocked by disk manager
      /// </summary>
      BlockedByDiskManagement,

      /// <summary>
      /// Error code 82--Transaction preempted by disk manager or life cycle manager
      /// </summary>
      PreemptedTransaction,

      /// <summary>
      /// Error code 83--Failed to seek in file
      /// </summary>
      FailedToSeekInFile,

      /// <summary>
      /// Error code 84--Server did not receive all of the tags
      /// </summary>
      IncompleteUpdate,

      /// <summary>
      /// Error code 85--Unknown exception
      /// </summary>
      UnknownException,

      /// <summary>
      /// Error code 86--Standard unhandled exception
      /// </summary>
      UnknownStandardException,

      /// <summary>
      /// Error code 87--Failed to write transaction log
      /// </summary>
      FailedToWriteTransactionLog,

      /// <summary>
      /// Error code 88--Failed to clear transaction log
      /// </summary>
      FailedToClearTransactionLog,

      /// <summary>
      /// Error code 89--Failed to create watcher in re-writer
      /// </summary>
      [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ReWriter")]
      FailedToCreateReWriter,

      /// <summary>
      /// Error code 90--Failed to initialize re-writer
      /// </summary>
      FailedToInitializeReWriter,

      /// <summary>
      /// Error code 91--Uninitialized VTQ position
      /// </summary>
      UninitializedVtqPosition,

      /// <summary>
      /// Error code 92--Unexpected VTQ position
      /// </summary>
      UnexpectedVtqPosition,

      /// <summary>
      /// Error code 93--Corrupted Header
      /// </summary>
      CorruptedHeader,

      /// <summary>
      /// Error code 94--Next Tag-VTQ block expected
      /// </summary>
      NextTagVtqBlockExpected,

      /// <summary>
      /// Error code 95 -- Empty next Tag-VTQ block expected
      /// </summary>
      EmptyNextTagVtqBlockExpected,

      /// <summary>
      /// Error code 96 -- Corrupted Transaction Log
      /// </summary>
      CorruptedTransactionLog,

      /// <summary>
      /// Error code 97 -- Failed to create Tags
      /// </summary>
      FailedToCreateTags,

      /// <summary>
      /// Error code 98 -- Failed to reserve history block time range
      /// </summary>
      FailedToReserveHistoryTimeRange,

      /// <summary>
      /// Error code 99 -- min threshold reached - used for iterator to cycle through the point streams.
      /// </summary>
      MinThresholdReached,


      /// <summary>
      /// Error code 100 -- Requested block read beyond file size.
      /// </summary>
      FailedToReadFileBlockBeyondFileSize,

      /// <summary>
      /// Error code 101 -- Requested block write beyond file size.
      /// </summary>
      FailedToWriteFileBlockBeyondFileSize,

      /// <summary>
      /// Error code 102 -- No history blocks overlap with requested time range.
      /// </summary>
      NoHistoryBlocksInTimeRange,

      /// <summary>
      /// Error code 103 -- First history block outside of requested time range.
      /// </summary>
      FirstHistoryBlockOutsideOfTimeRange,

      /// <summary>
      /// Error code 104 -- Last history block outside of requested time range.
      /// </summary>
      LastHistoryBlockOutsideOfTimeRange,

      /// <summary>
      /// Error code 105 -- Gap between history blocks in requested time range.
      /// </summary>
      HistoryBlockGapInTimeRange,

      /// <summary>
      /// Error code 106 -- Store&Forward request history blocks failed.
      /// </summary>
      FailedToRequestHistoryPatching,

      /// <summary>
      /// Error code 107 -- Unexpected end of a data stream.
      /// </summary>
      UnexpectedEndOfStream,

      /// <summary>
      /// Error code 108 -- The history block has been moved by the disk manager.
      /// </summary>
      HistoryBlockMovedByDiskManagement,

      /// <summary>
      /// Error code 109 -- Invalid item count.
      /// </summary>
      InvalidItemCount,

      /// <summary>
      /// Error code 110 -- reallocation of external memory buffer failed.
      /// </summary>
      FailedToReallocateExternalBuffer,

      /// <summary>
      /// Error code 111 -- block cache buffers have not been created yet.
      /// </summary>
      UninitializedBlockCache,

      /// <summary>
      /// Error code 112 -- Invalid modification type.
      /// </summary>
      InvalidModificationType,

      /// <summary>
      /// Error code 113 -- Log record not found.
      /// </summary>
      LogRecordNotFound,

      /// <summary>
      /// Error code 114 -- Empty log record.
      /// </summary>
      EmptyLogRecord,

      /// <summary>
      /// Error code 115 -- Sequence violation in transaction log segments.
      /// </summary>
      SequenceViolationInTransactionLog,

      /// <summary>
      /// Error code 116 -- Invalid subscriber Id
      /// </summary>
      InvalidSubscriberId,

      /// <summary>
      /// Error code 117 -- Subscriber Id cannot be added because number of subscribers reached max capacity defined in License
      /// </summary>
      SubscriptionLimitReached,

      /// <summary>
      /// Error code 118 -- Indexing is not enabled/licensed
      /// </summary>
      IndexingNotEnabled,

      /// <summary>
      /// Error code 119 -- Data type is not supported
      /// </summary>
      UnsupportedDataType,

      /// <summary>
      /// Error code 120 -- Unknown Tag Id
      /// </summary>
      UnknownTagId,

      /// <summary>
      /// Error code 121 -- Duplicate Tag Id
      /// </summary>
      DuplicateTagId,

      /// <summary>
      /// Error code 122 -- Tag is being merged
      /// </summary>
      HistoryBlockSnapshotMergeInProgress,

      /// <summary>
      /// Error code 123 -- Tag didn't need to be merged
      /// </summary>
      HistoryBlockSnapshotMergeNotNeeded,

      /// <summary>
      /// Error code 124 -- Tag has a merge error
      /// </summary>
      HistoryBlockSnapshotMergeFailed,

      /// <summary>
      /// Error code 125 -- Invalid Retrieval Mode
      /// </summary>
      InvalidRetrievalMode,

      /// <summary>
      /// Error code 126 -- Invalid Data Filter
      /// </summary>
      InvalidDataFilter,

      /// <summary>
      /// Error code 127 -- Tag Not Found
      /// </summary>
      TagNotFound,


      /// <summary>
      /// Error code 128 -- Retrieval connection not found.
      /// </summary>
      RetrievalConnectionNotFound,

      /// <summary>
      /// Error code 129 -- Tag not found in cache
      /// </summary>
      TagNotFoundInCache,

      /// <summary>
      /// Error code 130 -- Tag Information not found
      /// </summary>
      TagInfoNotFound,

      /// <summary>
      /// Error Code 131 -- Failed to get from server
      /// </summary>
      FailedToGetFromServer,

      /// <summary>
      /// Error Code 132 --  Operation not enabled
      /// </summary>
      OperationNotEnabled,

      /// <summary>
      /// Error Code 133 -- Failed to initialize
      /// </summary>
      FailedToInitialize,

      /// <summary>
      /// Error Code 134 -- Failed to find storage node
      /// </summary>
      StorageNodeNotFound,

      /// <summary>
      /// Error Code 135 -- Failed to disconnect from server
      /// </summary>
      FailedToDisconnectServer,

      /// <summary>
      /// Error Code 136 -- Local storage is not enabled and file store & forward path is not specified.
      /// </summary>
      StorageNotEnabled,

      /// <summary>
      /// Error Code 137 -- Registry Key for file store & forward is missing.
      /// </summary>
      StoreForwardPathExists,

      /// <summary>
      /// Error Code 138 -- The file cannot be opened for writing because it is already locked by the Historian.
      /// </summary>
      FailedToWriteLockStoreForwardFile,

      /// <summary>
      /// Error Code 139 -- Insufficient Space for local storage.
      /// </summary>
      InsufficientSpace,

      /// <summary>
      /// Error Code 140 -- Invalid Tag type
      /// </summary>
      InvalidTagType,

      /// <summary>
      /// Error Code 141 -- Failed to add value
      /// </summary>
      FailedToAddValue,

      /// <summary>
      /// Error Code 142 -- Tag not registered
      /// </summary>
      TagNotRegistered,


      /// <summary>
      /// Error Code 143 -- Operation not supported
      /// </summary>
      OperationNotSupported,

      /// <summary>
      /// Error Code 144 -- Server Unavailable
      /// </summary>
      ServerUnavailable,

      /// <summary>
      /// Error Code 145 -- Conversion failed
      /// </summary>
      FailedToConvertData,

      /// <summary>
      /// Error Code 146 -- Insufficient values in transaction
      /// </summary>
      InsufficientValuesInTransaction,

      /// <summary>
      /// Error Code 147 -- Incorrect order in single point update
      /// </summary>
      IncorrectOrderInSinglePointUpdate,

      /// <summary>
      /// Error Code 148 -- No Value in transaction
      /// </summary>
      NoValueInTransaction,

      /// <summary>
      /// Error Code 149 -- Storage not allowed
      /// </summary>
      StorageNotAllowed,

      /// <summary>
      /// Error Code 150 -- Communication port is busy
      /// </summary>
      CommunicationBusy,

      /// <summary>
      /// Error Code 151 -- Tag Lock 
      /// </summary>
      StorageNodeLocked,

      /// <summary>
      /// Error Code 152 -- Replication is not enabled
      /// </summary>
      NotLicensedForReplication,

      /// <summary>
      /// Error Code 153 -- Folder Unavailable
      /// </summary>
      FolderUnavailable,

      /// <summary>
      /// Error Code 154 -- Block in progress
      /// </summary>
      BlockInProgress,

      /// <summary>
      /// Error Code 155 -- Config In Progress
      /// </summary>
      ConfigInProgress,

      /// <summary>
      /// Error Code 156 -- Commit In Progress
      /// </summary>
      CommitInProgress,

      /// <summary>
      /// Error Code 157 -- There are too many transactions pending on the server
      /// </summary>
      CommitRequired,

      /// <summary>
      /// Error Code 158 -- Tagname does not meet the naming rule
      /// </summary>
      InvalidTagname,

      /// <summary>
      /// Error Code 159 -- Result pending
      /// </summary>
      ResultPending,

      /// <summary>
      /// Error Code 160 -- Invalid Batch Id 
      /// </summary>
      InvalidBatchId,

      /// <summary>
      /// Error Code 161 -- Invalid Buffer Type 
      /// </summary>
      InvalidBufferType,

      /// <summary>
      /// Error Code 162 -- Conversion Failed
      /// </summary>
      ConversionFailed,

      /// <summary>
      /// Error Code 163 -- Failed To Get Connection 
      /// </summary>
      FailedToGetConnection,

      /// <summary>
      /// Error Code 164--Communication Error
      /// </summary>
      CommunicationError,
      
      /// <summary>
      /// Error Code 165--Operation Timed Out
      /// </summary>
      OperationTimedOut,
      
      /// <summary>
      /// Error Code 166--Context Changed 
      /// </summary>
      ContextChanged,
      
      /// <summary>
      /// Error Code 167--Not Manual Tag 
      /// </summary>
      NotManualTag,
      
      /// <summary>
      /// Error Code 168--Tag Not Added To Server 
      /// </summary>
      TagNotAddedToServer,
      
      /// <summary>
      /// Error Code 169--Operation Not Allowed In Read-Only Mode
      /// </summary>
      OperationNotAllowedInReadOnlyMode,
      
      /// <summary>
      /// Error Code 170--Tag Not Active 
      /// </summary>
      TagNotActive,
      
      /// <summary>
      /// Error Code 171 - Authentication Failed
      /// </summary>
      AuthenticationFailed,

      /// <summary>
      /// Error Code 172 - Not In Requested Group
      /// </summary>
      NotInRequestedGroup,

      /// <summary>
      /// Error Code 173 -- Tcp Port Mismatch
      /// </summary>
      TcpPortMismatch,

      /// <summary>
      /// Error Code 174 -- credential Mismatch
      /// </summary>
      CredentialMismatch,

      /// <summary>
      /// Error Code 175 -- Shell is running without point streams.
      /// </summary>
      NoPointStreams,

      /// <summary>
      /// Error Code 176 - Buffer Full
      /// </summary>
      BufferFull,

      /// <summary>
      /// Error Code 177 -- Store & Forward is not enabled
      /// </summary>
      StoreForwardNotEnabled,

      /// <summary>
      /// Error Code 178 -- Cannot delete data because tag exists
      /// </summary>
      CannotDeleteTag,

      /// <summary>
      /// Error Code 179 -- Cannot change connection parameters because on-demand connection doesn't exist
      /// </summary>
      CannotChangeConnectionParameters,

      /// <summary>
      /// Error Code 180 -- Invalid Store & Forward path in registry setting, path too long or too short
      /// </summary>
      InvalidStoreForwardPathRegistrySetting,

      /// <summary>
      /// Error Code 181 -- Failed to open registry key
      /// </summary>
      FailedToOpenRegistryKey,

      /// <summary>
      /// Error Code 182 -- Invalid connection type passed to storage node
      /// </summary>
      InvalidConnectionType,

      /// <summary>
      /// Error Code 183 -- Failed to synchronize history blocks
      /// </summary>
      FailedToSynchronizeHistoryBlocks,

      /// <summary>
      /// Error Code 184 -- Failed to add tags to standby historian's store and forward.
      /// </summary>
      FailedToAddTagsToStandbyStoreForward,

      /// <summary>
      /// Error Code 185 - Value outside range
      /// </summary>
      ValueOutsideRange,

      /// <summary>
      /// Error code 186 - Length of Tagname is invalid.
      /// </summary>
      InvalidTagnameLength,

      /// <summary>
      /// Error Code 187 - Length of Tag description is invalid.
      /// </summary>
      InvalidTagDescriptionLength,

      /// <summary>
      /// Error Code 188 - Length of message is invalid.
      /// </summary>
      InvalidMessageLength,

      /// <summary>
      /// Error Code 189 - Length of user name is invalid.
      /// </summary>
      InvalidUserNameLength,

      /// <summary>
      /// Error Code 190 - Length of password is invalid.
      /// </summary>
      InvalidPasswordLength,

      /// <summary>
      /// Error Code 191 - Length of engineering units is invalid
      /// </summary>
      InvalidEngineeringUnitNameLength,

      /// <summary>
      /// Error Code 192 - Length of server name is invalid
      /// </summary>
      InvalidServerNameLength,

      /// <summary>
      /// Error Code 193 - Server name is invalid
      /// </summary>
      InvalidServerName,

      /// <summary>
      /// Error Code 194 - Classic Alarm Message invalid content
      /// </summary>
      InvalidMessage,

      /// <summary>
      /// Error Code 195 - Invalid time zone
      /// </summary>
      InvalidTimeZone,

      /// <summary>
      /// Error Code 196 - Ellelix user not found.
      /// </summary>
      EllelixUserNotFound,

      /// <summary>
      /// Error Code 197 - Invalid query type.
      /// </summary>
      InvalidQueryType,

      /// <summary>
      /// Error Code 198 - Connection already exists in the pool
      /// </summary>
      ConnectionAlreadyExists,

      /// <summary>
      /// Error Code 199 - License violation
      /// </summary>
      LicenseViolation,

      /// <summary>
      /// Error Code 200 - File is already reserved
      /// </summary>
      [SuppressMessage("Microsoft.Naming", "CA1700:DoNotNameEnumValuesReserved")]
      FileAlreadyReserved,

      /// <summary>
      /// Error Code 201 - Message On and Message Off are equal
      /// </summary>
      MessageOnAndMessageOffAreEqual,

      /// <summary>
      /// Error Code 202 - Zero tag key cannot be processed
      /// </summary>
      ZeroTagKeyCannotBeProcessed,

      /// <summary>
      /// Error Code 203 - Invalid count of Tags and Values
      /// </summary>
      InvalidDataValueCount,

      /// <summary>
      /// Error Code 204 - Data Storage Server Is Busy
      /// </summary>
      ServerBusy,

      /// <summary>
      /// Error Code 205 - Get Parameter Failed
      /// </summary>
      FailedToGetParameter,

      /// <summary>
      /// Error Code 206 - Set Parameter Failed
      /// </summary>
      FailedToSetParameter,

      /// <summary>
      /// Error Code 207 - Server Stopped or not ready to accept connection
      /// </summary>
      ServerStopped,

      /// <summary>
      /// Error Code 208 - The given tag doesn't support processing Alarms and Events
      /// </summary>
      NotEventTag,

      /// <summary>
      /// Error Code 209 - Deadlock has been observed for the current db transaction. Transaction has been rolled-back.
      /// </summary>
      DatabaseTransactionDeadlocked,

      /// <summary>
      /// Error Code 210 - Invalid Alarm Event Priority Range
      /// </summary>
      InvalidAlarmEventPriorityRange,

      /// <summary>
      /// Error Code 211 - Invalid Guid value detected
      /// </summary>
      InvalidGUIDValue,

      /// <summary>
      /// Error Code 212 - Invalid Alarm Event Property Length
      /// </summary>
      InvalidAlarmEventPropertyLength,

      /// <summary>
      /// Error Code 213 - Bad Properties Out Of Range
      /// </summary>
      BadPropertiesOutOfRange,

      /// <summary>
      /// Error Code 214 - Alarm Event Property has Non-Printable Character
      /// </summary>
      AlarmEventPropertyHasNonPrintableChar,

      /// <summary>
      /// Error Code 215 - Alarm Event Property has Invalid Special Character
      /// </summary>
      AlarmEventPropertyHasInvalidSpecialChar,

      /// <summary>
      /// Error Code 216 - Alarm Event Property Name Is A Reserved Name
      /// </summary>
      AlarmEventPropertyNameIsAReservedName,

      /// <summary>
      /// Error Code 217 - Invalid Alarm Event Severity Range
      /// </summary>
      InvalidAlarmEventSeverityRange,

      /// <summary>
      /// Error Code 218 - Alarm and Event row deletion failed
      /// </summary>
      DatabaseRowDeletionError,

      /// <summary>
      /// Error Code 219 - Sequence violation occured
      /// </summary>
      InvalidSequence,

      /// <summary>
      /// Error Code 220 - Operation not allowed, some changes pending.
      /// </summary>
      ChangesPending,

      /// <summary>
      /// Error Code 221 - Exceeded Max Filters
      /// </summary>
      ExceededMaxFilters,




      /// <summary>
      /// Error Code 599 - VTQ value is null or empty.
      /// </summary>
      ValueIsNullOrEmpty = 599,


      #region Cloud values 600-699

      /// <summary>
      /// Error Code 600 -- General exception
      /// </summary>
      GeneralException = 600,

      /// <summary>
      /// Error Code 601 -- Invalid credentials
      /// </summary>
      InvalidCredentials = 601,

      /// <summary>
      /// Error Code 602 -- Session and continuation token empty
      /// </summary>
      SessionEmpty = 602,

      /// <summary>
      /// Error Code 605 -- Invalid session
      /// </summary>
      InvalidSession = 605,

      /// <summary>
      /// Error Code 606 -- Invalid string
      /// </summary>
      InvalidString = 606,

      /// <summary>
      /// Error Code 607 -- Invalid string length
      /// </summary>
      InvalidStringLength = 607,

      /// <summary>
      /// Error Code 608 -- Empty string
      /// </summary>
      EmptyString = 608,

      /// <summary>
      /// Error Code 609 - Tagname does not meet naming convention
      /// </summary>
      TagNameDoesNotMeetNamingConvention = 609,

      /// <summary>
      /// Exception is thrown when a null reference is passed to a method that does not accept it as a valid argument.
      /// </summary>
      ArgumentNull = 611,

      /// <summary>
      /// Instruments status is Insufficient due to some missing operations
      /// </summary>
      InsufficientInformation = 612,

      /// <summary>
      /// Streaming Service Exception is thrown when the Streaming service fails to perform an operation
      /// </summary>
      StorageException = 613,


      /// <summary>
      /// StorageServiceProvider cannot get storage connection from provided connection string
      /// </summary>
      EmptyServiceProviderConnectionString = 614,

      /// <summary>
      /// StorageServiceProvider cannot get storage connection from provided connection string
      /// </summary>
      InvalidServiceProviderConnectionString = 615,

      /// <summary>
      /// Tag name can not be empty
      /// </summary>
      InvalidTagName = 616,

      /// <summary>
      /// Tag id collection can not be empty
      /// </summary>
      InvalidTagIdCollection = 617,

      /// <summary>
      /// Tag id can not be empty
      /// </summary>
      InvalidTagId = 618,

      /// <summary>
      /// No valid available storage accounts
      /// </summary>
      InvalidStorageAccount = 619,

      /// <summary>
      /// The session expired. Information for this session is no longer available on the server.
      /// Connect to a different server or call redirect service again to get a different connection end point.
      /// </summary>
      SessionExpired = 620,

      /// <summary>
      /// Snapshot Id is invalid
      /// </summary>
      InvalidSnapshotId = 621,

      /// <summary>
      /// Invalid size to perform concept
      /// </summary>
      InvalidSize = 622,

      /// <summary>
      /// Start time is later than end time
      /// </summary>
      InvalidDateTime = 623,

      /// <summary>
      /// Snapshot submission failed because there are no tags attached to the snapshot
      /// </summary>
      SnapshotContainsNoTags = 624,


      /// <summary>
      /// Query parameter is invalid
      /// </summary>
      InvalidQueryParameter = 626,


      /// <summary>
      /// Snapshot contains unknown data tag
      /// </summary>
      ReceivedDataForNonExistantTagOrTags = 627,
      #endregion
   }
}
