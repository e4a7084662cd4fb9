// Stand-in for the IDE, which is not part of this repository: the site the IDE gives the graphic editor.
namespace ElleLix.IDE.Extensibility
{
    using System;

    /// <summary>
    /// What the IDE offers the graphic editor it hosts: its services (the configuration of the
    /// galaxy among them), by service type.
    /// </summary>
    public interface IGraphicEditorSite
    {
        object GetService(Type serviceType);
    }
}
