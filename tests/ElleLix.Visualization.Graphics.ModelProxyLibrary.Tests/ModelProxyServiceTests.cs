/*
 * Starts the model proxy services once for the class on a UI synchronization context. It then
 * moves the alarm and security services to loopback net.tcp addresses on free ports, without
 * transport security, and drives them as clients would. The alarm test runs the example client
 * program through its entry point against a fresh alarm. The security test calls methods by name
 * over a duplex channel, passing arguments and results as serialized bytes. Two tests use the
 * local Models service to check model creation and pulled property changes. Cleanup removes the
 * services and then disposes the context.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using AlarmMgrDataProviderCOM;
using ElleLix.Visualization.Graphics.MAContractsLib;
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using ElleLix.Visualization.Graphics.ModelProxyLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ModelProxyLibrary.Tests
{
    /// <summary>
    /// The model proxy services started as the host starts them (ServiceFactory on a UI context, then moved to
    /// net.tcp without transport security on free ports), used by WCF clients.
    /// </summary>
    [TestClass]
    public class ModelProxyServiceTests
    {
        /// <summary>
        /// These statics are set inside the callback passed to ui.Send in ClassInitialize and read
        /// by the tests.
        /// </summary>
        private static ThreadSynchronizationContext ui;
        private static string alarmAddress;
        private static string securityAddress;

        [ClassInitialize]
        public static void StartServices(TestContext context)
        {
            ui = new ThreadSynchronizationContext();
            // The services are created and moved inside this callback, so the work runs through
            // the UI context rather than the test thread.
            ui.Send(
                _ =>
                {
                    Assert.IsTrue(ServiceFactory.CreateProxyServices());
                    // Each service gets its own free port, and the address returned is what the
                    // clients connect to.
                    alarmAddress = Move<IAlarmControlViewModel>();
                    securityAddress = Move<ISecurityProxy>();
                },
                null);
        }

        [ClassCleanup]
        public static void StopServices()
        {
            // The services are removed before the context they were created on is disposed.
            ServiceFactory.RemoveProxyServices();
            ui.Dispose();
        }

        [TestMethod]
        public void TheExampleClientGetsAlarmsAndAcknowledgesOne()
        {
            // Mono's duplex net.tcp can hand a reply to another call of the session under load, which the example
            // works around by timing; a session lost that way is tried again, on an alarm of its own.
            object exit = null;
            // Holds the ID of the last raised alarm, which the assertions after the loop look up.
            Guid tank = Guid.Empty;
            // The loop stops at exit code 0 or after 8 attempts. Each attempt uses a new plant
            // name, so a client run only sees its own alarm.
            for (int attempt = 0; attempt < 8 && !Equals(exit, 0); attempt++)
            {
                string plant = "Plant" + Guid.NewGuid().ToString("N");
                tank = AlarmMgrDataProvider.RaiseAlarm(plant, "Tanks", "TankHigh", 100, "95");
                // This alarm is raised under another plant name, which the client is not given.
                AlarmMgrDataProvider.RaiseAlarm("Elsewhere" + plant, "Tanks", "TankLow", 100, "2");
                try
                {
                    // The example program gets the alarm address and plant name as its arguments,
                    // and its exit code comes back as an object.
                    exit = typeof(ModelProxyClientExample.Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { alarmAddress, plant } });
                }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException is TimeoutException || e.InnerException is CommunicationException || e.InnerException is System.Xml.XmlException)
                {
                }
            }

            // The alarm found by its ID is acknowledged with the comment "seen".
            Assert.AreEqual(0, exit);
            AlarmRecord record = AlarmMgrDataProvider.GetAllRecords().Single(r => r.ar_AlarmID == tank);
            Assert.AreEqual(AlarmState.AckAlm, record.ar_State);
            Assert.AreEqual("seen", record.AckComment);
        }

        [TestMethod]
        public void TheSecurityServiceAnswersByMethodName()
        {
            // The duplex factory needs a callback instance, and NoPushes fails the test if the
            // service pushes anything.
            var factory = new DuplexChannelFactory<IModelProxy>(new InstanceContext(new NoPushes()), new NetTcpBinding(SecurityMode.None), new EndpointAddress(securityAddress));
            try
            {
                IModelProxy proxy = factory.CreateChannel();
                // The instance is created under the ID "security", which each InvokeMethod call
                // names.
                Assert.IsTrue(proxy.CreateInstance("security", typeof(ISecurityProxy).Name));

                var info = Invoke<UserInfo>(proxy, "GetUserTokenAndInfo", "engineer", null, null);
                Assert.AreEqual("engineer", info.UserName);
                Assert.AreEqual("engineer", Invoke<UserInfo>(proxy, "GetUserInfo", info.Token).UserName);
                // Method names and user names match without regard to case, so "getusertoken" for
                // "ENGINEER" returns the token issued to "engineer".
                Assert.AreEqual(info.Token, Invoke<string>(proxy, "getusertoken", "ENGINEER", null, null));
                // Called with the user name alone, GetUserToken answers with an empty string.
                Assert.AreEqual(string.Empty, Invoke<string>(proxy, "GetUserToken", "engineer"));
                Assert.IsNull(Invoke<object>(proxy, "Logoff", "engineer"));
                proxy.DestroyInstance("security");
            }
            finally
            {
                // Mono's net.tcp session never completes its close handshake, so the session ends by abort.
                factory.Abort();
            }
        }

        [TestMethod]
        public void AModelThatFailsToBuildLeavesTheModelUnderItsIdInPlace()
        {
            using (var service = new Models())
            {
                var model = new Model();
                Assert.IsTrue(service.CreateInstance("screen", typeof(Model).Name, model));

                // A second CreateInstance under the same ID without a model fails because
                // OnCreateModelInstance throws. The model already held under that ID is not
                // disposed.
                Assert.IsFalse(service.CreateInstance("screen", typeof(Model).Name));
                Assert.IsFalse(model.IsDisposed);
            }
        }

        [TestMethod]
        public void TwoModelsEachReportTheSameValueOfAProperty()
        {
            using (var service = new Models())
            {
                var first = new Model();
                var second = new Model();
                service.CreateInstance("first", typeof(Model).Name, first);
                service.CreateInstance("second", typeof(Model).Name, second);

                // Both models push the same property with the same value, and the pull returns one
                // change item per model, in push order.
                service.Push(first, "Query", "Plant");
                service.Push(second, "Query", "Plant");

                var items = service.PullingChanges().DeserializeBytes<ModelChangeItem[]>();
                CollectionAssert.AreEqual(new[] { "first", "second" }, items.Select(i => i.ModelId).ToArray());
            }
        }

        private static T Invoke<T>(IModelProxy proxy, string method, params object[] parameters)
        {
            // The parameters are serialized to bytes for the call, and the byte array that comes
            // back is deserialized to T.
            return ((byte[])proxy.InvokeMethod("security", method, parameters.SerializeBytes())).DeserializeBytes<T>();
        }

        private static string Move<T>()
            where T : IDisposable
        {
            // Port 0 makes the system pick a free port, and the listener is stopped so that the
            // service can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var binding = (NetTcpBinding)ServiceFactoryImplement.GetDefaultNetTcpBinding();
            // Security is turned off to match the clients' NetTcpBinding(SecurityMode.None).
            binding.Security.Mode = SecurityMode.None;
            var address = new EndpointAddress("net.tcp://127.0.0.1:" + port + "/ModelProxy/" + typeof(T).Name);
            // The proxy service for T is moved to the new binding and the loopback address named
            // after the interface.
            ServiceFactoryImplement.CreateProxyService<T>().ChangeBindingAndAddress(binding, address);
            return address.Uri.ToString();
        }

        private class Model : IDisposable
        {
            /// <summary>
            /// Records whether the service disposed this model.
            /// </summary>
            public bool IsDisposed { get; private set; }

            public void Dispose()
            {
                this.IsDisposed = true;
            }
        }

        /// <summary>
        /// A polling service whose model is the one handed to CreateInstance; without one, building the model fails.
        /// </summary>
        private class Models : ModelProxyServiceBase<Model>
        {
            public Models()
                : base(false)
            {
            }

            public void Push(Model model, string name, object value)
            {
                // Passes the change to the base class, which queues it for PullingChanges.
                this.OnPushPropertyChange(model, name, value);
            }

            protected override Model OnCreateModelInstance(params object[] parameters)
            {
                // Without a parameter there is no model to hand back, so creation fails with an
                // exception.
                if (parameters.Length == 0)
                {
                    throw new InvalidOperationException("No model to build.");
                }

                return (Model)parameters[0];
            }
        }

        private class NoPushes : IModelProxyCallback
        {
            public void OnPushChangedItems(byte[] changedItemsBytes)
            {
                Assert.Fail("The security model pushes nothing.");
            }
        }
    }
}
