namespace ElleLix.Visualization.Graphics.MAModel
{
    using System.Linq;
    using ElleLix.Visualization.Graphics.Animator;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Services.RuntimeData.ExpressionManager;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The renderer of a trend pen element: it sends the pens of the element to the client.
    /// </summary>
    public class TrendPenRenderer : VirtualElementRender
    {
        public TrendPenRenderer(GraphicElement ge, MADisplayContainer displayContainer)
            : base(ge, displayContainer)
        {
        }

        /// <summary>
        /// Sends the values of the element's pen expressions, comma separated, as its PENS property.
        /// </summary>
        public void NotifyTrendPenCollectionChange()
        {
            GraphicContainer container = this.GraphicElement.OwningContainer;
            var expressions = (ExpressionTable)container.GetTable(TableType.ExpressionTable);
            var pens = ((AnimationTable)container.GetTable(TableType.AnimationsTable)).Items
                .Where(animation => animation.ElementID == this.GraphicElement.ElementID && animation is TrendPenAnimation)
                .SelectMany(animation => animation.ExpressionList.Where(index => index >= 0))
                .Select(index => MADisplayContainer.GetValueString(expressions.GetItem(index).ExpressionValue));
            this.NotifyPropertyChanged(this.GraphicElement.GetHierarchyNameForScript() + ".PENS", IwsDataType.String, string.Join(",", pens));
        }
    }
}
