/*
 * Drives WidgetWrapper against a real BrowserControl and the test widget in
 * WidgetPage.WidgetFolder, checking the bridge in both directions. LoadWidget navigates to the
 * widget's index.html, and the page's startWidget makes it ready, which raises WidgetReady. A
 * value set before that point is held on the host side and pushed once the page is ready. Calls
 * made in the page go through functions the host prepares there and come back as PropertyChanged
 * and EventCommandExecuted. Setting the URL property navigates the browser and prepares the new
 * page. Each wait is bounded at ten seconds, so a page that never becomes ready fails the test
 * instead of hanging it.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using CustomWidgetLib;
using ElleLix.Client.WidgetHost;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Widgets.Tests
{
    [TestClass]
    public class WidgetWrapperTests
    {
        /// <summary>
        /// Runs once before any test of the class, and every WidgetWrapper below relies on it.
        /// </summary>
        [ClassInitialize]
        public static void InitialEnvironment(TestContext context) => WidgetWrapper.InitialEnvironment(null);

        [TestMethod]
        public void BridgePassesPropertiesAndCommandsBetweenHostAndPage()
        {
            // The nested using statements dispose the wrapper before the browser.
            using (var browser = new BrowserControl())
            using (var wrapper = new WidgetWrapper(browser))
            {
                // Set by WidgetReady; Wait(10000) returns false on timeout, which makes the assert
                // fail.
                var ready = new ManualResetEventSlim();
                var changes = new ConcurrentQueue<string>();
                var commands = new ConcurrentQueue<string>();
                wrapper.WidgetReady += (s, e) => ready.Set();
                wrapper.PropertyChanged += (name, value) => changes.Enqueue(name + "=" + value);
                wrapper.EventCommandExecuted += (name, args) => commands.Enqueue(name + "(" + args + ")");

                wrapper.LoadWidget(WidgetPage.WidgetFolder);
                // The address is the file URI of index.html inside the folder passed to
                // LoadWidget.
                Assert.AreEqual(new Uri(Path.Combine(WidgetPage.WidgetFolder, "index.html")).AbsoluteUri, browser.Address);
                WidgetPage.Shows(browser, "RenmenoCustomWidget.proxy.host.isOnPremise", true);

                // Until the page is ready a value is only kept, then pushed.
                wrapper.SetPropertyValueAsync("Speed", "42").Wait();
                // Null shows the value is only kept by the host and not yet written into the page.
                Assert.IsNull(browser.EvalScriptAsync("RenmenoCustomWidget.proxy.values.Speed").Result);
                browser.ExecuteScriptAsync("startWidget()");
                Assert.IsTrue(ready.Wait(10000));
                WidgetPage.Shows(browser, "RenmenoCustomWidget.proxy.values.Speed", "42");
                // The && makes the expression yield the security level entry only when
                // hostPrepared is truthy, so one check covers both.
                WidgetPage.Shows(browser, "RenmenoCustomWidget.proxy.hostPrepared && RenmenoCustomWidget.proxy.securityLevels['5']", 1.0);

                // After the page is ready, a new value goes straight into the page.
                wrapper.SetPropertyValueAsync("Label", "Tank 2").Wait();
                WidgetPage.Shows(browser, "RenmenoCustomWidget.proxy.values.Label", "Tank 2");

                // The widget's own changes and commands, through the functions the host prepared in the page.
                browser.ExecuteScriptAsync("RenmenoCustomWidget.proxy.change('Speed', '7');" +
                    "" +
                    "RenmenoCustomWidget.proxy.host.widget.executeCommand('Stop', 'now');" +
                    "window.stopStatus = RenmenoCustomWidget.proxy.lastStatus.resultCode;" +
                    "RenmenoCustomWidget.proxy.host.widget.executeCommand('Start', 'fast');").Wait();
                // Stop is not a known command, so executeCommand leaves INVALID_COMMAND in
                // lastStatus and raises no event; only Start reaches EventCommandExecuted.
                WidgetPage.Shows(browser, "window.stopStatus === RenmenoCustomWidget.proxy.enumStatus.INVALID_COMMAND", true);
                CollectionAssert.AreEqual(new[] { "Speed=7" }, changes.ToArray());
                CollectionAssert.AreEqual(new[] { "Start(fast)" }, commands.ToArray());
            }
        }

        [TestMethod]
        public void WidgetReadySubscribersFindTheWidgetAlreadyRegistered()
        {
            using (var browser = new BrowserControl())
            using (var wrapper = new WidgetWrapper(browser))
            {
                object registered = null;
                var ready = new ManualResetEventSlim();
                wrapper.WidgetReady += (s, e) =>
                {
                    // The last step of the registration is the command information.
                    registered = browser.EvalScriptAsync("RenmenoCustomWidget.proxy.hostPrepared && !!(window.cef_commands_info && window.cef_commands_info.Start)").Result;
                    ready.Set();
                };
                wrapper.LoadWidget(WidgetPage.WidgetFolder);
                browser.ExecuteScriptAsync("startWidget()");
                Assert.IsTrue(ready.Wait(10000));
                Assert.AreEqual(true, registered);
            }
        }

        [TestMethod]
        public void BrowserPluginNavigatesToTheUrlPropertyAndPreparesThePage()
        {
            using (var browser = new BrowserControl())
            using (var wrapper = new WidgetWrapper(browser))
            {
                var ready = new ManualResetEventSlim();
                wrapper.WidgetReady += (s, e) => ready.Set();
                wrapper.LoadWidget(WidgetPage.WidgetFolder);
                browser.ExecuteScriptAsync("startWidget()");
                Assert.IsTrue(ready.Wait(10000));
                wrapper.SetPropertyValueAsync("Label", "Tank 2").Wait();
                // Label was set just before the navigation, and the last check shows that the new
                // page's widget receives it again.
                wrapper.SetPropertyValueAsync("URL", "http://localhost/plant").Wait();

                // The URL property drives the navigation, and the address must equal the string
                // that was set.
                WidgetPage.Assert(() => browser.Address == "http://localhost/plant", "navigation");
                WidgetPage.Shows(browser, "window.proxyLoaded && window.builtWidget && RenmenoCustomWidget.currentPageUrl", "http://localhost/plant");

                // Once the page's widget is ready it gets the widget's latest values again.
                browser.ExecuteScriptAsync("startWidget()");
                // Speed is never set in this test, so its 10 comes from the widget's side, while
                // Label shows that the host's latest value survived the navigation.
                WidgetPage.Shows(browser, "RenmenoCustomWidget.proxy.values.Label + ' ' + RenmenoCustomWidget.proxy.values.Speed", "Tank 2 10");
            }
        }

        [TestMethod]
        public void WidgetWithoutConfigFileLoadsAndItsPluginPreparesThePage()
        {
            // The test widget without its .wjson file, beside the shared scripts.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The folder is named Web_Browser, and Proxy.js sits in resources/apis one level above
            // it, the same layout the files have beside WidgetPage.WidgetFolder.
            string folder = Path.Combine(root, "Web_Browser");
            Directory.CreateDirectory(Path.Combine(folder, "build"));
            Directory.CreateDirectory(Path.Combine(root, "resources", "apis"));
            File.Copy(Path.Combine(WidgetPage.WidgetFolder, "index.html"), Path.Combine(folder, "index.html"));
            File.Copy(Path.Combine(WidgetPage.WidgetFolder, "build", "build.min.js"), Path.Combine(folder, "build", "build.min.js"));
            File.Copy(Path.Combine(WidgetPage.WidgetFolder, "..", "resources", "apis", "Proxy.js"), Path.Combine(root, "resources", "apis", "Proxy.js"));
            try
            {
                using (var browser = new BrowserControl())
                using (var wrapper = new WidgetWrapper(browser))
                {
                    var ready = new ManualResetEventSlim();
                    wrapper.WidgetReady += (s, e) => ready.Set();
                    wrapper.LoadWidget(folder);
                    browser.ExecuteScriptAsync("startWidget()");
                    Assert.IsTrue(ready.Wait(10000));
                    wrapper.SetPropertyValueAsync("URL", "http://localhost/plant").Wait();

                    WidgetPage.Assert(() => browser.Address == "http://localhost/plant", "navigation");
                    WidgetPage.Shows(browser, "window.proxyLoaded && window.builtWidget && RenmenoCustomWidget.currentPageUrl", "http://localhost/plant");
                    browser.ExecuteScriptAsync("startWidget()");
                    // Without the config file, only hostPrepared is checked on the new page.
                    WidgetPage.Shows(browser, "RenmenoCustomWidget.proxy.hostPrepared", true);
                }
            }
            finally
            {
                // Runs after the wrapper and browser are disposed and removes the temporary copy
                // even when an assert fails.
                Directory.Delete(root, true);
            }
        }
    }
}
