using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// A borderless form that drops down from a button (below it, or above it when the anchor says
    /// so or the screen has no room) and closes when it loses the focus or Escape is pressed.
    /// </summary>
    public class aaDropDownForm : Form
    {
        protected aaDropDownAnchor m_dropDownAnchor;
        private IDropDownButton m_dropDownButton;

        /// <summary>
        /// For the designer.
        /// </summary>
        protected aaDropDownForm()
        {
        }

        public aaDropDownForm(IDropDownButton dropDownButton)
        {
            m_dropDownButton = dropDownButton;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            KeyPreview = true;
        }

        /// <summary>
        /// Back color of the button while the form is dropped down.
        /// </summary>
        internal virtual Color DroppedStateBackColor
        {
            get { return SystemColors.Control; }
        }

        /// <summary>
        /// True when the form's border is left open on the side that touches the button, so the two
        /// look as one.
        /// </summary>
        internal bool IntegrateBorderWithDropDownButton { get; set; }

        internal aaDropDownAnchor DropDownAnchor
        {
            get { return m_dropDownAnchor; }
            set { m_dropDownAnchor = value; }
        }

        /// <summary>
        /// Places the form at its button, inside the screen.
        /// </summary>
        protected void SetDropDownLocation()
        {
            if (m_dropDownButton == null)
                return;
            Rectangle button = m_dropDownButton.ScreenBounds;
            Rectangle screen = Screen.FromRectangle(button).WorkingArea;
            bool right = m_dropDownAnchor == aaDropDownAnchor.BottomRight || m_dropDownAnchor == aaDropDownAnchor.TopRight;
            bool above = m_dropDownAnchor == aaDropDownAnchor.TopLeft || m_dropDownAnchor == aaDropDownAnchor.TopRight;
            if (!above && button.Bottom + Height > screen.Bottom)
                above = true;
            int x = right ? button.Right - Width : button.Left;
            int y = above ? button.Top - Height : button.Bottom;
            Location = new Point(Math.Max(screen.Left, Math.Min(x, screen.Right - Width)), Math.Max(screen.Top, y));
        }

        /// <summary>
        /// Closes the drop-down and tells its button.
        /// </summary>
        protected void CloseDropDown()
        {
            if (m_dropDownButton != null)
                m_dropDownButton.DroppedDown = false;
            Hide();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_dropDownButton != null)
                m_dropDownButton.DroppedDown = true;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (Visible)
                CloseDropDown();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
                CloseDropDown();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle border = new Rectangle(0, 0, Width - 1, Height - 1);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, border);
            if (IntegrateBorderWithDropDownButton && m_dropDownButton != null)
            {
                // The edge under the button is drawn in the back color, leaving it open.
                int width = Math.Min(m_dropDownButton.ScreenBounds.Width, Width) - 2;
                using (Pen pen = new Pen(BackColor))
                    e.Graphics.DrawLine(pen, 1, 0, width, 0);
            }
        }
    }
}
