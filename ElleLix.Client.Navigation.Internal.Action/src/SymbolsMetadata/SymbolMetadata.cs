namespace ElleLix.Visualization.SymbolsMetadata
{
    /// <summary>
    /// What is known of a symbol without opening it.
    /// </summary>
    public class SymbolMetadata
    {
        /// <summary>
        /// Gets or sets the tag name of the object the symbol belongs to.
        /// </summary>
        public string OwningObjectTagname { get; set; }
    }
}
