namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// Lets a client control record a change of one of its settings in the editor's undo steps.
    /// </summary>
    public interface IUndoRedoService
    {
        void AddUndoRedo(object property, object value, string description, IUndoRedo undoRedoCallback);
    }
}
