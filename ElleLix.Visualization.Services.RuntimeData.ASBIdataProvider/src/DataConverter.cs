namespace ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider
{
    using System;
    using Asb.Runtime.V3;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// Converts between the runtime values of the client (VTS, DataValue) and those of the data bus (Variant).
    /// </summary>
    internal static class DataConverter
    {
        /// <summary>
        /// The value to write, stamped now. The values here are scalars, so the element index selects nothing.
        /// </summary>
        public static WriteValue VTSToWriteValue(VTS vts, int elementIndex)
        {
            return new WriteValue { Value = Variant.Create(vts.ValueInternal?.ValueAsObject), Timestamp = DateTime.UtcNow };
        }

        /// <summary>
        /// The data value of a variant, typed by what it holds; null when it holds nothing.
        /// </summary>
        public static DataValue ConvertVariantToDataValue(Variant variant)
        {
            var item = variant?.Item;
            if (item == null)
            {
                return null;
            }

            switch (Type.GetTypeCode(item.GetType()))
            {
                case TypeCode.Boolean:
                    return new DataValue(item, DataType.Boolean);
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return new DataValue(item, DataType.Integer);
                case TypeCode.Single:
                    return new DataValue(item, DataType.Float);
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return new DataValue(item, DataType.Double);
                case TypeCode.DateTime:
                    return new DataValue(item, DataType.DateTime);
                default:
                    return new DataValue(item, item is TimeSpan ? DataType.ElapsedTime : DataType.Text);
            }
        }

        /// <summary>
        /// Puts a published value into the reference's VTS: status, timestamp, and the value when it converts.
        /// </summary>
        public static void MonitoredItemToVTS(MonitoredItemValue item, VTS vts, string referenceString)
        {
            var runtimeValue = item.Value;
            if (runtimeValue == null)
            {
                Logger.LogTrace(() => string.Format("No value was published for '{0}'.", referenceString));
                return;
            }

            if (StatusHelper.QualityStatus != null)
            {
                vts.Status = GetStatus(runtimeValue.Status.ASBStatusToArray());
            }

            vts.TimestampInternal = runtimeValue.Timestamp ?? DateTime.MinValue;
            var value = ConvertVariantToDataValue(runtimeValue.Value);
            if (value != null)
            {
                vts.ValueInternal = value;
            }
        }

        /// <summary>
        /// The client status of a data bus status: its first word, the quality.
        /// </summary>
        public static int GetStatus(ushort[] status)
        {
            return status.Length > 0 ? status[0] : 0;
        }
    }
}
