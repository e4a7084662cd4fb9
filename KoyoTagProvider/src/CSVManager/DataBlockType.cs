using TagSourceLibrary.Data;

namespace CSVManager
{
    /// <summary>
    /// One row of the tag file: the driver address the tag reads and its type.
    /// </summary>
    public class DataBlockType
    {
        public string DriverAddress { get; set; }
        public TagType Type { get; set; }
    }
}
