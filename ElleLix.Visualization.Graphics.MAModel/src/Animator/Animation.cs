namespace ElleLix.Visualization.Graphics.Animator
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using ElleLix.Client.Scripting;
    using ElleLix.Visualization.Graphics.Common;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Services.RuntimeData.ExpressionManager;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// An animation of a graphic element: it takes the expressions its node names (the Expression
    /// attribute; ExpressionList holds their indexes in the container's expression table, -1 for
    /// one the node leaves out) and
    /// applies their values to the element. Its DataType attribute gives the type of the value.
    /// </summary>
    public abstract class Animation : IDataChange
    {
        private bool changed;

        protected Animation(AnimationType type, XElement node)
        {
            this.Type = type;
            string dataType = (string)node.Attribute("DataType");
            this.DataType = dataType == null ? AnimationDataType.TEXTSTRING : (AnimationDataType)Enum.Parse(typeof(AnimationDataType), dataType, true);
            string expression = (string)node.Attribute("Expression");
            this.ExpressionTexts = expression == null ? new string[0] : new[] { expression };
        }

        public AnimationType Type { get; }

        public AnimationDataType DataType { get; }

        public GraphicElement GraphicElement { get; internal set; }

        public int ElementID
        {
            get { return this.GraphicElement.ElementID; }
        }

        /// <summary>
        /// Gets the indexes of the animation's expressions in its container's expression table.
        /// </summary>
        public List<int> ExpressionList { get; } = new List<int>();

        /// <summary>
        /// Gets a value indicating whether a write of the animation's value waits for the new value.
        /// </summary>
        public bool IsItemPending { get; private set; }

        /// <summary>
        /// Gets the texts of the animation's expressions, in the order of <see cref="ExpressionList"/>.
        /// </summary>
        internal string[] ExpressionTexts { get; private protected set; }

        /// <summary>
        /// The animation of a display file node; null when the node is no animation.
        /// </summary>
        public static Animation Create(XElement node)
        {
            switch (node.Name.LocalName)
            {
                case "ValueDisplay":
                    return new ValueDisplayAnimation(node);
                case "UserInput":
                    return new UserInputAnimation(node);
                case "PushButton":
                    return new PushButtonAnimation(node);
                case "Point":
                    return new PointAnimation(node);
                case "TrendPen":
                    return new TrendPenAnimation(node);
                case "WCC":
                    return new WCCAnimation(node);
                case "Custom":
                    return new CustomAnimation(node);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The first status of the animation's expressions that is not good, else the good status.
        /// </summary>
        public int RollupStatus()
        {
            for (int position = 0; position < this.ExpressionList.Count; position++)
            {
                Expression expression = this.GetExpression(position);
                if (expression != null && !expression.IsStatusGood)
                {
                    return expression.Status;
                }
            }

            return StatusHelper.StatusGood;
        }

        public void UpdateItemPendingStatus(bool pending)
        {
            this.IsItemPending = pending;
        }

        /// <summary>
        /// Takes the current VTS of the references the animation's expressions are.
        /// </summary>
        public void UpdateAnimationForSubscription()
        {
            for (int position = 0; position < this.ExpressionList.Count; position++)
            {
                var expression = this.GetExpression(position) as ReferenceExpression;
                if (expression != null)
                {
                    expression.ExpressionVTS = expression.Reference.ReferenceVTS;
                }
            }
        }

        /// <summary>
        /// Applies the animation to its element and tells the element's renderer.
        /// </summary>
        public void Apply()
        {
            this.UpdateGraphicElement(this.GraphicElement);
            this.GraphicElement.NotifyRender(ElementPropertyIdentity.Text);
        }

        /// <summary>
        /// Applies the animation's values to <paramref name="target"/>: the element, or an object
        /// standing for its properties.
        /// </summary>
        public virtual void UpdateGraphicElement(object target)
        {
        }

        /// <summary>
        /// Runs the animation's action for the user's <paramref name="trigger"/>.
        /// </summary>
        public virtual void Execute(TriggerType trigger)
        {
        }

        /// <summary>
        /// A change of one of the animation's expressions: the pending write is over, and the
        /// container applies the animation.
        /// </summary>
        public void OnDataChange(ChangePriority priority = ChangePriority.Normal)
        {
            this.IsItemPending = false;
            this.changed = true;
            this.GraphicElement.OwningContainer.OnDataChange(priority);
        }

        /// <summary>
        /// Whether the animation's data changed since the last call.
        /// </summary>
        internal bool TakeChanged()
        {
            bool wasChanged = this.changed;
            this.changed = false;
            return wasChanged;
        }

        /// <summary>
        /// The animation's expression at <paramref name="position"/> of <see cref="ExpressionList"/>; null for none.
        /// </summary>
        protected Expression GetExpression(int position)
        {
            if (position >= this.ExpressionList.Count || this.ExpressionList[position] < 0)
            {
                return null;
            }

            var table = (ExpressionTable)this.GraphicElement.OwningContainer.GetTable(TableType.ExpressionTable);
            return table.GetItem(this.ExpressionList[position]);
        }
    }
}
