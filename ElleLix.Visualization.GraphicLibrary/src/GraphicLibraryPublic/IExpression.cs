namespace ElleLix.Visualization.GraphicLibraryPublic
{
    /// <summary>
    /// An expression a client control holds, made for it by the graphic through
    /// IExpressionCreator.
    /// </summary>
    public interface IExpression
    {
    }
}
