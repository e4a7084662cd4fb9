/*
 * Defines the WCF contract for a storage service session: OpenStorageConnection yields a handle
 * that the later operations take, through which the client adds and registers tags, streams
 * values, reads tag and block data, queries and sends snapshots, and reads or sets store-forward
 * parameters. Most operations return a uint status code and move data in sized byte buffers; the
 * bool-returning ones report failure through a separate error buffer.
 */
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace StorageServiceContract
{
    /// <summary>
    /// Name and Namespace fix the contract's wire identity, so changing them breaks clients built
    /// against the old values.
    /// </summary>
    [ServiceContract(Name = "Storage", Namespace = "aa")]
    public interface IStorageServiceContract
    {
        /// <summary>
        /// Takes no handle, so it can be called before a connection is opened.
        /// </summary>
        [OperationContract(Name = "GetV")]
        uint GetInterfaceVersion(out uint version);

        /// <summary>
        /// Password travels as bytes with an explicit pwdLength; StorageSessionId is ref, so a
        /// value goes in and may come back changed, and Handle comes out for the later calls.
        /// </summary>
        [OperationContract(Name = "Open")]
        uint OpenStorageConnection(string HostName,
                                   string enginePath,
                                   uint freeDiskSpace,
                                   string ProcessName,
                                   uint ProcessId,
                                   string UserName,
                                   byte[] Password,
                                   ushort pwdLength,
                                   byte clientType,
                                   ushort clientVersion,
                                   uint ConnectionMode,
                                   uint ConnectionTimeout,
                                   ref string StorageSessionId,
                                   out uint Handle,
                                   out long ConnectTime,
                                   out uint StorageStatus);

        [OperationContract(Name = "Close")]
        uint CloseStorageConnection(uint handle);

        [OperationContract(Name = "Ping")]
        uint Ping(uint handle, out uint OutByteCount, out byte[] pOutBuff);

        /// <summary>
        /// AddTags and RegisterTags share one shape: ElementCount items packed into InByteCount
        /// bytes of pInBuff, with results returned in pOutBuff.
        /// </summary>
        [OperationContract(Name = "AddT")]
        uint AddTags(uint Handle, uint ElementCount, uint InByteCount, byte[] pInBuff, out uint OutByteCount, out byte[] pOutBuff);

        [OperationContract(Name = "RTag")]
        uint RegisterTags(uint Handle, uint ElementCount, uint InByteCount, byte[] pInBuff, out uint OutByteCount, out byte[] pOutBuff);

        /// <summary>
        /// Values go as one buffer of Size bytes; only a status code comes back.
        /// </summary>
        [OperationContract(Name = "AddS")]
        uint AddStreamValues(uint Handle, uint Size, byte[] pBuf);

        /// <summary>
        /// The ref sequence is sent and returned on each call, as in GetTags, LoadBlocks,
        /// GetSnapshots and NextQuerySnapshot, so a position value can be carried from one call to
        /// the next.
        /// </summary>
        [OperationContract(Name = "GetId")]
        uint GetTagIds(uint handle,
                       ref uint sequence,
                       out uint tagIdsSize,
                       out byte[] tagIds);

        [OperationContract(Name = "GetTg")]
        uint GetTags(uint handle,
                     uint tagIdsSize,
                     byte[] tagIds,
                     ref uint sequence,
                     out uint tagInfosSize,
                     out byte[] tagInfos);

        [OperationContract(Name = "FlshMD")]
        uint FlushMetadata(uint handle,
                          uint tagIdsSize,
                          byte[] tagIds);

        [OperationContract(Name = "Flush")]
        uint FlushData(uint handle);

        [OperationContract(Name = "LoadB")]
        uint LoadBlocks(uint handle,
                         ref uint sequence,
                         out uint historyBlocksSize,
                         out byte[] historyBlocks);

        [OperationContract(Name = "GetSS")]
        uint GetSnapshots(uint handle,
                          long blockStartTime,
                          ref uint sequence,
                          out uint snapshotSize,
                          out byte[] snapshot);

        /// <summary>
        /// StartQuerySnapshot takes snapshotQueryId by ref, while NextQuerySnapshot and EndSnapshot
        /// take it by value, linking the three calls through that id.
        /// </summary>
        [OperationContract(Name = "QSS")]
        uint StartQuerySnapshot(uint handle,
                           long blockStartTime,
                           uint snapshotInfoSize,
                           ref byte[] snapshotInfo,
                           ref uint snapshotQueryId);

        [OperationContract(Name = "NxtQSS")]
        uint NextQuerySnapshot(uint handle,
                         uint snapshotQueryId,
                         ref uint sequence,
                         out uint snapshotSize,
                         out byte[] snapshot);

        [OperationContract(Name = "EndSS")]
        uint EndSnapshot(uint handle,
                        uint snapshotQueryId,
                        long blockStartTime,
                        uint snapshotInfoSize,
                        ref byte[] snapshotInfo,
                        [MarshalAs(UnmanagedType.U1)] bool isDeleteSnapshot
                        );

        [OperationContract(Name = "Stop")]
        uint Stop(uint handle);

        [OperationContract(Name = "ClrTP")]
        uint ClearTagidPairs(uint Handle);

        /// <summary>
        /// Pairs are sent as ElementCnt entries in InByteCnt bytes of pInBuff, with only a status
        /// code returned.
        /// </summary>
        [OperationContract(Name = "AddTP")]
        uint AddTagidPairs(uint Handle,
                            uint ElementCnt,
                            uint InByteCnt,
                            byte[] pInBuff);

        [OperationContract(Name = "GetSFP")]
        [return: MarshalAs(UnmanagedType.U1)]
            bool GetSFParameter(uint clientHandle, string parameterName, out string parameterValue, out uint errorSize, out byte[] error);

        [OperationContract(Name = "SetSFP")]
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetSFParameter(uint clientHandle, string parameterName, ref string parameterValue, out uint errorSize, out byte[] error);

        /// <summary>
        /// SendSnapshotBegin takes storageSessionIdString and queryId by ref, and SendSnapshot and
        /// SendSnapshotEnd take them by value; SendSnapshot also carries snapShotChunkOffset with
        /// each buffer.
        /// </summary>
        [OperationContract]
        [return: MarshalAs(UnmanagedType.U1)]
        bool SendSnapshotBegin(uint Handle,
                               ulong TotalSize,
                               ulong startTime,
                               ulong endTime,
                               ref string storageSessionIdString,
                               ref uint queryId,
                               out uint errorSize,
                               out byte[] error);

        [OperationContract]
        [return: MarshalAs(UnmanagedType.U1)]
        bool SendSnapshotEnd(uint Handle,
                             string storageSessionIdString,
                             uint queryId,
                             uint timeRangeSize,
                             byte[] timeRangeBytes,
                             out uint errorSize,
                             out byte[] error);

        [OperationContract]
        [return: MarshalAs(UnmanagedType.U1)]
        bool SendSnapshot(uint Handle,
                          string storageSessionIdString,
                          uint queryId,
                          uint Size,
                          ulong snapShotChunkOffset,
                          byte[] pBuf,
                          out uint errorSize,
                          out byte[] error);

        /// <summary>
        /// Times here are ulong while the earlier snapshot calls use a long blockStartTime, so
        /// values passed between them need a sign-aware conversion.
        /// </summary>
        [OperationContract]
        [return: MarshalAs(UnmanagedType.U1)]
        bool DeleteSnapshot(uint clientHandle,
                            ulong startTime,
                            uint snapshotInfoSize,
                            ref byte[] snapshotInfo,
                            out uint errorSize,
                            out byte[] errorBuffer);
    }
}
