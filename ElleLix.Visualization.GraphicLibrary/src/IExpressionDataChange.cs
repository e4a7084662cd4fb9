namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Told when the value of a subscribed expression changed: Evaluate works out the new state,
    /// Apply shows it.
    /// </summary>
    public interface IExpressionDataChange
    {
        aaDataValueUpdateStatus Evaluate();

        void Apply();
    }
}
