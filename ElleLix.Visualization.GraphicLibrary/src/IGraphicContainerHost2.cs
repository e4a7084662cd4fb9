namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The second version of the host API: a host that keeps the symbols it handed out can let
    /// them go.
    /// </summary>
    public interface IGraphicContainerHost2 : IGraphicContainerHost
    {
        void PurgeSymbols();
    }
}
