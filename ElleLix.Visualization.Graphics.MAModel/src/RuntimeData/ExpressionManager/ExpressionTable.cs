namespace ElleLix.Visualization.Services.RuntimeData.ExpressionManager
{
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The expressions of a graphic container; animations name them by index.
    /// </summary>
    public class ExpressionTable : Table<Expression>
    {
    }
}
