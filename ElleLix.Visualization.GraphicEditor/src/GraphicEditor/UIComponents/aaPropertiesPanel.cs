/*
 * Hosts a property grid over the editor's current selection and, when exactly one graphic element
 * is selected, an animation side bar beneath it, separated by a splitter. The selection service
 * raises SelectionChanged, which feeds SelectPropSheets; that call loads the grid and then
 * AddAnimationListBar, which creates the side bar once and asks SetSize to split the height
 * between grid and side bar. Edits made in the grid come back through OnPropertyValueChanged,
 * which chooses undo commands by the changed property's component type and label, closes the
 * change service's undo transaction and refreshes the display control. Host and ServiceProvider
 * must be assigned before selections or edits arrive, because these paths dereference m_parent and
 * the services.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using ElleLix.CommonUI;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;
using ElleLix.Visualization.WizardOptionsEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;


namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Panel with a themed border that stacks the property grid, a splitter and a fill panel
    /// holding the animation side bar, and owns all three.
    /// </summary>
    public class aaPropertiesPanel : aaCustomBorderPanel
    {
        /// <summary>
        /// Editor form set through Host; gives access to the active display control, its undo
        /// manager and the stored splitter positions, and is cleared on Dispose.
        /// </summary>
        aaGraphicEditorForm m_parent;
        /// <summary>
        /// Grid shown at the top of the panel; internal so other editor classes can reach it. Its
        /// BaseType and child controls are read by reflection in the sizing properties below.
        /// </summary>
        internal CustomPropertyGrid m_pgOptions;
        /// <summary>
        /// Selection source used to decide whether the animation side bar is shown; assigned
        /// through SelectionService or ServiceProvider.
        /// </summary>
        SelectionService m_selectionService;
        /// <summary>
        /// Change service whose undo transactions group per-object commands for multi-selection
        /// edits; null until ServiceProvider is assigned, and each use checks for that.
        /// </summary>
        ComponentChangeService m_changeService;
        EditorServiceProvider m_serviceProvider;
        /// <summary>
        /// When false, SelectPropSheet and SelectPropSheets leave the grid untouched for non-empty
        /// input.
        /// </summary>
        private bool m_bShowProperties = true;
        bool m_isReadOnly;
        /// <summary>
        /// Set while the animation side bar is meant to be shown; AddAnimationListBar uses it to
        /// run SetSize only when this state flips.
        /// </summary>
        bool m_showingAnimation;
        /// <summary>
        /// Public flag read by RefreshPropertyGrid to skip moving focus to the display control;
        /// OnPropertyValueChanged resets it to false when it finishes.
        /// </summary>
        public bool m_propertyChanged;
        private Panel m_buttonPanel;
        private Panel m_animationListBarPanel;
        protected aaAnimationSideBarPanel m_animationListBar;
        protected Splitter m_splitter1;        
        /// <summary>
        /// Last known height of the animation area, side bar plus splitter, in pixels. It is seeded
        /// from the form's saved splitter position and refreshed whenever the side bar has a
        /// non-zero height, so SetSize can restore the split after the side bar was hidden or
        /// resized.
        /// </summary>
        int m_AnimationPreviousHeight;
        #region Con/Destructors

        /// <summary>
        /// Forwards to the side bar's inner control, so it can only be used after
        /// AddAnimationListBar has created the side bar.
        /// </summary>
        public bool AniCategorized
        {
            set
            {
                m_animationListBar.PAnimationManagerSiderBarControl2.CategorizedView = value;
            }
            get
            {
                return m_animationListBar.PAnimationManagerSiderBarControl2.CategorizedView;
            }

        }
        /// <summary>
        /// Returns the side bar's inner control, or null when the side bar has not been created yet
        /// or reading it throws.
        /// </summary>
        public AnimationManagerSiderBarControl2 PAnimationPropertyControl
        {
            get
            {
                try
                {
                    if (m_animationListBar != null)
                    {
                        return m_animationListBar.PAnimationManagerSiderBarControl2;
                    }
                }
                catch (Exception e)
                {
                    string err = e.Message;
                }
                return null;
            }
        }

        /// <summary>
        /// Splitter position inside the side bar's control; returns 0 when the side bar does not
        /// exist or the read throws.
        /// </summary>
        public int PAnimationHSplitter
        {
            get
            {
                try
                {
                    return m_animationListBar.PAnimationManagerSiderBarControl2.PGetAnimationHSplitterPos;
                }
                catch (Exception e)
                {
                    string err = e.Message;
                    return 0;
                }
            }
        }

        /// <summary>
        /// Refreshes the cached animation height before returning it whenever the side bar exists
        /// with a non-zero height, e.g. side bar 150 plus splitter 4 gives 154; otherwise returns
        /// the last cached value.
        /// </summary>
        public int PAniamtionmListBarPreviousHeight
        {
            get
            {
                if (m_animationListBar != null && m_animationListBar.Height != 0)
                {
                    m_AnimationPreviousHeight = m_animationListBar.Height + m_splitter1.Height;
                }
                return m_AnimationPreviousHeight;
            }
        }

        // M-01.02.02.02-228
        /// <summary>
        /// Property page grid's label width
        /// </summary>
        public int propertyGridColumnWidth
        {
            // Reads the label column width from the grid's internal view: the non-public gridView
            // field on the type one level above CustomPropertyGrid, then that view's non-public
            // InternalLabelWidth property. It depends on those internal member names existing.
            get
            {
                // Get Grid View instance
                Type baseType = m_pgOptions.GetType().BaseType;
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public
                                        | BindingFlags.Instance;
                // Non-public field 
                FieldInfo field = baseType.GetField("gridView", flags);
                object val = field.GetValue(m_pgOptions);
                // The internal view is a different type from the grid, so the type is re-read
                // before looking up its members.
                baseType = val.GetType();
                // Non-public property
                PropertyInfo property = baseType.GetProperty("InternalLabelWidth", flags);
                object labelwidthObj = property.GetValue(val, BindingFlags.GetProperty, null, null, null);
                return (int)labelwidthObj;
            }

            // Moves the label column by invoking the internal view's non-public MoveSplitterTo
            // with the new width, so the view keeps its own layout rules instead of a field being
            // written directly.
            set
            {
                // Get Grid View instance
                Type baseType = m_pgOptions.GetType().BaseType;
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public
                                        | BindingFlags.Instance;
                // Non-public field 
                FieldInfo field = baseType.GetField("gridView", flags);
                object val = field.GetValue(m_pgOptions);
                baseType = val.GetType();
                // Non-public method
                MethodInfo method = baseType.GetMethod("MoveSplitterTo", flags);
                method.Invoke(val, new object[] { value });
            }
        }

        /// <summary>
        /// Property page grid's description window height
        /// </summary>
        public int PropertyGridDescripHeight
        {
            // Height of the grid's description pane, measured in lines. It scans the grid's child
            // controls for the one whose type is named DocComment and reads its Lines property; 0
            // is returned when the grid has no children or no such control is found.
            get
            {
                // M-01.02.02.02-225 label position inside the editor pane
                object value = 0;
                if (m_pgOptions.HasChildren)
                {
                    Type baseType = m_pgOptions.GetType();
                    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
                    PropertyInfo property = baseType.GetProperty("Controls", flags);
                    object objValue = property.GetValue(m_pgOptions, null);
                    if (objValue is Control.ControlCollection)
                    {
                        Control.ControlCollection controlArray = (Control.ControlCollection)objValue;
                        // If more than one child matched, the last one's value would be returned,
                        // since the loop does not stop on a match.
                        foreach (Control ctl in controlArray)
                        {
                            Type controlTypeType = ctl.GetType();
                            // "DocComment" is the control name, which is not public
                            if (controlTypeType.Name == "DocComment")
                            {
                                PropertyInfo propertyInfo = controlTypeType.GetProperty("Lines");
                                value = propertyInfo.GetValue(ctl, null);
                            }
                        }

                    }
                }
                // The unboxing cast assumes Lines yields an int; the initial boxed 0 covers the
                // no-match case.
                return (int)value;
            }

            // Sets Lines on the DocComment child to resize the description pane, then sets its
            // base type's non-public userSized field to true so the pane is marked as sized by the
            // user. Nothing happens when the grid has no children.
            set
            {
                // M-01.02.02.02-225 label position inside the editor pane
                if (m_pgOptions.HasChildren)
                {
                    Type baseType = m_pgOptions.GetType();
                    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
                    PropertyInfo property = baseType.GetProperty("Controls", flags);
                    object objValue = property.GetValue(m_pgOptions, null);
                    if (objValue is Control.ControlCollection)
                    {
                        Control.ControlCollection controlArray = (Control.ControlCollection)objValue;
                        foreach (Control ctl in controlArray)
                        {
                            Type controlTypeType = ctl.GetType();
                            // "DocComment" is the control name, which is not public
                            if (controlTypeType.Name == "DocComment")
                            {
                                PropertyInfo propertyInfo = controlTypeType.GetProperty("Lines");
                                propertyInfo.SetValue(ctl, value, null);
                                // The userSized field is declared on the base type of the
                                // DocComment control, hence the BaseType lookup with non-public
                                // flags.
                                FieldInfo fieldInfo = controlTypeType.BaseType.GetField("userSized", flags);
                                fieldInfo.SetValue(ctl, true);
                            }
                        }

                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the grid, the button panel, the hidden animation container and the hidden
        /// splitter; the side bar itself is created later, on the first eligible single selection.
        /// </summary>
        public aaPropertiesPanel()
            : base()
        {
            // Prevent flicker
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // Create the property grid
            m_pgOptions = new CustomPropertyGrid();
            // Gives the grid a back reference to this panel.
            m_pgOptions.propPanel = this;
            m_pgOptions.PropertySort = PropertySort.Categorized;
            m_pgOptions.CommandsVisibleIfAvailable = true;

            // Get some size 
            m_pgOptions.Location = new Point(this.Location.X + 4, this.Location.Y);
            // Top docking makes the grid's height the quantity SetSize adjusts; the fill panel
            // below takes whatever height remains.
            m_pgOptions.Dock = DockStyle.Top;
            m_pgOptions.TabStop = false;
            m_pgOptions.AccessibleName = "Properties Grid";
            m_pgOptions.AccessibleRole = AccessibleRole.Table;
  
            // The button panel is placed absolutely without docking; ReadOnly toggles its Enabled
            // state.
            m_buttonPanel = new Panel();
            m_buttonPanel.AccessibleName = "m_buttonPanel";
            m_buttonPanel.Location = new Point(48, 3);
            m_buttonPanel.Name = "panel1";
            m_buttonPanel.Size = new Size(100, 21);
            m_buttonPanel.TabStop = false;
            this.Controls.Add(m_buttonPanel);
            m_animationListBarPanel = new Panel();
            m_animationListBarPanel.AccessibleName = "m_animationListBarPanel";
            m_animationListBarPanel.Dock = DockStyle.Fill;
            m_animationListBarPanel.Location = new Point(4, 32);
            m_animationListBarPanel.Name = "m_animationListBarPanel";
            m_animationListBarPanel.TabStop = false ;
            // Kept hidden until SetSize lays out a single graphic-element selection, when it is
            // shown together with the splitter.
            m_animationListBarPanel.Visible = false;

            m_splitter1 = new Splitter();
            m_splitter1.AccessibleName = "m_splitter1";
            m_splitter1.Dock =DockStyle.Top;
            m_splitter1.Name = "splitter1";
            m_splitter1.BackColor = SystemColors.ActiveBorder;
            m_splitter1.BorderStyle = BorderStyle.None;           
            // The 4 pixel height is the splitter height added to the side bar height throughout
            // the size calculations.
            m_splitter1.Size = new Size(4, 4);
            m_splitter1.TabIndex = 6;
            m_splitter1.TabStop = false ;
            m_splitter1.Visible = false;

            // Add order matters for docking: WinForms docks the most recently added control first,
            // so the grid goes to the top, the splitter directly under it, and the fill panel
            // takes the remaining space.
            this.Controls.Add(m_animationListBarPanel);
            this.Controls.Add(m_splitter1);
         
            this.Controls.Add(m_pgOptions);

            // Hook the changed handler
            m_pgOptions.PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyValueChanged);
        }

        /// <summary>
        /// Unhooks the grid's change handler before disposing the grid, then disposes the side bar
        /// and its container, calls the base Dispose, and drops the form reference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_pgOptions != null)
            {
                // Removing with a new delegate instance works because delegate removal compares
                // target and method, not the instance.
                m_pgOptions.PropertyValueChanged -= new PropertyValueChangedEventHandler(OnPropertyValueChanged);
                m_pgOptions.Dispose();
                m_pgOptions = null;
            }
            if (m_animationListBar != null)
            {
                m_animationListBar.Dispose();
                m_animationListBar = null;
            }
            if (m_animationListBarPanel != null)
            {
                m_animationListBarPanel.Dispose();
                m_animationListBarPanel = null;
            }
            base.Dispose(disposing);

            m_parent = null;

            // Suppressing finalization means the finalizer's dispose-error log only fires for
            // instances that were never disposed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was skipped, because Dispose suppresses finalization.
        /// </summary>
        ~aaPropertiesPanel()
        {
            // Log an error to debug console if IDisposable.Dispose was not called on this object
            Visualization.GraphicLibrary.aaVisLogger.LogDisposeError(this.GetType());
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Decides whether the animation side bar should be visible for the current selection.
        /// Multiple selection, a selected container or no graphic element turns it off; a first
        /// eligible single selection creates it; a later eligible selection only turns it back on.
        /// It needs m_parent set, because creation reads the form's stored splitter positions.
        /// </summary>
        private void AddAnimationListBar()
        {
            if (m_selectionService != null)
            {
                // Side bar is hidden through SetSize, which in this case gives the grid the full
                // panel height.
                if (m_selectionService.SelectionCount > 1 ||
                    m_selectionService.IsContainerSelected ||
                    !m_selectionService.IsGraphicElementSelected)
                {
                    if (m_showingAnimation == true)
                    {
                        m_showingAnimation = false;
                        SetSize();
                    }
                }
                else if (m_animationListBar == null)
                {
                    // Creation happens at most once; after this the side bar instance is reused
                    // and only its SelectedObject changes in OnSelectionChanged.
                    if (m_selectionService.SelectionCount == 1 &&
                        !m_selectionService.IsContainerSelected)
                    {
                        m_animationListBar = new aaAnimationSideBarPanel(m_parent);
                        // Seeds the cached animation height from the form so SetSize restores the
                        // split the user last had instead of the 60/40 default.
                        m_AnimationPreviousHeight = m_parent.PHSplitterPosForAninPro;
                        // Layout is suspended on both containers while the side bar is configured
                        // and added, so it is laid out once on resume.
                        this.SuspendLayout();
                        m_animationListBarPanel.SuspendLayout();

                        m_animationListBar.Name = "AnimationsListBar";
                        m_animationListBar.AccessibleName = "m_animationListBar";
                        m_animationListBar.Location = new Point(0, 0);
                        // Initial size matches the container, and the four-sided anchor keeps it
                        // filling the container when SetSize resizes it.
                        m_animationListBar.Size = new Size(m_animationListBarPanel.Width, m_animationListBarPanel.Height);
                        m_animationListBar.TabIndex = 4;
                        m_animationListBar.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right;
                        
                        m_animationListBarPanel.Controls.Add(m_animationListBar);

                        m_animationListBarPanel.ResumeLayout(false);                        
                        this.ResumeLayout(false);
                        m_showingAnimation = true;
                        // SetSize must run before the splitter positions are applied, so the side
                        // bar already has its final size.
                        SetSize();
                        // Default splitter distance is applied first; a saved position from the
                        // form overrides it only when that position is greater than 0.
                        m_animationListBar.setDefaultSplitterDistance();
                        // M-01.02.02.02-169 - change animation pane size
                        if ((m_animationListBar.PAnimationManagerSiderBarControl2 != null) &&
                            (m_parent.PAnimationHSplitterPos > 0))
                        {
                            m_animationListBar.PAnimationManagerSiderBarControl2.SetSplitterPosition(m_parent.PAnimationHSplitterPos);
                        }

                        m_animationListBar.UpdateThemeColors();
                    }
                }
                else if (m_showingAnimation == false)
                {
                    // The side bar already exists, so only the layout is recomputed to show it
                    // again.
                    m_showingAnimation = true;
                    SetSize();
                }
            }
        }


        /// <summary>
        /// Shows one object in the grid and updates the side bar; a null object or ShowProperties
        /// being false leaves everything unchanged.
        /// </summary>
        public void SelectPropSheet(object objectProperties)
        {
            if (objectProperties != null && true == m_bShowProperties)
            {
                m_pgOptions.SelectedObject = objectProperties;
                AddAnimationListBar();
            }
        }

        /// <summary>
        /// Shows several objects in the grid. A null or empty array, or a null first element,
        /// clears the grid, whatever ShowProperties is set to; otherwise the grid is loaded only
        /// when ShowProperties is true, and the side bar state is updated in both of those cases.
        /// </summary>
        public void SelectPropSheets(object[] objectsProperties)
        {
            if ((null != objectsProperties) &&
                (0 != objectsProperties.Length) &&
                (null != objectsProperties[0]))
            {
                if (m_bShowProperties == true)
                {
                    // Records whether wizard options were already showing, so that the Name row is
                    // preselected only on the switch into wizard options and not on every
                    // reselection.
                    bool isWizardOptionSelectedPreviously = false;
                    if ((null != m_pgOptions.SelectedObjects) &&
                        (0 != m_pgOptions.SelectedObjects.Length) &&
                        (m_pgOptions.SelectedObjects[0] is WizardOptionGridProperties))
                    {
                        isWizardOptionSelectedPreviously = true;
                    }

                    m_pgOptions.SelectedObjects = objectsProperties;


                    // On that switch, the grid's current row is moved to the sibling labelled Name
                    // under the same parent category, if there is one.
                    if ((m_pgOptions.SelectedObjects[0] is WizardOptionGridProperties) &&
                        (false == isWizardOptionSelectedPreviously) &&
                        (null != m_pgOptions.SelectedGridItem))
                    {
                        GridItem parentGridItem = m_pgOptions.SelectedGridItem.Parent;
                        if (parentGridItem != null)
                        {
                            int childCount = parentGridItem.GridItems.Count;

                            if (childCount > 0)
                            {
                                foreach (GridItem item in parentGridItem.GridItems)
                                {
                                    if (item.Label == "Name")
                                    {
                                        item.Select();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    AddAnimationListBar();
                }
			}
            else
            {
                // Clearing still updates the side bar, which hides it because nothing eligible is
                // selected.
                m_pgOptions.SelectedObjects = null;
                AddAnimationListBar();
            }
        }

        /// <summary>
        /// Refreshes grid text and the side bar's text after a UI language change; the side bar
        /// step is skipped when it has not been created.
        /// </summary>
        internal void RefreshLocalizableData()
        {
            m_pgOptions.Refresh();

            if (m_animationListBar != null)
            {
                m_animationListBar.RefreshLocalizableData();
            }
        }

        /// <summary>
        /// Sets focus to the property grid.
        /// </summary>
        public bool SetFocus()
        {
            // Returns whether the grid actually took focus.
            return m_pgOptions.Focus();
        }

        /// <summary>
        /// Updates theme colors for the property form components.
        /// </summary>
        public void UpdateThemeColors()
        {
            // Applies a vertical gradient background and theme colors to the grid's view, lines
            // and help area; grid text stays black. The side bar is themed only when it exists; a
            // side bar created later themes itself in AddAnimationListBar.
            BackColor1 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GradientTopColor);
            BackColor2 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GradientBottomColor);
            BackgroundStyle = aaBackgroundStyle.VerticalGradient;

            m_buttonPanel.BackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ToolBarBackgroundBottom);

            m_pgOptions.ViewForeColor = Color.Black;
            m_pgOptions.ViewBackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.FormBoxFill);
            
            m_pgOptions.BackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ToolBarBackgroundBottom);
            m_pgOptions.LineColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.FormLine);
            // Bottom Panel Color
            m_pgOptions.HelpBackColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ToolBarBackgroundBottom);

            if (m_animationListBar != null)
            {
                m_animationListBar.UpdateThemeColors();
            }
        }

        #endregion

        #region Event Handlers


        /// <summary>
        /// Each resize recomputes the grid and side bar split, then repaints.
        /// </summary>
        protected override void OnResize(EventArgs args)
        {
            SetSize();
            Invalidate();
        }

        /// <summary>
        /// Lets other editor code trigger the same relayout as a resize, for changes that do not
        /// resize this panel.
        /// </summary>
        public void CallResize()
        {
            SetSize();
            Invalidate();
        }

        /// <summary>
        /// Splits the panel's height between the grid and the animation area. Widths are always 8
        /// pixels less than the panel. Without a selection service, or when the selection is not a
        /// single graphic element, the grid takes the full height. For a single selection with a
        /// side bar, a first layout uses 60/40: a 500 pixel panel gives the grid 300 and the side
        /// bar area 200. Later layouts keep the side bar's own height plus the splitter, e.g. 150
        /// plus 4 leaves the grid 346.
        /// </summary>
        void SetSize()
        {
            int aniListBarHeight = 0;
            // A null selection service sends layout to the final else, where the grid takes the
            // whole height.
            if (m_selectionService != null)
            {
                if (m_selectionService.SelectionCount > 1 ||
                    m_selectionService.IsContainerSelected ||
                    !m_selectionService.IsGraphicElementSelected)
                {
                    // Side bar height is remembered before the grid takes over the whole panel, so
                    // the split can be restored when a single element is selected again.
                    if (m_animationListBar != null && m_animationListBar.Height != 0)
                    {
                        m_AnimationPreviousHeight = m_animationListBar.Height + m_splitter1.Height;
                    }
                    if (m_pgOptions.Width != this.Size.Width - 8 ||
                        m_pgOptions.Height != this.Size.Height)
                    {
                        m_pgOptions.Size = new Size(this.Size.Width - 8, this.Size.Height);
                        m_pgOptions.Refresh();
                    }
                }
                else if (m_animationListBar != null && m_selectionService.SelectionCount == 1)
                {
                    // Resizing is skipped when the grid is already exactly at the 60 percent size;
                    // the panel check below likewise compares against 40 percent.
                    if (m_pgOptions.Width != this.Size.Width - 8 ||
                        m_pgOptions.Height != this.Size.Height * 60 / 100)
                    {
                        // A non-positive cached height means no split has been recorded, so the
                        // 60/40 default is used.
                        if (m_AnimationPreviousHeight <= 0)
                        {
                            m_pgOptions.Size = new Size(this.Size.Width - 8, this.Size.Height * 60 / 100);
                        }
                        else
                        {
                            if (m_animationListBar != null && m_animationListBar.Height != 0)
                            {
                                aniListBarHeight = m_animationListBar.Height + m_splitter1.Height;
                            }
                            // A side bar height of exactly 100 is not taken as a measured size; in
                            // that case, or when the side bar has zero height, the remembered
                            // height is used instead.
                            if (aniListBarHeight != 0 &&             // when selected objects gets change 
                                m_animationListBar.Height != 100)    // re calcualte the listbar height
                            {
                                m_pgOptions.Size = new Size(this.Size.Width - 8, this.Size.Height - aniListBarHeight);
                                m_AnimationPreviousHeight = aniListBarHeight;
                            }
                            else
                            {
                                // Fallback to the remembered height, e.g. remembered 154 in a 500
                                // pixel panel gives the grid 346.
                                m_pgOptions.Size = new Size(this.Size.Width - 8, this.Size.Height - m_AnimationPreviousHeight);
                            }
                        }
                    }

                    // The container is sized by the same rules as the grid, so the two heights add
                    // up to the panel height.
                    if (m_animationListBarPanel.Width != this.Size.Width - 8 ||
                        m_animationListBarPanel.Height != this.Size.Height * 40 / 100)
                    {
                        if (m_AnimationPreviousHeight <= 0)
                        {
                            m_animationListBarPanel.Size = new Size(this.Size.Width - 8, this.Size.Height * 40 / 100);
                            // After a default 40 percent layout, the cache is reseeded from the
                            // side bar's resulting height plus the splitter.
                            m_AnimationPreviousHeight = m_animationListBar.Height + m_splitter1.Height;
                        }
                        else
                        {
                            if (m_animationListBar != null && m_animationListBar.Height != 0)
                            {
                                aniListBarHeight = m_animationListBar.Height + m_splitter1.Height;
                            }
                            if (aniListBarHeight != 0 &&             // when selected objects gets change 
                                m_animationListBar.Height != 100)    // re calcualte the listbar height
                            {
                                m_animationListBarPanel.Size = new Size(this.Size.Width - 8, aniListBarHeight);
                                m_AnimationPreviousHeight = aniListBarHeight;
                            }
                            else
                            {
                                m_animationListBarPanel.Size = new Size(this.Size.Width - 8, m_AnimationPreviousHeight);
                            }
                        }
                    }
                    // If the measured height was not used above, for instance because both size
                    // blocks were skipped, the cache is resynchronized to the side bar's current
                    // height plus the splitter, unless the side bar is exactly 100 pixels high or
                    // nothing is cached.
                    if (aniListBarHeight != m_AnimationPreviousHeight &&
                        m_animationListBar != null && m_animationListBar.Height != 100 && m_AnimationPreviousHeight != 0)
                    {
                        m_AnimationPreviousHeight = m_animationListBar.Height + m_splitter1.Height;
                    }

                    // Container and splitter are only ever made visible here; the other branches
                    // only give the grid the full height.
                    m_animationListBarPanel.Visible = true;
				    m_splitter1.Visible = true ;
                }
            }
            else
            {
                // This branch runs only when no selection service is set.
                if (m_pgOptions.Width != this.Size.Width - 8 ||
                    m_pgOptions.Height != this.Size.Height)
                {
                    m_pgOptions.Size = new Size(this.Size.Width - 8, this.Size.Height);
                }
            }
        }

        /// <summary>
        /// Empty body: the base paint logic and Paint event handlers do not run for this panel,
        /// which relies on its child controls to draw the visible area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

        }
        #endregion


        /// <summary>
        /// Called after any grid edit. The component type of the changed property selects a branch:
        /// embedded client controls, display containers and symbol containers push generic undo
        /// commands; other containers update grid color, animation binding or smoothing;
        /// collections handle SnapToGrid; everything else handles fill transparency, colors,
        /// locking or forwarding to embedded controls. Afterwards the change service's undo
        /// transaction is closed and the display control is refreshed. Any command that
        /// UndoManager.Add rejects is disposed immediately.
        /// </summary>
        public void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs args)
        {
           
            // Property has an custom editors and support undo/redo for custom editors.
            if (args.ChangedItem.PropertyDescriptor.ComponentType.FullName ==
                "ElleLix.Visualization.GraphicLibrary.aaEmbeddedClientControl")
            {
                aaEmbeddedClientControl element = null;

                // Position and size labels are skipped, so moving or resizing an embedded control
                // through the grid adds no undo command here.
                switch (args.ChangedItem.Label)
                {
                    case "Height":
                    case "Width":
                    case "Left":
                    case "Top":
                        // Prevent the undo/redo service in response from changing the size and position properties.
                        break;

                    default:
                        // Check the sender control type and prepare undo/redo service for the sender control
                        if (sender is PropertyGrid)
                        {
                            // The cast assumes the grid's single SelectedObject is the embedded
                            // control whose property changed.
                            element = (aaEmbeddedClientControl)((PropertyGrid)sender).SelectedObject;
                            // Get localized text for undo/redo info
                            String localizedText = aaGraphicEditorResource.GetString("Undo.EmbeddedClientControl");
                            aaGenericPropertiesCommand editCommand =
                                new aaGenericPropertiesCommand(element, args.OldValue, args.ChangedItem.Label, localizedText);
                            // When UndoManager.Add returns false, the command is disposed because
                            // nothing else holds it.
                            if (editCommand != null)
                            {
                                // Add to undo/redo service
                                if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                {
                                    editCommand.Dispose();
                                }
                                editCommand = null;
                            }
                        }
                        break;

                }
            }
            // Property is an integrated custom editor designed for basic deisgn surfaces only
            // We want to push these to undo/redo service
            else if (args.ChangedItem.PropertyDescriptor.ComponentType.FullName ==
                    "ElleLix.Visualization.GraphicLibrary.aaDisplayGraphicContainer")
            {
                // Handles only the listed labels for a display container, recording the old value
                // under a localized undo caption; other labels fall through to the shared refresh
                // at the end.
                if (((PropertyGrid)sender).SelectedObject is aaDisplayGraphicContainer)
                {
                    switch (args.ChangedItem.Label)
                    {
                        case "Smoothing":                            
                            {
                                // Get localized text for undo/redo info
                                String localizedText = aaGraphicEditorResource.GetString("Undo.Smoothing");
                                aaGenericPropertiesCommand editCommand =
                                    new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "Smoothing", localizedText);

                                if (editCommand != null)
                                {
                                    // Add to undo/redo service
                                    if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                    {
                                        editCommand.Dispose();
                                    }
                                    editCommand = null;
                                }
                            }
                            break;
                        case "RefreshRate":
                            {
                                // Get localized text for undo/redo info
                                String localizedText = aaGraphicEditorResource.GetString("Undo.RefreshRate");
                                aaGenericPropertiesCommand editCommand =
                                    new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "RefreshRate", localizedText);

                                if (editCommand != null)
                                {
                                    // Add to undo/redo service
                                    if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                    {
                                        editCommand.Dispose();
                                    }
                                    editCommand = null;
                                }
                            }
                            break;

                        case "ContentType":
                            {
                                // Unlike the other labels, ContentType records an undo only when
                                // the old and new values differ; otherwise the method returns at
                                // once, which also skips closing the undo transaction and
                                // refreshing the display.
                                if (args.OldValue != args.ChangedItem.Value)
                                {
                                    String localizedText = aaGraphicEditorResource.GetString("Undo.ContentType");
                                    aaGenericPropertiesCommand editCommand =
                                        new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "ContentType", localizedText);

                                    if (editCommand != null)
                                    {
                                        // Add to undo/redo service
                                        if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                        {
                                            editCommand.Dispose();
                                        }
                                        editCommand = null;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                            break;

                        case "FaceplateMode":
                            {
                                // Get localized text for undo/redo info
                                String localizedText = aaGraphicEditorResource.GetString("Undo.FaceplateMode");
                                aaGenericPropertiesCommand editCommand =
                                    new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "FaceplateMode", localizedText);

                                if (editCommand != null)
                                {
                                    // Add to undo/redo service
                                    if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                    {
                                        editCommand.Dispose();
                                    }
                                    editCommand = null;
                                }
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
            // Property is an integrated custom editor designed for symbol's design surface only
            // We want to push these to undo/redo service
            else if (args.ChangedItem.PropertyDescriptor.ComponentType.FullName ==
                        "ElleLix.Visualization.GraphicLibrary.aaSymbolGraphicContainer")
            {
                // Same handling as for display containers, without FaceplateMode.
                if (((PropertyGrid)sender).SelectedObject is aaSymbolGraphicContainer)
                {
                    switch (args.ChangedItem.Label)
                    {
                        case "Smoothing":
                            {
                                // Get localized text for undo/redo info
                                String localizedText = aaGraphicEditorResource.GetString("Undo.Smoothing");
                                aaGenericPropertiesCommand editCommand =
                                    new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "Smoothing", localizedText);

                                if (editCommand != null)
                                {
                                    // Add to undo/redo service
                                    if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                    {
                                        editCommand.Dispose();
                                    }
                                    editCommand = null;
                                }
                            }
                            break;

                        case "RefreshRate":
                            {
                                // Get localized text for undo/redo info
                                String localizedText = aaGraphicEditorResource.GetString("Undo.RefreshRate");
                                aaGenericPropertiesCommand editCommand =
                                    new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "RefreshRate", localizedText);

                                if (editCommand != null)
                                {
                                    // Add to undo/redo service
                                    if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                    {
                                        editCommand.Dispose();
                                    }
                                    editCommand = null;
                                }
                            }
                            break;

                        case "ContentType":
                            {
                                if (args.OldValue != args.ChangedItem.Value)
                                {
                                    String localizedText = aaGraphicEditorResource.GetString("Undo.ContentType");
                                    aaGenericPropertiesCommand editCommand =
                                        new aaGenericPropertiesCommand(((PropertyGrid)sender).SelectedObject, args.OldValue, "ContentType", localizedText);

                                    if (editCommand != null)
                                    {
                                        // Add to undo/redo service
                                        if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                        {
                                            editCommand.Dispose();
                                        }
                                        editCommand = null;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                            break;

                        default:
                            break;

                    }
                }
            }
            // Container's grid color has changed
            else if (args.ChangedItem.PropertyDescriptor.ComponentType.BaseType.FullName == 
                "ElleLix.Visualization.GraphicLibrary.aaGraphicContainer")
            {
                // Only reached when the component type's base type is the generic container and
                // the exact type matched no earlier branch; these changes update the editor
                // directly and push no undo command.
                switch (args.ChangedItem.Label)
                {
                    case "GridColor":
                        {
                            // Copies the new grid color to the form's settings, then resets the
                            // display's grid brush so the change is drawn.
                            m_parent.GridSettings.GridColor = (Color)args.ChangedItem.Value;
                            m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.ResetGridBrush();
                        }
                        break;

                    case "TreatAsIcon":
                        {
                            // Rebinds the side bar to the grid's object so the animation list
                            // reflects the changed TreatAsIcon value; it is skipped if the side
                            // bar does not exist.
                            if (m_animationListBar != null)
                            {
                                m_animationListBar.SelectedObject = m_pgOptions.SelectedObject as aaGraphicElement;
                            }
                            break;
                        }
                    case "Smoothing":
                        {
                            // Forwards the smoothing flag to the form.
                            m_parent.setSmoothingProperty((bool)args.ChangedItem.Value);
                        }
                        break;
                    default:
                        break;

                }
            }
            else if (args.ChangedItem.PropertyDescriptor.ComponentType.BaseType.FullName ==
                "System.Collections.CollectionBase")
            {
                // *** Snap to Grid doesn't need an undo since it is an edit action it won't
                // *** have an effect on the graphic
                switch (args.ChangedItem.Label)
                {
                    // Applied straight to the display control with no undo command, as the comment
                    // above explains.
                    case "SnapToGrid":
                        m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.SnapToGrid = (bool)args.ChangedItem.Value;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                // Fallback for all other component types, chosen by the changed item's label
                // alone.
                switch (args.ChangedItem.Label)
                {
                    case "Transparency":
                        // On a symbol container Transparency maps to the soft clip blend property
                        // and is recorded with a general properties command; on other objects it
                        // is handled as a nested fill style value below.
                        if (((PropertyGrid)sender).SelectedObject is aaSymbolGraphicContainer)
                        {
                            {
                                // Get localized text for undo/redo info
                                String localizedText = "";
                                // The inner label check always matches here, so localizedText is
                                // filled and the command is created.
                                aaPropertyName propertyToSet = aaPropertyName.aaPropName_SoftClip_Blend;
                                if (args.ChangedItem.Label == "Transparency")
                                {
                                    // Get localized text for undo/redo info
                                    localizedText = aaGraphicEditorResource.GetString("Undo.Transparency");
                                    propertyToSet = aaPropertyName.aaPropName_SoftClip_Blend;
                                }

                                if (localizedText.Length > 0)
                                {
                                    aaGeneralPropertiesCommand editCommand =
                                        new aaGeneralPropertiesCommand(((PropertyGrid)sender).SelectedObject as aaGraphicElement, 
                                            args.OldValue, propertyToSet, localizedText);

                                    if (editCommand != null)
                                    {
                                        // Add to undo/redo service
                                        if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                        {
                                            editCommand.Dispose();
                                        }
                                        editCommand = null;
                                    }
                                }
                            }
                        }
                        else if (sender is PropertyGrid)
                        {
                            // Transparency is read as a child of a parent property; the parent's
                            // descriptor provides the names used for the command and for the undo
                            // transaction.
                            PropertyDescriptor porpDescriptor = args.ChangedItem.Parent.PropertyDescriptor;

                            if (porpDescriptor != null)
                            {
                                aaGraphicElement element = null;

                                // Transaction caption combines parent and child display names,
                                // e.g. FillStyle.Transparency.
                                string strPropName = porpDescriptor.DisplayName + "." + args.ChangedItem.Label;
                                object[] selectedObjects = ((PropertyGrid)sender).SelectedObjects;

                                //Given that we are going to handle undo/redo for multiple selections of an attribute
                                // We need to compare ourselves to gridview which has a sepecial case where we will concatenate all the actions
                                // performed on the selections with a Cunsumer Undo/Redo transaction
                                if ((selectedObjects.Length > 1) && (m_changeService != null))
                                {                                    
                                    // Opening undo/redo transaction for multiple combination selections
                                    m_changeService.OpenUndoTransaction(strPropName);
                                }
                                // One command is added per selected object; with several objects
                                // they are grouped in one undo transaction so a single undo
                                // reverses them all.
                                for (int idx = 0; idx < selectedObjects.Length; idx++)
                                {
                                    // Non-element objects leave element at the previous element or
                                    // at null, and a command is still built for that entry.
                                    if (selectedObjects[idx] is aaGraphicElement)
                                    {
                                        element = selectedObjects[idx] as aaGraphicElement;
                                    }
                                    strPropName = porpDescriptor.DisplayName + "." + args.ChangedItem.Label;
                                    // A null old value is passed as -1, because the command takes
                                    // the old transparency as an int.
                                    aaFillStyleTransparencyCommand editCommand =
                                        new aaFillStyleTransparencyCommand(element,
                                        args.OldValue==null? -1: (int)args.OldValue,
                                        args.ChangedItem.Label,porpDescriptor.Name,strPropName);
                                    if (editCommand != null)
                                    {
                                        // Add to undo/redo service
                                        if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                        {
                                            editCommand.Dispose();
                                        }
                                        editCommand = null;
                                    }
                                }
                                // Closes the group opened above; the closing call after the switch
                                // runs in addition.
                                if ((selectedObjects.Length > 1) && (m_changeService != null))
                                {
                                    // Closing undo/redo transaction for multiple combination selections
                                    m_changeService.CloseUndoTransaction();
                                }
                            }                        
                        }
                        break;
                    case "Locked":
                        // Lets the display control update its locking state after the Locked
                        // property changed.
                        m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.SetLockVars();
                        break;
                    case "Color1":
                    case "Color2":
                    case "Color3":
                        // Same per-object and grouping scheme as fill transparency, but with the
                        // old color value passed unchanged.
                        if (sender is PropertyGrid)
                        {
                            PropertyDescriptor porpDescriptor = args.ChangedItem.Parent.PropertyDescriptor;

                            if (porpDescriptor != null)
                            {
                                aaGraphicElement element = null;

                                string strPropName = porpDescriptor.DisplayName + "." + args.ChangedItem.Label;
                                object[] selectedObjects = ((PropertyGrid)sender).SelectedObjects;

                                //Given that we are going to handle undo/redo for multiple selections of an attribute
                                // We need to compare ourselves to gridview which has a sepecial case where we will concatenate all the actions
                                // performed on the selections with a Cunsumer Undo/Redo transaction
                                if ((selectedObjects.Length > 1) && (m_changeService != null))
                                {
                                    // Opening undo/redo transaction for multiple combination selections
                                    m_changeService.OpenUndoTransaction(strPropName);
                                }
                                for (int idx = 0; idx < selectedObjects.Length; idx++)
                                {
                                    if (selectedObjects[idx] is aaGraphicElement)
                                    {
                                        element = selectedObjects[idx] as aaGraphicElement;
                                    }

                                    strPropName = porpDescriptor.DisplayName + "." + args.ChangedItem.Label;
                                    aaFillStyleColorCommand editCommand =
                                        new aaFillStyleColorCommand(element, args.OldValue, args.ChangedItem.Label,porpDescriptor.Name,strPropName);
                                    if (editCommand != null)
                                    {
                                        // Add to undo/redo service
                                        if (m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.GraphicContainer.UndoManager.Add(editCommand) == false)
                                        {
                                            editCommand.Dispose();
                                        }
                                        editCommand = null;
                                    }
                                }

                                if ((selectedObjects.Length > 1) && (m_changeService != null))
                                {
                                    // Closing undo/redo transaction for multiple combination selections
                                    m_changeService.CloseUndoTransaction();
                                }
                            }
                        }
                        break;

                    default:
                        // Find the embedded client controls in the object and 
                        // notify their properties have been changed via the Grid
                        PropertyGrid grid = sender as PropertyGrid;
                        // Each selected embedded client control is notified with the full dotted
                        // path of the property and both values; other selected objects are
                        // ignored.
                        if (grid != null)
                        {
                            foreach (object item in grid.SelectedObjects)
                            {
                                if (item is aaEmbeddedClientControl)
                                {
                                    // Use the full path name for the property
                                    string propertyName = args.ChangedItem.PropertyDescriptor.Name;
                                    // Walks up parents that have descriptors to build the path,
                                    // e.g. a Size item under Font becomes Font.Size; category rows
                                    // have no descriptor and end the walk.
                                    for (GridItem parent = args.ChangedItem.Parent; parent != null && parent.PropertyDescriptor != null; parent = parent.Parent)
                                    {
                                        propertyName = parent.PropertyDescriptor.Name + "." + propertyName;
                                    }
                                    
                                    ((aaEmbeddedClientControl)item).OnPropertyValueChangedViaGrid(propertyName, args.OldValue, args.ChangedItem.Value);
                                }
                            }
                        }
                        break;
                }
            }
            // If locale is changed then update locales in 
            // primitives that have been set to IsUIString Property
            if (args.ChangedItem.Label == "Locale")
            {                
                // Locale changes update the status bar text on any object type, after the branch
                // above has run.
                m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.SetStatusBarLocaleText(args.ChangedItem.Value as string);
            }
           
            // Enum and bool edits close the transaction without a property refresh; every other
            // type asks for one.
            bool refreshProperty = true;

            Type type = args.ChangedItem.PropertyDescriptor.PropertyType;

            if (type.IsEnum || type == typeof(bool))
            {
                refreshProperty = false;
            }
            // Close the transaction
            if (m_changeService != null)
            {
                // Runs for every edit that reaches this point, including those that only opened
                // their group inside a branch.
                m_changeService.CloseUndoTransaction(refreshProperty);
            }
            

            // Grid brush, display and status bar are refreshed so the edit shows immediately.
            if (m_parent != null)
            {
                m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.ResetGridBrush();
                m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.Refresh();
                m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.SetStatusBarText();
            }
            // Cleared so a later RefreshPropertyGrid may move focus back to the display control.
            m_propertyChanged = false;

        }

        /// <summary>
        /// Redraws the grid and, unless m_propertyChanged is set, gives focus back to the display
        /// control.
        /// </summary>
        public void RefreshPropertyGrid()
        {
            if (m_pgOptions != null)
            {
                m_pgOptions.Refresh();
            }
            if (m_parent != null && !m_propertyChanged)
            {
                m_parent.ActiveDesignerParentPanel.m_DisplayScrollControl.m_DisplayControl.Focus();
            }
        }

        /// <summary>
        /// Subscribed to the selection service by ServiceProvider. It copies the selection into an
        /// array, clears the grid for tree nodes or mixed wizard layers, reloads the grid only when
        /// the selection differs, and rebinds the side bar for a single non-container selection.
        /// </summary>
        public void OnSelectionChanged(object sender, EventArgs args)
        {
            // Get an enumerator to the selected components
            if (m_selectionService != null)
            {
                // An empty or null collection clears the grid through SelectPropSheets(null),
                // which also hides the side bar.
                ICollection objSelection = m_selectionService.GetSelectedComponents();

                // Check to make sure the collection exists and has at least one item
                if (objSelection != null && objSelection.Count > 0)
                {
                    // Put the items from the collection into an array for easier code
                    object[] selections = new object[objSelection.Count];
                    // Copying to an array allows indexed checks on the first item and passing the
                    // set to the grid.
                    objSelection.CopyTo(selections, 0);

                    // If the collection contains a tree node do not show a property sheet
                    // This is to handle the case where a resource is clicked in Galaxy Browser Resources Tree
                    // The resource browser node prior to inserting an item into graphic has tree node inside it...
                    if (selections[0] is TreeNode)
                    {
                        SelectPropSheets(null);
                        return;
                    }

                    // A wizard layer first with any non-layer after it is treated as an invalid
                    // mix and clears the grid.
                    if (selections[0] is aaWizardLayer && IsSelectionHasMisMatchLayerObjects(selections))
                    {
                        SelectPropSheets(null);
                        return;
                    }

                    // Starts false so that reselecting the same single object does not reload the
                    // grid.
                    bool selectionChanged = false;

                    // If more than one object is selected show the properties for the collection of items.
                    if (selections.Length == 1 &&
                        m_pgOptions.SelectedObjects.Length == 1)
                    {
                        // Reference comparison: a different object instance counts as a change
                        // even if it holds equal data. Any multi-object selection always counts as
                        // changed.
                        if (selections[0] != m_pgOptions.SelectedObjects[0])
                            selectionChanged = true;
                    }
                    else
                    {
                        selectionChanged = true;
                    }
                    
                    // If the selections were changed, we need to redisplay the property grid for selections.
                    if (selectionChanged)
                    {
                        // Reloading runs SelectPropSheets, which also updates side bar visibility.
                        SelectPropSheets(selections);
                    }

                    // If a graphic element is selected, display the animation properties for that graphic element
                    if (objSelection.Count == 1 && 
                        !m_selectionService.IsContainerSelected &&
                        m_animationListBar != null)
                    {
                        // Rebinding happens even when the grid was not reloaded; a primary
                        // selection that is not a graphic element binds null.
                        m_animationListBar.SelectedObject = m_selectionService.PrimarySelection as aaGraphicElement;
                    }
                }
                else
                {
                    // At this point, nothing is selected so remove the selected object from the property sheet
                    SelectPropSheets(null);
                }
            }
        }

        /// <summary>
        /// Returns true when any item after the first is not a wizard layer; the first is skipped
        /// because the caller has already checked it. A one-item array returns false.
        /// </summary>
        private bool IsSelectionHasMisMatchLayerObjects(object[] selArray)
        {
            bool isFound = false;

            // The loop does not stop at the first mismatch, so the whole array is always scanned.
            for (int indx = 1; indx < selArray.Length; indx++)
            {
                if (false == selArray[indx] is aaWizardLayer)
                {
                    isFound = true;
                }
            }

            return isFound;
        }

        #region Properties

        /// <summary>
        /// Must be set before selections arrive, since AddAnimationListBar and
        /// OnPropertyValueChanged dereference the form; it is also passed on to the grid.
        /// </summary>
        public aaGraphicEditorForm Host
        {
            set
            {
                m_parent = value;
                m_pgOptions.Host = value;
            }
        }

        /// <summary>
        /// Read-only only disables the button panel; the grid itself stays editable.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return m_isReadOnly;
            }

            set
            {
                m_isReadOnly = value;
                // Stores the flag and disables the buttons together.
                m_buttonPanel.Enabled = !value;
            }
        }

        /// <summary>
        /// Gate read by SelectPropSheet and SelectPropSheets; changing it does not refresh the grid
        /// that is currently shown.
        /// </summary>
        public bool ShowProperties
        {
            get
            {
                return m_bShowProperties;
            }

            set
            {
                m_bShowProperties = value;
            }
        }

        /// <summary>
        /// Stores the service without subscribing to SelectionChanged; only ServiceProvider hooks
        /// OnSelectionChanged.
        /// </summary>
        public SelectionService SelectionService
        {
            set
            {
                m_selectionService = value;
            }
        }

        /// <summary>
        /// Pulls the selection and change services from the provider and subscribes to selection
        /// changes, so this is the setter that enables automatic grid updates.
        /// </summary>
        public EditorServiceProvider ServiceProvider
        {
            set
            {
                m_serviceProvider = value;

                // Direct casts need the provider to return these concrete service types; a missing
                // service gives null, which the later checks handle.
                m_selectionService = (SelectionService)(m_serviceProvider.GetService(typeof(ISelectionService)));
                m_changeService = (ComponentChangeService)(m_serviceProvider.GetService(typeof(IComponentChangeService)));

                // if the selection service exists, then register the event.
                if (m_selectionService != null)
                {
                    // From here on every selection change reaches OnSelectionChanged.
                    m_selectionService.SelectionChanged += new EventHandler(OnSelectionChanged);
                }
            }
        }

        #endregion

    }
}
