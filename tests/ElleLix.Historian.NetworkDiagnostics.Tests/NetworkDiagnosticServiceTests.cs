/*
 * Checks NetworkDiagnosticService against a local HTTP server and against the machine it runs on.
 * The web check uses a listener whose answer depends on the request path. The adapter,
 * connectivity and gateway checks are compared with what Linux exposes under /sys/class/net and
 * /proc/net/route. The DNS check is compared with System.Net.Dns. In the cases checked, Succeeded
 * goes with an empty ErrorMessage and a failure with a message describing it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ElleLix.Historian.NetworkDiagnostics;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Historian.NetworkDiagnostics.Tests
{
    [TestClass]
    public class NetworkDiagnosticServiceTests
    {
        [TestMethod]
        public void WebAccessSucceedsOnlyForAnOkAnswer()
        {
            // Port 0 lets the system pick a free port, which is released before HttpListener binds
            // to it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var site = new HttpListener();
            site.Prefixes.Add("http://127.0.0.1:" + port + "/");
            site.Start();
            var server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = site.GetContext();
                        string path = context.Request.Url.AbsolutePath;
                        // /ok answers 200, /empty answers 204 and any other path answers 404.
                        context.Response.StatusCode = path == "/ok" ? 200 : path == "/empty" ? 204 : 404;
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                var ok = NetworkDiagnosticService.CheckWebAccessTo(new Uri("http://127.0.0.1:" + port + "/ok"));
                Assert.IsTrue(ok.Succeeded);
                Assert.AreEqual(string.Empty, ok.ErrorMessage);

                var missing = new Uri("http://127.0.0.1:" + port + "/missing");
                var notFound = NetworkDiagnosticService.CheckWebAccessTo(missing);
                Assert.IsFalse(notFound.Succeeded);
                // The failure message names the requested URI.
                StringAssert.Contains(notFound.ErrorMessage, missing.ToString());

                // 204 is also a failure, so only the 200 answer counts as success.
                Assert.IsFalse(NetworkDiagnosticService.CheckWebAccessTo(new Uri("http://127.0.0.1:" + port + "/empty")).Succeeded);
            }
            finally
            {
                site.Stop();
            }

            // Once the listener is stopped, the failed connection is reported as an unsuccessful
            // result rather than thrown.
            Assert.IsFalse(NetworkDiagnosticService.CheckWebAccessTo(new Uri("http://127.0.0.1:" + port + "/ok")).Succeeded);
            Assert.ThrowsException<ArgumentNullException>(() => NetworkDiagnosticService.CheckWebAccessTo(null));
        }

        [TestMethod]
        public void AdapterConnectivityAndGatewayChecksAnswerFromTheMachine()
        {
            // What the kernel says: the interfaces other than loopback, those that are up, and the default route.
            var interfaces = Directory.GetDirectories("/sys/class/net").Select(Path.GetFileName).Where(name => name != "lo").ToList();
            // An interface counts as up when its operstate file reads "up".
            bool anyUp = interfaces.Any(name => File.ReadAllText("/sys/class/net/" + name + "/operstate").Trim() == "up");
            // Lines after the header are tab-separated; the default route has destination 00000000
            // and a non-zero gateway, stored as hex of the address bytes read as a host-order
            // integer, so GetBytes on a little-endian machine gives them back in order.
            string gateway = File.ReadAllLines("/proc/net/route").Skip(1).Select(line => line.Split('\t'))
                .Where(fields => fields[1] == "00000000" && fields[2] != "00000000")
                .Select(fields => new IPAddress(BitConverter.GetBytes(Convert.ToUInt32(fields[2], 16))).ToString()).FirstOrDefault();

            var adapter = NetworkDiagnosticService.CheckNetworkAdapter();
            Assert.AreEqual(interfaces.Count > 0, adapter.Succeeded);
            // Without any interface the message is exactly these two lines.
            Assert.AreEqual(adapter.Succeeded ? string.Empty : "No network adapter was found." + Environment.NewLine + "Install or enable a network adapter.", adapter.ErrorMessage);

            var connectivity = NetworkDiagnosticService.CheckNetworkConnectivity();
            Assert.AreEqual(anyUp, connectivity.Succeeded);
            Assert.AreEqual(connectivity.Succeeded, connectivity.ErrorMessage.Length == 0);

            // The gateway string must equal the one read from the route table, or both must be
            // null when there is no default route.
            Assert.AreEqual(gateway, NetworkDiagnosticService.GetGatewayIPAddress());
            var gatewayCheck = NetworkDiagnosticService.CheckGateway();
            Assert.AreEqual(gateway != null, gatewayCheck.Succeeded);
            Assert.AreEqual(gatewayCheck.Succeeded, gatewayCheck.ErrorMessage.Length == 0);
        }

        [TestMethod]
        public void DnsCheckReportsTheLocalNameAndAddressWhenAHostDoesNotResolve()
        {
            Assert.IsTrue(NetworkDiagnosticService.CheckDns("localhost").Succeeded);

            string fqdn = NetworkDiagnosticService.GetFullyQualifiedDomainName();
            // The fully qualified name equals the host name that Dns resolves for "localhost".
            Assert.AreEqual(Dns.GetHostEntry("localhost").HostName, fqdn);
            string localAddress = NetworkDiagnosticService.GetLocalIPAddress();
            var expectedAddress = Dns.GetHostAddresses(fqdn).First(ip => ip.AddressFamily == AddressFamily.InterNetwork);
            // The local address starts with the name's first IPv4 address followed by "/", with
            // more text after the slash.
            StringAssert.StartsWith(localAddress, expectedAddress + "/");

            var failed = NetworkDiagnosticService.CheckDns("no-such-host.invalid");
            Assert.IsFalse(failed.Succeeded);
            StringAssert.Contains(failed.ErrorMessage, "'no-such-host.invalid'");
            // The failure message includes the local machine name and local address, each on a
            // line of its own.
            StringAssert.Contains(failed.ErrorMessage, "Local machine: " + fqdn + Environment.NewLine);
            StringAssert.Contains(failed.ErrorMessage, "Local IP address: " + localAddress + Environment.NewLine);
        }
    }
}
