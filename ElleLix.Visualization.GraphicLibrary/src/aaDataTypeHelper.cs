namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// Data type names for the editor's lists (the truth table's data types, the custom property
    /// types).
    /// </summary>
    public static class aaDataTypeHelper
    {
        /// <summary>
        /// The localized name of a data type.
        /// </summary>
        public static string DataTypeToString(aaDataType dataType)
        {
            return aaData.GetResourceString(dataType);
        }
    }
}
