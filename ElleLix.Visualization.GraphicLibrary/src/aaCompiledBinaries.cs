namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The compiled script binaries that come with a saved graphic, by script name.
    /// </summary>
    public class aaCompiledBinaries
    {
        public Dictionary<string, byte[]> Binaries { get; } = new Dictionary<string, byte[]>();
    }
}
