using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while a pushbutton animation has no data type yet: it asks for one.
    /// </summary>
    [ToolboxItem(false)]
    public class aaPushButtonUndefinedControl : aaAnimationControl
    {
        public aaPushButtonUndefinedControl()
        {
            Label label = new Label();
            label.Dock = DockStyle.Top;
            label.Name = "m_label";
            label.Padding = new Padding(7);
            label.Size = new System.Drawing.Size(600, 40);
            label.Text = aaGraphicEditorResource.GetString("PushButtonAnimationEditor.ChooseDataType");
            Controls.Add(label);
            Name = "aaPushButtonUndefinedControl";
            Size = new System.Drawing.Size(600, 400);
        }
    }
}
