/*
 * Runs the OEMSettings program against a fresh install tree and checks the settings and view files
 * it rewrites. MakeTree builds the tree under a new temp folder before each test, and RemoveTree
 * deletes it afterwards. A test may overwrite the OEM file first, then calls Run. Run invokes the
 * program's entry point through ProgramRun with inst/Bin as the working directory. The assertions
 * compare exact text, so the order of sections and keys and the CRLF line ends all count.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SetupPrograms.Tests;

namespace OEMSettings.Tests
{
    [TestClass]
    public class OEMSettingsTests
    {
        /// <summary>
        /// The assembly is loaded by name, so OEMSettings must resolve from the test output folder.
        /// Run invokes its EntryPoint.
        /// </summary>
        private static readonly Assembly Program = Assembly.Load("OEMSettings");

        /// <summary>
        /// The keyCount/keyN lists name Company and CompanyID. The tests also expect
        /// CreateProjectFolder=No to come out as 0 and NotListed to be dropped. Version 8.1 with
        /// ServicePack 3 must reach the view files as 8.1.3.
        /// </summary>
        private const string OemSettings =
            "[OEM]\r\nkeyCount=2\r\nkey1=Company\r\nkey2=CompanyID\r\nCompany=Selmetra\r\nCompanyID=40\r\nCreateProjectFolder=No\r\nNotListed=1\r\n" +
            "[Install]\r\nVersion=8.1\r\nServicePack=3\r\n" +
            "[ISSymbol]\r\nLibrary=Symbols\r\n" +
            "[Target]\r\nCount=2\r\nkeyCount=2\r\nkey1=Name\r\nkey2=Driver\r\n[Target1]\r\nName=PLC One\r\nDriver=DRV1\r\n[Target2]\r\nName=PLC Two\r\nDriver=DRV2\r\n" +
            "[SoftPLC]\r\nCount=1\r\nkeyCount=1\r\nkey1=Name\r\n[SoftPLC1]\r\nName=Soft\r\n" +
            "[Import]\r\nkeyCount=1\r\nCount=2\r\nkey1=File\r\nFile1=a.csv\r\nFile2=b.csv\r\n" +
            "[SpecialActiveXProperty]\r\nGrid=1\r\n" +
            "[Protection]\r\nKey=\r\nMode=2\r\n[StudioOleServer]\r\nDisableTaskbar=1\r\n[Compatibility]\r\nEnableVersionBackup=1\r\n";

        /// <summary>
        /// Target3 must vanish because the OEM file sets Target Count=2. Key=keep must survive even
        /// though the OEM Protection section has an empty Key.
        /// </summary>
        private const string OldSettings = "[OEM]\r\nCompany=Old\r\n[Target]\r\nCount=3\r\n[Target3]\r\nName=old\r\n[Protection]\r\nKey=keep\r\n";
        private const string OldView = "[OEM]\r\nCompanyID=0\r\n[Install]\r\nVersion=1.0\r\n";

        /// <summary>
        /// Tests pick these by index: indexes 0 to 2 expect DisableDataProtection, and indexes 3
        /// and 4 do not, so the order matters.
        /// </summary>
        private static readonly string[] Views =
        {
            "Bin/CEView.ini", "Redist/CEView/Emulator/Bin/CEView.ini", "Redist/CEView/X86/Bin/CEView.ini",
            "Redist/IoTView/Linux/x64-2.19-6.0.19/Bin/IoTView.ini", "Redist/IoTView/VxWorks/armv5-ARMARCH5gnu-vx69/Bin/IoTView.ini"
        };

        /// <summary>
        /// root is the unique temp folder that RemoveTree deletes. Only inst below it is passed as
        /// /installpath.
        /// </summary>
        private string root;
        private string inst;

        // An install tree with the main, common, one Bin language and one common language settings file, the
        // CEView and IoTView files, and the OEM folder. The program runs from inst/Bin.
        [TestInitialize]
        public void MakeTree()
        {
            // A new Guid per test keeps tests from sharing files.
            root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            inst = Path.Combine(root, "inst");
            foreach (string ini in new[] { "Bin/Program Settings.ini", "Bin/de/Program Settings.ini", "Common/Program Settings.ini", "Common/fr/Program Settings.ini" })
                Write(ini, OldSettings);
            foreach (string ini in Views)
                Write(ini, OldView);
            Write("OEM/OEMSettings.ini", OemSettings);
        }

        [TestCleanup]
        public void RemoveTree() => Directory.Delete(root, true);

        private void Write(string file, string text)
        {
            // The paths are nested, so the parent folders must exist before WriteAllText.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(inst, file)));
            File.WriteAllText(Path.Combine(inst, file), text);
        }

        private string Read(string file) => File.ReadAllText(Path.Combine(inst, file));

        /// <summary>
        /// The result is the number of message boxes the program showed. The working directory is
        /// inst/Bin, so relative paths such as ..\OEM resolve from Bin.
        /// </summary>
        private int Run(params string[] args) => ProgramRun.Run(Program, Path.Combine(inst, "Bin"), args);

        [TestMethod]
        public void CopiesTheOemSectionsIntoEverySettingsAndViewFile()
        {
            // The OEM path comes as a separate quoted argument after an empty /oempath=, and a
            // result of 0 means no message box was shown.
            Assert.AreEqual(0, Run("/installpath=" + inst, "/oempath=", "\"" + Path.Combine("..", "OEM") + "\"", "/language=de-DE"));

            string main = Read("Bin/Program Settings.ini");
            // StartsWith fixes the leading order: the OEM, then Target, then Protection sections
            // come first. Key keeps the old value while Mode comes from the OEM file.
            StringAssert.StartsWith(main, "[OEM]\r\nCompany=Selmetra\r\nCompanyID=40\r\nCreateProjectFolder=0\r\n[Target]\r\nCount=2\r\n[Protection]\r\nKey=keep\r\nMode=2\r\n");
            StringAssert.Contains(main, "[Language]\r\nLast-Studio-CultureName=de-DE\r\nCultureName=de-DE\r\n");
            StringAssert.Contains(main, "[Target1]\r\nName=PLC One\r\nDriver=DRV1\r\n[Target2]\r\nName=PLC Two\r\nDriver=DRV2\r\n[SoftPLC]\r\nCount=1\r\n[SoftPLC1]\r\nName=Soft\r\n");
            StringAssert.Contains(main, "[Import]\r\nCount=2\r\nFile1=a.csv\r\nFile2=b.csv\r\n[SpecialActiveXProperty]\r\nGrid=1\r\n[StudioOleServer]\r\nDisableTaskbar=1\r\n[Compatibility]\r\nEnableVersionBackup=1\r\n");
            // Target3 would only remain if the old target sections were merged instead of
            // replaced.
            Assert.IsFalse(main.Contains("Target3") || main.Contains("NotListed"));
            // The common file gets the optional sections too; the language files do not.
            StringAssert.Contains(Read("Common/Program Settings.ini"), "[StudioOleServer]");
            foreach (string ini in new[] { "Bin/de/Program Settings.ini", "Common/fr/Program Settings.ini" })
            {
                string text = Read(ini);
                StringAssert.Contains(text, "[Target2]\r\nName=PLC Two\r\n", ini);
                Assert.IsFalse(text.Contains("[StudioOleServer]") || text.Contains("[Language]"), ini);
            }
            // Company 40 with service pack 3 gives Version 8.1.3 plus DisableDataProtection in the
            // first three view files.
            for (int i = 0; i < 3; i++)
                Assert.AreEqual("[OEM]\r\nCompanyID=40\r\nDisableDataProtection=1\r\n[Install]\r\nVersion=8.1.3\r\n", Read(Views[i]), Views[i]);
            for (int i = 3; i < 5; i++)
                Assert.AreEqual("[OEM]\r\nCompanyID=40\r\n[Install]\r\nVersion=8.1.3\r\n", Read(Views[i]), Views[i]);
        }

        [TestMethod]
        public void ServicePackAndCompanyRulesOfTheViews()
        {
            // Company 7 with service pack 0 covers the case of no data protection key and a zero
            // service pack.
            Write("OEM/OEMSettings.ini", "[OEM]\r\nCompanyID=7\r\n[Install]\r\nVersion=8.1\r\nServicePack=0\r\n");
            Assert.AreEqual(0, Run("/installpath=" + inst));
            // CEView appends any service pack and sets DisableDataProtection only for company 40; IoTView writes the
            // version without a service pack of 0.
            Assert.AreEqual("[OEM]\r\nCompanyID=7\r\n[Install]\r\nVersion=8.1.0\r\n", Read(Views[0]));
            // The two later view files drop a service pack of 0, while the first ones write 8.1.0.
            Assert.AreEqual("[OEM]\r\nCompanyID=7\r\n[Install]\r\nVersion=8.1\r\n", Read(Views[3]));
            // Without Target or SoftPLC sections in the OEM file, the settings keep their own.
            StringAssert.Contains(Read("Bin/Program Settings.ini"), "[Target]\r\nCount=3\r\n[Target3]\r\nName=old\r\n");
        }

        [TestMethod]
        public void BadArgumentsStopBeforeAnyFileIsWritten()
        {
            // Each bad argument counts as one message box, which gives a result of 1.
            Assert.AreEqual(1, Run("/installpath=" + inst, "/oempath=" + inst + "/Nowhere"));
            Assert.AreEqual(1, Run("/installpath=" + inst, "/company=" + inst));
            // The log is found by a wildcard in Bin, and the first match is read.
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(inst, "Bin"), "OEMSettingsLog*.txt")[0]);
            StringAssert.Contains(log, "Message: The directory " + inst + "/Nowhere is invalid");
            StringAssert.Contains(log, "Message: The option /company is invalid");
            // Unchanged files prove nothing was written before the arguments were rejected.
            Assert.AreEqual(OldSettings, Read("Bin/Program Settings.ini"));
            Assert.AreEqual(OldView, Read(Views[0]));
        }

        [TestMethod]
        public void MissingOemFileLeavesTheSettingsAndIsLogged()
        {
            File.Delete(Path.Combine(inst, "OEM/OEMSettings.ini"));
            // A missing OEM file is not shown in a box (result 0) and only appears in the log.
            Assert.AreEqual(0, Run("/installpath=" + inst));
            StringAssert.Contains(File.ReadAllText(Directory.GetFiles(Path.Combine(inst, "Bin"), "OEMSettingsLog*.txt")[0]),
                "Message: Could not update " + inst + "/Bin\\Program Settings.ini");
            Assert.AreEqual(OldSettings, Read("Bin/Program Settings.ini"));
            // The language files are left untouched too.
            Assert.AreEqual(OldSettings, Read("Common/fr/Program Settings.ini"));
        }
    }
}
