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
        private bool m_imageOnly;
        private bool m_pressed;
        private Color m_borderColor = SystemColors.ControlDark;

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

        /// <summary>
        /// True when the button shows its image and no text.
        /// </summary>
        public bool ImageOnly
        {
            get { return m_imageOnly; }
            set
            {
                m_imageOnly = value;
                if (value)
                    base.Text = string.Empty;
            }
        }

        /// <summary>
        /// True when the button looks pressed while the mouse button is down on it.
        /// </summary>
        public bool PushButton { get; set; }

        /// <summary>
        /// True when a click switches the button between selected and not selected.
        /// </summary>
        public bool ToggleButton { get; set; }

        /// <summary>
        /// True when the button looks hovered over while it has the focus.
        /// </summary>
        public bool HoverOverOnFocus { get; set; } = true;

        /// <summary>
        /// True when the button is selected while it has the focus.
        /// </summary>
        public bool SelectionChangeOnFocus { get; set; } = true;

        /// <summary>
        /// Takes the colors of the current theme.
        /// </summary>
        public void UpdateThemeColors()
        {
            m_borderColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ControlBorderColor);
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            if (ToggleButton)
                Selected = !Selected;
            base.OnClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            if (HoverOverOnFocus)
                Hover = true;
            if (SelectionChangeOnFocus)
                Selected = true;
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (HoverOverOnFocus)
                Hover = false;
            if (SelectionChangeOnFocus)
                Selected = false;
            base.OnLostFocus(e);
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = m_imageOnly ? string.Empty : value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_pressed = false;
            Invalidate();
            base.OnMouseUp(e);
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
            if (PushButton && m_pressed)
            {
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.SunkenOuter);
            }
            else if (m_drawBorderAllways || m_hover || m_selected)
            {
                using (Pen border = new Pen(m_borderColor.IsEmpty ? SystemColors.ControlDark : m_borderColor))
                    e.Graphics.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
