/*
 * Checks the INI helpers of CoreFunctions and the log writer of ExceptionControl. Each INI test
 * works on its own GUID-named temp file. Init writes that file with an [Application] and an
 * [Other] section, and Cleanup deletes it, so no test sees another's changes.
 */
using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SetupTools;

namespace SetupTools.Tests
{
    [TestClass]
    public class CoreFunctionsTests
    {
        private string iniPath;

        [TestInitialize]
        public void Init()
        {
            iniPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini");
            File.WriteAllText(iniPath, "[Application]\r\nDirectory=C:\\Old\r\n\r\n[Other]\r\nKey=\"quoted\"\r\n");
        }

        [TestCleanup]
        public void Cleanup() => File.Delete(iniPath);

        [TestMethod]
        public void WriteThenReadValue()
        {
            // Section and key names match without regard to case, so this overwrites the existing
            // Directory key. A non-zero return means the write succeeded.
            Assert.AreNotEqual(0L, CoreFunctions.IniWriteValue("application", "directory", "D:\\Demo", iniPath));
            Assert.AreNotEqual(0L, CoreFunctions.IniWriteValue("Application", "Configuration", "x.app", iniPath));
            Assert.AreEqual("D:\\Demo", CoreFunctions.IniReadValue("Application", "Directory", iniPath, "none"));
            Assert.AreEqual("x.app", CoreFunctions.IniReadValue("Application", "Configuration", iniPath, "none"));
            // The quotes around the value in the file are dropped on read.
            Assert.AreEqual("quoted", CoreFunctions.IniReadValue("Other", "Key", iniPath, "none"));
            // The rewritten key takes the case it was written with. The new key goes after it,
            // before the blank line that ends the section.
            StringAssert.StartsWith(File.ReadAllText(iniPath), "[Application]\r\ndirectory=D:\\Demo\r\nConfiguration=x.app\r\n\r\n[Other]");
        }

        [TestMethod]
        public void MissingKeyAndFileGiveTheDefault()
        {
            Assert.AreEqual("none", CoreFunctions.IniReadValue("Application", "Missing", iniPath, "none"));
            Assert.AreEqual("none", CoreFunctions.IniReadValue("Nowhere", "Directory", iniPath, "none"));
            // A missing key, a missing section and a missing file all give the default instead of
            // failing.
            Assert.AreEqual("none", CoreFunctions.IniReadValue("Application", "Directory", iniPath + ".missing", "none"));
        }

        [TestMethod]
        public void ValuesAreCutAt254Characters()
        {
            CoreFunctions.IniWriteValue("Long", "Value", new string('v', 300), iniPath);
            // 300 characters are written, but a read returns at most 254 of them.
            Assert.AreEqual(254, CoreFunctions.IniReadValue("Long", "Value", iniPath, "").Length);
        }

        [TestMethod]
        public void ListsSectionsAndKeys()
        {
            CoreFunctions.IniWriteValue("New", "A", "1", iniPath);
            CoreFunctions.IniWriteValue("New", "B", "2", iniPath);
            // Sections come back in file order, with a newly written one last.
            CollectionAssert.AreEqual(new[] { "Application", "Other", "New" }, CoreFunctions.GetSectionNames(iniPath));
            CollectionAssert.AreEqual(new[] { "A", "B" }, CoreFunctions.GetSectionKeysNames("New", iniPath));
            // An unknown section gives an empty list, not null.
            Assert.AreEqual(0, CoreFunctions.GetSectionKeysNames("Nowhere", iniPath).Count);
        }

        [TestMethod]
        public void DeletesKeysAndSections()
        {
            CoreFunctions.IniWriteValue("Application", "Configuration", "x.app", iniPath);
            Assert.AreNotEqual(0L, CoreFunctions.IniDeleteKey("Application", "Directory", iniPath));
            CollectionAssert.AreEqual(new[] { "Configuration" }, CoreFunctions.GetSectionKeysNames("Application", iniPath));
            // The section name given on delete also matches without regard to case.
            Assert.AreNotEqual(0L, CoreFunctions.IniDeleteSection("application", iniPath));
            CollectionAssert.AreEqual(new[] { "Other" }, CoreFunctions.GetSectionNames(iniPath));
        }
    }

    [TestClass]
    public class ExceptionControlTests
    {
        [TestMethod]
        public void WriteLogAppendsToTheDayFile()
        {
            // This folder is never created here, so WriteLog has to create it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Exception ex;
            // The first exception is thrown and caught so that it carries a stack trace; the
            // second is never thrown.
            try { throw new InvalidOperationException("first"); } catch (Exception e) { ex = e; }
            new ExceptionControl(ex, mCallFrom: "Setup").WriteLog(dir);
            new ExceptionControl(new Exception("second"), mCallFrom: "Setup").WriteLog(dir);
            string[] logs = Directory.GetFiles(dir, "*Setup*Log*.txt");
            // Both entries land in one file whose name holds the caller name given as mCallFrom.
            Assert.AreEqual(1, logs.Length);
            string text = File.ReadAllText(logs[0]);
            StringAssert.Contains(text, "Message: first");
            StringAssert.Contains(text, "Message: second");
            StringAssert.Contains(text, "Stack Trace:");
            Directory.Delete(dir, true);
        }
    }
}
