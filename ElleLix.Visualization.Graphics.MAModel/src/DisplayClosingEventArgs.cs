namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;

    /// <summary>
    /// A display of a layout is closing.
    /// </summary>
    public class DisplayClosingEventArgs : EventArgs
    {
        public DisplayClosingEventArgs(HideSymbolInfo info)
        {
            this.Info = info;
        }

        public HideSymbolInfo Info { get; }
    }
}
