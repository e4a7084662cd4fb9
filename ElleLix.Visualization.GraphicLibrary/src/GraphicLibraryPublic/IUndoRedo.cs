namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// The client control's side of an undo step: it sets the setting back to the given value and
    /// returns the value it replaced, which the redo step sets again.
    /// </summary>
    public interface IUndoRedo
    {
        object UndoRedo(object property, object value);
    }
}
