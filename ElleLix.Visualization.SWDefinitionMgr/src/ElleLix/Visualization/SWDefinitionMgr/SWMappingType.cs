namespace ElleLix.Visualization.SWDefinitionMgr
{
    /// <summary>
    /// The kinds of names the configuration mapping table holds.
    /// </summary>
    public enum SWMappingType
    {
        /// <summary>
        /// Option and choice names and the words of the wizard expressions.
        /// </summary>
        Wizard
    }
}
