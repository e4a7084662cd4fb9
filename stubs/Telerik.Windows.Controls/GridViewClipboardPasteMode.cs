// Stand-in for Telerik.Windows.Controls.GridViewClipboardPasteMode (Telerik UI for WPF): flags for how pasted cells are applied.
namespace Telerik.Windows.Controls
{
    using System;

    [Flags]
    public enum GridViewClipboardPasteMode
    {
        Default = 0,
        SkipHiddenColumns = 1,
    }
}
