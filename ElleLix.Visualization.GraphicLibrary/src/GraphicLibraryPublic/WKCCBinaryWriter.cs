namespace ElleLix.Visualization.GraphicLibraryPublic
{
    using System.IO;

    /// <summary>
    /// The writer a well-known client control saves its configuration with: it writes into the
    /// graphic's stream at the place the element has reached.
    /// </summary>
    public class WKCCBinaryWriter : BinaryWriter
    {
        public WKCCBinaryWriter(BinaryWriter writer)
            : base(writer.BaseStream)
        {
        }
    }
}
