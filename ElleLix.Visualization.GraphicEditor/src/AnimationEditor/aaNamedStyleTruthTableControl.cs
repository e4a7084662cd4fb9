/*
 * Edits a named-style animation as a truth table, where each row pairs an operator and expression
 * with a named style and a flag saying whether the row uses a custom style or the element's
 * default. Initialize stores the animation and, through LoadDefaultValues, the graphic element,
 * its named-style collection and the default style id. LoadData then fills m_truthTableData, the
 * BindingList that backs the grid, and SaveData writes it back as parallel arrays. The grid's add,
 * delete and move events and the named-style column's events all edit that list directly, and the
 * column is given this control, which reports each row's style and flag through
 * INamedStyleFromIndex. The splitter position is kept across openings in a preferences object
 * stored in the element's shared ambient data.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicLibraryPublic;

#endregion
namespace ElleLix.Visualization.AnimationEditor
{
    public class aaNamedStyleTruthTableControl : aaTruthTableControl, INamedStyleFromIndex
    {
        #region fields
        /// <summary>Animation to be displayed</summary>
        private aaNamedStyleAnimation m_namedStyleAnimation;
        /// <summary>
        /// Graphic element of the current animation, set by LoadDefaultValues. Its container
        /// supplies the named-style collection, and its shared ambient data holds the page
        /// preferences.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Per-session page settings (here the splitter distance), fetched or created on Load and
        /// written back by SaveVariables.
        /// </summary>
        private aaNamedStyleTruthTablePagePreferences m_NamedStyleTruthTablePagePreference;
        /// <summary>List of breakpoint data</summary>
        private BindingList<aaNamedStyleTruthTableItem> m_truthTableData = new BindingList<aaNamedStyleTruthTableItem>();
        /// <summary>
        /// Named styles available to the element. It stays null until LoadDefaultValues finds a
        /// container host and is used to turn style ids into names and back.
        /// </summary>
        aaGlobalNamedStyleCollectionInfo namedStyleCollection;
        /// <summary>
        /// Grid column showing each row's custom-style check box and style combo box; created in
        /// CreateGridColumns.
        /// </summary>
        private aaDataGridCutomComboBoxCheckBoxUserControlColumn m_columnNamedStyle;
        /// <summary>
        /// Id substituted for rows that do not use a custom style or whose stored id is 0 or
        /// missing from the collection; it stays 0 until LoadDefaultValues resolves it.
        /// </summary>
        ushort defaultElementStyle;
        /// <summary>
        /// Grid position of the named-style column, compared against the hit-test column in
        /// DataGrid_MouseUp.
        /// </summary>
        int ColumnNamedStyleIndex;

        /// <summary>
        /// Cached header text for the named-style column, read from resources the first time the
        /// columns are built.
        /// </summary>
        string m_namedStyleMesg;
        /// <summary>
        /// Keeps DefaultNamedcomboBox_MouseMove from re-showing the tooltip on every mouse move;
        /// cleared when the pointer is over no child of panel2.
        /// </summary>
        private bool toolTipShown;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Construction & destruction
        public aaNamedStyleTruthTableControl()
        {
            InitializeComponent();

            // The list accepts edits but rejects removal and AddNew, so rows enter and leave only
            // through the ItemAdded and ItemDeleted handlers below, which call Add and temporarily
            // lift AllowRemove.
            if (m_truthTableData != null)
            {
                m_truthTableData.AllowRemove = false;
                m_truthTableData.AllowEdit = true;
                m_truthTableData.AllowNew = false;
            }

            // Grid row commands are routed to handlers that change m_truthTableData, and MouseUp
            // routes clicks to the editable columns.
            if (m_datagridTableControl != null)
            {
                m_datagridTableControl.ItemAdded += new ListChangedEventHandler(DatagridTableControl_ItemAdded);
                m_datagridTableControl.ItemDeleted += new ListChangedEventHandler(DatagridTableControl_ItemDeleted);
                m_datagridTableControl.ItemMovedUp += new ListChangedEventHandler(DatagridTableControl_ItemMovedUp);
                m_datagridTableControl.ItemMovedDown += new ListChangedEventHandler(DatagridTableControl_ItemMovedDown);

                m_datagridTableControl.DataGrid.MouseUp += new MouseEventHandler(DataGrid_MouseUp);
            }

            // The tooltip text is formatted with whatever the combo box shows at construction;
            // DefaultNamedcomboBox_MouseMove reformats it with the current text when it shows the
            // tooltip itself.
            this.m_toolTip.SetToolTip(this.m_defaultNamedStyleComboBoxHost, 
                string.Format(aaGraphicEditorResource.GetString("NamedStyle.TruthTable.NamedStyle.HelpText"), this.m_defaultNamedStyleComboBox.Text));
            this.Load += new EventHandler(aaNamedStyleTruthTableControl_Load);
        }

        /// <summary>
        /// Relies on Initialize having run first, because the animation and element fields are set
        /// there. Otherwise the preferences stay null and LoadData skips restoring the splitter. A
        /// newly created preferences object is registered so SaveVariables and later openings find
        /// it under the same key.
        /// </summary>
        void aaNamedStyleTruthTableControl_Load(object sender, EventArgs e)
        {
            // load the session settings for Element style pane, if only animation is not
            // null, graphic element is not null and pagevariable data is not null
            if (m_namedStyleAnimation != null && m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
                // get the session variable data
                m_NamedStyleTruthTablePagePreference = m_GraphicElement.SharedAmbientData.
                        GetData(aaSharedAmbientData.aaSharedDataKey.NamedStyleTruthTablePagePreferences) as
                        aaNamedStyleTruthTablePagePreferences;
                if (m_NamedStyleTruthTablePagePreference == null)
                {
                    // create new session variable data and add it graph element pagevariable data
                    m_NamedStyleTruthTablePagePreference = new aaNamedStyleTruthTablePagePreferences();
                    if (m_NamedStyleTruthTablePagePreference != null)
                        m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.NamedStyleTruthTablePagePreferences, m_NamedStyleTruthTablePagePreference);
                }
            }
        }
        #endregion

        #region UI creation

        /// <summary>
        /// add Name style column to the grid
        /// new column added before the help column
        /// </summary>
        protected override void CreateGridColumns()
        {
            // When the base has no column-style collection nothing is added, not even the base
            // class's columns.
            if (m_gridColumnStyleCollection != null)
            {
                // Insert named style column
                m_columnNamedStyle = new aaDataGridCutomComboBoxCheckBoxUserControlColumn(this, namedStyleCollection);
                // The column receives this control and the namedStyleCollection value held at this
                // moment, and its mapping name binds it to each item's CustomNamedStyleChecked
                // property.
                m_columnNamedStyle.MappingName = "CustomNamedStyleChecked";
                // Check box and combo box changes come back through these events and are written
                // into the row at the event's index.
                m_columnNamedStyle.UseDefaultCheckedChanged += new TruthTableBoolChangedEventHandler(ColumnStyle_UseDefaultCheckedChanged);
                m_columnNamedStyle.TruthTableNamedStyleValueChanged += new TruthTableNamedStyleChangedEventHandler(ColumnStyle_TruthTableNamedStyleValueChanged);

                if (m_namedStyleMesg == null)
                {
                    m_namedStyleMesg = aaGraphicEditorResource.GetString("NamedStyleChange.NamedStyle");
                }

                m_columnNamedStyle.HeaderText = m_namedStyleMesg;
                m_columnNamedStyle.Width = 100;
                m_columnNamedStyle.Alignment = HorizontalAlignment.Center;
                m_columnNamedStyle.ReadOnly = m_readOnly;

                // Added before base.CreateGridColumns so it precedes the base class's columns; the
                // returned index is kept for hit testing and registered as resizable.
                ColumnNamedStyleIndex = m_gridColumnStyleCollection.Add(m_columnNamedStyle);
                m_datagridTableControl.DataGrid.AddResizableColumnIndex(ColumnNamedStyleIndex);

                base.CreateGridColumns();
            }
        }

        /// <summary>
        /// Returns the row for the base class, or null when the index is past the end.
        /// </summary>
        protected override aaTruthTableItem GetItemAtIndex(int index)
        {
            if (m_truthTableData != null && index < m_truthTableData.Count)
            {
                return m_truthTableData[index];
            }

            return null;
        }

        #endregion
        #region Public Methods

        protected override object GetDataSource()
        {
            return m_truthTableData;
        }

        protected override void UpdateExpressions()
        {
            // Copies the animation's breakpoint expressions into the rows only when both have the
            // same nonzero count, so indices line up. For example, 3 breakpoints and 2 rows leave
            // the rows untouched.
            if (m_namedStyleAnimation !=null && m_namedStyleAnimation.BreakpointCount > 0 && m_truthTableData != null && 
                m_namedStyleAnimation.BreakpointCount == m_truthTableData.Count)
            {
                for (int i = 0; i < m_namedStyleAnimation.BreakpointCount; i++)
                {
                    if (m_namedStyleAnimation.BreakpointExpressions != null)
                        m_truthTableData[i].Expression = m_namedStyleAnimation.BreakpointExpressions[i];

                    // For an inactive animation each row's expression error text is cleared, so no
                    // validation error is shown.
                    if (!m_namedStyleAnimation.IsActive)
                    {
                        m_truthTableData[i].Expression.ErrorString = string.Empty;
                    }
                }
            }
        }

        
        #endregion

        #region Overrides

        /// <summary>
        /// Perform cleanup before we lose our controls
        /// </summary>
        protected override void InternalDispose()
        {
            // Runs the base cleanup, then disposes every row and drops the list; the handlers and
            // accessors that test m_truthTableData for null then do nothing.
            base.InternalDispose();

            //delete breakpoint data
            ClearBreakpointData();
            m_truthTableData = null;

            if (m_defaultNamedStyleComboBox != null)
            {
                m_defaultNamedStyleComboBox = null;
            }
        }
        #endregion

        #region Helper methods
        private void ColumnStyle_UseDefaultCheckedChanged(object sender, TruthTableBoolChangedEventArgs e)
        {
            // Stores the column's check box state in the row at the event index and redraws the
            // grid; indices past the end are ignored.
            if (m_truthTableData != null && e.Index < m_truthTableData.Count)
            {
                // Get the Operator Item.
                aaNamedStyleTruthTableItem o = m_truthTableData[e.Index];
                if (o != null)
                {// Get the value for the Operator Item.
                    o.CustomNamedStyleChecked = e.Flag;
                    m_datagridTableControl.UpdateGrid(true);
                }
            }
        }

        /// <summary>
        /// get the id of the selected named style and store it to the truth table item of the breakpoint
        /// </summary>
        private void ColumnStyle_TruthTableNamedStyleValueChanged(object sender, TruthTableNamedStyleChangedEventArgs e)
        {
            // Resolves the chosen style name to its id in the collection and writes it to both
            // NamedStyle, which SaveData stores, and CustomNamedStyle. Unlike the check-box
            // handler, it does not redraw the grid.
            if (m_truthTableData != null && e.Index < m_truthTableData.Count)
            {
                // Get the Operator Item.
                aaNamedStyleTruthTableItem o = m_truthTableData[e.Index];
                if (o != null)
                {// Get the value for the Operator Item.
                    o.NamedStyle = namedStyleCollection.GetNamedStyleByName(e.NamedStyle).Id;
                    o.CustomNamedStyle = namedStyleCollection.GetNamedStyleByName(e.NamedStyle).Id;
                }
            }
        }

        void DatagridTableControl_ItemMovedDown(object sender, aaListChangedEventArgs e)
        {
            // Swaps row e.Row with the row below by replacing both slots with clones. The original
            // is cloned aside, each replaced item is disposed, and the aside copy is cloned again
            // into the lower slot and then disposed. For example, [A, B] with e.Row 0 becomes
            // [clone of B, clone of the copy of A]. The selection is cleared first.
            if (m_truthTableData != null && e.Row < m_truthTableData.Count)
            {
                m_datagridTableControl.UnSelectRow();

                aaNamedStyleTruthTableItem o = m_truthTableData[e.Row].Clone();

                if (m_truthTableData[e.Row] != null)
                {
                    m_truthTableData[e.Row].Dispose();
                    m_truthTableData[e.Row] = null;
                }

                m_truthTableData[e.Row] = m_truthTableData[e.Row + 1].Clone();

                if (m_truthTableData[e.Row + 1] != null)
                {
                    m_truthTableData[e.Row + 1].Dispose();
                    m_truthTableData[e.Row + 1] = null;
                }

                m_truthTableData[e.Row + 1] = o.Clone();

                if (o != null)
                {
                    o.Dispose();
                    o = null;
                }
            }
        }

        void DatagridTableControl_ItemMovedUp(object sender, aaListChangedEventArgs e)
        {
            // Mirrors ItemMovedDown with the row above: [A, B] with e.Row 1 becomes [clone of B,
            // clone of the copy of A], with the same cloning and disposal.
            if (m_truthTableData != null && e.Row < m_truthTableData.Count)
            {
                m_datagridTableControl.UnSelectRow();

                aaNamedStyleTruthTableItem o = m_truthTableData[e.Row].Clone();

                if (m_truthTableData[e.Row] != null)
                {
                    m_truthTableData[e.Row].Dispose();
                    m_truthTableData[e.Row] = null;
                }

                m_truthTableData[e.Row] = m_truthTableData[e.Row - 1].Clone();

                if (m_truthTableData[e.Row - 1] != null)
                {
                    m_truthTableData[e.Row - 1].Dispose();
                    m_truthTableData[e.Row - 1] = null;
                }

                m_truthTableData[e.Row - 1] = o.Clone();

                if (o != null)
                {
                    o.Dispose();
                    o = null;
                }
            }
        }

        void DatagridTableControl_ItemDeleted(object sender, aaListChangedEventArgs e)
        {
            if (m_truthTableData != null && e.Row < m_truthTableData.Count)
            {
                aaNamedStyleTruthTableItem o = m_truthTableData[e.Row];

                // AllowRemove is lifted only around RemoveAt because BindingList throws
                // NotSupportedException on removal while it is false; the removed row is disposed
                // after it has left the list.
                m_truthTableData.AllowRemove = true;
                m_truthTableData.RemoveAt(e.Row);
                m_truthTableData.AllowRemove = false;

                if (o != null)
                {
                    o.Dispose();
                    o = null;
                }
            }
        }

        void DatagridTableControl_ItemAdded(object sender, aaListChangedEventArgs e)
        {
            if (m_truthTableData != null)
            {
                // Appends a default row typed with the control's current DataType. The list's
                // AllowNew being false does not block this, since that setting governs AddNew
                // rather than Add.
                m_truthTableData.Add(new aaNamedStyleTruthTableItem(DataType));
            }
        }

        void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_datagridTableControl != null && m_datagridTableControl.DataGrid != null)
            {
                // Routes a click in a cell to the editor for its column. The operator column
                // starts grid editing. The named-style column toggles its check box when X lies
                // between CheckBoxLeft and CheckBoxRight inclusive and otherwise focuses its combo
                // box. The expression column focuses its text box.
                DataGrid.HitTestInfo hit = m_datagridTableControl.DataGrid.HitTest(
                    e.X, e.Y);
                try
                {
                    if (hit.Type == DataGrid.HitTestType.Cell)
                    {
                        // The editing row is taken from this click only when no row is recorded
                        // (-1); otherwise the recorded row is used.
                        if (m_editingRow == -1)
                        {
                            m_editingRow = hit.Row;
                        }

                        if (hit.Column == ColumnOperatorIndex)
                        {
                            // begin editing on the column
                            m_datagridTableControl.DataGrid.BeginEdit(m_columnOperator, m_editingRow);
                        }
                        else if (hit.Column == ColumnNamedStyleIndex)
                        {
                            if (m_columnNamedStyle != null)
                            {
                                if ((e.X >= m_columnNamedStyle.CheckBoxLeft) && (e.X <= m_columnNamedStyle.CheckBoxRight))
                                {
                                    m_columnNamedStyle.ToggleCheckBox();
                                }
                                else
                                {
                                    m_columnNamedStyle.SetFocusToComboBox();
                                }
                            }
                        }
                        else if (hit.Column == ColumnExpressionIndex && m_columnExpression != null)
                        {
                            // begin editing on the column
                            m_columnExpression.SetFocusToTextBox();
                        }

                        // Repaints the grid after any cell click so the toggled check box or
                        // focused editor is drawn.
                        this.m_datagridTableControl.DataGrid.Invalidate();
                    }
                }
                catch (Exception ex)
                {
                    // Failures while routing the click are logged with the control name and not
                    // rethrown, so the mouse handler never lets an exception escape.
                    Logger.LogError(string.Format(CultureInfo.InvariantCulture, "Error while handling MouseUp event for datagrid {0}. Error:{1}",
                        this.Name, ex.ToString()));
                }
            }
        }

        private void DefaultNamedcomboBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the style combo box's help tooltip only while its host is disabled. The
            // handler is attached to panel2, which contains the host, and finds the host by
            // hit-testing panel2's children at the pointer.
            if (!m_defaultNamedStyleComboBoxHost.Enabled)
            {
                var control = this.panel2.GetChildAtPoint(e.Location);
                if (control != null)
                {
                    // The flag limits this to one Show per visit. The x offset is the combo box
                    // width truncated to int and divided by 10, the y offset is its truncated
                    // height plus 5, and the tip stays 2000 ms. For example, width 100 and height
                    // 21 place it at (10, 26) relative to the host.
                    if (control == this.m_defaultNamedStyleComboBoxHost && toolTipShown == false)
                    {
                        string helpString = string.Format( aaGraphicEditorResource.GetString("NamedStyle.TruthTable.NamedStyle.HelpText"), 
                                this.m_defaultNamedStyleComboBox.Text);
                        m_toolTip.Show(helpString, this.m_defaultNamedStyleComboBoxHost, 
                            (int) m_defaultNamedStyleComboBox.ActualWidth/ 10, 
                            (int)this.m_defaultNamedStyleComboBox.ActualHeight + 5, 2000);
                        toolTipShown = true;
                    }
                }
                else
                {
                    // With the pointer over no child, the tooltip is hidden and the flag reset so
                    // the next visit shows it again; over a child other than the host nothing
                    // changes.
                    m_toolTip.Hide(m_defaultNamedStyleComboBoxHost);
                    toolTipShown = false;
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Returns the string form of the row's style, falling back to the default element style
        /// when the row's id is 0 or no longer exists in the collection. An index past the end or a
        /// null row gives an empty string. For example, a row holding id 7 after style 7 was
        /// removed returns the default style's text.
        /// </summary>
        public string GetNamedStyleFromIndex(int index)
        {
            if (m_truthTableData != null && index < m_truthTableData.Count)
            {
                var item = m_truthTableData[index];
                if (item != null)
                {
                    ushort namedStyleId = item.NamedStyle;
                    if ((namedStyleId != 0) && (namedStyleCollection.IsNamedStyleIdExists(namedStyleId)))
                    {
                        return namedStyleCollection.GetNamedStyleById(namedStyleId, false).ToString();
                    }
                    else
                    {
                        return namedStyleCollection.GetNamedStyleById(defaultElementStyle, false).ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the row's CustomNamedStyleChecked flag, or false when the index is past the end
        /// or the row is null.
        /// </summary>
        public bool GetNamedStyleDefaultCheckedFromIndex(int index)
        {
            if (m_truthTableData != null && index < m_truthTableData.Count)
            {
                var item = m_truthTableData[index];
                if (item != null)
                {
                    return item.CustomNamedStyleChecked;
                }
            }
            return false;
        }

        /// <summary>
        /// Initialize this control with the animation object and reference to the parent aaAnimationDialog class.
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            m_animationEditor = animationEditor;

            // The editor is stored for any animation, but only a named-style animation is kept and
            // has its defaults loaded. This happens before base.Initialize, so
            // namedStyleCollection and defaultElementStyle are already set when it runs.
            if (animation != null && animation is aaNamedStyleAnimation)
            {
                m_namedStyleAnimation = animation as aaNamedStyleAnimation;
                LoadDefaultValues();
            }

            base.Initialize(animationEditor, animation);

            if (m_expressionEdit != null)
            {
                // The expression editor is initialized with the same editor and animation as the
                // base.
                m_expressionEdit.Initialize(animationEditor, animation);
            }
        }

        /// <summary>
        /// Load the data from the named style animation object into the UI elements.
        /// </summary>
        public override void LoadData()
        {
            // If Initialize did not store a named-style animation, nothing is loaded.
            if (m_namedStyleAnimation == null)
            {
                return;
            }

            // Existing rows are disposed and cleared first, so reloading does not append a second
            // copy of the breakpoints.
            ClearBreakpointData();

            //Load DiscreteExpression
            if (m_expressionEdit != null)
            {
                m_expressionEdit.LoadData(m_namedStyleAnimation.Expression);
            }

            // An Unknown data type in the animation keeps the control's current DataType.
            if (m_namedStyleAnimation.DataType == aaDataType.Unknown)
            {
                DataType = this.DataType;
            }
            else
            {
                DataType = m_namedStyleAnimation.DataType;
            }

            m_ignoreCaseCheckBox.Checked = m_namedStyleAnimation.IgnoreCase;

            //only enable ignore case for string values.
            if (DataType == aaDataType.AnsiString || DataType == aaDataType.WideString ||
                DataType == aaDataType.Undefined)
            {
                // The string-expression switch button follows the same rule as the ignore-case
                // box: shown only for string and Undefined types.
                m_ignoreCaseCheckBox.Enabled = true;

                if (m_columnExpression != null)
                {
                    m_columnExpression.ShowStringExpressionSwitchButton = true;
                }
            }
            else
            {
                m_ignoreCaseCheckBox.Enabled = false;

                if (m_columnExpression != null)
                {
                    m_columnExpression.ShowStringExpressionSwitchButton = false;
                }
            }
            // Breakpoints are loaded after DataType is settled, because an animation with no
            // breakpoints gets one default row of that type.
            LoadBreakpointData();

            // set the splitter distance from session variables stored
            if (m_NamedStyleTruthTablePagePreference != null)
            {
                // Reads the distance saved by SaveVariables; a value of 0 or below leaves the
                // designed layout.
                int sessionSplitterDistance = m_NamedStyleTruthTablePagePreference.SplitDistance;

                // set only if split distance is more than 0
                if (sessionSplitterDistance > 0)
                {
                    try
                    {
                        m_splitContainer.SplitterDistance = sessionSplitterDistance;
                    }
                    catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException)
                    {
                        // A stored distance the current split container rejects is logged, and the
                        // designed distance is kept.
                        string errMesg = string.Format(CultureInfo.InvariantCulture,
                                "Error: Element Style Truth Table animation session variable settings failed for the following reason: '{0}'",
                                ex.ToString());
                        Logger.LogError(errMesg);
                    }
                }
            }
        }

        /// <summary>
        /// Save the data from the UI elements and store the data into the named style animation object.
        /// </summary>
        public override void SaveData()
        {
            // Nothing is written without an animation or after the row list was disposed.
            if (m_namedStyleAnimation == null || m_truthTableData == null)
            {
                return;
            }

            // Marks the animation as truth-table driven before the breakpoints are stored.
            m_namedStyleAnimation.NamedStyleChangeType = aaNamedStyleChangeType.TruthTable;
            //Check for aaExpression

            if (m_expressionEdit != null)
            {
                m_expressionEdit.SaveData(m_namedStyleAnimation.Expression);
            }

            m_namedStyleAnimation.DataType = this.DataType;
            m_namedStyleAnimation.IgnoreCase = m_ignoreCaseCheckBox.Checked;

            // The four arrays are parallel, with one entry per row in grid order; a null row
            // leaves each array's default value in its slot.
            int count = m_truthTableData.Count;

            aaExpression[] expressions = new aaExpression[count];
            aaBreakpointOperator[] operators = new aaBreakpointOperator[count];
            ushort[] namedStyles = new ushort[count];
            Boolean[] useDefaults = new Boolean[count];

            for (int i = 0; i < count; i++)
            {
                aaNamedStyleTruthTableItem item = m_truthTableData[i];

                if (item != null)
                {
                    expressions[i] = item.Expression;
                    operators[i] = item.TruthTableOperator;
                    // if it is 0, use the default element style
                    if (item.NamedStyle == 0)
                    {
                        namedStyles[i] = defaultElementStyle;
                    }
                    else
                    {
                        namedStyles[i] = item.NamedStyle;
                    }
                    // The stored flag is the inverse of the check box. A row with style 0 and the
                    // box checked saves defaultElementStyle with useDefault false; an unchecked
                    // row with style 5 saves 5 with useDefault true.
                    useDefaults[i] = !item.CustomNamedStyleChecked;
                }
            }
            m_namedStyleAnimation.SetBreakPoints(count, expressions, operators, namedStyles, useDefaults);
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            // Refreshes the default-style combo box for the given element and re-applies the
            // default style to rows that do not use a custom style.
            if (m_namedStyleAnimation != null)
            {
                if (m_defaultNamedStyleComboBox != null)
                {
                    // The combo box lists the collection's styles and shows the element's own
                    // style name, or DEFAULT_NAMEDSTYLE_NAME when the element is null or its id is
                    // not in the collection.
                    m_defaultNamedStyleComboBox.SetItems(namedStyleCollection?.NamedStyles());
                    if ((graphicElement != null) && namedStyleCollection.IsNamedStyleIdExists(graphicElement.NamedStyleID))
                    {
                        m_defaultNamedStyleComboBox.Text = namedStyleCollection.GetNamedStyleById(graphicElement.NamedStyleID, false).Name;
                    }
                    else
                    {
                        m_defaultNamedStyleComboBox.Text = aaNamedStyleInfo.DEFAULT_NAMEDSTYLE_NAME;
                    }

                }

                if (m_truthTableData != null && m_datagridTableControl != null)
                {
                    int i = 0;
                    foreach (aaNamedStyleTruthTableItem item in m_truthTableData)
                    {
                        // Every unchecked row is reset to defaultElementStyle, replacing any style
                        // chosen while its box was unchecked; the grid is redrawn afterwards.
                        if ((item != null) && !item.CustomNamedStyleChecked && (m_defaultNamedStyleComboBox != null))
                        {
                            item.NamedStyle = defaultElementStyle;
                        }
                        i++;
                    }
                    m_datagridTableControl.UpdateGrid(true);
                }
            }
        }                                    
        /// <summary>
        ///  Save session variables
        /// </summary>
        /// 
        public override void SaveVariables()
        {
            // Stores the splitter distance in the page preferences on the element's shared ambient
            // data, creating the preferences if Load did not. With no graphic element or no shared
            // data, nothing is saved.
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    // nothing to do since graph element does not have a shared ambient data
                    return;
                }
                // update the session variable data before closing animation editor
                if (m_NamedStyleTruthTablePagePreference == null)
                {
                    // create new session variable data and add it graph element pagevariable data
                    m_NamedStyleTruthTablePagePreference = new aaNamedStyleTruthTablePagePreferences();
                }

                // The preferences are registered under the page-preferences key, replacing any
                // earlier entry, and their SplitDistance is then set from the split container.
                if (m_NamedStyleTruthTablePagePreference != null)
                {
                    //Add/Replace the existing session data
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.NamedStyleTruthTablePagePreferences, m_NamedStyleTruthTablePagePreference);
                    // get the splitter distance and store it to animation editor session variables
                    m_NamedStyleTruthTablePagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }
        /// <summary>
        /// Load the breakpoint data from the animation object.
        /// </summary>
        private void LoadBreakpointData()
        {
            // Does nothing without an animation.
            if (m_namedStyleAnimation != null)
            {
                // An animation with no breakpoints yields one default row typed by the current
                // DataType, so the grid opens with a row to edit.
                if (m_namedStyleAnimation.BreakpointCount == 0)
                {
                    // Add a breakpoint with default value.
                    aaNamedStyleTruthTableItem item = new aaNamedStyleTruthTableItem(this.DataType);
                    m_truthTableData.Add(item);
                }
                else
                {
                    // Rows are built only when all four breakpoint arrays exist, and each array is
                    // read at indices 0 to BreakpointCount - 1.
                    if (m_namedStyleAnimation.BreakpointExpressions != null &&
                        m_namedStyleAnimation.BreakpointOperators != null &&
                        m_namedStyleAnimation.BreakpointNamedStyles != null &&
                        m_namedStyleAnimation.BreakpointNamedStylesUseDefault != null)
                    {
                        for (int i = 0; i < m_namedStyleAnimation.BreakpointCount; i++)
                        {
                            // The row's custom check box is the inverse of the stored use-default
                            // flag.
                            aaNamedStyleTruthTableItem item =
                                    new aaNamedStyleTruthTableItem(m_namedStyleAnimation.BreakpointExpressions[i],
                                    m_namedStyleAnimation.BreakpointOperators[i], m_namedStyleAnimation.BreakpointNamedStyles[i], !m_namedStyleAnimation.BreakpointNamedStylesUseDefault[i]);
                            m_truthTableData.Add(item);
                        }
                        if (m_truthTableData != null && m_datagridTableControl != null)
                        {
                            // old named style Id val should be reset if it is deleted in named style collection
                            foreach (aaNamedStyleTruthTableItem item in m_truthTableData)
                            {
                                if (item != null)
                                {
                                    // Unchecked rows are also reset here. A row saved with style
                                    // 12 and useDefault false, where 12 no longer exists, loads
                                    // unchecked with defaultElementStyle, so the next SaveData
                                    // writes useDefault true.
                                    if (!item.CustomNamedStyleChecked  || !namedStyleCollection.IsNamedStyleIdExists(item.NamedStyle))
                                    {
                                        item.NamedStyle = defaultElementStyle;
                                        item.CustomNamedStyleChecked = false;
                                    }
                                }
                            }
                            m_datagridTableControl.UpdateGrid(true);

                            // before loading, need to reSize the table that we created
                            if (m_datagridTableControl != null && m_datagridTableControl.DataGrid != null)
                            {
                                m_datagridTableControl.DataGrid.ResizeColumns();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads the default value for the AaNamedStyle control
        /// </summary>
        void LoadDefaultValues()
        {
            // Requires m_namedStyleAnimation to be set; Initialize calls this only after that
            // check.
            m_GraphicElement = m_namedStyleAnimation.GraphicElement;

            // The collection is fetched only when the element, its container and the container's
            // host are all present; otherwise namedStyleCollection keeps its previous value.
            if (m_GraphicElement != null && m_GraphicElement.m_container != null && m_GraphicElement.m_container.GraphicContainerHost4 != null)
            {
                namedStyleCollection = m_GraphicElement.m_container.GraphicContainerHost4.GetNamedStyleCollectionTable();
            }

            if (m_defaultNamedStyleComboBox != null)
            {
                m_defaultNamedStyleComboBox.SetItems(namedStyleCollection?.NamedStyles());
            }
            // The default element style is the entry at position 1 of the collection's list,
            // looked up by its text to get its id. For example, a list [S0, S1, S2] makes S1's id
            // the default. If that text is null or empty, defaultElementStyle keeps its previous
            // value (0 on first use).
            if (!string.IsNullOrEmpty(namedStyleCollection?.NamedStyles()[1]?.ToString()))
            {
                defaultElementStyle = namedStyleCollection.GetNamedStyleByName(namedStyleCollection?.NamedStyles()[1].ToString()).Id;
            }

        }


        /// <summary>
        /// Perform cleanup of all the properties.
        /// </summary>
        private void ClearBreakpointData()
        {
            // Disposes every row before clearing the list; shared by LoadData and InternalDispose.
            if (m_truthTableData != null)
            {
                foreach (aaTruthTableItem item in m_truthTableData)
                {
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }

                m_truthTableData.Clear();
            }
        }

        #region Component Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // On explicit disposal the tooltip is hidden and the panel2 MouseMove handler
                // detached before the components and rows are released; base.Dispose runs last in
                // both cases.
                this.m_toolTip.Hide(this.m_defaultNamedStyleComboBoxHost);
                this.panel2.MouseMove -= new MouseEventHandler(DefaultNamedcomboBox_MouseMove);
                if (components != null)
                    components.Dispose();
                this.InternalDispose(); 
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaNamedStyleTruthTableControl));
            this.m_defaultNSLabel = new System.Windows.Forms.Label();
            this.m_elementLabel = new System.Windows.Forms.Label();
            this.m_defaultNamedStyleComboBoxHost = new System.Windows.Forms.Integration.ElementHost();
            this.m_defaultNamedStyleComboBox = new SearchableComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.panel1);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_datagridTableControl, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_descriptionLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.panel1, 0);
            // 
            // m_datagridTableControl
            // 
            this.m_datagridTableControl.Size = new System.Drawing.Size(586, 156);
            // 
            // m_defaultNSLabel
            // 
            resources.ApplyResources(this.m_defaultNSLabel, "m_defaultNSLabel");
            this.m_defaultNSLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_defaultNSLabel.Name = "m_defaultNSLabel";
            this.m_defaultNSLabel.Size = new System.Drawing.Size(72, 13);
            this.m_defaultNSLabel.TabIndex = 15;
            this.m_defaultNSLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ElementStyle.ElementStyle");
            this.m_defaultNSLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_elementLabel
            // 
            resources.ApplyResources(this.m_elementLabel, "m_elementLabel");
            this.m_elementLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.m_elementLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_elementLabel.Name = "m_elementLabel";
            this.m_elementLabel.TabIndex = 14;
            this.m_elementLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ElementStyle.NamedStyleLabel");
            // 
            // m_defaultNamedStyleComboBoxHost
            // 
            this.m_defaultNamedStyleComboBoxHost.Location = new System.Drawing.Point(6, 3);
            this.m_defaultNamedStyleComboBoxHost.Name = "m_defaultNamedStyleComboBox";
            this.m_defaultNamedStyleComboBoxHost.AccessibleDescription = "m_defaultNamedStyleComboBox";
            this.m_defaultNamedStyleComboBoxHost.AccessibleName = "m_defaultNamedStyleComboBox";
            this.m_defaultNamedStyleComboBoxHost.Size = new System.Drawing.Size(121, 21);
            this.m_defaultNamedStyleComboBoxHost.Child = this.m_defaultNamedStyleComboBox;
            System.Windows.Controls.ToolTipService.SetShowOnDisabled(this.m_defaultNamedStyleComboBox, true);
            this.m_defaultNamedStyleComboBoxHost.TabIndex = 16;
            this.m_defaultNamedStyleComboBoxHost.Width = 100;
            this.m_defaultNamedStyleComboBoxHost.Enabled = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 209);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 41);
            this.panel1.TabIndex = 17;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_defaultNSLabel);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            this.panel4.TabIndex = 18;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.m_elementLabel);
            this.panel3.Location = new System.Drawing.Point(0, 6);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(152, 27);
            this.panel3.TabIndex = 17;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_defaultNamedStyleComboBoxHost);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.TabIndex = 16;
            this.panel2.MouseMove += DefaultNamedcomboBox_MouseMove;
            // 
            // aaNamedStyleTruthTableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "aaNamedStyleTruthTableControl";
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// The default-style selector is a WPF SearchableComboBox inside an ElementHost. The
        /// designer creates the host disabled, and DefaultNamedcomboBox_MouseMove acts only in that
        /// state.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost m_defaultNamedStyleComboBoxHost;
        private SearchableComboBox m_defaultNamedStyleComboBox;
        private System.Windows.Forms.Label m_defaultNSLabel;
        private System.Windows.Forms.Label m_elementLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        #endregion
    }
}
