namespace ElleLix.RuntimeData.RuntimeDataContracts
{
    /// <summary>
    /// What became of a write when it was sent.
    /// </summary>
    public enum WriteOperationStatus
    {
        /// <summary>The service took the write; its outcome comes with the write's completion.</summary>
        WriteNoStatus,
        WriteFailed,
        WriteFailedInvalidParameter,
        WriteConnectionFailed,
        WriteConnectionReadOnly,
    }
}
