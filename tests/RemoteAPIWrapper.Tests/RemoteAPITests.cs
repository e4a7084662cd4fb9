/*
 * Tests the RemoteAPI wrapper end to end: connecting over TCP, device info, sending and getting
 * files, sending an application folder, starting and stopping the runtime, and listing folders.
 * Init points REMOTEAPI_DEVICE_DIR at a fresh folder under a per-test root before the wrapper is
 * built, and sent files show up under that folder. Cleanup disconnects, disposes and deletes the
 * root. Further tests check the error codes returned before connecting, when the native library is
 * absent, and after Dispose.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace RemoteAPIWrapper.Tests
{
    /// <summary>
    /// Runs RemoteAPI against the RemoteAPI.dll stand-in (libRemoteAPI.so beside the assembly), whose device
    /// storage is a fresh folder per test.
    /// </summary>
    [TestClass]
    public class RemoteAPITests
    {
        /// <summary>
        /// Per-test temporary root; local source files, files read back from the device, and the
        /// device folder all live under it.
        /// </summary>
        private string _root;
        private string _device;
        private RemoteAPI _api;

        private static string LibraryDirectory
        {
            // The folder of the wrapper assembly, which is where the tests expect the native
            // library to sit.
            get { return Path.GetDirectoryName(typeof(RemoteAPI).Assembly.Location); }
        }

        private static RemoteAPI.REAPICONNCONFIG TcpConfig()
        {
            // A loopback TCP configuration with empty credentials, path and key; each test that
            // connects uses it.
            return new RemoteAPI.REAPICONNCONFIG
            {
                type = RemoteAPI.RE_API_TYPE_TCP_IP,
                ipAddress = "127.0.0.1",
                ipPort = 1234,
                timeout = 5000,
                userName = "",
                userPassword = "",
                productLocalPath = "",
                oemKey = ""
            };
        }

        [TestInitialize]
        public void Init()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            _root = Path.Combine(Path.GetTempPath(), "RemoteAPITests", Guid.NewGuid().ToString("N"));
            _device = Path.Combine(_root, "device");
            Directory.CreateDirectory(_root);
            // Set before the wrapper is constructed; ApplicationFolderIsSent reads sent files back
            // from this folder.
            Environment.SetEnvironmentVariable("REMOTEAPI_DEVICE_DIR", _device);
            _api = new RemoteAPI(LibraryDirectory);
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Runs even when a test never connected or has already disconnected; the return code
            // is ignored, since a second disconnect returns RE_API_ERROR_COULD_NOT_DISCONNECT.
            _api.ReApiDisconnect();
            _api.Dispose();
            Directory.Delete(_root, true);
        }

        private void Connect()
        {
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiConnect(TcpConfig()));
        }

        /// <summary>
        /// Writes text to a path relative to _root, creating any parent folders, and returns the
        /// full path.
        /// </summary>
        private string LocalFile(string relativePath, string text)
        {
            string path = Path.Combine(_root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [TestMethod]
        public void ConnectsWithATcpConfigurationAndDisconnectsOnce()
        {
            Connect();
            Assert.IsTrue(_api.ReApiIsConnected());
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiDisconnect());
            Assert.IsFalse(_api.ReApiIsConnected());
            // Disconnecting a second time is an error rather than a no-op.
            Assert.AreEqual(RemoteAPI.RE_API_ERROR_COULD_NOT_DISCONNECT, _api.ReApiDisconnect());
        }

        [TestMethod]
        public void DeviceInfoReportsAStoppedRuntime()
        {
            Connect();
            var info = new RemoteAPI.REAPIDEVICEINFO();
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiGetInfo(ref info));
            Assert.AreEqual(RemoteAPI.RE_API_STATUS_RUNTIME_STOPPED, info.status);
            Assert.AreEqual(1, info.canSendFile);
            Assert.IsFalse(string.IsNullOrEmpty(info.os));
        }

        [TestMethod]
        public void SentFileComesBack()
        {
            Connect();
            string source = LocalFile(@"local/tank.txt", "level 42");
            double lastPercent = -1;
            // The callback keeps only the most recent percentage, returns 0 and leaves cancel
            // untouched.
            RemoteAPI.REAPISTATUSCALLBACK progress = (string s, string t, double percent, ref int cancel) => { lastPercent = percent; return 0; };
            int needSaveRegistry;

            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiSend(source, @"\Flash\Docs", progress, 0, out needSaveRegistry));
            // The final progress report is expected to be exactly 100.
            Assert.AreEqual(100.0, lastPercent);
            string back = Path.Combine(_root, "back");
            // Gets the device file into the local folder back under its own name; a null callback
            // is accepted.
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiGet(@"\Flash\Docs\tank.txt", back, null));
            Assert.AreEqual("level 42", File.ReadAllText(Path.Combine(back, "tank.txt")));
        }

        [TestMethod]
        public void ApplicationFolderIsSent()
        {
            Connect();
            LocalFile(@"app/Main.app", "<app/>");
            LocalFile(@"app/Screens/Start.scr", "screen");
            string errorFileName;
            int needSaveRegistry;

            // The application folder's subfolders are copied as well; on success errorFileName
            // comes back empty.
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiSendApp(Path.Combine(_root, "app"), @"\Flash\App", 0, out errorFileName, null, out needSaveRegistry));
            Assert.AreEqual("", errorFileName);
            // The device path \Flash\App\Screens maps onto Flash/App/Screens inside the device
            // folder.
            Assert.AreEqual("screen", File.ReadAllText(Path.Combine(_device, "Flash/App/Screens/Start.scr")));
            var info = new RemoteAPI.REAPIDEVICEINFO();
            _api.ReApiGetInfo(ref info);
            // Device info then reports the folder the application was sent to.
            Assert.AreEqual(@"\Flash\App", info.remoteDir);
        }

        [TestMethod]
        public void RuntimeRunsAndStops()
        {
            Connect();
            var info = new RemoteAPI.REAPIDEVICEINFO();
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiRun());
            _api.ReApiGetInfo(ref info);
            Assert.AreEqual(RemoteAPI.RE_API_STATUS_RUNTIME_RUNNING, info.status);
            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiStop());
            _api.ReApiGetInfo(ref info);
            Assert.AreEqual(RemoteAPI.RE_API_STATUS_RUNTIME_STOPPED, info.status);
        }

        [TestMethod]
        public void DirectoryIsListed()
        {
            Connect();
            int needSaveRegistry;
            // Creates \Flash\b.txt and, by sending into \Flash\Sub, the subfolder Sub.
            _api.ReApiSend(LocalFile("b.txt", "b"), @"\Flash", null, 0, out needSaveRegistry);
            _api.ReApiSend(LocalFile("a.txt", "a"), @"\Flash\Sub", null, 0, out needSaveRegistry);
            string list;

            Assert.AreEqual(RemoteAPI.RE_API_OK, _api.ReApiGetDirectoryList(@"\Flash", out list));
            // Entries are joined by '|' and folders end in a backslash; a.txt inside Sub is not
            // listed, so the listing does not recurse.
            Assert.AreEqual(@"b.txt|Sub\", list);
            Assert.AreEqual(RemoteAPI.RE_API_ERROR_INVALID_DIR, _api.ReApiGetDirectoryList(@"\Missing", out list));
            // A failed listing still sets the out string to empty.
            Assert.AreEqual("", list);
        }

        [TestMethod]
        public void CallsBeforeConnectingReturnNotConnectedAndKeepTheCallersData()
        {
            // os is preset so the test can show that a not-connected call leaves the caller's
            // struct as it was.
            var info = new RemoteAPI.REAPIDEVICEINFO { os = "kept" };
            Assert.AreEqual(RemoteAPI.RE_API_ERROR_NOT_CONNECTED, _api.ReApiGetInfo(ref info));
            Assert.AreEqual("kept", info.os);
            Assert.AreEqual(RemoteAPI.RE_API_ERROR_NOT_CONNECTED, _api.ReApiRun());
            Assert.IsFalse(_api.ReApiIsConnected());
        }

        [TestMethod]
        public void MissingOrReleasedLibraryReturnsTheExceptionCode()
        {
            // _root holds no library; construction still succeeds, and calls return
            // RE_API_ERROR_EXCEPTION instead of throwing.
            using (var absent = new RemoteAPI(_root))
            {
                Assert.AreEqual(RemoteAPI.RE_API_ERROR_EXCEPTION, absent.ReApiConnect(TcpConfig()));
                Assert.IsFalse(absent.ReApiIsConnected());
            }
            // After Dispose, calls likewise return the exception code rather than throw.
            var released = new RemoteAPI(LibraryDirectory);
            released.Dispose();
            Assert.AreEqual(RemoteAPI.RE_API_ERROR_EXCEPTION, released.ReApiRun());
        }
    }
}
