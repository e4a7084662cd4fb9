namespace ElleLix.Visualization.Services.RuntimeData.TableBase
{
    /// <summary>
    /// A table of a graphic container: its items by index.
    /// </summary>
    public interface ITable
    {
        int Count { get; }

        object GetTableItem(int index);
    }
}
