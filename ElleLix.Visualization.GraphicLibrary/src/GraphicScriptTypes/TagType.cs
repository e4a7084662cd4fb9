namespace ElleLix.Visualization.GraphicScriptTypes
{
    /// <summary>
    /// The kind of a tag a script can reference: an object or one of its attributes.
    /// </summary>
    public enum TagType
    {
        Object,
        Attribute
    }
}
