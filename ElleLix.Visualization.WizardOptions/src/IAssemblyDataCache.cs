namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// A cache of compiled option assemblies, handed in by the host so that instances of one
    /// symbol share one copy.
    /// </summary>
    public interface IAssemblyDataCache
    {
        /// <summary>
        /// Returns the data cached under the id, or null.
        /// </summary>
        AssemblyData FindAssemblyData(string dataId);

        /// <summary>
        /// Caches the data under the id.
        /// </summary>
        void AddAssemblyData(string dataId, AssemblyData assemblyData);
    }
}
