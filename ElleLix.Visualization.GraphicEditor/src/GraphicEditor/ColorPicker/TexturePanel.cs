/*
 * Paints the texture fill held by the dialog given to Initialize, reading it again on every paint,
 * so an Invalidate is enough after the texture or its wrap mode changes. Nothing is drawn before
 * Initialize, or while the fill or its image is missing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Shows the dialog's texture fill: its image tiled or stretched over the panel.
    /// </summary>
    public class TexturePanel : Panel
    {
        private aaFillStyleSelectionDialog m_dialog;

        public TexturePanel()
        {
            DoubleBuffered = true;
        }

        public void Initialize(aaFillStyleSelectionDialog dialog)
        {
            m_dialog = dialog;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            aaTextureFill texture = m_dialog != null ? m_dialog.TextureFill : null;
            if (texture == null || texture.Image == null)
                return;
            // Tile repeats the image at its own size from the panel's origin; any other wrap mode
            // scales one copy of the image to fill the whole client area.
            if (texture.WrapMode == aaWrapMode.Tile)
            {
                using (TextureBrush brush = new TextureBrush(texture.Image, WrapMode.Tile))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            else
            {
                e.Graphics.DrawImage(texture.Image, ClientRectangle);
            }
        }
    }
}
