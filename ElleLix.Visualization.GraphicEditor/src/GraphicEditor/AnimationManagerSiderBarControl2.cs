using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.CommonUI.ThemeColor;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// New sider bar control
    /// </summary>
    public class AnimationManagerSiderBarControl2 : aaAnimationManagerControl
    {
        /// <summary>
        /// The selected object
        /// </summary>
        private aaGraphicElement m_selectedObject;

        /// <summary>
        /// The graphic editor form
        /// </summary>
        private aaGraphicEditorForm m_graphicEditorForm;
        
        /// <summary>
        /// Whether the animation changed event is suppressed
        /// </summary>
        private bool m_suppressAnimationChangeEvent;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        

        /// <summary>
        /// Initializes a new instance of the <see cref="AnimationManagerSiderBarControl2" /> class.
        /// </summary>
        public AnimationManagerSiderBarControl2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the specified designer form.
        /// </summary>
        /// <param name="editorForm">The designer form.</param>
        internal void Initialize(aaGraphicEditorForm editorForm)
        {
            // Initialize must run before SelectedObject is set, because the setter only sets
            // ReadOnly and loads the list once the editor form is known.
            m_graphicEditorForm = editorForm;

            // This subscription is the only path by which outside changes to an element's
            // animations reach this list.
            m_graphicEditorForm.RootContainer.GraphicElementAnimationStateChanged += OnGraphicElementAnimationStateChanged;

            // Specific to graphic editor
            OnAnimationDoubleClicked += aaAnimationSideBarControl_OnAnimationDoubleClicked;

            // Title bar
            m_titleText.Font = new Font("Tahoma", (float)8.25, FontStyle.Bold, GraphicsUnit.Point, (byte)0);

            // Starts from the form's read-only flag. The SelectedObject setter later narrows it
            // for each element.
            ReadOnly = editorForm.m_isReadOnly;
            UseWhiteControlButtons = false;
            // Tool bar
            CategorizedView = editorForm.PAnimationcategory;

            // Ends the title gradient where the tool strip begins. For example, a 50 pixel panel
            // with a 25 pixel strip stops the gradient at 25.
            m_titlePanel.GradientStopPosition = m_titlePanel.Height - m_toolStrip.Height;
            m_toolStrip.BackColor = ThemeColor.GetColor(EUserInterfacePart.ToolStrip);
            m_headerLine1.Visible = true;
            m_headerLine2.Visible = false;

            // Animation description
            m_descriptionPanelVisible = true;
        }

        /// <summary>
        /// Puts the splitter between the animation list and its description at the given place.
        /// </summary>
        public void SetSplitterPosition(int position)
        {
            m_splitContainer.SplitterDistance = position;
        }

        /// <summary>
        /// Gets the animation h splitter pos.
        /// </summary>
        /// <value>The animation h splitter pos.</value>
        public int PGetAnimationHSplitterPos
        {
            get
            {
                return m_splitContainer.SplitterDistance;
            }
        }

        /// <summary>
        /// Gets or sets the selected object.
        /// </summary>
        /// <value>The selected object.</value>
        public aaGraphicElement SelectedObject
        {
            set
            {
                // A null selection is ignored, so the previous element and its list stay shown.
                if (value == null)
                {
                    return;
                }

                m_selectedObject = value;

                if (m_selectedObject != null)
                {
                    if (m_graphicEditorForm != null)
                    {
                        // The list is read-only if the form is read-only, if the element does not
                        // support animation management, or if the element sits inside an aaPath.
                        ReadOnly = m_graphicEditorForm.m_isReadOnly ||
                                   !m_selectedObject.SupportsAnimationManagement ||
                                   m_selectedObject.OwningContainer is aaPath;

                        SetAnimationList(CurrentlyConfiguringAnimationList);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the currently configuring animation list.
        /// </summary>
        /// <value>The currently configuring animation list.</value>
        private aaAnimationList CurrentlyConfiguringAnimationList
        {
            get
            {
                // The form's in-progress list wins over the element's own Animations, so edits not
                // yet committed are what the list shows.
                if (m_graphicEditorForm != null)
                {
                    if (m_graphicEditorForm.CurrentlyConfiguringAnimationList != null)
                    {
                        return m_graphicEditorForm.CurrentlyConfiguringAnimationList;
                    }
                }

                // Reached when there is no form or no in-progress list. This requires a selected
                // object to have been set.
                return m_selectedObject.Animations;
            }
        }

        /// <summary>
        /// Updates the theme colors.
        /// </summary>
        internal override void UpdateThemeColors()
        {
            m_titlePanel.BackColor1 = ThemeColor.GetColor(EUserInterfacePart.TitleBackGround);
            m_titlePanel.BackColor2 = ThemeColor.GetColor(EUserInterfacePart.TitleBackGround2);

            // A background image takes precedence, so the theme color is only applied when there
            // is none.
            if (m_animationListView.BackgroundImage == null)
            {
                m_animationListView.BackColor = ThemeColor.GetColor(EUserInterfacePart.AnimationListBackGround);
            }

            m_descriptionPanel.BackColor = ThemeColor.GetColor(EUserInterfacePart.ToolStrip);

            if (m_listViewDropDownButton != null)
            {
                m_listViewDropDownButton.ListBackColor = ThemeColor.GetColor(EUserInterfacePart.AnimationListBackGround);
            }

            if (m_animationListView != null)
            {
                // Each item is redrawn so its colors follow the new theme.
                for (int index = 0; index < m_animationListView.Items.Count; index++)
                {
                    UpdateAnimation(m_animationListView.Items[index]);
                }
            }
        }

        /// <summary>
        /// Adds the specified animation type.
        /// </summary>
        /// <param name="type">The type.</param>
        public override void Add(aaAnimationType type)
        {
            // The editor is opened first so the list is refreshed from whatever it leaves as the
            // configuring list.
            m_graphicEditorForm.ShowAnimationManager(type);
            SetAnimationList(CurrentlyConfiguringAnimationList);
        }

        /// <summary>
        /// Removes the specified animation.
        /// </summary>
        /// <param name="animation">The animation.</param>
        /// <param name="item">The item.</param>
        protected override void Remove(aaAnimation animation, ListViewItem item)
        {
            // All undo entries for one removal are grouped under this parent unit, which is closed
            // at the end of the method.
            aaParentUndoUnit undoUnit = new aaParentUndoUnit(aaGraphicEditorResource.GetString("Undo.RemoveAnimation"));
            
            m_graphicEditorForm.RootContainer.UndoManager.Open(undoUnit);
            // The copy is taken before base.Remove so the undo command holds the animation as it
            // was before removal.
            aaAnimation removedAnimation = animation.Clone() as aaAnimation;
            aaRemoveAnimationsCommand undoRemoveAnimation = new aaRemoveAnimationsCommand(m_selectedObject,
                m_graphicEditorForm.SelectionService, removedAnimation, string.Empty);
            
            // Suppresses OnGraphicElementAnimationStateChanged while the base class edits the
            // list, so the list is not rebuilt mid-removal.
            m_suppressAnimationChangeEvent = true;
            base.Remove(animation, item);
            m_suppressAnimationChangeEvent = false;
            // If the undo manager does not keep the command, the command is disposed here.
            if (!m_graphicEditorForm.RootContainer.UndoManager.Add(undoRemoveAnimation))
            {
                undoRemoveAnimation.Dispose();
            }
            m_graphicEditorForm.RootContainer.UndoManager.Close(undoUnit, true);
        }
        
        /// <summary>
        /// Changes the state of the enabled.
        /// </summary>
        /// <param name="animation">The animation.</param>
        /// <param name="newAnimationState">State of the new animation.</param>
        protected override void ChangeEnabledState(aaAnimation animation, aaAnimationState newAnimationState)
        {
            // The undo text stays empty when there is no animation or element, or when the new
            // state is neither Active nor Inactive.
            string undoMessage = string.Empty;
            if (animation != null && animation.m_graphicElement != null)
            {
                if (newAnimationState == aaAnimationState.Active)
                {
                    undoMessage = string.Format(aaGraphicEditorResource.GetString("GraphicEditor.EnableAnimationsUndoString"), animation.m_graphicElement.Name);
                }
                else if (newAnimationState == aaAnimationState.Inactive)
                {
                    undoMessage = string.Format(aaGraphicEditorResource.GetString("GraphicEditor.DisableAnimationsUndoString"), animation.m_graphicElement.Name);
                }
            }
            aaParentUndoUnit parentundoUnit = new aaParentUndoUnit(undoMessage);
            this.m_graphicEditorForm.RootContainer.UndoManager.Open(parentundoUnit);
            // Captures animation.State before the change, so undo restores the old state.
            aaEnableDisableAnimationsCommand undoEnableDisableAnimation = new aaEnableDisableAnimationsCommand(animation.m_graphicElement, animation.Type, animation.State, undoMessage);

            if (animation != null)
            {
                animation.Compile(m_graphicEditorForm.ExpressionClientScriptCompiler, animation.m_graphicElement,false, new aaCompiledData(false));
            }

            // Same suppression as in Remove: the list is not rebuilt while the base class applies
            // the new state.
            m_suppressAnimationChangeEvent = true;
            base.ChangeEnabledState(animation, newAnimationState);
            m_suppressAnimationChangeEvent = false;

            if (!m_graphicEditorForm.RootContainer.UndoManager.Add(undoEnableDisableAnimation))
            {
                undoEnableDisableAnimation.Dispose();
            }
            m_graphicEditorForm.RootContainer.UndoManager.Close(parentundoUnit, true);
        }


        /// <summary>
        /// Called when [graphic element animation state changed].
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="newState">The new state.</param>
        protected void OnGraphicElementAnimationStateChanged(aaGraphicElement element, aaAnimationsState newState)
        {
            // Events raised by this control's own Remove or ChangeEnabledState are ignored here.
            if (m_suppressAnimationChangeEvent)
            {
                return;
            }

            // After a cancelled editor dialog, the element's committed animations are shown
            // instead of the discarded in-progress list.
            if (m_graphicEditorForm.AnimationEditorDialogCancelled)
            {
                SetAnimationList(element.Animations);
            }
            else
            {
                SetAnimationList(CurrentlyConfiguringAnimationList);
            }
        }

        /// <summary>
        /// aaAnimations the side bar control_ on animation double clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="aaAnimationEventArgs" /> instance containing the event data.</param>
        private void aaAnimationSideBarControl_OnAnimationDoubleClicked(object sender, aaAnimationEventArgs e)
        {
            // A double click opens the editor for that animation's type, just as Add does.
            m_graphicEditorForm.ShowAnimationManager(e.Animation.Type);
            SetAnimationList(CurrentlyConfiguringAnimationList);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
