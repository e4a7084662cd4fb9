/*
 * Binds a list of fill style rows to the base truth table grid and copies them to and from a color
 * change animation. Initialize stores the animation before calling the base, and LoadData rebuilds
 * the rows from its breakpoints, or gives one blank row when it has none. SaveData writes every
 * row back as breakpoints in a single SetBreakPointsAndColors call. The grid control's add,
 * delete, move up and move down events change the binding list directly, and a mouse click starts
 * editing in the operator or color column. Rows are disposed when they are cleared, deleted or the
 * control is disposed.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Truth table of a color change animation (fill, line or text): each row pairs an operator and
    /// an expression with a style, and a check box for whether the row has its own style or shows
    /// the element's. The rows are the animation's breakpoints.
    /// </summary>
    public abstract class aaColorChangeTruthTableControl : aaTruthTableControl
    {
        /// <summary>
        /// Null when the animation given is not a color change animation; LoadData and SaveData
        /// then return at once.
        /// </summary>
        private aaColorChangeAnimation m_colorAnimation;
        /// <summary>
        /// Rows shown by the grid; removal is refused except inside the delete handler, and the
        /// grid cannot add rows itself, so rows come only from CreateItem.
        /// </summary>
        private BindingList<aaFillStyleTruthTableItem> m_truthTableData = new BindingList<aaFillStyleTruthTableItem>();
        private aaDataGridColorButtonCheckBoxColumn m_columnColor;
        /// <summary>
        /// Grid position of the color column, -1 until CreateGridColumns adds it, so the mouse
        /// handler cannot match it before then.
        /// </summary>
        private int ColumnColorIndex = -1;

        protected aaColorChangeTruthTableControl()
        {
            m_truthTableData.AllowRemove = false;
            m_truthTableData.AllowEdit = true;
            m_truthTableData.AllowNew = false;
            // The grid handlers are hooked only when the base has made the grid control.
            if (m_datagridTableControl != null)
            {
                m_datagridTableControl.ItemAdded += new ListChangedEventHandler(DatagridTableControl_ItemAdded);
                m_datagridTableControl.ItemDeleted += new ListChangedEventHandler(DatagridTableControl_ItemDeleted);
                m_datagridTableControl.ItemMovedUp += new ListChangedEventHandler(DatagridTableControl_ItemMovedUp);
                m_datagridTableControl.ItemMovedDown += new ListChangedEventHandler(DatagridTableControl_ItemMovedDown);
                m_datagridTableControl.DataGrid.MouseUp += new MouseEventHandler(DataGrid_MouseUp);
            }
        }

        /// <summary>
        /// Which style of the element the rows set.
        /// </summary>
        protected abstract aaFillStyleChangeType FillStyleChange { get; }

        /// <summary>
        /// A row for a breakpoint of the animation.
        /// </summary>
        internal abstract aaFillStyleTruthTableItem CreateItem(aaExpression expression, aaBreakpointOperator op, aaFillStyle fillStyle, bool customChecked);

        /// <summary>
        /// A new row for the data type.
        /// </summary>
        internal abstract aaFillStyleTruthTableItem CreateItem(aaDataType dataType);

        internal BindingList<aaFillStyleTruthTableItem> Rows
        {
            get { return m_truthTableData; }
        }

        /// <summary>
        /// The color column is added before base.CreateGridColumns adds its own columns, so it
        /// comes ahead of them in the collection.
        /// </summary>
        protected override void CreateGridColumns()
        {
            if (m_gridColumnStyleCollection != null)
            {
                aaGraphicEditorForm editorForm = null;
                // The editor form is reached through the root container's host when that host is a
                // designer panel; otherwise null is passed to the column.
                if (m_animation != null && m_animation.GraphicElement != null && m_animation.GraphicElement.RootContainer != null)
                {
                    aaDesignerPanel designer = m_animation.GraphicElement.RootContainer.Host as aaDesignerPanel;
                    editorForm = designer != null ? designer.Host : null;
                }
                m_columnColor = new aaDataGridColorButtonCheckBoxColumn(this, FillStyleChange, editorForm);
                m_columnColor.MappingName = "CustomFillStyleChecked";
                m_columnColor.HeaderText = aaGraphicEditorResource.GetString("ColorChange.Color");
                m_columnColor.Width = 70;
                m_columnColor.ReadOnly = m_readOnly;
                // The animation may not be set yet here, so LoadData sets the default style again.
                m_columnColor.DefaultFillStyle = m_colorAnimation != null ? m_colorAnimation.DefaultFillStyle : null;
                ColumnColorIndex = m_gridColumnStyleCollection.Add(m_columnColor);
                base.CreateGridColumns();
            }
        }

        /// <summary>
        /// A negative or out-of-range index gives null instead of an exception.
        /// </summary>
        protected override aaTruthTableItem GetItemAtIndex(int index)
        {
            if (m_truthTableData != null && index >= 0 && index < m_truthTableData.Count)
                return m_truthTableData[index];
            return null;
        }

        protected override object GetDataSource()
        {
            return m_truthTableData;
        }

        protected override void UpdateExpressions()
        {
            // Errors are copied only while the row count equals the breakpoint count, e.g. 3
            // breakpoints and 4 rows after an unsaved add skips the copy.
            if (m_colorAnimation != null && m_colorAnimation.BreakpointExpressions != null
                && m_colorAnimation.BreakpointCount == m_truthTableData.Count)
            {
                for (int i = 0; i < m_colorAnimation.BreakpointCount; i++)
                {
                    // The rows show the errors the last compile left on the animation's breakpoints.
                    m_truthTableData[i].Expression.ErrorString = m_colorAnimation.IsActive ? m_colorAnimation.BreakpointExpressions[i].ErrorString : string.Empty;
                }
            }
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // The animation is stored before the base initialization runs, so the overrides called
            // from there can read it.
            m_colorAnimation = animation as aaColorChangeAnimation;
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
        }

        public override void LoadData()
        {
            if (m_colorAnimation == null)
                return;

            // The rows are loaded with the grid unbound and bound again after: Mono's grid fails to
            // move its current row to a row that comes while it is not laid out.
            m_datagridTableControl.DataGrid.DataSource = null;
            // ClearRows disposes the old rows before they are dropped.
            ClearRows();
            m_expressionEdit.LoadData(m_colorAnimation.Expression);
            // An Unknown data type on the animation keeps the control's current DataType.
            if (m_colorAnimation.DataType != aaDataType.Unknown)
                DataType = m_colorAnimation.DataType;
            m_ignoreCaseCheckBox.Checked = m_colorAnimation.IgnoreCase;
            // Ignore case can only be changed for String data and when the table is not read only.
            m_ignoreCaseCheckBox.Enabled = !m_readOnly && DataType == aaDataType.String;
            if (m_columnExpression != null)
                m_columnExpression.ShowStringExpressionSwitchButton = DataType == aaDataType.String || DataType == aaDataType.WideString || DataType == aaDataType.Variant;

            // An animation with no breakpoints still gets one blank row of the current data type.
            if (m_colorAnimation.BreakpointCount == 0)
            {
                m_truthTableData.Add(CreateItem(DataType));
            }
            else
            {
                for (int i = 0; i < m_colorAnimation.BreakpointCount; i++)
                {
                    // With no use-default flags every row has its own style; otherwise flags true,
                    // false give rows unchecked, checked.
                    bool custom = m_colorAnimation.BreakpointColorsUseDefault == null || !m_colorAnimation.BreakpointColorsUseDefault[i];
                    m_truthTableData.Add(CreateItem(m_colorAnimation.BreakpointExpressions[i], m_colorAnimation.BreakpointOperators[i],
                        m_colorAnimation.BreakpointColors[i], custom));
                }
            }
            if (m_columnColor != null)
                m_columnColor.DefaultFillStyle = m_colorAnimation.DefaultFillStyle;
            m_datagridTableControl.DataGrid.DataSource = m_truthTableData;
        }

        public override void SaveData()
        {
            if (m_colorAnimation == null)
                return;

            // Saving always sets the change type to color, whatever it was before.
            m_colorAnimation.ColorChangeType = aaColorChangeType.aaColorChangeColor;
            m_expressionEdit.SaveData(m_colorAnimation.Expression);
            m_colorAnimation.DataType = DataType;
            m_colorAnimation.IgnoreCase = m_ignoreCaseCheckBox.Checked;

            // The arrays are parallel by row index; useDefaults is the inverse of each row's check
            // box.
            int count = m_truthTableData.Count;
            aaExpression[] expressions = new aaExpression[count];
            aaBreakpointOperator[] operators = new aaBreakpointOperator[count];
            aaFillStyle[] colors = new aaFillStyle[count];
            bool[] useDefaults = new bool[count];
            for (int i = 0; i < count; i++)
            {
                aaFillStyleTruthTableItem item = m_truthTableData[i];
                expressions[i] = item.Expression;
                operators[i] = item.TruthTableOperator;
                colors[i] = item.FillStyle;
                useDefaults[i] = !item.CustomFillStyleChecked;
            }
            // With no rows the animation's breakpoints are left as they were.
            if (count > 0)
                m_colorAnimation.SetBreakPointsAndColors(count, expressions, colors, operators, useDefaults);
        }

        private void ClearRows()
        {
            foreach (aaFillStyleTruthTableItem item in m_truthTableData)
            {
                if (item != null)
                    item.Dispose();
            }
            m_truthTableData.Clear();
        }

        private void DatagridTableControl_ItemAdded(object sender, aaListChangedEventArgs e)
        {
            // New rows are appended at the end and take the current data type.
            m_truthTableData.Add(CreateItem(DataType));
        }

        private void DatagridTableControl_ItemDeleted(object sender, aaListChangedEventArgs e)
        {
            // A row outside the list is ignored.
            if (e.Row < 0 || e.Row >= m_truthTableData.Count)
                return;
            aaFillStyleTruthTableItem item = m_truthTableData[e.Row];
            // BindingList throws on RemoveAt while AllowRemove is false, so removal is allowed
            // just for this call and refused again after.
            m_truthTableData.AllowRemove = true;
            m_truthTableData.RemoveAt(e.Row);
            m_truthTableData.AllowRemove = false;
            item.Dispose();
        }

        private void DatagridTableControl_ItemMovedUp(object sender, aaListChangedEventArgs e)
        {
            // Moving the first row up gives other = -1, which Swap ignores; moving the last row
            // down is ignored the same way.
            Swap(e.Row, e.Row - 1);
        }

        private void DatagridTableControl_ItemMovedDown(object sender, aaListChangedEventArgs e)
        {
            Swap(e.Row, e.Row + 1);
        }

        /// <summary>
        /// Swaps by index assignment, so the bound grid sees two changed rows rather than a remove
        /// and an insert.
        /// </summary>
        private void Swap(int row, int other)
        {
            if (row < 0 || other < 0 || row >= m_truthTableData.Count || other >= m_truthTableData.Count)
                return;
            m_datagridTableControl.UnSelectRow();
            aaFillStyleTruthTableItem item = m_truthTableData[row];
            m_truthTableData[row] = m_truthTableData[other];
            m_truthTableData[other] = item;
        }

        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            DataGrid.HitTestInfo hit = m_datagridTableControl.DataGrid.HitTest(e.X, e.Y);
            try
            {
                // Only a click on a cell starts editing; clicks on headers or empty space return.
                if (hit.Type != DataGrid.HitTestType.Cell)
                    return;
                // The operator and color columns enter edit mode on a single click; the expression
                // column only moves focus into its text box.
                if (hit.Column == ColumnOperatorIndex)
                    m_datagridTableControl.DataGrid.BeginEdit(m_columnOperator, hit.Row);
                else if (hit.Column == ColumnColorIndex)
                    m_datagridTableControl.DataGrid.BeginEdit(m_columnColor, hit.Row);
                else if (hit.Column == ColumnExpressionIndex && m_columnExpression != null)
                    m_columnExpression.SetFocusToTextBox();
                m_datagridTableControl.DataGrid.Invalidate();
            }
            catch (Exception ex)
            {
                // Errors are logged with the control's name and not rethrown, so a failing click
                // leaves the grid usable.
                Logger.LogError(string.Format(CultureInfo.InvariantCulture, "Error while handling MouseUp event for datagrid {0}. Error:{1}", Name, ex));
            }
        }

        protected override bool ShouldProcessGridKeyboardShortcuts()
        {
            // While the color cell editor is open, keys go to it rather than to the grid's
            // shortcuts.
            if (m_columnColor != null && m_columnColor.IsEditing)
                return false;
            return base.ShouldProcessGridKeyboardShortcuts();
        }

        protected override void InternalDispose()
        {
            base.InternalDispose();
            // Rows are disposed after the base has released its own parts.
            ClearRows();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                InternalDispose();
            base.Dispose(disposing);
        }
    }
}
