/*
 * Fills an owner-drawn editor drop-down with every aaLinePattern value and paints each item with
 * the pattern combo box's drawing routine, so both show a pattern the same way. The selection
 * reads as Solid while nothing is picked.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIDropDowns
{
    /// <summary>
    /// The line pattern list of the line pattern editor: each pattern drawn as a sample line.
    /// </summary>
    public class aaLinePatternDropDown : aaEditorDropDownList
    {
        public aaLinePatternDropDown(IWindowsFormsEditorService editorService)
            : base(editorService)
        {
            foreach (aaLinePattern pattern in System.Enum.GetValues(typeof(aaLinePattern)))
                Items.Add(pattern);
        }

        public aaLinePattern SelectedLinePattern
        {
            get { return SelectedIndex >= 0 ? (aaLinePattern)SelectedItem : aaLinePattern.Solid; }
            set { SelectedItem = value; }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // A negative index means there is no item to paint, so only the background is drawn.
            if (e.Index >= 0)
                UIComponents.aaLinePatternComboBox.DrawPattern(e, (aaLinePattern)Items[e.Index]);
        }
    }
}
