namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using System;
    using System.Globalization;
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

        public DataValue(bool value)
            : this(value, DataType.Boolean)
        {
        }

        public DataValue(int value)
            : this(value, DataType.Integer)
        {
        }

        public DataValue(uint value)
            : this(value, DataType.Integer_Unsigned)
        {
        }

        public DataValue(long value)
            : this(value, DataType.Long)
        {
        }

        public DataValue(ulong value)
            : this(value, DataType.Long_Unsigned)
        {
        }

        public DataValue(double value)
            : this(value, DataType.Double)
        {
        }

        public DataValue(DateTime value)
            : this(value, DataType.DateTime)
        {
        }

        /// <summary>
        /// Initializes a value of <paramref name="dataType"/> from its text in the current culture; with
        /// <paramref name="convert"/> false the text is held as it is. Text that does not convert throws
        /// the exception of <see cref="Convert"/>.
        /// </summary>
        public DataValue(string value, DataType dataType, bool convert)
            : this(convert ? FromText(value, dataType) : value, dataType)
        {
        }

        public DataType DataType { get; }

        private static object FromText(string value, DataType dataType)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            switch (dataType)
            {
                case DataType.Boolean:
                    return Convert.ToBoolean(value, culture);
                case DataType.Integer:
                    return Convert.ToInt32(value, culture);
                case DataType.Integer_Unsigned:
                    return Convert.ToUInt32(value, culture);
                case DataType.Long:
                    return Convert.ToInt64(value, culture);
                case DataType.Long_Unsigned:
                    return Convert.ToUInt64(value, culture);
                case DataType.Float:
                    return Convert.ToSingle(value, culture);
                case DataType.Double:
                    return Convert.ToDouble(value, culture);
                case DataType.DateTime:
                    return Convert.ToDateTime(value, culture);
                case DataType.ElapsedTime:
                    return TimeSpan.Parse(value, culture);
                default:
                    return value;
            }
        }
    }
}
