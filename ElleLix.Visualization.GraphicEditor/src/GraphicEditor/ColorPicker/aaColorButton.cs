using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A button that shows a color or a fill style and opens the fill style dialog to change it:
    /// the solid color page only (ColorOnly, reported through ColorChanged) or all fill pages
    /// (reported through FillStyleChanged).
    /// </summary>
    public class aaColorButton : aaFlatButton
    {
        private Color m_color = Color.Empty;
        private aaFillStyle m_fillStyle;
        private aaFillStyleChangeType m_fillStyleChange = aaFillStyleChangeType.Fill;
        private int m_checkerImageScale = 1;

        public event ColorChangedEventHandler ColorChanged;
        public event aaStyleChangedEventHandler FillStyleChanged;

        public aaColorButton()
        {
            EnablePreview = true;
            UpdateEditorPreview = true;
        }

        /// <summary>
        /// The color shown: the first color of the fill style, or the color set when there is none.
        /// </summary>
        public Color Color
        {
            get { return m_fillStyle != null ? m_fillStyle.Color1 : m_color; }
            set
            {
                m_color = value;
                if (m_fillStyle != null)
                    m_fillStyle.Color1 = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The fill style shown; the button keeps its own copy.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public aaFillStyle FillStyle
        {
            get { return m_fillStyle; }
            set
            {
                if (m_fillStyle != null && m_fillStyle != value)
                    m_fillStyle.Dispose();
                m_fillStyle = value != null ? value.Clone() : null;
                Invalidate();
            }
        }

        /// <summary>
        /// True when the dialog offers solid colors only.
        /// </summary>
        public bool ColorOnly { get; set; }

        /// <summary>
        /// True when the swatch fills the whole button (as in a grid cell).
        /// </summary>
        public bool CellPreview { get; set; }

        /// <summary>
        /// Zoom of the checker board drawn behind a transparent swatch.
        /// </summary>
        public int CheckerImageScale
        {
            get { return m_checkerImageScale; }
            set { m_checkerImageScale = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>
        /// True when the dialog may preview its choice on the selected elements.
        /// </summary>
        public bool EnablePreview { get; set; }

        /// <summary>
        /// Which style of the elements the choice is for.
        /// </summary>
        public aaFillStyleChangeType FillStyleChange
        {
            get { return m_fillStyleChange; }
            set { m_fillStyleChange = value; }
        }

        /// <summary>
        /// True when the dialog shows the choice without letting it change.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// True when the color dialog offers transparency.
        /// </summary>
        public bool ShowTransparency { get; set; }

        /// <summary>
        /// Caption of the dialog.
        /// </summary>
        public string StyleDialogText { get; set; }

        /// <summary>
        /// True when the dialog updates the editor while the transparency changes.
        /// </summary>
        public bool UpdateEditorPreview { get; set; }

        /// <summary>
        /// The editor the dialog belongs to (its custom colors, services and session settings), or
        /// null.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public aaGraphicEditorForm EditorForm { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowStyleDialog();
        }

        /// <summary>
        /// Opens the fill style dialog on the button's color or fill style and takes the choice.
        /// </summary>
        public DialogResult ShowStyleDialog()
        {
            using (aaFillStyleSelectionDialog dialog = new aaFillStyleSelectionDialog(EditorForm))
            {
                if (!string.IsNullOrEmpty(StyleDialogText))
                    dialog.Text = StyleDialogText;
                dialog.UpdateEditorPreview = UpdateEditorPreview;
                if (ReadOnly)
                    dialog.ReadOnly = true;
                if (!EnablePreview)
                    dialog.EnablePreview(false);

                DialogResult result;
                if (ColorOnly)
                {
                    result = dialog.ShowColorDialog(Color, ShowTransparency);
                    if (result == DialogResult.OK && !ReadOnly)
                    {
                        int transparency = ShowTransparency ? dialog.Transparency : 0;
                        Color = Color.FromArgb((int)Math.Round(255 * (100 - transparency) / 100.0), dialog.NewColor);
                        if (ColorChanged != null)
                            ColorChanged(this, new ColorChangedEventArgs(Color, transparency));
                    }
                }
                else
                {
                    aaFillStyle current = m_fillStyle != null ? m_fillStyle.Clone() : new aaFillStyle(new aaColor(m_color));
                    using (current)
                    {
                        result = dialog.ShowStyleDialog(current, m_fillStyleChange, current.FillType);
                    }
                    if (result == DialogResult.OK && !ReadOnly)
                    {
                        aaFillStyle chosen = dialog.FillStyle;
                        if (chosen != null)
                        {
                            FillStyle = chosen;
                            chosen.Dispose();
                            if (FillStyleChanged != null)
                                FillStyleChanged(this, new aaStyleChangedEventArgs(m_fillStyle));
                        }
                    }
                }
                return result;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle swatch = ClientRectangle;
            if (!CellPreview)
                swatch.Inflate(-4, -4);
            if (swatch.Width <= 0 || swatch.Height <= 0)
                return;
            if (m_fillStyle != null)
            {
                if (m_fillStyle.FillType == aaFillType.NoFill)
                {
                    e.Graphics.DrawLine(Pens.Red, swatch.Left, swatch.Bottom, swatch.Right, swatch.Top);
                }
                else
                {
                    if (m_fillStyle.Transparency > 0)
                        DrawChecker(e.Graphics, swatch);
                    using (Brush brush = m_fillStyle.CreateBrush(swatch))
                    {
                        if (brush != null)
                            e.Graphics.FillRectangle(brush, swatch);
                    }
                }
            }
            else if (m_color != Color.Empty)
            {
                if (m_color.A < 255)
                    DrawChecker(e.Graphics, swatch);
                using (SolidBrush brush = new SolidBrush(m_color))
                    e.Graphics.FillRectangle(brush, swatch);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
        }

        private void DrawChecker(Graphics g, Rectangle bounds)
        {
            HatchStyle style = m_checkerImageScale > 1 ? HatchStyle.LargeCheckerBoard : HatchStyle.SmallCheckerBoard;
            using (HatchBrush checker = new HatchBrush(style, Color.LightGray, Color.White))
                g.FillRectangle(checker, bounds);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_fillStyle != null)
            {
                m_fillStyle.Dispose();
                m_fillStyle = null;
            }
            base.Dispose(disposing);
        }
    }
}
