/*
 * Runs the CompleteInstall program through ProgramRun.Run in a temporary folder tree and checks
 * the command lines recorded in calls.txt, the file named by STANDIN_CALLS, along with the exit
 * code and the log. MakeTree builds the tree before each test: it copies InstallerProgram.exe to
 * every program path the options start and sets process environment variables. RemoveTree deletes
 * the tree after each test, so every test starts with no calls and no log. Calls, Log and Regsvr32
 * turn the outputs into values the asserts can compare. The registry tests write under
 * HKEY_LOCAL_MACHINE and clean up in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;
using SetupPrograms.Tests;

namespace CompleteInstall.Tests
{
    [TestClass]
    public class CompleteInstallTests
    {
        /// <summary>
        /// Loaded by name once for the class and handed to ProgramRun.Run on every call.
        /// </summary>
        private static readonly Assembly Program = Assembly.Load("CompleteInstall");
        /// <summary>
        /// The one program file copied to every path the options are expected to start; it is taken
        /// from the folder the test assembly runs in.
        /// </summary>
        private static readonly string StandIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstallerProgram.exe");
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE that holds the OEMs list and the per-company
        /// _Directories values read by Value.
        /// </summary>
        private const string OemsKey = "SOFTWARE\\Studio\\InstalledOEMs";
        /// <summary>
        /// Controls in the order the program is expected to pass them to regsvr32. Regsvr32 keeps
        /// this order and CollectionAssert.AreEqual compares in order, so reordering this list
        /// breaks the install and uninstall tests.
        /// </summary>
        private static readonly string[] Controls =
        {
            "Treeview.ocx", "ISSymbol.ocx", "PMControl.ocx", "StOleProxy.dll", "StudioDateTimePicker.ocx", "StudioEdit.ocx",
            "StudioHstServer.dll", "StudioTabBar.ocx", "StudioTreeView.ocx"
        };

        /// <summary>
        /// A fresh temporary folder for each test, named by a new GUID so repeated runs do not
        /// share files.
        /// </summary>
        private string root;
        /// <summary>
        /// The path passed as /installpath in most tests; the started programs sit in its Bin
        /// folder.
        /// </summary>
        private string inst;
        /// <summary>
        /// The folder ProgramRun.Run runs the program from; the regsvr32.exe copy and the log file
        /// live here.
        /// </summary>
        private string run;

        // An install tree where the recording stand-in sits at every program path the options start, regsvr32.exe
        // in the folder the program runs from, and a SysWOW64 folder that the shell32 stand-in answers.
        [TestInitialize]
        public void MakeTree()
        {
            root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            inst = Path.Combine(root, "inst");
            run = Path.Combine(root, "run");
            foreach (string program in new[] { "Studio Manager.exe", "HDAOPCSERVER.EXE", "OPCServerReg.exe", "StudioOleServerReg.exe",
                "RENMENOServer.exe", "SelmetraHDAOPCServer.EXE", "SelmetraOPCServerReg.exe", "PROTEQ/REGINI.exe",
                "../Redist/KBDBlock/kbdblockinstallx86/KBDBLOCKINSTALL.EXE", "../../pdf/novapk.exe", "../../dbg/bin/mdm.exe", "../../run/regsvr32.exe" })
            {
                // Relative entries climb out of inst/Bin: "../../run/regsvr32.exe" resolves to
                // root/run/regsvr32.exe and "../Redist/..." to inst/Redist/...; GetFullPath
                // removes the ".." parts before the folder is created.
                string file = Path.GetFullPath(Path.Combine(inst, "Bin", program));
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.Copy(StandIn, file);
            }
            // Found by name the way Windows finds it on the PATH, so it must be executable.
            Process.Start("chmod", "+x \"" + Path.Combine(run, "regsvr32.exe") + "\"").WaitForExit();
            // root/dbg/bin already exists because the loop created it for mdm.exe; moving these
            // writes above the loop would make them throw DirectoryNotFoundException.
            File.WriteAllText(Path.Combine(root, "dbg/bin/pdm.dll"), "pdm");
            File.WriteAllText(Path.Combine(root, "dbg/bin/msdbg2.dll"), "msdbg2");
            // SystemRoot below points at root/win, so the debug tests expect the program to copy
            // and register into this folder.
            Directory.CreateDirectory(Path.Combine(root, "win/SysWOW64"));
            // The setting is process-wide, so every run of the program in this test reports to the
            // same calls file.
            Environment.SetEnvironmentVariable("STANDIN_CALLS", Path.Combine(root, "calls.txt"));
            Environment.SetEnvironmentVariable("SystemRoot", Path.Combine(root, "win"));
        }

        /// <summary>
        /// The recursive delete also removes calls.txt and the log, so nothing carries over to the
        /// next test.
        /// </summary>
        [TestCleanup]
        public void RemoveTree() => Directory.Delete(root, true);

        private int Run(params string[] args) => ProgramRun.Run(Program, run, args);

        /// <summary>
        /// A missing file means nothing was started, and it is returned as an empty array rather
        /// than an exception.
        /// </summary>
        private string[] Calls() =>
            File.Exists(Path.Combine(root, "calls.txt")) ? File.ReadAllLines(Path.Combine(root, "calls.txt")) : new string[0];

        /// <summary>
        /// Single throws unless exactly one log matches, so several runs within one test must write
        /// to the same log file.
        /// </summary>
        private string Log() => File.ReadAllText(Directory.GetFiles(run, "*Log*.txt").Single());

        /// <summary>
        /// Builds one expected call per control. With args "/s ", the first is
        /// "&lt;run&gt;/regsvr32.exe /s &lt;inst&gt;/Bin\Treeview.ocx"; args carries its own
        /// trailing space because it is joined straight to inst.
        /// </summary>
        private string[] Regsvr32(string args) =>
            Controls.Select(c => Path.Combine(run, "regsvr32.exe") + " " + args + inst + "/Bin\\" + c).ToArray();

        [TestMethod]
        public void WithoutOptionRegistersTheServersAndControls()
        {
            Assert.AreEqual(0, Run("/installpath=" + inst));
            // The four servers come first and then the nine controls, registered silently:
            // thirteen calls in this order.
            CollectionAssert.AreEqual(new[]
            {
                inst + "/Bin\\HDAOPCSERVER.EXE -RegServer", inst + "/Bin\\OPCServerReg.exe /s",
                inst + "/Bin\\StudioOleServerReg.exe /s", inst + "/Bin\\RENMENOServer.exe /RegServer"
            }.Concat(Regsvr32("/s ")).ToArray(), Calls());
        }

        [TestMethod]
        public void UninstallUnregistersTheServersOfTheOemCompany()
        {
            Directory.CreateDirectory(Path.Combine(inst, "Bin"));
            // The OEM company in this settings file selects the Selmetra server names. Only those
            // two servers are unregistered, and then each control gets "/s /u".
            File.WriteAllText(Path.Combine(inst, "Bin/Program Settings.ini"), "[OEM]\r\nCompany=Selmetra\r\n");
            Assert.AreEqual(0, Run("/installpath=" + inst, "/uninst"));
            CollectionAssert.AreEqual(new[]
            {
                inst + "/Bin\\SelmetraHDAOPCServer.EXE -UnRegServer", inst + "/Bin\\SelmetraOPCServerReg.exe -UnRegServer /s"
            }.Concat(Regsvr32("/s /u ")).ToArray(), Calls());
        }

        [TestMethod]
        public void EachOptionStartsItsInstaller()
        {
            Assert.AreEqual(0, Run("-e", "/installpath=" + inst));
            Assert.AreEqual(0, Run("/installpath=" + inst, "-H"));
            // -f asks for KBDBlock, PDF and HardKey, but only the first of them runs; the x64 installer is missing, so
            // the x86 one is started.
            Assert.AreEqual(0, Run("-f", "/installpath=" + inst));
            // calls.txt is not cleared between runs, so the calls of the three runs build up here
            // in run order.
            CollectionAssert.AreEqual(new[]
            {
                inst + "/Bin\\Studio Manager.exe /install",
                inst + "/Bin\\PROTEQ\\REGINI.exe " + inst + "/Bin\\PROTEQ\\PROTEQ.ini",
                inst + "/Redist\\KBDBlock\\kbdblockinstallx86\\KBDBLOCKINSTALL.EXE /install /silent"
            }, Calls());
        }

        [TestMethod]
        public void PdfInstallerComesBeforeTheHardKey()
        {
            // Mono cannot split the command line, whose /DIR value ends in \" as Windows passes it on, so the PDF
            // installer ends with its error; the hard key is not installed after it.
            Assert.AreEqual(1, Run("-h", "-p", "/parametersPDF=" + Path.Combine(root, "pdf"), "/installpath=" + inst));
            // Without /parametersPDF there is no installer folder: the same error, not a crash.
            Assert.AreEqual(1, Run("-p", "/installpath=" + inst));
            StringAssert.Contains(Log(), "Message: Could not install PDF");
            // The empty call list shows that neither run started any installer.
            CollectionAssert.AreEqual(new string[0], Calls());
        }

        [TestMethod]
        public void DebugOptionCopiesAndRegistersWhatIsNotRegisteredYet()
        {
            string dbg = Path.Combine(root, "dbg");
            string target = Path.Combine(root, "target");
            // Ends in a separator so the expected lines can append the file names directly.
            string sys = Path.Combine(root, "win/SysWOW64\\");
            Assert.AreEqual(0, Run("-d", "/installpath=" + dbg, "/parametersDebug=" + target));
            // The expected order is pdm.dll, then mdm.exe, then msdbg2.dll. Both DLLs go through
            // regsvr32 with /s, and mdm.exe registers itself with /regserver from SysWOW64.
            CollectionAssert.AreEqual(new[]
            {
                Path.Combine(run, "regsvr32.exe") + " " + sys + "pdm.dll /s", sys + "mdm.exe /regserver",
                Path.Combine(run, "regsvr32.exe") + " " + sys + "msdbg2.dll /s"
            }, Calls());
            // msdbg2.dll is copied both to the bin folder under /parametersDebug and to SysWOW64;
            // the file content shows which source file was copied.
            Assert.AreEqual("msdbg2", File.ReadAllText(Path.Combine(target, "bin/msdbg2.dll")));
            Assert.AreEqual("msdbg2", File.ReadAllText(Path.Combine(root, "win/SysWOW64/msdbg2.dll")));
        }

        [TestMethod]
        public void DebugOptionLeavesARegisteredCopyOfTheSameVersion()
        {
            string pdmKey = "SOFTWARE\\Classes\\CLSID\\{78A51822-51F4-11D0-8F20-00805F2CD064}";
            // Points the InprocServer32 default value at the same pdm.dll the tree holds, so the
            // program finds it already registered.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(pdmKey + "\\InprocServer32"))
                key.SetValue("", Path.Combine(root, "dbg/bin/pdm.dll"));
            try
            {
                Assert.AreEqual(0, Run("-d", "/installpath=" + Path.Combine(root, "dbg"), "/parametersDebug=" + Path.Combine(root, "target")));
            }
            finally
            {
                // Runs even when the run throws, so the key does not stay on the machine for other
                // tests.
                Registry.LocalMachine.DeleteSubKeyTree(pdmKey);
            }
            Assert.IsFalse(Calls().Any(c => c.Contains("pdm.dll")));
            // Only the mdm.exe and msdbg2.dll calls remain.
            Assert.AreEqual(2, Calls().Length);
        }

        [TestMethod]
        public void RegistryOptionCountsTheInstallsOfACompany()
        {
            // A unique company name keeps these values apart from any other company recorded on
            // the machine.
            string company = "T" + Guid.NewGuid().ToString("N");
            // Reuses the run folder as a second install directory because it exists; a missing
            // folder is refused as invalid, as the bad-arguments test shows.
            string other = Path.Combine(root, "run");
            try
            {
                Run("-r", "/companyID=" + company, "/installpath=" + inst);
                Run("-r", "/companyID=" + company, "/installpath=" + other);
                // Registering inst a second time does not add it again, so the list stays
                // "inst;other".
                Run("-r", "/companyID=" + company, "/installpath=" + inst);
                Assert.AreEqual(inst + ";" + other, Value(company + "_Directories"));
                StringAssert.EndsWith(Value("OEMs"), company);
                Assert.AreEqual(0, Run("-r", "/uninst", "/companyID=" + company, "/installpath=" + inst));
                // Uninstall removes only that directory, and the company stays in OEMs while
                // another directory remains.
                Assert.AreEqual(other, Value(company + "_Directories"));
                StringAssert.Contains(Value("OEMs"), company);
                // The options are taken in any order. After the last directory is removed, the
                // value is kept as an empty string and the company leaves OEMs.
                Assert.AreEqual(0, Run("/uninst", "/installpath=" + other, "/companyID=" + company, "-r"));
                Assert.AreEqual("", Value(company + "_Directories"));
                Assert.IsFalse(Value("OEMs").Contains(company));
                // An empty company is refused.
                Assert.AreEqual(1, Run("-r", "/companyID=", "/installpath=" + inst));
                Assert.AreEqual("", Value(company + "_Directories"));
                // -r only touches the registry, so none of these runs starts a program.
                Assert.AreEqual(0, Calls().Length);
            }
            finally
            {
                // key?. covers a missing OEMs key, and DeleteValue with false does not throw when
                // the value is already gone.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(OemsKey, true))
                    key?.DeleteValue(company + "_Directories", false);
            }
        }

        /// <summary>
        /// Returns null when the value is absent, since GetValue gives null for a missing name.
        /// </summary>
        private static string Value(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(OemsKey))
                return (string)key.GetValue(name);
        }

        [TestMethod]
        public void BadArgumentsStopBeforeAnythingIsStarted()
        {
            Assert.AreEqual(1, Run("/installpath=" + inst, "-x"));
            Assert.AreEqual(1, Run("/installpath=" + inst + "/Nowhere", "-e"));
            // Both runs write to the same log, with one message for each run.
            StringAssert.Contains(Log(), "Message: -x is not a valid option");
            StringAssert.Contains(Log(), "Message: The directory " + inst + "/Nowhere is invalid");
            // Validation failures stop the program before it starts anything.
            Assert.AreEqual(0, Calls().Length);
        }
    }
}
