/*
 * Edits the item list of a list animation whose entries come from an enumeration attribute. Each
 * entry's caption and value show in a data grid, alongside a sort-order choice and an option to
 * derive captions from values. Initialize binds the grid to the m_lstItems binding list and fills
 * the sort combo; LoadData copies the animation's stored items into that list, and SaveData copies
 * them back with the item type, category, caption flag and sort order. RefreshItems rebuilds the
 * list from the attribute named by the animation's value expression, taking either an ASB path or
 * a galaxy-configuration path. When a list cannot be built, HandleInvalidList leaves at most one
 * row carrying the error text and locks the caption option. m_typeItems and m_categoryItems are
 * shared by all these paths and hold -1 while no type is known.
 */
namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ElleLix.Core;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.AnimationEditor;
    using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;
    using ElleLix.Visualization.GraphicLibraryInternal;
    using ElleLix.Visualization.GraphicLibraryPublic;

    public class EnumListControl : aaAnimationControl
    {
        /// <summary>
        /// Looked up from the editor's services in Initialize; while it is null, PopulateEnumItems
        /// only clears the list and returns.
        /// </summary>
        private IaaGalaxyConfiguration m_galaxyConfiguration;
        /// <summary>
        /// Rows bound to the grid; every item held here is a copy, so grid edits reach the
        /// animation only through SaveData.
        /// </summary>
        private BindingList<aaListItemHolder> m_lstItems = new BindingList<aaListItemHolder>();
        /// <summary>
        /// -1 marks that no item data type has been resolved; PopulateASBEnumItem tests for this
        /// value and both populate paths reset to it before looking anything up.
        /// </summary>
        private MxDataType m_typeItems = (MxDataType)(-1);
        /// <summary>
        /// Same -1 marker, for the attribute category.
        /// </summary>
        private MxAttributeCategory m_categoryItems = (MxAttributeCategory)(-1);
        private aaDataGridListValueColumn m_columnValue = new aaDataGridListValueColumn();
        private aaDataGridListCaptionColumn m_columnCaption = new aaDataGridListCaptionColumn();
        /// <summary>
        /// True while LoadData applies stored settings, so the checkbox handler does not rewrite
        /// captions that come from storage.
        /// </summary>
        private bool m_bLoading;
        private System.ComponentModel.IContainer components;
        private aaDataGridBaseControl m_gridItems;
        private System.Windows.Forms.Label m_lblSort;
        private System.Windows.Forms.ComboBox m_comboSort;
        private System.Windows.Forms.CheckBox m_btnUseValuesAsCaptions;
        private System.Windows.Forms.Label m_lblItems;

        public EnumListControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Releases the column styles and empties the list and combo; ClearItems uses m_lstItems,
        /// so it has to run before the list field is set to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            this.m_galaxyConfiguration = null;
            this.ClearItems();
            this.m_lstItems = null;
            this.m_comboSort.Items.Clear();
            if (this.m_columnValue != null)
            {
                this.m_columnValue.Dispose();
                this.m_columnValue = null;
            }
            if (this.m_columnCaption != null)
            {
                this.m_columnCaption.Dispose();
                this.m_columnCaption = null;
            }
            base.Dispose(disposing);
        }
        public override void Initialize(ElleLix.Visualization.AnimationEditor.IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            // The as-cast leaves the field null when the service is absent or of another type.
            this.m_galaxyConfiguration = this.m_animationEditor.Services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration;
            // Combo entries follow the order Enum.GetValues returns, and a missing resource string
            // falls back to the enum name; LoadData and SaveData map SortOrder to and from
            // SelectedIndex by integer value, so positions must match the enum values.
            foreach (SortOrder order in Enum.GetValues(typeof(SortOrder)))
            {
                string allTextForResourceName = aaGraphicEditorResource.GetString("SortOrder." + order.ToString());
                if (!string.IsNullOrEmpty(allTextForResourceName))
                {
                    this.m_comboSort.Items.Add(allTextForResourceName);
                }
                else
                {
                    this.m_comboSort.Items.Add(order.ToString());
                }
            }
            this.m_comboSort.SelectedIndex = 0;
            this.ClearItems();
            // Neither flag stays open for the grid; code opens them only for its own fills and
            // clears.
            this.m_lstItems.AllowNew = false;
            this.m_lstItems.AllowRemove = false;
            // Values come from the attribute and stay read-only; only the caption column, placed
            // first, can be edited.
            this.m_columnValue.Enabled = false;
            this.m_gridItems.InitializeDataGrid(this.m_lstItems, new DataGridColumnStyle[] { this.m_columnCaption, this.m_columnValue });
            this.m_gridItems.DataGrid.MouseUp += new MouseEventHandler(this.DataGrid_MouseUp);
            this.m_gridItems.DataGrid.Scroll += new EventHandler(this.DataGrid_Scroll);
            this.m_gridItems.RowHeight = 20;
            this.m_gridItems.DefaultColumn = 0;
            // A read-only editor disables the grid, the caption option and the sort choice, so the
            // page only displays the data.
            if ((this.m_animationEditor != null) && this.m_animationEditor.IsReadOnly)
            {
                this.m_gridItems.Enabled = false;
                this.m_btnUseValuesAsCaptions.Enabled = false;
                this.m_comboSort.Enabled = false;
            }
        }
        public override void LoadData()
        {
            base.LoadData();
            // Nothing is loaded for animations of any other type.
            aaListAnimation m_animation = this.m_animation as aaListAnimation;
            if (m_animation == null) return;

            // Suppresses caption rewriting in the checkbox handler while the stored caption flag
            // is applied below.
            this.m_bLoading = true;
            this.ClearItems();
            // An animation whose data type is not Enum is shown as an empty list, with the caption
            // option forced on and disabled.
            if (m_animation.AnimationDataType == aaAnimationDataType.Enum)
            {
                this.m_typeItems = m_animation.ItemDataType;
                this.m_categoryItems = m_animation.ItemDataCategory;
                this.m_btnUseValuesAsCaptions.Checked = m_animation.UseValuesAsCaptions;
                // Assumes the stored SortOrder's integer value is a valid combo position.
                this.m_comboSort.SelectedIndex = (int)m_animation.Sort;
                string errormsg = string.Empty;
                // A stored list that fails validation is replaced by a single row carrying the
                // error text.
                if (m_animation.IsValidItemList(out errormsg))
                {
                    if (m_animation.Items.Length > 0)
                    {
                        this.m_lstItems.AllowNew = true;
                        foreach (aaListItem item in m_animation.Items)
                        {
                            // Each stored item is copied, so grid edits stay local until SaveData.
                            aaListItem itm = new aaListItem(item.Caption, item.Value, item.Id);
                            this.m_lstItems.Add(new aaListItemHolder(this.m_animationEditor, itm));
                        }
                        this.m_lstItems.AllowNew = false;
                    }
                }
                else
                {
                    this.HandleInvalidList(errormsg);
                }
            }
            else
            {
                this.HandleInvalidList(String.Empty);
            }
            this.m_bLoading = false;
        }
        public override void SaveData()
        {
            base.SaveData();
            aaListAnimation m_animation = this.m_animation as aaListAnimation;
            if (m_animation == null) return;

            // Type, category, caption flag and sort are written on every save; the items are
            // replaced only when the animation accepts its item list, otherwise it keeps its
            // previous items.
            m_animation.AnimationDataType = aaAnimationDataType.Enum;
            m_animation.ItemDataType = this.m_typeItems;
            m_animation.ItemDataCategory = this.m_categoryItems;
            m_animation.UseValuesAsCaptions = this.m_btnUseValuesAsCaptions.Checked;
            m_animation.Sort = (SortOrder)this.m_comboSort.SelectedIndex;
            if (m_animation.IsValidItemList())
            {
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                foreach (aaListItemHolder holder in this.m_lstItems)
                {
                    aaListItem itm = holder.Item;
                    // Fresh copies again, so the animation and the grid never hold the same item
                    // objects.
                    list.Add(new aaListItem(itm.Caption, itm.Value, itm.Id));
                }
                m_animation.Items = list.ToArray(typeof(aaListItem)) as aaListItem[];
                list.Clear();
                list = null;
            }
        }

        /// <summary>
        /// Rebuilds the list from the current value expression, showing a wait cursor during the
        /// lookup.
        /// </summary>
        public void RefreshItems()
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            this.PopulateEnumItems();
            Cursor.Current = old;
        }

        /// <summary>
        /// Commits pending edits in both columns; either column may be null after Dispose.
        /// </summary>
        private void EndEditing()
        {
            if (this.m_columnCaption != null)
            {
                this.m_columnCaption.EndEditing();
            }
            if (this.m_columnValue != null)
            {
                this.m_columnValue.EndEditing();
            }
        }
        /// <summary>
        /// A click on a cell makes it current; a click in column 0, the caption column, opens it
        /// for editing unless captions are derived from values. Errors are logged and not rethrown.
        /// </summary>
        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            DataGrid.HitTestInfo info = this.m_gridItems.DataGrid.HitTest(e.X, e.Y);
            try
            {
                if (info.Type == DataGrid.HitTestType.Cell)
                {
                    this.m_gridItems.DataGrid.CurrentCell = new DataGridCell(info.Row, info.Column);
                    if ((info.Column == 0) && !this.m_btnUseValuesAsCaptions.Checked)
                    {
                        this.m_gridItems.DataGrid.BeginEdit(this.m_columnCaption, info.Row);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.LogError(String.Format("Error while handling MouseUp event for datagrid {0}. Error:{1}", this.Name, ex.ToString()));
            }

        }
        /// <summary>
        /// Ends any cell edit as soon as the grid scrolls.
        /// </summary>
        private void DataGrid_Scroll(object sender, EventArgs e)
        {
            this.EndEditing();
        }
        /// <summary>
        /// The caption column is locked whenever captions follow values; during LoadData only this
        /// lock is applied and captions are left as stored.
        /// </summary>
        private void m_btnUseValuesAsCaptions_CheckedChanged(object sender, EventArgs e)
        {
            this.m_columnCaption.Enabled = !this.m_btnUseValuesAsCaptions.Checked;
            if (this.m_bLoading) return;

            if (this.m_btnUseValuesAsCaptions.Checked)
            {
                this.FormatItemCaptions();
            }
            else
            {
                this.RestoreCustomCaptions();
            }
        }
        /// <summary>
        /// Saves each caption into CustomCaption and replaces it with the value's text, or an empty
        /// string for a null value; a caption "Running" is kept in CustomCaption while the grid
        /// shows the value's ToString result.
        /// </summary>
        private void FormatItemCaptions()
        {
            foreach (aaListItemHolder item in this.m_lstItems)
            {
                if (item.Item != null)
                {
                    item.Item.CustomCaption = item.Item.Caption;
                    item.Item.Caption = item.Item.Value != null ? item.Item.Value.ToString() : string.Empty;
                }
            }
            this.m_gridItems.Refresh();
        }
        /// <summary>
        /// Puts back captions saved by FormatItemCaptions; an item with no saved caption keeps its
        /// current value-derived text.
        /// </summary>
        private void RestoreCustomCaptions()
        {
            foreach (aaListItemHolder item in this.m_lstItems)
            {
                if (item.Item != null && item.Item.CustomCaption != null && item.Item.CustomCaption.Length > 0)
                {
                    item.Item.Caption = item.Item.CustomCaption;
                }
            }
            this.m_gridItems.Refresh();
        }
        /// <summary>
        /// Fills the list from an ASB attribute; type and category are taken from the lookup even
        /// when it fails, and only a qualified enum with a successful parse yields rows.
        /// </summary>
        private void PopulateASBEnumItem(string strGalaxyName, string strAttributeFullName)
        {
            string reason = string.Empty;

            try
            {
                short enumDataType;
                short enumDataCategory;
                bool bEnumerationAttribute;
                string[] enumStrings;
                bool bSuccessfulParse = aaListAnimation.GetASBAttributeInfo(strGalaxyName, strAttributeFullName, out enumStrings, out enumDataType, out enumDataCategory, out bEnumerationAttribute, out reason);
                m_typeItems = (MxDataType)enumDataType;
                m_categoryItems = (MxAttributeCategory)enumDataCategory;

                if (this.m_typeItems == MxDataType.MxQualifiedEnum && bSuccessfulParse)
                {
                    // run through the enum strings and add them with their corresponding index
                    if ((enumStrings != null) && (enumStrings.Length > 0))
                    {
                        // Every entry receives these same two fixed values.
                        short color = 101;
                        short patternColor = 100;
                        // Enum values are numbered from 1 while item ids start at 0: strings
                        // {"Off","On"} give ("Off", value 1, id 0) and ("On", value 2, id 1).
                        int valIndex = 0;
                        foreach (string enumStr in enumStrings)
                        {
                            aaCustomEnum enumVal = new aaCustomEnum((short)(valIndex + 1), enumStr, color, patternColor);
                            aaListItem itm = new aaListItem(enumStr, enumVal, valIndex);
                            this.m_lstItems.Add(new aaListItemHolder(this.m_animationEditor, itm));
                            valIndex++;
                        }

                        // The caption option is re-enabled only when at least one string was
                        // added.
                        this.m_btnUseValuesAsCaptions.Enabled = true;
                    }
                }
                else
                {
                    // A resolved type other than qualified enum replaces any lookup reason with
                    // the invalid-type message; with the type still -1 and no reason, the list
                    // simply stays empty.
                    if ((this.m_typeItems != MxDataType.MxQualifiedEnum) && ((int)this.m_typeItems != -1))
                    {
                        reason = aaGraphicEditorResource.GetString("Items.InvalidType");
                    }
                    if (!string.IsNullOrEmpty(reason))
                    {
                        this.HandleInvalidList(reason);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Exception is raised in PopulateASBEnumItem() while processing ASB reference. : " + ex.ToString());
                // Any reason the lookup set before the exception is still shown as the
                // invalid-list row.
                if (!String.IsNullOrEmpty(reason))
                {
                    this.HandleInvalidList(reason);
                }
            }
        }
        /// <summary>
        /// Rebuilds the list from scratch: clears rows, resets type and category to -1, then picks
        /// the ASB path or the galaxy path from the form of the value expression.
        /// </summary>
        private void PopulateEnumItems()
        {
            bool isASBReference = false;
            bool bIsTemplateRef = false;
            this.ClearItems();

            this.m_typeItems = (MxDataType)(-1);
            this.m_categoryItems = (MxAttributeCategory)(-1);

            // Without a galaxy configuration the list stays empty and no error row is shown.
            if (m_galaxyConfiguration == null)
                return;
            this.m_lstItems.AllowNew = true;
            try
            {
                if (this.IsValidAttributeReference())
                {
                    string hoststr;
                    string galaxystr;
                    string attrRef;
                    string userfriendlystr;
                    isASBReference = ASBRefManagedNamespace.ManagedASBUtils.IsASBReference(this.GetEnumReferenceString(), out userfriendlystr, out attrRef);

                    if (isASBReference)
                    {
                        if (!string.IsNullOrEmpty(userfriendlystr) && !string.IsNullOrEmpty(attrRef))
                        {
                            // The ASB path does its own validation and error reporting, which is
                            // why the final check below is skipped for it.
                            this.PopulateASBEnumItem(userfriendlystr, attrRef);
                        }
                        else
                        {
                            // A malformed ASB reference is only logged; the list stays empty.
                            string reason = string.Format("The galaxy name or the attribute name is null or empty while processing the ASB custom enum reference: {0}", this.GetEnumReferenceString());
                            Logger.LogWarning(reason);
                        }
                    }
                    // Standard non-ASB configuraiton
                    else if (aaListAnimation.ResolveReferenceString(this.m_galaxyConfiguration, this.GetEnumReferenceString(), this.m_animationEditor.GalaxyBrowserInit.TagName, out hoststr, out galaxystr, out bIsTemplateRef))
                    {
                        // Splits a trailing all-digit index off the resolved name: "Obj.Attr[3]"
                        // gives attrib "Obj.Attr" and element 3, while "Obj.Attr[]", "Obj.Attr[x]"
                        // or a name starting with "[" keep the full name and element 0. A digit
                        // run too large for an int makes Convert.ToInt32 throw, which the outer
                        // catch logs.
                        string original = galaxystr;
                        string attrib = galaxystr;
                        int length = original.IndexOf("[");
                        int element = 0;
                        if (length > 0)
                        {
                            string elementStr = original.Substring(length + 1);
                            if (elementStr != null && elementStr.Length > 0)
                            {
                                int rightIndex = elementStr.LastIndexOf("]");
                                if (rightIndex > 0)
                                {
                                    elementStr = elementStr.Substring(0, rightIndex);
                                    if (elementStr != null && elementStr.Length > 0)
                                    {
                                        bool res = true;
                                        foreach (char c in elementStr.ToCharArray())
                                        {
                                            if (Char.IsDigit(c) == false)
                                            {
                                                res = false;
                                                break;
                                            }
                                        }
                                        if (res)
                                        {
                                            original = original.Substring(0, length);
                                            attrib = original;
                                            element = Convert.ToInt32(elementStr);

                                        }
                                    }
                                }
                            }
                        }
                        // Strings are fetched only when type and category resolve and pass the
                        // Enum checks; the out arguments write straight into the shared fields.
                        if (aaListAnimation.GetReferenceTypeAndCategory(this.m_galaxyConfiguration, hoststr, attrib, out this.m_typeItems, out this.m_categoryItems) && this.IsValidTypeAndCategory())
                        {
                            short color;
                            short patternColor;
                            aaData itms = aaListAnimation.GetEnumStrings(this.m_galaxyConfiguration, hoststr, attrib, element, out color, out patternColor);
                            if (itms != null)
                            {
                                int enumCount = itms.ArraySize;
                                for (int i = 0; i < enumCount; i++)
                                {
                                    string enumStr = (string)itms.GetArrayElement(i);
                                    // Same numbering as the ASB path: value i + 1, id i.
                                    aaCustomEnum enumVal = new aaCustomEnum((short)(i + 1), enumStr, color, patternColor);
                                    aaListItem itm = new aaListItem(enumStr, enumVal, i);
                                    this.m_lstItems.Add(new aaListItemHolder(this.m_animationEditor, itm));
                                }
                                // The strings have all been copied into items before the aaData is
                                // disposed.
                                itms.Dispose();
                                itms = null;
                            }
                            else
                            {
                                // Resetting the type to -1 lets the validation below judge the
                                // list as having no resolved type.
                                this.m_typeItems = (MxDataType)(-1);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Unable to populate enum values for attribute {0} in animation configuration-{1}", this.GetEnumReferenceString(), ex));
            }
            this.m_lstItems.AllowNew = false;

            // For galaxy references, validation decides between enabling the caption option and
            // replacing the list with an error row; the template flag from ResolveReferenceString
            // is passed through.
            if (!isASBReference)
            {
                string reason = string.Empty;

                if (!this.IsValidItemList(bIsTemplateRef, out reason))
                {
                    this.HandleInvalidList(reason);
                    return;
                }
                this.m_btnUseValuesAsCaptions.Enabled = true;
            }
        }
        /// <summary>
        /// This and the next helpers require m_animation to be an aaListAnimation with a value
        /// expression, which they read on each call.
        /// </summary>
        private bool IsValidAttributeReference()
        {
            string reason;
            aaListAnimation m_animation = this.m_animation as aaListAnimation;
            aaExpression pExpression = m_animation.ValueExpression;
            return aaListAnimation.IsValidAttributeReference(pExpression, out reason);
        }
        private string GetEnumReferenceString()
        {
            aaListAnimation m_animation = this.m_animation as aaListAnimation;
            aaExpression pExpression = m_animation.ValueExpression;
            return pExpression.ExpressionString;
        }
        private bool IsValidTypeAndCategory()
        {
            string reason;
            return (aaListAnimation.IsValidDataType(aaAnimationDataType.Enum, this.m_typeItems, false, out reason) && aaListAnimation.IsValidDataCategory(this.m_categoryItems, out reason));
        }
        private bool IsValidItemList(bool IsTemplateReference, out string reason)
        {
            aaListAnimation m_animation = this.m_animation as aaListAnimation;
            aaExpression valueExpression = m_animation.ValueExpression;
            return aaListAnimation.IsValidItemList(valueExpression, aaAnimationDataType.Enum, this.m_typeItems, this.m_categoryItems, false, IsTemplateReference, out reason);
        }
        /// <summary>
        /// Forces captions to follow values and locks the option, then leaves at most one row whose
        /// caption and value are both the message. If the box was unchecked, setting Checked fires
        /// the handler, which locks the caption column and, outside LoadData, reformats the old
        /// rows just before they are cleared.
        /// </summary>
        private void HandleInvalidList(string errormsg)
        {
            this.m_btnUseValuesAsCaptions.Checked = true;
            this.m_btnUseValuesAsCaptions.Enabled = false;
            this.ClearItems();
            if (errormsg == string.Empty)
            {
                return;
            }
            this.m_lstItems.AllowNew = true;
            this.m_lstItems.Add(new aaListItemHolder(this.m_animationEditor, new aaListItem(errormsg, errormsg, 0)));
            this.m_lstItems.AllowNew = false;
        }
        /// <summary>
        /// Removal is opened only for this Clear call and closed again, so the grid cannot delete
        /// rows itself.
        /// </summary>
        private void ClearItems()
        {
            this.m_lstItems.AllowRemove = true;
            this.m_lstItems.Clear();
            this.m_lstItems.AllowRemove = false;
        }
        /// <summary>
        /// Creates the child controls and applies their layout from resources; the checkbox handler
        /// is wired here, so it is already live when Initialize and LoadData run.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnumListControl));
            this.m_gridItems = new aaDataGridBaseControl();
            this.m_lblSort = new System.Windows.Forms.Label();
            this.m_comboSort = new System.Windows.Forms.ComboBox();
            this.m_btnUseValuesAsCaptions = new System.Windows.Forms.CheckBox();
            this.m_lblItems = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // m_gridItems
            //
            resources.ApplyResources(this.m_gridItems, "m_gridItems");
            this.m_gridItems.Name = "m_gridItems";
            //
            // m_lblSort
            //
            resources.ApplyResources(this.m_lblSort, "m_lblSort");
            this.m_lblSort.Name = "m_lblSort";
            //
            // m_comboSort
            //
            resources.ApplyResources(this.m_comboSort, "m_comboSort");
            this.m_comboSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboSort.FormattingEnabled = true;
            this.m_comboSort.Name = "m_comboSort";
            //
            // m_btnUseValuesAsCaptions
            //
            resources.ApplyResources(this.m_btnUseValuesAsCaptions, "m_btnUseValuesAsCaptions");
            this.m_btnUseValuesAsCaptions.Name = "m_btnUseValuesAsCaptions";
            this.m_btnUseValuesAsCaptions.UseVisualStyleBackColor = true;
            this.m_btnUseValuesAsCaptions.CheckedChanged += new System.EventHandler(this.m_btnUseValuesAsCaptions_CheckedChanged);
            //
            // m_lblItems
            //
            resources.ApplyResources(this.m_lblItems, "m_lblItems");
            this.m_lblItems.Name = "m_lblItems";
            //
            // EnumListControl
            //
            this.Controls.Add(this.m_lblItems);
            this.Controls.Add(this.m_lblSort);
            this.Controls.Add(this.m_comboSort);
            this.Controls.Add(this.m_btnUseValuesAsCaptions);
            this.Controls.Add(this.m_gridItems);
            resources.ApplyResources(this, "$this");
            this.Name = "EnumListControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
