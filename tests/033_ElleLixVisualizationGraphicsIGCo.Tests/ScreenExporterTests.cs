using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ScreenExporter.Tests
{
    [TestClass]
    public class ScreenExporterTests
    {
        private string app;

        [TestInitialize]
        public void Init()
        {
            app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(app, "web", "DisplayFiles"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app", "web", "DisplayFiles", "Pump.aaDisp"),
                Path.Combine(app, "web", "DisplayFiles", "Pump.aaDisp"));
            Environment.ExitCode = 0;
        }

        [TestCleanup]
        public void Cleanup()
        {
            Environment.ExitCode = 0;
            Directory.Delete(app, true);
        }

        private static void Run(params string[] args) =>
            typeof(ElleLix.Visualization.Graphics.MAExporter.MobileAccessExporter).Assembly.EntryPoint.Invoke(null, new object[] { args });

        [TestMethod]
        public void SymbolExportWritesPageAndTaskAndDropsTheXml()
        {
            Run("app-path#" + app, "symbol-name#Pump.AADISP");

            Assert.AreEqual(0, Environment.ExitCode);
            string web = Path.Combine(app, "web");
            StringAssert.Contains(File.ReadAllText(Path.Combine(web, "Pump.hsma")), "<div data-type=\"Text\" data-name=\"Label\"></div>");
            CollectionAssert.AreEqual(new[] { "InTouch:PumpColor", "InTouch:PumpName" }, File.ReadAllLines(Path.Combine(web, "Pump.msrc")));
            Assert.IsFalse(File.Exists(Path.Combine(web, "Pump.xml")));
        }

        [TestMethod]
        public void ScreenWithoutDisplayFileExitsWithMinusOne()
        {
            Run("app-path#" + app, "screen-name#Main.sca");

            Assert.AreEqual(-1, Environment.ExitCode);
            Assert.IsFalse(File.Exists(Path.Combine(app, "web", "Main.hsma")));
        }
    }
}
