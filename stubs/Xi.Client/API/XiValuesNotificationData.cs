// Stand-in for Xi.Client.Base.API.XiValuesNotificationData (OPC Xi client): the changed values of a list.
namespace Xi.Client.Base.API
{
    using System.Collections.Generic;

    public class XiValuesNotificationData
    {
        public XiValuesNotificationData(IEnumerable<IXiDataListValue> dataList)
        {
            DataList = dataList;
        }

        public IEnumerable<IXiDataListValue> DataList { get; private set; }
    }
}
