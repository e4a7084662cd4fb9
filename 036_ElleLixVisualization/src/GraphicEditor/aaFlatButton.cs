using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// A flat button that shows its image or text with no 3-D frame. A border is drawn while the
    /// mouse is over it (Hover), while it is Selected, or always when DrawBorderAllways is set.
    /// </summary>
    public class aaFlatButton : Button
    {
        private bool m_drawBorderAllways;
        private bool m_hover;
        private bool m_selected;

        public aaFlatButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
        }

        public bool DrawBorderAllways
        {
            get { return m_drawBorderAllways; }
            set { m_drawBorderAllways = value; Invalidate(); }
        }

        public bool Hover
        {
            get { return m_hover; }
            set { m_hover = value; Invalidate(); }
        }

        public bool Selected
        {
            get { return m_selected; }
            set { m_selected = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Hover = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Hover = false;
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_drawBorderAllways || m_hover || m_selected)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
