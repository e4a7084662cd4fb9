namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A picture element and the color that is left out where the picture is painted, when it
    /// has one.
    /// </summary>
    public class aaImage : aaGraphicElement
    {
        public aaImage(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(new RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Picture; }
        }

        public Color TransparentColor { get; set; } = Color.White;

        public bool HasTransparentColor { get; set; }

        private readonly aaImageData m_imageData = new aaImageData();

        /// <summary>
        /// The picture shown.
        /// </summary>
        public Image Image
        {
            get { return m_imageData.Image; }
            set { m_imageData.Image = value; MarkModified(); Invalidate(); }
        }

        public aaImageData ImageData
        {
            get { return m_imageData; }
        }

        public void SetImageData(string name, Image image, System.IO.MemoryStream stream)
        {
            m_imageData.Set(name, image, stream);
            MarkModified();
            Invalidate();
        }

        /// <summary>
        /// Shows the picture of the file.
        /// </summary>
        public void SetImageData(string path)
        {
            m_imageData.Load(path);
            MarkModified();
            Invalidate();
        }

        public override void Dispose()
        {
            m_imageData.Dispose();
            base.Dispose();
        }
    }
}
