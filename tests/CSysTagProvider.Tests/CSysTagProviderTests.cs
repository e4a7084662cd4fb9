/*
 * Tests of the CSysTagProvider that run TagIntegrationHost.exe under mono as a child process for
 * each call, against a fresh project directory, and compare the lines it prints. Init writes
 * Config/CoDeSys.ini with one section per source, plus a V2 symbol file and a V3 XML symbol
 * configuration in the project root. The TCP tests put symbol files in the devices directory,
 * whose path the child gets through PLCHANDLER_DEVICES. Each test picks a source section and a
 * command (browse, import or diff) and checks the state line, folders, tags or diff lines. Cleanup
 * deletes the directory after each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CSysTagProvider.Tests
{
    [TestClass]
    public class CSysTagProviderTests
    {
        // A CoDeSys V2 symbol file as the PLC handler stand-in reads it.
        const string V2Symbols = "TYPE MOTOR\nSpeed : REAL\nRunning : BOOL\nEND_TYPE\nPLC_PRG.Level : INT\nPLC_PRG.Name : STRING(80)\n"
            + "PLC_PRG.Data : ARRAY [0..9] OF INT\nPLC_PRG.Grid : ARRAY [0..1,0..3] OF DINT\nPLC_PRG.Pump : MOTOR\nPLC_PRG.Pumps : ARRAY [0..2] OF MOTOR\nPLC_PRG.Ptr : POINTER\n";

        // A CoDeSys V3 symbol configuration, with the nodeflags the provider takes out.
        const string V3Symbols = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Symbolconfiguration>\n<TypeList>\n"
            + "<TypeSimple name=\"T_BOOL\" iecname=\"BOOL\" />\n<TypeSimple name=\"T_INT\" iecname=\"INT\" />\n<TypeSimple name=\"T_REAL\" iecname=\"REAL\" />\n"
            + "<TypeArray name=\"T_ARR\" iecname=\"ARRAY [0..4] OF INT\" basetype=\"T_INT\">\n<ArrayDim minrange=\"0\" maxrange=\"4\" />\n</TypeArray>\n"
            + "<TypeUserDef name=\"T_VALVE\" iecname=\"VALVE\">\n<UserDefElement iecname=\"Open\" type=\"T_BOOL\" />\n<UserDefElement iecname=\"Position\" type=\"T_REAL\" />\n</TypeUserDef>\n"
            + "</TypeList>\n<NodeList>\n<Node name=\"Application\" nodeflags=\"1\">\n<Node name=\"GVL\" nodeflags=\"2\">\n"
            + "<Node name=\"Counter\" type=\"T_INT\" nodeflags=\"3\" />\n<Node name=\"Buffer\" type=\"T_ARR\" nodeflags=\"3\" />\n<Node name=\"Valve\" type=\"T_VALVE\" nodeflags=\"3\" />\n"
            + "</Node>\n</Node>\n</NodeList>\n</Symbolconfiguration>\n";

        const string Settings = "[Source.SYM]\r\nBrowseCommType=File\r\nBrowseSymbolFile=.\\plc.sym\r\nCommMethod=File\r\n"
            + "[Source.XML]\r\nBrowseCommType=File\r\nBrowseSymbolFile=.\\plc.xml\r\nCommMethod=File\r\n"
            + "[Source.TCP2]\r\nBrowseCommType=TCPv2\r\nBrowsePLCAddressV2=127.0.0.1\r\nCommMethod=File\r\n"
            + "[Source.TCP3]\r\nBrowseCommType=TCPv3\r\nBrowsePLCAddressV3=127.0.0.1\r\nCommMethod=File\r\n"
            + "[Source.GATEWAY3]\r\nBrowseCommType=TCPv3\r\nBrowseTCPv3PLCID=0\r\nBrowseEnableGatewayIPV3=True\r\nBrowsePLCAddressV3=127.0.0.1\r\nBrowseTCPPortV3=11740\r\nCommMethod=File\r\n"
            + "[Source.NOPLC]\r\nBrowseCommType=TCPv2\r\nBrowsePLCAddressV2=127.0.0.9\r\nCommMethod=File\r\n"
            + "[Source.NOADDRESS3]\r\nBrowseCommType=TCPv3\r\nCommMethod=File\r\n";

        /// <summary>
        /// A new directory per test, so runs never see each other's symbol files or host output.
        /// </summary>
        private string project;
        private string devices;

        [TestInitialize]
        public void Init()
        {
            // The GUID name keeps parallel or repeated runs apart. Cleanup removes the directory
            // recursively.
            project = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            devices = Path.Combine(project, "devices");
            Directory.CreateDirectory(Path.Combine(project, "Config"));
            Directory.CreateDirectory(devices);
            File.WriteAllText(Path.Combine(project, "Config", "CoDeSys.ini"), Settings);
            File.WriteAllText(Path.Combine(project, "plc.sym"), V2Symbols);
            File.WriteAllText(Path.Combine(project, "plc.xml"), V3Symbols);
        }

        [TestCleanup]
        public void Cleanup()
        {
            // The recursive delete also takes the files the host writes during a test, such as
            // Web/Dump/TagIntegration.txt.
            Directory.Delete(project, true);
        }

        /// <summary>
        /// Runs the host program on a source of the project and returns what it prints.
        /// </summary>
        private string[] Host(string source, string command)
        {
            // The arguments are the quoted project path (temp paths can hold spaces), the source
            // section, the provider name and the command. The working directory is the test's base
            // directory, where the relative TagIntegrationHost.exe must lie.
            ProcessStartInfo start = new ProcessStartInfo("mono", "TagIntegrationHost.exe \"" + project + "\" " + source + " CSysTagProvider " + command)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            };
            // This variable tells the child where to find the per-address symbol files used by
            // BrowsesThePlcsOverTcp.
            start.EnvironmentVariables["PLCHANDLER_DEVICES"] = devices;
            using (Process host = Process.Start(start))
            {
                // The output is read to its end before WaitForExit. Waiting first could block if
                // the child filled the redirected pipe. Empty lines are dropped, so the arrays
                // hold only printed content.
                string[] output = host.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                host.WaitForExit();
                return output;
            }
        }

        [TestMethod]
        public void BrowsesTheV2SymbolFileWithArraysAndStructuresGrouped()
        {
            // Tags come after the state line, sorted by path. [?] and %%i%% stand for the index,
            // and the count is the element number: [0..9] gives 10, and scalars give 0. The
            // two-dimensional Grid becomes a folder with one tag per first index, Ar(0) and Ar(1),
            // each holding 4 elements. Structure members are indented, sorted by name, and %%m%%
            // or %%mcurl%% stand for them. POINTER maps to Unsupported.
            CollectionAssert.AreEqual(new[]
            {
                "state: Connected, last error: 0",
                "Folder PLC_PRG",
                "Tag PLC_PRG/Data = PLC_PRG.Data[?] Integer[10] SOURCE://SYM/PLC_PRG.Data[%%i%%]/1/0/Read/Cyclic/PLC_PRG.Data[%%i%%]",
                "Folder PLC_PRG/Grid",
                "Tag PLC_PRG/Grid/Ar(0) = PLC_PRG.Grid[0,?] Integer[4] SOURCE://SYM/PLC_PRG.Grid[0,%%i%%]/1/0/Read/Cyclic/PLC_PRG.Grid[0,%%i%%]",
                "Tag PLC_PRG/Grid/Ar(1) = PLC_PRG.Grid[1,?] Integer[4] SOURCE://SYM/PLC_PRG.Grid[1,%%i%%]/1/0/Read/Cyclic/PLC_PRG.Grid[1,%%i%%]",
                "Tag PLC_PRG/Level = PLC_PRG.Level Integer[0] SOURCE://SYM/PLC_PRG.Level/1/0/Read/Cyclic/PLC_PRG.Level",
                "Tag PLC_PRG/Name = PLC_PRG.Name String[0] SOURCE://SYM/PLC_PRG.Name/1/0/Read/Cyclic/PLC_PRG.Name",
                "Tag PLC_PRG/Ptr = PLC_PRG.Ptr Unsupported[0] SOURCE://SYM/PLC_PRG.Ptr/1/0/Read/Cyclic/PLC_PRG.Ptr",
                "Tag PLC_PRG/Pump = PLC_PRG.Pump Structure[0] SOURCE://SYM/PLC_PRG.Pump.%%m%%/1/0/Read/Cyclic/PLC_PRG.Pump.%%mcurl%%",
                "    .Running Boolean Running",
                "    .Speed Real Speed",
                "Tag PLC_PRG/Pumps = PLC_PRG.Pumps[?] Structure[3] SOURCE://SYM/PLC_PRG.Pumps[%%i%%].%%m%%/1/0/Read/Cyclic/PLC_PRG.Pumps[%%i%%].%%mcurl%%",
                "    .Running Boolean Running",
                "    .Speed Real Speed",
            }, Host("SYM", "browse"));
        }

        [TestMethod]
        public void BrowsesTheV3SymbolConfiguration()
        {
            // The Application and GVL nodes become folders. Buffer's ArrayDim 0..4 gives 5
            // elements, and Valve's members come from its TypeUserDef.
            CollectionAssert.AreEqual(new[]
            {
                "state: Connected, last error: 0",
                "Folder Application",
                "Folder Application/GVL",
                "Tag Application/GVL/Buffer = Application.GVL.Buffer[?] Integer[5] SOURCE://XML/Application.GVL.Buffer[%%i%%]/1/0/Read/Cyclic/Application.GVL.Buffer[%%i%%]",
                "Tag Application/GVL/Counter = Application.GVL.Counter Integer[0] SOURCE://XML/Application.GVL.Counter/1/0/Read/Cyclic/Application.GVL.Counter",
                "Tag Application/GVL/Valve = Application.GVL.Valve Structure[0] SOURCE://XML/Application.GVL.Valve.%%m%%/1/0/Read/Cyclic/Application.GVL.Valve.%%mcurl%%",
                "    .Open Boolean Open",
                "    .Position Real Position",
            }, Host("XML", "browse"));
        }

        [TestMethod]
        public void BrowsesThePlcsOverTcp()
        {
            // V2 at address_port; V3 by the address the provider builds: PLC id 1 gives the hex form,
            // a gateway with a port "address:port".
            File.WriteAllText(Path.Combine(devices, "127.0.0.1_1200.sym"), V2Symbols);
            File.WriteAllText(Path.Combine(devices, "0000.7F00.0001.xml"), V3Symbols);
            File.WriteAllText(Path.Combine(devices, "127.0.0.1:11740.xml"), V3Symbols);

            CollectionAssert.AreEqual(Host("SYM", "browse").Select(l => l.Replace("//SYM/", "//TCP2/")).ToArray(), Host("TCP2", "browse"));
            CollectionAssert.AreEqual(Host("XML", "browse").Select(l => l.Replace("//XML/", "//TCP3/")).ToArray(), Host("TCP3", "browse"));
            CollectionAssert.AreEqual(Host("XML", "browse").Select(l => l.Replace("//XML/", "//GATEWAY3/")).ToArray(), Host("GATEWAY3", "browse"));
        }

        [TestMethod]
        public void NoPlcAtTheAddressReportsTheHandlerError()
        {
            CollectionAssert.AreEqual(new[] { "state: FailToConnect, last error: 2" }, Host("NOPLC", "browse"));
            // A V3 source with PLC id 1 and no address yet.
            CollectionAssert.AreEqual(new[] { "state: FailToConnect, last error: 2" }, Host("NOADDRESS3", "browse"));
        }

        [TestMethod]
        public void AnArrayBoundThatIsNotANumberIsReportedAsNotSupported()
        {
            // The bound MAX is appended to the otherwise valid V2 symbols.
            File.WriteAllText(Path.Combine(project, "plc.sym"), V2Symbols + "PLC_PRG.Rest : ARRAY [0..MAX] OF INT\n");

            // The whole browse fails with last error 0. The reason shows up only in the dump file
            // under Web/Dump, not in the output.
            CollectionAssert.AreEqual(new[] { "state: FailToConnect, last error: 0" }, Host("SYM", "browse"));
            StringAssert.Contains(File.ReadAllText(Path.Combine(project, "Web", "Dump", "TagIntegration.txt")),
                "The type ARRAY [0..MAX] OF INT retrieved from the data source is not supported");
        }

        [TestMethod]
        public void ImportedTagsShowTheChangedSymbols()
        {
            // The 7 PLC_PRG variables give 8 tags, because Grid splits into Ar(0) and Ar(1), the
            // same 8 Tag lines that browse prints.
            Assert.AreEqual(8, Host("SYM", "import").Count(l => l.StartsWith("imported ")));
            // Level changes from INT to REAL, and Data grows from [0..9] to [0..19], which is 20
            // elements.
            File.WriteAllText(Path.Combine(project, "plc.sym"), V2Symbols.Replace("Level : INT", "Level : REAL").Replace("[0..9] OF INT", "[0..19] OF INT"));

            // Diff must report exactly these two changes against the imported tags, and nothing
            // for the unchanged symbols.
            CollectionAssert.AreEqual(new[] { "state: Connected, last error: 0", "Size PLC_PRG.Data: 10 -> 20", "Type PLC_PRG.Level: Integer -> Real" }, Host("SYM", "diff"));
        }
    }
}
