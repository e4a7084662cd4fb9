namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using ElleLix.Client.RuntimeData;

    /// <summary>
    /// A runtime value together with the data type it is held as.
    /// </summary>
    public class DataValue : Value
    {
        public DataValue(object value, DataType dataType)
            : base(value)
        {
            this.DataType = dataType;
        }

        /// <summary>
        /// Initializes a text value.
        /// </summary>
        public DataValue(string value)
            : this(value, DataType.Text)
        {
        }

        public DataType DataType { get; }
    }
}
