namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// One row of a data binding: a property of an embedded control bound to a reference.
    /// </summary>
    public class aaBindingItem
    {
        /// <summary>
        /// The column names in the order the sort comparer numbers them.
        /// </summary>
        public static readonly List<string> s_PropertyNames = new List<string> { "Name", "Type", "Value", "Direction", "Reference" };

        public string Name { get; set; } = string.Empty;

        public string Type { get; set; } = string.Empty;

        public object Value { get; set; }

        public aaBindingDirection Direction { get; set; } = aaBindingDirection.BiDirectional;

        public aaBindingDirection SupportedDirections { get; set; } = aaBindingDirection.BiDirectional;

        public string Reference { get; set; } = string.Empty;
    }
}
