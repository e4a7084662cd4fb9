// Stand-in for the data bus SDK: a value of any type as the service carries it, with its type.
namespace Asb.Runtime.V3
{
    using System;
    using System.Globalization;
    using ElleLixServices.Contract;

    public class Variant
    {
        public object Item { get; private set; }

        /// <summary>The type of the value held; Empty when it holds none.</summary>
        public DataType ItemType { get; private set; }

        public static Variant Create(object value)
        {
            return new Variant { Item = value, ItemType = TypeOf(value) };
        }

        /// <summary>The value as text, in the current culture; an empty text when it holds none.</summary>
        public string ReadString()
        {
            return Convert.ToString(this.Item, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private static DataType TypeOf(object value)
        {
            if (value == null)
            {
                return DataType.Empty;
            }

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Boolean: return DataType.Boolean;
                case TypeCode.Int16: return DataType.Int16;
                case TypeCode.UInt16: return DataType.UInt16;
                case TypeCode.Int32: return DataType.Int32;
                case TypeCode.UInt32: return DataType.UInt32;
                case TypeCode.Int64: return DataType.Int64;
                case TypeCode.UInt64: return DataType.UInt64;
                case TypeCode.Single: return DataType.Float;
                case TypeCode.Double: return DataType.Double;
                case TypeCode.DateTime: return DataType.DateTime;
                default: return DataType.String;
            }
        }
    }
}
