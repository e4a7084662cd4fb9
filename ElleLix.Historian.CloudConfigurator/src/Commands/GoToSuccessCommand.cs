using System;
using System.Windows.Input;
using ElleLix.Historian.CloudConfigurator.ViewModels;

namespace ElleLix.Historian.CloudConfigurator.Commands
{
    /// <summary>
    /// Class that handle going to success screen. (end of registration process)
    /// </summary>
    public class GoToSuccessCommand : ICommand
    {
        /// <summary>
        /// Shell view model whose CurrentViewModel this command replaces.
        /// </summary>
        private MainWindowViewModel mainWindowViewModel;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GoToSuccessCommand" /> class.
        /// </summary>
        /// <param name="mainWindowViewModel">View Model.</param>
        public GoToSuccessCommand(MainWindowViewModel mainWindowViewModel)
            {
                this.mainWindowViewModel = mainWindowViewModel;
            }
        #endregion

        #region ICommand Methods

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// True if this command can be executed; otherwise, false.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            // This command is always enabled, and CanExecuteChanged is never raised.
            return true;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // The success screen gets no reference to the shell. It holds only the progress
            // control from the base class and exposes no commands.
            mainWindowViewModel.CurrentViewModel = new RegistrationScreenSuccessViewModel();
        }
        #endregion
    }
}
