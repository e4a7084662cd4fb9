using ElleLix.Historian.CloudConfigurator.Commands;

namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    /// <summary>
    /// Class that handles business logic, data exposed to the UI.
    /// </summary>
    public class MainWindowViewModel : BaseScreenViewModel
        {
        #region Private Variables
            private BaseScreenViewModel currentViewModel;
        #endregion

        public MainWindowViewModel()
        {
            // The wizard starts on the startup screen, whose Next leads to diagnostics. The field
            // is set directly, so no change notification is raised during construction.
            this.currentViewModel = new StartupScreenViewModel()
                {
                    GoToNextScreenCommand = new GoToDiagnosticScreenCommand(this)
                };
            }

            /// <summary>
            /// Gets or sets the current view model.
            /// </summary>
            public BaseScreenViewModel CurrentViewModel
            {
                get
                {
                    return this.currentViewModel; 
                }
                set 
                { 
                    // The notification fires even when the same instance is assigned again.
                    this.currentViewModel = value;
                    this.NotifyPropertyChange("CurrentViewModel");
                }
            }
        } //MainWindowViewModel
    
}
