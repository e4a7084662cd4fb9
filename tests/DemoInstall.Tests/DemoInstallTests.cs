/*
 * Runs the DemoInstall program from inst/Bin and checks how it rewrites the Program Settings.ini
 * files of the install tree with the demo folder. MakeTree gives every test a fresh tree under a
 * GUID-named temporary folder, and RemoveTree deletes it, so settings and logs do not carry over
 * between tests. On success, each existing settings file gets Directory set to Demo Files/PCDemo
 * and Configuration set to one of its .app files. A bad argument stops the program with exit code
 * 1 and a logged message.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SetupPrograms.Tests;

namespace DemoInstall.Tests
{
    [TestClass]
    public class DemoInstallTests
    {
        private static readonly Assembly Program = Assembly.Load("DemoInstall");
        /// <summary>
        /// Both Bin copies start with exactly this text, so a test can compare against it to show
        /// nothing was written.
        /// </summary>
        private const string OldSettings = "[Application]\r\nDirectory=C:\\Old\r\nConfiguration=C:\\Old\\old.app\r\n";
        private string root;
        private string inst;
        private string demo;

        // An install tree with the main settings file, the German copy and the Common copy, and a demo folder
        // holding two .app files in PCDemo. The program runs from inst/Bin.
        [TestInitialize]
        public void MakeTree()
        {
            root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            inst = Path.Combine(root, "inst");
            demo = Path.Combine(root, "Demo Files");
            Directory.CreateDirectory(Path.Combine(inst, "Bin", "de"));
            Directory.CreateDirectory(Path.Combine(inst, "Common"));
            Directory.CreateDirectory(Path.Combine(demo, "PCDemo"));
            File.WriteAllText(Settings("Bin"), OldSettings);
            File.WriteAllText(Settings("Bin", "de"), OldSettings);
            // The Common copy has no [Application] section; the first test checks that its
            // existing content stays at the start.
            File.WriteAllText(Settings("Common"), "[Other]\r\nX=1\r\n");
            File.WriteAllText(Path.Combine(demo, "PCDemo", "a.app"), "");
            File.WriteAllText(Path.Combine(demo, "PCDemo", "b.app"), "");
        }

        [TestCleanup]
        public void RemoveTree() => Directory.Delete(root, true);

        /// <summary>
        /// For example, Settings("Bin", "de") gives inst/Bin/de/Program Settings.ini.
        /// </summary>
        private string Settings(params string[] folders) =>
            Path.Combine(inst, Path.Combine(folders), "Program Settings.ini");

        /// <summary>
        /// Takes the first match, and every run in a test writes its log to inst/Bin.
        /// </summary>
        private string Log() => File.ReadAllText(Directory.GetFiles(Path.Combine(inst, "Bin"), "DemoInstallLog*.txt")[0]);

        [TestMethod]
        public void WritesTheDemoFolderAndItsAppIntoEachSettingsFile()
        {
            // The install path comes quoted and split from its option, the demo path in one piece.
            Assert.AreEqual(0, ProgramRun.Run(Program, Path.Combine(inst, "Bin"), "/installpath=", "\"" + "../" + "\"", "/demopath=" + demo));

            string pcDemo = Path.Combine(demo, "PCDemo");
            foreach (string ini in new[] { Settings("Bin"), Settings("Bin", "de"), Settings("Common") })
            {
                string text = File.ReadAllText(ini);
                StringAssert.Contains(text, "Directory=" + pcDemo + "\r\n", ini);
                // Either .app file is accepted because the folder holds two; the path is joined
                // with "/" after PCDemo.
                StringAssert.Matches(text, new Regex("Configuration=" + Regex.Escape(pcDemo + "/") + "[ab]\\.app\r\n"), ini);
            }
            StringAssert.StartsWith(File.ReadAllText(Settings("Common")), "[Other]\r\nX=1\r\n");
            // There is no French folder and none is created, so only settings files that exist are
            // updated.
            Assert.IsFalse(File.Exists(Settings("Bin", "fr")));
        }

        [TestMethod]
        public void StopsWithItsErrorAndLeavesTheSettings()
        {
            // No /demopath.
            Assert.AreEqual(1, ProgramRun.Run(Program, Path.Combine(inst, "Bin"), "/installpath=" + inst));
            StringAssert.Contains(Log(), "Message: Demo Path must be specified");
            // A value that is no folder, then an unknown option.
            Assert.AreEqual(1, ProgramRun.Run(Program, Path.Combine(inst, "Bin"), "/demopath=" + demo + "x"));
            StringAssert.Contains(Log(), "Message: The directory " + demo + "x is invalid");
            Assert.AreEqual(1, ProgramRun.Run(Program, Path.Combine(inst, "Bin"), "/demopath=" + demo, "/lang=" + demo));
            StringAssert.Contains(Log(), "Message: The option /lang is invalid");
            // After all three failed runs, both Bin copies still hold exactly OldSettings.
            Assert.AreEqual(OldSettings, File.ReadAllText(Settings("Bin")));
            Assert.AreEqual(OldSettings, File.ReadAllText(Settings("Bin", "de")));
        }

        [TestMethod]
        public void WithoutAppFileOnlyTheDirectoryIsWritten()
        {
            File.Delete(Path.Combine(demo, "PCDemo", "a.app"));
            File.Delete(Path.Combine(demo, "PCDemo", "b.app"));
            // One box for each of the three files found.
            Assert.AreEqual(3, ProgramRun.Run(Program, Path.Combine(inst, "Bin"), "/demopath=" + demo));
            StringAssert.Contains(Log(), "Message: Could not update " + inst + "/Bin\\de\\Program Settings.ini");
            // The Bin file gets the new Directory but keeps the old Configuration line, because no
            // .app file was found.
            Assert.AreEqual("[Application]\r\nDirectory=" + Path.Combine(demo, "PCDemo") + "\r\nConfiguration=C:\\Old\\old.app\r\n",
                File.ReadAllText(Settings("Bin")));
        }
    }
}
