using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using ElleLix.CommonUI;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// aaDataGridBaseControl
    /// </summary>
    public class aaDataGridBaseControl : UserControl
    {
        #region Event
        /// <summary>
        /// KeyboardShortcutProcessed Event.
        /// </summary>
        public event aaBoolChangedEventHandler KeyboardShortcutProcessed;
        #endregion

        #region Variables

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// DataGrid member of this control
        /// </summary>
        private aaCustomDataGrid m_datagrid;
        /// <summary>
        /// The owner sets these before focus moves into the grid. The Enter handler reads them once
        /// to pick the first or the last cell and then clears both.
        /// </summary>
        internal bool m_tabPressed;
        internal bool m_reverseTabPressed;


        /// <summary>
        /// Default Colum
        /// </summary>
        protected int m_nDefaultColumn = -1;
        /// <summary>
        /// The designer creates ten empty table styles. This class only ever gives TableStyles[0]
        /// columns, a mapping name and a row height.
        /// </summary>
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTableStyle dataGridTableStyle2;
        private DataGridTableStyle dataGridTableStyle3;
        private DataGridTableStyle dataGridTableStyle4;
        private DataGridTableStyle dataGridTableStyle5;
        private DataGridTableStyle dataGridTableStyle6;
        private DataGridTableStyle dataGridTableStyle7;
        private DataGridTableStyle dataGridTableStyle8;
        private DataGridTableStyle dataGridTableStyle9;
        private DataGridTableStyle dataGridTableStyle10;

        #endregion

        #region constructors

        /// <summary>
        /// aaDataGridBaseControl constructor
        /// </summary>
        public aaDataGridBaseControl()
        {
            InitializeComponent();

            // Runs after InitializeComponent, because m_datagrid does not exist before it. Leave
            // is hooked here, while Enter is hooked in InitializeComponent.
            this.m_datagrid.Initialize();
            this.m_datagrid.Leave += new System.EventHandler(m_datagrid_Leave);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Disposes and clears the table styles and column styles of the data grid
        /// </summary>
        protected virtual void InternalDispose()
        {
            // Fix for Dispose issue
            if (null != m_datagrid && (null != m_datagrid.TableStyles) && (m_datagrid.TableStyles.Count > 0))
            {
                // Each column style is disposed before its collection is cleared, and the table
                // style is disposed last. Dispose calls this method only when disposing is true.
                for (int i = 0; i < m_datagrid.TableStyles.Count; i++)
                {
                    // null - checks not wrapped around IDisposable, since the first checks
                    //        for null!
                    for (int j = 0; j < m_datagrid.TableStyles[i].GridColumnStyles.Count; j++)
                    {
                        m_datagrid.TableStyles[i].GridColumnStyles[j].Dispose();
                    }

                    m_datagrid.TableStyles[i].GridColumnStyles.Clear();

                    m_datagrid.TableStyles[i].Dispose();
                }

                // The grid is left holding no disposed table styles.
                m_datagrid.TableStyles.Clear();
            }
        }

        #endregion

        #region Properties 

        /// <summary>
        /// set the default column that needs to be edited when focussed on this control
        /// </summary>
        internal int DefaultColumn
        {
            // -1 means no default column. Row moves then leave the current cell wherever the grid
            // puts it.
            get
            {
                return m_nDefaultColumn;
            }

            set
            {
                m_nDefaultColumn = value;
            }
        }

        /// <summary>
        /// returns the DataGrid element
        /// </summary>
        internal aaCustomDataGrid DataGrid
        {
            get
            {
                return m_datagrid;
            }
        }

        internal bool TabPressed
        {
            get
            {
                return m_tabPressed;
            }

            set
            {
                m_tabPressed = value;
            }
        }

        internal bool ReverseTabPressed
        {
            get
            {
                return m_reverseTabPressed;
            }

            set
            {
                m_reverseTabPressed = value;
            }
        }

        /// <summary>
        /// gets and sets the row height of the data grid control
        /// </summary>
        internal int RowHeight
        {
            // Only the first table style is read and written. With no table style, the getter
            // returns -1 and the setter does nothing.
            get
            {
                if ((null != m_datagrid) && (null != m_datagrid.TableStyles)
                    && (m_datagrid.TableStyles.Count > 0))
                {
                    return m_datagrid.TableStyles[0].PreferredRowHeight;
                }

                return -1;
            }

            set
            {
                if ((null != m_datagrid) && (null != m_datagrid.TableStyles)
                    && (m_datagrid.TableStyles.Count > 0))
                {
                    m_datagrid.TableStyles[0].PreferredRowHeight = value;
                }
            }
        }

        #endregion

        #region private/internal methods

        /// <summary>
        /// Leave event handler for the data grid control
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">argument</param>
        private void m_datagrid_Leave(object sender, EventArgs e)
        {
            if (null != m_datagrid)
            {
                // Mirrors focus into the grid's HasFocus flag. The Enter handler sets it back to
                // true.
                m_datagrid.HasFocus = false;
            }
        }

        /// <summary>
        /// Initializes the data grid control with the columns provided 
        /// and source of the datagrid
        /// </summary> 
        /// <param name="source">datasource of the data grid</param>
        /// <param name="columns">list of columns of type DataGridColumnStyle</param>
        internal void InitializeDataGrid(object source, DataGridColumnStyle[] columns)
        {
            if ((null != m_datagrid) && (null != m_datagrid.TableStyles)
                && (m_datagrid.TableStyles.Count > 0))
            {
                // The columns are added to any already present in the first table style.
                m_datagrid.TableStyles[0].GridColumnStyles.AddRange(columns);

                m_datagrid.TableStyles[0].PreferredRowHeight = 25;
                // The grid applies a table style only when its MappingName equals the list's type
                // name. For example, an ArrayList source needs the mapping name "ArrayList".
                m_datagrid.TableStyles[0].MappingName = source.GetType().Name;

                // Setting null first makes the grid rebind even when the same source object is
                // passed again.
                m_datagrid.DataSource = null;
                m_datagrid.DataSource = source;
                m_datagrid.ResizeColumns();
            }
        }

        /// <summary>
        /// Configures the datagrid when ever focus is received on the control
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">argument</param>
        private void m_datagrid_Enter(object sender, EventArgs e)
        {
            if (null != m_datagrid)
            {
                m_datagrid.HasFocus = true;

                if (m_datagrid.DataSource != null)
                {
                    IList source = m_datagrid.DataSource as IList;

                    int rows = 0;

                    if (null != m_datagrid.TableStyles && m_datagrid.TableStyles.Count > 0
                        && null != m_datagrid.TableStyles[0] &&
                        null != m_datagrid.TableStyles[0].GridColumnStyles)
                    {
                        int columns = m_datagrid.TableStyles[0].GridColumnStyles.Count;

                        if (null != source)
                        {
                            rows = source.Count;
                        }

                        // Tab entry starts at cell (0, 0), and Shift+Tab entry starts at the last
                        // cell. For example, 3 rows and 4 columns give cell (2, 3). With neither
                        // flag set, the current cell is left as it is.
                        if (m_tabPressed)
                        {
                            m_datagrid.CurrentCell = new DataGridCell(0, 0);
                        }
                        else if (m_reverseTabPressed)
                        {
                            m_datagrid.CurrentCell = new DataGridCell(rows - 1, columns - 1);
                        }

                        m_tabPressed = false;
                        m_reverseTabPressed = false;
                    }
                }
            }
        }

        /// <summary>
        /// unselect the currently selected row in the datagrid
        /// </summary>
        internal void UnSelectRow()
        {
            if (null != m_datagrid)
            {
                int lSelRow = this.GetSelectedRow();

                // -1 means no row is selected, so there is nothing to unselect.
                if (lSelRow >= 0)
                {
                    m_datagrid.UnSelect(lSelRow);
                }
            }
        }

        /// <summary>
        /// Updates the grid and selects the row if the index is -1 keeps 
        /// existing selection
        /// </summary>
        /// <param name="selRow">index of selected row </param>
        internal void UpdateGrid(int selRow)
        {
            if (null != m_datagrid)
            {
                int itemCount = this.GetItemCount();
                
                // An index of -1, or one outside 0 to itemCount - 1, selects nothing and leaves
                // the current selection as it is.
                if (0 <= selRow && selRow >= 0 && selRow < itemCount)
                {
                    m_datagrid.Select(selRow);
                }
            }
        }

        /// <summary>
        /// Gets the index of the selected row in the datagrid
        /// </summary>
        /// <returns>index of the selected row in the datagrid</returns>
        internal int GetSelectedRow()
        {
            int selrow = -1;

            if (null != m_datagrid)
            {
                selrow = m_datagrid.GetSelectedRow();
            }

            return selrow;
        }

        /// <summary>
        /// Updates the grid based on whether or not to retain 
        /// the last selected row
        /// </summary>
        /// <param name="retainSelection">preserve the selection?</param>
        internal void UpdateGrid(bool retainSelection)
        {
            // Without retaining the selection, -1 is passed on, so no row is selected again.
            int selRow = -1;

            if (retainSelection)
            {
                selRow = this.GetSelectedRow();
            }

            this.UpdateGrid(selRow);
        }

        /// <summary>
        /// Gets the number of DataRow items currently on the grid.
        /// </summary>
        /// <returns>item count</returns>
        internal int GetItemCount()
        {
            if (null != m_datagrid)
            {
                return m_datagrid.GetItemCount();
            }

            // With no grid the control reports zero rows, so the row moves do nothing.
            return 0;
        }

        /// <summary>
        ///  Overridden ProcessKeyMessage
        /// </summary>
        /// <param name="keyData">data</param>
        /// <returns>handled or not</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                // These multi-row selection shortcuts are swallowed, so the grid never extends its
                // selection through them.
                case (Keys.Control | Keys.A):                   // Ctrl + A
                case (Keys.Control | Keys.Shift | Keys.Up):     // Ctrl + Shift + Up
                case (Keys.Control | Keys.Shift | Keys.Down):   // Ctrl + Shift + Down
                case (Keys.Control | Keys.Shift | Keys.PageUp):     // Ctrl + Shift + PageUp
                case (Keys.Control | Keys.Shift | Keys.PageDown):   // Ctrl + Shift + PageDown
                case (Keys.Shift | Keys.PageUp):                // Shift + PageUp
                case (Keys.Shift | Keys.PageDown):              // Shift + PageDown
                    return true;
                default:
                    break;
            }

            // Defaults to handled. A KeyboardShortcutProcessed handler can set Flag to false to
            // keep Up and Down from moving the selection here.
            bool shortCutHandled = true;

            // provide event so the parent control can handle any overwriting
            aaBoolChangedEventArgs e = new aaBoolChangedEventArgs(shortCutHandled, keyData);

            if (null != KeyboardShortcutProcessed)
            {
                KeyboardShortcutProcessed(this, e);
            }

            shortCutHandled = e.Flag;

            if (shortCutHandled)
            {
                switch (keyData)
                {
                    case Keys.Up:
                        {
                            this.MoveSelectionUp();
                            return true;
                        }

                    case Keys.Down:
                        {
                            this.MoveSelectionDown();
                            return true;
                        }

                }
            }

            // All other keys, and Up or Down once a handler has cleared the flag, follow normal
            // command-key processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base OnKeyDown is not called, so the key goes only through PreProcessMessage and
            // the KeyDown event is not raised.
            this.PreProcessMessage(e.KeyCode);
        }

        /// <summary>
        /// Generates all Preprocessmessages that are ever going to be processed in a control's
        /// priority chain
        /// </summary>
        /// <param name="keyCode">keycode</param>
        /// <returns>true to stop preprocess in chain</returns>
        private bool PreProcessMessage(Keys keyCode)
        {
            const int WM_KEYDOWN = 0x100;

            // A synthetic WM_KEYDOWN that carries only the key code in wParam. lParam stays zero.
            Message msg = new Message();
            msg.Msg = WM_KEYDOWN;
            msg.WParam = (IntPtr)(int)keyCode;

            return this.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Selects next row in the datagrid and focus therein
        /// </summary>
        private void MoveSelectionDown()
        {
            int selRow = this.GetSelectedRow();
            int itemCount = GetItemCount();

            // No move from the last row or when nothing is selected (-1). For example, with 5
            // items a move happens only from rows 0 to 3.
            if (selRow < itemCount - 1 && selRow >= 0)
            {
                m_datagrid.UnSelect(selRow);
                m_datagrid.Select(selRow + 1);
                m_datagrid.Focus();

                if (m_nDefaultColumn != -1)
                {
                    // Set after Focus, so the current cell lands in the default column of the new
                    // row.
                    m_datagrid.CurrentCell = new DataGridCell(selRow + 1, m_nDefaultColumn);
                }
            }
        }

        /// <summary>
        /// Selects previous row in the datagrid and focus therein
        /// </summary>
        private void MoveSelectionUp()
        {
            int selRow = this.GetSelectedRow();

            // No move from row 0 or when nothing is selected (-1).
            if (selRow > 0)
            {
                m_datagrid.UnSelect(selRow);
                m_datagrid.Select(selRow - 1);
                m_datagrid.Focus();

                if (m_nDefaultColumn != -1)
                {
                    m_datagrid.CurrentCell = new DataGridCell(selRow - 1, m_nDefaultColumn);
                }
            }
        }
        #endregion
        #region Control designer generated methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                
                // Runs after the container is disposed and before the base Dispose, while
                // m_datagrid and its table styles are still reachable.
                this.InternalDispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaDataGridBaseControl));
            this.m_datagrid = new ElleLix.Visualization.AnimationEditor.aaCustomDataGrid();
            this.dataGridTableStyle10 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle9 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle8 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle7 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle6 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle5 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle4 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            ((System.ComponentModel.ISupportInitialize)(this.m_datagrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_datagrid
            // 
            this.m_datagrid.AllowNavigation = false;
            this.m_datagrid.AllowSorting = false;
            this.m_datagrid.CaptionVisible = false;
            this.m_datagrid.DataMember = "";
            resources.ApplyResources(this.m_datagrid, "m_datagrid");
            this.m_datagrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_datagrid.HitCol = -1;
            this.m_datagrid.HitRow = -1;
            this.m_datagrid.Name = "m_datagrid";
            this.m_datagrid.PreferredRowHeight = 25;
            this.m_datagrid.RowHeadersVisible = false;
            // Mono refuses two table styles under one mapping name, the empty one too: each starts
            // under its own name until InitializeDataGrid names the first after its list.
            foreach (System.Windows.Forms.DataGridTableStyle style in new System.Windows.Forms.DataGridTableStyle[] { this.dataGridTableStyle1, this.dataGridTableStyle2, this.dataGridTableStyle3, this.dataGridTableStyle4, this.dataGridTableStyle5, this.dataGridTableStyle6, this.dataGridTableStyle7, this.dataGridTableStyle8, this.dataGridTableStyle9, this.dataGridTableStyle10 })
                style.MappingName = "unused" + style.GetHashCode();
            this.m_datagrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle10,
            this.dataGridTableStyle9,
            this.dataGridTableStyle8,
            this.dataGridTableStyle7,
            this.dataGridTableStyle6,
            this.dataGridTableStyle5,
            this.dataGridTableStyle4,
            this.dataGridTableStyle3,
            this.dataGridTableStyle2,
            this.dataGridTableStyle1});
            this.m_datagrid.Enter += new System.EventHandler(this.m_datagrid_Enter);
            // 
            // dataGridTableStyle10
            // 
            this.dataGridTableStyle10.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle10, "dataGridTableStyle10");
            // 
            // dataGridTableStyle9
            // 
            this.dataGridTableStyle9.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle9, "dataGridTableStyle9");
            // 
            // dataGridTableStyle8
            // 
            this.dataGridTableStyle8.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle8, "dataGridTableStyle8");
            // 
            // dataGridTableStyle7
            // 
            this.dataGridTableStyle7.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle7, "dataGridTableStyle7");
            // 
            // dataGridTableStyle6
            // 
            this.dataGridTableStyle6.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle6, "dataGridTableStyle6");
            // 
            // dataGridTableStyle5
            // 
            this.dataGridTableStyle5.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle5, "dataGridTableStyle5");
            // 
            // dataGridTableStyle4
            // 
            this.dataGridTableStyle4.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle4, "dataGridTableStyle4");
            // 
            // dataGridTableStyle3
            // 
            this.dataGridTableStyle3.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle3, "dataGridTableStyle3");
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle2, "dataGridTableStyle2");
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.DataGrid = this.m_datagrid;
            resources.ApplyResources(this.dataGridTableStyle1, "dataGridTableStyle1");
            // 
            // aaDataGridBaseControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_datagrid);
            this.Name = "aaDataGridBaseControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_datagrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
