namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The view application object the wizard associates an application with, as the IDE hands it
    /// in.
    /// </summary>
    public interface IITViewAppObjectInfo
    {
        /// <summary>
        /// The object's tag name; a new application is named after it.
        /// </summary>
        string ObjectTagname { get; }

        /// <summary>
        /// The folder the object keeps its application in.
        /// </summary>
        string ApplicationFolder { get; }
    }
}
