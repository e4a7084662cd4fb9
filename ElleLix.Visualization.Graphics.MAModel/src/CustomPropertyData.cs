namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// A value a client gives a custom property of its model: the property's locator (its name),
    /// the value, and its type (Reference: the value is a reference to runtime data).
    /// </summary>
    public class CustomPropertyData
    {
        public string Locator { get; set; }

        public string Value { get; set; }

        public IwsDataType IwsDataType { get; set; }
    }
}
