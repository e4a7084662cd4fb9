/*
 * Extends the base history service contract with four WCF operations for client status, tag
 * ensuring and tag deletion, all taking a handle and exchanging data as size-and-byte-buffer
 * pairs; two return a uint code, while the two bool-returning ones report failure through a
 * separate err buffer.
 */
namespace HistoryServiceContract
{
    using System.ServiceModel;
    using System.Runtime.InteropServices;

   
    /// <summary>
    /// Name and Namespace fix the contract's identity on the wire, so client and service must use
    /// the same values.
    /// </summary>
    [ServiceContract(Name="Hist", Namespace="aa")]
    public interface IHistoryServiceContract2 : IHistoryServiceContract
    {

        [OperationContract(Name="UpdC2")]
        uint UpdateClientStatus2(uint handle, uint clientStatus, uint tagCount, long valueCount, float valueRate, out long areaVersion, out uint serverStatus);

        [OperationContract(Name="EnsT")]
        uint EnsureTags(uint Handle, uint elementCount, uint InByteCount, byte[] InBuff, out uint OutByteCount, out byte[] OutBuff);

        [OperationContract(Name="DelT")]
        [return: MarshalAs(UnmanagedType.U1)]
        bool DeleteTags(uint handle, uint tagNamesSize, byte[] tagNames, ref uint statusSize, ref byte[] status, out uint errSize, out byte[] err);

        [OperationContract(Name="UpdC3")]
        [return: MarshalAs(UnmanagedType.U1)]
        bool UpdateClientStatus3(string handle, uint clientStatusSize, ref byte[] clientStatus, out uint serverStatusSize, out byte[] serverStatus, out uint errSize, out byte[] err);
    }
}
