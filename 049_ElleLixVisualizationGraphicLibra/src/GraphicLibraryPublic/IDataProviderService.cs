namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The data provider of the running program, which the subscription manager hands to client
    /// controls that read and write data themselves.
    /// </summary>
    public interface IDataProviderService
    {
    }
}
