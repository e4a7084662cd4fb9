using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while a value display animation has no data type yet: it asks for one.
    /// </summary>
    [ToolboxItem(false)]
    public class aaValueDisplayUndefinedControl : aaAnimationControl
    {
        private Label m_label;

        public aaValueDisplayUndefinedControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_label
            // 
            this.m_label.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_label.Name = "m_label";
            this.m_label.Padding = new System.Windows.Forms.Padding(7);
            this.m_label.Size = new System.Drawing.Size(600, 40);
            this.m_label.Text = aaGraphicEditorResource.GetString("ValueAnimationEditor.ChooseDataType");
            // 
            // aaValueDisplayUndefinedControl
            // 
            this.Controls.Add(this.m_label);
            this.Name = "aaValueDisplayUndefinedControl";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
        }
    }
}
