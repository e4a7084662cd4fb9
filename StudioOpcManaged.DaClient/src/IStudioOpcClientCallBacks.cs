namespace StudioOpcManaged
{
    /// <summary>
    /// Implemented by the host: the OPC driver's groups report values, completed requests, status
    /// and trace lines through it.
    /// </summary>
    public interface IStudioOpcClientCallBacks
    {
        /// <summary>A new value of item nItem of group nGroup, from a data change or a read; isDataChange is false for the bad-quality value of a row that was not added.</summary>
        void OnDataChange(int nGroup, int nItem, OpcValue value, bool isDataChange, string itemPath);

        void OnCompleteAddItems(int nGroup, int itemsAdded);

        void OnUpdateStatus(int nGroup, StatusType type, IStudioOpcStatus status);

        void OnCompleteRead(int nGroup);

        void OnCompleteWrite(int nGroup);

        void Trace(int traceOption, int traceVerbosity, string message);
    }
}
