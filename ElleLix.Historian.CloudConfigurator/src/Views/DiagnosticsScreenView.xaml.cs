/*
 * Code-behind for the diagnostics screen that starts the view model's connectivity check as soon
 * as the control loads, with no user action needed.
 */
namespace ElleLix.Historian.CloudConfigurator.Views
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;

    using ElleLix.Historian.CloudConfigurator.ViewModels;

    public partial class DiagnosticsScreenView : System.Windows.Controls.UserControl
    {
        public DiagnosticsScreenView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The DataContext must be a DiagnosticsScreenViewModel, or the cast throws.
        /// </summary>
        private void DiagnosticScreenView_Loaded(object sender, RoutedEventArgs e)
        {
            ((DiagnosticsScreenViewModel)this.DataContext).ConnectivityCheckCommand.Execute(null);
        }
    }
}
