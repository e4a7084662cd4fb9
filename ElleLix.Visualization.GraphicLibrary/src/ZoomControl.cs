/*
 * Toolbar control that drives zoom and pan on a DesignerPanel set through DisplayControl. Button
 * clicks set the panel's ZoomMode or call Zoom, and a typed or picked percentage in the combo box
 * is parsed and passed to Zoom. The panel reports each change back through OnZoomChanged, and the
 * handler rewrites the percentage text and enables or disables the zoom buttons at the panel's
 * ZoomMin and ZoomMax. DisplayControl must be set before the toolbar is used, since most handlers
 * dereference it without a check. ZoomEventArgs carries the new factor, and ZoomHelper loads
 * images and cursors from embedded resources.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace  ElleLix.Visualization.GraphicLibrary
{

    /// <summary>
    /// User interface control exposes features to zoom in/out
    /// to the DispalyControl.
    /// </summary>
    public partial class ZoomControl : UserControl
    { 
        /// <summary>
        /// Set only by the DisplayControl setter; every handler except the drop-down handler uses
        /// it without a null check.
        /// </summary>
        private DesignerPanel m_desingerPanel;
        const int imageWidth = 16;

        private ImageList m_imageList;
        
       /// <summary>
        /// Constructor
        /// </summary>
        public ZoomControl()
        {
            // The designer items must exist before InitializeZoomToolStrip assigns their
            // ImageIndex values, so these two calls keep this order.
            InitializeComponent();
            InitializeZoomToolStrip();
        }

        /// <summary>
        /// Shows the new percentage and converts it back to a scale, so 500 becomes 5.0, before
        /// comparing it with the panel limits. At or above ZoomMax zoom-in is disabled, and at or
        /// below ZoomMin zoom-out is disabled; either limit also clears ZoomMode, so a checked tool
        /// cannot keep zooming past it. Between the limits both buttons are enabled again.
        /// </summary>
        private void DisplayControl_OnZoomChanged(object sender, ZoomEventArgs e)
        {
            cbxZoomPercent.Text = e.ZoomPercent.ToString();
            float tmpZoomScale = e.ZoomPercent / 100f;
            if (tmpZoomScale >= DisplayControl.ZoomMax)
            {
                btnZoomIn.Enabled = false;
                btnZoomIn.Checked = false;
                btnZoomIn.ImageIndex = 10;
                btnZoomOut.ImageIndex = 0;
                btnZoomOut.Enabled = true;
                DisplayControl.ZoomMode = ZoomMode.None;
            }
            else if (tmpZoomScale <= DisplayControl.ZoomMin)
            {
                btnZoomOut.Enabled = false;
                btnZoomOut.Checked = false;
                btnZoomOut.ImageIndex = 9;
                btnZoomIn.Enabled = true;
                btnZoomIn.ImageIndex = 1;
                DisplayControl.ZoomMode = ZoomMode.None;
            }
            else
            {
                btnZoomOut.ImageIndex = 0;
                btnZoomIn.ImageIndex = 1;
                btnZoomIn.Enabled = true;
                btnZoomOut.Enabled = true;
            }

        }

        /// <summary>
        /// Sets/Gets DisplayControl to be asociated with this controler
        /// </summary>
        public DesignerPanel DisplayControl
        {
            // Each assignment subscribes to the new panel's OnZoomChanged, so the value must not
            // be null, and assigning a panel again adds another subscription. Only the lower limit
            // is checked here: a panel already at or below ZoomMin starts with zoom-out disabled,
            // while the upper limit is handled only when a zoom change is reported.
            set 
            {
                m_desingerPanel = value;
                m_desingerPanel.OnZoomChanged += new ZoomChangedEvent(DisplayControl_OnZoomChanged);
                if (m_desingerPanel.ZoomScale <= m_desingerPanel.ZoomMin)
                {
                    btnZoomOut.Enabled = false;
                    btnZoomOut.Checked = false;
                    btnZoomOut.ImageIndex = 9;
                }
            }
            get { return m_desingerPanel; }
        }

        /// <summary>
        /// AddStrip cuts each embedded strip into 16-pixel-wide images, so a strip 64 pixels wide
        /// adds four entries. A missing resource adds nothing and shifts every later index, which
        /// would change what the fixed ImageIndex values below point at.
        /// </summary>
        private void InitializeZoomToolStrip()
        {            
            // zoom toolstrip
            m_imageList = new System.Windows.Forms.ImageList();
            m_imageList.ImageSize = new System.Drawing.Size(16, 16);
            m_imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            // Zoom tool tols
            ZoomHelper.AddLocaleIndependentImageList(m_imageList, "zoom_toolbar.png");
            ZoomHelper.AddLocaleIndependentImageList(m_imageList, "pan_toolbar.png");
            ZoomHelper.AddLocaleIndependentImageList(m_imageList, "zoom_toolbar_dis.png");
            ZoomHelper.AddLocaleIndependentImageList(m_imageList, "pan_toolbar_dis.png");
            toolStripPanZoom.ImageList = m_imageList;

            btnZoomOut.ImageIndex = 0;
            btnZoomIn.ImageIndex = 1;
            btnZoomNormal.ImageIndex = 2;
            btnRubberBandZoom.ImageIndex = 4;
            btnPan.ImageIndex = 7;
        }

        #region private methods
        /// <summary>
        /// Clears the active tool and unchecks the four toggle buttons; btnZoomNormal does not
        /// check on click.
        /// </summary>
        internal void ResetZoomBtnState()
        {
            DisplayControl.ZoomMode = ZoomMode.None;
            btnPan.Checked = false;
            btnZoomIn.Checked = false;
            btnZoomOut.Checked = false;
            btnRubberBandZoom.Checked = false;
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Dispatches on the item's Name. The four toggle tools exclude each other: each case sets
        /// one ZoomMode and unchecks the other three. The ternary reads Checked as it was before
        /// this click toggles it, so clicking a tool that is already checked sets ZoomMode.None.
        /// </summary>
        private void toolStripPanZoom_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Name)
            {
                case "btnZoomOut":
                    DisplayControl.ZoomMode = (btnZoomOut.Checked ? ZoomMode.None : ZoomMode.ZoomOut); // toggle
                    btnPan.Checked = false;
                    btnZoomIn.Checked = false;
                    btnRubberBandZoom.Checked = false;
                    break;
                case "btnZoomIn":
                    DisplayControl.ZoomMode = (btnZoomIn.Checked ? ZoomMode.None : ZoomMode.ZoomIn); // toggle
                    btnZoomOut.Checked = false;
                    btnRubberBandZoom.Checked = false;
                    btnPan.Checked = false;
                    break;
                case "btnZoomNormal":
                    DisplayControl.ZoomMode = ZoomMode.None;
                    // A scale of 1 is shown as 100 percent; the mode is cleared first so that no
                    // tool stays active.
                    DisplayControl.Zoom(1);
                    btnZoomOut.Checked = false;
                    btnZoomIn.Checked = false;
                    btnRubberBandZoom.Checked = false;
                    btnPan.Checked = false;
                    break;
                case "btnRubberBandZoom":
                    DisplayControl.ZoomMode = (btnRubberBandZoom.Checked ? ZoomMode.None : ZoomMode.ZoomAreaDragMode); // toggle
                    btnZoomOut.Checked = false;
                    btnZoomIn.Checked = false;
                    btnPan.Checked = false;
                    break;
                case "btnPan":
                    DisplayControl.ZoomMode = (btnPan.Checked ? ZoomMode.None : ZoomMode.PanDragMode); // toggle
                    btnZoomOut.Checked = false;
                    btnZoomIn.Checked = false;
                    btnRubberBandZoom.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// Picking a list entry applies it at once, while typed text waits for Return in
        /// cbxZoomPercent_KeyDown.
        /// </summary>
        private void cbxZoomPercent_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectionChanged();
        }

        private void cbxZoomPercent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Parses the text as a whole-number percentage and divides it by 100, so "250" becomes
        /// 2.5. Zoom is called only when that differs from the current ZoomScale.
        /// </summary>
        private void OnSelectionChanged()
        {

            try
            {
                float tmpZoom = int.Parse(cbxZoomPercent.Text.Trim()) / 100f;
                if (tmpZoom != DisplayControl.ZoomScale)
                {
                    // reset the zoom scale percent
                    DisplayControl.Zoom(tmpZoom);                    
                }
                // to reset the zoom percent when limit reached event
                if (tmpZoom != DisplayControl.ZoomScale)
                {
                    // Runs when the panel did not reach the requested scale. The text is replaced
                    // with the actual scale, truncated to an integer, so 4.999 shows as 499.
                    cbxZoomPercent.Text = ((int)(DisplayControl.ZoomScale * 100)).ToString();
                }
            }
            catch
            {
                // Empty or non-numeric text, or a value too large for int, makes int.Parse throw;
                // the text then falls back to the current scale as a percentage.
                cbxZoomPercent.Text = ((int)(DisplayControl.ZoomScale * 100)).ToString();
            }
        }

        /// <summary>
        /// Blocks every printable character that is not a digit, such as '-', '.' or a letter, so
        /// typed text stays digits; control keys such as Backspace still pass.
        /// </summary>
        private void cbxZoomPercent_KeyPress(object sender, KeyPressEventArgs e)
        {
            //sinkhole all non-numeric characters, except newline, since we'll interpret that as Enter.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '\r'))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Adjusts the list each time it opens. While the panel reports HasControl, every item
        /// after the seventh is removed, leaving 100 through 500. Otherwise the listed larger
        /// values are appended when fewer than 13 items remain.
        /// </summary>
        private void cbxZoomPercent_DropDown(object sender, EventArgs e)
        {
            if (DisplayControl != null)
            {
                int count = cbxZoomPercent.Items.Count;
                if (DisplayControl.HasControl == true) // remove some of the items
                {
                    // The loop removes the last item on each pass, so the earlier indices never
                    // shift while it runs.
                    for (int i = count; i > 7; i--)
                        cbxZoomPercent.Items.RemoveAt(i - 1);
                }
                else
                {    // add back if removed in while adding control mode
                    if (count < 13)
                        cbxZoomPercent.Items.AddRange(new object[] { "500", "700", "1000", "2000", "3000", "4000", "5000" });
                }
            }
        }
        #endregion
    }


    /// <summary>
    /// Argument for the zoom changed event
    /// </summary>
    public class ZoomEventArgs : EventArgs
    {
        float m_zoomFactor;

        /// <summary>
        /// Zoom changed event args
        /// </summary>
        /// <param name="zoomFactor"></param>
        public ZoomEventArgs(float zoomFactor)
        {
            m_zoomFactor = zoomFactor;
        }

        /// <summary>
        ///  Gets the zoom percent value.
        /// </summary>
        public int ZoomPercent
        {
            get
            {
                // Rounds rather than truncates, so factors of 2.004 and 1.996 both give 200.
                return (int)System.Math.Round((m_zoomFactor * 100));
            }
        }
    }

    internal static class ZoomHelper
    {
        const string LocaleIndependentImageResourceName = "ElleLix.Visualization.GraphicLibrary.Touch.Images";
        /// <summary>
        /// Creates raw local independent cursors from a resource name. This
        /// is normally a "cur" extension file.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        internal static System.Windows.Forms.Cursor GetLocaleIndependentCursor(string resourceName)
        {
            System.Windows.Forms.Cursor resultCursor = null;
            System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(LocaleIndependentImageResourceName + "." + resourceName);
            if (resourceStream != null)
            {
                resultCursor = new System.Windows.Forms.Cursor(resourceStream);
                resourceStream.Close();
            }
            return resultCursor;

        }

        /// <summary>
        ///  Adds a local independent image to the specified image list. Uses
        ///  raw resources to create the images so that locale does not affect
        ///  the picture.
        /// </summary>
        /// <param name="imageList"></param>
        /// <param name="resourceName"></param>
        internal static void AddLocaleIndependentImageList(ImageList imageList, string resourceName)
        {
            System.Drawing.Image image = GetLocaleIndependentImage(resourceName);
            if (image != null)
            {
                imageList.Images.AddStrip(image);
            }
        }

        /// <summary>
        /// Gets a local independent image from the specified raw name. This normally
        /// pulls up an image from Touch/Images directory and creates an image based
        /// on the local independent mechanism.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <returns></returns>
        internal static System.Drawing.Image GetLocaleIndependentImage(string resourceName)
        {
            // Returns null when no resource matches. Unlike the cursor path, this stream is not
            // closed, because a Bitmap created from a stream needs the stream to stay open for the
            // bitmap's lifetime.
            System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(LocaleIndependentImageResourceName + "." + resourceName);
            if (resourceStream != null)
            {
                return new System.Drawing.Bitmap(resourceStream);
            }
            return null;
        }

    }
}
