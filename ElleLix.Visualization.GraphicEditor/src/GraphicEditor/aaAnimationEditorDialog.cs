/*
 * Edits an element's animations in a working list built from clones of them. The left list control
 * raises selection and removal events. Selection goes through ShowPage, which saves and disposes
 * the page in view before creating the page for the new animation's type. Removal of the shown
 * animation closes its page without saving. Pages call back through IAnimationEditor for the
 * element, the read-only flag, the editor form's compiler and services, and error updates. OK
 * saves the page in view and, for an action script, keeps the dialog open while compiling still
 * reports errors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The animation editor of the graphic editor: a copy of the element's animations in a list on
    /// the left, the page of the animation selected on the right. Animations are added, removed
    /// and edited on the copy; the editor form takes it over when the dialog is closed with OK.
    /// </summary>
    public class aaAnimationEditorDialog : Form, IAnimationEditor
    {
        private aaGraphicEditorForm m_editorForm;
        private aaGraphicElement m_element;
        /// <summary>
        /// This working list is handed to the list control and disposed along with the dialog.
        /// </summary>
        private aaAnimationList m_animations;
        /// <summary>
        /// The animation whose page is in view. ShowPage compares against it to ignore a reselect,
        /// and ClosePage resets it to null.
        /// </summary>
        private aaAnimation m_currentAnimation;
        /// <summary>
        /// The page in view, or null when the animation's type has no page. It is disposed when
        /// another page is shown or when the dialog is disposed.
        /// </summary>
        private IAnimationPage m_page;
        /// <summary>
        /// A single tooltip shared by all pages through the ToolTip property, disposed with the
        /// dialog.
        /// </summary>
        private ToolTip m_toolTip = new ToolTip();
        private aaAnimationManagerControl m_animationList;
        private Panel m_pagePanel;
        private Panel m_buttonPanel;
        private Button m_buttonOK;
        private Button m_buttonCancel;

        public aaAnimationEditorDialog(aaGraphicEditorForm editorForm, aaGraphicElement element, aaAnimationType type)
        {
            m_editorForm = editorForm;
            m_element = element;
            m_animations = new aaAnimationList(element);
            // The list holds what Clone returns for each of the element's animations, and the
            // pages edit those objects.
            foreach (aaAnimation animation in element.Animations.Values)
            {
                m_animations.Add(animation.Clone());
            }
            // A missing type is added so there is an entry to select below. A read-only editor
            // adds nothing, so SelectAnimation may be given a type the list lacks.
            if (m_animations[type] == null && !editorForm.m_isReadOnly)
            {
                m_animations.Add(type);
            }
            InitializeComponent();
            Text = string.Format(aaGraphicEditorResource.GetString("AnimationEditor.Title"), element.Name);
            // The read-only flag and the view mode are set before the list gets its animations,
            // and the selection is made last, on the filled list.
            m_animationList.ReadOnly = editorForm.m_isReadOnly;
            m_animationList.CategorizedView = editorForm.PAnimationcategory;
            m_animationList.SetAnimationList(m_animations);
            m_animationList.SelectAnimation(type);
        }

        /// <summary>
        /// The animations as configured so far.
        /// </summary>
        public aaAnimationList Animations
        {
            get { return m_animations; }
        }

        /// <summary>
        /// The page of the animation shown, or null.
        /// </summary>
        public Control CurrentPage
        {
            // AnimationPage is the control that is docked into the page panel.
            get { return m_page != null ? m_page.AnimationPage : null; }
        }

        #region IAnimationEditor

        public aaGraphicElement GraphicElement
        {
            get { return m_element; }
        }

        public bool IsReadOnly
        {
            // This is read from the form on every call rather than stored, so pages always see the
            // form's current flag.
            get { return m_editorForm.m_isReadOnly; }
        }

        public ToolTip ToolTip
        {
            get { return m_toolTip; }
        }

        public aaExpressionClientScriptCompiler Compiler
        {
            get { return m_editorForm.ExpressionClientScriptCompiler; }
        }

        public IaaServices Services
        {
            get { return m_editorForm.Services; }
        }

        public aaGalaxyBrowserInitialization GalaxyBrowserInit
        {
            get { return m_editorForm.GalaxyBrowserInitialization; }
        }

        public void ErrorStateChanged(bool recompile)
        {
            // True compiles the animation in view and refreshes its page and the descriptions.
            // False only refreshes the list's descriptions.
            if (recompile)
            {
                ValidateCurrentAnimation();
            }
            else
            {
                m_animationList.UpdateDescription();
            }
        }

        /// <summary>
        /// Compiles the animation shown and shows its errors on its page and in the list.
        /// </summary>
        public void ValidateCurrentAnimation()
        {
            if (m_currentAnimation == null)
            {
                return;
            }
            // Each call compiles with a fresh aaCompiledData. The results stay on the animation,
            // where HasErrors and the page's error status read them.
            m_currentAnimation.Compile(Compiler, m_element, false, new aaCompiledData(false));
            if (m_page != null)
            {
                m_page.UpdateErrorStatus();
            }
            m_animationList.UpdateDescription();
        }

        public void UpdateAnimationDescription()
        {
            m_animationList.UpdateDescription();
        }

        #endregion

        /// <summary>
        /// The page that edits animations of the type; null for a type without one.
        /// </summary>
        internal static IAnimationPage CreatePage(aaAnimationType type)
        {
            // Any type without a case here returns null, and ShowPage then leaves the panel empty.
            // Custom animations never reach this switch, because ShowPage gives them an
            // aaCustomPage.
            switch (type)
            {
                case aaAnimationType.Visibility: return new aaVisibilityPage();
                case aaAnimationType.Disable: return new aaDisablePage();
                case aaAnimationType.Blink: return new aaBlinkPage();
                case aaAnimationType.FillChangeColor: return new aaFillStylePage();
                case aaAnimationType.LineChangeColor: return new aaLineStylePage();
                case aaAnimationType.TextChangeColor: return new aaTextStylePage();
                case aaAnimationType.NamedStyle: return new aaNamedStylePage();
                case aaAnimationType.PercentFillHoriz: return new aaHorizontalPercentFillPage();
                case aaAnimationType.PercentFillVert: return new aaVerticalPercentFillPage();
                case aaAnimationType.X: return new aaLocationHorizontalPage();
                case aaAnimationType.Y: return new aaLocationVerticalPage();
                case aaAnimationType.Rotation: return new aaOrientationPage();
                case aaAnimationType.ValueDisplay: return new aaValueDisplayPage();
                case aaAnimationType.Tooltip: return new aaTooltipPage();
                case aaAnimationType.Hyperlink: return new aaHyperlinkPage();
                case aaAnimationType.UserInput: return new aaUserInputPage();
                case aaAnimationType.VerticalSlider: return new aaSliderVerticalPage();
                case aaAnimationType.PushButton: return new aaPushButtonPage();
                case aaAnimationType.ShowSymbol: return new aaShowSymbolPage();
                case aaAnimationType.HideSymbol: return new aaHideSymbolPage();
                case aaAnimationType.TrendPen: return new aaTrendPenPage();
                case aaAnimationType.PointAnimation: return new aaPointPage();
                case aaAnimationType.AlarmBorder: return new aaAlarmPage();
                case aaAnimationType.CheckBox: return new aaCheckboxPage();
                case aaAnimationType.EditBox: return new aaEditboxPage();
                case aaAnimationType.Calendar: return new aaCalendarPage();
                case aaAnimationType.DateTimePicker: return new DateTimePickerPage();
                case aaAnimationType.ComboBox: return new ComboBoxPage();
                case aaAnimationType.ListBox: return new ListBoxPage();
                case aaAnimationType.RadioButtonGroup: return new RadioButtonGroupPage();
                case aaAnimationType.DataStatus: return new aaDataStatusPage();
                case aaAnimationType.ActionScript: return new aaActionScriptPage();
                default: return null;
            }
        }

        private void ShowPage(aaAnimation animation)
        {
            // Reselecting the animation in view keeps its page and its unsaved fields as they are.
            if (animation == m_currentAnimation)
            {
                return;
            }
            // Saving must come first: ClosePage disposes the page, so its fields have to be
            // written to the outgoing animation before that.
            SavePage();
            ClosePage();
            m_currentAnimation = animation;
            // The current animation is set before the null check, so an animation without a page
            // still counts as shown, and selecting it again returns early.
            m_page = animation is aaCustomAnimation ? new aaCustomPage(animation.Type) : CreatePage(animation.Type);
            if (m_page == null)
            {
                return;
            }
            // A page that is a control is shown before it is initialized; another (the custom page)
            // has its control once initialized.
            if (m_page is Control)
                AddPageControl();
            // The page gets the dialog as its IAnimationEditor before loading. It then fills its
            // fields from the animation and then from the element, the same order SavePage writes
            // them back in.
            m_page.Initialize(this, animation);
            if (!(m_page is Control))
                AddPageControl();
            m_page.LoadData();
            m_page.LoadGraphicElementData(m_element);
        }

        /// <summary>
        /// Writes the page's fields back to its animation (and the element).
        /// </summary>
        private void AddPageControl()
        {
            // Docks the page's control into the panel. It runs once for each page shown, either
            // before or after Initialize, depending on the page kind.
            m_page.AnimationPage.Dock = DockStyle.Fill;
            m_pagePanel.Controls.Add(m_page.AnimationPage);
        }

        private void SavePage()
        {
            if (m_page == null)
            {
                return;
            }
            // The animation data is saved before the element data and the variables. The
            // descriptions are refreshed last, because the saved data can change them.
            m_page.SaveData();
            m_page.SaveGraphicElementData(m_element);
            m_page.SaveVariables();
            // A custom page's control keeps its own data: it is told to take it.
            aaCustomPage customPage = m_page as aaCustomPage;
            if (customPage != null)
            {
                customPage.Commit();
            }
            m_animationList.UpdateDescription();
        }

        private void ClosePage()
        {
            if (m_page != null)
            {
                // The control is taken out of the panel before disposal, so the panel never holds
                // a disposed control.
                m_pagePanel.Controls.Remove(m_page.AnimationPage);
                ((IDisposable)m_page).Dispose();
                m_page = null;
            }
            m_currentAnimation = null;
        }

        private void OnAnimationSelected(object sender, aaAnimationEventArgs e)
        {
            ShowPage(e.Animation);
        }

        private void OnAnimationRemoved(object sender, aaAnimationTypeEventArgs e)
        {
            // The page of an animation taken off goes without saving.
            if (m_currentAnimation == null || m_currentAnimation.Type == e.AnimationType)
            {
                // This also runs when nothing is shown. Removing an animation of another type
                // leaves the open page alone.
                ClosePage();
            }
        }

        /// <summary>
        /// Scripts that do not compile are not taken: the page shows the first error at its place
        /// and the dialog stays.
        /// </summary>
        private void OnOKClick(object sender, EventArgs e)
        {
            // The page is saved first, so validation compiles what the user sees on screen.
            SavePage();
            if (m_currentAnimation is aaActionScript)
            {
                // Only action scripts can block OK. Errors in other animations are accepted.
                ValidateCurrentAnimation();
                if (m_currentAnimation.HasErrors)
                {
                    return;
                }
            }
            // Setting DialogResult closes the modal dialog, while the early return above keeps it
            // open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closed without OK, a custom page's control is told to drop its changes.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            aaCustomPage customPage = m_page as aaCustomPage;
            // e.Cancel is checked after the base call, so if a Closing handler keeps the form
            // open, the custom page keeps its changes. Cancel, Escape and the close box all end up
            // here.
            if (!e.Cancel && DialogResult != DialogResult.OK && customPage != null)
            {
                customPage.Cancel();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The page in view is disposed without being saved.
                ClosePage();
                m_toolTip.Dispose();
                m_animations.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking runs in reverse order of adding, so the page panel, added first, fills whatever
        /// the bottom button panel and the 220-pixel list leave. OK has no DialogResult of its own,
        /// so only OnOKClick can close the dialog with OK.
        /// </summary>
        private void InitializeComponent()
        {
            m_animationList = new aaAnimationManagerControl();
            m_pagePanel = new Panel();
            m_buttonPanel = new Panel();
            m_buttonOK = new Button();
            m_buttonCancel = new Button();
            SuspendLayout();
            m_animationList.Dock = DockStyle.Left;
            m_animationList.Name = "m_animationList";
            m_animationList.Width = 220;
            m_animationList.OnAnimationSelected += OnAnimationSelected;
            m_animationList.OnAnimationRemoved += OnAnimationRemoved;
            m_pagePanel.Dock = DockStyle.Fill;
            m_pagePanel.Name = "m_pagePanel";
            m_buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonOK.Location = new Point(704, 8);
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.Size = new Size(80, 24);
            m_buttonOK.Text = aaGraphicEditorResource.GetString("AnimationEditor.OK");
            m_buttonOK.Click += OnOKClick;
            m_buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.Location = new Point(792, 8);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new Size(80, 24);
            m_buttonCancel.Text = aaGraphicEditorResource.GetString("AnimationEditor.Cancel");
            m_buttonPanel.Dock = DockStyle.Bottom;
            m_buttonPanel.Size = new Size(880, 40);
            m_buttonPanel.Name = "m_buttonPanel";
            m_buttonPanel.Controls.Add(m_buttonOK);
            m_buttonPanel.Controls.Add(m_buttonCancel);
            AcceptButton = m_buttonOK;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(880, 600);
            Controls.Add(m_pagePanel);
            Controls.Add(m_animationList);
            Controls.Add(m_buttonPanel);
            MinimizeBox = false;
            Name = "aaAnimationEditorDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
