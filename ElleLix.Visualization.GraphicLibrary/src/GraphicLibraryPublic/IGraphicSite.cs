namespace ElleLix.Visualization.GraphicLibraryPublic
{
    using System;

    /// <summary>
    /// The place of a hosted client control in its graphic: whether the graphic is being edited,
    /// and the services the graphic offers the control.
    /// </summary>
    public interface IGraphicSite
    {
        bool DesignMode { get; }

        object GetService(Type serviceType);
    }
}
