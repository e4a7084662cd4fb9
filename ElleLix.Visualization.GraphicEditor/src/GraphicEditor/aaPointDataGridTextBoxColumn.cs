namespace ElleLix.Visualization.GraphicEditor
{
    using System.Drawing;
    using System.Windows.Forms;
    using ElleLix.Visualization.AnimationEditor;

    /// <summary>
    /// The point grid's label column: its cells are never edited.
    /// </summary>
    public class aaPointDataGridTextBoxColumn : aaDataGridTextBoxColumn
    {
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
        }
    }
}
