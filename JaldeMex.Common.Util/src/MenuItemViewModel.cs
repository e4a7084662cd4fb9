using System.Windows.Input;
using ElleLix.Visualization.CommandSupport;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// View model for menu items.
    /// </summary>
    public class MenuItemViewModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemViewModel" /> class.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="commandParameter">The command parameter.</param>
        /// <param name="commandUI">The command UI.</param>
        public MenuItemViewModel(ICommand command, object commandParameter, ICommandUI commandUI)
        {
            // Only commandUI is required; command and parameter may be null, as separator and
            // submenu items pass them. All three are fixed after construction.
            ThrowHelper.ThrowIfArgumentNull(commandUI, "commandUI");
            this.command = command;
            this.commandParameter = commandParameter;
            this.commandUI = commandUI;
        }
        #endregion

        #region Fields

        private readonly ICommand command;
        private readonly object commandParameter;
        private readonly ICommandUI commandUI;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the command.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return command;
            }
        }

        /// <summary>
        /// Gets the command parameter.
        /// </summary>
        public object CommandParameter
        {
            get
            {
                return commandParameter;
            }
        }

        /// <summary>
        /// Gets the command UI description.
        /// </summary>
        public ICommandUI CommandUI
        {
            get
            {
                return commandUI;
            }
        }

        #endregion
    }
}
