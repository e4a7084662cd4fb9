/*
 * Tests of the widget host against a widget page loaded into a browser control. The first test
 * loads a widget and checks its property descriptors and how values pass between descriptor,
 * widget and wrapper. The second checks the SDK calls the page makes for named credentials and the
 * current asset. The class setup prepares the wrapper environment once, each test disposes its own
 * browser and wrapper, and the second test also sets and then removes an environment variable
 * naming a temporary credentials file. WidgetPage supplies the widget folder and the asserts used
 * on page state.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CustomWidgetLib;
using ElleLix.Client.RuntimeData.Contracts;
using ElleLix.Client.WidgetHost;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Widgets.Tests
{
    [TestClass]
    public class WidgetHostTests
    {
        [ClassInitialize]
        public static void InitialEnvironment(TestContext context) => WidgetWrapper.InitialEnvironment(null);

        [TestMethod]
        public void LoadedWidgetGivesPropertyDescriptorsWhoseValuesReachTheWrapper()
        {
            using (var browser = new BrowserControl())
            using (var wrapper = new WidgetWrapper(browser))
            {
                bool loaded = false;
                // Subscribed before loading so the load event cannot be missed.
                browser.ProxyModel.WidgetLoaded += (s, e) => loaded = true;
                Widget widget = WidgetHelper.LoadWidget(wrapper, WidgetPage.WidgetFolder);
                Assert.AreEqual("Web_Browser", widget.Name);
                // The browser is pointed at the folder's index.html as a file URI.
                Assert.AreEqual(new Uri(Path.Combine(WidgetPage.WidgetFolder, "index.html")).AbsoluteUri, browser.Address);
                WidgetPage.Assert(() => loaded, "the widget page loaded");

                var descriptors = widget.Properties.ToDictionary(p => p.Name, p => new WidgetPropertyDescriptor(p));
                CollectionAssert.AreEquivalent(new[] { "URL", "Speed", "Label" }, descriptors.Keys);
                WidgetPropertyDescriptor speed = descriptors["Speed"];
                Assert.AreEqual(typeof(int), speed.PropertyType);
                Assert.AreEqual(typeof(string), descriptors["Label"].PropertyType);
                // GetValue ignores its component (null here) and returns the string "10" though
                // PropertyType is int.
                Assert.AreEqual("10", speed.GetValue(null));
                Assert.AreEqual("Motor speed", speed.Description);
                Assert.AreEqual("Widget Properties", speed.Category);

                string changed = null;
                widget.PropertyChanged += (s, e) => changed = ((ElleLix.Client.WidgetHost.WidgetProperty)s).Name + "." + e.PropertyName;
                // The int 55 comes back as the string "55" in PropertyValues, and the change is
                // raised with the WidgetProperty as sender.
                speed.SetValue(null, 55);
                Assert.AreEqual("Speed.Value", changed);
                CollectionAssert.AreEqual(new[] { ("Speed", "55") }, widget.PropertyValues.ToArray());

                foreach (var (key, value) in widget.PropertyValues)
                {
                    // Each pending client value is pushed to the wrapper, which stores it under
                    // the lower-case key "speed".
                    wrapper.SetPropertyValueAsync(key, value).Wait();
                }
                Assert.AreEqual("55", wrapper.WidgetProperties["speed"]);

                // A value the widget itself reports is no client value.
                widget.SetValueFromWidgetWrapper("Speed", "60");
                Assert.AreEqual("60", speed.GetValue(null));
                // After the widget reports its own value, Speed is no longer listed among the
                // client values.
                Assert.AreEqual(0, widget.PropertyValues.Count());
            }
        }

        [TestMethod]
        public void WidgetSdkAnswersNamedCredentialsAndCurrentAsset()
        {
            string credentials = Path.GetTempFileName();
            // Two sections; only "Plant" is requested, so "Lab" must not appear in the answer.
            File.WriteAllText(credentials, "[Plant]\nUser=operator\nPassword=pump\n[Lab]\nUser=chemist\n");
            // The host is expected to read the credentials from the file this variable names.
            Environment.SetEnvironmentVariable("MYVIEWAPP_CREDENTIALS", credentials);
            try
            {
                using (var browser = new BrowserControl())
                using (var wrapper = new WidgetWrapper(browser))
                {
                    var ready = new ManualResetEventSlim();
                    wrapper.WidgetReady += (s, e) => ready.Set();
                    WidgetHelper.LoadWidget(wrapper, WidgetPage.WidgetFolder);
                    browser.ExecuteScriptAsync("startWidget()");
                    // SDK calls are made only once the page has started and WidgetReady has fired,
                    // within 10 s.
                    Assert.IsTrue(ready.Wait(10000));

                    // The widget's SDK calls, through the functions the host prepared in the page.
                    browser.ExecuteScriptAsync("var widget = RenmenoCustomWidget.proxy.host.widget;" +
                        "widget.sdkExecuteMethod('SecurityCategory', 'SdkLib', 'GetNamedCredentials', JSON.stringify('Plant'), function (r) { window.credentials = r; });" +
                        "widget.sdkRegPropertyChanged('CurrentAsset', function (v) { window.asset = v; });" +
                        "widget.sdkExecuteMethod('WriteProp', 'SdkLib', 'CurrentAsset', JSON.stringify('Pump7'), null);").Wait();
                    // The Plant section comes back as key/value pairs in file order.
                    WidgetPage.Shows(browser, "window.credentials", "[{\"Key\":\"User\",\"Value\":\"operator\"},{\"Key\":\"Password\",\"Value\":\"pump\"}]");
                    Assert.AreEqual("Pump7", MyViewApp.Navigation.CurrentAsset);
                    WidgetPage.Shows(browser, "window.asset", "\"Pump7\"");

                    // A change made on the host side reaches the page's callback as well.
                    MyViewApp.Navigation.CurrentAsset = "Valve3";
                    WidgetPage.Shows(browser, "window.asset", "\"Valve3\"");
                }
            }
            finally
            {
                // Runs even when an assert fails, so no later test sees the variable or the file.
                Environment.SetEnvironmentVariable("MYVIEWAPP_CREDENTIALS", null);
                File.Delete(credentials);
            }
        }
    }
}
