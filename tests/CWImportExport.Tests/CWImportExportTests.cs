/*
 * Runs the CWImportExport program in this process by invoking its entry point with e, which
 * exports a widget folder to cwpackage.cwp, or i, which imports a package into a target folder.
 * The tests then check the files it leaves and the UTF-16 CustomWidgets.cwf widget list. Each test
 * builds a temp tree holding one widget, clock, plus empty out and target folders.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CWImportExport.Tests
{
    [TestClass]
    public class CWImportExportTests
    {
        private string root;

        [TestInitialize]
        public void Init()
        {
            root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "widget", "clock"));
            File.WriteAllText(Path.Combine(root, "widget", "clock", "clock.v2.wjson"), "{}");
            File.WriteAllText(Path.Combine(root, "widget", "clock", "index.html"), "<html/>");
            Directory.CreateDirectory(Path.Combine(root, "out"));
            Directory.CreateDirectory(Path.Combine(root, "target"));
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(root, true);

        /// <summary>
        /// Invokes the program's Main through reflection, so the arguments go in as one string
        /// array and any exception it throws comes back wrapped in a TargetInvocationException.
        /// </summary>
        private static void Run(params string[] args) =>
            typeof(global::CWImportExport.CWImportExport).Assembly.EntryPoint.Invoke(null, new object[] { args });

        private string WidgetList(string json)
        {
            string path = Path.Combine(root, "target", "CustomWidgets.cwf");
            // The widget list is written as UTF-16, and the tests read it back the same way to
            // compare the exact text.
            File.WriteAllText(path, json, Encoding.Unicode);
            return path;
        }

        [TestMethod]
        public void ExportThenImportRegistersTheWidget()
        {
            Run("e", Path.Combine(root, "widget"), Path.Combine(root, "out"));
            string package = Path.Combine(root, "out", "cwpackage.cwp");
            Assert.IsTrue(File.Exists(package));

            string list = WidgetList("{\"version\":\"1.0\",\"widgets\":{\"gauge\":{}}}");
            Run("i", package, Path.Combine(root, "target"));
            Assert.AreEqual("<html/>", File.ReadAllText(Path.Combine(root, "target", "clock", "index.html")));
            // The imported widget is appended after gauge in the widgets object, with an empty
            // object as its value.
            Assert.AreEqual("{\"version\":\"1.0\",\"widgets\":{\"gauge\":{},\"clock\":{}}}", File.ReadAllText(list, Encoding.Unicode));
        }

        [TestMethod]
        public void ImportSkipsEntriesOutsideTheTarget()
        {
            string package = Path.Combine(root, "evil.cwp");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                // An entry named ../escaped.txt would land in root, beside target, if it were
                // extracted by its name.
                using (var w = new StreamWriter(zip.CreateEntry("../escaped.txt").Open())) w.Write("x");
                using (var w = new StreamWriter(zip.CreateEntry("pump/pump.wjson").Open())) w.Write("{}");
            }
            string list = WidgetList("{\"version\":\"1.0\",\"widgets\":{}}");
            Run("i", package, Path.Combine(root, "target"));
            Assert.IsFalse(File.Exists(Path.Combine(root, "escaped.txt")));
            // The entry inside the target is still extracted and registered, so one refused entry
            // does not stop the import.
            Assert.IsTrue(File.Exists(Path.Combine(root, "target", "pump", "pump.wjson")));
            StringAssert.Contains(File.ReadAllText(list, Encoding.Unicode), "\"pump\":{}");
        }

        [TestMethod]
        public void ImportWithoutAWidgetListOrWithTheWidgetListedChangesNothing()
        {
            Run("e", Path.Combine(root, "widget"), Path.Combine(root, "out"));
            string package = Path.Combine(root, "out", "cwpackage.cwp");
            Run("i", package, Path.Combine(root, "target"));
            // With no CustomWidgets.cwf in the target, nothing is extracted.
            Assert.IsFalse(Directory.Exists(Path.Combine(root, "target", "clock")));

            string json = "{\"version\":\"1.0\",\"widgets\":{\"clock\":{}}}";
            string list = WidgetList(json);
            Run("i", package, Path.Combine(root, "target"));
            // When clock is already listed, the list text stays the same, so no duplicate key is
            // added.
            Assert.AreEqual(json, File.ReadAllText(list, Encoding.Unicode));
        }
    }
}
