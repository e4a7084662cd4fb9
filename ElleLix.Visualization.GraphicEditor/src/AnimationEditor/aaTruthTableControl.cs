/*
 * Provides an editor panel for truth-table animations: a data-type selector, an ignore-case check
 * box and an expression editor on top, and a grid of operator/expression rows below. The
 * constructor fills the data-type list and hooks the grid's mouse and shortcut events. Initialize
 * must run before the grid is usable: it calls the base initializer, records read-only state,
 * builds the two column styles and hands them with the subclass data source to the grid.
 * Subclasses supply rows through GetDataSource and GetItemAtIndex, and changing the data type
 * rewrites operator choices and expression expectations across all rows.
 */
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Base control for truth-table editors; by itself it holds no rows, so subclasses override
    /// GetItemAtIndex, GetDataSource and UpdateExpressions to connect real data.
    /// </summary>
    public class aaTruthTableControl : aaAnimationControl, ITruthTableItemFromIndex

    {
        /// <summary>
        /// Column styles in display order; the index that ArrayList.Add returns becomes the grid
        /// column index stored in ColumnOperatorIndex and ColumnExpressionIndex.
        /// </summary>
        protected ArrayList m_gridColumnStyleCollection = new ArrayList();

        protected aaDataGridComboBoxColumn m_columnOperator;
        protected aaDataGridExpressionEditColumn m_columnExpression;
        // ID's for all columns
        internal int ColumnOperatorIndex;
        /// <summary>
        /// With an empty collection the operator column is added first and gets index 0, and the
        /// expression column gets index 1; DataGrid_MouseMove compares hit-test columns against
        /// this value.
        /// </summary>
        internal int ColumnExpressionIndex;

        /// <summary>
        /// Only written here, through the SetNoCurrentCellBeforeSave property; it starts as true.
        /// </summary>
        protected bool m_setNoCurrentCellBeforeSave = true;

        protected int m_editedRowNum;
        /// <summary>
        /// Row under the last mouse press on the grid, as reported by the grid's hit test; -1 until
        /// the first press.
        /// </summary>
        protected int m_editingRow = -1;

        protected ElleLix.Visualization.GraphicLibrary.aaAnimationType m_colorChangeType;
        /// <summary>
        /// Copied from the animation editor in Initialize before the columns are created, so both
        /// column styles pick up the same read-only flag.
        /// </summary>
        protected bool m_readOnly;
        protected bool m_disposed = false;

        /// <summary>
        /// True when the animated element is an aaGroup that is not also an aaPath; set in
        /// Initialize.
        /// </summary>
        protected bool m_isElementGroup;

        // Resource
        protected string m_operatorMesg;
        /// <summary>
        /// Header texts for the two columns; fetched from resources on first column creation and
        /// reused afterwards.
        /// </summary>
        protected string m_expressionMesg;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The top panel holds the type selector and the expression editor, and the bottom panel
        /// holds the grid.
        /// </summary>
        public System.Windows.Forms.SplitContainer m_splitContainer;
        protected aaExpressionEdit m_expressionEdit;
        protected System.Windows.Forms.ComboBox m_dataTypeComboBox;
        protected System.Windows.Forms.Panel m_bottomHostPanel;
        protected System.Windows.Forms.CheckBox m_ignoreCaseCheckBox;
        protected System.Windows.Forms.Label m_descriptionLabel;
        private System.Windows.Forms.Panel m_topHostPanel;
        private aaCustomBorderPanel m_borderLinePanel2;
        private aaCustomBorderPanel m_borderLinePanel1;
        protected aaDataGridTableControl m_datagridTableControl;
        protected Label label1;

        /// <summary>
        /// Constructor
        /// </summary>
        public aaTruthTableControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Gives Panel2 every pixel not needed by Panel1's minimum and the splitter, based on
            // the height at this point; e.g. height 400, Panel1MinSize 90 and SplitterWidth 4 give
            // Panel2MinSize 306, leaving Panel1 at exactly its minimum.
            m_splitContainer.Panel2MinSize = m_splitContainer.Height - m_splitContainer.Panel1MinSize - m_splitContainer.SplitterWidth;
            m_borderLinePanel1.PanelBorderStyle = ElleLix.Visualization.GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel1.BorderColor = ElleLix.Visualization.GraphicEditor.ThemeColor.BorderColor;
            m_borderLinePanel2.PanelBorderStyle = ElleLix.Visualization.GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel2.BorderColor = ElleLix.Visualization.GraphicEditor.ThemeColor.BorderColor;

            // Prepare the data type combo list.
            LoadDataTypeList();

            // Some event handler hook up.
            if (m_datagridTableControl != null)
            {
                // The grid raises this event to ask whether it may act on a keyboard shortcut; the
                // answer is written back into the event args.
                m_datagridTableControl.KeyboardShortcutProcessed += new aaBoolChangedEventHandler(m_datagridTableControl_KeyboardShortcutProcessed);
                // MouseMove drives the error tooltip and MouseDown records the clicked row; both
                // rely on the grid's hit test.
                m_datagridTableControl.DataGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DataGrid_MouseMove);
                m_datagridTableControl.DataGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataGrid_MouseDown);
            }
        }

        private void m_datagridTableControl_KeyboardShortcutProcessed(object sender, aaBoolChangedEventArgs e)
        {
            // Returns false while an inline cell editor is active, so keystrokes stay with that
            // editor instead of triggering grid shortcuts.
            e.Flag = ShouldProcessGridKeyboardShortcuts();
        }

        /// <summary>
        /// Implement the dispose in child class.
        /// </summary>
        protected virtual void InternalDispose()
        {
            // Only sets the flag; Dispose in this class does not call this method.
            m_disposed = true;
        }

        public aaDataType DataType
        {
            get
            {
                // Reads the item at the current selection; any entry that is not an
                // aaComboBoxListItem<aaDataType> falls back to Boolean.
                aaComboBoxListItem<aaDataType> itemType = m_dataTypeComboBox.Items[m_dataTypeComboBox.SelectedIndex] as aaComboBoxListItem<aaDataType>;
                if (itemType != null) return itemType.Value;
                return aaDataType.Boolean;
            }
            set
            {
                // Selects the first list entry whose value matches; with no match the current
                // selection stays unchanged.
                for (int i = 0; i < m_dataTypeComboBox.Items.Count; i++)
                {
                    aaComboBoxListItem<aaDataType> itemType = m_dataTypeComboBox.Items[i] as aaComboBoxListItem<aaDataType>;
                    if (itemType != null)
                    {
                        if (itemType.Value == value)
                        {
                            m_dataTypeComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }

                // The operator choices are rebuilt even when no entry matched, e.g. setting
                // Integer offers <, <=, >, >= and =, while Boolean offers only =.
                if (m_columnOperator != null && m_columnOperator.InlineComboBox != null)
                {
                    m_columnOperator.InlineComboBox.Items.Clear();
                    if (value == aaDataType.Boolean)
                    {
                        m_columnOperator.InlineComboBox.Items.Add("=");
                    }
                    else
                    {
                        m_columnOperator.InlineComboBox.Items.AddRange(new object[] { "<", "<=", ">", ">=", "=" });
                    }
                }
            }
        }

        /// <summary>
        /// Write-only switch; the stored value is not read anywhere in this class.
        /// </summary>
        public bool SetNoCurrentCellBeforeSave
        {
            set
            {
                m_setNoCurrentCellBeforeSave = value;
            }
        }

        /// <summary>
        /// Names the top expression editor as this control's default control.
        /// </summary>
        public override System.Windows.Forms.Control DefaultControl
        {
            get
            {
                return m_expressionEdit;
            }
        }
        /// <summary>
        /// Intialize all grid columns and append them together 
        /// to the m_gridColumnStyleCollection
        /// </summary>
        protected virtual void CreateGridColumns()
        {
            // Must run after base.Initialize, because the expression column's editor is
            // initialized with m_animationEditor and m_animation, and after m_readOnly is set so
            // both columns inherit it.
            if (m_gridColumnStyleCollection != null)
            {
                // The operator column reports edits through TruthTableOperatorValueChanged and
                // receives this control as its row source.
                m_columnOperator = new aaDataGridComboBoxColumn(TruthTableOperatorValueChanged, this);
                aaDataType type = DataType;
                // Mapping names bind the columns to the TruthTableOperatorString and
                // ExpressionString members of the data source rows.
                m_columnOperator.MappingName = "TruthTableOperatorString";
                if (m_operatorMesg == null)
                {
                    m_operatorMesg = aaGraphicEditorResource.GetString("ColorChange.Operator");
                }
                m_columnOperator.HeaderText = m_operatorMesg;
                m_columnOperator.Width = 70;
                m_columnOperator.Alignment = HorizontalAlignment.Center;
                m_columnOperator.ReadOnly = m_readOnly;
                // The returned index is kept so hit tests and lookups can identify this column
                // later.
                ColumnOperatorIndex = m_gridColumnStyleCollection.Add(m_columnOperator);

                // Initialize the expression column
                m_columnExpression = new aaDataGridExpressionEditColumn(TruthTableExpressionValueChanged, this, this);
                m_columnExpression.MappingName = "ExpressionString";
                if (m_expressionMesg == null)
                {
                    m_expressionMesg = aaGraphicEditorResource.GetString("ColorChange.Expression");
                }
                m_columnExpression.HeaderText = m_expressionMesg;
                m_columnExpression.Width = 190;
                m_columnExpression.Alignment = HorizontalAlignment.Center;
                m_columnExpression.ReadOnly = m_readOnly;
                m_columnExpression.ExpressionBox.Initialize(m_animationEditor, m_animation);
                ColumnExpressionIndex = m_gridColumnStyleCollection.Add(m_columnExpression);
            }
        }

        /// <summary>
        /// Change callback handed to the operator column; in this class it takes no action, and any
        /// reaction must come from elsewhere.
        /// </summary>
        public void TruthTableOperatorValueChanged(int rowChanging, object newValue)
        {
        }

        /// <summary>
        /// Change callback handed to the expression column; likewise empty in this class.
        /// </summary>
        public void TruthTableExpressionValueChanged(int rowChanging, string newValue, bool isStringExpression)
        {
        }

        protected virtual void UpdateExpressions()
        {
        }

        /// <summary>
        /// Refreshes error state top to bottom: the standalone expression editor, then subclass row
        /// expressions, then a grid repaint so cells and tooltips reflect the new errors.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            if (m_expressionEdit != null)
            {
                m_expressionEdit.UpdateErrorStatus();
            }

            UpdateExpressions();

            if (m_datagridTableControl != null && m_datagridTableControl.DataGrid != null)
            {
                m_datagridTableControl.DataGrid.Invalidate();
            }
        }

        public void SetNoCurrentCell()
        {
            if (m_datagridTableControl != null)
            {
                m_datagridTableControl.SetNoCurrentCell();
            }
        }

        /// <summary>
        /// Load the data type list.
        /// </summary>
        private void LoadDataTypeList()
        {
            if (m_dataTypeComboBox != null)
            {
                // Entries are added in a fixed order, so index 0 is Boolean; selecting index 0
                // makes Boolean the starting type and matches the getter's fallback.
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.Boolean, aaDataTypeHelper.DataTypeToString(aaDataType.Boolean)));
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.Integer, aaDataTypeHelper.DataTypeToString(aaDataType.Integer)));
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.Float, aaDataTypeHelper.DataTypeToString(aaDataType.Float)));
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.Time, aaDataTypeHelper.DataTypeToString(aaDataType.Time)));
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.String, aaDataTypeHelper.DataTypeToString(aaDataType.String)));
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.WString, aaDataTypeHelper.DataTypeToString(aaDataType.WString)));
                m_dataTypeComboBox.Items.Add(new aaComboBoxListItem<aaDataType>(aaDataType.Variant, aaDataTypeHelper.DataTypeToString(aaDataType.Variant)));
                m_dataTypeComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Builds a window message carrying the key code in WParam and runs it through the
        /// control's message preprocessing, returning whether it was handled.
        /// </summary>
        private bool PreProcessMessage(Keys keyCode)
        {
            Message msg = new Message();
            msg.Msg = 0x100;
            msg.WParam = (IntPtr)(int)keyCode;
            return PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Data source handed to the grid during Initialize; null here, so subclasses provide the
        /// real row list.
        /// </summary>
        protected virtual Object GetDataSource()
        {
            return null;
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // Runs first so m_animationEditor and m_animation are set before CreateGridColumns
            // uses them.
            base.Initialize(animationEditor, animation);

            if (animationEditor != null)
            {
                if (animationEditor.IsReadOnly)
                {
                    // In read-only mode the type selector, the ignore-case box and the grid are
                    // all locked; the columns are locked later through m_readOnly.
                    m_dataTypeComboBox.Enabled = false;
                    m_ignoreCaseCheckBox.Enabled = false;

                    if (m_datagridTableControl != null)
                    {
                        m_datagridTableControl.ReadOnly = true;
                    }
                }
                m_readOnly = animationEditor.IsReadOnly;
            }

            // Create the control columns.
            CreateGridColumns();

            if (m_gridColumnStyleCollection != null && m_datagridTableControl != null)
            {
                // ToArray with a type copies into a typed array, so every collected entry must be
                // a DataGridColumnStyle or the cast fails.
                DataGridColumnStyle[] styles = (DataGridColumnStyle[])m_gridColumnStyleCollection.ToArray(typeof(DataGridColumnStyle));

                // INITIALIZE the datagrid
                m_datagridTableControl.InitializeDataGrid(GetDataSource(), styles);
                // Overrides the designer value of -1 for DefaultColumn with 0, the operator column
                // when it is added first.
                m_datagridTableControl.RowHeight = 30;
                m_datagridTableControl.DefaultColumn = 0;
            }

            if (animation != null && animation.m_graphicElement != null)
            {
                // Group detection excludes aaPath instances even when they are also aaGroup.
                m_isElementGroup = animation.m_graphicElement is aaGroup && !(animation.m_graphicElement is aaPath);
            }
        }

        /// <summary>
        /// Row lookup used by the columns, tooltip and type-change code; all of them skip a null
        /// result, which is what this class returns for every index.
        /// </summary>
        protected virtual aaTruthTableItem GetItemAtIndex(int index)
        {
            return null;
        }

        public aaTruthTableItem GetTruthTableItemFromIndex(int index)
        {
            return GetItemAtIndex(index);
        }

        /// <summary>
        /// Row count comes from the grid, or 0 when there is no grid.
        /// </summary>
        public int GetNumberOfRows()
        {
            if (m_datagridTableControl != null)
            {
                return m_datagridTableControl.GetItemCount();
            }
            return 0;
        }

        /// <summary>
        /// Applies a committed type change to every row and to the columns, then redraws the grid
        /// at the selected row.
        /// </summary>
        private void m_dataTypeComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            aaDataType dataType = DataType;

            if (m_columnOperator != null && m_datagridTableControl != null)
            {
                // Switching to Boolean forces each row's operator to Equal, because = is the only
                // choice the operator list will then offer.
                if (dataType == aaDataType.Boolean)
                {
                    for (int iterRow = 0; iterRow < m_datagridTableControl.GetItemCount(); iterRow++)
                    {
                        aaTruthTableItem item = GetTruthTableItemFromIndex(iterRow);
                        if (item != null)
                        {
                            item.TruthTableOperator = aaBreakpointOperator.Equal;
                        }
                    }
                    m_columnOperator.InlineComboBox.Items.Clear();
                    m_columnOperator.InlineComboBox.Items.Add("=");

                    if (m_datagridTableControl.DataGrid != null)
                    {
                        m_datagridTableControl.DataGrid.Invalidate();
                    }
                }
                else
                {
                    m_columnOperator.InlineComboBox.Items.Clear();
                    m_columnOperator.InlineComboBox.Items.AddRange(new object[] { "<", "<=", ">", ">=", "=" });
                }

                // Ignore case is offered only for String; WString and Variant leave it disabled.
                if (dataType == aaDataType.String)
                {
                    m_ignoreCaseCheckBox.Enabled = true;
                }
                else
                {
                    m_ignoreCaseCheckBox.Enabled = false;
                }

                // String, WString and Variant rows may switch to a string expression; every other
                // type hides that button and resets the editor to plain expression mode.
                if (dataType == aaDataType.String || dataType == aaDataType.WString || dataType == aaDataType.Variant)
                {
                    if (m_columnExpression != null)
                    {
                        m_columnExpression.ShowStringExpressionSwitchButton = true;
                    }
                }
                else
                {
                    if (m_columnExpression != null)
                    {
                        m_columnExpression.ShowStringExpressionSwitchButton = false;
                    }

                    m_columnExpression.ExpressionBox.ExpressionEditType = aaExpressionEditType.Expression;

                    // For non-string types each row's expression is expected to be a FloatCompare,
                    // so later validation checks it as a numeric comparison.
                    for (int iterRow = 0; iterRow < m_datagridTableControl.GetItemCount(); iterRow++)
                    {
                        aaTruthTableItem item = GetTruthTableItemFromIndex(iterRow);
                        if (item != null)
                        {
                            item.Expression.ExpectedExpressionType = aaExpressionType.FloatCompare;
                        }
                    }
                }

                // Rebuilds the grid while keeping the current row selected.
                int selectedRow = m_datagridTableControl.GetSelectedRow();
                m_datagridTableControl.UpdateGrid(selectedRow);
            }
        }

        protected virtual bool ShouldProcessGridKeyboardShortcuts()
        {
            // Either column in edit mode blocks grid shortcuts; subclasses may add further
            // conditions by overriding.
            if ((m_columnExpression != null && m_columnExpression.IsEditing)
                   || (m_columnOperator != null && m_columnOperator.IsEditing))
            {
                return false;
            }
            return true;
        }

        void DataGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the row under the press even when the grid does not start editing it.
            DataGrid.HitTestInfo hti = m_datagridTableControl.DataGrid.HitTest(e.X, e.Y);
            m_editingRow = hti.Row;
        }

        void DataGrid_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_datagridTableControl != null && m_datagridTableControl.DataGrid != null)
            {
                DataGrid.HitTestInfo hti = m_datagridTableControl.DataGrid.HitTest(e.X, e.Y);

                // Any point outside a cell hides the tooltip.
                if (hti.Type == DataGrid.HitTestType.Cell)
                {
                    //==========================ADDS THE TOOLTIP==============================//
                    if (hti.Row != m_datagridTableControl.DataGrid.HitRow
                        || hti.Column != m_datagridTableControl.DataGrid.HitCol)
                    {
                        // The last hovered cell is cached on the grid, so the tooltip is rebuilt
                        // only when the pointer enters a different cell, not on every mouse move
                        // inside one.
                        m_datagridTableControl.DataGrid.HitRow = hti.Row;
                        m_datagridTableControl.DataGrid.HitCol = hti.Column;
                        if (hti.Column == ColumnExpressionIndex)
                        {
                            // Shows the expression's error text only for an expression cell whose
                            // row has an erroring expression; every other cell hides the tooltip.
                            aaTruthTableItem item = GetTruthTableItemFromIndex(hti.Row);
                            if (item != null && item.Expression != null
                                && item.Expression.HasError)
                            {
                                m_datagridTableControl.DataGrid.UpdateToolTip(item.Expression.ErrorString);
                            }
                            else
                            {
                                m_datagridTableControl.DataGrid.HideToolTip();
                            }
                        }
                        else
                        {
                            m_datagridTableControl.DataGrid.HideToolTip();
                        }
                    }
                }
                else
                {
                    m_datagridTableControl.DataGrid.HideToolTip();
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // this helps datagrid to render properly according to tab order
            if (keyData == Keys.Tab)
            {
                // Tab and Shift+Tab set opposite flags on the grid before base processing moves
                // focus; any other key clears both, so the flags always describe the latest key.
                m_datagridTableControl.TabPressed = true;
                m_datagridTableControl.ReverseTabPressed = false;
            }
            else if (keyData == (Keys.Shift | Keys.Tab))
            {
                m_datagridTableControl.ReverseTabPressed = true;
                m_datagridTableControl.TabPressed = false;
            }
            else
            {
                m_datagridTableControl.TabPressed = false;
                m_datagridTableControl.ReverseTabPressed = false;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // base.OnKeyDown is not called, so KeyDown handlers attached to this control are not
            // raised; the key is routed through the message preprocessing helper instead.
            PreProcessMessage(e.KeyCode);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer component container is released here; the remaining controls are
            // released through base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaTruthTableControl));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_borderLinePanel1 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_topHostPanel = new System.Windows.Forms.Panel();
            this.m_dataTypeComboBox = new System.Windows.Forms.ComboBox();
            this.m_ignoreCaseCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_expressionEdit = new aaExpressionEdit();
            this.m_bottomHostPanel = new System.Windows.Forms.Panel();
            this.m_descriptionLabel = new System.Windows.Forms.Label();
            this.m_datagridTableControl = new aaDataGridTableControl();
            this.m_borderLinePanel2 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_borderLinePanel1);
            this.m_splitContainer.Panel1.Controls.Add(this.m_topHostPanel);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_bottomHostPanel);
            this.m_splitContainer.TabStop = false;
            // 
            // m_borderLinePanel1
            // 
            resources.ApplyResources(this.m_borderLinePanel1, "m_borderLinePanel1");
            this.m_borderLinePanel1.GradientStopPosition = 0;
            this.m_borderLinePanel1.Name = "m_borderLinePanel1";
            // 
            // m_topHostPanel
            // 
            this.m_topHostPanel.Controls.Add(this.m_dataTypeComboBox);
            this.m_topHostPanel.Controls.Add(this.m_ignoreCaseCheckBox);
            this.m_topHostPanel.Controls.Add(this.label1);
            this.m_topHostPanel.Controls.Add(this.m_expressionEdit);
            resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
            this.m_topHostPanel.MinimumSize = new System.Drawing.Size(500, 90);
            this.m_topHostPanel.Name = "m_topHostPanel";
            // 
            // m_dataTypeComboBox
            // 
            this.m_dataTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_dataTypeComboBox, "m_dataTypeComboBox");
            this.m_dataTypeComboBox.FormattingEnabled = true;
            this.m_dataTypeComboBox.Name = "m_dataTypeComboBox";
            this.m_dataTypeComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_dataTypeComboBox_SelectionChangeCommitted);
            // 
            // m_ignoreCaseCheckBox
            // 
            resources.ApplyResources(this.m_ignoreCaseCheckBox, "m_ignoreCaseCheckBox");
            this.m_ignoreCaseCheckBox.Name = "m_ignoreCaseCheckBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_expressionEdit
            // 
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            this.m_expressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_expressionEdit.Expression = "";
            this.m_expressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_expressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_expressionEdit.Name = "m_expressionEdit";
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.m_descriptionLabel);
            this.m_bottomHostPanel.Controls.Add(this.m_datagridTableControl);
            this.m_bottomHostPanel.Controls.Add(this.m_borderLinePanel2);
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(500, 250);
            this.m_bottomHostPanel.Name = "m_bottomHostPanel";
            // 
            // m_descriptionLabel
            // 
            resources.ApplyResources(this.m_descriptionLabel, "m_descriptionLabel");
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            // 
            // m_datagridTableControl
            // 
            resources.ApplyResources(this.m_datagridTableControl, "m_datagridTableControl");
            this.m_datagridTableControl.DefaultColumn = -1;
            this.m_datagridTableControl.MaximumRowCount = 1000;
            this.m_datagridTableControl.Name = "m_datagridTableControl";
            // 
            // m_borderLinePanel2
            // 
            resources.ApplyResources(this.m_borderLinePanel2, "m_borderLinePanel2");
            this.m_borderLinePanel2.GradientStopPosition = 0;
            this.m_borderLinePanel2.Name = "m_borderLinePanel2";
            // 
            // aaTruthTableControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "aaTruthTableControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
