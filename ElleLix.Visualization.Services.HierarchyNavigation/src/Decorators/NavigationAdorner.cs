using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ElleLix.Visualization.Services.HierarchyNavigation.Decorators
{
    /// <summary>
    /// Adorner class for the navigation buttons
    /// </summary>
    internal class NavigationAdorner : Adorner
    {
        private readonly ContentPresenter contentPresenter;

        private readonly VisualCollection visuals;

        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationAdorner"/> class.
        /// </summary>
        /// <param name="adornedElement">The element to be adorned.</param>
        public NavigationAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            // Passing this as the parent makes the presenter a visual child of the adorner. It
            // renders and takes hit tests only because VisualChildrenCount and GetVisualChild
            // expose it.
            this.visuals = new VisualCollection(this);
            this.contentPresenter = new ContentPresenter();
            this.visuals.Add(this.contentPresenter);
        }

        /// <summary>
        /// Gets or sets the content of the adorner.
        /// </summary>
        public object Content
        {
            get { return this.contentPresenter.Content; }
            set { this.contentPresenter.Content = value; }
        }

        /// <summary>
        /// Gets a value that why many child visuals are present in the visualtree.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return this.visuals.Count; }
        }

        /// <summary>
        /// Measure the adorner with the specified constraint.
        /// </summary>
        /// <param name="constraint">Size to constrain the adorner.</param>
        /// <returns>Size which is desired.</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // The adorner requests exactly the content's desired size.
            this.contentPresenter.Measure(constraint);
            return this.contentPresenter.DesiredSize;
        }

        /// <summary>
        /// Arranges the width and height of adorner.
        /// </summary>
        /// <param name="finalSize">width and height of the to-be-adorned element</param>
        /// <returns>The Size object</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // The content is arranged from the adorned element's top-left corner and fills the
            // whole final size, not just its desired size.
            this.contentPresenter.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return this.contentPresenter.RenderSize;
        }

        /// <summary>
        /// Gets the child at the specified index within the VisualCollection.
        /// </summary>        
        /// <param name="index">The index of the child.</param>
        /// <returns>A reference to the child within the visualcollection.</returns>
        protected override Visual GetVisualChild(int index)
        {
            return this.visuals[index];
        }
    }
}
