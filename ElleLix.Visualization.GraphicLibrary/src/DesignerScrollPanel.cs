/*
 * A user control that hosts one docked DesignerPanel and resizes, rescales and re-fonts it to fit
 * the panel's own laid-out size, switching on auto-scroll when that content is larger than the
 * visible area. UpdateScrollPositions does this work, and a reentrancy flag stops it from running
 * again while its own resizing triggers further layout. Focusing a child never scrolls the view,
 * and a wheel turned with Ctrl held is kept from the default scroll handling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicLibrary
{
    public class DesignerScrollPanel : UserControl
    {
        /// <summary>
        /// Set for the whole run of UpdateScrollPositions, so any nested call made during its own
        /// layout changes returns false at once.
        /// </summary>
        internal bool m_isUpdateScrollInProgress = false;

        private System.ComponentModel.Container components;

        internal DesignerPanel m_DisplayControl;

        public DesignerScrollPanel()
        {
            InitializeComponent();
            this.SetStyle(
                ControlStyles.AllPaintingInWmPaint | 
                ControlStyles.UserPaint | 
                ControlStyles.DoubleBuffer | 
                ControlStyles.ResizeRedraw
                , true);

            // Captures the starting font size once; UpdateScrollPositions multiplies this stored
            // value by ZoomScale instead of by the current font size.
            this.m_DisplayControl.OriginalFontSize = this.m_DisplayControl.Font.Size;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_DisplayControl = new DesignerPanel();
            this.SuspendLayout();
            this.m_DisplayControl.AccessibleDescription = "m_designerPanel";
            this.m_DisplayControl.AccessibleName = "m_designerPanel";
            this.m_DisplayControl.Location = new System.Drawing.Point(0, 0);
            this.m_DisplayControl.Name = "m_DisplayControl";
            this.m_DisplayControl.Size = new System.Drawing.Size(496, 408);
            this.m_DisplayControl.Dock = DockStyle.Fill;
            this.m_DisplayControl.TabIndex = 0;
            this.Controls.Add(this.m_DisplayControl);
            this.Name = "aaDesignerScrollPanel";
            this.Size = new System.Drawing.Size(560, 472);
            this.BackColor = System.Drawing.Color.White;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns true only when the display control was actually rescaled; it returns false when
        /// the flag is set, the control is null, or the size would not change.
        /// </summary>
        internal bool UpdateScrollPositions()
        {
            if (m_DisplayControl == null || m_isUpdateScrollInProgress)
            {
                return false;
            }

            m_isUpdateScrollInProgress = true;

            try
            {
                Size panelSize = m_DisplayControl.GetDesignerPanelSize();

                //get scale factor between before and after resize.
                float scaleFactor = (float)panelSize.Width / m_DisplayControl.Size.Width;

                // get where the width and height would be w/out scroll bars
                int theoreticalWidth = (panelSize.Height > this.Height) ? this.Width - SystemInformation.VerticalScrollBarWidth : this.Width;
                // A scroll bar is allowed for in one dimension only when the content overflows the
                // other. For example, with this control at 560x472 and the panel at 800x300, the
                // width 800 overflows, so the height becomes 472 minus the horizontal bar height,
                // while the width stays 560.
                int theoreticalHeight = (panelSize.Width > this.Width) ? this.Height - SystemInformation.HorizontalScrollBarHeight : this.Height;


                // if theoretical width and displaycontrol are the same we don't need to do
                // anything
                int newWidth = System.Math.Max(theoreticalWidth, panelSize.Width);
                // Each dimension is at least the visible area, so small content still fills the
                // control. In the example above this gives a width of 800 and a height of 472
                // minus the bar height.
                int newHeight = System.Math.Max(theoreticalHeight, panelSize.Height);

                if (newWidth == m_DisplayControl.Width &&
                    newHeight == m_DisplayControl.Height)
                {
                    return false;
                }

                // resize to bounds of UC.
                this.SuspendLayout();

                // reset minsize and turn off scrolling
                this.AutoScrollMinSize = new Size(0, 0);
                // Scrolling is switched off while the control is scaled and is switched back on
                // afterwards.
                this.AutoScroll = false;

                // Move the controls and change the font size accordingly.
                m_DisplayControl.Scale(new SizeF(scaleFactor, scaleFactor));

                // The font is rebuilt from the stored original size times ZoomScale, so repeated
                // zooms do not compound on an already scaled font.
                m_DisplayControl.Font = new Font(this.Font.FontFamily, (float)(m_DisplayControl.OriginalFontSize * m_DisplayControl.ZoomScale), this.Font.Style, this.Font.Unit, ((byte)(0)));
                this.ResumeLayout(false);

                // must set layed out size after scale, otherwise look bad when zoom <
                // 100%
                if (panelSize.Width > theoreticalWidth || panelSize.Height > theoreticalHeight)
                {
                    // A minimum scroll size is set only when the content overflows; otherwise it
                    // stays at zero, which was set above, and no scroll bars appear.
                    this.AutoScrollMinSize = panelSize;
                }
                this.AutoScroll = true;

                return true;
            }
            finally
            {
                // Cleared in finally so an exception cannot leave later calls permanently blocked.
                m_isUpdateScrollInProgress = false;
            }
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            // Returning the current display location means giving focus to a child leaves the
            // scroll position where it is.
            return this.DisplayRectangle.Location;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The default wheel scrolling runs only when Ctrl is not held.
            if ((ModifierKeys & Keys.Control) != Keys.Control)
                base.OnMouseWheel(e);
        }
    }
}
