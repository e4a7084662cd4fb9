namespace ElleLix.Visualization.SymbolEditorManager
{
    using System;
    using ElleLix.Visualization.GraphicToolboxAccess;

    /// <summary>
    /// Opens symbols of a repository in the symbol editor. The editor is not hosted here, so
    /// opening refuses.
    /// </summary>
    public class VisualElementEditorManager
    {
        public VisualElementEditorManager(GraphicToolboxWrapper repository, object site)
        {
        }

        public void OpenEditor(int symbolId, bool isReadOnly)
        {
            throw new NotSupportedException("The symbol editor is not part of this installation.");
        }
    }
}
