namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A translated text value.
    /// </summary>
    public class aaStringType
    {
        public aaStringType(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }
}
