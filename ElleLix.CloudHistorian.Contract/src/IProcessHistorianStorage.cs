using System.ServiceModel;

namespace ElleLix.CloudHistorian.Contract
{
   /// <summary>
   /// Storage Service Interface which can process Ellelix tags
   /// </summary>
   [ServiceContract(Namespace = "NCH", Name = "S")]
   public interface IProcessHistorianStorage
   {
      #region Session API

      /// <summary>
      /// Open Connection
      /// </summary>
      /// <param name="request">
      /// Open Connection Request
      /// </param>
      /// <returns>OpenConnectionResponse</returns>
      [OperationContract(Name = "A")]
      OpenConnectionResponse OpenConnection(OpenConnectionRequest request);

      /// <summary>
      /// Close Connection
      /// </summary>
      /// <param name="request">
      ///  Close Connection Request
      /// </param>
      /// <returns>CloseConnectionResponse</returns>
      [OperationContract(Name = "B")]
      CloseConnectionResponse CloseConnection(CloseConnectionRequest request);

      /// <summary>
      /// Check for existence of tags
      /// </summary>
      /// <param name="request">
      /// Check for existence of tags request
      /// </param>
      /// <returns> CheckForExistenceOfTagsResponse </returns>
      [OperationContract(Name = "C")]
      CheckForExistenceOfTagsResponse CheckForExistenceOfTags(CheckForExistenceOfTagsRequest request);

      #endregion

      #region Storage Calls

      /// <summary>
      /// Create Tags
      /// </summary>
      /// <param name="request">
      /// Create Tags request
      /// </param>
      /// <returns> CreateTagsResponse </returns>
      [OperationContract(Name = "D")]
      CreateTagsResponse CreateTags(CreateTagsRequest request);

      /// <summary>
      /// Retrieve tag metadata
      /// </summary>
      /// <param name="request">
      /// Retrieve tag metadata request
      /// </param>
      /// <returns>RetrieveTagMetadataResponse</returns>
      [OperationContract(Name = "E")]
      RetrieveTagMetadataResponse RetrieveTagMetadata(RetrieveTagMetadataRequest request);

      /// <summary>
      /// Add historian values. This is designed to be used by store & forward. Use StoreRevisionValues otherwise.
      /// </summary>
      /// <param name="request">
      /// Add Historian Values Request
      /// </param>
      /// <returns>AddHistorianValuesResponse</returns>
      [OperationContract(Name = "F")]
      AddHistorianValuesResponse AddHistorianValues(AddHistorianValuesRequest request);

      /// <summary>
      /// Enqueue tag metadata packet
      /// </summary>
      /// <param name="request">
      /// Enqueue Tag metadata packet request
      /// </param>
      /// <returns>EnqueueTagMetadataPacketResponse </returns>
      [OperationContract(Name = "G")]
      EnqueueTagMetadataPacketResponse EnqueueTagMetadataPacket(EnqueueTagMetadataPacketRequest request);

      /// <summary>
      /// Enqueue tag data packet
      /// </summary>
      /// <param name="request">
      /// Enqueue tag data packet request
      /// </param>
      /// <returns>EnqueueTagDataPacketResponse</returns>
      [OperationContract(Name = "H")]
      EnqueueTagDataPacketResponse EnqueueTagDataPacket(EnqueueTagDataPacketRequest request);

      /// <summary>
      /// Forward snapshot (used by store & forward )
      /// </summary>
      /// <param name="request">Forward snapshot request</param>
      /// <returns>ForwardSnapshotResponse</returns>
      [OperationContract(Name = "I")]
      ForwardSnapshotResponse ForwardSnapshot(ForwardSnapshotRequest request);

      /// <summary>
      /// Forward snapshot begin (used by store & forward )
      /// </summary>
      /// <param name="request">Forward snapshot begin request</param>
      /// <returns>ForwardSnapshotBeginResponse</returns>
      [OperationContract(Name = "J")]
      ForwardSnapshotBeginResponse ForwardSnapshotBegin(ForwardSnapshotBeginRequest request);

      /// <summary>
      /// Forward snapshot end (used by store & forward )
      /// </summary>
      /// <param name="request">Forward snapshot end request</param>
      /// <returns>ForwardSnapshotEndResponse</returns>
      [OperationContract(Name = "K")]
      ForwardSnapshotEndResponse ForwardSnapshotEnd(ForwardSnapshotEndRequest request);


      /// <summary>
      /// Start query
      /// </summary>
      /// <param name="request">
      /// Start query request
      /// </param>
      /// <returns>StartQueryResponse</returns>
      [OperationContract(Name = "L")]
      StartQueryResponse StartQuery(StartQueryRequest request);

      /// <summary>
      /// Get next query result buffer
      /// </summary>
      /// <param name="request">
      /// Get next query result buffer request
      /// </param>
      /// <returns>GetNextQueryResultBufferResponse</returns>
      [OperationContract(Name = "M")]
      GetNextQueryResultBufferResponse GetNextQueryResultBuffer(GetNextQueryResultBufferRequest request);

      /// <summary>
      /// End query
      /// </summary>
      /// <param name="request">
      /// End query request
      /// </param>
      /// <returns>EndQueryResponse </returns>
      [OperationContract(Name = "N")]
      EndQueryResponse EndQuery(EndQueryRequest request);

      /// <summary>
      /// Get interface version
      /// </summary>
      /// <returns>GetInterfaceVersionResponse</returns>
      [OperationContract(Name = "O")]
      GetInterfaceVersionResponse GetInterfaceVersion();


      #endregion

      #region Transaction API

      /// <summary>
      /// Start transaction
      /// </summary>
      /// <param name="request">start transaction request</param>
      /// <returns>start transaction response</returns>
      [OperationContract(Name = "P")]
      StartTransactionResponse StartTransaction(StartTransactionRequest request);

      /// <summary>
      /// Store revision values
      /// </summary>
      /// <param name="request">store revision values request</param>
      /// <returns> response </returns>
      [OperationContract(Name = "Q")]
      StoreRevisionValuesResponse StoreRevisionValues(StoreRevisionValuesRequest request);

      /// <summary>
      /// End transaction
      /// </summary>
      /// <param name="request">
      /// end transaction request
      /// </param>
      /// <returns>
      /// EndTransactionResponse
      /// </returns>
      [OperationContract(Name = "R")]
      EndTransactionResponse EndTransaction(EndTransactionRequest request);
      
      /// <summary>
      /// Update historian status
      /// </summary>
      /// <param name="request">UpdateStatusRequest</param>
      /// <returns>UpdateStatusResponse</returns>
      [OperationContract(Name = "S")]
      UpdateStatusResponse UpdateStatus(UpdateStatusRequest request);
      #endregion
   }
}
