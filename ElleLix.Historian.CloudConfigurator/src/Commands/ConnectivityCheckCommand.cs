using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using System.Windows.Input;
using ElleLix.Historian.CloudConfigurator.ViewModels;
using ElleLix.Historian.NetworkDiagnostics;

namespace ElleLix.Historian.CloudConfigurator.Commands
{
    /// <summary>
    /// Class that handle the connectivity check to the online service
    /// </summary>
    public class ConnectivityCheckCommand : ICommand
    {
        /// <summary>
        /// View model whose progress and error controls this command drives, and which also
        /// supplies the Retry and Next commands shown after a failure.
        /// </summary>
        private DiagnosticsScreenViewModel diagnosticsVM;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectivityCheckCommand" /> class.
        /// </summary>
        /// <param name="diagnosticsVM">The ViewModel.</param>
        public ConnectivityCheckCommand(DiagnosticsScreenViewModel diagnosticsVM)
        {
            this.diagnosticsVM = diagnosticsVM;
        }

        #endregion

        #region ICommand methods
        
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
            // This command is always enabled, and the shown code never raises CanExecuteChanged.
            return true;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // The check runs on a worker thread, so the network probes and the minimum-display
            // sleep below do not block the caller.
            using (BackgroundWorker loadingWorker = new BackgroundWorker())
            {
                loadingWorker.DoWork += DoConnectivityCheck;
                loadingWorker.RunWorkerCompleted += OnConnectivityCheckCompleted;
                loadingWorker.RunWorkerAsync();
            }
        }

        #endregion

        /// <summary>
        /// Starts the connectivity check request.
        /// </summary>
        /// <param name="sender">Calling worker.</param>
        /// <param name="e">Event Argumens.</param>
        [SuppressMessage(
            "Microsoft.Globalization",
            "CA1303:Do not pass literals as localized parameters",
            MessageId = "ElleLix.Historian.CloudConfigurator.ViewModels.ProgressControlViewModel.set_Message(System.String)",
            Justification = "This is not required since Localization is not planned.")]
        public void DoConnectivityCheck(object sender, DoWorkEventArgs e)
        {
            bool hasConnectivityIssue = false;
            string specificIssueMessage = string.Empty;

            // Any error left from an earlier attempt is cleared first, so a Retry does not show
            // the old error next to the new progress message.
            diagnosticsVM.GenericErrorControl.Hide();
            diagnosticsVM.ProgressControl.Show("Connecting to Galleto Online...");

            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();
            // This throws if the DataSourceRegistrationUrl app setting is missing or is not an
            // absolute URI, before any probe runs.
            Uri dataSourceURI = new Uri(System.Configuration.ConfigurationManager.AppSettings["DataSourceRegistrationUrl"]);

            //try to connect to the online service
            hasConnectivityIssue = !NetworkDiagnosticService.CheckWebAccessTo(dataSourceURI).Succeeded;
            if (hasConnectivityIssue)
            {
                //if it cannot connect to the online service then diagnose
                diagnosticsVM.ProgressControl.Message = "Unable to connect to Galleto Online. Diagnosing issue...";
                // Diagnosis runs only after the direct probe fails. Its returned text becomes the
                // body of the error control.
                specificIssueMessage = DiagnoseConnectivityIssue();
            }

            // The elapsed time includes the diagnosis, so a slow diagnosis is never padded
            // further.
            stopWatch.Stop();

            //progress control is only shown for 1 second for better use experience
            if (stopWatch.ElapsedMilliseconds < 1000)
            {
                // This keeps the progress control up for at least one second. For example, a check
                // that finishes in 300 ms sleeps another 700 ms. The cast cannot overflow because
                // the value is below 1000 here.
                Thread.Sleep(1000 - (int)stopWatch.ElapsedMilliseconds);
            }

            diagnosticsVM.ProgressControl.Hide();
            // On success the wizard moves straight on to registration and shows no error.
            if (!hasConnectivityIssue)
            {
                diagnosticsVM.GoToNextScreenCommand.Execute(null);
            }
            else
            {
                // Retry runs this same command again on a new worker. Next continues to
                // registration despite the failure.
                List<KeyValuePair<string, ICommand>> errorCommands = new List<KeyValuePair<string, ICommand>>()
                {
                   new KeyValuePair<string, ICommand>("Retry", diagnosticsVM.ConnectivityCheckCommand),
                   new KeyValuePair<string, ICommand>("Next", diagnosticsVM.GoToNextScreenCommand)
                };

                // The same additional message is shown whichever check failed.
                diagnosticsVM.GenericErrorControl.Show(
                    Resource.DiagnosticErrorTitle,
                    specificIssueMessage,
                    errorCommands,
                    Resource.DiagnosticAdditionalErrorMessage);
            }
        }

