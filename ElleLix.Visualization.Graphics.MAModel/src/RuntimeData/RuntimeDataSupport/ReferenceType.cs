namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    /// <summary>
    /// What a reference names: an item of a data connection or a property of a graphic element.
    /// </summary>
    public enum ReferenceType
    {
        External,
        Property,
    }
}
