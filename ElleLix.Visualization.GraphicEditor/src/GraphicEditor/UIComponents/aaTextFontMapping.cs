using System;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The font an unsupported font of a graphic's texts is shown with.
    /// </summary>
    public class aaTextFontMapping : IDisposable
    {
        public string MappedFont { get; set; }

        public void Dispose()
        {
            MappedFont = null;
        }
    }
}
