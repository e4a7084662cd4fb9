namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The properties of the graphic a reference browser offers besides attributes: none, the
    /// custom properties, or the graphic (element) properties.
    /// </summary>
    public enum GraphicPropertyType
    {
        None,
        Custom,
        GraphicProperty
    }
}