        /// <summary>
        /// Hides the progress and offers Retry and Next when the check ended with an exception.
        /// </summary>
        /// <param name="sender">Calling worker.</param>
        /// <param name="e">Event Argumens.</param>
        private void OnConnectivityCheckCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                return;
            }

            diagnosticsVM.ProgressControl.Hide();
            List<KeyValuePair<string, ICommand>> errorCommands = new List<KeyValuePair<string, ICommand>>()
            {
               new KeyValuePair<string, ICommand>("Retry", diagnosticsVM.ConnectivityCheckCommand),
               new KeyValuePair<string, ICommand>("Next", diagnosticsVM.GoToNextScreenCommand)
            };

            diagnosticsVM.GenericErrorControl.Show(
                Resource.DiagnosticErrorTitle,
                e.Error.Message,
                errorCommands,
                Resource.DiagnosticAdditionalErrorMessage);
        }

        /// <summary>
        /// The checks run from the local adapter outward, and the message of the first one that
        /// fails is returned. Each later check therefore runs only when all earlier ones passed.
        /// Each step sets the progress detail before it probes.
        /// </summary>
        internal string DiagnoseConnectivityIssue()
        {
            Uri dataSourceURI = new Uri(System.Configuration.ConfigurationManager.AppSettings["DataSourceRegistrationUrl"]);

            diagnosticsVM.ProgressControl.MessageDetail = "Checking Network adapter...";
            NetworkDiagnosticResult result = NetworkDiagnosticService.CheckNetworkAdapter();
            if (!result.Succeeded)
            {
                return result.ErrorMessage;
            }

            diagnosticsVM.ProgressControl.MessageDetail = "Checking Network connectivity...";
            result = NetworkDiagnosticService.CheckNetworkConnectivity();
            if (!result.Succeeded)
            {
                return result.ErrorMessage;
            }

            diagnosticsVM.ProgressControl.MessageDetail = "Checking gateway configuration...";
            result = NetworkDiagnosticService.CheckGateway();
            if (!result.Succeeded)
            {
                return result.ErrorMessage;
            }

            diagnosticsVM.ProgressControl.MessageDetail = "Checking DNS...";
            // Only the host part of the configured URL is resolved.
            result = NetworkDiagnosticService.CheckDns(dataSourceURI.Host);
            if (!result.Succeeded)
            {
                return result.ErrorMessage;
            }

            diagnosticsVM.ProgressControl.MessageDetail = "Checking firewall...";
            // This flag is true when the unrelated public HTTPS site is reachable. In that case
            // the failure to reach the service is reported as a firewall issue.
            bool firewallIssue = NetworkDiagnosticService.CheckWebAccessTo(new Uri("https://login.microsoftonline.com/")).Succeeded;
            if (firewallIssue)
            {
                return string.Format(
                                CultureInfo.InvariantCulture,
                                Resource.ErrorMessageWWOnlineFirewallIssue,
                                Environment.NewLine,
                                NetworkDiagnosticService.GetFullyQualifiedDomainName(),
                                NetworkDiagnosticService.GetLocalIPAddress(),
                                NetworkDiagnosticService.GetGatewayIPAddress());
            }

            // This is reached only when the previous probe failed. A success here, over plain
            // HTTP, selects the port 443 message.
            bool firewallIssuePort443 = NetworkDiagnosticService.CheckWebAccessTo(new Uri("http://crl.verisign.com")).Succeeded;
            if (firewallIssuePort443)
            {
                return string.Format(
                                    CultureInfo.InvariantCulture,
                                    Resource.ErrorMessageWWOnlineFirewallIssuePort443Blocked,
                                    Environment.NewLine,
                                    dataSourceURI.Host,
                                    NetworkDiagnosticService.GetFullyQualifiedDomainName(),
                                    NetworkDiagnosticService.GetLocalIPAddress(),
                                    NetworkDiagnosticService.GetGatewayIPAddress());
            }

            // This is the fallback when every probe fails. The arguments are {0} newline, {1}
            // FQDN, {2} local IP and {3} gateway, and no host is passed.
            return string.Format(
                                CultureInfo.InvariantCulture,
                                Resource.ErrorMessageNoInternet,
                                Environment.NewLine,
                                NetworkDiagnosticService.GetFullyQualifiedDomainName(),
                                NetworkDiagnosticService.GetLocalIPAddress(),
                                NetworkDiagnosticService.GetGatewayIPAddress());
        }
    }
}
