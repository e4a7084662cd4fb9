/*
 * Drives the registration screen, where a web page supplies registration details that are
 * encrypted and passed on. When the view reports a finished page, DocumentCompleted reads the
 * element with id "registrationDetails" and, if it is non-empty, hands the text to CompleteImport.
 * CompleteImport encrypts the text and then either writes it to a file and the clipboard or passes
 * it to a configured publisher process. Exit code 0 goes to the success screen; any other code
 * shows an error with a Retry action. Before the page is requested,
 * CheckPrerequisitesAndShowRegistrationPage can load a plugin implementing IPublisherContract, and
 * it raises ShowRegistrationPageRequested only when the prerequisites pass. ProgressControl,
 * GenericErrorControl and IsBrowserVisible are the shared state toggled to switch between the
 * progress, error and browser displays.
 */
namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Configuration;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Threading;

    using ElleLix.Historian.CloudConfigurator.Commands;

    using global::Historian.CBE;
    using global::Historian.DPAPI;

    using Application = System.Windows.Application;
    using Clipboard = System.Windows.Forms.Clipboard;

    public class RegistrationScreenViewModel : BaseScreenViewModel
    {
        /// <summary>
        /// Starts false so the browser stays hidden behind the progress panel shown by the
        /// constructor.
        /// </summary>
        private bool isBrowserVisible = false;

        public RegistrationScreenViewModel(MainWindowViewModel mainWindowViewModel)
        {
            // Stays visible until DocumentCompleted or ShowErrorMessage hides it.
            this.ProgressControl.Show("Connecting to Galleto Online...");
            this.GoToSuccessScreenCommand = new GoToSuccessCommand(mainWindowViewModel);

            this.GenericErrorControl = new GenericErrorControlViewModel();
            ElleLix.Diagnostics.Logger.LogRegisterCustomFlag(@"aahHistorianPublisher");
        }

        /// <summary>
        /// The view subscribes to this when its host loads, and navigates the browser to the
        /// registration URL when it is raised.
        /// </summary>
        public event EventHandler ShowRegistrationPageRequested;

        /// <summary>
        /// May also be assigned by LoadPrerequisitesAssembly, and may be null, which CompleteImport
        /// checks before using it.
        /// </summary>
        [Import(typeof(IPublisherContract))]
        public IPublisherContract PublisherPrerequisites { get; set; }

        public bool IsBrowserVisible 
        { 
            get { return this.isBrowserVisible; }
            // Raises the change notification on every set, even when the value is unchanged.
            set
            {
                this.isBrowserVisible = value;
                this.NotifyPropertyChange("IsBrowserVisible");
            }
        }

        public ICommand GoToSuccessScreenCommand { get; set; }

        public GenericErrorControlViewModel GenericErrorControl { get; set; }

        /// <summary>
        /// Returns 0 after writing the file, the publisher's own exit code when a publisher is
        /// configured, or -1 when any step throws, because every exception is caught and logged.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Don't want any error types to flow back to the user.")]
        public static int PassRegistrationDetailsToPublisher(string registrationDetails)
        {
            // Stays -1 when encryption, file writing or process start throws before a code is
            // assigned.
            var exitCode = -1;

            try
            {
                var thumbprint = ConfigurationManager.AppSettings["PublisherThumbprint"];
                // A non-blank PublisherThumbprint setting selects certificate encryption; a blank
                // or missing one falls back to FingerprintedDataProtector.
                var encryptedMessage = string.IsNullOrWhiteSpace(thumbprint) ? FingerprintedDataProtector.Protect(registrationDetails)
                                                                    : CertificateBasedEncryption.Encrypt(thumbprint, registrationDetails);

                var publisherPath = ConfigurationManager.AppSettings["PublisherProcess"];
                // With no publisher configured, the ciphertext is written locally and the call
                // counts as a success.
                if (string.IsNullOrWhiteSpace(publisherPath))
                {
                    WriteRegistrationFile(encryptedMessage);
                    exitCode = 0;
                }
                else
                {
                    // The ciphertext travels as the value of the -d command-line argument,
                    // together with -q.
                    var args = string.Format(CultureInfo.InvariantCulture, "-q -d {0}", encryptedMessage);
                    var publisherProcessInfo = new ProcessStartInfo(publisherPath)
                    {
                        UseShellExecute = false,
                        Arguments = args,
                        RedirectStandardInput = true,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true
                    };

                    var publisherProcess = Process.Start(publisherProcessInfo);
                    // Input is closed so the child sees end of input, and output is read to the
                    // end before WaitForExit so a full output pipe cannot stall the child while
                    // this thread waits.
                    publisherProcess.StandardInput.Close();
                    publisherProcess.StandardOutput.ReadToEnd();
                    publisherProcess.WaitForExit();
                    exitCode = publisherProcess.ExitCode;
                    ElleLix.Diagnostics.Logger.LogTrace(string.Format(CultureInfo.InvariantCulture, Resource.ImportRetCode, exitCode));
                }
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format(CultureInfo.InvariantCulture, Resource.ExceptionMessage, ex.GetType().Name, ex.Message, "StackTrace", ex.StackTrace));
            }

            return exitCode;
        }

        public bool CheckPrerequisites()
        {
            return this.CheckRegistrationPrerequisites();
        }

        /// <summary>
        /// Runs for every loaded document; pages without the details element yield an empty string,
        /// so only the browser is revealed and no import happens.
        /// </summary>
        public void DocumentCompleted(HtmlDocument htmlDocument)
        {
            this.ProgressControl.Hide();
            this.IsBrowserVisible = true;

            var registrationDetails = ScrapeRegistrationDetails(htmlDocument);
            if (string.IsNullOrEmpty(registrationDetails) == false)
            {
                this.CompleteImport(registrationDetails);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Reviewed")]
        internal static void WriteRegistrationFile(string encryptedMessage)
        {
            var registrationFilePath = Application.Current.Properties[@"RegistrationFile"].ToString();
            // A failed delete is ignored because WriteAllText overwrites the file anyway; if that
            // write fails, the exception reaches PassRegistrationDetailsToPublisher and yields -1.
            try
            {
                if (File.Exists(registrationFilePath))
                {
                    File.Delete(registrationFilePath);
                } 
            }
            catch (Exception)
            {
                // don't really care if the backup didn't get written.
            }
            
            File.WriteAllText(registrationFilePath, encryptedMessage);
            // The same ciphertext is also placed on the clipboard.
            Clipboard.SetText(encryptedMessage);
        }

        /// <summary>
        /// Returns an empty string for a null document or a page lacking the element, which
        /// DocumentCompleted treats as nothing to import.
        /// </summary>
        internal static string ScrapeRegistrationDetails(HtmlDocument registrationPage)
        {
            if (registrationPage != null)
            {
                var registrationDetails = registrationPage.GetElementById(@"registrationDetails");
                if (registrationDetails != null)
                {
                    return registrationDetails.InnerText;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Shuts down only when the "ForceClose" application property exists; otherwise it does
        /// nothing.
        /// </summary>
        internal static void CloseApplication()
        {
            if (Application.Current.Properties.Contains(@"ForceClose"))
            {
                Application.Current.Shutdown();
            }
        }

        internal void CompleteImport(string registrationDetails)
        {
            // Pass registration details to publisher.
            var retCode = PassRegistrationDetailsToPublisher(registrationDetails);
            // Runs before the result is examined, so when ForceClose is set, shutdown is requested
            // whether the import succeeded or failed.
            CloseApplication();

            switch (retCode)
            {
                case 0:
                    // Import success. Go to success screen.
                    this.GoToSuccessScreenCommand.Execute(null);
                    break;
                // Covers every nonzero code, including the -1 produced when
                // PassRegistrationDetailsToPublisher caught an exception.
                default:
                    // Publisher returned an error. Display error message.
                    if (this.PublisherPrerequisites != null)
                    {
                        var actionList = new List<KeyValuePair<string, ICommand>>();
                        // Retry repeats the whole import with the same details, encrypting again
                        // and calling the publisher again.
                        actionList.Add(new KeyValuePair<string, ICommand>(@"Retry", new DelegateCommand<object>((o) => { this.CompleteImport(registrationDetails); })));
                        // The plugin turns the code into the title and message that are read on
                        // the next line.
                        this.PublisherPrerequisites.SetErrorMessageBasedOnCode(retCode);
                        this.ShowErrorMessage(this.PublisherPrerequisites.ErrorMessageTitle, this.PublisherPrerequisites.ErrorMessage, actionList);
                    }
                    else
                    {
                        // Without a plugin there is no code-specific text and no Retry action.
                        this.ShowErrorMessage(Resource.ApplicationRegistrationErrorTitle, Resource.InternalClientError, null);
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Returns false when the PublisherPrerequisite setting is blank. Otherwise it loads that
        /// assembly, picks the first class exposing an interface named IPublisherContract, and
        /// creates it with its parameterless constructor. If no such class exists, First throws,
        /// and CheckRegistrationPrerequisites catches that.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", @"CA2001:AvoidCallingProblematicMethods", MessageId = "System.Reflection.Assembly.LoadFrom", Justification = "Reviewed by DanaK")]
        internal bool LoadPrerequisitesAssembly()
        {
            var prereqFound = false;

            var assemblyPath = ConfigurationManager.AppSettings["PublisherPrerequisite"];
            if (string.IsNullOrWhiteSpace(assemblyPath))
            {
                return prereqFound;
            }

            // Get the type to use.
            var prerequisitesAssembly = Assembly.LoadFrom(assemblyPath);
            // The interface is matched by name, so a type implementing an IPublisherContract from
            // another namespace also matches here, but then fails the cast below.
            var pluginTypes = prerequisitesAssembly.GetTypes().Where(type => type.IsClass && type.GetInterface(@"IPublisherContract") != null);

            // Create instance of class implementing our interface
            this.PublisherPrerequisites = (IPublisherContract)Activator.CreateInstance(pluginTypes.First());
            
            prereqFound = true;
            return prereqFound;
        }

        /// <summary>
        /// Returns false after showing an error when loading the plugin throws. Returns true when
        /// no plugin is configured, false with a Retry action when the plugin reports unmet
        /// prerequisites, and true otherwise.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We don't want any unexpected error to flow back to the user.")]
        internal bool CheckRegistrationPrerequisites()
        {
            var prereqAssemblyFound = false;

            // Load publisher prerequisites assembly if any
            try
            {
                prereqAssemblyFound = this.LoadPrerequisitesAssembly();
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(ex.Message);
                if (ex.InnerException != null)
                {
                    ElleLix.Diagnostics.Logger.LogError(ex.InnerException.Message);
                }

                this.ShowErrorMessage(Resource.ErrorWhenLoadingPreReqAssemblyTitle, Resource.ErrorWhenLoadingPreReqAssembly, null);
                return false;
            }

            // Using default prerequisites, skip check
            if (!prereqAssemblyFound)
            {
                return true;
            }

            // Check publisher prerequisites
            if (this.PublisherPrerequisites != null && !this.PublisherPrerequisites.ArePrerequisitesMeet())
            {
                var actionList = new List<KeyValuePair<string, ICommand>>();
                actionList.Add(new KeyValuePair<string, ICommand>(@"Retry", new DelegateCommand<object>((o) =>
                {
                    // Retry swaps the error panel back for the progress panel before checking
                    // again.
                    this.GenericErrorControl.Hide();
                    this.ProgressControl.Show(Resource.ConnectingToGalletoOnline);
                    // Need to check prerequisites at low priority, allowing the UI time to update first, since GetResponse is blocking.
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        Thread.Sleep(500);
                        // On success this raises ShowRegistrationPageRequested; on failure it
                        // shows the error again with a fresh Retry action.
                        this.CheckPrerequisitesAndShowRegistrationPage();
                    }), DispatcherPriority.Background);
                })));
                this.ShowErrorMessage(this.PublisherPrerequisites.ErrorMessageTitle, this.PublisherPrerequisites.ErrorMessage, actionList);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hides both the browser and the progress panel so the error panel is what remains shown;
        /// actionList may be null when no action is offered.
        /// </summary>
        internal void ShowErrorMessage(string title, string message, List<KeyValuePair<string, ICommand>> actionList)
        {
            this.IsBrowserVisible = false;
            this.ProgressControl.Hide();
            this.GenericErrorControl.Show(title, message, actionList);
            ElleLix.Diagnostics.Logger.LogError(message);
        }

        /// <summary>
        /// When the check fails, an error is already on screen, so nothing more is done here.
        /// </summary>
        internal void CheckPrerequisitesAndShowRegistrationPage()
        {
            if (this.CheckPrerequisites())
            {
                this.ShowRegistrationPageRequested(this, null);
            }
        }
    }
}
