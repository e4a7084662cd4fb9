namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Keeps the values of properties that exist only by name, for a property grid.
    /// </summary>
    public interface IPropertyValueProvider
    {
        object GetValue(string propertyName);

        void SetValue(string propertyName, object value);
    }
}
