using System;

namespace ElleLix.Client.Navigation
{
    /// <summary>
    /// A node of a navigation model: what it is called, where it sits, and who may see it.
    /// </summary>
    [Serializable]
    public abstract class NavigationItem
    {
        /// <summary>
        /// Gets or sets the name, unique among the item's siblings; the item's path is made of names.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets or sets the text shown for the item.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// Gets or sets the item that holds this one; null for the top item.
        /// </summary>
        public NavigationItem Parent { get; protected set; }

        /// <summary>
        /// Gets or sets the access level a user needs to see the item.
        /// </summary>
        public int AccessLevel { get; protected set; }

        /// <summary>
        /// Gets or sets the comma-separated roles of which a user needs one to see the item.
        /// </summary>
        public string LoggedInUserRoles { get; protected set; }

        /// <summary>
        /// Gets or sets whether the item has errors.
        /// </summary>
        public bool HasErrors { get; protected set; }

        /// <summary>
        /// Gets or sets the text of the item's errors.
        /// </summary>
        public string Errors { get; protected set; }

        /// <summary>
        /// Gets or sets the asset the item shows at runtime.
        /// </summary>
        public string AssetName { get; protected set; }

        /// <summary>
        /// Gets or sets the area the item shows at runtime.
        /// </summary>
        public string AreaName { get; protected set; }

        /// <summary>
        /// Gets the path of the item in its model.
        /// </summary>
        public abstract string Path { get; }

        /// <summary>
        /// Gets the child items.
        /// </summary>
        public abstract ReadOnlyNavigationItemCollection Items { get; }

        /// <summary>
        /// Gets whether the item has child items.
        /// </summary>
        public abstract bool HasItems { get; }

        /// <summary>
        /// Gets the kind of item.
        /// </summary>
        public abstract NavigationItemType NavItemType { get; }
    }
}
