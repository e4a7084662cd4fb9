// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.DataChangeEventHandler, the handler of a group's data changes.
namespace OPCDA.NET
{
    public delegate void DataChangeEventHandler(object sender, DataChangeEventArgs e);
}
