using System.Collections.Specialized;
using ElleLix.Client.ViewApp.CommonTypes;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// A navigation action that shows a content in a pane.
    /// </summary>
    public abstract class ShowContentAction : NavigationAction
    {
        /// <summary>
        /// Gets or sets the category of the content: Symbol, Layout, DisplayModule, ExternalContent or Widget.
        /// </summary>
        public string ContentCategory { get; set; }

        /// <summary>
        /// Gets or sets the index of the content in the model's content table.
        /// </summary>
        public int ContentIndex { get; set; }

        /// <summary>
        /// Gets or sets whether the content was found when it was referenced.
        /// </summary>
        public bool IsValidContent { get; set; }

        /// <summary>
        /// Gets or sets the index of the content's name in the reference list.
        /// </summary>
        public int ReferenceIndex { get; set; }

        /// <summary>
        /// Gets or sets the object whose values the content shows.
        /// </summary>
        public string OwningObject { get; set; }

        /// <summary>
        /// Gets or sets whether the shown content binds its values after it is shown.
        /// </summary>
        public bool IsDelayedBinding { get; set; }

        /// <summary>
        /// Gets or sets the content to show.
        /// </summary>
        public abstract Content Content { get; set; }

        public abstract object GetContentProperties(bool isReadOnly);

        public abstract object GetContentProperties();

        public abstract void LoadContent(object content);

        /// <summary>
        /// Announces that the overrides of the content's properties changed.
        /// </summary>
        protected virtual void OnActionOverridesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("ContentPropertyOverride");
        }
    }
}
