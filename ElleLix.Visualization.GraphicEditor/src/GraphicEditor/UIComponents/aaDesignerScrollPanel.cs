using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// Summary description for aaDesignerScrollPanel.
	/// </summary>
	public class aaDesignerScrollPanel : Panel
	{
		public aaDesignerPanel m_DisplayControl;
        private System.ComponentModel.Container components = null;

		public aaDesignerScrollPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// this represents that on a single paint event call will be 
			// made only once even if the region is invalidated multiple
			// times.  this is gives performance enhancements in case
			// of constantly invalidating regions.
			// DoubleBuffer support was added so that we will not see any 
			// flickering problem when the container/canvas sizes get changed
			this.SetStyle(ControlStyles.UserPaint 
				| ControlStyles.ResizeRedraw
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer,
				true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_DisplayControl = new aaDesignerPanel();
			this.SuspendLayout();
			// 
			// m_designerPanel
			// 
			this.m_DisplayControl.AccessibleDescription = "m_designerPanel";
			this.m_DisplayControl.AccessibleName = "m_designerPanel";
			this.m_DisplayControl.GraphicContainer = null;
			this.m_DisplayControl.Location = new System.Drawing.Point(0, 0);
			this.m_DisplayControl.Mode = aaDrawingMode.Selection;
			this.m_DisplayControl.Name = "m_DisplayControl";
			this.m_DisplayControl.Size = new System.Drawing.Size(496, 408);
			this.m_DisplayControl.TabIndex = 0;
			this.Controls.Add(this.m_DisplayControl);

			// 
			// aaDesignerScrollPanel
			// 
			this.Name = "aaDesignerScrollPanel";
			this.Size = new System.Drawing.Size(560, 472);
			this.ResumeLayout(false);
		}
		#endregion

		#region Support For Extended Canvas

		/// <summary>
		/// Get the designer view size based on the container size and zoom value.
		/// </summary>
        internal bool UpdateScrollPositions()
		{
			// Returns true only when the designer panel was actually resized; false when there is
			// nothing to size or nothing changed.
			if (m_DisplayControl == null || m_DisplayControl.m_rootContainer == null)
			{
                return false;
			}
			// Calcuate the display zoom size.
			Size size = m_DisplayControl.GetDesignerPanelSize();

			// see if this is a big container then adjust the scroll bar with to handle smoothly
			int actualClientWidth = ((this.Height < size.Height) ? 
				this.Width - SystemInformation.VerticalScrollBarWidth : 
				this.Width);
			
			// see if this is a big container then adjust the scroll bar with to handle smoothly
			int actualClientHeight = ((this.Width < size.Width) ?
				this.Height - SystemInformation.HorizontalScrollBarHeight :
				this.Height);

			// Get the maximum size
			int newWidth = Math.Max(actualClientWidth, size.Width);
			// The panel is never smaller than the visible area, which excludes a scroll bar when
			// the content overflows the other direction. Example: a 560x472 panel with content
			// 800x300 gives a client height of 472 minus the horizontal bar height and a panel
			// width of 800.
			int newHeight = Math.Max(actualClientHeight, size.Height);

           
            // While the mouse is held the panel may only grow: if either new dimension is smaller,
            // the whole update is skipped, even when the other one grows.
            if (m_DisplayControl.m_isMouseDown)
            {
                // While drawing if we can grow smaller dont take it...
                if ((newHeight < m_DisplayControl.Height) || (newWidth < m_DisplayControl.Width))
                {
                    return false;
                }
            }
            
            // Compare and make any changes
			if (newWidth == m_DisplayControl.Width && newHeight == m_DisplayControl.Height)
			{
				return false;
			}

			// resize the designer panel size
			this.SuspendLayout();
			// Auto-scroll is switched off while the child is resized and switched back on
			// afterwards with the zoomed content size as its minimum.
			this.AutoScrollMinSize = new System.Drawing.Size(0,0);
			this.AutoScroll = false;
			m_DisplayControl.Width = newWidth;
			m_DisplayControl.Height = newHeight;
			
			this.ResumeLayout(false);
			this.AutoScrollMinSize = size;
			this.AutoScroll = true;
            if (this.Parent != null)
            {
                // The zoom dialog is refreshed only when this panel sits two levels below the
                // editor form and the dialog is showing.
                if (this.Parent.Parent is aaGraphicEditorForm)
                {
                    aaGraphicEditorForm gEditor = this.Parent.Parent as aaGraphicEditorForm;
                    if (gEditor != null)
                    {
                        if (gEditor.m_zoomDlg != null && gEditor.m_zoomDlg.Visible)
                        {
                            gEditor.m_zoomDlg.CalculateBounds(true);
                        }
                    }
                }
            }

            return true;
		}

		/// <summary>
		/// Override the on resize event handler.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Update scroll position when resizing
			UpdateScrollPositions();
		}

		/// <summary>
		/// Override the mouse scroll event handler
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// With Ctrl held the wheel event is not passed on, so the panel does not scroll.
			if((ModifierKeys & Keys.Control) != Keys.Control)
			{
				// Inform the display control : Required to erase
				// the Temporary Drawing Pad prior to it being
				// reset due to scrolling
				if( m_DisplayControl != null )
				{
					m_DisplayControl.OnBeforeScroll();
				}

				// Seems ok to default
				base.OnMouseWheel (e);
			}
		}
		/// <summary>
		/// Both paint overrides draw nothing; after a resize the child panel is at least as large
		/// as the client area and covers it.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		#endregion
	}
}
