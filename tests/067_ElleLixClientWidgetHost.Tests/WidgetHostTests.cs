using System;
using System.IO;
using System.Linq;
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
                browser.ProxyModel.WidgetLoaded += (s, e) => loaded = true;
                Widget widget = WidgetHelper.LoadWidget(wrapper, WidgetPage.WidgetFolder);
                Assert.AreEqual("Web_Browser", widget.Name);
                Assert.AreEqual(new Uri(Path.Combine(WidgetPage.WidgetFolder, "index.html")).AbsoluteUri, browser.Address);
                Assert.IsTrue(loaded);

                var descriptors = widget.Properties.ToDictionary(p => p.Name, p => new WidgetPropertyDescriptor(p));
                CollectionAssert.AreEquivalent(new[] { "URL", "Speed", "Label" }, descriptors.Keys);
                WidgetPropertyDescriptor speed = descriptors["Speed"];
                Assert.AreEqual(typeof(int), speed.PropertyType);
                Assert.AreEqual(typeof(string), descriptors["Label"].PropertyType);
                Assert.AreEqual("10", speed.GetValue(null));
                Assert.AreEqual("Motor speed", speed.Description);
                Assert.AreEqual("Widget Properties", speed.Category);

                string changed = null;
                widget.PropertyChanged += (s, e) => changed = ((ElleLix.Client.WidgetHost.WidgetProperty)s).Name + "." + e.PropertyName;
                speed.SetValue(null, 55);
                Assert.AreEqual("Speed.Value", changed);
                CollectionAssert.AreEqual(new[] { ("Speed", "55") }, widget.PropertyValues.ToArray());

                foreach (var (key, value) in widget.PropertyValues)
                {
                    wrapper.SetPropertyValueAsync(key, value).Wait();
                }
                Assert.AreEqual("55", wrapper.WidgetProperties["speed"]);

                // A value the widget itself reports is no client value.
                widget.SetValueFromWidgetWrapper("Speed", "60");
                Assert.AreEqual("60", speed.GetValue(null));
                Assert.AreEqual(0, widget.PropertyValues.Count());
            }
        }

        [TestMethod]
        public void WidgetSdkAnswersNamedCredentialsAndCurrentAsset()
        {
            string credentials = Path.GetTempFileName();
            File.WriteAllText(credentials, "[Plant]\nUser=operator\nPassword=pump\n[Lab]\nUser=chemist\n");
            Environment.SetEnvironmentVariable("MYVIEWAPP_CREDENTIALS", credentials);
            try
            {
                var page = new WidgetPage();
                using (var wrapper = new WidgetWrapper(page))
                {
                    WidgetHelper.LoadWidget(wrapper, WidgetPage.WidgetFolder);

                    var onCredentials = new object();
                    Assert.AreEqual(string.Empty, page.Call("cef_sdk_execute_method", "SecurityCategory", "SdkLib", "GetNamedCredentials", "\"Plant\"", onCredentials));
                    Assert.AreEqual("[{\"Key\":\"User\",\"Value\":\"operator\"},{\"Key\":\"Password\",\"Value\":\"pump\"}]",
                        page.CallbackArguments(onCredentials, a => true)[0]);

                    var onAsset = new object();
                    page.Call("cef_sdk_reg_property_changed", "CurrentAsset", onAsset);
                    page.Call("cef_sdk_execute_method", "WriteProp", "SdkLib", "CurrentAsset", "\"Pump7\"", null);
                    Assert.AreEqual("Pump7", MyViewApp.Navigation.CurrentAsset);
                    page.CallbackArguments(onAsset, a => (string)a[0] == "\"Pump7\"");

                    MyViewApp.Navigation.CurrentAsset = "Valve3";
                    page.CallbackArguments(onAsset, a => (string)a[0] == "\"Valve3\"");
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MYVIEWAPP_CREDENTIALS", null);
                File.Delete(credentials);
            }
        }
    }
}
