/*
 * Edits the items of a list animation in a two-column grid of captions and values. LoadData copies
 * each item of an aaListAnimation into an aaListItemHolder in m_lstItems, which Initialize has
 * already bound to the grid. Grid events then add, delete or move holders, and SaveData writes the
 * non-empty items back as a static list. m_lstItems keeps AllowNew and AllowRemove false, so the
 * grid cannot change rows on its own; only this control's handlers open them briefly. The "use
 * values as captions" checkbox switches the caption column on or off and rewrites captions, and
 * each holder reports value edits back through IListItemEditor so captions follow values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ElleLix.Core;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.AnimationEditor;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    /// <summary>
    /// Class for editing Static List
    /// </summary>
    public class StaticListControl : aaAnimationControl, IListItemEditor
    {
        private IContainer components = null;
        private System.Windows.Forms.Label m_lblItems;
        private CheckBox m_btnUseValuesAsCaptions;
        private CheckBox m_btnAllowDuplicates;
        private CheckBox m_btnSorted;
        private aaDataGridTableControl m_gridItems;

        /// <summary>
        /// Shared with the grid as its data source; each row is a holder around its own aaListItem
        /// copy.
        /// </summary>
        private BindingList<aaListItemHolder> m_lstItems = new BindingList<aaListItemHolder>();
        /// <summary>
        /// Prefix of the captions generated for new rows; a counter is appended to it.
        /// </summary>
        private string m_strItemBaseName = string.Empty;
        private aaDataGridListValueColumn m_columnValue = new aaDataGridListValueColumn();
        private aaDataGridListCaptionColumn m_columnCaption = new aaDataGridListCaptionColumn();

        /// <summary>
        /// True while LoadData sets the checkboxes, so the CheckedChanged handler adjusts the
        /// columns but does not rewrite captions during loading.
        /// </summary>
        bool m_bLoading = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public StaticListControl()
        {
            InitializeComponent();

            // The base name comes from a string resource; the ItemBaseName setter can replace it
            // later.
            m_strItemBaseName = aaGraphicEditorResource.GetString("StaticList.ItemBaseName");
        }

        /// <summary>
        /// The item base name 
        /// </summary>
        public string ItemBaseName
        {
            get
            {
                return m_strItemBaseName;
            }
            set
            {
                // Null or empty values are ignored and the current base name is kept, so a
                // generated caption never loses its prefix through this setter.
                if (value != null)
                {
                    if (value.Length > 0)
                        m_strItemBaseName = value;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Empties the bound list before the reference is dropped.
            ClearItems(false);
            m_lstItems = null;

            if (m_columnValue != null)
            {
                m_columnValue.Dispose();
                // The columns are nulled after disposal; EndEditing checks for null, so it skips
                // them from then on.
                m_columnValue = null;
            }

            if (m_columnCaption != null)
            {
                m_columnCaption.Dispose();
                m_columnCaption = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Override Initialize()
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);

            UpdateControlStates();

            // Initialize datagrid
            m_gridItems.InitializeDataGrid(m_lstItems, new DataGridColumnStyle[] { m_columnCaption, m_columnValue });
            // The list is locked right after binding, so rows change only through the ItemAdded,
            // ItemDeleted and ItemMoved handlers, which unlock it for their own edit.
            m_lstItems.AllowNew = false;
            m_lstItems.AllowRemove = false;

            // MouseUp starts an edit on a single click, and Scroll closes any open editor so it is
            // not left over a cell that has moved.
            m_gridItems.DataGrid.MouseUp += new MouseEventHandler(DataGrid_MouseUp);
            m_gridItems.DataGrid.Scroll += new EventHandler(DataGrid_Scroll);
            m_gridItems.RowHeight = 20;

            // In a read-only editor the grid and all three checkboxes are disabled, so the user
            // can view the list but not edit it.
            if ((m_animationEditor != null) && (m_animationEditor.IsReadOnly == true))
            {
                m_gridItems.Enabled = false;
                m_btnUseValuesAsCaptions.Enabled = false;
                m_btnSorted.Enabled = false;
                m_btnAllowDuplicates.Enabled = false;
            }
        }

        /// <summary>
        /// Override LoadData()
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();

            // Any other animation type returns here, before the grid is cleared.
            aaListAnimation listAnimation = m_animation as aaListAnimation;
            if (listAnimation == null)
                return;

            // Clear the datagrid
            ClearItems(false);

            // Fill in properties
            if (listAnimation.AnimationDataType == aaAnimationDataType.StaticList)
            {
                // The flag is raised only for static lists, but it is reset at the end for every
                // list animation.
                m_bLoading = true;
                m_btnUseValuesAsCaptions.Checked = listAnimation.UseValuesAsCaptions;
                m_btnSorted.Checked = listAnimation.Sorted;
                m_btnAllowDuplicates.Checked = listAnimation.AllowDuplicates;
            }

            // Load from the animation
            if (listAnimation.Items.Length > 0)
            {
                RemoveEmptyItems();

                foreach (aaListItem item in listAnimation.Items)
                {
                    // Copies are stored, so grid edits leave the animation untouched until
                    // SaveData writes them back.
                    aaListItem oItem = new aaListItem(item.Caption, item.Value, item.Id);
                    m_lstItems.Add(new aaListItemHolder(this, m_animationEditor, oItem));
                }
            }

            m_bLoading = false;
        }

        /// <summary>
        /// Override SaveData()
        /// </summary>
        public override void SaveData()
        {
            base.SaveData();

            // Save to the animation
            aaListAnimation animation = m_animation as aaListAnimation;
            if (animation == null)
                return;

            // The animation is always saved as a static list, whatever type it was loaded with.
            animation.AnimationDataType = aaAnimationDataType.StaticList;
            animation.ItemDataType = MxDataType.Invalid;    // static list does not have Item Data Type, save as invalid

            // Save properties
            animation.UseValuesAsCaptions = m_btnUseValuesAsCaptions.Checked;
            animation.Sorted = m_btnSorted.Checked;
            animation.AllowDuplicates = m_btnAllowDuplicates.Checked;

            // Save items
            ArrayList arrNewItems = new ArrayList();
            foreach (aaListItemHolder item in m_lstItems)
            {
                // With values as captions, a blank caption is filled from the value on the grid's
                // own item before the empty check. For example, caption "" and value 5 becomes
                // caption "5", and the item is saved.
                if (animation.UseValuesAsCaptions)
                {
                    aaListItem newItem = item.Item;
                    if (newItem != null)
                    {
                        if (newItem.Caption == null || newItem.Caption.Length == 0)
                        {
                            newItem.Caption = (newItem.Value != null ? newItem.Value.ToString() : string.Empty);
                        }
                    }
                }

                // Rows whose caption and value are both empty are dropped; the rest are copied so
                // the animation and the grid never share item objects.
                if (item.IsEmpty == false)
                {
                    aaListItem oItem = item.Item;
                    arrNewItems.Add(new aaListItem(oItem.Caption, oItem.Value, oItem.Id));
                }
            }

            // ToArray with the element type yields an aaListItem[]; no rows gives an empty array.
            animation.Items = arrNewItems.ToArray(typeof(aaListItem)) as aaListItem[];

            arrNewItems.Clear();
            arrNewItems = null;
        }

        /// <summary>
        /// End editing cell
        /// </summary>
        private void EndEditing()
        {
            if (m_columnCaption != null)
                m_columnCaption.EndEditing();

            if (m_columnValue != null)
                m_columnValue.EndEditing();
        }

        #region Event Handlers

        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // begin editing the caption if the user clicks once in the caption cell
            DataGrid.HitTestInfo oInfo = m_gridItems.DataGrid.HitTest(e.X, e.Y);
            try
            {
                if (oInfo.Type == DataGrid.HitTestType.Cell)
                {
                    // The clicked cell becomes current before the edit starts.
                    m_gridItems.DataGrid.CurrentCell = new DataGridCell(oInfo.Row, oInfo.Column);
                    // Column 1 holds values and can always be edited. Column 0 holds captions and
                    // can be edited only while captions are not taken from values. This matches
                    // the column order passed to InitializeDataGrid.
                    if ((int)oInfo.Column == 1)
                    {
                        // Value
                        m_gridItems.DataGrid.BeginEdit(m_columnValue, oInfo.Row);
                    }
                    else if ((int)oInfo.Column == 0 && !m_btnUseValuesAsCaptions.Checked)
                    {
                        // Caption
                        m_gridItems.DataGrid.BeginEdit(m_columnCaption, oInfo.Row);
                    }
                }
            }
            catch (Exception exCaption)
            {
                // Any failure is logged with the control name and is not rethrown.
                Logger.LogError(string.Format("Error while handling MouseUp event for datagrid {0}. Error:{1}", Name, exCaption.ToString()));
            }
        }

        private void DataGrid_Scroll(object sender, EventArgs e)
        {
            EndEditing();
        }

        /// <summary>
        /// The event's row is ignored; the new row is always appended at the end of the list.
        /// </summary>
        private void m_gridItems_ItemAdded(object sender, aaListChangedEventArgs e)
        {
            EndEditing();

            m_lstItems.AllowNew = true;

            string strItemCaption = GenerateUniqueCaption();
            int nItemId = GenerateUniqueId();

            // The generated unique caption is used for both the caption and the value.
            aaListItem oItem = new aaListItem(strItemCaption, strItemCaption, nItemId);    // Default new item = "Item1", "Item2"
            m_lstItems.Add(new aaListItemHolder(this, m_animationEditor, oItem));

            m_lstItems.AllowNew = false;
        }

        private void m_gridItems_ItemDeleted(object sender, aaListChangedEventArgs e)
        {
            EndEditing();

            // A row at or past the end of the list is ignored.
            if (e.Row < m_lstItems.Count)
            {
                m_lstItems.AllowRemove = true;
                m_lstItems.RemoveAt(e.Row);
                m_lstItems.AllowRemove = false;
            }
        }

        private void m_gridItems_ItemMovedDown(object sender, aaListChangedEventArgs e)
        {
            EndEditing();

            if (e.Row < m_lstItems.Count)
            {
                m_lstItems.AllowNew = true;
                m_lstItems.AllowRemove = true;

                // Moving is a remove then an insert one slot lower. For example, row 2 of 5 ends
                // at index 3, and the old row 3 shifts up to index 2.
                aaListItemHolder oItem = m_lstItems[e.Row];
                m_lstItems.RemoveAt(e.Row);
                m_lstItems.Insert((e.Row + 1), oItem);

                m_lstItems.AllowNew = false;
                m_lstItems.AllowRemove = false;
            }
        }

        private void m_gridItems_ItemMovedUp(object sender, aaListChangedEventArgs e)
        {
            EndEditing();

            if (e.Row < m_lstItems.Count)
            {
                m_lstItems.AllowNew = true;
                m_lstItems.AllowRemove = true;

                // Same remove-and-insert as a move down, but inserted one slot higher, so row 3
                // ends at index 2.
                aaListItemHolder oItem = m_lstItems[e.Row];
                m_lstItems.RemoveAt(e.Row);
                m_lstItems.Insert((e.Row - 1), oItem);

                m_lstItems.AllowNew = false;
                m_lstItems.AllowRemove = false;
            }
        }

        private void m_gridItems_KeyboardShortcutProcessed(object sender, aaBoolChangedEventArgs e)
        {
            // If keyData for delete is pressed, set the flag=false to prevent the grid from
            // deleting the item.
            if (e.KeyData == Keys.Delete)
                e.Flag = ((m_columnCaption.IsEditing == false) && (m_columnValue.IsEditing == false));
            else
                e.Flag = true;
        }

        private void m_btnUseValuesAsCaptions_CheckedChanged(object sender, EventArgs e)
        {
            // Column state is updated even while loading. The default column becomes 1 (value)
            // when captions are derived from values.
            m_columnCaption.Enabled = !m_btnUseValuesAsCaptions.Checked;
            m_gridItems.DefaultColumn = (m_columnCaption.Enabled ? 0 : 1);

            if (m_bLoading == true)
                return;

            if (m_btnUseValuesAsCaptions.Checked)
            {
                FormatItemCaptions();
            }
            else
            {
                RestoreCustomCaptions();
            }
        }

        private void FormatItemCaptions()
        {
            foreach (aaListItemHolder item in m_lstItems)
            {
                if (item.Item != null)
                {
                    // The caption is saved in CustomCaption before it is overwritten with the
                    // value string, so RestoreCustomCaptions can bring it back.
                    item.Item.CustomCaption = item.Item.Caption;
                    item.Item.Caption = (item.Item.Value != null ? item.Item.Value.ToString() : string.Empty);
                }
            }

            // The grid is refreshed because the captions were changed on the items directly, not
            // through the bound list.
            m_gridItems.Refresh();
        }

        private void RestoreCustomCaptions()
        {
            foreach (aaListItemHolder item in m_lstItems)
            {
                // Only non-empty saved captions are restored; an item with none keeps its
                // value-derived caption.
                if (item.Item != null && item.Item.CustomCaption != null && item.Item.CustomCaption.Length > 0)
                    item.Item.Caption = item.Item.CustomCaption;
            }

            m_gridItems.Refresh();
        }

        #endregion

        #region IListItemEditor Members

        /// <summary>
        /// Notification issued by the holder when the Value string is edited
        /// </summary>
        /// <param name="holder">The holder object that notified</param>
        public void OnValueStringEdited(aaListItemHolder holder)
        {
            // If use value as captions is true, then
            // we must copy the value to the caption
            if (m_btnUseValuesAsCaptions.Checked && holder.Item != null)
            {
                // Called from aaListItemHolder.Value's setter after the new value is stored, so
                // the caption is rebuilt from the value the user just typed.
                holder.Item.Caption = (holder.Item.Value != null ? holder.Item.Value.ToString() : string.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Update control states based on representation 
        /// </summary>
        private void UpdateControlStates()
        {
            // With no animation editor, the sorted and allow-duplicates boxes stay visible.
            bool fNewRpistatic = true;
            if (m_animationEditor != null)
            {
                if (m_animationEditor.GraphicElement.Type == aaGraphicElementType.SpecializedWinCC)
                {
                    // If we are configuring a Specialized WinCC Control, then use old set of features
                    fNewRpistatic = false;
                }
            }

            // Hide/show new controls for specialized control vs. new RpiStatic
            m_btnSorted.Visible = fNewRpistatic;
            m_btnAllowDuplicates.Visible = fNewRpistatic;
        }

        #region Unique items generator

        /// <summary>
        /// Generate unqie caption
        /// </summary>
        /// <returns>Return the unique caption</returns>
        private string GenerateUniqueCaption()
        {
            // Tries base name plus 1, 2, 3 and so on, and returns the first one that no existing
            // caption matches. With base "Item" and captions "Item1" and "Item3", it returns
            // "Item2". The comparison is case-sensitive, and only the existing captions are
            // trimmed.
            for (int i = 1; i < int.MaxValue; i++)
            {
                string strCaption = string.Format("{0}{1}", m_strItemBaseName, i);
                bool fIsDuplicate = false;
                foreach (aaListItemHolder holder in m_lstItems)
                {
                    if (holder != null && holder.Caption != null && holder.Caption.Trim() == strCaption)
                    {
                        fIsDuplicate = true;
                        break;
                    }
                }

                if (fIsDuplicate == false)
                    return strCaption;
            }

            // Reached only if every number up to int.MaxValue - 1 is taken.
            return string.Empty;
        }

        /// <summary>
        /// Generate unique Id
        /// </summary>
        /// <returns>Return the unique Id</returns>
        private int GenerateUniqueId()
        {
            // Returns the highest Id plus one, so deleted Ids are not reused. For example, Ids 1
            // and 4 give 5, and an empty list gives 1.
            int iRetVal = 0;
            int iTopId = 0;
            foreach (aaListItemHolder holder in m_lstItems)
            {
                if (holder != null && holder.Item != null)
                {
                    if (holder.Item.Id > iTopId)
                        iTopId = holder.Item.Id;
                }
            }

            // When the highest Id is already int.MaxValue, 0 is returned instead of overflowing.
            if (iTopId < int.MaxValue)
                iRetVal = iTopId + 1;

            return iRetVal;
        }

        /// <summary>
        /// Clear all the items
        /// </summary>
        private void ClearItems(bool adddummy)
        {
            // Both flags are opened only for this clear-and-fill and then locked again.
            m_lstItems.AllowNew = true;
            m_lstItems.AllowRemove = true;

            m_lstItems.Clear();
            if (adddummy)
            {
                // The placeholder has a null caption and value and Id 0, so IsEmpty reports it as
                // empty. It has no parent editor, so its value edits are not reported.
                m_lstItems.Add(new aaListItemHolder(m_animationEditor, new aaListItem(null, null, 0)));
            }

            m_lstItems.AllowNew = false;
            m_lstItems.AllowRemove = false;
        }

        /// <summary>
        /// Remove all empty items
        /// </summary>
        private void RemoveEmptyItems()
        {
            // Empty holders are collected first and removed afterwards, because removing from the
            // BindingList while enumerating it would make the enumeration throw.
            ArrayList arrEmptyItems = new ArrayList();
            foreach (aaListItemHolder item in m_lstItems)
            {
                if (item.IsEmpty)
                    arrEmptyItems.Add(item);
            }

            m_lstItems.AllowRemove = true;
            foreach (aaListItemHolder item in arrEmptyItems)
            {
                m_lstItems.Remove(item);
            }
            m_lstItems.AllowRemove = false;

            arrEmptyItems.Clear();
            arrEmptyItems = null;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StaticListControl));
            this.m_lblItems = new System.Windows.Forms.Label();
            this.m_btnUseValuesAsCaptions = new System.Windows.Forms.CheckBox();
            this.m_btnAllowDuplicates = new System.Windows.Forms.CheckBox();
            this.m_btnSorted = new System.Windows.Forms.CheckBox();
            this.m_gridItems = new ElleLix.Visualization.AnimationEditor.aaDataGridTableControl();
            this.SuspendLayout();
            // 
            // m_lblItems
            // 
            resources.ApplyResources(this.m_lblItems, "m_lblItems");
            this.m_lblItems.Name = "m_lblItems";
            // 
            // m_btnUseValuesAsCaptions
            // 
            resources.ApplyResources(this.m_btnUseValuesAsCaptions, "m_btnUseValuesAsCaptions");
            this.m_btnUseValuesAsCaptions.Name = "m_btnUseValuesAsCaptions";
            this.m_btnUseValuesAsCaptions.UseVisualStyleBackColor = true;
            this.m_btnUseValuesAsCaptions.CheckedChanged += new System.EventHandler(this.m_btnUseValuesAsCaptions_CheckedChanged);
            // 
            // m_btnAllowDuplicates
            // 
            resources.ApplyResources(this.m_btnAllowDuplicates, "m_btnAllowDuplicates");
            this.m_btnAllowDuplicates.Name = "m_btnAllowDuplicates";
            this.m_btnAllowDuplicates.UseVisualStyleBackColor = true;
            // 
            // m_btnSorted
            // 
            resources.ApplyResources(this.m_btnSorted, "m_btnSorted");
            this.m_btnSorted.Name = "m_btnSorted";
            this.m_btnSorted.UseVisualStyleBackColor = true;
            // 
            // m_gridItems
            // 
            this.m_gridItems.AllowZeroRows = true;
            resources.ApplyResources(this.m_gridItems, "m_gridItems");
            this.m_gridItems.DefaultColumn = 0;
            this.m_gridItems.MaximumRowCount = 100;
            this.m_gridItems.Name = "m_gridItems";
            this.m_gridItems.ItemMovedUp += new ElleLix.Visualization.AnimationEditor.ListChangedEventHandler(this.m_gridItems_ItemMovedUp);
            this.m_gridItems.KeyboardShortcutProcessed += new ElleLix.Visualization.AnimationEditor.aaBoolChangedEventHandler(this.m_gridItems_KeyboardShortcutProcessed);
            this.m_gridItems.ItemAdded += new ElleLix.Visualization.AnimationEditor.ListChangedEventHandler(this.m_gridItems_ItemAdded);
            this.m_gridItems.ItemMovedDown += new ElleLix.Visualization.AnimationEditor.ListChangedEventHandler(this.m_gridItems_ItemMovedDown);
            this.m_gridItems.ItemDeleted += new ElleLix.Visualization.AnimationEditor.ListChangedEventHandler(this.m_gridItems_ItemDeleted);
            // 
            // StaticListControl
            // 
            this.Controls.Add(this.m_lblItems);
            this.Controls.Add(this.m_gridItems);
            this.Controls.Add(this.m_btnUseValuesAsCaptions);
            this.Controls.Add(this.m_btnAllowDuplicates);
            this.Controls.Add(this.m_btnSorted);
            resources.ApplyResources(this, "$this");
            this.Name = "StaticListControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    /// <summary>
    /// Wraps one aaListItem for the grid's caption and value columns. A null item reads as empty
    /// strings and ignores writes.
    /// </summary>
    public class aaListItemHolder
    {
        private IListItemEditor m_parent;
        private IAnimationEditor m_site;
        private aaListItem m_item;

        /// <summary>
        /// A holder made without a parent does not report value edits to any editor.
        /// </summary>
        public aaListItemHolder(IAnimationEditor site, aaListItem item)
            : this(null, site, item)
        {
        }

        public aaListItemHolder(IListItemEditor parent, IAnimationEditor site, aaListItem item)
        {
            m_parent = parent;
            m_site = site;
            m_item = item;
        }

        public string Caption
        {
            get
            {
                if (m_item == null)
                    return string.Empty;
                else
                    return m_item.Caption;
            }

            set
            {
                if (m_item != null)
                    m_item.Caption = value;
            }
        }

        /// <summary>
        /// Reads as the item's value in string form, with null shown as an empty string.
        /// </summary>
        public string Value
        {
            get
            {
                if (m_item == null || m_item.Value == null)
                    return string.Empty;
                else
                    return m_item.Value.ToString();
            }

            set
            {
                if (m_item != null)
                    m_item.Value = value;

                // The parent is notified even when no item is wrapped, and only after the new
                // value is stored.
                if (m_parent != null)
                    m_parent.OnValueStringEdited(this);
            }
        }

        public aaListItem Item
        {
            // Returns the wrapped object itself, so edits made through it skip the parent
            // notification that the Value setter gives.
            get
            {
                return m_item;
            }
            set
            {
                m_item = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // A holder with no item counts as empty.
                if (m_item == null)
                    return true;

                string strCaption = m_item.Caption;
                // Value 0 gives "0", which is not empty, so an item with a blank caption and value
                // 0 is kept.
                string strValue = (m_item.Value != null ? m_item.Value.ToString() : string.Empty);

                // Show not declare an item EMPTY unless both caption and value are empty
                if (strCaption == null || strCaption.Length == 0)
                {
                    if (strValue == null || strValue.Length == 0)
                        return true;
                }

                return false;
            }
        }
    }
}
