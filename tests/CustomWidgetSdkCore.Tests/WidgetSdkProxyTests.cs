/*
 * Tests of WidgetSdkProxy over HostSdk, a host-side IWidgetSdk and ISerialization. HostSdk
 * serializes with JavaScriptSerializer, returns one credential derived from the requested name,
 * and raises CurrentAssetChanged on every set of CurrentAsset. The tests call the proxy's string
 * entry points (SdkExecuteMethod, SdkWritePropertyValue, SdkRegPropertyChanged and SdkGetWidgetId)
 * with JSON arguments. They check the returned JSON or status text, callbacks, and the effect on
 * the host. The same HostSdk object is passed as both SDK and serializer, with null in between.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using CustomWidgetSdkCore.Contracts;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CustomWidgetSdkCore.Tests
{
    /// <summary>The host's side of the SDK, as a widget host hands it to the proxy.</summary>
    internal class HostSdk : IWidgetSdk, ISerialization
    {
        /// <summary>
        /// Its output puts Key before Value, which the exact JSON expected in
        /// ExecuteRoutesSecurityCallsToTheSdk relies on.
        /// </summary>
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private string currentAsset = "Tank1";

        public string CurrentAsset
        {
            get => currentAsset;
            // The event fires on every set, even with an unchanged value, and carries the new
            // value.
            set { currentAsset = value; CurrentAssetChanged?.Invoke(this, new SdkPropertyChangedArgs("CurrentAsset", value)); }
        }

        public event OnSdkPropertyChangedHandler CurrentAssetChanged;

        /// <summary>
        /// This lets tests see whether the proxy removed its handler.
        /// </summary>
        public bool HasListeners => CurrentAssetChanged != null;

        /// <summary>
        /// The key is built from the argument: "Plant" gives "Plant.user". Tests look for that text
        /// to prove the name reached the SDK.
        /// </summary>
        public CredentialInfo[] GetNamedCredentials(string credentialName) =>
            new[] { new CredentialInfo { Key = credentialName + ".user", Value = "operator" } };

        public string JsonSerializeObject<T>(T sourceObj) => json.Serialize(sourceObj);
        public T JsonDeserializeObject<T>(string jsonString) => json.Deserialize<T>(jsonString);
        public object JsonDeserializeDynamic(string jsonString) => json.DeserializeObject(jsonString);
    }

    [TestClass]
    public class WidgetSdkProxyTests
    {
        [TestMethod]
        public void ExecuteRoutesSecurityCallsToTheSdk()
        {
            var host = new HostSdk();
            var proxy = new WidgetSdkProxy(host, null, host);
            // The category is matched regardless of case. The JSON string argument yields a JSON
            // array of credentials.
            Assert.AreEqual("[{\"Key\":\"Plant.user\",\"Value\":\"operator\"}]",
                proxy.SdkExecuteMethod("securitycategory", "SdkLib", "GetNamedCredentials", "\"Plant\""));
            // An unknown method in a known category returns a JSON empty string. An unknown
            // category returns a plain empty string.
            Assert.AreEqual("\"\"", proxy.SdkExecuteMethod("SecurityCategory", "SdkLib", "Unknown", "{}"));
            Assert.AreEqual(string.Empty, proxy.SdkExecuteMethod("Other", "SdkLib", "GetNamedCredentials", "\"Plant\""));
            StringAssert.Contains(proxy.SdkExecuteMethod("SecurityCategory", "SDKLib", "GetNamedCredentials", "\"Plant\""), "Plant.user");
            // The documented form: the name in a parameters object.
            StringAssert.Contains(proxy.SdkExecuteMethod("SecurityCategory", "SdkLib", "GetNamedCredentials", "{ \"credentialName\": \"Plant\" }"), "Plant.user");
        }

        [TestMethod]
        public void EachWidgetGetsItsOwnId()
        {
            var host = new HostSdk();
            Assert.AreNotEqual(new WidgetSdkProxy(host, null, host).SdkGetWidgetId(), new WidgetSdkProxy(host, null, host).SdkGetWidgetId());
        }

        [TestMethod]
        public void ExecuteWithCallbackAnswersThroughIt()
        {
            var host = new HostSdk();
            var proxy = new WidgetSdkProxy(host, null, host);
            var done = new System.Threading.ManualResetEventSlim();
            string result = null;
            // With a callback, the call returns an empty string at once, and the result arrives
            // later, possibly on another thread. That is why the test waits up to 5 seconds.
            Assert.AreEqual(string.Empty, proxy.SdkExecuteMethod("SecurityCategory", "SdkLib", "GetNamedCredentials", "\"Plant\"", r => { result = r; done.Set(); }));
            Assert.IsTrue(done.Wait(5000));
            StringAssert.Contains(result, "Plant.user");
        }

        [TestMethod]
        public void WritePropertyCategorySetsTheValue()
        {
            var host = new HostSdk();
            var proxy = new WidgetSdkProxy(host, null, host);
            // The category and library names are matched regardless of case. The value is
            // JSON-decoded before being set on the host.
            StringAssert.StartsWith(proxy.SdkExecuteMethod("writeprop", "sdklib", "CurrentAsset", "\"Pump7\""), "Write property: CurrentAsset");
            Assert.AreEqual("Pump7", host.CurrentAsset);
            proxy.SdkWritePropertyValue("unknown", "\"x\"");
            Assert.AreEqual("Pump7", host.CurrentAsset);
        }

        [TestMethod]
        public void RegisteredCallbackGetsCurrentAndChangedValuesUntilDisposed()
        {
            var host = new HostSdk();
            var proxy = new WidgetSdkProxy(host, null, host);
            var values = new List<string>();
            // Registration immediately sends the current value "Tank1" as JSON, then each change.
            Assert.AreEqual("Register property: currentasset done.", proxy.SdkRegPropertyChanged("currentasset", values.Add));
            host.CurrentAsset = "Valve3";
            CollectionAssert.AreEqual(new[] { "\"Tank1\"", "\"Valve3\"" }, values);
            // Dispose must unsubscribe the proxy's handler from the host.
            proxy.Dispose();
            Assert.IsFalse(host.HasListeners);
            StringAssert.StartsWith(proxy.SdkRegPropertyChanged("", values.Add), "Property name is empty");
        }

        [TestMethod]
        public void FailingCallbackIsUnregistered()
        {
            var host = new HostSdk();
            var proxy = new WidgetSdkProxy(host, null, host);
            int calls = 0;
            // The first call gets "Tank1". The second gets "Bad" and throws, so calls ends at 2,
            // and the proxy must drop the handler.
            proxy.SdkRegPropertyChanged("CurrentAsset", v => { calls++; if (v == "\"Bad\"") throw new InvalidOperationException(); });
            host.CurrentAsset = "Bad";
            Assert.IsFalse(host.HasListeners);
            Assert.AreEqual(2, calls);
        }

        [TestMethod]
        public void CallsBeforeInitThrow()
        {
            var proxy = new WidgetSdkProxy();
            // ThrowsException demands the exact type Exception, not a subclass.
            Assert.ThrowsException<Exception>(() => proxy.SdkExecuteMethod("SecurityCategory", "SdkLib", "GetNamedCredentials", "\"Plant\""));
        }
    }
}
