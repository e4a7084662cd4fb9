namespace StudioOpcManaged.XmlClient
{
    /// <summary>
    /// The status of a read or write request of a group.
    /// </summary>
    public class StudioXmlStatus : IStudioOpcStatus
    {
        public StudioXmlStatus(int status, string description)
        {
            Status = status;
            Description = description;
        }

        public int Status { get; private set; }

        public string Description { get; private set; }
    }
}
