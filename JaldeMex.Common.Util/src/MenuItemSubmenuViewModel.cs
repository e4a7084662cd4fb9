using ElleLix.Visualization.CommandSupport;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Defines a <see cref="MenuItemViewModel" /> that has a submenu.
    /// </summary>
    public class MenuItemSubmenuViewModel : MenuItemViewModel
    {
        #region Fields
        private readonly MenuViewModel submenu;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemSubmenuViewModel" /> class.
        /// </summary>
        /// <param name="submenu">The submenu.</param>
        /// <param name="commandUI">The command UI.</param>
        public MenuItemSubmenuViewModel(MenuViewModel submenu, ICommandUI commandUI)
            : base(null, 
            null, 
            commandUI)
        {
            // The submenu is required and never null; the item has no command of its own, so
            // Command and CommandParameter are null.
            ThrowHelper.ThrowIfArgumentNull(submenu, "submenu");
            this.submenu = submenu;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the submenu.
        /// </summary>
        public MenuViewModel Submenu
        {
            get
            {
                return submenu;
            }
        }
        #endregion
    }
}
