namespace ElleLix.Visualization.SWDefinitionMgr
{
    /// <summary>
    /// Maps the names used by a symbol wizard definition to short indexes and back.
    /// </summary>
    public interface ISWConfigMappingTable
    {
        /// <summary>
        /// Gets the index of the name, adding the name when it is not in the table yet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="mappingType">The kind of name.</param>
        /// <returns>The index of the name.</returns>
        short GetIndex(string name, SWMappingType mappingType);

        /// <summary>
        /// Gets the name at the index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="mappingType">The kind of name.</param>
        /// <returns>The name, or an empty string when no name has the index.</returns>
        string GetName(short index, SWMappingType mappingType);
    }
}
