namespace ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport
{
    using System;
    using ElleLix.Visualization.Services;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// An expression of a graphic: the VTS it evaluates to, the item it belongs to (an animation or
    /// custom property, told of each change) and one further notification.
    /// </summary>
    public class Expression : IDataChange, IDisposable
    {
        private static readonly DataValue EmptyValue = new DataValue(null, DataType.Text);

        private readonly IDataChange notifyableItem;

        public Expression(IDataChange notifyableItem = null)
        {
            this.notifyableItem = notifyableItem;
        }

        public VTS ExpressionVTS { get; set; }

        /// <summary>
        /// Gets the value; an empty text while there is none.
        /// </summary>
        public DataValue ExpressionValue
        {
            get { return this.ExpressionVTS != null && this.ExpressionVTS.ValueInternal != null ? this.ExpressionVTS.ValueInternal : EmptyValue; }
        }

        public bool HasExpressionValue
        {
            get { return !this.ExpressionValue.IsEmpty; }
        }

        /// <summary>
        /// Gets the status; Int32.MaxValue while there is no VTS.
        /// </summary>
        public int Status
        {
            get { return this.ExpressionVTS != null ? this.ExpressionVTS.Status : int.MaxValue; }
        }

        public bool IsStatusGood
        {
            get { return StatusSettingsManager.IsStatusGood(this.Status); }
        }

        /// <summary>
        /// Gets the value as a double; NaN while there is none.
        /// </summary>
        public double ValueAsDouble
        {
            get { return this.HasExpressionValue ? this.ExpressionValue.ValueAsDouble : double.NaN; }
        }

        public DateTime ValueAsDateTime
        {
            get { return this.ExpressionValue.ValueAsDateTime; }
        }

        public IDataChange Notification { get; set; }

        public IDataChange GetNotifyableItem()
        {
            return this.notifyableItem;
        }

        public virtual void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            this.NotifyExpressionChange(priority);
        }

        /// <summary>
        /// Tells the item the expression belongs to, then the notification, of the expression's value.
        /// </summary>
        public void NotifyExpressionChange(ChangePriority priority = ChangePriority.Normal)
        {
            if (this.notifyableItem != null)
            {
                this.notifyableItem.OnDataChange(priority);
            }

            if (this.Notification != null)
            {
                this.Notification.OnDataChange(priority);
            }
        }

        public virtual void Dispose()
        {
            this.Notification = null;
        }
    }
}
