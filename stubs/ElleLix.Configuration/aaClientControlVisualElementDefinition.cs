// Stand-in for the configuration side (ElleLix.Configuration.GraphicHelper), which is not part of this repository: the stored definition of a .NET client control.
namespace ElleLix.Configuration.GraphicHelper
{
    using System.IO;

    /// <summary>
    /// A client control's definition read from its stored form: assembly, control type and
    /// vendor, written one after the other by a BinaryWriter.
    /// </summary>
    public class aaClientControlVisualElementDefinition
    {
        public aaClientControlVisualElementDefinition(byte[] definition)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(definition)))
            {
                AssemblyName = reader.ReadString();
                ControlTypeName = reader.ReadString();
                VendorName = reader.ReadString();
            }
        }

        public string AssemblyName { get; private set; }

        public string ControlTypeName { get; private set; }

        public string VendorName { get; private set; }
    }
}
