namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// Makes expressions owned by the element that hosts the client control.
    /// </summary>
    public interface IExpressionCreator
    {
        IExpression CreateExpression();
    }
}
