/*
 * Shows one GPI value from a GPIndexCalculator in a dialog, with a legend and a collapsible,
 * sortable grid of counter rows. The two-argument constructor builds a GPIViewModel from the
 * calculator. It turns the model's counters into CounterItem rows with display-formatted times and
 * writes the value label, so it must run before Load. Load applies localized texts, binds the grid
 * sorted by time descending, works out the collapsed height and applies saved
 * GPIWindowPreferences. The collapse button, WndProc and Resize keep the window size consistent
 * with the grid's visibility, and OnClosed writes the final state back into GPIWindowPreferences.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ElleLix.Visualization.GPI.GPICalculator;

namespace ElleLix.Visualization.GraphicEditor.GPI
{
    /// <summary>
    /// New GPI window which shows GPI value along its details grid
    /// </summary>
    public class GPIWindow : Form
    {        
        /// <summary>
        /// Loaded in Form1_Load and shown on the toggle button while the grid is visible; released
        /// in Dispose.
        /// </summary>
        private Image collapseImage;
        /// <summary>
        /// Shown on the toggle button while the grid is hidden; released in Dispose.
        /// </summary>
        private Image expandImage;
        /// <summary>
        /// Last sort direction, shared by all three columns, so a click on any header flips it from
        /// whatever the previous click left.
        /// </summary>
        private SortOrder direction;
        /// <summary>
        /// Form height with the grid hidden, computed once in Form1_Load from the panel heights.
        /// </summary>
        private int minimumWindowHeight;
        /// <summary>
        /// Form height captured in Form1_Load before saved preferences are applied; expanding grows
        /// the form back to at least this.
        /// </summary>
        private int originalWindowHeight;
        /// <summary>
        /// Form width captured with the height; used to size the collapsed window in WndProc.
        /// </summary>
        private int originalWindowWidth;

        private GPIViewModel gpiViewModel;
        /// <summary>
        /// Set once the restore bounds of a maximized window have been copied into preferences on
        /// collapse, so later collapses don't overwrite them; cleared when collapsing while
        /// minimized.
        /// </summary>
        private bool restoreWindowPreferences;

        private IContainer components;
        private Panel panelGPILegends;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel pnlGPIValue;
        private Panel pnlTop;
        private Label label7;
        private Label label8;
        private Label label5;
        private Label label6;
        private Label label4;
        private Label label3;
        private Label lblLegendHeading;
        private Panel pnlDetails;
        private Label GPIDetailsLabel;
        private aaFlatButton m_collapseButton;
        private Panel pnlBottom;
        private Button buttonOK;
        private Panel pnlGrid;
        private DataGridView datagridCounters;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn m_columnDescription;
        private DataGridViewTextBoxColumn m_columnCount;
        private DataGridViewTextBoxColumn m_columnTime;
        private Label GPILabel;
        private Panel panel1;
        private Panel pnlTable;

        /// <summary>
        /// Create a gpi window
        /// </summary>
        public GPIWindow()
        {
            // With this constructor GPICounterItems stays null, so Load binds no rows.
            InitializeComponent();
        }

        /// <summary>
        /// Crate a GPI window
        /// </summary>
        /// <param name="gpiCalculator">gpi calculator</param>
        /// <param name="title">super title to the window.(Ex: Glxayname.ObjectName)</param>
        public GPIWindow(GPIndexCalculator gpiCalculator, string title)
        {
            this.InitializeComponent();
            // Clips the panel to a rounded rectangle 10 pixels smaller than the panel on each
            // axis, with 20 by 20 corner ellipses; at the designer size of 140 by 140 the region
            // spans 0 to 130.
            pnlGPIValue.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, pnlGPIValue.Width - 10, pnlGPIValue.Height - 10, 20, 20)); //Round corners of GPI value border
            panel1.Region = Region.FromHrgn(CreateRoundRectRgn(0, 0, panel1.Width - 10, panel1.Height - 10, 20, 20)); //Round corners of GPI


            // The caller's title is inserted into the localized window title format.
            this.Text = string.Format(CultureInfo.CurrentCulture, aaGraphicEditorResource.GetString("GPI.WindowTitle"), title);
            if (this.gpiViewModel == null)
            {
                this.gpiViewModel = new GPIViewModel(gpiCalculator);
                // Rows are converted once here; every later sort reorders this list into a new
                // array.
                this.GPICounterItems = GetCouterItems(this.gpiViewModel.CounterItems);
                // One decimal place in the current culture, e.g. 4.25 shows as "4.3" where '.' is
                // the decimal separator.
                this.GPILabel.Text = string.Format(CultureInfo.CurrentCulture, "{0:0.0}", this.gpiViewModel.GPIValue);
            }
            
        }        

        #region Properties
        /// <summary>
        /// Gets or sets the counter items
        /// </summary>
        internal List<CounterItem> GPICounterItems { get; set; }
        #endregion

        #region Methods        
        /// <summary>
        /// Dispose all referneced objects
        /// </summary>
        /// <param name="disposing">flag to dispose all referenced managed objects</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Fields are nulled after disposal so a second Dispose call skips them.
            if (this.collapseImage != null)
            {
                this.collapseImage.Dispose();
                this.collapseImage = null;
            }

            if (this.expandImage != null)
            {
                this.expandImage.Dispose();
                this.expandImage = null;
            }

            if (this.pnlGPIValue != null)
            {
                this.pnlGPIValue.Dispose();
                this.pnlGPIValue = null;
            }

            if (this.gpiViewModel != null)
            {
                this.gpiViewModel.Dispose();
                this.gpiViewModel = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// on closing form
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // Preferences are captured before the base close runs, while WindowState and the
            // grid's visibility still hold their final values.
            this.SaveWindowPreferences();
            base.OnClosed(e);
        }

        /// <summary>
        /// Escape key to close window
        /// </summary>
        /// <param name="e">event args</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e == null)
            {
                // Guards the override, since e is read after the base call.
                throw new System.ArgumentNullException("e");
            }

            // KeyPreview is set in InitializeComponent, so this sees keys pressed in any child
            // control, including the grid.
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        ///  Set window preferences
        /// </summary>
        private void SetWindowPreferences()
        {
            // Saved location and size are applied only after SaveWindowPreferences has cleared
            // isFirstTime on a previous close.
            if (!GPIWindowPreferences.Default.isFirstTime)
            {
                // Manual start is needed; otherwise the designer's CenterParent would override the
                // stored location.
                this.StartPosition = FormStartPosition.Manual;
                this.DesktopLocation = GPIWindowPreferences.Default.LocationDetail;

                Size newWindowSize = new Size(GPIWindowPreferences.Default.WindowWidth, GPIWindowPreferences.Default.WindowHeight);
                this.Size =  newWindowSize;

                if (GPIWindowPreferences.Default.IsMaximizedState)
                {
                    WindowState = FormWindowState.Maximized;
                }
            }

            // Grid visibility is restored on every load, including the first, from the saved flag.
            pnlGrid.Visible = GPIWindowPreferences.Default.IsDetailsShown;
        }

        /// <summary>
        /// Form1_Load: initialize the form setting
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">events args</param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Images and texts are set here rather than in the constructor, so they are in place
            // before the form is first shown.
            this.collapseImage = aaGraphicEditorResource.GetLocaleIndependentImage("GPIDetails_Collapse20.png");           
            this.expandImage = aaGraphicEditorResource.GetLocaleIndependentImage("GPIDetails_Expand20.png");
            this.buttonOK.Text = aaGraphicEditorResource.GetString("GPIWindow.OK");
            this.GPIDetailsLabel.Text = aaGraphicEditorResource.GetString("GPIWindow.Details");
            this.m_collapseButton.Image = this.collapseImage;
            this.Icon = aaGraphicEditorResource.GetLocaleIndependentIcon("GPI3232.ico");
            this.lblLegendHeading.Text = aaGraphicEditorResource.GetString("GPI.LegendTitle");
            this.label3.Text = aaGraphicEditorResource.GetString("GPI.LegendGPIBreakup1");
            this.label4.Text = aaGraphicEditorResource.GetString("GPI.LegendGPIBreakup1Description");
            this.label6.Text = aaGraphicEditorResource.GetString("GPI.LegendGPIBreakup2");
            this.label5.Text = aaGraphicEditorResource.GetString("GPI.LegendGPIBreakup2Description");
            this.label8.Text = aaGraphicEditorResource.GetString("GPI.LegendGPIBreakup3");
            this.label7.Text = aaGraphicEditorResource.GetString("GPI.LegendGPIBreakup3Description");

            // Columns are bound by their DataPropertyName only; no extra columns are generated
            // from CounterItem.
            this.datagridCounters.AutoGenerateColumns = false;
            if (this.GPICounterItems != null)
            {
                this.datagridCounters.DataSource = this.GPICounterItems;
                this.direction = SortOrder.Descending;
                // Time holds strings such as "<1" or "12.3", so it is ordered with
                // SemiNumericComparer rather than plain string order; direction starts as
                // Descending so the first header click sorts ascending.
                this.datagridCounters.DataSource = this.GPICounterItems.OrderByDescending(s => s.Time, new SemiNumericComparer()).ToArray();
            }

            //Set window prefrences
            this.originalWindowHeight = this.Height;           
            // Width and height are captured before SetWindowPreferences so they reflect the
            // designer layout, not a saved size.
            this.originalWindowWidth = Width;
            // Height of everything except the grid body, e.g. with designer sizes 150 + 40 + 37 +
            // 329 − 292 = 264.
            this.minimumWindowHeight = pnlTop.Height + pnlDetails.Height + pnlBottom.Height + pnlTable.Height - datagridCounters.Height;
            // The current width becomes the minimum width, so the window can't be made narrower
            // than its layout at load.
            MinimumSize = new Size(this.Width, this.minimumWindowHeight);           

            //set the sorting symbol for the default sorted column
            this.m_columnTime.HeaderCell.SortGlyphDirection = SortOrder.Descending;            

            // Setup the window preferences.
            this.SetWindowPreferences();
            // Runs after SetWindowPreferences because the saved flag may have hidden the grid.
            this.UpdateExpandImage();           
        }
     
        /// <summary>
        /// Shrink details window
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">events args</param>
        private void CollapseButton_Click(object sender, EventArgs e)
        {
            // Toggles first so UpdateExpandImage and the branch below see the new state.
            pnlGrid.Visible = !pnlGrid.Visible;
            this.UpdateExpandImage();

            // Expanding
            if (pnlGrid.Visible)
            {
                 // Only grows the window; a larger size chosen by the user is kept.
                 if (Size.Height < this.originalWindowHeight)
                    {
                       Size = new Size(Size.Width, this.originalWindowHeight);
                    }

            }
            else
            {
                // Shrinking
                // Save the current window size to be used for resizing back to it.
                if (this.WindowState == FormWindowState.Maximized &&
                    this.restoreWindowPreferences == false)
                {
                    // RestoreBounds holds the pre-maximize size, which WndProc uses when a restore
                    // arrives while the grid is visible.
                    GPIWindowPreferences.Default.WindowHeight = this.RestoreBounds.Height;
                    GPIWindowPreferences.Default.WindowWidth = this.RestoreBounds.Width;
                    this.restoreWindowPreferences = true;
                }

                if (WindowState == FormWindowState.Minimized)
                {
                    this.restoreWindowPreferences = false; 
                }
                // Shrinks to the height that leaves only the top, details and button areas.
                Size = new Size(Size.Width, this.minimumWindowHeight);
            }
        }

        /// <summary>
        /// Update expand collapse image
        /// </summary>
        private void UpdateExpandImage()
        {
            // The form has AutoSize set, so GrowOnly lets the user resize freely while the grid
            // shows, and GrowAndShrink makes the collapsed form fit its content with no size grip.
            if (pnlGrid.Visible)
            {
                m_collapseButton.Image = this.collapseImage;
                AutoSizeMode = AutoSizeMode.GrowOnly;
                SizeGripStyle = SizeGripStyle.Show;
            }
            else
            {
                m_collapseButton.Image = this.expandImage;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                SizeGripStyle = SizeGripStyle.Hide;
            }
        }

        /// <summary>
        /// Close the from window
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">events arg</param>
        private void ButtonOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// save the window preferences
        /// </summary>
        private void SaveWindowPreferences()
        {
            // Save the maximized state
            GPIWindowPreferences.Default.IsMaximizedState = WindowState == FormWindowState.Maximized ? true : false;
            // Save the window location information
            GPIWindowPreferences.Default.LocationDetail = this.Location;
            // Save the window size information
            GPIWindowPreferences.Default.WindowHeight = Height;
            // These size values are what SetWindowPreferences applies on the next open.
            GPIWindowPreferences.Default.WindowWidth = Width;
            // Marks that stored values now exist, so the next load applies them.
            GPIWindowPreferences.Default.isFirstTime = false;
            // Records whether the grid was shown, so the next window opens the same way.
            GPIWindowPreferences.Default.IsDetailsShown = pnlGrid.Visible;
        }

        /// <summary>
        /// convert Gpi counter item to view counter item
        /// </summary>
        /// <param name="items">list of Gpi counter items</param>
        /// <returns>List of view counter items</returns>
        private static List<CounterItem> GetCouterItems(IList<GPICounterItem> items)
        {
            List<CounterItem> counterItems = new List<CounterItem>();

            // An empty list yields an empty grid; a null list throws when enumerated.
            foreach (GPICounterItem item in items)
            {
                CounterItem counterItem = new CounterItem();
                counterItem.CounterDescription = item.CounterDescription;
                counterItem.ItemCount = item.ItemCount;

                // Any value below 1, including zero and negatives, shows as "<1"; e.g. 0.4 gives
                // "<1" and 12.34 gives "12.3" in a culture using '.'.
                if (item.Time < 1)
                {
                    counterItem.Time = "<1";
                }
                else
                {
                    counterItem.Time = string.Format(CultureInfo.CurrentCulture, "{0:0.0}", item.Time);
                }

                counterItems.Add(counterItem);
            }

            return counterItems;
        }

        /// <summary>
        /// sort the columns by order tapped
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event args</param>
        private void DataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Indexes 0, 1 and 2 match the description, count and time columns added in
            // InitializeComponent.
            DataGridViewColumn clickedColumn = this.datagridCounters.Columns[e.ColumnIndex];

            if (e.ColumnIndex == 0) // counter description
            {
                // Each branch flips the shared direction and rebinds a newly sorted array, leaving
                // GPICounterItems in its original order; GPICounterItems must be non-null, which
                // only the two-argument constructor ensures.
                if (this.direction == SortOrder.Descending)
                {
                    this.direction = SortOrder.Ascending;
                    this.datagridCounters.DataSource = this.GPICounterItems.OrderBy(s => s.CounterDescription).ToArray();
                }
                else
                {
                    this.direction = SortOrder.Descending;
                    this.datagridCounters.DataSource = this.GPICounterItems.OrderByDescending(s => s.CounterDescription).ToArray();
                }
            }

            if (e.ColumnIndex == 1)     // item count
            {
                if (this.direction == SortOrder.Descending)
                {
                    this.direction = SortOrder.Ascending;
                    this.datagridCounters.DataSource = this.GPICounterItems.OrderBy(s => s.ItemCount).ToArray();
                }
                else
                {
                    this.direction = SortOrder.Descending;
                    this.datagridCounters.DataSource = this.GPICounterItems.OrderByDescending(s => s.ItemCount).ToArray();
                }
            }

            if (e.ColumnIndex == 2)     // average time
            {
                if (this.direction == SortOrder.Descending)
                {
                    this.direction = SortOrder.Ascending;
                    // Same comparer as the initial sort, so "<1" and numeric strings compare
                    // consistently.
                    this.datagridCounters.DataSource = this.GPICounterItems.OrderBy(s => s.Time, new SemiNumericComparer()).ToArray();
                }
                else
                {
                    this.direction = SortOrder.Descending;
                    this.datagridCounters.DataSource = this.GPICounterItems.OrderByDescending(s => s.Time, new SemiNumericComparer()).ToArray();
                }
            }

            // The glyph follows the direction just applied.
            clickedColumn.HeaderCell.SortGlyphDirection = this.direction == SortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;
        }

        /// <summary>
        /// Double click to maximize
        /// </summary>
        /// <param name="m">Windows message m</param>
        protected override void WndProc(ref Message m)
        {
            // WM_SYSCOMMAND with SC_RESTORE: the size is set here and then the message falls
            // through to the base handler, so the restore still takes place.
            if (m.Msg == 0x0112  //WM_SYSCOMMAND
                && (int)m.WParam == 0xF120) // SC_RESTORE
            {
                // While collapsed, the window returns to its load-time width and collapsed height;
                // otherwise to the normal size kept in preferences.
                if (pnlGrid.Visible == false)
                {
                    // Maximize or restore window to last state without detail panel if details panel is not visible
                    Size = new Size(originalWindowWidth, minimumWindowHeight);
                }
                else
                {
                    // Maximize or restors window to last state with details panel if details panel is visible
                    Size = new Size(GPIWindowPreferences.Default.WindowWidth, GPIWindowPreferences.Default.WindowHeight);
                }
            }

            // Press maximize    
            if (m.Msg == 0x0112        //WM_SYSCOMMAND
                && (int)m.WParam == 0xF030  // Maximize button of the top right chorner
                && pnlGrid.Visible == false)
            {
                // Keep the top window size without details panel instead of maximizing
                Size = new Size(originalWindowWidth, minimumWindowHeight);
                // The maximize command is swallowed so a collapsed window never fills the screen.
                return;
            }

            // WM_NCLBUTTONDBLCLK on the caption would toggle maximize; while collapsed it is
            // answered with 0 and not passed on.
            if (m.Msg == 0x00A3 && pnlGrid.Visible == false) //user double click on caption bar to maximize window
            {                
                m.Result = (IntPtr)0;
                return;
            }
        
            // All other messages, and the restore case, get default handling.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Save dimension of window
        /// </summary>
        /// <param name="sender">Object which raised event</param>
        /// <param name="e">Even args</param>
        private void GPIWindow_Resize(object sender, EventArgs e)
        {
            // Only normal-state sizes are recorded, so a maximized size never replaces the size to
            // restore to.
            if (WindowState != FormWindowState.Maximized)
            {
                GPIWindowPreferences.Default.WindowWidth = this.Size.Width;
                GPIWindowPreferences.Default.WindowHeight = this.Size.Height;
            }
        }

        /// <summary>
        /// Create round corners on pnlGPIValue
        /// </summary>
        /// <param name="leftRect">stating X postion of Round corner</param>
        /// <param name="topRect">starting Y postion of Round corner</param>
        /// <param name="rightRect">ending X postion of Round corner</param>
        /// <param name="bottomRect">ending Y postion of Round corner</param>
        /// <param name="widthEllipse">X cordinate of full ellipse(Ellipse is uses for corner shaping)</param>
        /// <param name="heightEllipse">Y cordinate of full ellipse(Ellipse is uses for corner shaping)</param>
        /// <returns></returns>
        [DllImport("Gdi32.dll")]
        static extern IntPtr CreateRoundRectRgn
        (
            int leftRect,
            int topRect,
            int rightRect,
            int bottomRect,
            int widthEllipse,
            int heightEllipse
        );
        #endregion

        #region Designer generated code
        /// <summary>
        /// Create and lay out the controls of the window
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GPIWindow));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            this.panelGPILegends = new Panel();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.lblLegendHeading = new Label();
            this.pnlTop = new Panel();
            this.pnlGPIValue = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.panel1 = new Panel();
            this.GPILabel = new Label();
            this.pnlDetails = new Panel();
            this.GPIDetailsLabel = new Label();
            this.m_collapseButton = new aaFlatButton();
            this.pnlBottom = new Panel();
            this.buttonOK = new Button();
            this.pnlGrid = new Panel();
            this.datagridCounters = new DataGridView();
            this.m_columnDescription = new DataGridViewTextBoxColumn();
            this.m_columnCount = new DataGridViewTextBoxColumn();
            this.m_columnTime = new DataGridViewTextBoxColumn();
            this.pnlTable = new Panel();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
            this.panelGPILegends.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlGPIValue.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlDetails.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlGrid.SuspendLayout();
            ((ISupportInitialize)(this.datagridCounters)).BeginInit();
            this.pnlTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelGPILegends
            // 
            this.panelGPILegends.Controls.Add(this.label7);
            this.panelGPILegends.Controls.Add(this.label8);
            this.panelGPILegends.Controls.Add(this.label5);
            this.panelGPILegends.Controls.Add(this.label6);
            this.panelGPILegends.Controls.Add(this.label4);
            this.panelGPILegends.Controls.Add(this.label3);
            this.panelGPILegends.Controls.Add(this.lblLegendHeading);
            this.panelGPILegends.Dock = DockStyle.Left;
            this.panelGPILegends.Location = new Point(150, 10);
            this.panelGPILegends.Name = "panelGPILegends";
            this.panelGPILegends.Padding = new Padding(0, 10, 0, 0);
            this.panelGPILegends.Size = new Size(640, 140);
            this.panelGPILegends.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new Point(87, 95);
            this.label7.Name = "label7";
            this.label7.Size = new Size(42, 16);
            this.label7.TabIndex = 20;
            this.label7.Text = "label7";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(21, 95);
            this.label8.Name = "label8";
            this.label8.Size = new Size(42, 16);
            this.label8.TabIndex = 20;
            this.label8.Text = "label8";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(87, 68);
            this.label5.Name = "label5";
            this.label5.Size = new Size(42, 16);
            this.label5.TabIndex = 20;
            this.label5.Text = "label5";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(21, 68);
            this.label6.Name = "label6";
            this.label6.Size = new Size(42, 16);
            this.label6.TabIndex = 20;
            this.label6.Text = "label6";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(87, 42);
            this.label4.Name = "label4";
            this.label4.Size = new Size(42, 16);
            this.label4.TabIndex = 20;
            this.label4.Text = "label4";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(21, 42);
            this.label3.Name = "label3";
            this.label3.Size = new Size(42, 16);
            this.label3.TabIndex = 20;
            this.label3.Text = "label3";
            // 
            // lblLegendHeading
            // 
            this.lblLegendHeading.AutoSize = true;
            this.lblLegendHeading.Font = new Font("Tahoma", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblLegendHeading.Location = new Point(21, 10);
            this.lblLegendHeading.Name = "lblLegendHeading";
            this.lblLegendHeading.Size = new Size(89, 23);
            this.lblLegendHeading.TabIndex = 20;
            this.lblLegendHeading.Text = "Heading";
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.panelGPILegends);
            this.pnlTop.Controls.Add(this.pnlGPIValue);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(10, 10, 0, 0);
            this.pnlTop.Size = new Size(804, 150);
            this.pnlTop.TabIndex = 20;
            // 
            // pnlGPIValue
            // 
            this.pnlGPIValue.BackColor = Color.LightGray;
            this.pnlGPIValue.Controls.Add(this.panel1);
            this.pnlGPIValue.Dock = DockStyle.Left;
            this.pnlGPIValue.GradientStopPosition = 0;
            this.pnlGPIValue.Location = new Point(10, 10);
            this.pnlGPIValue.Margin = new Padding(0);
            this.pnlGPIValue.Name = "pnlGPIValue";
            this.pnlGPIValue.Size = new Size(140, 140);
            this.pnlGPIValue.TabIndex = 20;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.GPILabel);
            this.panel1.Location = new Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(136, 136);
            this.panel1.TabIndex = 21;
            // 
            // GPILabel
            // 
            this.GPILabel.AutoSize = true;
            this.GPILabel.BackColor = Color.Transparent;
            this.GPILabel.Font = new Font("Tahoma", 38.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GPILabel.ForeColor = Color.Black;
            this.GPILabel.Location = new Point(11, 27);
            this.GPILabel.Margin = new Padding(0);
            this.GPILabel.Name = "GPILabel";
            this.GPILabel.Size = new Size(101, 71);
            this.GPILabel.TabIndex = 0;
            this.GPILabel.Text = "5.0";
            this.GPILabel.TextAlign = ContentAlignment.MiddleCenter;
            this.GPILabel.UseCompatibleTextRendering = true;
            // 
            // pnlDetails
            // 
            this.pnlDetails.Controls.Add(this.GPIDetailsLabel);
            this.pnlDetails.Controls.Add(this.m_collapseButton);
            this.pnlDetails.Dock = DockStyle.Top;
            this.pnlDetails.Location = new Point(0, 150);
            this.pnlDetails.Name = "pnlDetails";
            this.pnlDetails.Size = new Size(804, 40);
            this.pnlDetails.TabIndex = 0;
            // 
            // GPIDetailsLabel
            // 
            this.GPIDetailsLabel.AutoSize = true;
            this.GPIDetailsLabel.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.GPIDetailsLabel.Location = new Point(7, 11);
            this.GPIDetailsLabel.Margin = new Padding(10, 0, 3, 10);
            this.GPIDetailsLabel.Name = "GPIDetailsLabel";
            this.GPIDetailsLabel.Size = new Size(52, 16);
            this.GPIDetailsLabel.TabIndex = 0;
            this.GPIDetailsLabel.Text = "Details";
            // 
            // m_collapseButton
            // 
            resources.ApplyResources(this.m_collapseButton, "GPICollapse");
            this.m_collapseButton.Name = "m_collapseButton";
            this.m_collapseButton.BackColor = Color.Transparent;
            this.m_collapseButton.DialogResult = DialogResult.None;
            this.m_collapseButton.DrawBorderAllways = false;
            this.m_collapseButton.Hover = false;
            this.m_collapseButton.Image = null;
            this.m_collapseButton.Selected = false;
            this.m_collapseButton.TabIndex = 1;
            this.m_collapseButton.Click += new EventHandler(this.CollapseButton_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = Color.Transparent;
            this.pnlBottom.Controls.Add(this.buttonOK);
            this.pnlBottom.Dock = DockStyle.Bottom;
            this.pnlBottom.Location = new Point(10, 292);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Padding = new Padding(0, 7, 0, 7);
            this.pnlBottom.Size = new Size(787, 37);
            this.pnlBottom.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Dock = DockStyle.Right;
            this.buttonOK.FlatStyle = FlatStyle.System;
            this.buttonOK.Font = new Font("Tahoma", 8.25F);
            this.buttonOK.Location = new Point(712, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // pnlGrid
            // 
            this.pnlGrid.BackColor = Color.Transparent;
            this.pnlGrid.Controls.Add(this.datagridCounters);
            this.pnlGrid.Dock = DockStyle.Fill;
            this.pnlGrid.Location = new Point(10, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Padding = new Padding(0, 0, 0, 37);
            this.pnlGrid.Size = new Size(787, 329);
            this.pnlGrid.TabIndex = 0;
            // 
            // datagridCounters
            // 
            this.datagridCounters.AllowUserToAddRows = false;
            this.datagridCounters.AllowUserToDeleteRows = false;
            this.datagridCounters.AllowUserToResizeRows = false;
            this.datagridCounters.BackgroundColor = SystemColors.ControlLightLight;
            this.datagridCounters.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8.25F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.datagridCounters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.datagridCounters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.datagridCounters.Columns.AddRange(new DataGridViewColumn[] {
            this.m_columnDescription,
            this.m_columnCount,
            this.m_columnTime});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.datagridCounters.DefaultCellStyle = dataGridViewCellStyle2;
            this.datagridCounters.Dock = DockStyle.Fill;
            this.datagridCounters.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.datagridCounters.Location = new Point(0, 0);
            this.datagridCounters.MultiSelect = false;
            this.datagridCounters.Name = "datagridCounters";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.datagridCounters.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.datagridCounters.RowHeadersVisible = false;
            this.datagridCounters.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.datagridCounters.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.datagridCounters.Size = new Size(787, 292);
            this.datagridCounters.StandardTab = true;
            this.datagridCounters.TabIndex = 0;
            this.datagridCounters.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.DataGridView1_ColumnHeaderMouseClick);
            // 
            // m_columnDescription
            // 
            this.m_columnDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_columnDescription.DataPropertyName = "CounterDescription";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.Font = new Font("Tahoma", 8.25F);
            this.m_columnDescription.DefaultCellStyle = dataGridViewCellStyle4;
            this.m_columnDescription.HeaderText = aaGraphicEditorResource.GetString("GPI.Description");
            this.m_columnDescription.MinimumWidth = 200;
            this.m_columnDescription.Name = "m_columnDescription";
            this.m_columnDescription.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // m_columnCount
            // 
            this.m_columnCount.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_columnCount.DataPropertyName = "ItemCount";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.Font = new Font("Tahoma", 8.25F);
            this.m_columnCount.DefaultCellStyle = dataGridViewCellStyle5;
            this.m_columnCount.HeaderText = aaGraphicEditorResource.GetString("GPI.Count");
            this.m_columnCount.MinimumWidth = 100;
            this.m_columnCount.Name = "m_columnCount";
            this.m_columnCount.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // m_columnTime
            // 
            this.m_columnTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.m_columnTime.DataPropertyName = "Time";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.Font = new Font("Tahoma", 8.25F);
            this.m_columnTime.DefaultCellStyle = dataGridViewCellStyle6;
            this.m_columnTime.HeaderText = aaGraphicEditorResource.GetString("GPI.ImpactScore");
            this.m_columnTime.MinimumWidth = 100;
            this.m_columnTime.Name = "m_columnTime";
            this.m_columnTime.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // pnlTable
            // 
            this.pnlTable.BackColor = Color.Transparent;
            this.pnlTable.Controls.Add(this.pnlBottom);
            this.pnlTable.Controls.Add(this.pnlGrid);
            this.pnlTable.Dock = DockStyle.Fill;
            this.pnlTable.Location = new Point(0, 190);
            this.pnlTable.Name = "pnlTable";
            this.pnlTable.Padding = new Padding(10, 0, 7, 0);
            this.pnlTable.Size = new Size(804, 329);
            this.pnlTable.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "CounterDescription";
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            this.dataGridViewTextBoxColumn1.HeaderText = aaGraphicEditorResource.GetString("GPI.Description");
            this.dataGridViewTextBoxColumn1.MinimumWidth = 200;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ItemCount";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewTextBoxColumn2.HeaderText = aaGraphicEditorResource.GetString("GPI.Count");
            this.dataGridViewTextBoxColumn2.MinimumWidth = 100;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "ImpactScore";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewTextBoxColumn3.HeaderText = aaGraphicEditorResource.GetString("GPI.ImpactScore");
            this.dataGridViewTextBoxColumn3.MinimumWidth = 50;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // GPIWindow
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new Size(804, 519);
            this.Controls.Add(this.pnlTable);
            this.Controls.Add(this.pnlDetails);
            this.Controls.Add(this.pnlTop);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "GPIWindow";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Form1";
            this.Load += new EventHandler(this.Form1_Load);
            this.Resize += new EventHandler(this.GPIWindow_Resize);
            this.panelGPILegends.ResumeLayout(false);
            this.panelGPILegends.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlGPIValue.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlDetails.ResumeLayout(false);
            this.pnlDetails.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlGrid.ResumeLayout(false);
            ((ISupportInitialize)(this.datagridCounters)).EndInit();
            this.pnlTable.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
