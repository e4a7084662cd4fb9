using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Shown while an animation has no data type yet: a line asking for one (the text under the
    /// resource key the page gives).
    /// </summary>
    [ToolboxItem(false)]
    public class aaUndefinedControl : aaAnimationControl
    {
        public aaUndefinedControl(string messageKey)
        {
            Label label = new Label();
            label.Dock = DockStyle.Top;
            label.Name = "m_label";
            label.Padding = new Padding(7);
            label.Size = new System.Drawing.Size(600, 40);
            label.Text = aaGraphicEditorResource.GetString(messageKey);
            Controls.Add(label);
            Size = new System.Drawing.Size(600, 400);
        }
    }
}
