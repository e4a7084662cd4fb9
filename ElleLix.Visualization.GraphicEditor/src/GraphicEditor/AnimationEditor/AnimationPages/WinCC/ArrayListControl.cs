/*
 * Edits a list animation whose items come from an array attribute: the user picks an array
 * reference, and each element becomes a grid row with a caption and a value. Initialize binds the
 * grid to m_lstItems and fills the sort combo. LoadData copies the animation's stored items into
 * holders, and validating the expression re-reads the array through either an ASB lookup or the
 * galaxy configuration. SaveData writes the type info, options and item copies back. The "use
 * values as captions" box switches captions between formatted values and the user's own captions,
 * which are kept in each item's CustomCaption.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Core;
using ElleLix.Diagnostics;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicLibraryInternal;

using ASBRefManagedNamespace;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
	/// <summary>
	/// Summary description for ArrayList.
	/// </summary>
    public class ArrayListControl : aaAnimationControl
    {
        private System.Windows.Forms.Label m_lblItems;
        private IaaGalaxyConfiguration m_galaxyConfiguration;
        private System.Windows.Forms.CheckBox m_btnUseValuesAsCaptions;
        private System.Windows.Forms.ComboBox m_comboSort;
        private System.Windows.Forms.Label m_lblSort;
        private System.Windows.Forms.Label m_lblArrayRef;
        /// <summary>
        /// Data source of the grid; its holders wrap copies of items, so grid edits reach the
        /// animation only through SaveData. AllowNew and AllowRemove stay false except while code
        /// briefly reopens them to add or clear rows.
        /// </summary>
        private BindingList<aaListItemHolder> m_lstItems = new BindingList<aaListItemHolder>();
        private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_editExprArray;
        private System.Windows.Forms.TextBox m_textFormat;
        private System.Windows.Forms.Label m_lblFormat;
        private ElleLix.Visualization.GraphicEditor.UIComponents.aaDataGridBaseControl m_gridItems;
        /// <summary>
        /// True while LoadData fills the controls, so CheckedChanged and ExpressionValidate skip
        /// their reformatting and reloading work.
        /// </summary>
        private bool m_bLoading;
        /// <summary>
        /// Type, category and array flag describe the current array reference; LoadData takes them
        /// from the animation, PopulateArrayItems recomputes them, and SaveData writes them back.
        /// </summary>
        private MxDataType m_typeItems = MxDataType.MxUnknown;
        private MxAttributeCategory m_categoryItems = MxAttributeCategory.MxCategoryUnknown;
        private bool m_bIsArray;

        /// <summary>
        /// The column styles are passed to the grid caption first, so the caption column is grid
        /// column 0, which DefaultColumn and DataGrid_MouseUp rely on.
        /// </summary>
        private aaDataGridListValueColumn m_columnValue = new aaDataGridListValueColumn();
        private aaDataGridListCaptionColumn m_columnCaption = new aaDataGridListCaptionColumn();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public ArrayListControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            m_galaxyConfiguration = null;

            // Clear the item holders
            ClearItems();
            m_lstItems = null;

            // Clear the sort combos
            m_comboSort.Items.Clear();

            // The columns are set to null here, which is why EndEditing checks them for null.
            if (m_columnValue != null)
            {
                m_columnValue.Dispose();
                m_columnValue = null;
            }

            if (m_columnCaption != null)
            {
                m_columnCaption.Dispose();
                m_columnCaption = null;
            }

            base.Dispose( disposing );
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize (animationEditor, animation);

            // A missing service leaves this null, and PopulateArrayItems then returns without
            // loading anything.
            m_galaxyConfiguration = m_animationEditor.Services[typeof(IaaGalaxyConfiguration)] as IaaGalaxyConfiguration;

            // Initialize the expression edit
            m_editExprArray.Initialize(animationEditor, animation);

            // Populate the sort combos
            foreach (System.Windows.Forms.SortOrder eSort in System.Enum.GetValues(typeof(System.Windows.Forms.SortOrder)))
            {
                // Each SortOrder name is looked up as "SortOrder.<name>", with the raw name as
                // fallback. Enum.GetValues yields None, Ascending, Descending in numeric order, so
                // each combo index equals its SortOrder value, which LoadData and SaveData rely on
                // when casting between them.
                string strLocalized = aaGraphicEditorResource.GetString("SortOrder." + eSort.ToString());
                if (!string.IsNullOrEmpty(strLocalized))
                {
                    m_comboSort.Items.Add(strLocalized);
                }
                else
                {
                    m_comboSort.Items.Add(eSort.ToString());
                }
            }
            
            // By default, unsorted! Do not change the order.
            m_comboSort.SelectedIndex = 0;

            // Initialize the item list
            ClearItems();

            // The user can neither add nor delete rows and the value column is read-only, leaving
            // only captions editable.
            m_lstItems.AllowNew = false;
            m_lstItems.AllowRemove = false;
            m_columnValue.Enabled = false;
            m_gridItems.InitializeDataGrid(m_lstItems, new DataGridColumnStyle[]{m_columnCaption, m_columnValue});
            
            // We need to handle mouse up because we could be stopping an edit
            // (by entering the item's edit value) due to re-sorting.  In this case,
            // we go to the "unhandled exception" (RowChange) dialog
            m_gridItems.DataGrid.MouseUp += new MouseEventHandler(DataGrid_MouseUp);

            // Also need to end editing when scrolling so the items stay in position.
            m_gridItems.DataGrid.Scroll += new System.EventHandler(DataGrid_Scroll);
			
			// Set the height of the data grid to match a combo box height
			m_gridItems.RowHeight = 20;

            // Default to the Caption column
            m_gridItems.DefaultColumn = 0;

            // In a read-only editor the grid and the option controls are locked; the expression
            // edit is not touched here.
            if (m_animationEditor != null && m_animationEditor.IsReadOnly)
            {
                m_gridItems.Enabled = false;
                m_btnUseValuesAsCaptions.Enabled = false;
                m_comboSort.Enabled = false;
                m_textFormat.ReadOnly = true;
            }
        }

        #region aaAnimationControl methods

        public override void LoadData()
        {
            base.LoadData ();

            aaListAnimation animation = m_animation as aaListAnimation;
            if (animation == null)
                return;

            // Set before the item list is cleared and the expression is loaded, so handlers fired
            // by these steps, such as CheckedChanged from setting Checked below, skip their reload
            // and reformatting work.
            m_bLoading = true;

            // Always clear existing item data first.
            ClearItems();

            // Load the item array reference
            m_editExprArray.LoadData(animation.ItemExpression);

            // Only an array-type animation has stored items; any other type gets an empty list
            // with the caption box checked and disabled through HandleInvalidList(string.Empty).
            if (animation.AnimationDataType == aaAnimationDataType.Array)
            {
                // These may already be valid because, since this is array animation type,
                // the Item Reference would have already been validated before the array
                // was actually referenced.
                m_typeItems = animation.ItemDataType;
                m_categoryItems = animation.ItemDataCategory;
                m_bIsArray = animation.IsArray;

                // Load the item value options
                m_btnUseValuesAsCaptions.Checked = animation.UseValuesAsCaptions;
                m_textFormat.Text = animation.FormatString;

                // Load the sort options
                m_comboSort.SelectedIndex = (int)animation.Sort;
                
                string strError = string.Empty;
                // A stored list that fails validation is replaced by a single row showing the
                // error text.
                if (animation.IsValidItemList(out strError))
                {
                    // Be sure to "AllowNew" so that the item datagrid can be populated
                    if (animation.Items.Length > 0)
                    {
                        m_lstItems.AllowNew = true;

                        // Populate item list
                        foreach (aaListItem item in animation.Items)
                        {
                            // Copies are built from caption, value and id, so the grid never edits
                            // the animation's own item objects.
                            aaListItem newItem = new aaListItem(item.Caption, item.Value, item.Id);
                            m_lstItems.Add(new aaListItemHolder(m_animationEditor, newItem));
                        }
                        
                        // Set back to state after allow new
                        m_lstItems.AllowNew = false;
                    }
                }                
                else
                {
                    HandleInvalidList(strError);
                }
            }
            else
            {
                HandleInvalidList(string.Empty);
            }

            m_bLoading = false;

            // Called here because CheckedChanged returned before updating the format box while
            // m_bLoading was true.
            UpdateFormatEnabledState();
        }
        
        public override void SaveData()
        {
            base.SaveData ();

            aaListAnimation animation = m_animation as aaListAnimation;
            if (animation == null)
                return;

            // The data type is always saved as Array; type, category and array flag come from
            // whichever of LoadData or PopulateArrayItems ran last.
            animation.AnimationDataType = aaAnimationDataType.Array;
            animation.ItemDataType = m_typeItems;
            animation.ItemDataCategory = m_categoryItems;
            animation.IsArray = m_bIsArray;

            // Save the item array reference
            m_editExprArray.SaveData(animation.ItemExpression);

            // Save the item value options
            animation.UseValuesAsCaptions = m_btnUseValuesAsCaptions.Checked;
            animation.FormatString = m_textFormat.Text.Trim();

            // Save the sort option
            animation.Sort = (System.Windows.Forms.SortOrder)m_comboSort.SelectedIndex;

            // Actually save the list of item captions and values
            if (animation.IsValidItemList())
            {
                // Items are rebuilt only when the animation reports a valid list; otherwise Items
                // is not assigned here.
                ArrayList items = new ArrayList();
                foreach (aaListItemHolder holder in m_lstItems)
                {
                    aaListItem item = holder.Item;
                    // Each caption is refreshed from the current format text before copying, so a
                    // format typed but not yet applied by the Leave handler is still saved.
                    if (animation.UseValuesAsCaptions)
                    {
                        FormatItemCaption(item);
                    }

                    // Only caption, value and id reach the saved item; CustomCaption is not passed
                    // on.
                    items.Add(new aaListItem(item.Caption, item.Value, item.Id));
                }

                animation.Items = items.ToArray(typeof(aaListItem)) as aaListItem[];
                items.Clear();
                items = null;
            }
		}

        public override void UpdateErrorStatus()
        {
            base.UpdateErrorStatus ();
            m_editExprArray.UpdateErrorStatus();
        }

		#endregion

        /// <summary>
        /// Ends any pending caption or value cell edit so the row contents stay in place while the
        /// grid moves.
        /// </summary>
        private void EndEditing()
        {
            if (m_columnCaption != null)
            {
                m_columnCaption.EndEditing();
            }
            if (m_columnValue != null)
            {
                m_columnValue.EndEditing();
            }
        }

        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // Caption appears to be the only editable item in the grid
            DataGrid.HitTestInfo hitTest = m_gridItems.DataGrid.HitTest(e.X, e.Y);

            try
            {
                if (hitTest.Type == DataGrid.HitTestType.Cell)
                {
                    // A click on a cell makes it current; a click in the caption column also
                    // starts an edit, unless captions come from values, in which case the caption
                    // column is disabled. Any exception is logged rather than shown.
                    m_gridItems.DataGrid.CurrentCell = new DataGridCell(hitTest.Row, hitTest.Column);

                    if (hitTest.Column == 0 &&
                        !m_btnUseValuesAsCaptions.Checked)
                    {
                        m_gridItems.DataGrid.BeginEdit(m_columnCaption, hitTest.Row);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Error while handling MouseUp event for datagrid {0}. Error:{1}", this.Name, ex.ToString()));
            }
        }

        private void DataGrid_Scroll(object sender, System.EventArgs e)
        {
            EndEditing();
        }

        private void m_btnUseValuesAsCaptions_CheckedChanged(object sender, System.EventArgs e)
        {
            // The caption column is locked whenever values supply captions, even during loading;
            // only the reformatting below is skipped while m_bLoading is set.
            m_columnCaption.Enabled = !m_btnUseValuesAsCaptions.Checked;

            if (m_bLoading)
                return;

            UpdateFormatEnabledState();

            // Fix up the captions
            if (m_btnUseValuesAsCaptions.Checked)
            {
                // Checking formats every caption from its value after saving the user's caption;
                // unchecking puts the saved captions back.
                FormatItemCaptions();
            }
            else
            {
                RestoreCustomCaptions();
            }
        }

        private void UpdateFormatEnabledState()
        {
            m_textFormat.Enabled = m_btnUseValuesAsCaptions.Checked;
        }

        private void m_textFormat_Leave(object sender, System.EventArgs e)
        {
            // Reformatting on leave happens only while the box is both enabled and checked, so the
            // single error row left by HandleInvalidList (checked but disabled) is not
            // overwritten.
            if (m_btnUseValuesAsCaptions.Enabled &&
                m_btnUseValuesAsCaptions.Checked)
            {
                FormatItemCaptions();
            }
        }
		

        private void m_editExprArray_ExpressionValidate(object sender, EventArgs e)
        {
            // Skipped while loading so opening the page does not re-read the array; otherwise the
            // list is rebuilt from the newly validated reference.
            if (m_bLoading)
                return;

            // Use a wait cursor to give some sort of feedback that
            // we're doing something that may take a while
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Populate the item list
            PopulateArrayItems();

            Cursor.Current = oldCursor;
        }

        private void FormatItemCaptions()
        {
            // Format all of the item captions
            foreach (aaListItemHolder holder in m_lstItems)
            {
                if (holder.Item != null)
                {
                    FormatItemCaption(holder.Item);
                }
            }

            m_gridItems.Refresh();
        }

        private void FormatItemCaption(aaListItem item)
        {
            // The user's caption is stashed only when none is stored, so repeated formatting keeps
            // the first one. Example: caption "Low" for value 0 gives CustomCaption "Low" and a
            // Caption of 0 formatted with the trimmed text; a second pass leaves CustomCaption as
            // "Low".
            string strFormat = m_textFormat.Text.Trim();

            // Save the custom caption, unless one is already saved
            if (string.IsNullOrEmpty(item.CustomCaption))
                item.CustomCaption = item.Caption;


            item.Caption = aaWinCCTypeConverter.FormatValue(item.Value, strFormat);
        }

        private void RestoreCustomCaptions()
        {
            // Restore the custom item captions
            // We only fix up captions that we have custom captions for.
            foreach (aaListItemHolder holder in m_lstItems)
            {
                if (holder.Item != null)
                {
                    // Items without a stored caption keep their formatted caption; clearing
                    // CustomCaption after restoring lets the next FormatItemCaption stash the
                    // caption again.
                    if (holder.Item.CustomCaption != null && holder.Item.CustomCaption.Length > 0)
                    {
                        holder.Item.Caption = holder.Item.CustomCaption;
                        holder.Item.CustomCaption = string.Empty;
                    }
                }
            }

            m_gridItems.Refresh();
        }

        private void PopulateASBArrayItems(string strGalaxyName, string strAttributeFullName)
        {
            String strError =  string.Empty;
            try
            {
                // Get array values
                short nType, nCategory;
                bool bIsArray;
                string[] arrayRefValues;
                // Type, category and array flag are taken from the result even when the call
                // fails, so SaveData stores whatever it reported.
                bool bOK = aaListAnimation.GetASBAttributeInfo(strGalaxyName, strAttributeFullName, out arrayRefValues, out nType, out nCategory, out bIsArray, out strError);
                m_typeItems = (MxDataType)nType;
                m_categoryItems = (MxAttributeCategory)nCategory;
                m_bIsArray = bIsArray;
                // Rows are added only for a successful call on an array with at least one value,
                // with ids 0, 1, 2 and so on in element order; a successful array with no values
                // leaves the list empty and the caption box unchanged.
                if (bOK && m_bIsArray)
                {
					if (arrayRefValues != null)
					{
						if (arrayRefValues.Length > 0)
						{
							 //Add array values to items (notice that if captions are enabled, 
							 //captions will be added after calling FormatItemCaption)
							 int i = 0;
							 foreach (string objValue in arrayRefValues)
							 {
								 // Each caption starts as the value text and is replaced below
								 // when values are used as captions.
								 string strValue = (objValue != null ? objValue.ToString() : string.Empty);
								 aaListItem item = new aaListItem(strValue, objValue, i);
								 m_lstItems.Add(new aaListItemHolder(m_animationEditor, item));

								 // Fix up the captions
								 if (m_btnUseValuesAsCaptions.Checked)
								 {
									 FormatItemCaption(item);
								 }
								 i++;
							 }

							 // Can only use values if there's at least one item!
							 m_btnUseValuesAsCaptions.Enabled = true;
						}
					}
				}
				else
				{
                    // An "Unresolved Reference" message, compared case-insensitively, is shown as
                    // is; otherwise the localized not-an-array text replaces the message when the
                    // attribute is not an array or no message came back, so only a failing array
                    // keeps its own message.
                    if (!String.Equals(strError, "Unresolved Reference", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!m_bIsArray || strError == String.Empty)
                        {
                            strError = aaGraphicEditorResource.GetString("Items.NotAnArray");
                        }
                    }

					HandleInvalidList(strError);
				}

            }
            catch (Exception ex)
            {
                Logger.LogError("Exception is raised in PopulateASBArrayItems() while processing ASB reference. : " + ex.ToString());
                // An error row is shown only if the lookup had already produced a message;
                // otherwise the exception is just logged.
                if (!String.IsNullOrEmpty(strError))
                {
                    HandleInvalidList(strError);
                }
            }
        }

        /// <summary>
        /// Populates the item list from the underlying array reference.
        /// 
        /// Note: This must be called after an attempt has been made to expand
        /// any incoming expression reference string so that the array reference
        /// of the item expression can be resolved.
        /// </summary>
        private void PopulateArrayItems()
        {
            bool bIsASBReference = false;
            bool bIsTemplateReference = false;
            // Initialize item type & array flag
            ClearItems();
            // State is reset first, so an early return or a failed lookup leaves the type unknown
            // and the array flag false.
            m_typeItems = MxDataType.MxUnknown;
            m_categoryItems = MxAttributeCategory.MxCategoryUnknown;
            m_bIsArray = false;

            // The galaxy configuration are at a minimum required to
            // read the value and properties of the attribute reference
            if (m_galaxyConfiguration == null)
                return;

            // Be sure to "AllowNew" so that the item datagrid can be populated
            m_lstItems.AllowNew = true;
            try
            {
                // An invalid reference adds nothing, but the final validation below still runs for
                // it.
                if (IsValidAttributeReference())
                {
                    string strGalaxyName;
                    string strAttributeFullName;
                    string refStr = GetArrayReferenceString();
                    // An ASB reference must yield both a galaxy and an attribute name; otherwise
                    // only a warning is logged and the list stays empty.
                    bIsASBReference = ManagedASBUtils.IsASBReference(refStr, out strGalaxyName, out strAttributeFullName);
                    if (bIsASBReference)
                    {
                        if (!string.IsNullOrEmpty(strGalaxyName) && !string.IsNullOrEmpty(strAttributeFullName))
                        {
                            PopulateASBArrayItems(strGalaxyName, strAttributeFullName);
                        }
                        else
                        {
                            Logger.LogWarning(string.Format("The galaxy name or the attribute name is null or empty while processing the ASB Array reference: {0}",refStr));
                        }
                    }                    

                    // For non-ASB animations, use the standard paths for checking
                    else if (aaListAnimation.ResolveReferenceString(m_galaxyConfiguration, refStr, m_animationEditor.GalaxyBrowserInit.TagName, out strGalaxyName, out strAttributeFullName, out bIsTemplateReference) &&
                             aaListAnimation.GetReferenceTypeAndCategory(m_galaxyConfiguration, strGalaxyName, strAttributeFullName, out m_typeItems, out m_categoryItems) &&
                             IsValidTypeAndCategory()) // No type/category or an invalid type/category? Not valid, so do nothing
                    {
                        // Get array values
                        aaData dataArrayRef = aaListAnimation.GetReferenceValue(m_galaxyConfiguration, strGalaxyName, strAttributeFullName);
                        // The earlier lookup wrote m_typeItems and m_categoryItems through its out
                        // parameters, and the && chain stops at its first failure. m_bIsArray
                        // becomes true only when the array has at least one element, so an empty
                        // array reaches IsValidItemList with the flag false.
                        int nNumValues = dataArrayRef.ArraySize;
                        if (nNumValues > 0)
                        {
                            m_bIsArray = true;

                            // Add array values to items (notice that if captions are enabled, 
                            // captions will be added after calling FormatItemCaption)
                            for (int i=0; i<nNumValues; ++i)
                            {
                                object objValue = dataArrayRef.GetArrayElement(i);
                                string strValue = (objValue != null ? objValue.ToString() : string.Empty);
                                aaListItem item = new aaListItem(strValue, objValue, i);
                                m_lstItems.Add(new aaListItemHolder(m_animationEditor, item));

                                // Fix up the captions
                                if (m_btnUseValuesAsCaptions.Checked)
                                {
                                    FormatItemCaption(item);
                                }
                            }
                        }
                        if (dataArrayRef != null)
                        {
                            dataArrayRef.Dispose();
                        }
                        dataArrayRef = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Unable to populate array values for attribute {0} in animation configuration {1}", GetArrayReferenceString(), ex));
            }

            // Set back to state after allow new
            m_lstItems.AllowNew = false;

            // Handle exceptions, if any
            if (!bIsASBReference)
            {
                // ASB references report their own errors in PopulateASBArrayItems, so this check
                // covers only the galaxy path; a valid list re-enables the caption option that
                // HandleInvalidList may have disabled.
                string strError = string.Empty;
                if (!IsValidItemList(bIsTemplateReference, out strError))
                {
                    HandleInvalidList(strError);
                }
                else
                {
                    m_btnUseValuesAsCaptions.Enabled = true;
                }
            }
        }

        private bool IsValidAttributeReference()
        {
            string strError;
            aaExpression expResult = (m_animation as aaListAnimation).ItemExpression;
            // Only the result is used; the error text is discarded.
            return aaListAnimation.IsValidAttributeReference(expResult, out strError);
        }

        private string GetArrayReferenceString()
        {
            aaExpression expResult = (m_animation as aaListAnimation).ItemExpression;
            return expResult.GetArrayReference();
        }

        private bool IsValidTypeAndCategory()
        {
            string strError;
            // Both checks must pass; the first failure short-circuits, and the messages are
            // discarded.
            return
                aaListAnimation.IsValidDataType(aaAnimationDataType.Array, m_typeItems, false, out strError) &&
                aaListAnimation.IsValidDataCategory(m_categoryItems, out strError);
        }

        private bool IsValidItemList(bool IsTemplateReference, out string reason)
        {
            aaExpression expResult = (m_animation as aaListAnimation).ItemExpression;
            // Validates against the type, category and array flag that PopulateArrayItems has just
            // set.
            return aaListAnimation.IsValidItemList(expResult, aaAnimationDataType.Array, m_typeItems, m_categoryItems, m_bIsArray, IsTemplateReference, out reason);
        }
        private void HandleInvalidList(string errormsg)
        {
            // Checked and disabled locks the caption column through CheckedChanged and blocks the
            // Leave reformatting; if this changes Checked outside loading, CheckedChanged also
            // reformats the old rows before they are cleared.
            m_btnUseValuesAsCaptions.Checked = true;
            m_btnUseValuesAsCaptions.Enabled = false;

                    ClearItems();

            // An empty message leaves the grid empty; any other message becomes the single row's
            // caption and value, with id 0.
            if (errormsg == string.Empty) // not defined/not an array
                        return;

            m_lstItems.AllowNew = true;
            m_lstItems.Add(new aaListItemHolder(m_animationEditor, new aaListItem(errormsg, errormsg , 0)));
                    m_lstItems.AllowNew = false;
        }

        /// <summary>
        /// Clear the item holders
        /// </summary>
        private void ClearItems()
        {
            // Note: AllowRemove must be toggled because items cannot be removed when this is false
            m_lstItems.AllowRemove = true;
            m_lstItems.Clear();
            m_lstItems.AllowRemove = false;
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArrayListControl));
            this.m_lblItems = new System.Windows.Forms.Label();
            this.m_btnUseValuesAsCaptions = new System.Windows.Forms.CheckBox();
            this.m_comboSort = new System.Windows.Forms.ComboBox();
            this.m_lblSort = new System.Windows.Forms.Label();
            this.m_lblArrayRef = new System.Windows.Forms.Label();
            this.m_editExprArray = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_textFormat = new System.Windows.Forms.TextBox();
            this.m_lblFormat = new System.Windows.Forms.Label();
            this.m_gridItems = new ElleLix.Visualization.GraphicEditor.UIComponents.aaDataGridBaseControl();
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
            // m_comboSort
            // 
            resources.ApplyResources(this.m_comboSort, "m_comboSort");
            this.m_comboSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboSort.FormattingEnabled = true;
            this.m_comboSort.Name = "m_comboSort";
            // 
            // m_lblSort
            // 
            resources.ApplyResources(this.m_lblSort, "m_lblSort");
            this.m_lblSort.Name = "m_lblSort";
            // 
            // m_lblArrayRef
            // 
            resources.ApplyResources(this.m_lblArrayRef, "m_lblArrayRef");
            this.m_lblArrayRef.Name = "m_lblArrayRef";
            // 
            // m_editExprArray
            // 
            resources.ApplyResources(this.m_editExprArray, "m_editExprArray");
            this.m_editExprArray.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_editExprArray.Expression = "";
            this.m_editExprArray.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference;
            this.m_editExprArray.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_editExprArray.Name = "m_editExprArray";
            this.m_editExprArray.ExpressionValidate += new System.EventHandler(this.m_editExprArray_ExpressionValidate);
            // 
            // m_textFormat
            // 
            resources.ApplyResources(this.m_textFormat, "m_textFormat");
            this.m_textFormat.Name = "m_textFormat";
            this.m_textFormat.Leave += new System.EventHandler(this.m_textFormat_Leave);
            // 
            // m_lblFormat
            // 
            resources.ApplyResources(this.m_lblFormat, "m_lblFormat");
            this.m_lblFormat.Name = "m_lblFormat";
            // 
            // m_gridItems
            // 
            resources.ApplyResources(this.m_gridItems, "m_gridItems");
            this.m_gridItems.Name = "m_gridItems";
            // 
            // ArrayListControl
            // 
            this.Controls.Add(this.m_gridItems);
            this.Controls.Add(this.m_textFormat);
            this.Controls.Add(this.m_lblFormat);
            this.Controls.Add(this.m_lblArrayRef);
            this.Controls.Add(this.m_editExprArray);
            this.Controls.Add(this.m_lblSort);
            this.Controls.Add(this.m_comboSort);
            this.Controls.Add(this.m_btnUseValuesAsCaptions);
            this.Controls.Add(this.m_lblItems);
            resources.ApplyResources(this, "$this");
            this.Name = "ArrayListControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

	}
}
