/*
 * Drives the cloud configurator wizard's view models without a window, from the startup screen to
 * diagnostics, through the connectivity check and on to wherever it leads. Network conditions are
 * set through the process-wide WebRequest.DefaultWebProxy and a local HttpListener. Configuration
 * variants run in a separate application domain that reads another config file. The registration
 * tests hand details to the publisher program, which records its arguments in the file named by
 * PUBLISHED_ARGS, and check that the details were encrypted for the publisher certificate.
 * EncryptionTests checks the machine-bound protection directly with DPAPI.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using ElleLix.Historian.CloudConfigurator.ViewModels;
using Historian.CBE;
using Historian.DPAPI;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Historian.CloudConfigurator.Tests
{
    // The test's App.config names the registration site http://historian-registration.invalid/DataSource, the
    // certificate publisher.der/.pfx by thumbprint, and publisher.sh (beside the tests) as the publisher program.
    [TestClass]
    public class WizardTests
    {
        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so Here returns the
        /// folder holding the test sources, where the config files and certificates are.
        /// </summary>
        private static string Here([CallerFilePath] string path = null) => Path.GetDirectoryName(path);

        /// <summary>Runs the diagnostics screen's check as its view does on loading, and waits until it has finished.</summary>
        private static void RunConnectivityCheck(MainWindowViewModel main, DiagnosticsScreenViewModel diagnostics)
        {
            // The check completes in the background; the wait ends on whichever comes first, a
            // PropertyChanged from the main view model or the error control setting
            // AdditionalErrorMessage, and fails after 60 seconds.
            using (var done = new ManualResetEventSlim())
            {
                main.PropertyChanged += (s, e) => done.Set();
                diagnostics.GenericErrorControl.PropertyChanged += (s, e) => { if (e.PropertyName == "AdditionalErrorMessage") done.Set(); };
                diagnostics.ConnectivityCheckCommand.Execute(null);
                Assert.IsTrue(done.Wait(TimeSpan.FromSeconds(60)), "the connectivity check did not finish");
            }
        }

        /// <summary>
        /// Expects the wizard to open on the startup screen and its next command to show
        /// diagnostics; either cast throws otherwise.
        /// </summary>
        private static DiagnosticsScreenViewModel StartWizard(MainWindowViewModel main)
        {
            var startup = (StartupScreenViewModel)main.CurrentViewModel;
            startup.GoToNextScreenCommand.Execute(null);
            return (DiagnosticsScreenViewModel)main.CurrentViewModel;
        }

        /// <summary>Runs the test in a new application domain that reads the named configuration file beside the tests.</summary>
        private static void WithConfiguration(string configFile, CrossAppDomainDelegate test)
        {
            // The new domain loads the same test binaries but reads the named config, so settings
            // taken from configuration differ only inside it.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.Combine(Here(), configFile) };
            AppDomain domain = AppDomain.CreateDomain(configFile, null, setup);
            try
            {
                domain.DoCallBack(test);
            }
            finally
            {
                // Unloading in finally discards the domain even when an assertion inside it
                // throws.
                AppDomain.Unload(domain);
            }
        }

        [TestMethod]
        public void ReachableSiteLeadsFromStartupThroughDiagnosticsToRegistration()
        {
            // The registration site is reached through a proxy on this machine that answers every request with 200.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var site = new HttpListener();
            // The "+" host in the prefix accepts any host name, so proxied requests addressed to
            // the registration site are served here.
            site.Prefixes.Add("http://+:" + port + "/");
            site.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // Closing the response without setting a status answers 200; site.Stop
                        // makes GetContext throw HttpListenerException, which ends the thread.
                        site.GetContext().Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
            // Every WebRequest in the process now goes through the local listener, so requests to
            // the configured registration site get its 200.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            try
            {
                var main = new MainWindowViewModel();
                var diagnostics = StartWizard(main);
                RunConnectivityCheck(main, diagnostics);

                var registration = main.CurrentViewModel as RegistrationScreenViewModel;
                Assert.IsNotNull(registration);
                Assert.IsFalse(diagnostics.GenericErrorControl.IsShown);
                Assert.IsFalse(diagnostics.ProgressControl.IsShown);

                // No prerequisite assembly is configured, so the registration page may be shown straight away.
                Assert.IsTrue(registration.CheckPrerequisites());
                Assert.IsFalse(registration.GenericErrorControl.IsShown);
            }
            finally
            {
                // Clears the process-wide proxy so later tests do not send requests to the stopped
                // listener.
                WebRequest.DefaultWebProxy = null;
                site.Stop();
            }
        }

        [TestMethod]
        public void UnreachableSiteShowsTheFailingCheckWithRetryAndNext()
        {
            // With no proxy, the registration site's name is looked up directly and does not
            // resolve.
            WebRequest.DefaultWebProxy = null;
            var main = new MainWindowViewModel();
            var diagnostics = StartWizard(main);
            RunConnectivityCheck(main, diagnostics);

            Assert.AreSame(diagnostics, main.CurrentViewModel);
            var error = diagnostics.GenericErrorControl;
            Assert.IsTrue(error.IsShown);
            Assert.IsFalse(diagnostics.ProgressControl.IsShown);
            Assert.AreEqual("Diagnostic Error", error.ErrorTitle);
            // This machine has an adapter, a connection and a gateway, so the DNS check is the one that fails.
            StringAssert.Contains(error.ErrorMessage, "'historian-registration.invalid'");
            StringAssert.StartsWith(error.AdditionalErrorMessage, "If you are using a proxy");
            CollectionAssert.AreEqual(new[] { "Retry", "Next" }, error.ErrorActions.Select(a => a.Key).ToArray());
            // Retry is bound to the same connectivity command that ran the check; Next is the last
            // action.
            Assert.AreSame(diagnostics.ConnectivityCheckCommand, error.ErrorActions.First().Value);

            // Invoking Next moves on to registration even though the check failed.
            error.ErrorActions.Last().Value.Execute(null);
            Assert.IsInstanceOfType(main.CurrentViewModel, typeof(RegistrationScreenViewModel));
        }

        [TestMethod]
        public void MissingRegistrationSiteSettingShowsAnErrorWithRetryAndNext()
        {
            WithConfiguration("NoRegistrationSite.config", () =>
            {
                var main = new MainWindowViewModel();
                var diagnostics = StartWizard(main);
                RunConnectivityCheck(main, diagnostics);

                Assert.AreSame(diagnostics, main.CurrentViewModel);
                Assert.IsFalse(diagnostics.ProgressControl.IsShown);
                var error = diagnostics.GenericErrorControl;
                Assert.IsTrue(error.IsShown);
                Assert.AreEqual("Diagnostic Error", error.ErrorTitle);
                CollectionAssert.AreEqual(new[] { "Retry", "Next" }, error.ErrorActions.Select(a => a.Key).ToArray());
            });
        }

        [TestMethod]
        public void RegistrationDetailsGoEncryptedToThePublisher()
        {
            string published = Path.GetTempFileName();
            // The publisher script writes its arguments to this file, one per line, and the test
            // reads them after the call.
            Environment.SetEnvironmentVariable("PUBLISHED_ARGS", published);
            var certificate = new X509Certificate2(Path.Combine(Here(), "publisher.der"));
            // The certificate is added to and removed from the LocalMachine personal store, so the
            // test needs write access to that store.
            var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // The publisher's certificate is not installed: the encryption fails and the import reports -1.
                store.Remove(certificate);
                Assert.AreEqual(-1, RegistrationScreenViewModel.PassRegistrationDetailsToPublisher("site=Plant 1;key=abc"));

                store.Add(certificate);
                Assert.AreEqual(0, RegistrationScreenViewModel.PassRegistrationDetailsToPublisher("site=Plant 1;key=abc"));
                string[] args = File.ReadAllLines(published);
                // The publisher gets "-q", "-d" and then the base64 CMS envelope holding the
                // details.
                CollectionAssert.AreEqual(new[] { "-q", "-d" }, args.Take(2).ToArray());
                var envelope = new EnvelopedCms();
                envelope.Decode(Convert.FromBase64String(args[2]));
                // The pfx with the private key and an empty password decrypts the envelope, which
                // shows it was encrypted for the publisher certificate.
                envelope.Decrypt(new X509Certificate2Collection(new X509Certificate2(Path.Combine(Here(), "publisher.pfx"), string.Empty)));
                Assert.AreEqual("site=Plant 1;key=abc", Encoding.UTF8.GetString(envelope.ContentInfo.Content));
            }
            finally
            {
                // Leaves the store without the certificate whatever the outcome.
                store.Remove(certificate);
                store.Close();
                File.Delete(published);
            }
        }

        [TestMethod]
        [Timeout(60000)]
        public void PublisherThatWritesMuchOutputIsWaitedForToTheEnd()
        {
            // The configuration names no certificate, so the details are protected for this machine.
            WithConfiguration("ChattyPublisher.config", () =>
                Assert.AreEqual(0, RegistrationScreenViewModel.PassRegistrationDetailsToPublisher("site=Plant 1;key=abc")));
        }
    }

    [TestClass]
    public class EncryptionTests
    {
        [TestMethod]
        public void FingerprintedProtectionOpensOnlyWithThisMachinesFingerprint()
        {
            // Protect returns base64 DPAPI data that opens under LocalMachine scope only with the
            // machine name's UTF-8 bytes as entropy; any other entropy throws
            // CryptographicException.
            byte[] data = Convert.FromBase64String(FingerprintedDataProtector.Protect("site=Plant 1;key=abc"));
            byte[] opened = ProtectedData.Unprotect(data, Encoding.UTF8.GetBytes(Environment.MachineName), DataProtectionScope.LocalMachine);
            Assert.AreEqual("site=Plant 1;key=abc", Encoding.UTF8.GetString(opened));
            Assert.ThrowsException<CryptographicException>(() => ProtectedData.Unprotect(data, Encoding.UTF8.GetBytes("other machine"), DataProtectionScope.LocalMachine));
        }
    }
}
