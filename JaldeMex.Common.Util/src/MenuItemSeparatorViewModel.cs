using ElleLix.Visualization.CommandSupport;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Defines a <see cref="MenuItemViewModel" /> that simulates a horizontal separator, used in drop down menus.
    /// </summary>
    public class MenuItemSeparatorViewModel : MenuItemViewModel
    {
        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemSeparatorViewModel" /> class.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <remarks>
        /// A MenuItemSeparatorViewModel actually represents a group of menu items.
        /// </remarks>
        public MenuItemSeparatorViewModel(string label)
            : base(null, 
                  null, 
                  new SimpleCommandUI(label))
        {
        }
        #endregion
    }
}
