/*
 * Starts one site host process under mono for the whole test class, then sends it HTTP requests
 * and checks status codes and exact JSON bodies. Start asks the OS for a free loopback port,
 * builds baseUrl from it and waits for the host's first stdout line before any test runs; Stop
 * kills the process after the last test. All tests share that process and baseUrl, so tag values
 * written by one request stay in the host for the requests that follow. Post and the GET call
 * block on .Result, so each request has finished before its assertions run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace FenroRa.Tests
{
    /// <summary>The site runs as the README starts it: FenroRa served by stubs/AspNetHost, over stubs/WebProxy.</summary>
    [TestClass]
    public class WebGatewayTests
    {
        /// <summary>
        /// Shared by all tests; its redirected stdout is read once, in Start.
        /// </summary>
        private static Process host;
        private static string baseUrl;

        [ClassInitialize]
        public static void Start(TestContext context)
        {
            // Resolved from the test assembly's folder rather than the working directory, and made
            // absolute so the host gets a full path.
            string site = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WebGatewayTests).Assembly.Location), "../../../../FenroRa"));
            // Binding to port 0 lets the OS pick an unused port; the listener is stopped right
            // after the port is read so the host can bind that same port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            baseUrl = "http://127.0.0.1:" + port + "/";
            // The host gets three arguments: its own exe path and the site folder, each quoted so
            // a path with spaces stays one argument, then the port.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(site, "bin", "AspNetHost.exe") + "\" \"" + site + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            host = Process.Start(start);
            // ReadLine blocks until the host prints its first line, so this both waits for the
            // host to be ready and checks that it bound exactly baseUrl, trailing slash included.
            Assert.AreEqual("Listening on " + baseUrl, host.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Runs once, after every test in the class has finished.
        /// </summary>
        [ClassCleanup]
        public static void Stop() => host.Kill();

        /// <summary>
        /// Every POST goes to the Service endpoint with a UTF-8 application/json body.
        /// </summary>
        private static HttpResponseMessage Post(HttpClient client, string json) =>
            client.PostAsync(baseUrl + "Service", new StringContent(json, Encoding.UTF8, "application/json")).Result;

        [TestMethod]
        public void ServiceWritesAndReadsTags()
        {
            using (var client = new HttpClient())
            {
                // Writes an integer tag and a string tag in one request; the reply echoes id 3
                // with resultCode 0 and an empty data object.
                var write = Post(client, "{\"id\":3,\"function\":\"write\",\"data\":{\"tags\":{\"Level\":42,\"Name\":\"Tank 1\"}}}");
                Assert.AreEqual(HttpStatusCode.OK, write.StatusCode);
                Assert.AreEqual("{\"id\":3,\"resultCode\":0,\"message\":\"\",\"data\":{}}", write.Content.ReadAsStringAsync().Result);

                var read = Post(client, "{\"id\":4,\"function\":\"read\",\"data\":{\"tags\":[\"Level\",\"Name\"]}}");
                Assert.AreEqual(HttpStatusCode.OK, read.StatusCode);
                // Compared as an exact string, so the spacing of this reply, which differs from
                // the write reply, is part of what is checked; the values are the ones just
                // written.
                Assert.AreEqual("{\"id\":4,\"resultCode\":0,\"message\":\"\",\"data\":{\"values\": {\"Level\": 42, \"Name\": \"Tank 1\"}}}",
                    read.Content.ReadAsStringAsync().Result);

                // A tag that was never written still gets HTTP 200; the failure shows only as
                // resultCode 1 in the body.
                var unknown = Post(client, "{\"id\":5,\"function\":\"read\",\"data\":{\"tags\":[\"Missing\"]}}");
                Assert.AreEqual(HttpStatusCode.OK, unknown.StatusCode);
                StringAssert.Contains(unknown.Content.ReadAsStringAsync().Result, "\"resultCode\":1,");
            }
        }

        [TestMethod]
        public void RejectedRequestGetsTheMappedStatus()
        {
            using (var client = new HttpClient())
            {
                // A value of 70000 characters; the host answers 503 and puts resultCode 77 in the
                // body, so here the HTTP status follows the result instead of staying 200.
                var response = Post(client, "{\"id\":6,\"function\":\"write\",\"data\":{\"tags\":{\"Big\":\"" + new string('x', 70000) + "\"}}}");
                Assert.AreEqual(HttpStatusCode.ServiceUnavailable, response.StatusCode);
                StringAssert.Contains(response.Content.ReadAsStringAsync().Result, "\"resultCode\":77");
            }
        }

        [TestMethod]
        public void ProbeHealthAnswersForTheSession()
        {
            using (var client = new HttpClient())
            {
                // A plain GET without a body; the reply uses id 0 and reports isLogged true.
                var response = client.GetAsync(baseUrl + "ProbeHealth").Result;
                Assert.AreEqual(HttpStatusCode.OK, response.StatusCode);
                Assert.AreEqual("{\"id\":0,\"resultCode\":0,\"message\":\"\",\"data\":{\"probeHealth\":\"Ok!\", \"isLogged\": true} }",
                    response.Content.ReadAsStringAsync().Result);
            }
        }

        [TestMethod]
        public void EmptyBodyIsAnsweredAsAnInvalidRequest()
        {
            using (var client = new HttpClient())
            {
                // An empty body is not refused at the HTTP level: the status stays 200 and the
                // rejection appears only as text in the body.
                var response = Post(client, "");
                Assert.AreEqual(HttpStatusCode.OK, response.StatusCode);
                StringAssert.Contains(response.Content.ReadAsStringAsync().Result, "Invalid request: possible attack!");
            }
        }
    }
}
