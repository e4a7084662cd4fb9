namespace ElleLix.Visualization.GraphicEditor
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ElleLix.Visualization.AnimationEditor;

    /// <summary>
    /// Summary description for aaPointGridControl.
    /// </summary>
    public class aaPointGridControl : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The gridpoints
        /// </summary>
        private aaDataGridBaseControl m_DataGridControl;
        
        /// <summary>
        /// Gets or sets the data grid control.
        /// </summary>
        /// <value>The data grid control.</value>
        public aaDataGridBaseControl DataGridControl
        {
            // Grid host for the point page. Hit tests in aaPointAnimationControl rely on column 0
            // being the read-only label column.
            get
            {
                return this.m_DataGridControl;
            }

            set
            {
                this.m_DataGridControl = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [tab pressed].
        /// </summary>
        /// <value><c>true</c> if [tab pressed]; otherwise, <c>false</c>.</value>
        internal bool TabPressed
        {
            get
            {
                if (this.m_DataGridControl != null)
                {
                    return this.m_DataGridControl.TabPressed;
                }

                return false;
            }

            set
            {
                if (this.m_DataGridControl != null)
                {
                    this.m_DataGridControl.TabPressed = value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="aaPointGridControl"/> class.
        /// </summary>
        public aaPointGridControl()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Always true here, since InitializeComponent has just created the grid control.
            if (m_DataGridControl != null)
            {
                this.m_DataGridControl.KeyboardShortcutProcessed += new aaBoolChangedEventHandler(this.m_DataGridControl_KeyboardShortcutProcessed);
                this.m_DataGridControl.DataGrid.Enter += new EventHandler(this.m_DataGridControl_Enter);
            }
        }

        /// <summary>
        /// The datagrid event hander
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ElleLix.Visualization.AnimationEditor.aaBoolChangedEventArgs"/> instance containing the event data.</param>
        private void m_DataGridControl_KeyboardShortcutProcessed(object sender, aaBoolChangedEventArgs e)
        {
            // Flag is set to false for every shortcut the grid reports.
            e.Flag = false;
        }

        /// <summary>
        /// Handles the Enter event of the m_DataGridControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void m_DataGridControl_Enter(object sender, EventArgs e)
        {
            // Keeps focus off the read-only label column. Entering on column 0 moves to column 1
            // of the same row.
            if (this.m_DataGridControl.DataGrid.CurrentCell.ColumnNumber == 0)
            {
                this.m_DataGridControl.DataGrid.CurrentCell = new DataGridCell(this.m_DataGridControl.DataGrid.CurrentCell.RowNumber, this.m_DataGridControl.DataGrid.CurrentCell.ColumnNumber + 1);
            }
        }

        /// <summary>
        /// To dispatch window messages.
        /// </summary>
        /// <param name="msg">the window message data structure</param>
        /// <param name="keyData">The key data.</param>
        /// <returns>true if the message was fully handled by the polygon control.
        /// Returning true effectively cancels this message.
        /// Else flows to the base class method</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While column 0 is current, arrow, PageUp and PageDown keys are swallowed (true
            // cancels them) and never reach the grid.
            if (this.m_DataGridControl.DataGrid.CurrentCell.ColumnNumber == 0)
            {
                switch (keyData)
                {
                    case Keys.Up:
                    case Keys.Down:
                    case Keys.Left:
                    case Keys.Right:
                    case Keys.Prior: // PageUp
                    case Keys.Next: // PageDown
                        return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <remarks>
        /// Overridden to enable shortcut keys on parent editor form.
        /// Important to note that 'ProcessCmdKey' is the routine that gets called up
        /// the control chain OnKeyDown is actually called only on the top level control, 
        /// which shows up to be the analog control form itself.
        /// </remarks>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Routes the key through PreProcessMessage so shortcut keys reach the parent editor
            // form.
            this.PreProcessMessage(e.KeyCode);
        }

        /// <summary>
        /// Processes the specified keys.
        /// </summary>
        /// <param name="keyCode">The keys code.</param>
        /// <returns>Message Processed or not</returns>
        private bool PreProcessMessage(Keys keyCode)
        {
            Message fakeMessage = new Message();
            fakeMessage.Msg = 256; //WM_KEYDOWN
            fakeMessage.WParam = (IntPtr)keyCode;
            return this.PreProcessMessage(ref fakeMessage);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    if (m_DataGridControl != null)
                    {
                        m_DataGridControl.KeyboardShortcutProcessed -= this.m_DataGridControl_KeyboardShortcutProcessed;
                        this.m_DataGridControl.DataGrid.Enter -= this.m_DataGridControl_Enter;
                    }

                    this.components.Dispose();
                }
            }

            // The grid control is disposed here whether or not disposing is true.
            if (this.DataGridControl != null)
            {
                this.DataGridControl.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_DataGridControl = new aaDataGridBaseControl();
            SuspendLayout();
            // 
            // m_DataGridControl
            // 
            m_DataGridControl.Dock = DockStyle.Fill;
            m_DataGridControl.Location = new System.Drawing.Point(0, 0);
            m_DataGridControl.Name = "m_DataGridControl";
            m_DataGridControl.Size = new System.Drawing.Size(467, 137);
            m_DataGridControl.TabIndex = 0;
            // 
            // aaPointGridControl
            // 
            Controls.Add(m_DataGridControl);
            Name = "aaPointGridControl";
            Size = new System.Drawing.Size(467, 137);
            ResumeLayout(false);

        }
        #endregion
    }
}
