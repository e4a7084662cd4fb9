namespace ElleLix.Visualization.Graphics.Model
{
    using System.Linq;
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.CoreTypes;

    /// <summary>
    /// A group of elements; without a rectangle of its own it spans its children.
    /// </summary>
    public class GroupElement : GraphicElement
    {
        public GroupElement(XElement node)
            : base(ElementType.GroupElement, node)
        {
            this.ChildGraphicElements = new GraphicElement[0];
        }

        public GraphicElement[] ChildGraphicElements { get; private set; }

        /// <summary>
        /// Gets the container whose tables hold the children's animations and expressions.
        /// </summary>
        public GraphicContainer Container
        {
            get { return this.OwningContainer; }
        }

        /// <summary>
        /// Gets the group's rectangle as it was loaded.
        /// </summary>
        public Rect LocalInitialBaseRect { get; private set; }

        internal void SetChildren(GraphicElement[] children)
        {
            this.ChildGraphicElements = children;
            if (this.BaseRect.Width == 0 && this.BaseRect.Height == 0 && children.Length > 0)
            {
                double left = children.Min(child => child.BaseRect.X);
                double top = children.Min(child => child.BaseRect.Y);
                double right = children.Max(child => child.BaseRect.X + child.BaseRect.Width);
                double bottom = children.Max(child => child.BaseRect.Y + child.BaseRect.Height);
                this.BaseRect = new Rect(left, top, right - left, bottom - top);
            }

            this.LocalInitialBaseRect = this.BaseRect;
        }
    }
}
