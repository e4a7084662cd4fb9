using System;
using System.Windows.Forms;

using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.ClientControls
{
    /// <summary>
    /// Derives from DataGridView to host data binding items.
    /// </summary>
    public class aaCustomDataBindingGridView : DataGridView
    {
        private IAnimationEditor m_AnimationEditor;

#region Component Designer generated code

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructors
        /// </summary>
        public aaCustomDataBindingGridView()
    {
      // Required for Designer support
      InitializeComponent();
    }

        /// <summary>
        /// animEditor must not be null. The grid becomes read-only whenever the editor is.
        /// </summary>
        internal void Initialize(IAnimationEditor animEditor, aaAnimation animation)
        {
            m_AnimationEditor = animEditor;

            // Make it readonly corresponding to the state of the animation editor.
            this.ReadOnly = animEditor.IsReadOnly;

            // Only columns added explicitly are shown when a data source is bound.
            this.AutoGenerateColumns = false;
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Passing false means no default error dialog is shown. DataError handlers still
            // receive the event.
            base.OnDataError(false, e);
        }

    #region IDisposable implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

    #region Designer generate code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

#endregion
    }
}
