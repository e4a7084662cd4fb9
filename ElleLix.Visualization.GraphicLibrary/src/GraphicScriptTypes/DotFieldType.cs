namespace ElleLix.Visualization.GraphicScriptTypes
{
    /// <summary>
    /// The kind of a dot field of a tag reference (Tag.Field): a property or a method.
    /// </summary>
    public enum DotFieldType
    {
        Property,
        Method
    }
}
