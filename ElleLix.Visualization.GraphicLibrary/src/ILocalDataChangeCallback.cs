namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Receives the new value of a custom property, or of a reference the data provider
    /// subscribed, for the data source ID it was subscribed under.
    /// </summary>
    public interface ILocalDataChangeCallback
    {
        void SendDataChange(int dataSourceID, aaData value, aaQuality quality, aaDataStatus status, ref string description);
    }
}
