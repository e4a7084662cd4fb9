namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using Asb.Runtime.V3;

    /// <summary>
    /// The IData client of a data bus service, named by the connection string.
    /// </summary>
    public class ASBDataClient : DataV3Client, IDataClient
    {
        public ASBDataClient(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the service runs outside this process: a data bus service always does.
        /// </summary>
        public bool IsExternalConnection => true;
    }
}
