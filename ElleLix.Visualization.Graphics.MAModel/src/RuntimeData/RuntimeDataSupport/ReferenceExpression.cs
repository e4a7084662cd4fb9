/*
 * Ties an expression to one Reference, taking up its current VTS on each change before passing the
 * change on.
 */
namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// An expression that is one reference: it evaluates to the reference's VTS.
    /// </summary>
    public class ReferenceExpression : Expression
    {
        public ReferenceExpression(IDataChange notifyableItem = null)
            : base(notifyableItem)
        {
        }

        public Reference Reference { get; set; }

        public override void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            // Done before the base call so the notified items read the new value; Reference must
            // already be set here.
            this.ExpressionVTS = this.Reference.ReferenceVTS;
            base.OnDataChange(priority);
        }

        public override void Dispose()
        {
            if (this.Reference != null)
            {
                // Stops the reference calling a disposed expression.
                this.Reference.RuntimeRemoveNotification(this);
            }

            base.Dispose();
        }
    }
}
