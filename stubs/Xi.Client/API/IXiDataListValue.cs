// Stand-in for Xi.Client.Base.API.IXiDataListValue (OPC Xi client): a data value of a list: its current value, its access and its pending write.
namespace Xi.Client.Base.API
{
    using System;

    public interface IXiDataListValue : IXiValueBase
    {
        XiDataValue DataValue { get; }
        bool IsReadable { get; }
        bool IsWritable { get; }
        Type DataTypeId { get; }

        void PrepWriteValue(XiDataValue value);
        void PrepForRemove();
    }
}
