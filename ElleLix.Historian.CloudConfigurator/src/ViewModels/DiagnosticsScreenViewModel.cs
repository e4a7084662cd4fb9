using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using ElleLix.Historian.CloudConfigurator.Commands;
using ElleLix.Historian.CloudConfigurator.Services;
using ElleLix.Diagnostics;

namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    /// <summary>
    /// Class for the diagnostics screen.
    /// </summary>
    public class DiagnosticsScreenViewModel : BaseScreenViewModel
    {
        #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="DiagnosticsScreenViewModel" /> class.
            /// </summary>
            /// <param name="mainWindowViewModel">The main window view model.</param>
        public DiagnosticsScreenViewModel(MainWindowViewModel mainWindowViewModel)
        {
            // Next always leads to registration, both after a successful check and when the user
            // continues past a failure.
            this.GoToNextScreenCommand = new GoToRegistrationScreenCommand(mainWindowViewModel);
            // The command keeps this instance. GenericErrorControl is assigned after it, which
            // works because the command reads the control only when executed.
            this.ConnectivityCheckCommand = new ConnectivityCheckCommand(this);
            this.GenericErrorControl = new GenericErrorControlViewModel();
        }
        #endregion

        /// <summary>
        /// Gets the generic error control view model.
        /// </summary>
        public GenericErrorControlViewModel GenericErrorControl { get; private set; }

        /// <summary>
        /// Gets or sets the command that go to the next screen.
        /// </summary>
        public ICommand GoToNextScreenCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that checks connectivity to the online service.
        /// </summary>
        public ICommand ConnectivityCheckCommand { get; set; }
    }
}
