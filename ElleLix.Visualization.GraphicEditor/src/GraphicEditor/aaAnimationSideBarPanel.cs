using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicElement;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.Localization;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// UserConrol, which hosts the Animation Control
    /// </summary>
    public class aaAnimationSideBarPanel : Panel
    {
        #region Data Members
        /// <summary>
        /// Parent graphic editor reference
        /// </summary>
        private aaGraphicEditorForm m_graphicEditorForm;
        /// <summary>
        /// The element last passed to SelectedObject. It is sent with every animation state
        /// notification and may be null.
        /// </summary>
        private aaGraphicElement m_graphicElement;

        /// <summary>
        /// Read Only flag
        /// </summary>
        private bool m_readOnly;

        /// <summary>
        /// Animation manager side bar control
        /// </summary>
        private AnimationManagerSiderBarControl2 m_animationManagerControl;
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor and Dispose
        /// <summary>
        /// This is the custom constructor for the control
        /// </summary>
        /// <param name="graphicEditorForm"></param>
        public aaAnimationSideBarPanel(aaGraphicEditorForm graphicEditorForm)
        {
            // This must be assigned before InitializeComponent, which reads PAnimationcategory
            // from the form.
            m_graphicEditorForm = graphicEditorForm;
            InitializeComponent();
            // The control exists only after InitializeComponent, so it is initialized here.
            m_animationManagerControl.Initialize(graphicEditorForm);
            // Both handlers are detached in Dispose.
            m_animationManagerControl.OnAnimationRemoved += m_animationManagerControl_OnAnimationRemoved;
            m_animationManagerControl.OnAnimationEnableStateChanged += m_animationManagerControl_OnAnimationEnableStateChanged;
        }


        /// <summary>
        /// Calls the dispose method for resources used by the object
        /// </summary>
        /// <param name="disposing">Flag to check explicit dispose calls</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_animationManagerControl != null)
                {
                    // Handlers are detached before the control is disposed, so no notification
                    // reaches this panel during teardown.
                    m_animationManagerControl.OnAnimationRemoved -= m_animationManagerControl_OnAnimationRemoved;
                    m_animationManagerControl.OnAnimationEnableStateChanged -= m_animationManagerControl_OnAnimationEnableStateChanged;
                    m_animationManagerControl.Dispose();
                    m_animationManagerControl = null;
                }
            }

            //m_graphicEditorForm is referenece only and so it should be nulled
            m_graphicEditorForm = null;
            // Both references are cleared on every Dispose path, not only when disposing is true.
            m_graphicElement = null;

            base.Dispose(disposing);
        }
        #endregion

        #region Auto generated code
        /// <summary>
        /// Intializes the components of the editor
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // AnimationSideBarPanel
            //

            m_animationManagerControl = new AnimationManagerSiderBarControl2();
            m_animationManagerControl.SuspendLayout();
            this.SuspendLayout();

            m_animationManagerControl.Location = new System.Drawing.Point(0, 0);
            m_animationManagerControl.Name = "m_animationListControl";
            m_animationManagerControl.ReadOnly = false;
            m_animationManagerControl.Size = new System.Drawing.Size(200, 200);
            m_animationManagerControl.TabIndex = 0;
            m_animationManagerControl.Dock = DockStyle.Fill;
            m_animationManagerControl.CategorizedView = m_graphicEditorForm.PAnimationcategory;
            
            this.Size = new System.Drawing.Size(216, 436);
            this.Controls.Add(m_animationManagerControl);

            this.ResumeLayout(false);
            m_animationManagerControl.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// AnimationListControl accessor
        /// </summary>
        public AnimationManagerSiderBarControl2 PAnimationManagerSiderBarControl2
        {
            get
            {
                // Returns null once the panel has been disposed.
                if (m_animationManagerControl != null)
                {
                    return m_animationManagerControl;
                }
                return null;
            }
        }

        /// <summary>
        /// Updates the SelectedObject property of the animation list control
        /// </summary>
        public aaGraphicElement SelectedObject
        {
            set
            {
                m_graphicElement = value;
                // SelectedObject and ReadOnly require the control to exist. Dispose sets it to
                // null.
                m_animationManagerControl.SelectedObject = value;
            }
        }

        /// <summary>
        /// Updates the ReadOnly property of the animation list control
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                m_readOnly = value;
                m_animationManagerControl.ReadOnly = value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Overridden the Process Command key handling to take care of 
        /// some keys like space, what are all used to select strings 
        /// in linkup substitution option in GE. 
        /// So, if we dont do this, the language switch does not occur
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The namespace browser gets the first chance at command keys. When it handles one,
            // returning true stops further processing.
            if (m_graphicEditorForm.ToolboxControl.NamespaceBrowser.
                ProcessCmdKeyForBrowser(ref msg, keyData, 
                aaNamespaceBrowser.aaProcessKeyboardOptions.All))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// The key is routed back through message preprocessing as a synthetic WM_KEYDOWN instead
        /// of raising KeyDown.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            PreProcessMessage(e.KeyCode);
        }

        private bool PreProcessMessage(Keys keyCode)
        {
            // Only Msg and WParam are set. HWnd and LParam stay zero.
            Message msg = new Message();
            msg.Msg = WindowsMessages.WM_KEYDOWN;
            // WParam carries the key code. For example, Keys.Space gives 32.
            msg.WParam = (IntPtr)(int)keyCode;
            return this.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Changes the dirty flags of the editor when Animation list is changed
        /// </summary>
        private void NotifyAimationConfigurationChange()
        {
            // The form is null after Dispose, and the root container may not exist yet. In either
            // case the change is not reported.
            if (m_graphicEditorForm != null && m_graphicEditorForm.RootContainer != null)
            {
                    m_graphicEditorForm.RootContainer.OnGraphicElementAnimationStateChanged(
                        m_graphicElement,
                        m_animationManagerControl.AnimationState
                        );
            }
        }

        #endregion
        /// <summary>
        /// Refreshes the localizable data of the animation manager control.
        /// </summary>
        internal void RefreshLocalizableData()
        {
            if(m_animationManagerControl != null)
            {
                m_animationManagerControl.RefreshLocalizableData();
            }
        }

        /// <summary>
        /// Must only be called before Dispose, since this uses the control without a null check.
        /// </summary>
        internal void UpdateThemeColors()
        {
            m_animationManagerControl.UpdateThemeColors();
        }

        /// <summary>
        /// Need to call the setDefaultSplitterDistance method from animationManager control 
        /// so that the property grid is enlarged correctly across different languages when 
        /// graphic editor open/animmation pane opens. (SDPA Item Id: 3213774)
        /// </summary>
        internal void setDefaultSplitterDistance()
        {
            if (m_animationManagerControl != null)
            {
                m_animationManagerControl.setDefaultSplitterDistance();
            }
        }

        #region Event Handlers
        /// <summary>
        /// Removing an animation and changing its enabled state both raise the same notification.
        /// </summary>
        private void m_animationManagerControl_OnAnimationRemoved(object sender, aaAnimationTypeEventArgs e)
        {
            NotifyAimationConfigurationChange();
        }

        private void m_animationManagerControl_OnAnimationEnableStateChanged(object sender, aaAnimationEventArgs e)
        {
            NotifyAimationConfigurationChange();
        }
        #endregion
    }
}
