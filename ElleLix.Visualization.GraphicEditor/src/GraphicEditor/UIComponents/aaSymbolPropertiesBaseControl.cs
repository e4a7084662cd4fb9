/*
 * Lists the graphic attributes of a graphic element in a list view on the left and edits the
 * selected one on the right, in one of two layouts chosen by SymbolProperties. In
 * CustomProperties, attributes can be added, renamed, typed, locked, overridden, deleted and
 * compiled; in WizardOptions, items carry PropertyDescriptor tags and most editing controls are
 * hidden. An Initialize overload must run first: it stores the element, compiler and browser
 * setup, loads preferences from the element's shared ambient data and builds the controls. Only
 * then should GraphicAttributeMgr be set, which fills the list and compiles each attribute.
 * Selecting an item loads its values into the editors while m_suspendEvents is set; edits flow
 * back through SaveCurrentItem or the change handlers, and a change to an attribute that isn't
 * local goes through CreateOverriddenGraphicAttribute.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ElleLix.Visualization.CommonControls;
using ElleLix.CommonUI;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.IDE;
using ElleLix.IDE.Extensibility;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{    
    /// <summary>
    /// This control gets placed on aaGraphicAttributeDialog and corresponds 
    /// to either aaSymbolPropertiesPage or aaSymbolWizardOptionsPage.
    /// </summary>
    public class aaSymbolPropertiesBaseControl : UserControl
    {        
        #region Private variables

        /// <summary>
        /// Win32 import that reads a window's style word; IsVerticalScrollBarVisible and
        /// IsHorizontalScrollBarVisible call it with GWL_STYLE and test single bits of the result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private extern static int GetWindowLong(IntPtr hwnd, int nIndex);
        /// <summary>
        /// Style bits tested against the value GetWindowLong returns; a set bit means the list view
        /// currently shows that scroll bar.
        /// </summary>
        private const int WS_HSCROLL = 0x00100000;
        private const int WS_VSCROLL = 0x00200000;
        /// <summary>
        /// Index passed to GetWindowLong so it returns the window style word rather than another
        /// window value.
        /// </summary>
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Window message that WndProc watches for so the theme colors can be read again and
        /// reapplied.
        /// </summary>
        private const int WM_THEMECHANGED = 0x031A;

        private enum aaLargeIconList
        {
            Reference,
            ReferenceWithError,
            Expression,
            ExpressionWithError,
            Constant,
            ConstantWithError
        }
        #endregion

        #region Public variables
        /// <summary>
        /// The list that drives the editor. In CustomProperties each item's Tag is an
        /// aaGraphicAttribute and SubItems[1] shows its value; in WizardOptions the Tag is a
        /// PropertyDescriptor, SubItems[1] the option value and SubItems[2] its description. Item
        /// indexes are what m_currentSelectedItem and m_newItemIndex hold, so any re-sort changes
        /// which attribute an index points to.
        /// </summary>
        protected aaGraphicAttributeListView m_listviewAttributes;
        /// <summary>
        /// Handed to the attribute manager in the GraphicAttributeMgr setter before it compiles, so
        /// it must be set by Initialize before that property is assigned.
        /// </summary>
        protected aaExpressionClientScriptCompiler m_compiler;
        protected aaGraphicElement m_graphicElement;
        /// <summary>
        /// The manager whose attributes the list shows; it is null until GraphicAttributeMgr is
        /// set, and Dispose disposes it, so the control owns whatever manager it was last given.
        /// </summary>
        protected aaGraphicAttributeManager m_graphicAttributeMgr;
        protected aaGalaxyBrowserInitialization m_galaxyBrowserInit;
        /// <summary>
        /// Index of an item just added by the Add button while its name is still being typed, or
        /// -1. AfterLabelEdit uses it to remove that item again when the edit is canceled and
        /// resets it to -1 at the end.
        /// </summary>
        protected int m_newItemIndex;
        /// <summary>
        /// Index in the list of the item whose values the editors show, or -1 when none. Handlers
        /// read the attribute through GetGraphicAttribute, which returns null for -1 or any index
        /// past the end.
        /// </summary>
        protected int m_currentSelectedItem;
        /// <summary>
        /// Set at the end of InitializeControls; the data type combo, lock button, visibility
        /// handlers and OnResize do nothing before it is true, which keeps designer-time and setup
        /// events from touching attributes.
        /// </summary>
        protected bool m_initialized;
        /// <summary>
        /// None allows adding, deleting and renaming; ValueOnly also disables the lock button and
        /// visibility radios; any mode other than None shows the Restore button.
        /// </summary>
        protected aaGraphicAttributeDialogOverrideMode m_overrideMode;
        /// <summary>
        /// Raised while code pushes an attribute's values into the editor controls, so that their
        /// change handlers return at once instead of writing the same values back or creating
        /// overrides.
        /// </summary>
        protected bool m_suspendEvents;
        /// <summary>
        /// Set when AfterLabelEdit removed a new item whose naming was canceled; the next Delete
        /// click only clears it, so that click doesn't also delete the item selected in its place.
        /// </summary>
        protected bool m_newItemAutoDeleted;
        protected bool m_readOnly;
        /// <summary>
        /// Font of list items that are not overridden; taken from the list view font in
        /// InitializeControls.
        /// </summary>
        protected Font m_nonOverriddenFont;
        /// <summary>
        /// Bold form of the list font, built in InitializeControls; items whose attribute is
        /// overridden are drawn with it.
        /// </summary>
        protected Font m_overriddenFont;
        private aaFlatButton m_buttonCollapse;
        private String m_attributeCountFormatString;
        /// <summary>
        /// One-shot timer, created only in CustomProperties mode, that re-sorts the list shortly
        /// after a rename; AfterLabelEdit starts it and the tick handler stops it first.
        /// </summary>
        private Timer m_itemSortTimer;
        /// <summary>
        /// Preferences object kept in the element's shared ambient data under the key given to
        /// Initialize. SavePreferences writes into this same object, so the stored copy changes
        /// without another SetData call.
        /// </summary>
        private aaSymbolPropertiesPreferences m_preferences;
        private SymbolProperties m_symbolProperties;
        /// <summary>
        /// Checked by the combo handler in WizardOptions mode; while it is true, combo changes are
        /// not passed on to UpdateWizardOptionValue.
        /// </summary>
        protected bool m_updatingDataSource;
        /// <summary>
        /// True while the right-hand table holds the history summary editor in row 1 instead of the
        /// expression label, static text button and expression editor; DisplayTypeEditorControl
        /// swaps the rows only when this state has to change.
        /// </summary>
        private bool m_isHistorySummary;
        /// <summary>
        /// Created the first time a HistorySummary type is shown and reused after that; until then
        /// it is null, which is why UpdateEnabledStatus tests it before use.
        /// </summary>
        private aaHistorySummaryEditControl historySummaryEditControl;
        /// <summary>
        /// Small images for list items; GetImageIndex gives the index, and UpdateLargeIcon uses the
        /// same index in m_imageListLarge, so both lists must keep the same order.
        /// </summary>
        protected ImageList m_imageList;
        protected ImageList m_imageListLarge;
        protected Image m_imageLockedEnabled;
        protected Image m_imageLockedDisabled;
        protected Image m_imageUnlockedEnabled;
        protected Image m_imageUnlockedDisabled;
        protected Image m_imageLockedInParentDisabled;
        /// <summary>
        /// Combo data source pairing each CustomPropertyTypes value with its display name; built
        /// only in CustomProperties mode, so it stays null in WizardOptions and DataTypeToString
        /// then returns an empty string.
        /// </summary>
        protected ArrayList m_graphicAttributeValueDataTypes;
        protected IGraphicEditorSite m_GraphicEditorSite;
        #endregion

        #region Components
        private System.ComponentModel.IContainer components;
        protected ColumnHeader nameColumn;
        protected aaFlatButton m_buttonAdd;
        protected aaFlatButton m_buttonDelete;
        protected ToolTip m_toolTip;
        protected aaCustomBorderPanel m_rightTitlePanel;
        protected aaCustomBorderPanel m_leftTitlePanel;
        protected Label m_rightPropName;
        protected Label m_labelVisibilityTitle;
        /// <summary>
        /// In CustomProperties its SelectedValue is a CustomPropertyTypes value from
        /// m_graphicAttributeValueDataTypes; in WizardOptions it lists option values and its Tag
        /// holds the PropertyDescriptor they were loaded for.
        /// </summary>
        protected ComboBox m_comboValueDataType;
        protected aaFlatButton m_buttonRestore;
        private aaGenericExpressionEdit m_expressionControl;
        /// <summary>
        /// Splitter between left panel(List) and right panel(Editor)  
        /// </summary>
        private SplitContainer m_splitPrimaryContainer;
        protected Label m_rightElementName;
        internal PictureBox m_propertyIcon;
        private Panel m_leftTopPanel;
        private aaCustomBorderPanel m_leftSideRightBorder;
        private aaCustomBorderPanel m_leftSideBottomBorder;
        /// <summary>
        /// Description editor for wizard options tab
        /// </summary>
        private TextBox m_labelDescription;
        private SplitContainer m_splitLeftSide;
        private Panel m_rightTopPanel;
        private aaCustomBorderPanel m_leftSideMiddleTopBorder;
        private aaCustomBorderPanel m_leftSideMiddleBottomBorder;
        private Panel m_leftBottomPanel;
        private Label m_labelStatus;
        private Label m_labelStatusTitle;
        private aaCustomBorderPanel m_rightSideLeftBorder;        
        private aaCustomBorderPanel m_rightSideBottomBorder;
        private RadioButton m_radioPrivateVisibility;        
        private Label m_labelDataTypeReferenceText;        
        private RadioButton m_radioPublicVisibility;        
        protected Label m_labelDescriptionTitle;        
        private ColumnHeader valueColumn;
        protected Label m_labelCustomPropertiesTitle;
        protected Label m_labelDataType;
        protected Label m_labelExpression;
        protected Label m_noPropertiesConfiguredText;
        /// <summary>
        /// Its IsStaticText state chooses between plain String entry and Script expressions for
        /// String, Time and ElapsedTime attributes.
        /// </summary>
        private aaGenericStaticTextButton m_buttonStaticText;
        protected aaFlatButton m_buttonLocked;
        private TableLayoutPanel m_tablelayoutRightPanel;
        private aaFlatButton m_buttonShowNext;
        private aaFlatButton m_buttonShowPrevious;
        private Panel panel1;
        /// <summary>
        /// Shows the 1-based position of the selected item and the item count, formatted with
        /// m_attributeCountFormatString.
        /// </summary>
        internal Label m_countLabel;
        private aaFlatButton m_buttonClear;
        private aaFlatButton m_buttonValidate;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public aaSymbolPropertiesBaseControl()
        {
            // Only builds the child controls; one of the Initialize overloads must run before the
            // control is used, because most handlers depend on the fields it sets.
            InitializeComponent();
        }
        #endregion
        
        #region Properties
        /// <summary>
        /// OverrideMode
        /// </summary>
        public aaGraphicAttributeDialogOverrideMode OverrideMode
        {
            get
            {
                return m_overrideMode;
            }
            set
            {
                // Only stored here; buttons reflect the new mode on the next UpdateEnabledStatus
                // call.
                m_overrideMode = value;
            }
        }
        /// <summary>
        /// ReadOnly
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }
            set
            {
                // Only stored here; the enabled state of the editors changes on the next
                // UpdateEnabledStatus call.
                m_readOnly = value;
                // Turning read-only on calls UpdateEnabledStatus(null), which disables every
                // editor and also clears their contents; turning it off re-enables nothing until
                // the next selection refreshes the state.
                if (m_readOnly)
                {
                    UpdateEnabledStatus(null);
                }
            }
        }

        /// <summary>
        /// GraphicAttributeMgr
        /// </summary>
        public aaGraphicAttributeManager GraphicAttributeMgr
        {
            get
            {
                return m_graphicAttributeMgr;
            }
            set
            {
                // A null value is ignored and the previous manager, if any, stays in place.
                if (value != null)
                {
                    m_graphicAttributeMgr = value;
                    // The compiler is given to the manager before Compile so the manager compiles
                    // with the compiler from Initialize.
                    m_graphicAttributeMgr.Compiler = m_compiler;
                    m_graphicAttributeMgr.Compile(null);

                    // The array returned here is disposed once the items are built; the list items
                    // keep their own references to the attributes.
                    aaGraphicAttributeArray attributes = m_graphicAttributeMgr.GetAllAttributes();

                    foreach (aaGraphicAttribute attr in attributes)
                    {
                        if (attr != null)
                        {
                            // Items are appended without clearing the list, so assigning the
                            // property twice lists the attributes twice; UpdateCustomProperty
                            // clears the items first for that reason.
                            AddAttribute(attr);
                        }
                    }
                    attributes.Dispose();
                    attributes = null;

                    // Clear the status display
                    UpdateStatusText(null);

                    // Compiles each listed attribute again and sets each item's icon, so items
                    // with errors show their error icons from the start.
                    RecompileAll();
                    // Shows or hides the editor, navigation and count controls according to
                    // whether the list now has items.
                    UpdateControlsVisibility();
                    UpdateListColumns();
                }
            }
        }
        /// <summary>
        /// Visibility
        /// </summary>
        public aaGraphicAttributeVisibility Visibility
        {
            get
            {
                // Public is returned when its radio is checked and also when neither radio is
                // checked, so Private is returned only when its own radio is checked.
                if (m_radioPublicVisibility.Checked)
                {
                    return aaGraphicAttributeVisibility.Public;
                }
                else if (m_radioPrivateVisibility.Checked)
                {
                    return aaGraphicAttributeVisibility.Private;
                }
                else
                {
                    return aaGraphicAttributeVisibility.Public;
                }
            }
            set
            {
                // Any visibility other than Public or Private also checks Public. Checking a radio
                // raises its CheckedChanged handler, which writes to the selected attribute unless
                // m_suspendEvents is set.
                switch (value)
                {
                    case aaGraphicAttributeVisibility.Public:
                        m_radioPublicVisibility.Checked = true;
                        break;
                    case aaGraphicAttributeVisibility.Private:
                        m_radioPrivateVisibility.Checked = true;
                        break;
                    default:
                        m_radioPublicVisibility.Checked = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Indicates whether the left pane is collapsed or noy
        /// </summary>
        public bool LeftPaneCollapsed
        {
            get
            {
                // Maps directly to the first panel of the primary split container; SavePreferences
                // stores it and LoadPropertiesPreferences restores it.
                return m_splitPrimaryContainer.Panel1Collapsed;
            }
            set
            {
                m_splitPrimaryContainer.Panel1Collapsed = value;
            }
        }
        #endregion

        #region Public methods
        #region Initialize methods
        /// <summary>
        /// Public initialization function.
        /// </summary>
        public void Initialize(Font font,
                                aaGraphicElement element,
                                aaExpressionClientScriptCompiler compiler,
                                aaGalaxyBrowserInitialization galaxyBrowserInit,
                                IGraphicEditorSite graphicEditorSite,
                                aaFlatButton buttonCollapse,
                                SymbolProperties symbolProperties,
                                aaSharedAmbientData.aaSharedDataKey sharedAmbientKey)
        {
            // Fields are assigned before InitializePreferences, which needs m_graphicElement and
            // its shared ambient data, and before ConstructorCommon, whose InitializeControls
            // reads all of them.
            Font = font;
            m_graphicElement = element;
            m_compiler = compiler;
            m_galaxyBrowserInit = galaxyBrowserInit;
            m_GraphicEditorSite = graphicEditorSite;
            m_buttonCollapse = buttonCollapse;
            m_symbolProperties = symbolProperties;
            InitializePreferences(sharedAmbientKey);
            ConstructorCommon();
        }

        /// <summary>
        /// Public initialization function for canvas host object contained within another
        /// dialog since the canvas host object does not need compiler, galaxyBrowserInit
        /// and the compiler objects.
        /// </summary>
        public void Initialize(Font font,
                                   aaGraphicElement element,
                                   aaGalaxyBrowserInitialization galaxyBrowserInit,
                                   aaExpressionClientScriptCompiler compiler,
                                   aaFlatButton buttonCollapse,
                                   SymbolProperties symbolProperties,
                                   aaSharedAmbientData.aaSharedDataKey sharedAmbientKey)
        {
            // This overload leaves m_GraphicEditorSite as it was; otherwise it follows the same
            // order as the other overload, assigning fields before preferences and control setup.
            Font = font;
            m_graphicElement = element;
            m_compiler = compiler;
            m_buttonCollapse = buttonCollapse;
            m_galaxyBrowserInit = galaxyBrowserInit;
            m_symbolProperties = symbolProperties;

            InitializePreferences(sharedAmbientKey);
            ConstructorCommon();

            // Wizard options keep the order in which items are added, and header clicks can't
            // re-sort them.
            if (symbolProperties == SymbolProperties.WizardOptions)
            {
                m_listviewAttributes.Sorting = SortOrder.None;
                m_listviewAttributes.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            }
        }

        /// <summary>
        /// Common initialize code for both the initialize methods
        /// </summary>
        private void ConstructorCommon()
        {
            // Builds the mode-dependent controls first; the fixed pixel sizes and button positions
            // below then replace the designer values.
            InitializeControls();

            // Set panes to the appropriate minimum sizes
            m_splitPrimaryContainer.Panel1MinSize = 294;
            m_splitPrimaryContainer.Panel2MinSize = 544;

            m_buttonAdd.Left = 210;
            m_buttonDelete.Left = 250;
            m_buttonRestore.Left = 250;
        }

        /// <summary>
        /// Initializes the list and editor controls
        /// </summary>
        protected virtual void InitializeControls()
        {
            // Initialize the aaGraphicAttributeManager with null value.
            m_graphicAttributeMgr = null;
     
            // Setup custom properties controls
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                // Setup a timer for sorting after rename.
                m_itemSortTimer = new Timer();
                // The timer starts disabled and is only started by AfterLabelEdit after a rename;
                // each tick sorts once and selects the renamed item again.
                m_itemSortTimer.Enabled = false;
                m_itemSortTimer.Interval = 50;
                m_itemSortTimer.Tick += new EventHandler(m_itemSortTimer_Tick);

                // Add, Delete and Restore get images and push-button behavior; Restore stays
                // hidden until UpdateEnabledStatus finds an overridden attribute or an override
                // mode.
                m_buttonAdd.Image = aaGraphicEditorResource.GetLocaleIndependentImage("addblack_16x16.png");
                m_buttonAdd.PushButton = true;
                m_buttonDelete.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationListControlDeleteButtonBlack_16x16.png");
                m_buttonDelete.PushButton = true;
                m_buttonRestore.Image = aaGraphicEditorResource.GetLocaleIndependentImage("restore_14x14.png");
                m_buttonRestore.PushButton = true;
                m_buttonRestore.Visible = false;
            }
            else if (m_symbolProperties == SymbolProperties.WizardOptions)
            {
                // In WizardOptions the expression row is taken out of the table and the
                // description title and box move into row 1, so the value row sits directly above
                // the description.
                m_tablelayoutRightPanel.Controls.Remove(m_labelExpression);
                m_tablelayoutRightPanel.Controls.Remove(m_buttonStaticText);
                m_tablelayoutRightPanel.Controls.Remove(m_expressionControl);
                m_tablelayoutRightPanel.Controls.Add(m_labelDescriptionTitle, 1, 1);
                m_tablelayoutRightPanel.Controls.Add(m_labelDescription, 3, 1);

                // Titles switch to the symbol property wording, and the data type label becomes
                // the value label because the combo holds option values in this mode.
                m_labelCustomPropertiesTitle.Text = aaGraphicEditorResource.GetString("SymbolProperties.Title");
                valueColumn.Text = aaGraphicEditorResource.GetString("SymbolProperties.Value.WithoutAmpersand");
                m_labelDataType.Text = aaGraphicEditorResource.GetString("SymbolProperties.Value");

                // Rows 2, 3 and 4 switch to AutoSize so they size to their content rather than
                // keep their designer sizes; UpdateWizardOptionsControls hides the visibility
                // controls that sit in rows 3 and 4.
                for (int index = 2; index < 5; index++)
                {
                    m_tablelayoutRightPanel.RowStyles[index].SizeType = SizeType.AutoSize;
                }
            }

            // Both start at -1, meaning no item is being added and none is selected.
            m_newItemIndex = -1;
            m_currentSelectedItem = -1;

            // Setup images
            m_imageList = aaGraphicEditorResource.GetLocaleIndependentImageList(16, 16, "GraphicAttributeDialog_Types_128x16.png");
            // Small images come from one strip cut into 16x16 tiles; item ImageIndex values from
            // GetImageIndex select from it.
            m_listviewAttributes.SmallImageList = m_imageList;

            // Setup the large icony image
            m_imageListLarge = aaGraphicEditorResource.GetLocaleIndependentImageList(48, 48, "GraphicAttributeDialog_LargeTypes_128x48.png");

            // Initialize the m_expressionControl control 
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                // The expression editor is wired to the shared tooltip and to the static text
                // button that toggles its input mode.
                m_expressionControl.Initialize(m_toolTip, m_buttonStaticText);    
            }
            
            // Setup galaxy browser if rendering custom properties
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                // The browser display type depends on whether the element is an
                // aaSymbolDisplayContainerBase or another symbol element.
                m_galaxyBrowserInit.ElementBrowserDisplayType = (m_graphicElement is aaSymbolDisplayContainerBase)
                                                                 ? aaElementBrowserDisplayType.ActiveXGroup
                                                                 : aaElementBrowserDisplayType.Symbol;
                m_expressionControl.InitializeGalaxyBrowser(m_galaxyBrowserInit);
                m_expressionControl.ExpressionEditType = aaExpressionEditType.Expression;
                // The expression editor is pointed at this element, and its browse and
                // text-conversion callbacks are routed to the virtual m_expressionControl_*
                // methods so that subclasses can change them.
                m_expressionControl.SuppressExpressionChanges = true;
                m_expressionControl.GraphicElement = m_graphicElement;
                // Browse presses go to m_expressionControl_OnBrowseButtonPressed, which lets the
                // browser see the dialog's current attributes.
                m_expressionControl.OnBrowseButtonPressed = new OnBrowseButtonPressedDelegate(m_expressionControl_OnBrowseButtonPressed);
                m_expressionControl.GetDisplayText = m_expressionControl_GetDisplayText;
                m_expressionControl.GetExpressionText = m_expressionControl_GetExpressionText;
                // ... and the quick expression's data provider
                m_expressionControl.InitializeQuickExpression(m_GraphicEditorSite);
            }

            // The reference text label is hidden in both modes.
            m_labelDataTypeReferenceText.Visible = false;
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                // Setup the types list in the combo box.
                m_graphicAttributeValueDataTypes = new ArrayList();
                // The order of these entries is the order shown in the combo. Other code casts
                // between CustomPropertyTypes and aaDataType and compares them as integers, so
                // matching entries are expected to share numeric values; HistorySummary takes its
                // name from a resource string instead.
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.Boolean, aaDataTypeHelper.DataTypeToString(aaDataType.Boolean)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.Double, aaDataTypeHelper.DataTypeToString(aaDataType.Double)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.ElapsedTime, aaDataTypeHelper.DataTypeToString(aaDataType.ElapsedTime)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.Float, aaDataTypeHelper.DataTypeToString(aaDataType.Float)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.Integer, aaDataTypeHelper.DataTypeToString(aaDataType.Integer)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.String, aaDataTypeHelper.DataTypeToString(aaDataType.String)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.Time, aaDataTypeHelper.DataTypeToString(aaDataType.Time)));
                m_graphicAttributeValueDataTypes.Add(new aaGraphicAttributeValueDataTypeMap(CustomPropertyTypes.HistorySummary, aaGraphicEditorResource.GetString("CustomPropertyTypes_HistorySymmary")));
                
                // Set the data source of the combo box
                m_comboValueDataType.DataSource = m_graphicAttributeValueDataTypes;
                // With Type as ValueMember, SelectedValue returns the CustomPropertyTypes value of
                // the chosen entry, which the handlers cast directly.
                m_comboValueDataType.DisplayMember = "Name";
                m_comboValueDataType.ValueMember = "Type";
            }

            // Set the border color for the title panels to a gradient color
            m_leftTitlePanel.BackgroundStyle = aaBackgroundStyle.VerticalGradient;
            // Both title panels draw a vertical gradient; UpdateThemeColors supplies its start and
            // end colors.
            m_rightTitlePanel.BackgroundStyle = aaBackgroundStyle.VerticalGradient;

            // Initially should be disabled since nothing is selected.
            UpdateEnabledStatus(null);

            // Setup the buttons
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                m_buttonAdd.BackColor = Color.Transparent;
                m_buttonDelete.BackColor = Color.Transparent;
                m_buttonRestore.BackColor = Color.Transparent;
            }
            // Determine overriden font
            m_nonOverriddenFont = m_listviewAttributes.Font;
            // Bold is added to the list font's existing style, so an italic list font would give
            // bold italic for overridden items.
            FontStyle fontStyleOverridden = m_nonOverriddenFont.Style | FontStyle.Bold;
            m_overriddenFont = new Font(m_nonOverriddenFont.Name, m_nonOverriddenFont.Size, fontStyleOverridden);

            // This needs to be set AFTER setting the GraphicAttributeMgr property and AFTER the galaxy browser has been initialized
            UpdateElementNameTitleArea();

            // Setup properties specific to custom properties section
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                m_expressionControl.Compile += CompileCurrentGraphicAttribute;
                m_imageLockedEnabled = aaGraphicEditorResource.GetLocaleIndependentImage("mxlocked.png");
                m_imageLockedDisabled = aaGraphicEditorResource.GetLocaleIndependentImage("mxlocked_dis.png");
                m_imageUnlockedEnabled = aaGraphicEditorResource.GetLocaleIndependentImage("mxunlocked.png");
                m_imageUnlockedDisabled = aaGraphicEditorResource.GetLocaleIndependentImage("mxunlocked_dis.png");
                m_imageLockedInParentDisabled = aaGraphicEditorResource.GetLocaleIndependentImage("mxlockedinparent_dis.png");
            }

            // Column widths are first sized here and again whenever the control or a splitter is
            // resized.
            UpdateListColumns();

            // From here on the combo, lock and visibility handlers act on attributes; the buttons
            // and handlers below are wired after this point.
            m_initialized = true;
            // Navigation buttons always show only their images; Clear and Validate are set up this
            // way only in CustomProperties mode.
            m_buttonShowNext.ImageOnly = true;
            m_buttonShowPrevious.ImageOnly = true;
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                m_buttonClear.ImageOnly = true;
                m_buttonClear.PushButton = true;
                m_buttonValidate.ImageOnly = true;
                m_buttonValidate.PushButton = true;
            }
            // None of the four title buttons shows the hover look when it receives focus.
            m_buttonShowNext.HoverOverOnFocus = false;
            m_buttonShowPrevious.HoverOverOnFocus = false;
            m_buttonClear.HoverOverOnFocus = false;
            m_buttonValidate.HoverOverOnFocus = false;
            // Format string later filled with the 1-based selected index and the item count by
            // UpdateCurrentSelectedItemString.
            m_attributeCountFormatString = aaGraphicEditorResource.GetString("GraphicAttributes.AttributeCountFormatString");
            m_countLabel.Text = String.Empty;
            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                m_buttonClear.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Clear_16x16.png");
                m_buttonValidate.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Validate_16x16.png");
            }
            m_buttonShowPrevious.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Previous20.png");
            m_buttonShowNext.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Next20.png");

            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                // Clear and Validate act only on custom properties, so their Click handlers are
                // attached only in that mode; Previous and Next work in both modes.
                m_buttonClear.Click += m_buttonClear_Click;
                m_buttonValidate.Click += new System.EventHandler(this.m_buttonValidate_Click);
            }
            m_buttonShowNext.Click += new System.EventHandler(this.m_showNextButton_Click);
            m_buttonShowPrevious.Click += new System.EventHandler(this.m_showPreviousButton_Click);


            if (m_symbolProperties == SymbolProperties.CustomProperties)
            {
                // Applies the saved sort order, or name ascending, to custom property lists.
                SortListViewAttributes();
            }

            // Colors are applied once at setup; WndProc and OnSystemColorsChanged apply them again
            // when the theme changes.
            UpdateThemeColors();
            UpdateControlsVisibility();
        }

        /// <summary>
        /// Sorts the list view based on the previously selected sort order
        /// </summary>
        private void SortListViewAttributes()
        {
            // Sorting depends on an element with shared ambient data; without one the list keeps
            // its designer sort setting.
            if ((m_graphicElement != null) && (m_graphicElement.SharedAmbientData != null))
            {
                if ((m_preferences != null) && (m_preferences.SortOrder != SortOrder.None))
                {
                    // A saved sort order other than None is reused; otherwise the list is sorted
                    // by column 0 ascending.
                    m_listviewAttributes.Sort(m_preferences.SortColumn, m_preferences.SortOrder);
                }
                else
                {
                    m_listviewAttributes.Sort(0, SortOrder.Ascending);
                }
            }
        }

        /// <summary>
        /// This function is called to create the preferences.
        /// </summary>
        internal void InitializePreferences(aaSharedAmbientData.aaSharedDataKey key)
        {
            // Any exception while reading or storing preferences, for example with no element or
            // no shared ambient data, is logged and leaves m_preferences as it was; callers test
            // it for null.
            try
            {
                // Reuses the preferences another instance stored under the same key, so splitter,
                // column and sort settings carry across instances that share the data.
                m_preferences = m_graphicElement.SharedAmbientData.GetData(key) as aaSymbolPropertiesPreferences;
                if (m_preferences == null)
                {
                    m_preferences = new aaSymbolPropertiesPreferences();
                }
                if (m_preferences != null)
                {
                    // The object is stored even when it was just created, so SavePreferences can
                    // later change it in place.
                    m_graphicElement.SharedAmbientData.SetData(key, m_preferences);
                }
            }
            catch (Exception e)
            {
                string str = String.Format("Error: Properties dialog session variable settings failed for the following reason: '{0}'", e.ToString());
                Logger.LogError(str);
            }
        }
        #endregion

        /// <summary>
        /// Updates the UI to reflect the current graphic attribute.
        /// </summary>
        public void UpdateCustomProperty(aaGraphicAttributeManager graphicAttributeMgr)
        {
            // Reloads the list from another manager and shows its first item; nothing happens if
            // either the manager or the list view is null.
            if ((graphicAttributeMgr != null) && (m_listviewAttributes != null))
            {
                // Items are cleared before the setter adds the new manager's attributes, since the
                // setter only appends.
                m_listviewAttributes.Items.Clear();
                GraphicAttributeMgr = graphicAttributeMgr;
                if (m_listviewAttributes.Items.Count > 0)
                {
                    // Only the first item is loaded into the editors; m_currentSelectedItem is
                    // left as it was.
                    aaGraphicAttribute attr = m_listviewAttributes.Items[0].Tag as aaGraphicAttribute;
                    if (attr != null)
                    {
                        UpdateLargeIcon(attr);


                        // Raised so that setting the combo, radios and description below does not
                        // call their handlers, which would otherwise change the attribute or
                        // create overrides.
                        m_suspendEvents = true;

                        // History summary attributes map to the HistorySummary combo entry; any
                        // other attribute selects the entry whose value equals its data type cast
                        // through int.
                        m_comboValueDataType.SelectedValue = (CustomPropertyTypes)((attr is aaHistorySummaryGraphicAttribute) ? ((int)CustomPropertyTypes.HistorySummary) : ((int)attr.DataType));
                        // This control must be toggled BEFORE loading the data
                        DisplayTypeEditorControl((CustomPropertyTypes)m_comboValueDataType.SelectedValue);
                        if ((CustomPropertyTypes)m_comboValueDataType.SelectedValue != CustomPropertyTypes.HistorySummary)
                        {
                            // The expression editor is filled only for non-history types, because
                            // the history summary editor loads its own data in
                            // DisplayTypeEditorControl.
                            m_expressionControl.LoadData(attr.Expression);
                            m_expressionControl.UpdateErrorStatus();
                        }

                        Visibility = attr.Visibility;
                        m_labelDescription.Text = attr.Description;

                        // The title shows only the last token of a hierarchical name.
                        m_rightPropName.Text = aaGraphicAttribute.GetLastHierarchicalNameToken(attr.Name);

                        // Change events are enabled again once every editor holds the attribute's
                        // values.
                        m_suspendEvents = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads the Session Settings from the aaSymbolPropertiesPreferences.
        /// </summary>
        protected void LoadPropertiesPreferences()
        {
            // Without a preferences object nothing is restored.
            if (m_preferences != null)
            {
                // The collapsed state of the left pane is restored whatever dialog preferences
                // exist.
                LeftPaneCollapsed = m_preferences.LeftPaneCollapsed;
                // This call checks whether the Dialog Preferences exists and if it does then only coorelate.
                aaSymbolPropertiesDialogPreferences dialogPreferences = m_graphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.GraphicAttributeDialogPreferences) as aaSymbolPropertiesDialogPreferences;

                // Splitter positions and column widths are restored only when dialog preferences
                // exist with a positive width and list this page's Name, so their saved values
                // belong to this page.
                if (dialogPreferences != null && dialogPreferences.DlgWidth > 0 && dialogPreferences.ContainsPage(Name))
                {
                    m_splitLeftSide.SplitterDistance = m_preferences.SplitDistance;
                    m_splitPrimaryContainer.SplitterDistance = m_preferences.PrimarySplitDistance;
                    m_listviewAttributes.Columns[0].Width = m_preferences.Column1Width;
                    m_listviewAttributes.Columns[1].Width = m_preferences.Column2Width;

                    // Restore the sorting settings if Symbol Properties dialog is open
                    if (m_symbolProperties == SymbolProperties.CustomProperties)
                    {
                        // The saved sort column and order are applied to the list and then used to
                        // sort it; wizard option lists keep their order.
                        m_listviewAttributes.CurrentSortOrder = m_preferences.SortOrder;
                        m_listviewAttributes.CurrentSortColumn = m_preferences.SortColumn;
                        m_listviewAttributes.Sort(m_listviewAttributes.CurrentSortColumn, m_listviewAttributes.CurrentSortOrder);
                    }
                }
            }
        }
        
        /// <summary>
        /// Stores session variables in ambient data.
        /// </summary>
        public void SavePreferences()
        {
            // Exceptions while reading the layout are logged and do not reach the caller.
            try
            {
                // Without an element or its shared ambient data there is nowhere the preferences
                // are kept, so nothing is saved.
                if (m_graphicElement == null) return;
                if (m_graphicElement.SharedAmbientData == null) return;

                if (m_preferences != null)
                {
                    // Values are written into the object InitializePreferences stored in the
                    // shared ambient data, so the next LoadPropertiesPreferences or
                    // InitializePreferences with the same key sees them.
                    m_preferences.SplitDistance = m_splitLeftSide.SplitterDistance;
                    // Save the Sorting state
                    m_preferences.SortOrder = m_listviewAttributes.CurrentSortOrder;
                    m_preferences.SortColumn = m_listviewAttributes.CurrentSortColumn;
                    m_preferences.LeftPaneCollapsed = LeftPaneCollapsed;
                    m_preferences.Column1Width = m_listviewAttributes.Columns[0].Width;
                    m_preferences.Column2Width = m_listviewAttributes.Columns[1].Width;
                    m_preferences.PrimarySplitDistance = m_splitPrimaryContainer.SplitterDistance;
                }
            }
            catch (Exception e)
            {
                string str = String.Format("Error: Custom Properties dialog session variable saving failed for the following reason: '{0}'", e.ToString());
                Logger.LogError(str);
            }
        }
        
        /// <summary>
        /// Adds the attribute to the ListView
        /// </summary>
        private ListViewItem AddAttribute(aaGraphicAttribute attr)
        {
            // Builds one list row for an attribute: its Tag is the attribute, its text the name
            // scoped to the manager's parent element, its font bold when overridden, and its icon
            // and value column derived from the attribute.
            ListViewItem itm = new ListViewItem();
            itm.Tag = attr;
            // The name is scoped relative to the manager's parent element before display.
            itm.Text = attr.ScopedHierarchicalName(m_graphicAttributeMgr.ParentElement);

            if (GraphicAttributeMgr.IsOverridden(attr))
            {
                itm.Font = m_overriddenFont;
            }
            // The icon encodes the data type and whether the attribute has errors; see
            // GetImageIndex.
            itm.ImageIndex = GetImageIndex(attr);
            // value, could be changed by the expression below.
            string value = attr.Value;
            if (attr.Type != aaGraphicAttributeType.Constant)
            {
                // Values of attributes that aren't constants pass through GetItemText with option
                // 0, the conversion used when showing stored text; constants are shown as stored.
                value = this.GetItemText(value, 0);
            }

            itm.SubItems.Add(value);

            // Returns the added item; with list sorting active, its index may differ from the last
            // position.
            return m_listviewAttributes.Items.Add(itm);
        }
        
        /// <summary>
        /// Deletes the currently selected attribute (if any)
        /// </summary>
        private void DeleteCurrentGraphicAttribute()
        {
            // Works on the first selected item only; the list allows a single selection.
            ListView.SelectedListViewItemCollection items = m_listviewAttributes.SelectedItems;
            if (items.Count > 0)
            {
                int index = items[0].Index;

                // Get the graphic attribute
                aaGraphicAttribute current = GetGraphicAttribute(index);

                // Check whether the attribute can be deleted.
                if (!current.CanDelete)
                {
                    // Attributes that refuse deletion produce a warning and are left untouched.
                    string text = String.Format(aaGraphicEditorResource.GetString("GraphicAttributes.CantDelete"),
                                                current.Name);
                    MessageBox.Show(text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                // If the attribute has been overriden, prompt for deletion based
                // on that information
                if (GraphicAttributeMgr.IsOverridden(current))
                {
                    // Overridden attributes get a confirmation worded for removing the override;
                    // answering No leaves everything unchanged.
                    string text = String.Format(aaGraphicEditorResource.GetString("GraphicAttributes.ConfirmDeleteOnOverriddenValue"),
                                                current.Name);
                    if (MessageBox.Show(text, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    // Local attributes that are not overrides get the plain delete confirmation.
                    string text = String.Format(aaGraphicEditorResource.GetString("GraphicAttributes.ConfirmDelete"),
                                                current.Name);
                    if (MessageBox.Show(text, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Reset before the attribute leaves the manager so no handler reads the removed
                // attribute through m_currentSelectedItem.
                m_currentSelectedItem = -1;

                // Delete the graphic attribute
                string name = current.Name;

                // Captured before Remove, because after removal the manager would be asked about
                // an attribute it no longer holds.
                bool overridden = GraphicAttributeMgr.IsOverridden(current);
                m_graphicAttributeMgr.Remove(current);

                // Get base value
                aaGraphicAttribute prototype = null;
                if (overridden)
                {
                    // After an override is removed, looking up the same name returns the attribute
                    // it overrode, which then takes the override's place in the list.
                    prototype = m_graphicAttributeMgr.Get(name);

                    // Update UI
                    if (prototype != null)
                    {
                        // The row keeps its position: it is retagged with the base attribute,
                        // drawn in the normal font, and its value column shows the base value.
                        m_listviewAttributes.Items[index].Tag = prototype;
                        m_listviewAttributes.Items[index].Font = m_nonOverriddenFont;
                        String itemText = (current.Type != aaGraphicAttributeType.Constant) ? GetItemText(prototype.Value, 0)
                                                                                           : prototype.Value;
                        m_listviewAttributes.Items[index].SubItems[1].Text = itemText;

                        // Null arguments take the full reload path of the selection handler, so
                        // the editors are refilled from the base attribute.
                        m_listviewAttributes_SelectedIndexChanged(null, null);
                    }
                }

                // A found prototype means the row stays and only the enabled states need
                // refreshing; otherwise the row is removed.
                if (prototype != null)
                {
                    UpdateEnabledStatus(prototype);
                }
                else
                {
                    // The removed row is replaced in the editor by the first row, or, when the
                    // list is now empty, the editors are cleared and the no-properties text shown.
                    m_listviewAttributes.Items.Remove(items[0]);

                    // Make sure we haven't deleted the last item
                    if (m_listviewAttributes.Items.Count > 0)
                    {
                        m_listviewAttributes.Items[0].Selected = true;
                    }
                    else
                    {
                        UpdateEnabledStatus(null);
                        UpdateStatusText(null);
                        UpdateControlsVisibility();
                    }
                }
                // Row count may have changed, which can add or remove the scroll bar that
                // UpdateListColumns allows for.
                UpdateListColumns();
            }    
        }
        
        /// <summary>
        /// Compiles the current attribute
        /// </summary>
        private bool CompileCurrentGraphicAttribute(aaExpression dav)
        {
            // Compiles the selected attribute from the expression editor's text. The expression
            // editor calls it with its own expression as dav; other code passes null. Inherited
            // attributes whose value changed get an override first; the list row, icons, enabled
            // states and status text are refreshed from the compiled result, which is returned.
            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            if (attr == null)
            {
                // Nothing is compiled when no item is selected; false is returned.
                return false;
            }
            // Handle History summary compile
            if (dav != null && attr is aaHistorySummaryGraphicAttribute)
            {
                // History summary attributes use their own compile path, but only when the
                // expression editor supplied an expression.
                return CompileCurrentHistorySummaryGraphicAttribute(dav);
            }
            // Text as typed in the editor; the list row later shows this text unchanged.
            string expressionText = m_expressionControl.ExpressionText;
            string valueToCompare = string.Empty;

            if (dav != null)
            {
                // The editor text is converted with GetItemText option 2, the conversion used when
                // storing edited text, unless the expected type is String; without dav, constants
                // skip the conversion instead. The base GetItemText returns its input, so only
                // subclasses make the option matter.
                valueToCompare = dav.ExpectedExpressionType != aaExpressionType.String ? GetItemText(expressionText, 2) : expressionText;
            }
            else
            {
                valueToCompare = attr.Type != aaGraphicAttributeType.Constant ? GetItemText(expressionText, 2) : expressionText;
            }

            // Trim leading and trailing spaces
            if (
                valueToCompare.Length > 0 &&
                (attr.DataType != aaDataType.String ||
                m_expressionControl.ExpressionEditType != aaExpressionEditType.String)
            )
            {
                // Leading and trailing spaces are trimmed unless the attribute is a String typed
                // as static text, so an Integer entered as " 12 " is stored as "12" while a String
                // keeps its spaces.
                valueToCompare = valueToCompare.TrimStart(null);
                valueToCompare = valueToCompare.TrimEnd(null);
            }


            // The stored value is converted for display (option 0) and back (option 2) so that it
            // is compared in the same form as the edited text.
            string baseValue = string.Empty;
            if (dav != null)
            {
                baseValue = dav.ExpectedExpressionType != aaExpressionType.String ? GetItemText(GetItemText(attr.Value, 0), 2) : attr.Value;
            }
            else
            {
                baseValue = attr.Type != aaGraphicAttributeType.Constant ? GetItemText(GetItemText(attr.Value, 0), 2) : attr.Value;
            }

            // Check whether this is an overriden attribute
            if (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr)))
            {
                // Check if value has been changed
                if (!String.Equals(valueToCompare, baseValue, StringComparison.OrdinalIgnoreCase))
                {
                    // Store current position for later restoration.
                    int position = m_expressionControl.InlineTextBox.SelectionStart;

                    // Create override.
                    attr = CreateOverriddenGraphicAttribute(attr,
                                                            attr.Expression.ExpectedExpressionType,
                                                            valueToCompare,
                                                            attr.Locked,
                                                            attr.Visibility,
                                                            attr.Description);

                    // Restore the previous position.
                    m_expressionControl.InlineTextBox.SelectionStart = position;
                }
                else
                {
                    // An inherited value that equals the base value, ignoring case, is written to
                    // the attribute directly and no override is created.
                    attr.Value = valueToCompare;
                }
            }
            else
            {
                // Local attributes are changed in place.
                attr.Value = valueToCompare;
            }
            // Compiles whichever attribute now holds the value, which is the new override when one
            // was created above.
            bool result = attr.Compile((ArrayList)null);
            m_expressionControl.UpdateErrorStatus();

            // The list row shows the raw editor text and the icon is recomputed so it reflects
            // errors from this compile.
            m_listviewAttributes.Items[m_currentSelectedItem].SubItems[1].Text = expressionText;
            m_listviewAttributes.Items[m_currentSelectedItem].ImageIndex = GetImageIndex(attr);
            UpdateLargeIcon(attr);

            UpdateEnabledStatus(attr);
            UpdateStatusText(attr);

            return result;
        }
        
        /// <summary>
        /// Compile path for history summary attributes. Attributes that aren't local return false
        /// without any change, since there is no override path here; otherwise the editors are
        /// saved into the attribute, it is compiled, and the row, icons and status text are
        /// refreshed. The row's value column is cleared because this type has no single value text.
        /// </summary>
        private bool CompileCurrentHistorySummaryGraphicAttribute(aaExpression dav)
        {
            aaHistorySummaryGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem) as aaHistorySummaryGraphicAttribute;
            if (attr == null)
            {
                return false;
            }
            // Check whether this is an overriden attribute
            if (!IsLocal(attr))
            {
                return false;
            }

            SaveCurrentItem();
            
            bool result = attr.Compile((ArrayList)null);
            historySummaryEditControl.UpdateErrorStatus();

            m_listviewAttributes.Items[m_currentSelectedItem].SubItems[1].Text = String.Empty;
            m_listviewAttributes.Items[m_currentSelectedItem].ImageIndex = GetImageIndex(attr);
            UpdateLargeIcon(attr);
            UpdateStatusText(attr);

            return result;
        }

        /// <summary>
        /// This will attempt to recompile all attributes.  Called after app initialization
        /// </summary>
        private void RecompileAll()
        {
            // Compiles each listed attribute in list order and sets each item's icon from the
            // compile result; each item's Tag is cast to aaGraphicAttribute and used without a
            // null check.
            for (int index = 0; index < m_listviewAttributes.Items.Count; index++)
            {
                aaGraphicAttribute attribute = m_listviewAttributes.Items[index].Tag as aaGraphicAttribute;
                attribute.Compile((ArrayList)null);
                m_listviewAttributes.Items[index].ImageIndex = GetImageIndex(attribute);
            }
            // Refreshes the expression editor's error display after all compiles.
            m_expressionControl.UpdateErrorStatus();
        }

        /// <summary>
        /// Checks to see whether the expression compiles
        /// </summary>
        public virtual bool SaveConfiguration(out bool bCanceled)
        {
            // Saves the open edits, then returns true as soon as one listed attribute has errors;
            // this implementation sets bCanceled to false. For example, with three attributes
            // where the second has errors, the loop stops at the second and returns true.
            bool result = false;
            bCanceled = false;

            // Save any current in process items
            SaveCurrentItem();

            // Check whether all attributes compile
            foreach (ListViewItem itm in m_listviewAttributes.Items)
            {
                // Tags that are not aaGraphicAttribute are skipped.
                aaGraphicAttribute ga = itm.Tag as aaGraphicAttribute;
                if (ga != null)
                {
                    if (ga.HasErrors)
                    {
                        // One attribute with errors decides the result, so the loop stops there.
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
        
        /// <summary>
        /// Saves the currently selected item
        /// </summary>
        protected void SaveCurrentItem()
        {
            // Writes the editor contents back into the selected attribute; with no selection
            // nothing happens.
            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            if (attr == null)
            {
                return;
            }

            // Only local attributes are written; inherited ones change only through the overrides
            // created by the change handlers.
            if (IsLocal(attr))
            {
                if (attr is aaHistorySummaryGraphicAttribute)
                {
                    // History summary attributes take their data from the history summary editor,
                    // others from the expression editor into the attribute's expression.
                    historySummaryEditControl.SaveData();
                }
                else
                {
                    m_expressionControl.SaveData(attr.Expression);
                }

                // Description is copied from the text box only for attributes that allow setting
                // it.
                if (attr != null && attr.CanSetDescription)
                {
                    attr.Description = m_labelDescription.Text;
                }
            }
        }

        /// <summary>
        /// Updates the UI to reflect the graphic attribute
        /// </summary>
        private void UpdateLargeIcon(aaGraphicAttribute attr)
        {
            // The large icon uses the same index as the small list icon, so it also shows the
            // error variant when the attribute has errors.
            int offset = GetImageIndex(attr);

            m_propertyIcon.Image = m_imageListLarge.Images[offset];
            m_propertyIcon.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// This determines which icon image to use based on the type of attribute
        /// </summary>
        private int GetImageIndex(PropertyDescriptor property)
        {
            // Wizard option icons: properties of an enum type use index 9, other properties and a
            // null descriptor use index 10.
            if (property != null && property.PropertyType.IsEnum)
            {
                return 9;
            }
            else
            {
                return 10;
            }
        }
        
        /// <summary>
        /// Updates the UI to reflect the graphic attribute
        /// </summary>
        private void UpdateLargeIcon(PropertyDescriptor property)
        {
            // A null descriptor leaves the current large icon as it is.
            if (property != null)
            {
                int offset = GetImageIndex(property);

                m_propertyIcon.Image = m_imageListLarge.Images[offset];
                m_propertyIcon.BorderStyle = BorderStyle.None;
            }
        }
        
        /// <summary>
        /// Updates the lock button
        /// </summary>
        protected virtual void UpdateLockedButton(aaGraphicAttribute attr)
        {
            // With no attribute the button shows the unlocked image and is disabled.
            if (attr == null)
            {
                m_buttonLocked.Image = m_imageUnlockedDisabled;
                m_buttonLocked.Enabled = false;
                return;
            }

            bool isLocal = IsLocal(attr);
            bool isLocked = attr.Locked;

            // Special case this to indicate locked in parent
            if (!isLocal && isLocked)
            {
                // An attribute that is locked but not local gets the locked-in-parent image and
                // can't be toggled here.
                m_buttonLocked.Image = m_imageLockedInParentDisabled;
                m_buttonLocked.Enabled = false;
            }
            else
            {
                if (isLocked)
                {
                    m_buttonLocked.Image = m_imageLockedEnabled;
                }
                else
                {
                    m_buttonLocked.Image = m_imageUnlockedEnabled;
                }

                // Locking needs a named attribute, a writable control, and an override mode other
                // than ValueOnly.
                m_buttonLocked.Enabled = (attr.Name != string.Empty && !ReadOnly && (m_overrideMode != aaGraphicAttributeDialogOverrideMode.ValueOnly));
                // Override might not be allowed
                if (!attr.CanSetLocked)
                {
                    // Attributes that can't change their lock state keep the button disabled
                    // whatever the checks above gave.
                    m_buttonLocked.Enabled = false;
                }
            }

            return;
        }

        /// <summary>
        /// Updates the status string
        /// </summary>
        private void UpdateStatusText()
        {
            // Wizard option variant of the status text: it reads the selected item's
            // PropertyDescriptor and its value column; items without a descriptor leave the status
            // unchanged.
            if (m_currentSelectedItem >= 0 && m_listviewAttributes.Items.Count > 0)
            {
                ListViewItem item = m_listviewAttributes.Items[m_currentSelectedItem];

                PropertyDescriptor pd = item.Tag as PropertyDescriptor;

                if (pd != null)
                {
                    if (pd.PropertyType.IsEnum)
                    {
                        // Enum properties use the choice group wording; other properties use the
                        // plain property wording; both insert the item's value column.
                        m_labelStatus.Text = String.Format(CultureInfo.CurrentCulture, aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.SymbolWizardChoiceGroupProperty"), item.SubItems[1].Text);
                    }
                    else
                    {
                        m_labelStatus.Text = String.Format(CultureInfo.CurrentCulture, aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.SymbolWizardProperty"), item.SubItems[1].Text);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the status string to reflect the graphic attribute
        /// </summary>
        protected void UpdateStatusText(aaGraphicAttribute attr)
        {
            // Builds the status line by appending parts: the override notice with the parent
            // value, then either the error text or a description of the value. For example, an
            // overridden Integer constant with parent value 5 and value 7 gets the overridden text
            // for 5 followed by the constant text for Integer and 7.
            string results = string.Empty;

            if (m_listviewAttributes.Items.Count == 0)
            {
                // An empty list shows the no-properties message, with the click-to-add hint only
                // when adding is allowed in override mode None.
                results = aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.NoPropertiesConfigured");
                if (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None)
                {
                    results += " " + aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.ClickToAdd");
                }
                m_labelStatus.Text = results;
                return;
            }

            if (attr == null)
            {
                // With items in the list but none given, the status is cleared.
                m_labelStatus.Text = string.Empty;
                return;
            }

            if (IsOverridden(attr))
            {
                // Parent values that aren't constants are converted for display like list values.
                string parentValue = GraphicAttributeMgr.GetParentValue(attr);

                if (GraphicAttributeMgr.GetParentType(attr) != aaGraphicAttributeType.Constant)
                {
                    parentValue = GetItemText(parentValue, 0);
                }
                results += String.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.Overridden"),
                                            parentValue);
            }

            if (attr.HasErrors)
            {
                // Errors append the expression's error string; a non-history attribute with an
                // empty value whose expected type isn't String also gets the hint to configure the
                // empty reference.
                results += String.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.Error"),
                                         attr.Expression.ErrorString);

                if (!(attr is aaHistorySummaryGraphicAttribute))
                {
                    if ((attr.Value == string.Empty) && (m_expressionControl.Expression.ExpectedExpressionType != aaExpressionType.String))
                    {
                        results += aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.ConfigureEmptyReference");
                    }
                }
            }
            else if (attr is aaHistorySummaryGraphicAttribute)
            {
                // History summary status combines its reference tag, statistic, duration, start
                // time and state, each formatted by GetValueString.
                aaHistorySummaryGraphicAttribute ga = attr as aaHistorySummaryGraphicAttribute;
                results += String.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.HistorySummary"),
                    GetValueString(ga.ReferenceTag),
                    historySummaryEditControl.GetHistoryStatisticString(),
                    GetValueString(ga.Duration),
                    GetValueString(ga.StartTime),
                    GetValueString(ga.State));
            }
            else if (attr.Expression != null)
            {
                // Reference expressions whose reference is empty get the empty reference text
                // instead of a value description.
                if (
                    attr.Expression.ExpressionType == aaExpressionType.Reference &&
                    attr.HasEmptyReference
                )
                {
                    results += aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.EmptyReference");
                }
                else
                {
                    // Values of attributes that aren't constants are converted for display;
                    // constants show the expression's value as a string.
                    string exprVal = (attr.Type != aaGraphicAttributeType.Constant) ? GetItemText(attr.Value, 0)
                                                              : attr.Expression.ExpressionValueAsString;
                    // Constants show their type and value, references their target, scripts only
                    // their type; other expression types add nothing.
                    switch (attr.Expression.ExpressionType)
                    {
                        case aaExpressionType.Constant:
                            results += String.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.Constant"),
                                                     DataTypeToString(attr.DataType, true),
                                                     exprVal);
                            break;
                        case aaExpressionType.Reference:
                            results += String.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.Reference"),
                                                     exprVal);
                            break;
                        case aaExpressionType.Script:
                            results += String.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.Expression"),
                                                     DataTypeToString(attr.DataType));
                            break;
                    }
                }
            }

            // The label keeps whatever parts were appended, which may be empty.
            m_labelStatus.Text = results;
        }

        /// <summary>
        /// Gets the value of the expression
        /// </summary>
        private string GetValueString(aaExpression expression)
        {
            // Formats one expression for the history summary status: a constant is wrapped in
            // single quotes, so 10 becomes '10', a reference goes into a resource format, a script
            // becomes fixed text, and any other type gives an empty string.
            var item = string.Empty;
            switch (expression.ExpressionType)
            {
                case aaExpressionType.Constant:
                    item = string.Format("'{0}'", expression.ExpressionValueAsString);
                    break;
                case aaExpressionType.Reference:
                    item = string.Format(aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.HistorySummary.Reference"),
                            GetItemText(expression.ExpressionString, 0));
                    break;
                case aaExpressionType.Script:
                    item = aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.HistorySummary.Expression");
                    break;
            }
            return item;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets whether the expression editor accepts plain text or an expression for the
        /// attribute's data type; history summary attributes hand this to their own editor and null
        /// does nothing.
        /// </summary>
        private void UpdateExpectedExpressionState(aaGraphicAttribute attr)
        {
            if (attr == null)
            {
                return;
            }

            if (attr is aaHistorySummaryGraphicAttribute)
            {
                historySummaryEditControl.UpdateExpectedExpressionState(attr as aaHistorySummaryGraphicAttribute);
                return;
            }

            // Determine what the valid expression types for this data type are
            aaDataType type = attr.DataType;
            // Only String, Time and ElapsedTime follow the static text button; every other type is
            // edited as an expression.
            if (type == aaDataType.String || type == aaDataType.Time || type == aaDataType.ElapsedTime)
            {
                if (m_buttonStaticText.IsStaticText)
                {
                    m_expressionControl.ExpressionEditType = aaExpressionEditType.String;                        
                }
                else
                {
                    m_expressionControl.ExpressionEditType = aaExpressionEditType.Expression;
                }
            }
            else
            {
                m_expressionControl.ExpressionEditType = aaExpressionEditType.Expression;
            }
        }

        /// <summary>
        /// Updates the Add/Delete button based on the currently selected attribute
        /// </summary>
        protected void UpdateEnabledStatus(aaGraphicAttribute attr)
        {
            // Read-only mode or no selection disables every editor; without a selection their
            // contents are also reset. Resetting the combo and radios raises their change
            // handlers, which act on an attribute only if m_currentSelectedItem still points at
            // one.
            if (attr == null || m_readOnly)
            {
                m_listviewAttributes.LabelEdit = false;
                // Adding stays possible with nothing selected, provided the mode is None and the
                // control isn't read-only.
                m_buttonAdd.Enabled = (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None) && !m_readOnly;
                m_buttonDelete.Enabled = false;
                m_buttonRestore.Enabled = false;
                // The combo holds option values in WizardOptions mode, so it is neither disabled
                // nor reset there.
                if (m_symbolProperties != SymbolProperties.WizardOptions)
                {
                    m_comboValueDataType.Enabled = false;
                }
                m_buttonStaticText.Enabled = false;
                m_expressionControl.Enabled = false;
                m_radioPublicVisibility.Enabled = false;
                m_radioPrivateVisibility.Enabled = false;
                // for non-custom property the multiline textbox can be disabled
                m_labelDescription.ReadOnly = true;

                m_buttonValidate.Enabled = false;
                m_buttonClear.Enabled = false;

                if (historySummaryEditControl != null)
                {
                    historySummaryEditControl.Enabled = false;
                }

                if (attr == null)
                {
                    // Clear out editors
                    m_propertyIcon.Image = null;
                    m_propertyIcon.BorderStyle = BorderStyle.FixedSingle;
                    m_rightPropName.Text = String.Empty;
                    if (m_symbolProperties != SymbolProperties.WizardOptions)
                    {
                        // Editors return to their empty state: Boolean type, static text, empty
                        // expression, public visibility, empty description.
                        m_comboValueDataType.SelectedValue = CustomPropertyTypes.Boolean;
                    }
                    m_buttonStaticText.IsStaticText = true;

                    m_expressionControl.ExpressionText = String.Empty;
                    m_expressionControl.ExpressionEditType = aaExpressionEditType.Expression;
                    m_radioPublicVisibility.Checked = true;
                    m_labelDescription.Text = String.Empty;
                }
                if (m_readOnly)
                {
                    m_buttonAdd.Enabled = false;
                }

                // The lock button follows the same attribute, or its disabled unlocked state when
                // there is none.
                UpdateLockedButton(attr);
            }
            else
            {
                // With an attribute selected, what may be edited depends on whether it is
                // overridden, local, locked and named.
                bool overridden = IsOverridden(attr);
                bool isLocal = IsLocal(attr);
                bool isLocked = attr.Locked;
                bool hasName = (attr.Name != string.Empty);

                if (hasName)
                {
                    // Renaming is allowed only for named, local, non-overridden attributes in mode
                    // None; an unnamed attribute keeps the current LabelEdit so a new item's name
                    // editor stays usable.
                    m_listviewAttributes.LabelEdit = (isLocal && !overridden && (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None));
                }
                m_buttonAdd.Enabled = (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None);
                // Overridden attributes hide Delete and show Restore in its place; Restore is also
                // visible in any override mode but enabled only for overrides.
                m_buttonDelete.Visible = (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None) && !overridden;
                m_buttonDelete.Enabled = (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None) && isLocal;
                m_buttonRestore.Enabled = overridden;
                m_buttonRestore.Visible = (m_overrideMode != aaGraphicAttributeDialogOverrideMode.None) || overridden;

                // Editing is allowed for a named attribute that is unlocked or local: an inherited
                // locked attribute gives false, a local locked one true.
                bool allowEdit = ((!isLocked) || isLocal) && hasName;
                // The data type can change only for local attributes that aren't overrides.
                m_comboValueDataType.Enabled = isLocal && !overridden;
                if ((m_comboValueDataType != null) && (m_comboValueDataType.SelectedValue != null))
                {
                    // The static text toggle applies only to String, Time and ElapsedTime; the
                    // combo's CustomPropertyTypes value is cast to aaDataType for the test.
                    m_buttonStaticText.Enabled = allowEdit && ((((aaDataType)m_comboValueDataType.SelectedValue == aaDataType.String) ||
                                                               (((aaDataType)m_comboValueDataType.SelectedValue == aaDataType.Time) ||
                                                                ((aaDataType)m_comboValueDataType.SelectedValue == aaDataType.ElapsedTime)))
                                                               );
                }
                // Clear follows the same rule as editing; Validate only needs a name.
                m_buttonClear.Enabled = (!isLocked || isLocal) && hasName;
                m_buttonValidate.Enabled = hasName;

                m_expressionControl.Enabled = allowEdit;

                if (historySummaryEditControl != null)
                {
                    historySummaryEditControl.Enabled = allowEdit;
                }

                // Visibility can change under the editing rule, except in ValueOnly mode.
                m_radioPublicVisibility.Enabled = (!isLocked || isLocal) && hasName && (m_overrideMode != aaGraphicAttributeDialogOverrideMode.ValueOnly);
                m_radioPrivateVisibility.Enabled = (!isLocked || isLocal) && hasName && (m_overrideMode != aaGraphicAttributeDialogOverrideMode.ValueOnly);
                m_labelDescription.Enabled = true;
                // The description box stays enabled but becomes read-only when editing isn't
                // allowed.
                m_labelDescription.ReadOnly = !((!isLocked || isLocal) && (hasName));

                UpdateLockedButton(attr);
            }

            // Both run after either branch, so navigation buttons and the wizard option layout
            // always match the new state.
            UpdateNavigationControls();
            UpdateWizardOptionsControls();
        }

        /// <summary>
        /// Updates the enabled status of the Previous and Next buttons
        /// </summary>
        private void UpdateNavigationControls()
        {
            // Previous is enabled past the first item and Next before the last: with three items
            // and index 2 selected, Previous is on and Next off.
            ListView.SelectedListViewItemCollection items = m_listviewAttributes.SelectedItems;
            if (items.Count > 0)
            {
                int index = items[0].Index;

                if (m_listviewAttributes.Items.Count > 0)
                {
                    m_buttonShowPrevious.Enabled = index > 0;
                    m_buttonShowNext.Enabled = index < m_listviewAttributes.Items.Count - 1;
                }
            }
            else
            {
                // With no selection both navigation buttons are disabled.
                m_buttonShowPrevious.Enabled = false;
                m_buttonShowNext.Enabled = false;
            }
        }

        /// <summary>
        /// Hides the editing controls that have no use for wizard options; UpdateEnabledStatus
        /// calls it at its end, so visibility set earlier in that call is hidden again.
        /// </summary>
        private void UpdateWizardOptionsControls()
        {
            if (m_symbolProperties == SymbolProperties.WizardOptions)
            {
                m_buttonAdd.Visible = false;
                m_buttonDelete.Visible = false;
                m_buttonClear.Visible = false;
                m_buttonLocked.Visible = false;
                m_buttonValidate.Visible = false;
                m_buttonRestore.Visible = false;                
                m_buttonStaticText.Visible = false;
                m_expressionControl.Visible = false;
                m_radioPrivateVisibility.Visible = false;
                m_radioPublicVisibility.Visible = false;
                m_labelVisibilityTitle.Visible = false;
                m_labelExpression.Visible = false;
            }
        }

        /// <summary>
        /// Updates the images
        /// </summary>
        protected void UpdateWizardOptionImages()
        {
            // Recomputes each item's icon from its PropertyDescriptor tag, for wizard option
            // lists.
            foreach (ListViewItem item in m_listviewAttributes.Items)
            {
                if (item != null)
                {
                    item.ImageIndex = GetImageIndex(item.Tag as PropertyDescriptor);
                }
            }
        }

        /// <summary>
        /// Update the No Properties Configured label
        /// </summary>
        private void UpdateNoPropertiesLabel()
        {
            // Shows the centered no-properties text when the list is empty; a null list view
            // counts as empty.
            bool haveProperties = false;
            if (m_listviewAttributes != null)
            {
                haveProperties = m_listviewAttributes.Items.Count != 0;
            }

            m_noPropertiesConfiguredText.Visible = !haveProperties;

            if (!haveProperties)
            {
                // Update the text
                string message = aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.NoPropertiesConfigured");
                // The click-to-add hint goes on its own line here, whereas the status line joins
                // it with a space.
                if (m_overrideMode == aaGraphicAttributeDialogOverrideMode.None)
                {
                    message += "\n" + aaGraphicEditorResource.GetString("GraphicAttributeDialog.Status.ClickToAdd");
                }
                m_noPropertiesConfiguredText.Text = message;
            }
        }

        /// <summary>
        /// Updates the element name in the title area
        /// </summary>
        private void UpdateElementNameTitleArea()
        {
            // Title text: display containers use the graphic name from the browser setup; other
            // elements use their hierarchical name, falling back to that graphic name when it is
            // empty.
            string displayName = string.Empty;
            if (m_graphicElement is aaSymbolDisplayContainerBase)
            {
                // When associating we use graphic name for display purposes.
                displayName = m_galaxyBrowserInit.GraphicName;
            }
            else if (m_graphicElement != null)
            {
                // When editing we use hierarchical name for display purposes.
                displayName = m_graphicElement.HierarchicalName;
                if (displayName == string.Empty)
                {
                    displayName = m_galaxyBrowserInit.GraphicName;
                }
            }

            // Strip out the leading pathing
            int index = displayName.LastIndexOf('.');
            // Only the text after the last dot remains, so "a.b.c" shows as "c"; a name without a
            // dot is kept whole.
            if (index != -1)
            {
                displayName = displayName.Substring(index + 1);
            }

            m_rightElementName.Text = displayName;
        }

        /// <summary>
        /// updates default value based on the data type
        /// </summary>
        private void UpdateDefaultValue(CustomPropertyTypes dataType)
        {
            // Puts the default value for a data type into the expression editor. String leaves it
            // empty, ElapsedTime uses a zero span and Time the current clock, each formatted by
            // aaData, which is disposed after use.
            string value = string.Empty;
            switch (dataType)
            {
                case CustomPropertyTypes.Boolean:
                    value = aaGraphicEditorResource.GetString("GraphicAttributeDialog.EmptyBooleanString");
                    break;
                case CustomPropertyTypes.Double:
                    value = aaGraphicEditorResource.GetString("GraphicAttributeDialog.EmptyFloatString");
                    break;
                case CustomPropertyTypes.ElapsedTime:
                    using (aaData d = new aaData(System.TimeSpan.Zero))
                    {
                        value = d.String;
                    }
                    break;
                case CustomPropertyTypes.Float:
                    value = aaGraphicEditorResource.GetString("GraphicAttributeDialog.EmptyFloatString");
                    break;
                case CustomPropertyTypes.Integer:
                    value = aaGraphicEditorResource.GetString("GraphicAttributeDialog.EmptyIntegerString");
                    break;
                case CustomPropertyTypes.Time:
                    using (aaData d = new aaData(aaClock.Now))
                    {
                        value = d.String;
                    }
                    break;
                case CustomPropertyTypes.HistorySummary:
                    // History summary defaults are set by its own editor, and the expression
                    // editor's text is left untouched.
                    historySummaryEditControl.UpdateDefaultValue();
                    return;
            }
            m_expressionControl.ExpressionText = value;
        }
        /// <summary>
        /// Updates the label that displays the current attribute index
        /// </summary>
        private void UpdateCurrentSelectedItemString()
        {
            // Adds one to the 0-based index, so with item 0 of 4 selected the format receives 1
            // and 4; with no selection it receives 0.
            try
            {
                // Any formatting exception, such as a missing format string, is swallowed and the
                // label keeps its previous text.
                m_countLabel.Text = String.Format(m_attributeCountFormatString,
                                                (m_currentSelectedItem + 1), m_listviewAttributes.Items.Count);
            }
            catch
            {
                // Do Nothing we do not want to break the UI
            }


        }

        /// <summary>
        /// Updates the list columns width
        /// </summary>
        private void UpdateListColumns()
        {
            // The name column takes 60% of the list width and the value column the rest minus one
            // pixel: a 300 pixel list gives 180 and 119.
            int column1Width = (int)(m_listviewAttributes.Width * 0.6);
            int column2Width = m_listviewAttributes.Width - column1Width - 1;

            // Reduce the size of column2 by the width of the scroll bar.            
            m_listviewAttributes.SuspendLayout();
            m_listviewAttributes.Columns[0].Width = column1Width;
            m_listviewAttributes.Columns[1].Width = column2Width;

            // When the list's style word has the horizontal scroll bar bit set, the value column
            // is narrowed by the system scroll bar width, for example 119 - 17 = 102 with a 17
            // pixel scroll bar.
            if (IsHorizontalScrollBarVisible(m_listviewAttributes))
            {
                column2Width = column2Width - SystemInformation.VerticalScrollBarWidth;
                m_listviewAttributes.Columns[1].Width = column2Width;
            }
            
            m_listviewAttributes.ResumeLayout();
        }

        /// <summary>
        /// Updates the theme colors
        /// </summary>        
        public void UpdateThemeColors()
        {
            // Colors are read from ThemeColor on each call, so a call after a theme change picks
            // up the new colors.
            m_listviewAttributes.BackColor = ThemeColor.MenuBackgroundColor;
            m_rightTopPanel.BackColor = ThemeColor.MenuBackgroundColor;
            m_leftBottomPanel.BackColor = ThemeColor.MenuBackgroundColor;
            m_splitLeftSide.BackColor = ThemeColor.MenuBackgroundColor;

            // Both title panels share the same gradient start and end colors.
            Color titlePanelsStartColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GradientStart);
            Color titlePanelsEndColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GradientEnd);
            m_leftTitlePanel.BackColor1 = titlePanelsStartColor;
            m_leftTitlePanel.BackColor2 = titlePanelsEndColor;
            m_rightTitlePanel.BackColor1 = titlePanelsStartColor;
            m_rightTitlePanel.BackColor2 = titlePanelsEndColor;

            m_labelDescriptionTitle.BackColor = ThemeColor.MenuBackgroundColor;

            // border color and style
            m_leftSideMiddleTopBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            // All border panels draw one line in the theme border color: horizontal for the top,
            // middle and bottom borders, vertical for the side borders.
            m_leftSideMiddleTopBorder.BorderColor = ThemeColor.BorderColor;
            m_leftSideMiddleBottomBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_leftSideMiddleBottomBorder.BorderColor = ThemeColor.BorderColor;
            m_leftSideBottomBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_leftSideBottomBorder.BorderColor = ThemeColor.BorderColor;
            m_leftSideRightBorder.PanelBorderStyle = aaBorderStyle.VerticalLine;
            m_leftSideRightBorder.BorderColor = ThemeColor.BorderColor;
            
            m_rightSideBottomBorder.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_rightSideBottomBorder.BorderColor = ThemeColor.BorderColor;
            m_rightSideLeftBorder.PanelBorderStyle = aaBorderStyle.VerticalLine;
            m_rightSideLeftBorder.BorderColor = ThemeColor.BorderColor;
        }

        #endregion

        /// <summary>
        /// Creates an overridden instance after the specified prototype
        /// </summary>
        /// <param name="origAttr">Prototype</param>
        /// <param name="expressionEditType">expected expression type of the override</param>
        /// <param name="newValue">new value</param>
        /// <param name="newLockedValue">new locked setting</param>
        /// <param name="newVisibility">new visibility setting</param>
        /// <param name="newDescription">new description value</param>
        public aaGraphicAttribute CreateOverriddenGraphicAttribute(aaGraphicAttribute origAttr, aaExpressionType expressionEditType, 
            string newValue, bool newLockedValue, aaGraphicAttributeVisibility newVisibility, string newDescription)
        {
            // Create the overriden copy
            aaGraphicAttribute overridenAttr = m_graphicAttributeMgr.AddOverride(origAttr);
            // AddOverride creates the override from the original attribute; every setting is then
            // taken from the arguments, so callers pass the original values except the one being
            // changed.
            overridenAttr.Value = newValue;
            overridenAttr.Locked = newLockedValue;
            overridenAttr.Visibility = newVisibility;
            overridenAttr.Description = newDescription;
            // The selected row, if any, is retagged with the override and drawn bold; this assumes
            // the override belongs to the selected row.
            if (m_currentSelectedItem > -1)
            {
                m_listviewAttributes.Items[m_currentSelectedItem].Font = m_overriddenFont;
                m_listviewAttributes.Items[m_currentSelectedItem].Tag = overridenAttr;
            }
            // The expression editor now edits the override's expression, with the expected type
            // given by the caller.
            m_expressionControl.Expression = overridenAttr.Expression;
            m_expressionControl.Expression.ExpectedExpressionType = expressionEditType;
            // Null arguments take the full reload path: the selected item, now the override, is
            // saved from the editors and then loaded back into them.
            m_listviewAttributes_SelectedIndexChanged(null, null);
            UpdateEnabledStatus(overridenAttr);
            UpdateStatusText(overridenAttr);
            return overridenAttr;
        }

        /// <summary>
        /// Determines whether the attribute is overridden
        /// </summary>
        private bool IsOverridden(aaGraphicAttribute attr)
        {
            // Null counts as not overridden; otherwise the manager decides.
            if (attr == null)
            {
                return false;
            }

            return m_graphicAttributeMgr.IsOverridden(attr);
        }

        /// <summary>
        /// Determines whether the attribute is locally configured
        /// </summary>
        protected bool IsLocal(aaGraphicAttribute attr)
        {
            // Unnamed attributes, such as one just added and not yet named, never count as local.
            if (attr == null || attr.Name == string.Empty)
            {
                return false;
            }

            if (m_graphicAttributeMgr != null)
            {
                // Inside an embedded symbol attributes are looked up by hierarchical name;
                // otherwise by plain name in the manager. Found means local.
                if (m_graphicAttributeMgr.ParentElement is aaEmbeddedSymbol)
                {
                    return (m_graphicAttributeMgr.GetFromHierarchical(attr.HierarchicalName) != null);
                }

                return (m_graphicAttributeMgr[attr.Name] != null);
            }

            // Without a manager nothing is local.
            return false;
        }

        /// <summary>
        /// Gets the the item text value formatted for the options parameter
        /// </summary>
        protected virtual string GetItemText(string inText, int options)
        {
            // Text conversion hook for subclasses; this class returns the text unchanged. Callers
            // pass 0 when turning a stored value into display text and 2 when turning edited text
            // into a stored value.
            return inText;
        }

        /// <summary>
        /// Gets the graphic attribute from the indexed list view item's tag if available.
        /// </summary>
        protected aaGraphicAttribute GetGraphicAttribute(int index)
        {
            // Out-of-range indexes, including -1, and tags that aren't attributes give null, which
            // is why handlers test the result before use.
            if (index >= 0 && index < m_listviewAttributes.Items.Count)
            {
                return m_listviewAttributes.Items[index].Tag as aaGraphicAttribute;
            }

            return null;
        }

        /// <summary>
        /// sets the graphicAttribute on the specifief index
        /// </summary>
        /// <param name="index"></param>
        /// <param name="graphicAttribute"></param>
        protected void SetGraphicAttribute(int index, aaGraphicAttribute graphicAttribute)
        {
            // Indexes outside the list are ignored.
            if (index >= 0 && index < m_listviewAttributes.Items.Count)
            {
                m_listviewAttributes.Items[index].Tag = graphicAttribute;
            }
        }

        /// <summary>
        /// The data types of custom properties in the order of their images (another type takes
        /// the image after them).
        /// </summary>
        private static readonly aaDataType[] s_imageDataTypes =
        {
            aaDataType.Boolean, aaDataType.Integer, aaDataType.Float, aaDataType.Double,
            aaDataType.String, aaDataType.Time, aaDataType.ElapsedTime
        };

        /// <summary>
        /// This determines which icon image to use based on the type of attribute
        /// </summary>
        private int GetImageIndex(aaGraphicAttribute attr)
        {
            // Icon index for an attribute. A null attribute uses image 0. Otherwise the index is
            // the data type's position in s_imageDataTypes, or 7 for a type not listed, replaced
            // by 11 for history summary attributes, plus 12 when the attribute has errors.
            // Examples: Float without errors gives 2, Double with errors gives 3 + 12 = 15,
            // history summary with errors gives 23.
            if (attr == null)
            {
                return 0;
            }

            // First column will have an image indicating the data type
            int index = Array.IndexOf(s_imageDataTypes, attr.DataType);
            if (index < 0)
            {
                index = s_imageDataTypes.Length;
            }
            if (attr is aaHistorySummaryGraphicAttribute)
            {
                index = 11;
            }

            // Add (on the image count) if there are errors
            if (attr.HasErrors)
            {
                index += 12;
            }

            return index;
        }

        /// <summary>
        /// Gets the aaDataType as a readable string
        /// </summary>
        private string DataTypeToString(aaDataType type, bool isContant = false)
        {
            // Without the type map, as in WizardOptions mode, every type gives an empty string.
            if (this.m_graphicAttributeValueDataTypes == null)
            {
                return string.Empty;
            }

            foreach (aaGraphicAttributeValueDataTypeMap map in this.m_graphicAttributeValueDataTypes)
            {
                // Map entries hold CustomPropertyTypes values, so they are matched against the
                // aaDataType by integer value.
                if ((int)map.Type == (int)type)
                {
                    string ret = map.Name;
                    // Boolean constants take a separate resource string in place of the combo name
                    // when isContant is true.
                    if (type == aaDataType.Boolean && isContant)
                    {
                        ret = aaGraphicEditorResource.GetString("GraphicAttribute.Boolean");
                    }
                    return ret;
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Determines whether the vertical scroll bar is visible for the control.
        /// </summary>
        internal static bool IsVerticalScrollBarVisible(Control ctrl)
        {
            // Without a window handle there is nothing to query, and reading Handle would create
            // one, so false is returned first.
            if (!ctrl.IsHandleCreated)
            {
                return false;
            }
            // Reads the style word and tests the vertical scroll bar bit.
            int windowLong = GetWindowLong(ctrl.Handle, GWL_STYLE);
            return ((windowLong & WS_VSCROLL) != 0);

        }

        /// <summary>
        /// Determines whether the horizontal scroll bar is visible for the control.
        /// </summary>
        internal static bool IsHorizontalScrollBarVisible(Control ctrl)
        {
            // Same check as the vertical variant, testing the horizontal scroll bar bit.
            if (!ctrl.IsHandleCreated)
            {
                return false;
            }
            int windowLong = GetWindowLong(ctrl.Handle, GWL_STYLE);
            return ((windowLong & WS_HSCROLL) != 0);
        }

        #region Protected methods

        /// <summary>
        /// Need to capture WM_THEMECHANGED so we can update the theme
        /// colors
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // On a theme change the color provider, when one is set, is notified before the colors
            // are reapplied; every message still reaches the base handler.
            if (m.Msg == WM_THEMECHANGED)
            {
                if (ThemeColor.ThemeColorProvider != null)
                {
                    ThemeColor.ThemeColorProvider.OnThemeChanged();
                }
                UpdateThemeColors();
            }
            base.WndProc(ref m);
        }

        #endregion

        #region Control Event handlers
        /// <summary>
        /// Called when the <see cref="aaSymbolPropertiesBaseControl"/> control is loaded for the first time.
        /// </summary>
        private void aaSymbolPropertiesBaseControl_Load(object sender, EventArgs e)
        {
            // When the control first loads, custom property lists get a sorter from the saved sort
            // order or name ascending, and the first item is selected, which fills the editors
            // through the selection handler.
            if (m_listviewAttributes.Items.Count > 0)
            {
                // Sort the items
                if (m_symbolProperties == SymbolProperties.CustomProperties)
                {
                    if ((m_preferences != null) && (m_preferences.SortOrder != SortOrder.None))
                    {
                        m_listviewAttributes.ListViewItemSorter = new ListViewItemComparer(m_preferences.SortColumn, m_preferences.SortOrder);
                    }
                    else
                    {
                        m_listviewAttributes.ListViewItemSorter = new ListViewItemComparer(0, SortOrder.Ascending);
                    }
                }
                m_listviewAttributes.Items[0].Selected = true;
            }
            else
            {
                // An empty list only gets its disabled editor state.
                UpdateEnabledStatus(null);
            }
            // Saved splitter, column and sort settings are applied after the first selection.
            LoadPropertiesPreferences();
        }

        /// <summary>
        /// Called when the SystemColors change
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // System color changes are handled like theme messages: the provider is notified and
            // the colors reapplied before the base handler runs.
            if (ThemeColor.ThemeColorProvider != null)
            {
                ThemeColor.ThemeColorProvider.OnThemeChanged();
            }
            UpdateThemeColors();
            base.OnSystemColorsChanged(e);
        }

        /// <summary>
        /// Called when the <see cref="SplitContainer"/> control moves the splitter
        /// </summary>
        private void m_splitPrimaryContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Adjust the list view column size.
            this.UpdateListColumns();
        }

        /// <summary>
        /// Moving either splitter changes the list width, so the column widths are recomputed.
        /// </summary>
        private void m_splitLeftSide_SplitterMoved(object sender, SplitterEventArgs e)
        {
            this.UpdateListColumns();
        }

        #region Buttons

        /// <summary>
        /// Selects the previously visible item in the list view control
        /// </summary>
        private void m_showPreviousButton_Click(object sender, EventArgs e)
        {
            // Selecting the previous row raises the selection handler, which saves the current
            // item and loads the new one; with single selection the old row is deselected.
            if (m_listviewAttributes != null)
            {
                ListView.SelectedListViewItemCollection items = m_listviewAttributes.SelectedItems;
                if (items.Count == 0)
                {
                    return;
                }

                int index = items[0].Index;
                if (index > 0)
                {
                    m_listviewAttributes.Items[index - 1].Selected = true;
                    m_listviewAttributes.Items[index - 1].EnsureVisible();
                }
            }
        }
        
        /// <summary>
        /// Selects the next visible item in the list view control
        /// </summary>
        private void m_showNextButton_Click(object sender, EventArgs e)
        {
            // Same as Previous in the other direction; nothing happens on the last row or with no
            // selection.
            if (m_listviewAttributes != null)
            {
                ListView.SelectedListViewItemCollection items = m_listviewAttributes.SelectedItems;
                if (items.Count == 0)
                {
                    return;
                }

                int index = items[0].Index;
                if (index < m_listviewAttributes.Items.Count - 1)
                {
                    m_listviewAttributes.Items[index + 1].Selected = true;
                    m_listviewAttributes.Items[index + 1].EnsureVisible();
                }
            }
        }
        
        /// <summary>
        /// Clears the current edit selection
        /// </summary>
        private void m_buttonClear_Click(object sender, EventArgs e)
        {
            // Resets the selected attribute to defaults: unlocked, Boolean type when the type can
            // change, the type's default value, public visibility and no description. For
            // inherited attributes the first change that differs creates an override and clears
            // editLocal; attr still refers to the inherited attribute, so later steps only reset
            // the editors.
            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            if (attr == null)
            {
                return;
            }

            // Stays true while the changes apply to the attribute itself rather than to a new override
            bool editLocal = true;
            if (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr)))
            {
                // A locked inherited attribute can't be changed directly, so an override is
                // created first.
                if (attr.Locked)
                {
                    CreateOverriddenGraphicAttribute(attr,
                                                     attr.Expression.ExpectedExpressionType,
                                                     attr.Value,
                                                     attr.Locked,
                                                     attr.Visibility,
                                                     m_labelDescription.Text);
                    editLocal = false;
                }
            }
            if (editLocal)
            {
                // Unlocks the attribute itself while the changes still apply to it.
                attr.Locked = false;
            }
            UpdateLockedButton(attr);

            // The type is reset only when the combo is enabled; setting it raises the combo
            // handler, which changes the attribute's data type, fills the default value and
            // compiles.
            if (m_comboValueDataType.Enabled)
            {
                m_comboValueDataType.SelectedValue = CustomPropertyTypes.Boolean;
            }

            // The type is read back from the combo, so a disabled combo keeps the attribute's
            // current type.
            CustomPropertyTypes dataType = (CustomPropertyTypes)m_comboValueDataType.SelectedValue;
            UpdateDefaultValue(dataType);

            // Create an override
            if (editLocal && (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr))))
            {
                // Check if value has been changed
                if (attr.Value != m_expressionControl.ExpressionText)
                {
                    // An inherited attribute whose value differs from the new default gets an
                    // override here.
                    CreateOverriddenGraphicAttribute(attr,
                                                     attr.Expression.ExpectedExpressionType,
                                                     attr.Value,
                                                     attr.Locked,
                                                     attr.Visibility,
                                                     m_labelDescription.Text);
                    editLocal = false;
                }
            }
            if (editLocal)
            {
                // While editing the attribute itself, its value becomes the default now in the
                // editor.
                attr.Value = m_expressionControl.ExpressionText;
            }

            // Values of attributes that aren't constants are converted for display before going
            // into the row.
            String itemText = (attr.Type != aaGraphicAttributeType.Constant) ? GetItemText(attr.Value, 0)
                                                                               : attr.Value;
            m_listviewAttributes.Items[m_currentSelectedItem].SubItems[1].Text = itemText;
            m_buttonStaticText.IsStaticText = true;

            if (dataType == CustomPropertyTypes.String ||
               dataType == CustomPropertyTypes.Time ||
               dataType == CustomPropertyTypes.ElapsedTime)
            {
                // Text-like types are edited as plain strings after a clear; other types as
                // expressions.
                m_expressionControl.ExpressionEditType = aaExpressionEditType.String;
            }
            else
            {
                m_expressionControl.ExpressionEditType = aaExpressionEditType.Expression;
            }
            // Both assignments raise their change handlers, which update the attribute or create
            // an override on their own.
            m_radioPublicVisibility.Checked = true;
            m_labelDescription.Text = String.Empty;

            // Create an overridden attribute, if we meant to
            if (editLocal && (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr))))
            {
                // Check if value has been changed
                if (attr.Description != m_labelDescription.Text)
                {
                    // Only a differing description still needs an override at this point.
                    CreateOverriddenGraphicAttribute(attr,
                                                     attr.Expression.ExpectedExpressionType,
                                                     attr.Value,
                                                     attr.Locked,
                                                     attr.Visibility,
                                                     m_labelDescription.Text);
                    editLocal = false;
                }
            }
            if (editLocal)
            {
                // The attribute is compiled only when no override was created above.
                CompileCurrentGraphicAttribute(null);
            }
        }

        /// <summary>
        /// Recompiles every listed attribute and refreshes the status for the selection; ignored
        /// while events are suspended.
        /// </summary>
        private void m_buttonValidate_Click(object sender, EventArgs e)
        {
            if (m_suspendEvents) { return; }

            RecompileAll();


            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            UpdateStatusText(attr);
        }

        /// <summary>
        /// Toggles the lock of the selected attribute once setup is done, events aren't suspended
        /// and an item is selected.
        /// </summary>
        private void m_buttonLocked_Click(object sender, EventArgs e)
        {
            if (!m_initialized) { return; }
            if (m_suspendEvents) { return; }
            if (m_currentSelectedItem < 0) { return; }

            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            if (attr == null)
            {
                return;
            }

            // Check whether this is an overriden attribute
            if (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr)))
            {
                // An inherited or object-override attribute gets an override carrying the toggled
                // lock; the original keeps its lock.
                attr = CreateOverriddenGraphicAttribute(attr, attr.Expression.ExpectedExpressionType, attr.Value, !attr.Locked, attr.Visibility, attr.Description);
                
            }
            else
            {
                // Local attributes toggle in place.
                attr.Locked = !attr.Locked;
            }

            // Update the UI
            UpdateLockedButton(attr);
            // The status refreshes for the override when one was created, because attr was
            // replaced above.
            UpdateStatusText(attr);
        }

        /// <summary>
        /// Called when the Add button is pressed
        /// </summary>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // Adds an unnamed attribute, selects it and opens its name for editing; the name is
            // checked in AfterLabelEdit.
            if (m_suspendEvents)
            {
                return;
            }

            // Edits to the current item are saved before the selection moves to the new item.
            SaveCurrentItem();
            // Sorted by name ascending before the new row is appended.
            m_listviewAttributes.Sort(0, SortOrder.Ascending);

            // Start edit mode
            aaGraphicAttribute attr = m_graphicAttributeMgr.CreateAttribute();
            // The attribute is listed before it is added to the manager.
            ListViewItem item = AddAttribute(attr);

            // Set before selection so the selection handler finds this row as the current item.
            m_currentSelectedItem = item.Index;
            m_graphicAttributeMgr.Add(attr);

            // Selecting raises the selection handler, which loads the new, empty attribute into
            // the editors.
            item.Selected = true;
            // Recorded so AfterLabelEdit can remove this row and attribute if naming is canceled.
            m_newItemIndex = item.Index;

            UpdateListColumns();

            // Forced on because UpdateEnabledStatus may have turned label editing off; BeginEdit
            // needs it.
            m_listviewAttributes.LabelEdit = true;
            item.BeginEdit();

            // With a non-empty list and no attribute the status is cleared.
            UpdateStatusText(null);
            UpdateControlsVisibility();
        }

        private void UpdateControlsVisibility()
        {
            // Toggle the rest of the buttons based on whether there are attributes to edit
            bool haveAttributes = (m_listviewAttributes != null && m_listviewAttributes.Items != null && 
                                   m_listviewAttributes.Items.Count > 0);
            if (m_buttonCollapse != null)
            {
                // The collapse button is shown whenever one was supplied, whether or not there are
                // items.
                m_buttonCollapse.Visible = true;
            }

            // Editor, navigation, count and icon controls are shown only while the list has items;
            // Validate and Clear are left alone in WizardOptions mode.
            m_tablelayoutRightPanel.Visible = haveAttributes;
            m_buttonShowNext.Visible = haveAttributes;
            m_buttonShowPrevious.Visible = haveAttributes;
            m_countLabel.Visible = haveAttributes;
            m_propertyIcon.Visible = haveAttributes;
            if (m_symbolProperties != SymbolProperties.WizardOptions)
            {
                m_buttonValidate.Visible = haveAttributes;
                m_buttonClear.Visible = haveAttributes;
            }

            UpdateNoPropertiesLabel();
        }

        /// <summary>
        /// Called when the Delete button is pressed
        /// </summary>
        private void m_btnDelete_Click(object sender, EventArgs e)
        {
            // Ignored while events are suspended.
            if (m_suspendEvents)
            {
                return;
            }

            if (m_newItemAutoDeleted)
            {
                // When AfterLabelEdit has just removed a canceled new item, this click only clears
                // the flag, so it doesn't delete the item selected in its place.
                m_newItemAutoDeleted = false;
                return;
            }

            DeleteCurrentGraphicAttribute();
        }

        /// <summary>
        /// Called when the Restore button is pressed
        /// </summary>
        private void m_btnRestore_Click(object sender, EventArgs e)
        {
            // This is same as the remove override in the parent dialogs
            if (m_suspendEvents)
            {
                // Restore uses the delete routine: removing an override puts the base attribute
                // back in the same row.
                return;
            }

            DeleteCurrentGraphicAttribute();
        }

        #endregion

        #region Lock-up workaround
        /// <summary>
        /// Called when the timer ticks after the right title bar has been updated.
        /// </summary>
        private void m_itemSortTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so it ticks only once per Start.
            m_itemSortTimer.Stop();

            string scopedName = string.Empty;
            // Nothing is renamed
            if (m_listviewAttributes.Items.Count == 0) return;
            // Reset the current selection item
            if (m_currentSelectedItem >= 0)
            {
                // The current row's text is remembered so the same attribute can be found again
                // after sorting moves it.
                scopedName = m_listviewAttributes.Items[m_currentSelectedItem].Text;
            }

            // Sorts with the list's current column and order.
            m_listviewAttributes.Sort(m_listviewAttributes.CurrentSortColumn, m_listviewAttributes.CurrentSortOrder);

            // Select the sorted attribute with the name property
            foreach (ListViewItem itemAttribute in m_listviewAttributes.Items)
            {
                // The first row whose text matches becomes the selection again; with no match
                // m_currentSelectedItem keeps its old index.
                if (itemAttribute.Text == scopedName)
                {
                    m_currentSelectedItem = itemAttribute.Index;
                    itemAttribute.Selected = true;
                    itemAttribute.EnsureVisible();
                    break;
                }
            }
            // Enabled states and the position label follow the row found after sorting.
            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            UpdateEnabledStatus(attr);
            UpdateCurrentSelectedItemString();
        }
        #endregion        

        /// <summary>
        /// The combo's Tag holds the descriptor whose values it lists; a match means the option
        /// list is already loaded and needn't be rebuilt.
        /// </summary>
        private bool IsComboControlUpdated(PropertyDescriptor optionProperty)
        {
            PropertyDescriptor pd = m_comboValueDataType.Tag as PropertyDescriptor;
            if (pd != null)
            {
                    return pd.Equals(optionProperty);
            }
            return false;
        }

        /// <summary>
        /// This occurs when the selected item in the list view changes
        /// </summary>
        private void m_listviewAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wizard option selection: fill the combo with the property's options when they aren't
            // loaded yet, select the row's value, and show its description, name, icon and status.
            if (m_symbolProperties == SymbolProperties.WizardOptions)
            {
                if (m_listviewAttributes.SelectedItems.Count > 0)
                {
                    // The current index is updated before the editors are filled.
                    m_currentSelectedItem = m_listviewAttributes.SelectedItems[0].Index;

                    ListViewItem itm = m_listviewAttributes.SelectedItems[0];
                    if (itm != null)
                    {
                        PropertyDescriptor pd = itm.Tag as PropertyDescriptor;

                        if (!IsComboControlUpdated(pd))
                        {
                            UpdateWizardOptionDataSource(pd);
                            // The combo item is selected by the row's value text.
                            m_comboValueDataType.SelectedItem = itm.SubItems[1].Text;
                        }
                        // SubItems[2] holds the description and SubItems[0] the name in wizard
                        // option rows.
                        m_labelDescription.Text = itm.SubItems[2].Text;
                        m_rightPropName.Text = itm.SubItems[0].Text;
                        UpdateNavigationControls();
                        UpdateCurrentSelectedItemString();

                        UpdateLargeIcon(pd);
                        UpdateStatusText();
                    }
                }
            }
            else
            {
                // Custom property selection; ignored while the editors are being filled.
                if (m_suspendEvents) { return; }

                // This is to handle the case where we need to delete the new item.
                if (!(e is SelectionChangeEventArgs))
                {
                    // Events not carrying SelectionChangeEventArgs save the item being left before
                    // the new one is read; this is also the path CreateOverriddenGraphicAttribute
                    // and DeleteCurrentGraphicAttribute take by passing null.
                    m_newItemAutoDeleted = false;
                    SaveCurrentItem();
                }

                ListView.SelectedListViewItemCollection items = m_listviewAttributes.SelectedItems;
                if (items.Count == 0)
                {
                    return;
                }

                // A cleared selection leaves the editors as they are.
                m_currentSelectedItem = items[0].Index;

                aaGraphicAttribute attribute = m_listviewAttributes.Items[m_currentSelectedItem].Tag as aaGraphicAttribute;

                // If its a real time selection change, there is no need to refresh the UI.
                if (!(e is SelectionChangeEventArgs))
                {
                    // Only the full path reloads the editors; SelectionChangeEventArgs events only
                    // refresh enabled states and status below.
                    UpdateLargeIcon(attribute);

                    // Display the contents of the selected attribute
                    m_suspendEvents = true;

                    // Editor values are set while events are suspended so their handlers don't
                    // write them back into the attribute.
                    Visibility = attribute.Visibility;
                    m_labelDescription.Text = attribute.Description;
                    // History summary attributes select the HistorySummary entry; others select
                    // their data type.
                    m_comboValueDataType.SelectedValue = (CustomPropertyTypes)((attribute is aaHistorySummaryGraphicAttribute) ? ((int)CustomPropertyTypes.HistorySummary) : ((int)attribute.DataType));
                    // This control must be toggled BEFORE loading the data
                    DisplayTypeEditorControl((CustomPropertyTypes)m_comboValueDataType.SelectedValue);
                    if ((CustomPropertyTypes)m_comboValueDataType.SelectedValue != CustomPropertyTypes.HistorySummary)
                    {
                        m_expressionControl.LoadData(attribute.Expression);
                        m_expressionControl.UpdateErrorStatus();
                    }

                    // The title shows only the last token of the attribute's name.
                    m_rightPropName.Text = aaGraphicAttribute.GetLastHierarchicalNameToken(attribute.Name);
                    m_suspendEvents = false;
                }

                // Enabled states, input mode, status and position are refreshed on both paths.
                UpdateEnabledStatus(attribute);
                UpdateExpectedExpressionState(attribute);
                UpdateStatusText(attribute);
                UpdateCurrentSelectedItemString();
            }
        }


        /// <summary>
        /// This occurs before the the ListView label edit starts
        /// </summary>
        private void m_listviewAttributes_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Ignored while the editors are being filled.
            if (m_suspendEvents) { return; }

            // Invalid selections are allowed while a name is being typed; AfterLabelEdit blocks
            // them again.
            m_listviewAttributes.BlockInvalidSelection = false;
            // Navigation, Clear and Validate are disabled during the edit; UpdateEnabledStatus at
            // the end of AfterLabelEdit restores them.
            m_buttonShowPrevious.Enabled = false;
            m_buttonShowNext.Enabled = false;
            m_buttonClear.Enabled = false;
            m_buttonValidate.Enabled = false;
        }

        /// <summary>
        /// This occurs after the ListView label edit is complete
        /// </summary>
        private void m_listviewAttributes_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Runs after a name edit: removes a canceled new item, refuses renames of container
            // attributes, validates and applies new names, fills an empty value with the type's
            // default and re-sorts through the timer.
            if (m_suspendEvents || m_graphicAttributeMgr == null) { return; }
            // Invalid selections are blocked again now that editing has ended.
            m_listviewAttributes.BlockInvalidSelection = true;

            // Handle auto deleting the new item on cancel.
            if (m_newItemIndex != -1 && e.Label == null)
            {
                // A null label on a newly added row means naming was canceled, so the attribute
                // leaves the manager and the row leaves the list.
                m_graphicAttributeMgr.Remove(GetGraphicAttribute(m_newItemIndex));
                m_currentSelectedItem = -1;
                m_listviewAttributes.Items.RemoveAt(m_newItemIndex);

                // Make sure we haven't deleted the last item
                if (m_listviewAttributes.Items.Count > 0)
                {
                    // Set an offset so we wont pick the item we just removed
                    int offset = 0;
                    // Row 0 is selected in ascending order and the last row in descending order.
                    if (m_listviewAttributes.CurrentSortOrder == SortOrder.Descending)
                    {
                        offset = m_listviewAttributes.Items.Count - 1;
                    }
                    m_listviewAttributes.Items[offset].Selected = true;
                    m_listviewAttributes.Items[offset].EnsureVisible();
                    // The next Delete click is swallowed, so it doesn't delete the row just
                    // selected.
                    m_newItemAutoDeleted = true;
                }
            }

            ListView.SelectedListViewItemCollection items = m_listviewAttributes.SelectedItems;
            if (items.Count == 0)
            {
                // Without a selection the edit is canceled and the controls follow the item count.
                UpdateControlsVisibility();
                e.CancelEdit = true;
                return;
            }

            // Editor controls are shown directly, since the list now has at least one item.
            m_tablelayoutRightPanel.Visible = true;
            m_buttonShowNext.Visible = true;
            m_buttonShowPrevious.Visible = true;
            m_countLabel.Visible = true;
            m_propertyIcon.Visible = true;
            if (m_symbolProperties != SymbolProperties.WizardOptions)
            {
                m_buttonValidate.Visible = true;
                m_buttonClear.Visible = true;
            }


            // The rename target is the selected row's attribute.
            aaGraphicAttribute renameItem = items[0].Tag as aaGraphicAttribute;
            // Attributes inside a container can't be renamed; the edit is canceled with a warning.
            if (renameItem.IsInContainer)
            {
                e.CancelEdit = true;
                string text = String.Format(aaGraphicEditorResource.GetString("GraphicAttributes.CantRename"),
                                            renameItem.Name);
                MessageBox.Show(text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // A null label also arrives when the name was left unchanged; an empty existing name
            // reopens the editor, otherwise the list is re-sorted.
            if (e.Label == null && items.Count == 1)
            {
                int index = items[0].Index;
                string text = m_listviewAttributes.Items[index].Text;
                if (text == null || text.Length < 1)
                {
                    e.CancelEdit = true;
                    MessageBox.Show(aaGraphicEditorResource.GetString("NameEmpty"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    m_listviewAttributes.LabelEdit = true;
                    m_listviewAttributes.Items[index].BeginEdit();
                    return;
                }
                else if (m_itemSortTimer != null)
                {
                    m_itemSortTimer.Start();
                }
            }


            // A new name typed for a single selected row.
            if (e.Label != null && items.Count == 1)
            {
                int index = items[0].Index;
                string newName = e.Label;

                if (renameItem != null)
                {
                    // We need to sort after the rename takes place.
                    if (!renameItem.Name.Equals(newName, StringComparison.CurrentCultureIgnoreCase)
                        || newName == String.Empty)
                    {
                        string errorString;

                        // Names are validated only when they differ ignoring case or are empty, so
                        // a case-only change skips validation; a rejected name reopens the editor
                        // on the same row.
                        if (!m_graphicAttributeMgr.ValidateName(newName, out errorString))
                        {
                            MessageBox.Show(errorString, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            e.CancelEdit = true;
                            m_listviewAttributes.Items[index].Selected = true;
                            m_listviewAttributes.LabelEdit = true;
                            m_listviewAttributes.Items[index].BeginEdit();
                            return;
                        }
                    }

                    // The manager is renamed first and the attribute only if that succeeds; an
                    // exception reopens the editor with its message.
                    try
                    {
                        m_graphicAttributeMgr.Rename(renameItem.Name, newName);
                        renameItem.Name = newName;
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        e.CancelEdit = true;
                        m_listviewAttributes.Items[index].Selected = true;
                        m_listviewAttributes.LabelEdit = true;
                        m_listviewAttributes.Items[index].BeginEdit();
                        return;
                    }
                    // The title and icon follow the renamed attribute, and focus moves to the data
                    // type combo.
                    m_rightPropName.Text = renameItem.Name;
                    m_listviewAttributes.Items[m_currentSelectedItem].ImageIndex = this.GetImageIndex(renameItem);
                    // Put the focus directly on the data type combo box control instead.                    
                    m_comboValueDataType.Focus();

                    // A freshly named attribute with no value, other than a history summary, gets
                    // the default for the combo's current type, and its row shows that value.
                    if (renameItem.Value == string.Empty && !(renameItem is aaHistorySummaryGraphicAttribute))
                    {
                        // Create a default value automatically.
                        CustomPropertyTypes dataType = (CustomPropertyTypes)m_comboValueDataType.SelectedValue;

                        // Set up default data and call update default value.
                        this.UpdateDefaultValue(dataType);

                        renameItem.Value = m_expressionControl.ExpressionText;
                        string itemText = (renameItem.Type != aaGraphicAttributeType.Constant) ? GetItemText(renameItem.Value, 0) : renameItem.Value;
                        m_listviewAttributes.Items[m_currentSelectedItem].SubItems[1].Text = itemText;
                    }

                    // Sorting is done on the timer tick, after the edit has finished.
                    if (m_itemSortTimer != null)
                    {
                        m_itemSortTimer.Start();
                    }
                }
            }

            // Enabled states, status and column widths follow the renamed attribute.
            UpdateEnabledStatus(renameItem);
            UpdateStatusText(renameItem);
            UpdateListColumns();

            // For attribute add
            m_newItemIndex = -1;
        }


        /// <summary>
        /// Called when the ListView control detects a key press
        /// </summary>
        private void m_listviewAttributes_KeyDown(object sender, KeyEventArgs e)
        {
            // Ignored while the editors are being filled.
            if (m_suspendEvents) { return; }

            // Delete acts only when a visible and enabled Delete or Restore button would; the key
            // is marked handled either way.
            if (e.KeyCode == Keys.Delete)
            {
                // Here we do not want to just check the visibility but also if the button is enabled or not.
                if ((m_buttonDelete.Visible && m_buttonDelete.Enabled) ||
                    (m_buttonRestore.Visible && m_buttonRestore.Enabled))
                {
                    DeleteCurrentGraphicAttribute();
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2 && m_currentSelectedItem >= 0 && m_listviewAttributes.LabelEdit == true)
            {
                // F2 starts renaming the current row when label editing is allowed.
                m_listviewAttributes.Items[m_currentSelectedItem].BeginEdit();
            }
        }

        /// <summary>
        /// Called when the control is resized
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // The base resize runs first so the list's new width is used.
            base.OnResize(e);
            
            // Columns are resized only after setup, when the list exists with its columns.
            if (m_initialized)
            {
                UpdateListColumns();
            }

            if (m_symbolProperties == SymbolProperties.WizardOptions)
            {
                // In WizardOptions the combo matches the description box width.
                m_comboValueDataType.Width = m_labelDescription.Width;
            }
        }

        /// <summary>
        /// This event is called when the the expression button is pushed
        /// It it to toggle the input to either static text or an expression
        /// </summary>
        private void m_buttonStaticText_Click(object sender, EventArgs e)
        {
            // Switches the selected attribute between static text and expression input; ignored
            // while events are suspended.
            if (m_suspendEvents) { return; }

            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);

            // The button's state gives the expected type: String for static text, Script
            // otherwise.
            aaExpressionType expressionType = m_buttonStaticText.IsStaticText ? aaExpressionType.String : aaExpressionType.Script;

            // Check whether this is an overriden attribute
            if (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr)))
            {
                // An inherited attribute whose expected type would change gets an override
                // carrying the new type.
                if (attr.Expression.ExpectedExpressionType != expressionType)
                {
                    CreateOverriddenGraphicAttribute(attr,
                                                     expressionType,
                                                     attr.Value,
                                                     attr.Locked,
                                                     attr.Visibility,
                                                     m_labelDescription.Text);
                }
            }
            // The editor mode and enabled states follow the button.
            UpdateExpectedExpressionState(attr);
            UpdateEnabledStatus(attr);
        }

        /// <summary>
        /// Called when the data value type combo box has updated.  This is for custom properties only.
        /// </summary>
        private void m_comboValueDataType_SelectedValueChanged(object sender, EventArgs e)
        {
            // In WizardOptions the handler only reports the chosen value for the combo's property
            // to UpdateWizardOptionValue, unless the data source is being rebuilt.
            if (m_symbolProperties == SymbolProperties.WizardOptions)
            {
                if (m_updatingDataSource) { return; }

                UpdateWizardOptionValue(m_comboValueDataType.Tag as PropertyDescriptor);

                return;
            }

            // Custom properties: ignored before setup, while the editors are being filled, or
            // while the combo has no value.
            if (!m_initialized) { return; }
            if (m_suspendEvents) { return; }

            object selectedValue = m_comboValueDataType.SelectedValue;
            if (selectedValue == null)
            {
                return;
            }
            CustomPropertyTypes dataType = (CustomPropertyTypes)selectedValue;

            // The editor row is swapped first, so the history summary editor exists before it is
            // used below.
            DisplayTypeEditorControl(dataType);

            if (m_currentSelectedItem >= 0)
            {
                // Only a selected attribute takes the new type.
                aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
                if (dataType != CustomPropertyTypes.HistorySummary)
                {
                    // History summary keeps the attribute's data type; other choices set it by
                    // casting the combo value.
                    attr.DataType = (aaDataType)dataType;
                }
                // automatically set EditType after data type is set
                if (dataType == CustomPropertyTypes.String ||
                    dataType == CustomPropertyTypes.Time ||
                    dataType == CustomPropertyTypes.ElapsedTime)
                {
                    // Text-like types switch to string input right away.
                    m_expressionControl.ExpressionEditType = aaExpressionEditType.String;
                }

                // The default value replaces any earlier text, then the input mode, enabled states
                // and a compile follow.
                UpdateDefaultValue(dataType);
                UpdateExpectedExpressionState(attr);
                UpdateEnabledStatus(attr);
                CompileCurrentGraphicAttribute(null);
            }
        }

        /// <summary>
        /// Swaps row 1 of the right-hand table between the expression controls and the history
        /// summary editor, and converts the selected attribute between the plain and history
        /// summary kinds. The table grows by 132 pixels when the history editor goes in and shrinks
        /// by the same amount when it comes out, so the two branches must stay paired.
        /// </summary>
        private void DisplayTypeEditorControl(CustomPropertyTypes customPropertyType)
        {
            if (customPropertyType == CustomPropertyTypes.HistorySummary)
            {
                // Show HistorySummary edit control
                if (!m_isHistorySummary)
                {
                    // Layout is suspended while controls move between rows and resumed once the
                    // new row is in place.
                    m_tablelayoutRightPanel.SuspendLayout();
                    // The history editor takes the expression label's tab position.
                    int tabIndex = m_labelExpression.TabIndex;
                    m_tablelayoutRightPanel.Controls.Remove(m_labelExpression);
                    m_tablelayoutRightPanel.Controls.Remove(m_buttonStaticText);
                    m_tablelayoutRightPanel.Controls.Remove(m_expressionControl);

                    if (historySummaryEditControl == null)
                    {
                        // The editor is created once with the same browse, display and expression
                        // callbacks as the expression editor and with its own compile path.
                        historySummaryEditControl = new aaHistorySummaryEditControl();
                        historySummaryEditControl.Margin = new Padding(0, 0, 0, 0);
                        historySummaryEditControl.Dock = DockStyle.Fill;
                        historySummaryEditControl.TabIndex = tabIndex;
                        historySummaryEditControl.Initialize(m_graphicElement, m_galaxyBrowserInit, m_GraphicEditorSite,
                                                        m_expressionControl_OnBrowseButtonPressed,
                                                        m_expressionControl_GetDisplayText,
                                                        m_expressionControl_GetExpressionText,
                                                        CompileCurrentHistorySummaryGraphicAttribute);
                    }

                    // The history editor spans four columns of row 1, which then sizes to its
                    // content.
                    m_tablelayoutRightPanel.Controls.Add(historySummaryEditControl, 1, 1);
                    m_tablelayoutRightPanel.SetColumnSpan(historySummaryEditControl, 4);
                    m_tablelayoutRightPanel.RowStyles[1].SizeType = SizeType.AutoSize;
                    m_tablelayoutRightPanel.Height += 132;
                    m_tablelayoutRightPanel.ResumeLayout();
                    m_isHistorySummary = true;
                }

                // Make sure the attribute is ready.
                aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
                // LoadData may return a different attribute than it was given; that one replaces
                // the old in the row and in the manager.
                aaGraphicAttribute newAttr = historySummaryEditControl.LoadData(attr);
                if (attr != newAttr)
                {
                    SetGraphicAttribute(m_currentSelectedItem, newAttr);
                    m_graphicAttributeMgr.Remove(attr);
                    m_graphicAttributeMgr.Add(newAttr);
                }
            }
            else
            {
                // Show default controls
                if (m_isHistorySummary)
                {
                    // The expression label, static text button and expression editor return to
                    // their designer cells, and row 1 goes back to a percentage size.
                    m_tablelayoutRightPanel.SuspendLayout();
                    m_tablelayoutRightPanel.Controls.Remove(historySummaryEditControl);
                    m_tablelayoutRightPanel.Controls.Add(m_labelExpression, 1, 1);
                    m_tablelayoutRightPanel.Controls.Add(m_buttonStaticText, 2, 1);
                    m_tablelayoutRightPanel.Controls.Add(m_expressionControl, 3, 1);
                    m_tablelayoutRightPanel.SetColumnSpan(m_expressionControl, 2);
                    m_tablelayoutRightPanel.RowStyles[1].SizeType = SizeType.Percent;
                    m_tablelayoutRightPanel.Height -= 132;
                    m_tablelayoutRightPanel.ResumeLayout();

                    // While events are suspended, as when a selected attribute is loaded, only the
                    // controls are swapped and the attribute is left alone.
                    if (!m_suspendEvents)
                    {
                        aaHistorySummaryGraphicAttribute attr = (aaHistorySummaryGraphicAttribute)GetGraphicAttribute(m_currentSelectedItem);
                        if (attr != null)
                        {
                            // The history summary attribute is converted to a plain attribute,
                            // which replaces it in the row and the manager and is loaded into the
                            // expression editor.
                            aaGraphicAttribute newAttr = aaHistorySummaryGraphicAttribute.ConvertToBase(attr);
                            SetGraphicAttribute(m_currentSelectedItem, newAttr);
                            m_graphicAttributeMgr.Remove(attr);
                            m_graphicAttributeMgr.Add(newAttr);

                            m_expressionControl.LoadData(newAttr.Expression);
                        }
                    }
                    // Marks the expression controls as shown.
                    m_isHistorySummary = false;
                }
            }
        }

        /// <summary>
        /// This occurs when the mouse hovers over the Value Type combo box
        /// </summary>
        private void m_comboValueDataType_MouseHover(object sender, EventArgs e)
        {
            // Only wizard option values get a tooltip, and only when their text is wider than the
            // combo minus a scroll bar width; otherwise the tooltip is removed.
            if (m_symbolProperties == SymbolProperties.WizardOptions)
            {
                // Check whether the displayed text is being truncated
                if (TextRenderer.MeasureText(m_comboValueDataType.Text, m_comboValueDataType.Font).Width > m_comboValueDataType.Width - SystemInformation.VerticalScrollBarWidth)
                {
                    m_toolTip.SetToolTip(m_comboValueDataType, m_comboValueDataType.Text);
                }
                else
                {
                    m_toolTip.SetToolTip(m_comboValueDataType, null);
                }
            }
        }

        /// <summary>
        /// Hook for subclasses to fill the combo with a wizard option's values; this class does
        /// nothing.
        /// </summary>
        protected virtual void UpdateWizardOptionDataSource(PropertyDescriptor property) { }

        /// <summary>
        /// Hook for subclasses to apply the combo's chosen value to a wizard option; this class
        /// does nothing.
        /// </summary>
        protected virtual void UpdateWizardOptionValue(PropertyDescriptor property) { }

        #region m_expressionControl control callbacks
        /// <summary>
        /// Callback from the aaGenericExpressionEdit control.  This handles the Galaxy Browser callback.
        /// </summary>
        protected virtual bool m_expressionControl_OnBrowseButtonPressed(object sender)
        {
            // Embedded symbols browse in the embedded symbol context; other elements in the
            // constant parameter context.
            aaCompileContext compileContext = aaCompileContext.ConstantParameter;
            if (m_graphicElement is aaEmbeddedSymbol)
            {
                compileContext = aaCompileContext.EmbeddedSymbolParameter;
            }

            // This is needed to force the appropriate compile context in the galaxy browser.
            m_galaxyBrowserInit.CompileContext = compileContext;

            // Push the attributes in the graphic element.
            m_graphicElement.SuspendPropertyChangeEvents();

            // The element's own manager is cloned and kept, then the element gets a clone of this
            // dialog's manager, so the browser sees attributes still being edited here; the kept
            // clone is put back afterwards.
            aaGraphicAttributeManager graphicAttributeMgr = m_graphicElement.GraphicAttributeMgr.Clone();
            m_graphicElement.GraphicAttributeMgr = m_graphicAttributeMgr.Clone();

            aaGenericExpressionEdit edit = sender as aaGenericExpressionEdit;
            if (edit != null)
            {
                // The browser opens only when the sender is an aaGenericExpressionEdit.
                edit.ShowGalaxyBrowser(false);
            }

            // Restore the attributes in the graphic element.
            m_graphicElement.GraphicAttributeMgr = graphicAttributeMgr;

            // Change events resume after the element has its attributes back.
            m_graphicElement.ResumePropertyChangeEvents();

            return false;
        }
        /// <summary>
        /// This function is used to hook the methods that modify the expression text before it is displayed.
        /// Delegate one custom property text to appropriate expression text when needed.
        /// </summary>
        protected virtual string m_expressionControl_GetExpressionText(object sender, string displayText)
        {
            // Hook that turns displayed text into expression text; this class returns it
            // unchanged.
            return displayText;
        }

        /// <summary>
        /// This function is used to hook the methods that modify the expression text before it is displayed.
        /// Delegate one custom expression text to appropriate display text when loading.
        /// </summary>
        protected virtual string m_expressionControl_GetDisplayText(object sender, string expressionText)
        {
            // Hook that turns expression text into displayed text; this class returns it
            // unchanged.
            return expressionText;
        }
        #endregion

        #region Radio button handlers
        /// <summary>
        /// This occurs when the Public visibility radio button is pressed
        /// </summary>
        private void m_radioPublicVisibility_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios raise CheckedChanged when the choice moves, so only the newly checked
            // one updates the attribute.
            if (m_suspendEvents) { return; }

            if (m_radioPublicVisibility.Checked == true)
            {
                UpdateVisibilityType(aaGraphicAttributeVisibility.Public);
            }
        }

        /// <summary>
        /// This occurs when the Private visibility radio button is pressed
        /// </summary>
        private void m_radioPrivateVisibility_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule for the Private radio.
            if (m_suspendEvents) { return; }
            if (m_radioPrivateVisibility.Checked == true)
            {
                UpdateVisibilityType(aaGraphicAttributeVisibility.Private);
            }
        }

        /// <summary>
        /// This routine updates the visibility type in the currently selected attribute
        /// </summary>
        private void UpdateVisibilityType(aaGraphicAttributeVisibility visibilityType)
        {
            // Ignored before setup finishes and when nothing is selected.
            if (!m_initialized)
            {
                return;
            }

            if (m_currentSelectedItem >= 0)
            {
                aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
                // A selected row whose tag isn't an attribute is left alone.
                if (attr == null)
                {
                    return;
                }
                // Check whether this is an overriden attribute
                if (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr)))
                {
                    // Check if value has been changed
                    if (attr.Visibility != visibilityType)
                    {
                        // Create an override.
                        CreateOverriddenGraphicAttribute(attr,
                                                         attr.Expression.ExpectedExpressionType,
                                                         attr.Value,
                                                         attr.Locked,
                                                         visibilityType,
                                                         attr.Description);
                    }
                    else
                    {
                        // An unchanged visibility on an inherited attribute is written directly,
                        // creating no override.
                        attr.Visibility = visibilityType;
                    }
                }
                else
                {
                    // Local attributes change in place.
                    attr.Visibility = visibilityType;
                }

                // Enabled states are refreshed for the original attribute even when an override
                // was just created, since attr isn't replaced here.
                UpdateEnabledStatus(attr);
            }
        }
        #endregion       

        /// <summary>
        /// This event handler occurs when the text in the the Description edit control has been updated
        /// </summary>
        private void m_labelDescription_TextChanged(object sender, EventArgs e)
        {
            // Description edits reach attributes only for custom properties with a selected item
            // and events not suspended.
            if (m_symbolProperties == SymbolProperties.WizardOptions) { return; }
            if (m_suspendEvents) { return; }
            if (m_currentSelectedItem < 0) { return; }

            aaGraphicAttribute attr = GetGraphicAttribute(m_currentSelectedItem);
            // Check whether this is an overriden attribute
            if (!IsLocal(attr) || (attr.IsObjectOverride && !IsOverridden(attr)))
            {
                // Check if value has been changed
                if (attr.Description != m_labelDescription.Text)
                {
                    // Create an override
                    CreateOverriddenGraphicAttribute(attr,
                                                    attr.Expression.ExpectedExpressionType,
                                                    attr.Value,
                                                    attr.Locked,
                                                    attr.Visibility,
                                                    m_labelDescription.Text);
                    // Once an override carries the new description, the inherited attribute is
                    // left untouched.
                    return;
                }
            }
            // Local attributes, and inherited ones whose description already matches, take the
            // text directly.
            attr.Description = m_labelDescription.Text;
        }

        /// <summary>
        ///  Release both managed and unmanaged resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing; the base class and the font
            // reset run in both cases.
            if (disposing)
            {
                if (m_comboValueDataType != null)
                {
                    // Detaches the combo's hover and value handlers before the components go away.
                    m_comboValueDataType.MouseHover -= new EventHandler(m_comboValueDataType_MouseHover);
                    m_comboValueDataType.SelectedValueChanged -= new EventHandler(m_comboValueDataType_SelectedValueChanged);
                }
                if (components != null)
                {
                    // Disposes the designer container and the components it holds.
                    components.Dispose();
                }
                // References to the element and browser setup are dropped but not disposed; the
                // control doesn't dispose them.
                m_graphicElement = null;
                m_galaxyBrowserInit = null;
                if (m_itemSortTimer != null)
                {
                    // The timer exists only in CustomProperties mode.
                    m_itemSortTimer.Dispose();
                    m_itemSortTimer = null;
                }
                if (m_graphicAttributeMgr != null)
                {
                    // The manager given through GraphicAttributeMgr is disposed here, so callers
                    // must not use it after disposing this control.
                    m_graphicAttributeMgr.Dispose();
                    m_graphicAttributeMgr = null;
                }
                if (m_imageListLarge != null)
                {
                    // Each image list and lock image is disposed and its field cleared.
                    m_imageListLarge.Dispose();
                    m_imageListLarge = null;
                }
                if (m_imageList != null)
                {
                    m_imageList.Dispose();
                    m_imageList = null;
                }
                if (m_imageLockedEnabled != null)
                {
                    m_imageLockedEnabled.Dispose();
                    m_imageLockedEnabled = null;
                }
                if (m_imageLockedDisabled != null)
                {
                    m_imageLockedDisabled.Dispose();
                    m_imageLockedDisabled = null;
                }
                if (m_imageUnlockedEnabled != null)
                {
                    m_imageUnlockedEnabled.Dispose();
                    m_imageUnlockedEnabled = null;
                }
                if (m_imageUnlockedDisabled != null)
                {
                    m_imageUnlockedDisabled.Dispose();
                    m_imageUnlockedDisabled = null;
                }
                if (m_imageLockedInParentDisabled != null)
                {
                    m_imageLockedInParentDisabled.Dispose();
                    m_imageLockedInParentDisabled = null;
                }
            }
            // Base disposal runs before the font is reset to its inherited value.
            base.Dispose(disposing);
            ResetFont();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.PictureBox m_lineLeftSeparator;
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(aaSymbolPropertiesBaseControl));
            System.Windows.Forms.PictureBox m_lineRightSeparator;
            this.m_labelDescriptionTitle = new Label();
            this.m_toolTip = new ToolTip(this.components);
            this.m_buttonRestore = new aaFlatButton();
            this.m_buttonDelete = new aaFlatButton();
            this.m_buttonAdd = new aaFlatButton();
            this.m_buttonLocked = new aaFlatButton();
            this.m_buttonShowNext = new aaFlatButton();
            this.m_buttonShowPrevious = new aaFlatButton();
            this.m_buttonClear = new aaFlatButton();
            this.m_buttonValidate = new aaFlatButton();
            this.m_labelVisibilityTitle = new Label();
            this.m_comboValueDataType = new ComboBox();
            this.m_splitPrimaryContainer = new SplitContainer();
            this.m_splitLeftSide = new SplitContainer();
            this.m_leftTopPanel = new Panel();
            this.m_noPropertiesConfiguredText = new Label();
            this.m_listviewAttributes = new aaGraphicAttributeListView();
            this.nameColumn = new ColumnHeader();
            this.valueColumn = new ColumnHeader();
            this.m_leftTitlePanel = new aaCustomBorderPanel();
            this.m_labelCustomPropertiesTitle = new Label();
            this.m_leftSideMiddleTopBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_leftBottomPanel = new Panel();
            this.m_labelStatus = new Label();
            this.m_labelStatusTitle = new Label();
            this.m_leftSideMiddleBottomBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_leftSideBottomBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_leftSideRightBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_rightSideLeftBorder = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_rightTopPanel = new Panel();
            this.m_tablelayoutRightPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_labelDataTypeReferenceText = new System.Windows.Forms.Label();
            this.m_labelDescription = new System.Windows.Forms.TextBox();
            this.m_radioPrivateVisibility = new System.Windows.Forms.RadioButton();
            this.m_buttonStaticText = new aaGenericStaticTextButton();
            this.m_labelDataType = new Label();
            this.m_radioPublicVisibility = new RadioButton();
            this.m_labelExpression = new Label();
            this.m_expressionControl = new aaGenericExpressionEdit();
            this.m_rightTitlePanel = new aaCustomBorderPanel();
            this.m_countLabel = new Label();
            this.m_propertyIcon = new PictureBox();
            this.m_rightElementName = new Label();
            this.m_rightPropName = new Label();
            this.m_rightSideBottomBorder = new aaCustomBorderPanel();
            m_lineLeftSeparator = new PictureBox();
            m_lineRightSeparator = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(m_lineLeftSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_lineRightSeparator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitPrimaryContainer)).BeginInit();
            this.m_splitPrimaryContainer.Panel1.SuspendLayout();
            this.m_splitPrimaryContainer.Panel2.SuspendLayout();
            this.m_splitPrimaryContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitLeftSide)).BeginInit();
            this.m_splitLeftSide.Panel1.SuspendLayout();
            this.m_splitLeftSide.Panel2.SuspendLayout();
            this.m_splitLeftSide.SuspendLayout();
            this.m_leftTopPanel.SuspendLayout();
            this.m_leftTitlePanel.SuspendLayout();
            this.m_leftBottomPanel.SuspendLayout();
            this.m_rightTopPanel.SuspendLayout();
            this.m_tablelayoutRightPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_rightTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lineLeftSeparator
            // 
            resources.ApplyResources(m_lineLeftSeparator, "m_lineLeftSeparator");
            m_lineLeftSeparator.BackColor = System.Drawing.SystemColors.ControlText;
            m_lineLeftSeparator.Name = "m_lineLeftSeparator";
            m_lineLeftSeparator.TabStop = false;
            // 
            // m_lineRightSeparator
            // 
            resources.ApplyResources(m_lineRightSeparator, "m_lineRightSeparator");
            m_lineRightSeparator.BackColor = System.Drawing.SystemColors.ControlText;
            m_lineRightSeparator.Name = "m_lineRightSeparator";
            m_lineRightSeparator.TabStop = false;
            // 
            // m_labelDescriptionTitle
            // 
            resources.ApplyResources(this.m_labelDescriptionTitle, "m_labelDescriptionTitle");
            this.m_labelDescriptionTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_labelDescriptionTitle.Name = "m_labelDescriptionTitle";
            // 
            // m_buttonRestore
            // 
            resources.ApplyResources(this.m_buttonRestore, "m_buttonRestore");
            this.m_buttonRestore.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonRestore.DrawBorderAllways = false;
            this.m_buttonRestore.Hover = false;
            this.m_buttonRestore.Image = null;
            this.m_buttonRestore.Name = "m_buttonRestore";
            this.m_buttonRestore.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonRestore, resources.GetString("m_buttonRestore.ToolTip"));
            this.m_buttonRestore.Click += new System.EventHandler(this.m_btnRestore_Click);
            // 
            // m_buttonDelete
            // 
            resources.ApplyResources(this.m_buttonDelete, "m_buttonDelete");
            this.m_buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonDelete.DrawBorderAllways = false;
            this.m_buttonDelete.Hover = false;
            this.m_buttonDelete.Image = null;
            this.m_buttonDelete.Name = "m_buttonDelete";
            this.m_buttonDelete.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonDelete, resources.GetString("m_buttonDelete.ToolTip"));
            this.m_buttonDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // m_buttonAdd
            // 
            resources.ApplyResources(this.m_buttonAdd, "m_buttonAdd");
            this.m_buttonAdd.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonAdd.DrawBorderAllways = false;
            this.m_buttonAdd.Hover = false;
            this.m_buttonAdd.Image = null;
            this.m_buttonAdd.Name = "m_buttonAdd";
            this.m_buttonAdd.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonAdd, resources.GetString("m_buttonAdd.ToolTip"));
            this.m_buttonAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_buttonLocked
            // 
            resources.ApplyResources(this.m_buttonLocked, "m_buttonLocked");
            this.m_buttonLocked.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonLocked.DrawBorderAllways = false;
            this.m_buttonLocked.Hover = false;
            this.m_buttonLocked.Image = null;
            this.m_buttonLocked.Name = "m_buttonLocked";
            this.m_buttonLocked.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonLocked, resources.GetString("m_buttonLocked.ToolTip"));
            this.m_buttonLocked.Click += new System.EventHandler(this.m_buttonLocked_Click);
            // 
            // m_buttonShowNext
            // 
            resources.ApplyResources(this.m_buttonShowNext, "m_buttonShowNext");
            this.m_buttonShowNext.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowNext.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonShowNext.DrawBorderAllways = false;
            this.m_buttonShowNext.Hover = false;
            this.m_buttonShowNext.Image = null;
            this.m_buttonShowNext.Name = "m_buttonShowNext";
            this.m_buttonShowNext.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonShowNext, resources.GetString("m_buttonShowNext.ToolTip"));
            // 
            // m_buttonShowPrevious
            // 
            resources.ApplyResources(this.m_buttonShowPrevious, "m_buttonShowPrevious");
            this.m_buttonShowPrevious.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonShowPrevious.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonShowPrevious.DrawBorderAllways = false;
            this.m_buttonShowPrevious.Hover = false;
            this.m_buttonShowPrevious.Image = null;
            this.m_buttonShowPrevious.Name = "m_buttonShowPrevious";
            this.m_buttonShowPrevious.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonShowPrevious, resources.GetString("m_buttonShowPrevious.ToolTip"));
            // 
            // m_buttonClear
            // 
            resources.ApplyResources(this.m_buttonClear, "m_buttonClear");
            this.m_buttonClear.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonClear.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonClear.DrawBorderAllways = false;
            this.m_buttonClear.Hover = false;
            this.m_buttonClear.Image = null;
            this.m_buttonClear.Name = "m_buttonClear";
            this.m_buttonClear.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonClear, resources.GetString("m_buttonClear.ToolTip"));
            // 
            // m_buttonValidate
            // 
            resources.ApplyResources(this.m_buttonValidate, "m_buttonValidate");
            this.m_buttonValidate.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonValidate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_buttonValidate.DrawBorderAllways = false;
            this.m_buttonValidate.Hover = false;
            this.m_buttonValidate.Image = null;
            this.m_buttonValidate.Name = "m_buttonValidate";
            this.m_buttonValidate.Selected = false;
            this.m_toolTip.SetToolTip(this.m_buttonValidate, resources.GetString("m_buttonValidate.ToolTip"));
            // 
            // m_labelVisibilityTitle
            // 
            resources.ApplyResources(this.m_labelVisibilityTitle, "m_labelVisibilityTitle");
            this.m_labelVisibilityTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_labelVisibilityTitle.Name = "m_labelVisibilityTitle";
            // 
            // m_comboValueDataType
            // 
            resources.ApplyResources(this.m_comboValueDataType, "m_comboValueDataType");
            this.m_comboValueDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboValueDataType.Name = "m_comboValueDataType";
            this.m_comboValueDataType.SelectedValueChanged += new System.EventHandler(this.m_comboValueDataType_SelectedValueChanged);
            this.m_comboValueDataType.MouseHover += new System.EventHandler(this.m_comboValueDataType_MouseHover);
            // 
            // m_splitPrimaryContainer
            // 
            resources.ApplyResources(this.m_splitPrimaryContainer, "m_splitPrimaryContainer");
            this.m_splitPrimaryContainer.Name = "m_splitPrimaryContainer";
            // 
            // m_splitPrimaryContainer.Panel1
            // 
            this.m_splitPrimaryContainer.Panel1.Controls.Add(this.m_splitLeftSide);
            this.m_splitPrimaryContainer.Panel1.Controls.Add(this.m_leftSideBottomBorder);
            this.m_splitPrimaryContainer.Panel1.Controls.Add(this.m_leftSideRightBorder);
            // 
            // m_splitPrimaryContainer.Panel2
            // 
            this.m_splitPrimaryContainer.Panel2.Controls.Add(this.m_rightSideLeftBorder);
            this.m_splitPrimaryContainer.Panel2.Controls.Add(this.m_rightTopPanel);
            this.m_splitPrimaryContainer.Panel2.Controls.Add(this.m_rightSideBottomBorder);
            this.m_splitPrimaryContainer.TabStop = false;
            this.m_splitPrimaryContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitPrimaryContainer_SplitterMoved);
            // 
            // m_splitLeftSide
            // 
            resources.ApplyResources(this.m_splitLeftSide, "m_splitLeftSide");
            this.m_splitLeftSide.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.m_splitLeftSide.Name = "m_splitLeftSide";
            // 
            // m_splitLeftSide.Panel1
            // 
            this.m_splitLeftSide.Panel1.Controls.Add(this.m_leftTopPanel);
            this.m_splitLeftSide.Panel1.Controls.Add(this.m_leftSideMiddleTopBorder);
            // 
            // m_splitLeftSide.Panel2
            // 
            this.m_splitLeftSide.Panel2.Controls.Add(this.m_leftBottomPanel);
            this.m_splitLeftSide.Panel2.Controls.Add(this.m_leftSideMiddleBottomBorder);
            this.m_splitLeftSide.TabStop = false;
            this.m_splitLeftSide.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_splitLeftSide_SplitterMoved);
            // 
            // m_leftTopPanel
            // 
            resources.ApplyResources(this.m_leftTopPanel, "m_leftTopPanel");
            this.m_leftTopPanel.Controls.Add(this.m_noPropertiesConfiguredText);
            this.m_leftTopPanel.Controls.Add(this.m_listviewAttributes);
            this.m_leftTopPanel.Controls.Add(this.m_leftTitlePanel);
            this.m_leftTopPanel.Name = "m_leftTopPanel";
            // 
            // m_noPropertiesConfiguredText
            // 
            resources.ApplyResources(this.m_noPropertiesConfiguredText, "m_noPropertiesConfiguredText");
            this.m_noPropertiesConfiguredText.BackColor = System.Drawing.Color.Transparent;
            this.m_noPropertiesConfiguredText.Name = "m_noPropertiesConfiguredText";
            // 
            // m_listviewAttributes
            // 
            resources.ApplyResources(this.m_listviewAttributes, "m_listviewAttributes");
            this.m_listviewAttributes.BlockInvalidSelection = true;
            this.m_listviewAttributes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_listviewAttributes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.valueColumn});
            this.m_listviewAttributes.FullRowSelect = true;
            this.m_listviewAttributes.HideSelection = false;
            this.m_listviewAttributes.ItemEdit = false;
            this.m_listviewAttributes.LabelEdit = true;
            this.m_listviewAttributes.MultiSelect = false;
            this.m_listviewAttributes.Name = "m_listviewAttributes";
            this.m_listviewAttributes.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_listviewAttributes.UseCompatibleStateImageBehavior = false;
            this.m_listviewAttributes.View = System.Windows.Forms.View.Details;
            this.m_listviewAttributes.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_listviewAttributes_AfterLabelEdit);
            this.m_listviewAttributes.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.m_listviewAttributes_BeforeLabelEdit);
            this.m_listviewAttributes.SelectedIndexChanged += new System.EventHandler(this.m_listviewAttributes_SelectedIndexChanged);
            this.m_listviewAttributes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_listviewAttributes_KeyDown);
            // 
            // nameColumn
            // 
            resources.ApplyResources(this.nameColumn, "nameColumn");
            // 
            // valueColumn
            // 
            resources.ApplyResources(this.valueColumn, "valueColumn");
            // 
            // m_leftTitlePanel
            // 
            resources.ApplyResources(this.m_leftTitlePanel, "m_leftTitlePanel");
            this.m_leftTitlePanel.Controls.Add(m_lineLeftSeparator);
            this.m_leftTitlePanel.Controls.Add(this.m_buttonRestore);
            this.m_leftTitlePanel.Controls.Add(this.m_buttonDelete);
            this.m_leftTitlePanel.Controls.Add(this.m_buttonAdd);
            this.m_leftTitlePanel.Controls.Add(this.m_labelCustomPropertiesTitle);
            this.m_leftTitlePanel.GradientStopPosition = 0;
            this.m_leftTitlePanel.Name = "m_leftTitlePanel";
            // 
            // m_labelCustomPropertiesTitle
            // 
            resources.ApplyResources(this.m_labelCustomPropertiesTitle, "m_labelCustomPropertiesTitle");
            this.m_labelCustomPropertiesTitle.BackColor = System.Drawing.Color.Transparent;
            this.m_labelCustomPropertiesTitle.ForeColor = System.Drawing.Color.Black;
            this.m_labelCustomPropertiesTitle.Name = "m_labelCustomPropertiesTitle";
            // 
            // m_leftSideMiddleTopBorder
            // 
            resources.ApplyResources(this.m_leftSideMiddleTopBorder, "m_leftSideMiddleTopBorder");
            this.m_leftSideMiddleTopBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideMiddleTopBorder.GradientStopPosition = 0;
            this.m_leftSideMiddleTopBorder.Name = "m_leftSideMiddleTopBorder";
            // 
            // m_leftBottomPanel
            // 
            resources.ApplyResources(this.m_leftBottomPanel, "m_leftBottomPanel");
            this.m_leftBottomPanel.Controls.Add(this.m_labelStatus);
            this.m_leftBottomPanel.Controls.Add(this.m_labelStatusTitle);
            this.m_leftBottomPanel.Name = "m_leftBottomPanel";
            // 
            // m_labelStatus
            // 
            resources.ApplyResources(this.m_labelStatus, "m_labelStatus");
            this.m_labelStatus.AutoEllipsis = true;
            this.m_labelStatus.Name = "m_labelStatus";
            this.m_labelStatus.UseMnemonic = false;
            // 
            // m_labelStatusTitle
            // 
            resources.ApplyResources(this.m_labelStatusTitle, "m_labelStatusTitle");
            this.m_labelStatusTitle.Name = "m_labelStatusTitle";
            // 
            // m_leftSideMiddleBottomBorder
            // 
            resources.ApplyResources(this.m_leftSideMiddleBottomBorder, "m_leftSideMiddleBottomBorder");
            this.m_leftSideMiddleBottomBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideMiddleBottomBorder.GradientStopPosition = 0;
            this.m_leftSideMiddleBottomBorder.Name = "m_leftSideMiddleBottomBorder";
            // 
            // m_leftSideBottomBorder
            // 
            resources.ApplyResources(this.m_leftSideBottomBorder, "m_leftSideBottomBorder");
            this.m_leftSideBottomBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideBottomBorder.GradientStopPosition = 0;
            this.m_leftSideBottomBorder.Name = "m_leftSideBottomBorder";
            // 
            // m_leftSideRightBorder
            // 
            resources.ApplyResources(this.m_leftSideRightBorder, "m_leftSideRightBorder");
            this.m_leftSideRightBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_leftSideRightBorder.GradientStopPosition = 0;
            this.m_leftSideRightBorder.Name = "m_leftSideRightBorder";
            // 
            // m_rightSideLeftBorder
            // 
            resources.ApplyResources(this.m_rightSideLeftBorder, "m_rightSideLeftBorder");
            this.m_rightSideLeftBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_rightSideLeftBorder.GradientStopPosition = 0;
            this.m_rightSideLeftBorder.Name = "m_rightSideLeftBorder";
            // 
            // m_rightTopPanel
            // 
            resources.ApplyResources(this.m_rightTopPanel, "m_rightTopPanel");
            this.m_rightTopPanel.Controls.Add(this.m_tablelayoutRightPanel);
            this.m_rightTopPanel.Controls.Add(this.m_rightTitlePanel);
            this.m_rightTopPanel.Name = "m_rightTopPanel";
            // 
            // m_tablelayoutRightPanel
            // 
            resources.ApplyResources(this.m_tablelayoutRightPanel, "m_tablelayoutRightPanel");
            this.m_tablelayoutRightPanel.Controls.Add(this.panel1, 3, 0);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_labelDescription, 3, 5);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_labelDescriptionTitle, 1, 5);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_radioPrivateVisibility, 3, 4);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_buttonStaticText, 2, 1);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_labelDataType, 1, 0);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_radioPublicVisibility, 3, 3);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_labelExpression, 1, 1);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_labelVisibilityTitle, 1, 3);
            this.m_tablelayoutRightPanel.Controls.Add(this.m_expressionControl, 3, 1);
            this.m_tablelayoutRightPanel.Name = "m_tablelayoutRightPanel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.m_comboValueDataType);
            this.panel1.Controls.Add(this.m_buttonLocked);
            this.panel1.Controls.Add(this.m_labelDataTypeReferenceText);
            this.panel1.Name = "panel1";
            // 
            // m_labelDataTypeReferenceText
            // 
            resources.ApplyResources(this.m_labelDataTypeReferenceText, "m_labelDataTypeReferenceText");
            this.m_labelDataTypeReferenceText.Name = "m_labelDataTypeReferenceText";
            // 
            // m_labelDescription
            // 
            resources.ApplyResources(this.m_labelDescription, "m_labelDescription");
            this.m_labelDescription.Name = "m_labelDescription";
            this.m_labelDescription.TextChanged += new System.EventHandler(this.m_labelDescription_TextChanged);
            // 
            // m_radioPrivateVisibility
            // 
            resources.ApplyResources(this.m_radioPrivateVisibility, "m_radioPrivateVisibility");
            this.m_radioPrivateVisibility.Name = "m_radioPrivateVisibility";
            this.m_radioPrivateVisibility.TabStop = true;
            this.m_radioPrivateVisibility.UseVisualStyleBackColor = true;
            this.m_radioPrivateVisibility.CheckedChanged += new System.EventHandler(this.m_radioPrivateVisibility_CheckedChanged);
            // 
            // m_buttonStaticText
            // 
            resources.ApplyResources(this.m_buttonStaticText, "m_buttonStaticText");
            this.m_buttonStaticText.Name = "m_buttonStaticText";
            this.m_buttonStaticText.Click += new System.EventHandler(this.m_buttonStaticText_Click);
            // 
            // m_labelDataType
            // 
            resources.ApplyResources(this.m_labelDataType, "m_labelDataType");
            this.m_labelDataType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_labelDataType.Name = "m_labelDataType";
            // 
            // m_radioPublicVisibility
            // 
            resources.ApplyResources(this.m_radioPublicVisibility, "m_radioPublicVisibility");
            this.m_radioPublicVisibility.Name = "m_radioPublicVisibility";
            this.m_radioPublicVisibility.TabStop = true;
            this.m_radioPublicVisibility.UseVisualStyleBackColor = true;
            this.m_radioPublicVisibility.CheckedChanged += new System.EventHandler(this.m_radioPublicVisibility_CheckedChanged);
            // 
            // m_labelExpression
            // 
            resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
            this.m_labelExpression.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_labelExpression.Name = "m_labelExpression";
            // 
            // m_expressionControl
            // 
            resources.ApplyResources(this.m_expressionControl, "m_expressionControl");
            this.m_expressionControl.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_tablelayoutRightPanel.SetColumnSpan(this.m_expressionControl, 2);
            this.m_expressionControl.Expression = null;
            this.m_expressionControl.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionControl.ExpressionText = "";
            this.m_expressionControl.GraphicElement = null;
            this.m_expressionControl.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_expressionControl.Name = "m_expressionControl";
            this.m_expressionControl.SelectedText = "";
            this.m_expressionControl.SuppressExpressionChanges = false;
            this.m_expressionControl.Dock = DockStyle.Fill;
            this.m_expressionControl.TabStop = true;
            this.m_expressionControl.TabIndex = 2;
            // 
            // m_rightTitlePanel
            // 
            resources.ApplyResources(this.m_rightTitlePanel, "m_rightTitlePanel");
            this.m_rightTitlePanel.Controls.Add(this.m_buttonShowNext);
            this.m_rightTitlePanel.Controls.Add(this.m_buttonShowPrevious);
            this.m_rightTitlePanel.Controls.Add(this.m_buttonClear);
            this.m_rightTitlePanel.Controls.Add(this.m_buttonValidate);
            this.m_rightTitlePanel.Controls.Add(this.m_countLabel);
            this.m_rightTitlePanel.Controls.Add(m_lineRightSeparator);
            this.m_rightTitlePanel.Controls.Add(this.m_propertyIcon);
            this.m_rightTitlePanel.Controls.Add(this.m_rightElementName);
            this.m_rightTitlePanel.Controls.Add(this.m_rightPropName);
            this.m_rightTitlePanel.GradientStopPosition = 0;
            this.m_rightTitlePanel.Name = "m_rightTitlePanel";
            // 
            // m_countLabel
            // 
            resources.ApplyResources(this.m_countLabel, "m_countLabel");
            this.m_countLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_countLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_countLabel.Name = "m_countLabel";
            // 
            // m_propertyIcon
            // 
            resources.ApplyResources(this.m_propertyIcon, "m_propertyIcon");
            this.m_propertyIcon.BackColor = System.Drawing.Color.Transparent;
            this.m_propertyIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_propertyIcon.Name = "m_propertyIcon";
            this.m_propertyIcon.TabStop = false;
            // 
            // m_rightElementName
            // 
            resources.ApplyResources(this.m_rightElementName, "m_rightElementName");
            this.m_rightElementName.AutoEllipsis = true;
            this.m_rightElementName.BackColor = System.Drawing.Color.Transparent;
            this.m_rightElementName.ForeColor = System.Drawing.Color.Black;
            this.m_rightElementName.Name = "m_rightElementName";
            // 
            // m_rightPropName
            // 
            resources.ApplyResources(this.m_rightPropName, "m_rightPropName");
            this.m_rightPropName.AutoEllipsis = true;
            this.m_rightPropName.BackColor = System.Drawing.Color.Transparent;
            this.m_rightPropName.ForeColor = System.Drawing.Color.Black;
            this.m_rightPropName.Name = "m_rightPropName";
            // 
            // m_rightSideBottomBorder
            // 
            resources.ApplyResources(this.m_rightSideBottomBorder, "m_rightSideBottomBorder");
            this.m_rightSideBottomBorder.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_rightSideBottomBorder.GradientStopPosition = 0;
            this.m_rightSideBottomBorder.Name = "m_rightSideBottomBorder";
            // 
            // aaSymbolPropertiesBaseControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_splitPrimaryContainer);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MinimumSize = new System.Drawing.Size(850, 431);
            this.Name = "aaSymbolPropertiesBaseControl";
            this.Load += new System.EventHandler(this.aaSymbolPropertiesBaseControl_Load);
            ((System.ComponentModel.ISupportInitialize)(m_lineLeftSeparator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_lineRightSeparator)).EndInit();
            this.m_splitPrimaryContainer.Panel1.ResumeLayout(false);
            this.m_splitPrimaryContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitPrimaryContainer)).EndInit();
            this.m_splitPrimaryContainer.ResumeLayout(false);
            this.m_splitLeftSide.Panel1.ResumeLayout(false);
            this.m_splitLeftSide.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitLeftSide)).EndInit();
            this.m_splitLeftSide.ResumeLayout(false);
            this.m_leftTopPanel.ResumeLayout(false);
            this.m_leftTitlePanel.ResumeLayout(false);
            this.m_leftTitlePanel.PerformLayout();
            this.m_leftBottomPanel.ResumeLayout(false);
            this.m_leftBottomPanel.PerformLayout();
            this.m_rightTopPanel.ResumeLayout(false);
            this.m_tablelayoutRightPanel.ResumeLayout(false);
            this.m_tablelayoutRightPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.m_rightTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_propertyIcon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
