// Stand-in for the IDE, which is not part of this repository: the list view of the IDE's panes.
namespace ElleLix.IDE
{
    using System.Windows.Forms;

    /// <summary>
    /// The list view the IDE's panes show their items in, in details view with whole rows
    /// selected.
    /// </summary>
    public class IdeListView : ListView
    {
        public IdeListView()
        {
            View = View.Details;
            FullRowSelect = true;
            HideSelection = false;
        }
    }

    /// <summary>
    /// Tells that the selection of an IDE list changed.
    /// </summary>
    public class SelectionChangeEventArgs : System.EventArgs
    {
    }
}
