// Stand-in for Telerik.Windows.Controls.GridViewCellValidatingEventArgs (Telerik UI for WPF): the value a cell edit
// would commit; a handler clears IsValid (with an ErrorMessage) to reject it.
namespace Telerik.Windows.Controls
{
    using System;

    public class GridViewCellValidatingEventArgs : EventArgs
    {
        public GridViewCellValidatingEventArgs(object newValue)
        {
            NewValue = newValue;
            IsValid = true;
        }

        public object NewValue { get; private set; }

        public bool IsValid { get; set; }

        public string ErrorMessage { get; set; }
    }
}
