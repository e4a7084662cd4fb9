/*
 * Adds a two-step SQL path to the retrieval contract: ExecuteSqlCommand runs a command and fills a
 * query handle, which GetRecordSetByteStream then takes to read results as a byte stream.
 */
namespace RetrievalServiceContract
{
    using System.ServiceModel;
    using System.Runtime.InteropServices;

    [ServiceContract(Name="Retr", Namespace="aa")]
    public interface IRetrievalServiceContract3 : IRetrievalServiceContract2
    {
        [OperationContract(Name="ExeC")]
        [return: MarshalAs(UnmanagedType.U1)]
        bool ExecuteSqlCommand(
            string handle, 
            string command, 
            uint option, 
            ref uint queryHandle, 
            out int retValue, 
            out uint errorSize, 
            out byte[] errorBuffer);

        /// <summary>
        /// The ref sequence lets one call both send and receive a position value; results and
        /// errors come back in separate sized buffers.
        /// </summary>
        [OperationContract(Name="GetR")]
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetRecordSetByteStream(
            string handle, 
            uint queryHandle, 
            ref uint sequence, 
            out uint resultSize, 
            out byte[] pResultBuff, 
            out uint errorSize, 
            out byte[] errorBuffer);
    }
}
