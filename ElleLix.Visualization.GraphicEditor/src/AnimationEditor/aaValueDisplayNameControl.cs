/*
 * Edits a name value display with four radio buttons. InitializeComponent tags each button with
 * the aaValueAnimationNameType value it stands for. LoadData checks the button whose tag equals
 * the animation's name type, and SaveData writes back the tag of the checked one. The tags are the
 * only link between the buttons and the values.
 */
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Value display of a name: which name of the owning object is shown (tag name, hierarchical
    /// name, contained name or owning object name). Saving makes the animation a name value display.
    /// </summary>
    [ToolboxItem(false)]
    public class aaValueDisplayNameControl : aaAnimationControl
    {
        private Label m_label;
        private RadioButton m_tagnameRadio;
        private RadioButton m_hierarchicalNameRadio;
        private RadioButton m_containedNameRadio;
        private RadioButton m_owningObjectNameRadio;

        public aaValueDisplayNameControl()
        {
            InitializeComponent();
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            // A read-only editor disables the whole control, so all four radios are disabled with
            // it.
            if (m_animationEditor != null && m_animationEditor.IsReadOnly)
                Enabled = false;
        }

        public override void LoadData()
        {
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            // Every button's Checked is assigned, so a stored name type that matches no tag leaves
            // all four unchecked.
            foreach (RadioButton radio in new RadioButton[] { m_tagnameRadio, m_hierarchicalNameRadio, m_containedNameRadio, m_owningObjectNameRadio })
                radio.Checked = (aaValueAnimationNameType)radio.Tag == vdAnimation.ValueAnimationNameType;
        }

        public override void SaveData()
        {
            aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
            if (vdAnimation == null)
                return;
            // If no button is checked, the stored name type stays as it was, but the data type
            // still becomes Name below.
            foreach (RadioButton radio in new RadioButton[] { m_tagnameRadio, m_hierarchicalNameRadio, m_containedNameRadio, m_owningObjectNameRadio })
            {
                if (radio.Checked)
                    vdAnimation.ValueAnimationNameType = (aaValueAnimationNameType)radio.Tag;
            }
            vdAnimation.AnimationDataType = aaAnimationDataType.Name;
        }

        /// <summary>
        /// The tag name button is handed out as this control's default control.
        /// </summary>
        public override Control DefaultControl
        {
            get { return m_tagnameRadio; }
        }

        /// <summary>
        /// The radios are placed 25 px apart from y 35 with tab indices 0 to 3. The Tag each one
        /// gets is what the casts in LoadData and SaveData unbox.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_label = new System.Windows.Forms.Label();
            this.m_tagnameRadio = new System.Windows.Forms.RadioButton();
            this.m_hierarchicalNameRadio = new System.Windows.Forms.RadioButton();
            this.m_containedNameRadio = new System.Windows.Forms.RadioButton();
            this.m_owningObjectNameRadio = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.Location = new System.Drawing.Point(7, 10);
            this.m_label.Name = "m_label";
            this.m_label.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.NameType");
            // 
            // m_tagnameRadio
            // 
            this.m_tagnameRadio.AutoSize = true;
            this.m_tagnameRadio.Location = new System.Drawing.Point(17, 35);
            this.m_tagnameRadio.Name = "m_tagnameRadio";
            this.m_tagnameRadio.Tag = ElleLix.Visualization.GraphicLibrary.aaValueAnimationNameType.Tagname;
            this.m_tagnameRadio.TabIndex = 0;
            this.m_tagnameRadio.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.Tagname");
            // 
            // m_hierarchicalNameRadio
            // 
            this.m_hierarchicalNameRadio.AutoSize = true;
            this.m_hierarchicalNameRadio.Location = new System.Drawing.Point(17, 60);
            this.m_hierarchicalNameRadio.Name = "m_hierarchicalNameRadio";
            this.m_hierarchicalNameRadio.Tag = ElleLix.Visualization.GraphicLibrary.aaValueAnimationNameType.HierarchicalName;
            this.m_hierarchicalNameRadio.TabIndex = 1;
            this.m_hierarchicalNameRadio.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.HierarchicalName");
            // 
            // m_containedNameRadio
            // 
            this.m_containedNameRadio.AutoSize = true;
            this.m_containedNameRadio.Location = new System.Drawing.Point(17, 85);
            this.m_containedNameRadio.Name = "m_containedNameRadio";
            this.m_containedNameRadio.Tag = ElleLix.Visualization.GraphicLibrary.aaValueAnimationNameType.ContainedName;
            this.m_containedNameRadio.TabIndex = 2;
            this.m_containedNameRadio.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.ContainedName");
            // 
            // m_owningObjectNameRadio
            // 
            this.m_owningObjectNameRadio.AutoSize = true;
            this.m_owningObjectNameRadio.Location = new System.Drawing.Point(17, 110);
            this.m_owningObjectNameRadio.Name = "m_owningObjectNameRadio";
            this.m_owningObjectNameRadio.Tag = ElleLix.Visualization.GraphicLibrary.aaValueAnimationNameType.OwningObjectName;
            this.m_owningObjectNameRadio.TabIndex = 3;
            this.m_owningObjectNameRadio.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.OwningObjectName");
            // 
            // aaValueDisplayNameControl
            // 
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_tagnameRadio);
            this.Controls.Add(this.m_hierarchicalNameRadio);
            this.Controls.Add(this.m_containedNameRadio);
            this.Controls.Add(this.m_owningObjectNameRadio);
            this.Name = "aaValueDisplayNameControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
