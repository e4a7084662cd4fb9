using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The editor's property grid: it tells its panel while a value is changed through it, and
    /// has the editor's commands follow each change.
    /// </summary>
    public class CustomPropertyGrid : PropertyGrid
    {
        /// <summary>
        /// The panel the grid stands in.
        /// </summary>
        internal aaPropertiesPanel propPanel;

        /// <summary>
        /// The editor window whose elements the grid edits.
        /// </summary>
        internal aaGraphicEditorForm Host { get; set; }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            if (propPanel != null)
                propPanel.m_propertyChanged = true;
            base.OnPropertyValueChanged(e);
            if (Host != null)
                Host.UpdateToolbarState();
        }
    }
}
