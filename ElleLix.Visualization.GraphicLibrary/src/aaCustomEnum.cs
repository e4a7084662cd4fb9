namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A value of an enumeration attribute as a list shows it: its number, its name and the colors
    /// of the value.
    /// </summary>
    public class aaCustomEnum
    {
        public aaCustomEnum(short value, string name, short color, short patternColor)
        {
            Value = value;
            Name = name;
            Color = color;
            PatternColor = patternColor;
        }

        public short Value { get; private set; }

        public string Name { get; private set; }

        public short Color { get; private set; }

        public short PatternColor { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
