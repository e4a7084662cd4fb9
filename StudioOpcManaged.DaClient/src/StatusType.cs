namespace StudioOpcManaged
{
    /// <summary>
    /// Which request a status reported to the host is for.
    /// </summary>
    public enum StatusType
    {
        readStatus,
        writeStatus,
    }
}
