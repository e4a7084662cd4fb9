namespace StudioOpcManaged
{
    /// <summary>
    /// The status of a request as the host gets it: its code and its text.
    /// </summary>
    public interface IStudioOpcStatus
    {
        int Status { get; }

        string Description { get; }
    }
}
