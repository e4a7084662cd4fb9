namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Told when a custom property it depends on got another expression.
    /// </summary>
    public interface IExpressionChanged
    {
        void ExpressionChanged();
    }
}
