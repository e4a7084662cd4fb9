/*
 * Code-behind that hosts a Windows Forms browser for the registration screen and relays its events
 * to RegistrationScreenViewModel, which must be the DataContext. When the host loads, it
 * subscribes to the view model's page request and starts the prerequisite check; when the check
 * passes, the browser navigates to the configured registration URL. Each navigation start hides
 * the browser behind the progress panel, and each finished navigation shows it again. Each
 * completed document is handed to the view model to look for registration details.
 */
namespace ElleLix.Historian.CloudConfigurator.Views
{
    using System;
    using System.Configuration;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Forms;

    using ElleLix.Historian.CloudConfigurator.ViewModels;

    public partial class RegistrationScreenView : System.Windows.Controls.UserControl
    {
        public RegistrationScreenView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The cast throws if the DataContext is any other type.
        /// </summary>
        public RegistrationScreenViewModel RegistrationVM 
        { 
            get { return (RegistrationScreenViewModel)DataContext; }
        }

        private void BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.RegistrationVM.DocumentCompleted(this.Browser.Document);
        }

        private void WinFormHost_Loaded(object sender, RoutedEventArgs e)
        {
            // View is displayed. Make sure browser is available and check propagate the browser url from the settings file.
            this.RegistrationVM.ShowRegistrationPageRequested += RegistrationVM_showRegistrationPageRequested;
            // The subscription must come before this call, because a passing check raises the
            // event synchronously.
            this.RegistrationVM.CheckPrerequisitesAndShowRegistrationPage();
        }

        private void RegistrationVM_showRegistrationPageRequested(object sender, EventArgs e)
        {
            this.Browser.Navigate(ConfigurationManager.AppSettings["DataSourceRegistrationUrl"]);
        }

        private void Browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            this.RegistrationVM.IsBrowserVisible = false;
            this.RegistrationVM.ProgressControl.Show("Please wait...");
        }

        private void Browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            this.RegistrationVM.IsBrowserVisible = true;
            this.RegistrationVM.ProgressControl.Hide();
        }
    }
}
