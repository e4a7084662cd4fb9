namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// A changed property of an element, sent to the client: its locator, value and type.
    /// </summary>
    public class PropertyData
    {
        public PropertyData(string locator, IwsDataType dataType, string value)
        {
            this.Locator = locator;
            this.IwsDataType = dataType;
            this.Value = value;
        }

        /// <summary>
        /// A property whose type is that of the property reference's value.
        /// </summary>
        public PropertyData(string locator, ElementPropertyReference property, string value)
        {
            var data = new ExpressionData();
            data.ConvertDataType(property.ReferenceDataType);
            this.Locator = locator;
            this.IwsDataType = data.IwsDataType;
            this.Value = value;
        }

        public string Locator { get; set; }

        public string Value { get; set; }

        public IwsDataType IwsDataType { get; set; }
    }
}
