using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TagSourceLibrary;
using TagSourceLibrary.Data;
using TagSourceLibrary.Factories;

namespace SITIATagProvider.Tests
{
    [TestClass]
    public class SITIATagProviderTests
    {
        /// <summary>
        /// Seven data block variables and one structure type; the browse test expects only five
        /// tags, so "DB1." and "Bad-Name" are left out.
        /// </summary>
        const string Symbols = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<VariablesExchangeFile>\n<dataBlock>\n"
            + "<variables name=\"Level\" typeName=\"REAL32\"/>\n<variables name=\"Running\" typeName=\"BOOL\"/>\n"
            + "<variables name=\"Counts\" typeName=\"ARRAY[0..7] OF INT16\"/>\n<variables name=\"Valve\" typeName=\"ValveData\"/>\n"
            + "<variables name=\"Recipe\" typeName=\"WSTRING\"/>\n<variables name=\"DB1.\" typeName=\"INT16\"/>\n<variables name=\"Bad-Name\" typeName=\"INT16\"/>\n"
            + "</dataBlock>\n<DDTSource DDTName=\"ValveData\"><structure><variables name=\"Open\" typeName=\"BOOL\"/><variables name=\"Position\" typeName=\"REAL32\"/></structure></DDTSource>\n"
            + "</VariablesExchangeFile>\n";

        /// <summary>
        /// The symbol file the PLC on 127.0.0.1 serves, read again at each export.
        /// </summary>
        static readonly string PlcSymbols = Path.Combine(Path.GetTempPath(), "SITIATagProviderTests.plc.xml");

        /// <summary>
        /// Per-test project folder; its Config subfolder receives the ini file.
        /// </summary>
        private string project;
        private string ini;

        [ClassInitialize]
        public static void StartPlc(TestContext context)
        {
            // A background thread cannot keep the test process alive; the fixed 500 ms sleep gives
            // the PLC time to start before the first test.
            new Thread(() => SiemensPLC.Program.Main(new[] { PlcSymbols })) { IsBackground = true }.Start();
            Thread.Sleep(500);
        }

        [TestInitialize]
        public void Init()
        {
            // Rewritten each test because ExportYoungerThan45SecondsIsKept changes the PLC's
            // symbols.
            File.WriteAllText(PlcSymbols, Symbols);
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            ini = Path.Combine(project, "Config", "Siemens SITIA.ini");
        }

        [TestCleanup]
        public void Cleanup()
        {
            Directory.Delete(project, true);
        }

        /// <summary>
        /// The tags of the source as the tool browses them, "name type[size]", or its state when
        /// it cannot read them.
        /// </summary>
        private string[] BrowseTags(string ip)
        {
            // The export file is named relatively; the browse test expects it in the project
            // folder, one level above Config.
            File.WriteAllText(ini, "[Source.S7]\r\nPLCIP=" + ip + "\r\nXSYFile=.\\S7_sitia.xml\r\n");
            ITagIntegrationManager manager = new TagIntegrationFactory().CreateManager();
            // The path is passed with a trailing slash.
            manager.SetConfigPath(Path.Combine(project, "Config") + "/");
            try
            {
                Assert.IsTrue(manager.AddSource("S7", "SITIATagProvider"));
                // Polls every 100 ms, at most 300 times, giving the connection up to 30 s.
                for (int i = 0; i < 300 && manager.GetState("S7") == ConnectionState.Connecting; i++)
                    Thread.Sleep(100);
                if (manager.GetState("S7") != ConnectionState.Connected)
                    return new[] { manager.GetState("S7").ToString() };
                manager.Browse("S7", "", "*", NodeType.Tag);
                // Scalars report size 0; ARRAY[0..7] OF INT16 covers indices 0 to 7, so Counts is
                // Integer[8].
                return manager.GetBrowseNodes("S7", 0).Select(n => n.Tag.SourceName + " " + n.Tag.Type + "[" + n.Tag.Size + "]").ToArray();
            }
            finally
            {
                // Reset in finally releases the source even when an assertion inside fails.
                manager.Reset();
            }
        }

        [TestMethod]
        public void ExportsThePlcSymbolsAndReadsThem()
        {
            CollectionAssert.AreEqual(new[] { "Level Real[0]", "Running Boolean[0]", "Counts Integer[8]", "Valve Structure[0]", "Recipe String[0]" }, BrowseTags("127.0.0.1"));
            Assert.AreEqual(Symbols, File.ReadAllText(Path.Combine(project, "S7_sitia.xml")));
        }

        [TestMethod]
        public void ExportYoungerThan45SecondsIsKept()
        {
            BrowseTags("127.0.0.1");
            // The PLC now reports Level as INT32, which a fresh export would map to Integer.
            File.WriteAllText(PlcSymbols, Symbols.Replace("\"Level\" typeName=\"REAL32\"", "\"Level\" typeName=\"INT32\""));

            // The export written moments ago is reused, so Level still reads as Real.
            Assert.AreEqual("Level Real[0]", BrowseTags("127.0.0.1")[0]);
            // Backdating the export by a minute makes it old enough to be refreshed from the
            // changed PLC file.
            File.SetLastWriteTime(Path.Combine(project, "S7_sitia.xml"), DateTime.Now.AddMinutes(-1));
            Assert.AreEqual("Level Integer[0]", BrowseTags("127.0.0.1")[0]);
        }

        [TestMethod]
        public void UnreachablePlcWithoutExportFailsToConnect()
        {
            CollectionAssert.AreEqual(new[] { "FailToConnect" }, BrowseTags("127.0.0.2"));
            Assert.IsFalse(File.Exists(Path.Combine(project, "S7_sitia.xml")));
        }

        [TestMethod]
        public void FormConfigExportsAndSavesTheSettings()
        {
            // Only PLCIP is set beforehand; the remaining settings checked below are written by
            // the form.
            File.WriteAllText(ini, "[Source.S7]\r\nPLCIP=10.1.1.9\r\n");
            using (FormConfig form = new FormConfig(Path.Combine(project, "Config") + "/", "S7", "en", false))
            {
                form.Show();
                Control ip = form.Controls.Find("txtPLCIP", true)[0];
                Assert.AreEqual("10.1.1.9", ip.Text);

                // After the IP changes, OK is expected to export from that PLC into Config and
                // save the settings.
                ip.Text = "127.0.0.1";
                ((Button)form.Controls.Find("ButtonOk", true)[0]).PerformClick();

                Assert.AreEqual(DialogResult.OK, form.DialogResult);
            }
            Assert.AreEqual(Symbols, File.ReadAllText(Path.Combine(project, "Config", "S7_sitia.xml")));
            // IsSubsetOf ignores order and any other lines; DriverStation is expected to repeat
            // the PLC IP.
            CollectionAssert.IsSubsetOf(new[] { "PLCIP=127.0.0.1", "DriverName=SITIA", "CommMethod=Ethernet", "DriverStation=127.0.0.1" }, File.ReadAllLines(ini));
        }
    }
}
