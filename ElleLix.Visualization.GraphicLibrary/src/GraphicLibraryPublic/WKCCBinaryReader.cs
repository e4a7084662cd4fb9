namespace ElleLix.Visualization.GraphicLibraryPublic
{
    using System.IO;

    /// <summary>
    /// The reader a well-known client control loads its configuration with, from the graphic's
    /// stream at the place the element has reached.
    /// </summary>
    public class WKCCBinaryReader : BinaryReader
    {
        public WKCCBinaryReader(BinaryReader reader)
            : base(reader.BaseStream)
        {
        }
    }
}
