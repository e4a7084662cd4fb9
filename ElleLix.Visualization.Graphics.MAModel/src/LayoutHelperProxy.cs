namespace ElleLix.Visualization.Graphics.MAModel
{
    using System;
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// The layout helper of a model's display: it reports each display the graphic closes, then
    /// passes the request on to the layout helper the display had (if any).
    /// </summary>
    public class LayoutHelperProxy : ILayoutHelper
    {
        private readonly ILayoutHelper layoutHelper;

        public LayoutHelperProxy(MADisplayContainer container, ILayoutHelper layoutHelper)
        {
            this.Container = container;
            this.layoutHelper = layoutHelper;
        }

        public event EventHandler<DisplayClosingEventArgs> DisplayClosing;

        public MADisplayContainer Container { get; }

        public void CloseDisplay(string displayName)
        {
            EventHandler<DisplayClosingEventArgs> handler = this.DisplayClosing;
            if (handler != null)
            {
                handler(this, new DisplayClosingEventArgs(new HideSymbolInfo(displayName)));
            }

            if (this.layoutHelper != null)
            {
                this.layoutHelper.CloseDisplay(displayName);
            }
        }
    }
}
