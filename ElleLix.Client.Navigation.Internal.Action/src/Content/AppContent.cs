namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// A content that comes from an application: a display module or a widget.
    /// </summary>
    public class AppContent : Content
    {
        /// <summary>
        /// Gets or sets the full name of the content: namespace and file name, or the widget's name.
        /// </summary>
        public string FullQualifiedName { get; set; }
    }
}
