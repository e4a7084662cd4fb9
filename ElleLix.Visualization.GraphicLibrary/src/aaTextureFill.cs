/*
 * Paints an area with a picture. CreateBrush builds a texture brush whose alpha follows
 * Transparency; the brush either tiles the picture from the area's top-left corner or scales it to
 * cover the area. The fill owns a private copy of its picture, which Dispose releases. Binary and
 * XML persistence both go through the PNG helpers: saving encodes the picture to PNG bytes, and
 * loading releases the current picture before decoding the bytes into a new bitmap.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// A fill of a picture, repeated over the area or stretched to it. The picture is kept in
    /// the binary and XML forms as PNG.
    /// </summary>
    public class aaTextureFill : aaFillBase
    {
        private Image m_image;

        public aaTextureFill()
        {
        }

        public aaTextureFill(Image image, aaWrapMode wrapMode)
        {
            // The picture is cloned, so the caller keeps its own image and disposing this fill
            // never touches it.
            m_image = image != null ? (Image)image.Clone() : null;
            WrapMode = wrapMode;
        }

        public override aaFillType FillType
        {
            get { return aaFillType.Texture; }
        }

        public Image Image
        {
            get { return m_image; }
        }

        public aaWrapMode WrapMode { get; set; }

        /// <summary>
        /// A texture has no colors: it reports Color.Empty for any number, and SetColor ignores
        /// what it is given.
        /// </summary>
        internal override Color GetColor(int number)
        {
            return Color.Empty;
        }

        internal override void SetColor(int number, Color color)
        {
        }

        internal override Brush CreateBrush(RectangleF rect)
        {
            if (m_image == null)
                return new SolidBrush(Color.Transparent);
            ImageAttributes attributes = new ImageAttributes();
            ColorMatrix matrix = new ColorMatrix();
            // Alpha scale from the transparency percentage: 0 gives 1 (opaque), 25 gives 0.75 and
            // 100 gives 0.
            matrix.Matrix33 = (100 - Transparency) / 100f;
            attributes.SetColorMatrix(matrix);
            TextureBrush brush = new TextureBrush(m_image, new Rectangle(0, 0, m_image.Width, m_image.Height), attributes);
            // Stretch scales one tile to the area: a 50×20 picture in a 200×40 area scales by 4
            // and 2. Max(..., 1) keeps the scale above zero for an empty area. The scale is
            // appended before the translation, so the offset itself is not scaled.
            if (WrapMode == aaWrapMode.Stretch)
                brush.ScaleTransform(Math.Max(rect.Width, 1f) / m_image.Width, Math.Max(rect.Height, 1f) / m_image.Height, MatrixOrder.Append);
            brush.TranslateTransform(rect.X, rect.Y, MatrixOrder.Append);
            return brush;
        }

        public override aaFillBase Clone()
        {
            // Going through the constructor clones the picture again, so the copy and this fill
            // can be disposed separately.
            aaTextureFill copy = new aaTextureFill(m_image, WrapMode);
            copy.Transparency = Transparency;
            return copy;
        }

        public override void Dispose()
        {
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
        }

        internal override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write((int)WrapMode);
            // The layout is wrap mode, then byte count, then PNG bytes. Without a picture the
            // count is 0, and Load then leaves the fill without a picture.
            byte[] png = ImageToPng();
            w.Write(png.Length);
            w.Write(png);
        }

        internal override void Load(BinaryReader r, uint graphicVersion)
        {
            base.Load(r, graphicVersion);
            WrapMode = (aaWrapMode)r.ReadInt32();
            SetImageFromPng(r.ReadBytes(r.ReadInt32()));
        }

        internal override void Save(XmlDocument doc, XmlNode node)
        {
            base.Save(doc, node);
            SetAttribute(doc, node, "WrapMode", WrapMode.ToString());
            if (m_image != null)
                node.AppendChild(doc.CreateElement("Image")).InnerText = Convert.ToBase64String(ImageToPng());
        }

        internal override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value = GetAttribute(node, "WrapMode");
            // A missing attribute keeps the current wrap mode, and a missing Image element keeps
            // the current picture.
            if (value != null)
                WrapMode = (aaWrapMode)Enum.Parse(typeof(aaWrapMode), value, true);
            XmlNode image = node.SelectSingleNode("Image");
            if (image != null)
                SetImageFromPng(Convert.FromBase64String(image.InnerText));
        }

        private byte[] ImageToPng()
        {
            if (m_image == null)
                return new byte[0];
            using (MemoryStream stream = new MemoryStream())
            {
                m_image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private void SetImageFromPng(byte[] png)
        {
            // Releases the current picture first, so an empty byte array leaves the fill without
            // one.
            Dispose();
            if (png.Length > 0)
            {
                // Copying into a new Bitmap lets the stream and the decoded image be closed here;
                // an image read by Image.FromStream needs its stream kept open.
                using (MemoryStream stream = new MemoryStream(png))
                using (Image image = Image.FromStream(stream))
                    m_image = new Bitmap(image);
            }
        }
    }
}
