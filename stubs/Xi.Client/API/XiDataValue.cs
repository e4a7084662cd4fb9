// Stand-in for Xi.Client.Base.API.XiDataValue (OPC Xi client): a value with its status code and timestamp.
namespace Xi.Client.Base.API
{
    using System;

    public class XiDataValue
    {
        public XiDataValue(Type dataType, uint statusCode, DateTime timeStamp, object value)
        {
            DataType = dataType;
            StatusCode = statusCode;
            TimeStamp = timeStamp;
            Value = value;
        }

        public Type DataType { get; private set; }
        public uint StatusCode { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public object Value { get; private set; }
    }
}
