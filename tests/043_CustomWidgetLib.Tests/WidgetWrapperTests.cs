using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using CustomWidgetLib;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Widgets.Tests
{
    [TestClass]
    public class WidgetWrapperTests
    {
        [ClassInitialize]
        public static void InitialEnvironment(TestContext context) => WidgetWrapper.InitialEnvironment(null);

        [TestMethod]
        public void BridgePassesPropertiesAndCommandsBetweenHostAndPage()
        {
            var page = new WidgetPage();
            using (var wrapper = new WidgetWrapper(page))
            {
                var ready = new ManualResetEventSlim();
                var changes = new ConcurrentQueue<string>();
                var commands = new ConcurrentQueue<string>();
                wrapper.WidgetReady += (s, e) => ready.Set();
                wrapper.PropertyChanged += (name, value) => changes.Enqueue(name + "=" + value);
                wrapper.EventCommandExecuted += (name, args) => commands.Enqueue(name + "(" + args + ")");

                wrapper.LoadWidget(WidgetPage.WidgetFolder);
                Assert.AreEqual(new Uri(Path.Combine(WidgetPage.WidgetFolder, "index.html")).AbsoluteUri, page.Url);
                page.Script("RenmenoCustomWidget.proxy.host.isOnPremise = true;");

                // Until the page is ready a value is only kept, then pushed.
                wrapper.SetPropertyValueAsync("Speed", "42").Wait();
                Assert.IsFalse(page.HasScript("'propName':'Speed'"));
                page.Call("cef_notify_is_ready");
                Assert.IsTrue(ready.Wait(10000));
                page.Script("window.cef_security_levels = JSON.parse('{\"0\":1,\"1\":1,\"2\":1,\"3\":1,\"4\":1,\"5\":1}');");
                page.Script("RenmenoCustomWidget.proxy.propertiesInfo['Label'] = { 'security': 0 };");
                page.Script("window.cef_commands_info['Start'] = { 'security': 0, 'disable': 0 };");
                page.Script("RenmenoCustomWidget.proxy.set({'propName':'Speed', 'value': unescape('42')},{});");

                wrapper.SetPropertyValueAsync("Label", "Tank 2").Wait();
                page.Script("{'propName':'Label', 'value': unescape('Tank%202')}");

                page.Call("cef_notify_on_property_change", "{\"propName\":\"Speed\",\"value\":\"7\"}");
                page.Call("cef_execute_command", "Start", "fast");
                CollectionAssert.AreEqual(new[] { "Speed=7" }, changes.ToArray());
                CollectionAssert.AreEqual(new[] { "Start(fast)" }, commands.ToArray());
            }
        }

        [TestMethod]
        public void BrowserPluginNavigatesToTheUrlPropertyAndPreparesThePage()
        {
            var page = new WidgetPage();
            using (var wrapper = new WidgetWrapper(page))
            {
                wrapper.LoadWidget(WidgetPage.WidgetFolder);
                page.Call("cef_notify_is_ready");
                wrapper.SetPropertyValueAsync("URL", "http://localhost/plant").Wait();

                WidgetPage.Assert(() => page.Url == "http://localhost/plant", "navigation");
                StringAssert.Contains(page.Script("window.proxyLoaded = true;"), "window.RenmenoCustomWidget.currentPageUrl = 'http://localhost/plant';");
                page.Script("window.builtWidget = true;");
            }
        }
    }
}
