using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using System.Diagnostics;
using System.ComponentModel;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class implements the the base behavior of the
    /// Datagrid table. It has as its default implementation
    /// a combined datagrid with a toolstrip with button for dealing
    /// with list editing.
    /// </summary>
    public partial class aaDataGridTableControl : UserControl
    {
        #region Protected Fields

        /// <summary>
        /// Boolean Value to Indicate Whether the Dispose has 
        /// been already called.
        /// </summary>
        protected bool m_disposed;

        /// <summary>
        /// Flag to Indicate whether the Control is
        /// in Edit/ReadOnly State
        /// </summary>
        protected bool m_readOnly;

        /// <summary>
        ///  Flag to Indicate Whether Fwd Tab Is presssed by the User.
        /// </summary>
        protected bool m_tabPressed;

        /// <summary>
        /// Flag to Indicate Whether Reverse Tab Is presssed by User.
        /// </summary>
        protected bool m_reverseTabPressed;

        /// <summary>
        /// Flag for indicating whether the user is allowed to delete
        /// the last item from the list
        /// </summary>
        protected bool m_allowZeroRows;

        /// <summary>
        /// The container for the control.  Thus, the datagrid control can be disposed of when the table control is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The maximum row count that the control can be count (for validating adding rows).
        /// </summary>
        protected int m_maximumRowCount = 1000;
        #endregion
        #region Protected Properties

        /// <summary>
        /// The datagrid
        /// </summary>
        protected aaDataGridBaseControl m_datagridBaseControl;
       
        /// <summary>
        /// The tool strip where the buttons are displayed
        /// </summary>
        protected ToolStrip m_toolStrip;

        /// <summary>
        /// The Add Row Button
        /// </summary>
        private ToolStripButton m_addButton;

        /// <summary>
        /// The Delete Row Button
        /// </summary>
        private ToolStripButton m_deleteButton;

        /// <summary>
        /// The Move Up Row Button
        /// </summary>
        private ToolStripButton m_moveUpButton;

       /// <summary>
        /// The Move Down Row Button
        /// </summary>
        private ToolStripButton m_moveDownButton;


        /// <summary>
        /// This event notification occurs when an item has been added
        /// </summary>
        public  event ListChangedEventHandler ItemAdded ;
        /// <summary>
        /// This event notification occurs when an item has been deleted
        /// </summary>
        public  event ListChangedEventHandler ItemDeleted;

        /// <summary>
        /// This event notification occurs when an item has been moved up
        /// </summary>
        public event ListChangedEventHandler ItemMovedUp;

        /// <summary>
        /// This event notification occurs when an item has been moved down
        /// </summary>
        public event ListChangedEventHandler ItemMovedDown;

        ///<summary>
        /// The keyboard shortcut event
        ///</summary>
        public event aaBoolChangedEventHandler KeyboardShortcutProcessed;

        
        #endregion 
        #region public methods

        /// <summary>
        /// Application.Idle is a static event and would keep this control reachable and calling
        /// SetButtonsState, so the handler is detached here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            Application.Idle -= new EventHandler(Application_Idle);
       }
        /// <summary>
        /// The constructor for the class
        /// </summary>
        public aaDataGridTableControl()
        {
            // InitializeComponent must run first because it creates the grid control and the
            // buttons used below.
            InitializeComponent();
            
            // Button state is not updated on grid changes. It is recomputed on every
            // Application.Idle instead.
            SetTooltipTextForToolStripButtons();
            // register for idle event
            Application.Idle += new EventHandler(Application_Idle);
            // send event from here again
            m_datagridBaseControl.KeyboardShortcutProcessed += 
                new aaBoolChangedEventHandler(m_datagridBaseControl_KeyboardShortcutProcessed);
        }

        /// <summary>
        /// This event indicates a keyboard shortcut has been processed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_datagridBaseControl_KeyboardShortcutProcessed(object sender, aaBoolChangedEventArgs e)
        {
            // Relays the inner grid's shortcut notice with this control as sender. The flag starts
            // true whatever the incoming value was. Whatever subscribers leave in it is copied
            // back, so they can veto the key.
            aaBoolChangedEventArgs eventArgs = new aaBoolChangedEventArgs(true,e.KeyData);
            if (KeyboardShortcutProcessed != null)
            {
                KeyboardShortcutProcessed(this, eventArgs);
            }
            e.Flag = eventArgs.Flag;
        }

        /// <summary>
        /// Mark the control as disposed
        /// </summary>
        protected virtual void InternalDispose()
        {
            // Only this sets m_disposed. Application_Idle checks it to stop touching the buttons.
            m_disposed = true;
        }

      
        /// <summary>
        /// Flag to Indicate Fwd Tab Is Pressed.
        /// </summary>
        internal bool TabPressed
        {
            get
            {
                // With no grid control, reads return false and writes are dropped.
                if (m_datagridBaseControl != null)
                {
                    return m_datagridBaseControl.TabPressed;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (m_datagridBaseControl != null)
                {
                    m_datagridBaseControl.TabPressed = value;
                }
            }
        }

        /// <summary>
        /// Flag to Indicate Whether Reverse tab is pressed.
        /// </summary>
        internal bool ReverseTabPressed
        {
            get
            {
                if (m_datagridBaseControl != null)
                {
                    return m_datagridBaseControl.ReverseTabPressed;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (m_datagridBaseControl != null)
                {
                    m_datagridBaseControl.ReverseTabPressed = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the Read only Flag
        /// </summary>
        internal bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                // Setting true disables the toolstrip. Setting false does not re-enable it, and
                // SetButtonsState stays idle while this is true.
                m_readOnly = value;
                if (value)
                {
                    m_toolStrip.Enabled = false;
                }
            }
        }


        /// <summary>
        /// This property enables the client to select the default column for the grid
        /// </summary>
        public int DefaultColumn
        {
            get
            {
                return m_datagridBaseControl.DefaultColumn;
            }
            set
            {
                m_datagridBaseControl.DefaultColumn = value;
            }
        }

        /// <summary>
        /// This property enables the client to get whether the grid
        /// will support no items in it.
        /// </summary>
        public bool AllowZeroRows
        {
            get
            {
                return m_allowZeroRows;
            }
            set
            {
                // When false, Delete is disabled and ignored while only one row remains.
                m_allowZeroRows = value;
            }
        }

        /// <summary>
        /// This property enables the client to get the maximum amount of rows
        /// that the table control will support.
        /// </summary>
        public int MaximumRowCount
        {
            get
            {
                return m_maximumRowCount;
            }
            set
            {
                // Add is disabled once the count reaches this value. With the default of 1000, the
                // 1000th row disables Add. The value is not validated, so zero or a negative
                // number keeps Add disabled.
                m_maximumRowCount = value;
            }
        }
        /// <summary>
        /// The DataGrid for the table control (as there are no properties for a from base the aaDataGridTableControl)
        /// </summary>
        internal aaCustomDataGrid DataGrid
        {
            get
            {
                return m_datagridBaseControl.DataGrid;
            }            
        }

        /// <summary>
        /// The row height of the datagrid
        /// </summary>
        internal int RowHeight
        {
            get
            {
                return m_datagridBaseControl.RowHeight;
            }
            set
            {
                m_datagridBaseControl.RowHeight = value;
            }
        }
        #endregion 
        #region Private helpers

        /// <summary>
        /// On Idle procedure of the Application,Just Set the State of Buttons,
        /// </summary>
        /// <param name="sender">Byte Message i.e sender</param>
        /// <param name="e">Event Argument</param>
        private void Application_Idle(object sender, EventArgs e)
        {
            // Idle can still be raised after InternalDispose has run, so the buttons are left
            // untouched then.
            if (!m_disposed)
            {
                SetButtonsState();
            }
        }

        /// <summary>
        /// Unselects the row in the datagrid. Sometimes required e.g.
        /// if each item is unique, say in case of special faceplate motion states.
        /// </summary>
        internal void UnSelectRow()
        {
            m_datagridBaseControl.UnSelectRow();
        }

        /// <summary>
        /// Process Key Press event.
        /// </summary>
        /// <param name="msg">Project Message</param>
        /// <param name="keyData">Key Data</param>
        /// <returns>Key has been processed or not.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Subscribers see every command key first, with Flag true. Setting it false sends the
            // key straight to base handling.
            bool captured = true;
            aaBoolChangedEventArgs eventArgs = new aaBoolChangedEventArgs(captured, keyData);
            if (KeyboardShortcutProcessed != null)
            {
                KeyboardShortcutProcessed(this, eventArgs);
            }
            captured = eventArgs.Flag;
            if (captured)
            {
                // Keys are compared exactly, so Shift+Delete or Ctrl+Shift+Up do not match. Each
                // action runs only if its button is enabled, and those states come from
                // SetButtonsState.
                if (keyData == (Keys.Control | Keys.Up))
                {
                    if (m_moveUpButton.Enabled)
                    {
                        MoveRowUp();
                    }
                }
                else if (keyData == (Keys.Control | Keys.Down))
                {
                    if (m_moveDownButton.Enabled)
                    {
                        MoveRowDown();
                    }
                }
                else if (keyData == Keys.Insert)
                {
                    // This processing is done in the base dialog later normally
                    // since the grid editor has the focus (in most cases).  But
                    // if the user happens to hit the button first then we need
                    // to handle this case.
                    if (m_addButton.Enabled)
                    {
                        AddRow();
                    }
                }
                else if (keyData == Keys.Delete)
                {
                    if (m_deleteButton.Enabled)
                    {
                        DeleteRow();
                    }
                }
                else
                {
                    // Any other key is released to the base handler.
                    captured = false;
                }  
            }

            // pass the message since the grid is in
            // edit mode
            if (captured)
            {
                // A matched shortcut counts as handled even when its button was disabled, so the
                // key never reaches the grid.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        ///  Dont let the key go down.
        /// </summary>
        /// <param name="e">KeyEventArgs for the key press.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the key code is forwarded, so modifiers are dropped. base.OnKeyDown is not
            // called, so this control's KeyDown subscribers are not raised.
            PreProcessMessage(e.KeyCode);
        }

        /// <summary>
        /// Notify the datagrid of a key press event
        /// </summary>
        /// <param name="keyCode"></param>
        /// <returns></returns>
        private bool PreProcessMessage(Keys keyCode)
        {
            Message msg = new Message();
            // Only Msg and WParam are filled in. The message carries no window handle and no
            // repeat or scan data.
            msg.Msg = (int)Win32.Msgs.WM_KEYDOWN;
            msg.WParam = (IntPtr)(int)keyCode;
            return PreProcessMessage(ref msg);
        }
        /// <summary>
        /// This class takes as parameters the data source and the column style
        /// for the datagrid and binds it to the datagrid.
        /// </summary>
        /// <param name="source">Data Source</param>
        /// <param name="columns">Columns</param>
        internal void InitializeDataGrid(object source, DataGridColumnStyle[] columns)
        {
            m_datagridBaseControl.InitializeDataGrid(source, columns);
        }

        /// <summary>
        /// This Event Handler, adds a row to the datagrid
        /// the new value is added to the end of the list
        /// </summary>
        private void AddRow()
        {
            if (m_datagridBaseControl != null && m_datagridBaseControl.DataGrid != null
                && m_toolStrip != null)
            {
                // Focus leaves the grid before ItemAdded runs, so the grid does not hold focus
                // while the list changes.
                m_toolStrip.Focus();
                if (ItemAdded != null)
                {
                    // The row argument is always 0. Where the item goes is up to the handler, but
                    // the code below then selects the last row.
                    ItemAdded(this, new aaListChangedEventArgs(0) );
                }
                m_datagridBaseControl.DataGrid.ResizeColumns();
                // Index of the last row. With an empty list it is -1, and no cell is selected.
                int itemCount = m_datagridBaseControl.DataGrid.GetItemCount() -1;

                if (itemCount >= 0)
                {
                    m_datagridBaseControl.DataGrid.Focus();
                    m_datagridBaseControl.DataGrid.CurrentCell = new DataGridCell(itemCount, 0);
                }
            }

        }

        /// <summary>
        /// This method returns the number items in the list.
        /// </summary>
        /// <returns>Number Of Items</returns>
        internal int GetItemCount()
        {
            return m_datagridBaseControl.GetItemCount();
        }

        /// <summary>
        /// This method updates the grid
        /// </summary>
        /// <param name="retainSelection">Boolean value to retain current selection in the
        /// Datagrid.</param>
        internal void UpdateGrid(bool retainSelection)
        {
            m_datagridBaseControl.UpdateGrid(retainSelection);
        }

        /// <summary>
        /// Get the selected row
        /// </summary>
        /// <returns>Select Row Index</returns>
        internal int GetSelectedRow()
        {
            return m_datagridBaseControl.GetSelectedRow();
        }

        /// <summary>
        /// This method updates the given grid, 
        /// and sets the focus back to the grid
        /// </summary>
        /// <param name="selRow"></param>
        internal void UpdateGrid(int selRow)
        {
            
            m_datagridBaseControl.UpdateGrid(selRow); 
           
        }
        /// <summary>
        /// This method deletes a row from the datagrid
        /// </summary>
        private  void DeleteRow()
        {
            if (m_datagridBaseControl != null && m_datagridBaseControl.DataGrid != null
                && m_toolStrip != null)
            {
                m_toolStrip.Focus();
                // A row is deleted only if the selection lies inside the list and, unless zero
                // rows are allowed, at least two rows exist. For example, with one row and
                // AllowZeroRows false, nothing happens.
                int selRow = GetSelectedRow();
                int count = GetItemCount();
                // first check if the number of rows is or falls below the minimum
                if (selRow < count)
                {
                    if (count > 1 || this.m_allowZeroRows)
                    {
                        if (selRow >= 0)
                        {
                            // The row is unselected before ItemDeleted, so the grid holds no
                            // selection on a row being removed.
                            m_datagridBaseControl.DataGrid.UnSelect(selRow);
                           
                            if (ItemDeleted != null)
                            {
                                ItemDeleted(this, new aaListChangedEventArgs(selRow) );
                            }
                            // now reset the focus and all...
                            if (selRow > 0)
                            {
                                // The selection moves to the row above. After deleting row 3, row
                                // 2 becomes current.
                                UpdateGrid(selRow - 1);
                                m_datagridBaseControl.DataGrid.Focus();
                                m_datagridBaseControl.DataGrid.CurrentCell = new DataGridCell(selRow - 1 , 0);
                            }
                            else
                            {
                                // Deleting the first row keeps index 0 for the grid update.
                                UpdateGrid(selRow);
                                m_datagridBaseControl.DataGrid.Focus();
                                m_datagridBaseControl.DataGrid.CurrentCell = new DataGridCell(selRow - 1, 0);

                            }
                            // Columns are resized after the row change, as in AddRow.
                            m_datagridBaseControl.DataGrid.ResizeColumns();
                        }
                    } // end userconfigurable number of rows
                 }// end only delete if within list boundaries
            }
         }


        /// <summary>
        /// This method will move a row up by one with some restrictions
        /// </summary>
        protected  virtual void MoveRowUp()
        {
            if (m_datagridBaseControl != null &&
                m_datagridBaseControl.DataGrid != null) 
            {
               if(m_toolStrip != null)
               {
                    
                   // Only a selected row other than the first is moved. ItemMovedUp receives the
                   // original index, and the grid then selects the index above. For example, row 2
                   // goes to 1.
                   int selRow = GetSelectedRow();
                   int count = GetItemCount();
                   m_datagridBaseControl.DataGrid.Focus();
                   if (selRow < count && selRow >= 0)
                   {
                       if (selRow > 0 && count > 1)
                       {
                           // to move it up, just reduce the number
                           if (ItemMovedUp != null)
                           {
                               ItemMovedUp(this, new aaListChangedEventArgs(selRow) );
                           }
                           UpdateGrid(selRow - 1);
                       }
                       m_datagridBaseControl.DataGrid.Focus();
                       m_datagridBaseControl.DataGrid.CurrentCell = new DataGridCell(selRow - 1, 0);
                   }

               }
            }
        }

    
        /// <summary>
        /// Update the text values for the tool strip buttons
        /// </summary>
        private void SetTooltipTextForToolStripButtons()
        {
            // Each button is checked separately, so a missing button only loses its tooltip.
            if (m_addButton != null)
            {
                m_addButton.ToolTipText = aaGraphicEditorResource.GetString("ToolTip.TruthTableAddRow");
            }
            if (m_deleteButton != null)
            {
                m_deleteButton.ToolTipText = aaGraphicEditorResource.GetString("ToolTip.TruthTableDeleteRow");
            }
            if (m_moveUpButton != null)
            {
                m_moveUpButton.ToolTipText = aaGraphicEditorResource.GetString("ToolTip.TruthTableMoveRowUp");
            }
            if (m_moveDownButton != null)
            {
                m_moveDownButton.ToolTipText = aaGraphicEditorResource.GetString("ToolTip.TruthTableMoveRowDown");
            }
        }
        /// <summary>
        /// Move the row down if we are not at the last row
        /// </summary>
        protected  virtual void MoveRowDown()
        {
            if (m_datagridBaseControl != null && m_datagridBaseControl.DataGrid != null)
            {
                if ( m_toolStrip != null)
                {

                    // Only a selected row other than the last is moved. ItemMovedDown receives the
                    // original index. For example, with 5 rows, row 2 goes to 3, and row 4 stays
                    // put.
                    int selRow = GetSelectedRow();
                    int count = GetItemCount();
                    m_datagridBaseControl.DataGrid.Focus();
                    if (selRow < count && selRow >= 0)
                    {
                        //to move it down, increase the number
                        if (selRow >= 0 && selRow < count - 1)
                        {
                            if (ItemMovedDown != null)
                            {
                                ItemMovedDown(this,new aaListChangedEventArgs(selRow));
                            }
                            // update the grid
                            UpdateGrid(selRow + 1);
                        }
                        m_datagridBaseControl.DataGrid.Focus();
                        m_datagridBaseControl.DataGrid.CurrentCell = new DataGridCell(selRow + 1, 0);
                    }
                }
            }
        }

        /// <summary>
        /// The internal behavior is to look at the selected row, in 
        /// previous versions but here we just look at the expression count which
        /// should be greater than zero but less than the maximum.
        /// Also, zero rows is OK when this is the behavior.
        /// </summary>
        public void  SetButtonsState()
        {
            // In read-only mode the buttons keep their last state. The toolstrip itself was
            // already disabled by ReadOnly.
            if (m_readOnly)
            {
                return;
            }
            // see if all buttons are there
            if (m_addButton != null && m_deleteButton != null && m_moveDownButton != null &&
                m_moveUpButton != null)
            {
                // Runs on every idle, so the button states follow the selection. For example, with
                // 3 rows and row 2 selected, Delete and Up are on and Down is off. With no
                // selection (-1), all three are off.
                int selRow = GetSelectedRow();
                int count = GetItemCount();
                if (selRow >= 0)
                {
                    // Same rule as DeleteRow: the last remaining row can be deleted only when
                    // AllowZeroRows is set.
                    if (count > 1 || this.m_allowZeroRows)
                    {
                        m_deleteButton.Enabled = true;
                    }
                    else
                    {
                        m_deleteButton.Enabled = false;
                    }
                    if (selRow > 0)
                    {
                        m_moveUpButton.Enabled = true;
                    }
                    else
                    {
                        m_moveUpButton.Enabled = false;
                    }
                    if (selRow < count - 1)
                    {
                        m_moveDownButton.Enabled = true;
                    }
                    else
                    {
                        m_moveDownButton.Enabled = false;
                    }
                }
                else
                {
                    m_deleteButton.Enabled = false;
                    m_moveUpButton.Enabled = false;
                    m_moveDownButton.Enabled = false;
                }
                // Add depends only on the count, not on the selection.
                if (count < this.m_maximumRowCount)
                {
                    m_addButton.Enabled = true;
                }
                else
                {
                    m_addButton.Enabled = false;
                }
            }
        }

        

        /// <summary>
        /// This Event Handler, adds a row to the datagrid
        /// the new value is added to the end of the list
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event aurguments.</param>
        private void m_addButton_Click(object sender, EventArgs e)
        {
            AddRow();
        }
        /// <summary>
        /// This method deletes a row from the datagrid
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event aurguments.</param>
        private void  m_deleteButton_Click(object sender, EventArgs e)
        {
            DeleteRow();
        }

        /// <summary>
        /// This method will move a row up by one with some restrictions
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event aurguments.</param>
        private void m_moveUpButton_Click(object sender, EventArgs e)
        {
            MoveRowUp();
        }
        /// <summary>
        /// Move the row down if we are not at the last row
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event aurguments.</param>
        private void m_moveDownButton_Click(object sender, EventArgs e)
        {
            MoveRowDown();
        }
        #endregion
        internal void SetNoCurrentCell()
        {
            m_datagridBaseControl.DataGrid.SetNoCurrentCell();
        }

        private void aaDataGridTableControl_Load(object sender, EventArgs e)
        {

        }
    }
    /// <summary>
    ///     Specifies the custom event arguments class for List changed event like ItemAdded,
    ///     ItemDeleted, Item Moved Up, Down.
    /// </summary>
    public class aaListChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The row that changed
        /// </summary>
        private int m_row;


        /// <summary>
        ///  Get the Row that changed
        /// </summary>
        public int Row
        {
            get
            {
                return m_row;
            }
        }
        /// <summary>
        ///  Create object pass on position value and the event it represents
        /// </summary>
        /// <param name="p_row">Current Row of the Datagrid.</param>
        public aaListChangedEventArgs(int p_row)
        {
            // Holds the index passed by the raiser. For delete and move this is the selected row
            // before the change, and for add it is always 0.
            m_row = p_row;
        }
    }
    /// <summary>
    /// Custom Bool changed Event Arguments
    /// </summary>
    public class aaBoolChangedEventArgs : EventArgs
    {
        #region Private Fields
        /// <summary>
        /// the Flag related to the event, like enable/disable the block edit menu 
        /// etc. basically take appropriate decision.
        /// </summary>
        private bool m_flag;

        /// <summary>
        /// The key code for the key processed
        /// </summary>
        private Keys m_keyData;
        #endregion

        #region Constructor
        /// <summary>
        /// Create the event args object
        /// </summary>
        /// <param name="flag">Flag to be passed on the event.</param>
        /// <param name="keyData"></param>
        public aaBoolChangedEventArgs(bool flag, Keys keyData)
        {
            // The flag starts as the raiser's value. Handlers may overwrite it, and the raiser
            // reads it back afterwards.
            m_flag = flag;
            m_keyData = keyData;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Flag associated with the event.
        /// </summary>
        public bool Flag
        {
            get
            {
                return m_flag;
            }
            set
            {
                m_flag = value;
            }
        }

        /// <summary>
        /// Key Code for the event
        /// </summary>
        public Keys KeyData
        {
            get { return m_keyData; }
        }
        #endregion

    }
}
