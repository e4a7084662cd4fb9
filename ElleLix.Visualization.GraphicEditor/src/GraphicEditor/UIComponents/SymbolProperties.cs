namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// What a symbol properties control edits: the symbol's custom properties, or its wizard
    /// options.
    /// </summary>
    public enum SymbolProperties
    {
        CustomProperties,
        WizardOptions
    }

    /// <summary>
    /// How far the custom properties an element inherits may be changed: fully (None), or only
    /// their values, which then override the inherited ones (ValueOnly).
    /// </summary>
    public enum aaGraphicAttributeDialogOverrideMode
    {
        None,
        ValueOnly
    }

    /// <summary>
    /// The types a custom property can have: the data types (with the same values) and the
    /// history summary.
    /// </summary>
    public enum CustomPropertyTypes
    {
        Boolean = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.Boolean,
        Integer = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.Integer,
        Float = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.Float,
        Double = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.Double,
        String = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.String,
        Time = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.Time,
        ElapsedTime = ElleLix.Visualization.GraphicLibraryPublic.aaDataType.ElapsedTime,
        HistorySummary = 1000
    }

    /// <summary>
    /// A custom property type with the name the type list shows for it.
    /// </summary>
    public class aaGraphicAttributeValueDataTypeMap
    {
        public aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes type, string name)
        {
            Type = type;
            Name = name;
        }

        public CustomPropertyTypes Type { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
