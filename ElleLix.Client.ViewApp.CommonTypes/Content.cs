using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ElleLix.Client.ViewApp.CommonTypes
{
    /// <summary>
    /// A content that a navigation action shows in a pane, with the overrides of its properties.
    /// </summary>
    public class Content : IDisposable
    {
        /// <summary>
        /// Gets or sets the name of the content, unique in its table.
        /// </summary>
        public string ContentName { get; set; }

        /// <summary>
        /// Gets or sets what the content shows.
        /// </summary>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the object that describes the content (the action that shows it).
        /// </summary>
        public object ContentProperties { get; set; }

        /// <summary>
        /// Gets or sets the element that shows the content once it is in a pane.
        /// </summary>
        public object ContentControl { get; set; }

        /// <summary>
        /// Gets or sets whether the content was found when it was referenced.
        /// </summary>
        public bool IsValidContent { get; set; }

        /// <summary>
        /// Gets or sets the owning object given to the content in place of the one its symbol names.
        /// </summary>
        public string OwningObjectPropertyOverride { get; set; }

        /// <summary>
        /// Gets or sets the table that holds the content.
        /// </summary>
        public IContentTable OwningContentTable { get; set; }

        /// <summary>
        /// Gets the overrides of the content's properties, by property name.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, IPropertyOverride>> ContentPropertyOverride { get; } =
            new ObservableCollection<KeyValuePair<string, IPropertyOverride>>();

        /// <summary>
        /// Starts the overrides of the content at the index afresh (-1 for a content of an older stream): the
        /// collection is emptied, which its listeners see as a Reset; overrides read later are added to it.
        /// </summary>
        /// <param name="index">The index of the content in its table.</param>
        public void LoadContentPropertyOverride(int index)
        {
            this.ContentPropertyOverride.Clear();
        }

        /// <summary>
        /// Drops the overrides and the element that showed the content.
        /// </summary>
        public void Dispose()
        {
            this.ContentPropertyOverride.Clear();
            this.ContentControl = null;
        }
    }
}
