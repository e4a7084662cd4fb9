// Test fixture: starts the runtime stand-in (stubs/StudioRuntime) that the tests talk to, serving project.txt on localhost:1234.
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioRuntime;

namespace StudioToolkitNet_Tests
{
    [TestClass]
    public class RuntimeStandIn
    {
        static RuntimeServer _server;

        [AssemblyInitialize]
        public static void Start(TestContext context)
        {
            _server = RuntimeServer.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "project.txt"), "localhost", 1234);
        }

        [AssemblyCleanup]
        public static void Stop()
        {
            _server.Dispose();
        }
    }
}
