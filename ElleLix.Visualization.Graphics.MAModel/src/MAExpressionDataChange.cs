namespace ElleLix.Visualization.Graphics.MAModel
{
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// Data change class for the expressions a client subscribed: it hands each change of the
    /// expression to the display container under the client's locator.
    /// </summary>
    public class MAExpressionDataChange : IDataChange
    {
        private readonly string locator;
        private readonly Expression expression;
        private readonly MADisplayContainer callback;

        public MAExpressionDataChange(string locator, Expression expression, MADisplayContainer callback)
        {
            this.locator = locator;
            this.expression = expression;
            this.callback = callback;
        }

        public void OnDataChange(ChangePriority priority = default(ChangePriority))
        {
            this.callback.OnExpressionDataChange(this.locator, this.expression);
        }
    }
}
