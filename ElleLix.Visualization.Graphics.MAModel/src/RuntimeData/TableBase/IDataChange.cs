namespace ElleLix.Visualization.Services.RuntimeData.TableBase
{
    /// <summary>
    /// Receives the changes of the runtime data it was registered with.
    /// </summary>
    public interface IDataChange
    {
        void OnDataChange(ChangePriority priority = ChangePriority.Normal);
    }
}
