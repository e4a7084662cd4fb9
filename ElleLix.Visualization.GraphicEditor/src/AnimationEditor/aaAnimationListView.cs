using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The one-column list the editor shows animations and scripts in: whole rows are selected,
    /// there is no header, and it paints without flicker.
    /// </summary>
    public class aaAnimationListView : ListView
    {
        public aaAnimationListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
            MultiSelect = false;
            HeaderStyle = ColumnHeaderStyle.None;
            DoubleBuffered = true;
        }
    }
}
