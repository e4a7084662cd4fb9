/*
 * Shows an element's animations in a list with a tool strip and an optional description pane, and
 * turns the tool strip's clicks into changes of the aaAnimationList it was handed.
 * SetAnimationList rebuilds every row from that list and restores the previous selection by type.
 * UpdateDescription and UpdateButtons then bring the description text and the buttons in line with
 * the selection; selection changes and removals end in the same two calls. The list, the read-only
 * flag and the categorized flag are the state all of them share. Add, Remove and
 * ChangeEnabledState change the list in place and are virtual, so a derived control can route them
 * elsewhere; the last two raise the control's events afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.CommonUI.ThemeColor;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The animations of an element, as a list: a title with a tool strip (add through the
    /// add-animation menu, remove, enable or disable, in categories or in alphabetical order), the
    /// list itself and the description of the animation selected. Adding, removing and enabling act
    /// on the list handed in; an editor overrides them to go through its own dialogs and undo.
    /// </summary>
    public class aaAnimationManagerControl : UserControl, IAnimationManager
    {
        /// <summary>
        /// The animation types listed under interaction; the others are visualization.
        /// </summary>
        private const aaAnimationType InteractionTypes = aaAnimationType.Disable | aaAnimationType.UserInput | aaAnimationType.PushButton |
            aaAnimationType.ActionScript | aaAnimationType.ShowSymbol | aaAnimationType.HideSymbol | aaAnimationType.Hyperlink |
            aaAnimationType.HorizontalSlider | aaAnimationType.VerticalSlider;

        /// <summary>
        /// Height in pixels that setDefaultSplitterDistance leaves to the description pane.
        /// </summary>
        private const int DefaultDescriptionHeight = 80;

        protected aaCustomBorderPanel m_titlePanel;
        protected Label m_titleText;
        protected ToolStrip m_toolStrip;
        protected aaCustomBorderPanel m_headerLine1;
        protected aaCustomBorderPanel m_headerLine2;
        protected SplitContainer m_splitContainer;
        protected aaAnimationListView m_animationListView;
        protected Panel m_descriptionPanel;
        protected aaAnimationListDropDownButton m_listViewDropDownButton;

        /// <summary>
        /// Whether the description of the selected animation is shown below the list.
        /// </summary>
        protected bool m_descriptionPanelVisible;

        private Label m_descriptionLabel;
        private ToolStripButton m_removeButton;
        private ToolStripButton m_enableButton;
        private ToolStripButton m_categorizedButton;
        private ToolStripButton m_alphabeticalButton;
        private ListViewGroup m_visualizationGroup;
        private ListViewGroup m_interactionGroup;
        /// <summary>
        /// Replaced on each add click and disposed with the control.
        /// </summary>
        private aaAddAnimationDropDown m_addAnimationMenu;
        /// <summary>
        /// The list every action works on. It stays null until SetAnimationList gets one, and while
        /// it is null the add button is off and Add does nothing.
        /// </summary>
        private aaAnimationList m_animations;
        private bool m_readOnly;
        /// <summary>
        /// Starts true, matching the categorized button that InitializeComponent checks.
        /// </summary>
        private bool m_categorizedView = true;

        /// <summary>
        /// Each event is raised only when it has subscribers; selection and double click are also
        /// raised only when an animation is selected.
        /// </summary>
        public event EventHandler<aaAnimationEventArgs> OnAnimationDoubleClicked;
        public event EventHandler<aaAnimationEventArgs> OnAnimationSelected;
        public event EventHandler<aaAnimationTypeEventArgs> OnAnimationRemoved;
        public event EventHandler<aaAnimationEventArgs> OnAnimationEnableStateChanged;

        public aaAnimationManagerControl()
        {
            // The controls must exist before texts and theme colors are applied to them. With no
            // list yet, RefreshLocalizableData leaves the rows empty and the add button off.
            InitializeComponent();
            RefreshLocalizableData();
            UpdateThemeColors();
        }

        /// <summary>
        /// True when animations can only be viewed: add, remove and enable are off.
        /// </summary>
        public bool ReadOnly
        {
            get { return m_readOnly; }
            // Takes effect on the buttons at once; the rows are unaffected, since read-only only
            // changes what can be clicked.
            set { m_readOnly = value; UpdateButtons(); }
        }

        /// <summary>
        /// Draws the tool strip's buttons in white, for a dark title.
        /// </summary>
        public bool UseWhiteControlButtons
        {
            // Reads true only for exactly white; any other tool strip color reads false.
            get { return m_toolStrip.ForeColor == Color.White; }
            set { m_toolStrip.ForeColor = value ? Color.White : SystemColors.ControlText; }
        }

        /// <summary>
        /// True to list the animations under visualization and interaction, false in alphabetical
        /// order.
        /// </summary>
        public bool CategorizedView
        {
            get { return m_categorizedView; }
            set
            {
                m_categorizedView = value;
                m_categorizedButton.Checked = value;
                m_alphabeticalButton.Checked = !value;
                // Rebuilding is needed because groups are switched on or off only in
                // SetAnimationList.
                SetAnimationList(m_animations);
            }
        }

        /// <summary>
        /// Whether the animations listed have errors.
        /// </summary>
        public aaAnimationsState AnimationState
        {
            // No list at all counts as having no animations.
            get { return m_animations == null ? aaAnimationsState.NoAnimations : m_animations.State; }
        }

        public aaAnimation SelectedAnimation
        {
            // MultiSelect is off, so the first selected row is the only one.
            get { return m_animationListView.SelectedItems.Count == 0 ? null : m_animationListView.SelectedItems[0].Tag as aaAnimation; }
        }

        /// <summary>
        /// Lists the animations, keeping the one selected when it is still there.
        /// </summary>
        public void SetAnimationList(aaAnimationList animations)
        {
            // Read before the rows are cleared, because clearing drops the selection.
            aaAnimation selected = SelectedAnimation;
            m_animations = animations;
            m_animationListView.BeginUpdate();
            m_animationListView.Items.Clear();
            m_animationListView.ShowGroups = m_categorizedView;
            if (animations != null)
            {
                foreach (aaAnimation animation in animations.Values)
                {
                    ListViewItem item = new ListViewItem();
                    item.Tag = animation;
                    UpdateAnimation(item);
                    m_animationListView.Items.Add(item);
                    // Matched by type rather than by reference, so the selection survives when the
                    // new list holds new animation objects of the same types.
                    if (selected != null && animation.Type == selected.Type)
                        item.Selected = true;
                }
            }
            // Switching to None and back makes the list sort again, since assigning the value it
            // already has would not sort; rows sort by their text.
            m_animationListView.Sorting = SortOrder.None;
            m_animationListView.Sorting = SortOrder.Ascending;
            m_animationListView.EndUpdate();
            // The description pane stays collapsed unless a derived control sets
            // m_descriptionPanelVisible, which nothing here sets and so starts false.
            m_splitContainer.Panel2Collapsed = !m_descriptionPanelVisible;
            UpdateDescription();
            UpdateButtons();
        }

        /// <summary>
        /// Selects the animation of the given type.
        /// </summary>
        public void SelectAnimation(aaAnimationType type)
        {
            // Selects every row whose animation has that type and deselects all others, so a type
            // missing from the list clears the selection.
            foreach (ListViewItem item in m_animationListView.Items)
                item.Selected = ((aaAnimation)item.Tag).Type == type;
        }

        /// <summary>
        /// Adds an animation of the type to the list and selects it.
        /// </summary>
        public virtual void Add(aaAnimationType type)
        {
            // Ignored without a list or when read-only, so the add menu cannot add anything then.
            if (m_animations == null || m_readOnly)
                return;
            m_animations.Add(type);
            SetAnimationList(m_animations);
            // Selected after the rebuild, which on its own only restores the previously selected
            // type.
            SelectAnimation(type);
        }

        /// <summary>
        /// Takes the animation off the list.
        /// </summary>
        protected virtual void Remove(aaAnimation animation, ListViewItem item)
        {
            // Read before removing so the event can still name the type. The row is dropped
            // directly instead of rebuilding the whole list.
            aaAnimationType type = animation.Type;
            m_animations.Remove(type);
            m_animationListView.Items.Remove(item);
            UpdateDescription();
            UpdateButtons();
            if (OnAnimationRemoved != null)
                OnAnimationRemoved(this, new aaAnimationTypeEventArgs(type));
        }

        /// <summary>
        /// Makes the animation active or inactive.
        /// </summary>
        protected virtual void ChangeEnabledState(aaAnimation animation, aaAnimationState newAnimationState)
        {
            // Rows are matched by reference to the animation, so only rows showing this very
            // object are redrawn.
            animation.State = newAnimationState;
            foreach (ListViewItem item in m_animationListView.Items)
            {
                if (item.Tag == animation)
                    UpdateAnimation(item);
            }
            UpdateButtons();
            if (OnAnimationEnableStateChanged != null)
                OnAnimationEnableStateChanged(this, new aaAnimationEventArgs(animation));
        }

        /// <summary>
        /// Shows the item's animation: its name, its group, grey while inactive, red with errors.
        /// </summary>
        protected void UpdateAnimation(ListViewItem item)
        {
            aaAnimation animation = item.Tag as aaAnimation;
            if (animation == null)
                return;
            item.Text = string.IsNullOrEmpty(animation.CustomName) ? animation.DisplayName : animation.CustomName;
            // The type is tested against the interaction mask. PushButton, for example, is in the
            // mask and goes under interaction; a type with no bit in the mask goes under
            // visualization.
            item.Group = (animation.Type & InteractionTypes) != 0 ? m_interactionGroup : m_visualizationGroup;
            // Reset on each update so rows take on a changed list back color once they are updated
            // again.
            item.BackColor = m_animationListView.BackColor;
            // Inactive takes precedence over errors: an inactive animation with errors is grey,
            // not red.
            if (animation.State == aaAnimationState.Inactive)
                item.ForeColor = SystemColors.GrayText;
            else
                item.ForeColor = animation.HasErrors ? Color.Red : m_animationListView.ForeColor;
        }

        /// <summary>
        /// Shows the description of the selected animation again (after it was edited).
        /// </summary>
        public void UpdateDescription()
        {
            // Also redraws the selected row, so a changed name, state or error shows. With nothing
            // selected, the description is just emptied.
            aaAnimation animation = SelectedAnimation;
            m_descriptionLabel.Text = animation == null ? string.Empty : animation.DescriptionText;
            if (animation != null)
            {
                foreach (ListViewItem item in m_animationListView.SelectedItems)
                    UpdateAnimation(item);
            }
        }

        /// <summary>
        /// Rows keep their old back color until UpdateAnimation runs for them again; the add menu
        /// picks up ListBackColor the next time it is opened.
        /// </summary>
        internal virtual void UpdateThemeColors()
        {
            m_titlePanel.BackColor1 = ThemeColor.GetColor(EUserInterfacePart.TitleBackGround);
            m_titlePanel.BackColor2 = ThemeColor.GetColor(EUserInterfacePart.TitleBackGround2);
            m_animationListView.BackColor = ThemeColor.GetColor(EUserInterfacePart.AnimationListBackGround);
            m_listViewDropDownButton.ListBackColor = ThemeColor.GetColor(EUserInterfacePart.AnimationListBackGround);
            m_descriptionPanel.BackColor = ThemeColor.GetColor(EUserInterfacePart.ToolStrip);
        }

        /// <summary>
        /// Reads the texts again (the language changed) and lists the animations under their
        /// names in it.
        /// </summary>
        public void RefreshLocalizableData()
        {
            m_titleText.Text = aaGraphicEditorResource.GetString("AnimationManager.Title");
            m_listViewDropDownButton.Text = aaGraphicEditorResource.GetString("AnimationManager.Add");
            m_removeButton.Text = aaGraphicEditorResource.GetString("AnimationManager.Remove");
            m_enableButton.Text = aaGraphicEditorResource.GetString("AnimationManager.EnableDisable");
            m_categorizedButton.Text = aaGraphicEditorResource.GetString("AnimationManager.Categorized");
            m_alphabeticalButton.Text = aaGraphicEditorResource.GetString("AnimationManager.Alphabetical");
            m_visualizationGroup.Header = aaGraphicEditorResource.GetString("AnimationManager.Visualization");
            m_interactionGroup.Header = aaGraphicEditorResource.GetString("AnimationManager.Interaction");
            // Rebuilds the rows so their texts and groups are read again.
            SetAnimationList(m_animations);
        }

        /// <summary>
        /// Gives the list the height the description does not need.
        /// </summary>
        public void setDefaultSplitterDistance()
        {
            // For example, a container 400 high with a 4-pixel splitter gives the list 316 pixels.
            // A distance not above Panel1MinSize, as in a container that is too short, leaves the
            // splitter where it is.
            int distance = m_splitContainer.Height - m_splitContainer.SplitterWidth - DefaultDescriptionHeight;
            if (distance > m_splitContainer.Panel1MinSize)
                m_splitContainer.SplitterDistance = distance;
        }

        protected override void Dispose(bool disposing)
        {
            // The add menu is never added to Controls, so it is disposed here by hand.
            if (disposing && m_addAnimationMenu != null)
            {
                m_addAnimationMenu.Dispose();
                m_addAnimationMenu = null;
            }
            base.Dispose(disposing);
        }

        private void UpdateButtons()
        {
            aaAnimation animation = SelectedAnimation;
            // Add needs a list, while remove and enable need a selection. The enable button is
            // shown checked for an active animation even when read-only disables it.
            m_listViewDropDownButton.Enabled = !m_readOnly && m_animations != null;
            m_removeButton.Enabled = !m_readOnly && animation != null;
            m_enableButton.Enabled = !m_readOnly && animation != null;
            m_enableButton.Checked = animation != null && animation.State != aaAnimationState.Inactive;
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            // A new menu each time: the menu marks the animations of the list it is shown for.
            if (m_addAnimationMenu != null)
                m_addAnimationMenu.Dispose();
            // The menu is handed this control, as the manager it adds through, and the button it
            // drops from.
            m_addAnimationMenu = new aaAddAnimationDropDown(this, m_listViewDropDownButton);
            m_addAnimationMenu.BackColor = m_listViewDropDownButton.ListBackColor;
            m_addAnimationMenu.ShowMenu(m_animations);
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            // Does nothing when no row is selected.
            if (m_animationListView.SelectedItems.Count > 0)
            {
                ListViewItem item = m_animationListView.SelectedItems[0];
                Remove((aaAnimation)item.Tag, item);
            }
        }

        private void OnEnableClick(object sender, EventArgs e)
        {
            aaAnimation animation = SelectedAnimation;
            // Inactive turns Active; any other state turns Inactive.
            if (animation != null)
                ChangeEnabledState(animation, animation.State == aaAnimationState.Inactive ? aaAnimationState.Active : aaAnimationState.Inactive);
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDescription();
            UpdateButtons();
            aaAnimation animation = SelectedAnimation;
            // A cleared selection still updates the description and buttons but raises no event.
            if (animation != null && OnAnimationSelected != null)
                OnAnimationSelected(this, new aaAnimationEventArgs(animation));
        }

        private void OnListDoubleClick(object sender, EventArgs e)
        {
            aaAnimation animation = SelectedAnimation;
            if (animation != null && OnAnimationDoubleClicked != null)
                OnAnimationDoubleClicked(this, new aaAnimationEventArgs(animation));
        }

        private void OnListKeyDown(object sender, KeyEventArgs e)
        {
            // Delete follows the remove button's state, so it is ignored when read-only or when
            // nothing is selected.
            if (e.KeyCode == Keys.Delete && m_removeButton.Enabled)
                OnRemoveClick(sender, e);
        }

        private void OnListResize(object sender, EventArgs e)
        {
            // The single headerless column is kept as wide as the list's client area, so names use
            // the full width.
            if (m_animationListView.Columns.Count > 0)
                m_animationListView.Columns[0].Width = m_animationListView.ClientSize.Width;
        }

        /// <summary>
        /// Controls are added in reverse order of docking. The title panel, added last, docks at
        /// the top first, with the two header lines under it, and the split container fills the
        /// rest.
        /// </summary>
        private void InitializeComponent()
        {
            m_titlePanel = new aaCustomBorderPanel();
            m_titleText = new Label();
            m_toolStrip = new ToolStrip();
            m_listViewDropDownButton = new aaAnimationListDropDownButton(string.Empty, GraphicEditor.Properties.Resources.addblack_16x16);
            m_removeButton = new ToolStripButton(string.Empty, GraphicEditor.Properties.Resources.delete_16x16);
            m_enableButton = new ToolStripButton();
            m_categorizedButton = new ToolStripButton();
            m_alphabeticalButton = new ToolStripButton();
            m_headerLine1 = new aaCustomBorderPanel();
            m_headerLine2 = new aaCustomBorderPanel();
            m_splitContainer = new SplitContainer();
            m_animationListView = new aaAnimationListView();
            m_descriptionPanel = new Panel();
            m_descriptionLabel = new Label();
            m_visualizationGroup = new ListViewGroup();
            m_interactionGroup = new ListViewGroup();
            m_titlePanel.SuspendLayout();
            m_toolStrip.SuspendLayout();
            m_splitContainer.SuspendLayout();
            SuspendLayout();

            m_titleText.Dock = DockStyle.Top;
            m_titleText.Name = "m_titleText";
            m_titleText.Height = 22;
            m_titleText.TextAlign = ContentAlignment.MiddleLeft;
            m_titleText.BackColor = Color.Transparent;

            m_listViewDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            m_removeButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            m_enableButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_categorizedButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_categorizedButton.Checked = true;
            m_alphabeticalButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_listViewDropDownButton.Name = "m_listViewDropDownButton";
            m_removeButton.Name = "m_removeButton";
            m_enableButton.Name = "m_enableButton";
            m_categorizedButton.Name = "m_categorizedButton";
            m_alphabeticalButton.Name = "m_alphabeticalButton";
            m_listViewDropDownButton.Click += OnAddClick;
            m_removeButton.Click += OnRemoveClick;
            m_enableButton.Click += OnEnableClick;
            m_categorizedButton.Click += delegate { CategorizedView = true; };
            m_alphabeticalButton.Click += delegate { CategorizedView = false; };
            m_toolStrip.Dock = DockStyle.Bottom;
            m_toolStrip.CanOverflow = true;
            m_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            m_toolStrip.Name = "m_toolStrip";
            m_toolStrip.Items.AddRange(new ToolStripItem[] { m_listViewDropDownButton, m_removeButton, m_enableButton,
                new ToolStripSeparator(), m_categorizedButton, m_alphabeticalButton });

            m_titlePanel.Dock = DockStyle.Top;
            m_titlePanel.Name = "m_titlePanel";
            m_titlePanel.Height = 50;
            m_titlePanel.Controls.Add(m_toolStrip);
            m_titlePanel.Controls.Add(m_titleText);

            m_headerLine1.Dock = DockStyle.Top;
            m_headerLine1.Height = 1;
            m_headerLine1.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_headerLine1.Name = "m_headerLine1";
            m_headerLine2.Dock = DockStyle.Top;
            m_headerLine2.Height = 1;
            m_headerLine2.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_headerLine2.Name = "m_headerLine2";

            m_animationListView.Dock = DockStyle.Fill;
            m_animationListView.Name = "m_animationListView";
            m_animationListView.Columns.Add(string.Empty, 180);
            m_animationListView.Groups.AddRange(new[] { m_visualizationGroup, m_interactionGroup });
            m_animationListView.SelectedIndexChanged += OnSelectedIndexChanged;
            m_animationListView.DoubleClick += OnListDoubleClick;
            m_animationListView.KeyDown += OnListKeyDown;
            m_animationListView.Resize += OnListResize;

            m_descriptionLabel.Dock = DockStyle.Fill;
            m_descriptionLabel.Name = "m_descriptionLabel";
            m_descriptionLabel.Padding = new Padding(4);
            m_descriptionPanel.Dock = DockStyle.Fill;
            m_descriptionPanel.Name = "m_descriptionPanel";
            m_descriptionPanel.Controls.Add(m_descriptionLabel);

            m_splitContainer.Dock = DockStyle.Fill;
            m_splitContainer.Orientation = Orientation.Horizontal;
            m_splitContainer.Name = "m_splitContainer";
            m_splitContainer.Panel1.Controls.Add(m_animationListView);
            m_splitContainer.Panel2.Controls.Add(m_descriptionPanel);
            m_splitContainer.Panel2Collapsed = true;

            Controls.Add(m_splitContainer);
            Controls.Add(m_headerLine2);
            Controls.Add(m_headerLine1);
            Controls.Add(m_titlePanel);
            Name = "aaAnimationManagerControl";
            Size = new Size(216, 400);
            m_toolStrip.ResumeLayout(false);
            m_toolStrip.PerformLayout();
            m_titlePanel.ResumeLayout(false);
            m_splitContainer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
