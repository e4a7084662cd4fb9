namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A button: its text on a filled face, without a line.
    /// </summary>
    public class aaButton : aaTextBox
    {
        public aaButton(float x, float y, float width, float height)
            : base(x, y, width, height)
        {
            m_lineStyleData = null;
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Button; }
        }

        private readonly aaImageData m_upImage = new aaImageData();
        private readonly aaImageData m_downImage = new aaImageData();

        /// <summary>
        /// The pictures of the button when up and while pressed.
        /// </summary>
        public System.Drawing.Image UpImage
        {
            get { return m_upImage.Image; }
            set { m_upImage.Image = value; MarkModified(); Invalidate(); }
        }

        public System.Drawing.Image DownImage
        {
            get { return m_downImage.Image; }
            set { m_downImage.Image = value; MarkModified(); Invalidate(); }
        }

        public void SetUpImageData(string name, System.Drawing.Image image, System.IO.MemoryStream stream)
        {
            m_upImage.Set(name, image, stream);
            MarkModified();
        }

        public void SetDownImageData(string name, System.Drawing.Image image, System.IO.MemoryStream stream)
        {
            m_downImage.Set(name, image, stream);
            MarkModified();
        }

        /// <summary>
        /// Shows the picture of the file when the button is up (else while it is pressed).
        /// </summary>
        public void SetImageData(string path, bool upImage)
        {
            (upImage ? m_upImage : m_downImage).Load(path);
            MarkModified();
            Invalidate();
        }

        public override void Dispose()
        {
            m_upImage.Dispose();
            m_downImage.Dispose();
            base.Dispose();
        }
    }
}
