namespace ElleLix.Visualization.GraphicEditor
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.AnimationEditor;
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// Class modeling <see cref="aaPointAnimationControl"/> UI  to add or remove points to the point animation list.
    /// </summary>
    public class aaPointAnimationControl : aaAnimationControl
    {
        /// <summary>
        /// The expression column
        /// </summary>
        private aaPointDataGridExpressionEditColumn m_columnExpression;

        /// <summary>
        /// The column text
        /// </summary>
        private aaDataGridTextBoxColumn m_columnText;

        /// <summary>
        /// The point animation
        /// </summary>
        private aaPointAnimation m_pointAnimation;

        /// <summary>
        /// The graphic element
        /// </summary>
        private aaGraphicElement m_graphicElement;

        /// <summary>
        /// The current state of the point page
        /// </summary>
        private aaPointPagePreferences m_pointPagePreference;

        /// <summary>
        /// The expression mesg
        /// </summary>
        protected string m_expressionMesg;

        /// <summary>
        /// The select mesg
        /// </summary>
        protected string m_selectMesg;

        /// <summary>
        /// The gridcolumncollection of grid
        /// </summary>
        protected ArrayList m_gridColumnCollection = new ArrayList();

        /// <summary>
        /// The points data
        /// </summary>
        private BindingList<aaPointGridItem> m_pointsData = new BindingList<aaPointGridItem>();

        /// <summary>
        /// The index of the expression column
        /// </summary>
        private int m_columnExpressionIndex = 1;

        # region Controls

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The vertical splitter
        /// </summary>
        private SplitContainer m_splitContainer;

        /// <summary>
        /// The point preview
        /// </summary>
        private Label lblPointPreview;

        /// <summary>
        /// The grid control
        /// </summary>
        private aaPointGridControl m_GridControl;

        /// <summary>
        /// The aa preview control
        /// </summary>
        private aaPointPreviewControl aaPreviewControl;

        /// <summary>
        /// The PNL bottom
        /// </summary>
        private System.Windows.Forms.Panel pnlBottom;

        /// <summary>
        /// The PNL top
        /// </summary>
        private System.Windows.Forms.Panel pnlTop;

        /// <summary>
        /// The PNL preview
        /// </summary>
        private System.Windows.Forms.Panel panel1;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="aaPointAnimationControl"/> class.
        /// </summary>
        public aaPointAnimationControl()
        {
            // Fields are set after InitializeComponent, so m_GridControl and m_pointsData exist by
            // this point.
            this.InitializeComponent();
            if (this.m_pointsData != null)
            {
                // Rows are fixed at one per point expression. Users may edit cells but never add
                // or remove rows.
                this.m_pointsData.AllowRemove = false;
                this.m_pointsData.AllowEdit = true;
                this.m_pointsData.AllowNew = false;
            }

            if (this.m_GridControl != null)
            {
                // These handlers are removed again in Dispose.
                this.m_GridControl.DataGridControl.DataGrid.MouseUp += this.DataGrid_MouseUp;
                this.m_GridControl.DataGridControl.DataGrid.MouseMove += this.DataGrid_MouseMove;
            }

            this.Load += this.aaPointAnimationControl_Load;
        }

        /// <summary>
        /// Internals the dispose.
        /// </summary>
        private void InternalDispose()
        {
            // Disposes every row's expression, then nulls the list. Members that check
            // m_pointsData for null become no-ops after this.
            this.ClearPointsData();
            this.m_pointsData = null;
        }

        /// <summary>
        /// Creates the grid columns.
        /// </summary>
        protected virtual void CreateGridColumns()
        {
            // Builds two columns in order: a read-only label column, then the expression column.
            // Their MappingName values must match aaPointGridItem property names.
            if (this.m_gridColumnCollection != null)
            {
                this.m_columnText = new aaPointDataGridTextBoxColumn();
                this.m_columnText.ReadOnly = true;

                this.m_columnText.MappingName = "TextDisplay";
                // Resource text is used only when m_selectMesg has not already been set.
                if (this.m_selectMesg == null)
                {
                    this.m_selectMesg = aaGraphicEditorResource.GetString("Point.Select");
                }

                this.m_columnText.HeaderText = this.m_selectMesg;
                this.m_columnText.Width = 120;
                this.m_columnText.Alignment = HorizontalAlignment.Center;
                this.m_gridColumnCollection.Add(this.m_columnText);

                this.m_columnExpression = new aaPointDataGridExpressionEditColumn(new ExpressionValueChanged(this.PointExpressionValueChanged), this);

                this.m_columnExpression.MappingName = "ExpressionString";
                if (this.m_expressionMesg == null)
                {
                    this.m_expressionMesg = aaGraphicEditorResource.GetString("Point.Expression");
                }

                this.m_columnExpression.HeaderText = this.m_expressionMesg;
                this.m_columnExpression.Width = 200;
                this.m_columnExpression.Alignment = HorizontalAlignment.Center;
                // Needs m_pointAnimation, so Initialize must assign it before calling this method.
                this.m_columnExpression.ExpressionBox.Initialize(this.m_animationEditor, this.m_pointAnimation);
                // ArrayList.Add returns the new index. That index is kept for hit tests, and is 1
                // when the label column was added first.
                this.m_columnExpressionIndex = this.m_gridColumnCollection.Add(this.m_columnExpression);
            }
        }

        /// <summary>
        /// Points the expression value changed.
        /// </summary>
        /// <param name="rowChanging">The row changing.</param>
        /// <param name="newValue">The new value.</param>
        public void PointExpressionValueChanged(int rowChanging, object newValue)
        {
        }

        /// <summary>
        /// Gets the lim item from index.
        /// </summary>
        /// <param name="index">The lim pair index.</param>
        /// <returns>item</returns>
        public aaPointGridItem GetPointItemFromIndex(int index)
        {
            // Returns null when the index is at or past the row count.
            if ((this.m_pointsData != null) && (index < this.m_pointsData.Count))
            {
                return this.m_pointsData[index];
            }

            return null;
        }

        /// <summary>
        /// Returns the items count
        /// </summary>
        /// <returns>number of items</returns>
        public int GetNumberOfRows()
        {
            // Counts rows as the grid reports them, not from m_pointsData.
            if (this.m_GridControl.DataGridControl != null)
            {
                return this.m_GridControl.DataGridControl.GetItemCount();
            }

            return 0;
        }

        /// <summary>
        /// Load Event Method for the form
        /// </summary>
        /// <param name="sender">Reference to the object that fired the event</param>
        /// <param name="e">Event Args</param>
        private void aaPointAnimationControl_Load(object sender, EventArgs e)
        {
            // Only runs when Initialize has already found an element. The preferences object is
            // created once and stored in shared ambient data, so later pages reuse the same
            // instance.
            if ((this.m_animation != null) && (this.m_graphicElement != null) && (this.m_graphicElement.SharedAmbientData != null))
            {
                this.m_pointPagePreference = this.m_graphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.PointPageSetting) as aaPointPagePreferences;
                
                if (this.m_pointPagePreference == null)
                {
                    this.m_pointPagePreference = new aaPointPagePreferences();
                    if (this.m_pointPagePreference != null)
                    {
                        this.m_graphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.PointPageSetting, this.m_pointPagePreference);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        public override void LoadData()
        {
            // Does nothing until Initialize has set m_graphicElement.
            if (this.m_graphicElement != null)
            {
                // The rows are loaded with the grid unbound and bound again after: Mono's grid fails
                // to move its current row while it is not laid out.
                this.m_GridControl.DataGridControl.DataGrid.DataSource = null;
                this.ClearPointsData();
                this.LoadPointsData();
                this.DrawImagePreview();
            }
        }

        /// <summary>
        /// Clear all the line values from the grid
        /// </summary>
        private void ClearPointsData()
        {
            // Each expression is disposed before its row item. The list is then emptied.
            if (this.m_pointsData != null)
            {
                foreach (aaPointGridItem item in this.m_pointsData)
                {
                    if (item != null)
                    {
                        if (item.Expression != null)
                        {
                            item.Expression.Dispose();
                            item.Expression = null;
                        }

                        item.Dispose();
                    }
                }

                this.m_pointsData.Clear();
            }
        }

        /// <summary>
        /// Clears the grid.
        /// </summary>
        private void ClearGrid()
        {
            if (this.m_columnExpression != null)
            {
                this.m_columnExpression.ClearText();
                this.lblPointPreview.Focus();
            }
        }

        /// <summary>
        /// Load point Data.
        /// </summary>
        private void LoadPointsData()
        {
            if (this.m_pointAnimation == null)
            {
                return;
            }

            // Clears the expression column's text so nothing from the previous load remains.
            this.ClearGrid();

            if (this.m_pointAnimation.PointExpressions != null)
            {
                // fixed number of rows based on max number of points supported
                int numberOfRows = this.m_pointAnimation.PointExpressions.Count;
                // Rows alternate X then Y, so 6 expressions give 3 points (rows 0 to 5).
                for (int i = 0; i < numberOfRows; i++)
                {
                    aaPointGridItem viewItem = new aaPointGridItem();
                    viewItem.TextDisplay = this.GetDisplayText(i); // a.k.a. XYValue
                    // Each row gets a clone, so edits stay in the grid until SaveData copies them
                    // back.
                    viewItem.Expression = (aaExpression)this.m_pointAnimation.PointExpressions[i].Clone();
                    viewItem.Expression.AllowEmpty = true; // blank is valid for triangles, lines, polygons, polylines
                    this.m_pointsData.Add(viewItem);
                }

                this.m_GridControl.DataGridControl.DataGrid.DataSource = this.m_pointsData;

                if ((this.m_pointsData != null) && (this.m_GridControl.DataGridControl != null))
                {
                    this.m_GridControl.DataGridControl.UpdateGrid(false);
                    
                    if ((this.m_GridControl.DataGridControl != null) && (this.m_GridControl.DataGridControl.DataGrid != null))
                    {
                        this.m_GridControl.DataGridControl.DataGrid.ResizeColumns();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the display text based on index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>display text</returns>
        private string GetDisplayText(int index)
        {
            // Even indexes are X and odd indexes are Y of point index / 2. For example, 4 gives X
            // of point 2 and 5 gives Y of point 2.
            if (index % 2 == 0)
            {
                // x
                return string.Format(aaGraphicEditorResource.GetString("PointAnimation.PointX"), index / 2);
            }

            // y
            return string.Format(aaGraphicEditorResource.GetString("PointAnimation.PointY"), index / 2);
        }

        /// <summary>
        /// Initializes the specified animation editor.
        /// </summary>
        /// <param name="animationEditor">The animation editor.</param>
        /// <param name="animation">The animation.</param>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_animationEditor = animationEditor;

            // Any other animation type leaves m_pointAnimation unchanged.
            if ((animation != null) && (animation is aaPointAnimation))
            {
                this.m_pointAnimation = animation as aaPointAnimation;
            }
            
            // The element is only picked up when it has a parent container. Without it, Load and
            // LoadData skip their work.
            if ((this.m_pointAnimation != null) && (this.m_pointAnimation.m_graphicElement != null) && (this.m_pointAnimation.m_graphicElement.ParentContainer != null))
            {
                this.m_graphicElement = this.m_pointAnimation.GraphicElement as aaGraphicElement;
            }

            this.CreateGridColumns();
            if ((this.m_gridColumnCollection != null) && (this.m_GridControl.DataGridControl != null))
            {
                // ToArray with a type requires every column in the collection to be a
                // DataGridColumnStyle.
                DataGridColumnStyle[] columnStyles = 
                (DataGridColumnStyle[])m_gridColumnCollection.ToArray(typeof(DataGridColumnStyle));
                this.m_GridControl.DataGridControl.InitializeDataGrid(this.m_pointsData, columnStyles);
                this.m_GridControl.DataGridControl.RowHeight = 30;
                this.m_GridControl.DataGridControl.DefaultColumn = 0;
            }
        }

        /// <summary>
        /// Saves the lines and rectangle data.
        /// </summary>
        public override void SaveData()
        {
            if ((this.m_pointAnimation == null) || (this.m_pointsData == null))
            {
                return;
            }

            // Row i maps back to PointExpressions[i]. This holds because LoadPointsData built one
            // row per expression in the same order.
            int linesCount = this.m_pointsData.Count;
            for (int i = 0; i < linesCount; i++)
            {
                aaPointGridItem point = this.m_pointsData[i];
                if (point != null)
                {
                    // The old expression is disposed before it is replaced by a clone. The grid
                    // keeps its own copy.
                    this.m_pointAnimation.PointExpressions[i].Dispose();
                    this.m_pointAnimation.PointExpressions[i] = (aaExpression)point.Expression.Clone();
                }
            }
        }

        /// <summary>
        /// Processes Tab, Enter and Exit Key messages 
        /// </summary>
        /// <param name="msg">Message to process</param>
        /// <param name="keyData">Keys to process</param>
        /// <returns>True if handled, false if not</returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                // Two rows per point, so row 3 maps to point 1.
                int row = this.m_GridControl.DataGridControl.GetSelectedRow();
                int pointIndex = row / 2;
                // Property change events are suspended while the preview draws the selection, then
                // resumed.
                if (this.m_graphicElement != null)
                {
                    this.m_graphicElement.SuspendPropertyChangeEvents();
                    this.aaPreviewControl.DrawSelection(pointIndex);
                    this.m_graphicElement.ResumePropertyChangeEvents();
                }
                // Tells grid validation to ignore this Tab press.
                this.m_GridControl.DataGridControl.TabPressed = true; // used to ignore tab key press when validating user input row/col in grid
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// OnKeyDown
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
        /// DataGrid's MouseMove event handler
        /// </summary>
        /// <param name="sender">object the event originated from</param>
        /// <param name="e">mouse event arguments</param>
        private void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if ((this.m_GridControl.DataGridControl != null) && (this.m_GridControl.DataGridControl.DataGrid != null))
            {
                DataGrid.HitTestInfo hit;
                hit = this.m_GridControl.DataGridControl.DataGrid.HitTest(e.X, e.Y);

                if (hit.Type == DataGrid.HitTestType.Cell)
                {
                    // The tooltip is only reset when the mouse enters a different cell, not on
                    // every move inside one cell.
                    if ((hit.Row != this.m_GridControl.DataGridControl.DataGrid.HitRow) || (hit.Column != this.m_GridControl.DataGridControl.DataGrid.HitCol))
                    {
                        this.m_GridControl.DataGridControl.DataGrid.HitRow = hit.Row;
                        this.m_GridControl.DataGridControl.DataGrid.HitCol = hit.Column;

                        // Suppress tooltip when not on expression column.
                        if (hit.Column == this.m_columnExpressionIndex)
                        {
                            aaPointGridItem viewItem = this.GetPointItemFromIndex(hit.Row);

                            // Only expressions with an error show a tooltip, and the tooltip text
                            // is that error.
                            if ((viewItem != null) && (viewItem.Expression != null) && viewItem.Expression.HasError)
                            {
                                this.m_GridControl.DataGridControl.DataGrid.UpdateToolTip(viewItem.Expression.ErrorString);
                            }
                            else
                            {
                                this.m_GridControl.DataGridControl.DataGrid.HideToolTip();
                            }
                        }
                        else
                        {
                            this.m_GridControl.DataGridControl.DataGrid.HideToolTip();
                        }
                    }
                }
                else
                {
                    this.m_GridControl.DataGridControl.DataGrid.HideToolTip();
                }
            }
        }

        /// <summary>
        /// DataGrid's MouseUp event handler
        /// </summary>
        /// <param name="sender">object the event originated from</param>
        /// <param name="e">mouse event arguments</param>
        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if ((this.m_GridControl != null) && (this.m_GridControl.DataGridControl != null))
            {
                DataGrid.HitTestInfo hit;

                // Find out which row and column the mouse event occurred to
                hit = this.m_GridControl.DataGridControl.DataGrid.HitTest(e.X, e.Y);

                // Errors are logged and never rethrown out of the mouse handler.
                try
                {
                    if (hit.Type == DataGrid.HitTestType.Cell)
                    {
                        // Use index of polygon to ensure odd/even
                        int pointIndex = hit.Row / 2;

                        // Synchronize rectangle preview circle.
                        this.m_graphicElement.SuspendPropertyChangeEvents();
                        this.aaPreviewControl.DrawSelection(pointIndex);
                        this.m_graphicElement.ResumePropertyChangeEvents();

                        // set focus to text box if clicked text box.
                        if ((hit.Column == this.m_columnExpressionIndex) && (this.m_columnExpression != null))
                        {
                            this.m_columnExpression.SetFocusToTextBox();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(string.Format("Error while handling MouseUp event for datagrid {0}. Error:{1}", this.Name, ex.ToString()));
                }
            }
        }

        /// <summary>
        /// Processes the specified keys.
        /// </summary>
        /// <param name="keyCode">The keys code.</param>
        /// <returns>Message Processed or not</returns>
        private bool PreProcessMessage(Keys keyCode)
        {
            // The synthesized message carries only the message id and the key code. LParam stays
            // zero.
            Message fakeMessage = new Message();
            fakeMessage.Msg = 256; //WM_KEYDOWN
            fakeMessage.WParam = (IntPtr)keyCode;
            return this.PreProcessMessage(ref fakeMessage);
        }

        /// <summary>
        /// Draws the image preview.
        /// </summary>
        private void DrawImagePreview()
        {
            // Property change events are suspended while the preview is drawn.
            if (this.m_graphicElement != null)
            {
                this.m_graphicElement.SuspendPropertyChangeEvents();
                this.aaPreviewControl.DrawPreview(this.m_graphicElement);
                this.m_graphicElement.ResumePropertyChangeEvents();
            }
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
                    this.components.Dispose();
                }
            }

            // These run whether or not disposing is true.
            this.InternalDispose();
            this.Load -= this.aaPointAnimationControl_Load;
            if (this.m_GridControl.DataGridControl.DataGrid != null)
            {
                this.m_GridControl.DataGridControl.DataGrid.MouseUp -= this.DataGrid_MouseUp;
                this.m_GridControl.DataGridControl.DataGrid.MouseMove -= this.DataGrid_MouseMove;
            }

            base.Dispose(disposing);
        }

        #region Designer Code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.m_GridControl = new ElleLix.Visualization.GraphicEditor.aaPointGridControl();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.aaPreviewControl = new ElleLix.Visualization.AnimationEditor.aaPointPreviewControl();
            this.lblPointPreview = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.pnlTop);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.pnlBottom);
            this.m_splitContainer.Size = new System.Drawing.Size(600, 387);
            this.m_splitContainer.SplitterDistance = 162;
            this.m_splitContainer.TabIndex = 3;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.m_GridControl);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(600, 162);
            this.pnlTop.TabIndex = 4;
            // 
            // m_GridControl
            // 
            this.m_GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_GridControl.Location = new System.Drawing.Point(0, 0);
            this.m_GridControl.Name = "m_GridControl";
            this.m_GridControl.Size = new System.Drawing.Size(600, 162);
            this.m_GridControl.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.panel1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(600, 221);
            this.pnlBottom.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.aaPreviewControl);
            this.panel1.Controls.Add(this.lblPointPreview);
            this.panel1.Location = new System.Drawing.Point(172, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(248, 221);
            this.panel1.TabIndex = 4;
            // 
            // aaPreviewControl
            // 
            this.aaPreviewControl.BackColor = System.Drawing.Color.Transparent;
            this.aaPreviewControl.Location = new System.Drawing.Point(3, 19);
            this.aaPreviewControl.Name = "aaPreviewControl";
            this.aaPreviewControl.Size = new System.Drawing.Size(242, 196);
            this.aaPreviewControl.TabIndex = 3;
            // 
            // lblPointPreview
            // 
            this.lblPointPreview.AutoSize = true;
            this.lblPointPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPointPreview.Location = new System.Drawing.Point(2, 4);
            this.lblPointPreview.Name = "lblPointPreview";
            this.lblPointPreview.Size = new System.Drawing.Size(52, 13);
            this.lblPointPreview.TabIndex = 2;
            this.lblPointPreview.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("PointAnimation.Preview");
            // 
            // aaPointAnimationControl
            // 
            this.Controls.Add(this.m_splitContainer);
            this.Name = "aaPointAnimationControl";
            this.Size = new System.Drawing.Size(600, 387);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
