namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
    /// <summary>
    /// The change type of a ModelChangeItem: a property value or an event of the model.
    /// </summary>
    public enum ModelChangeType
    {
        CHANGE_PROPERTYCHANGE,
        CHANGE_ONEVENT
    }
}
