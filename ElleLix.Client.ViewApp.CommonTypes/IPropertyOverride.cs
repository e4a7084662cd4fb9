namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// A value that overrides a property of a shown content; the values that are also property values are handed to the pane.
    /// </summary>
    public interface IPropertyOverride
    {
    }
}
