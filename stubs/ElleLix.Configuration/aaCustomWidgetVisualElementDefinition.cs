// Stand-in for the configuration side (ElleLix.Configuration.GraphicHelper), which is not part of this repository: the stored definition of a custom widget.
namespace ElleLix.Configuration.GraphicHelper
{
    using System.IO;

    /// <summary>
    /// A custom widget's definition read from its stored form: the widget name, written by a
    /// BinaryWriter.
    /// </summary>
    public class aaCustomWidgetVisualElementDefinition
    {
        public aaCustomWidgetVisualElementDefinition(byte[] definition)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(definition)))
            {
                WidgetName = reader.ReadString();
            }
        }

        public string WidgetName { get; private set; }
    }
}
