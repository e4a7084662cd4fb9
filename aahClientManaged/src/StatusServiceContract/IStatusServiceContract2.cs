/*
 * Extends the status service contract with area and object hierarchy updates, time zone name
 * retrieval, license feature checks, system parameter reads and a store-forward event call, each
 * keyed by a uint client handle.
 */
namespace StatusServiceContract
{
    using System;
    using System.ServiceModel;
    using System.Runtime.InteropServices;

    [ServiceContract(Name="Stat", Namespace="aa")]
    public interface IStatusServiceContract2 : IStatusServiceContract
    {
        [OperationContract()]
        uint CanUpdateAreaHierarchy(uint clientHandle, out bool canUpdate);
        /// <summary>
        /// msgId is declared as ValueType, so the caller passes a boxed value type alongside
        /// msgSequence and the byte buffer.
        /// </summary>
        [OperationContract()]
        uint UpdateAreaHierarchy(uint clientHandle, ValueType msgId, uint msgSequence, byte [] buffer);
        [OperationContract()]
        uint UpdateObjectHierarchy(uint clientHandle, ValueType msgId, uint msgSequence, byte [] buffer);
        [OperationContract()]
        uint GetTimeZoneNames(uint clientHandle, ref uint sequence, out uint bufferSize, out byte [] buffer);
        [OperationContract()]
        uint IsLicenseFeatureEnabled(uint clientHandle, int feature, out bool isEnabled );
        /// <summary>
        /// Unlike the uint-returning operations above, the three bool-returning ones report failure
        /// through err and errSize, with the bool marshalled as a single byte.
        /// </summary>
        [OperationContract()]
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetSystemParameter( uint clientHandle, string parameterName, out string parameterValue, out uint errSize, out byte [] err ); 
        [OperationContract()]
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetLicenseFeatureInfo( uint clientHandle, int feature, out uint featureInfo, out uint errSize, out byte [] err );
        [OperationContract()]
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetStoreForwardEvent(uint clientHandle, out uint errSize, out byte[] err);
    }
}
