/*
 * Tests the ScreenExporter program by calling its entry point in-process with "key#value"
 * arguments against a copy of sample display files. Each export writes a .hsma page of widget
 * elements and a .msrc task file of locator expressions into the app's web folder. The tests read
 * both back as XML and check element order, attributes, group nesting, warnings traced for unknown
 * elements, and the exit code. The program reports failure through Environment.ExitCode, which
 * Init and Cleanup reset.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ScreenExporter.Tests
{
    [TestClass]
    public class ScreenExporterTests
    {
        /// <summary>
        /// Per-test application folder; its web folder receives the exported files.
        /// </summary>
        private string app;

        [TestInitialize]
        public void Init()
        {
            app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string displays = Path.Combine(app, "web", "DisplayFiles");
            Directory.CreateDirectory(displays);
            // Copies the sample display files from the test output folder into the fresh app.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app", "web", "DisplayFiles")))
                File.Copy(file, Path.Combine(displays, Path.GetFileName(file)));
            // ExitCode is process-wide and is set by the exporter, so it is cleared before each
            // test and again afterwards, keeping a -1 from becoming the test run's own exit code.
            Environment.ExitCode = 0;
        }

        [TestCleanup]
        public void Cleanup()
        {
            Environment.ExitCode = 0;
            Directory.Delete(app, true);
        }

        /// <summary>
        /// Runs the exporter's Main in this process; an exception it throws reaches the test
        /// wrapped in a TargetInvocationException.
        /// </summary>
        private static void Run(params string[] args) =>
            Assembly.Load("ScreenExporter").EntryPoint.Invoke(null, new object[] { args });

        private string Web(string file) => Path.Combine(app, "web", file);

        /// <summary>
        /// The page's top-level elements, one for each exported widget.
        /// </summary>
        private XElement[] Widgets(string page) => XElement.Load(Web(page)).Elements().ToArray();

        /// <summary>
        /// The values of the task file's Expression elements, in document order.
        /// </summary>
        private string[] Locators(string task) => XElement.Load(Web(task)).Elements("Expression").Select(e => e.Value).ToArray();

        [TestMethod]
        public void ScreenExportWritesEachElementWithItsGeometryLookAndAnimationLocators()
        {
            // The name may carry the .sca extension; output files drop it, as in Boiler.hsma.
            Run("app-path#" + app, "screen-name#Boiler.sca");

            Assert.AreEqual(0, Environment.ExitCode);
            XElement[] widgets = Widgets("Boiler.hsma");
            // Attribute values are written as single-quoted literals or objects, not as plain
            // text.
            CollectionAssert.AreEqual(new[] { "Rectangle", "Text", "Text", "Button" }, widgets.Select(w => (string)w.Attribute("data-dojo-type")).ToArray());
            XElement tank = widgets[0];
            Assert.AreEqual("'Tank'", (string)tank.Attribute("name"));
            Assert.AreEqual("{'left':'10','top':'10','right':'110','bottom':'60'}", (string)tank.Attribute("position"));
            Assert.AreEqual("{'style':'Solid','color':'#0080FF'}", (string)tank.Attribute("background"));
            Assert.AreEqual("{'color':'#000000','width':'2'}", (string)tank.Attribute("pen"));
            Assert.AreEqual("{'point':{'x':'s:[0],i:[4,0]','y':'s:[0],i:[4,1]'}}", (string)tank.Attribute("_animations"));
            Assert.AreEqual("{'name':'Arial','sizeInPoints':'10','fontColor':'#202020'}", (string)widgets[1].Attribute("font"));
            Assert.AreEqual("{'valueDisplay':{'expression':'s:[1],i:[4,2]','format':'0.0','dataType':'DOUBLE'}}", (string)widgets[1].Attribute("_animations"));
            // An apostrophe inside a value is escaped with a backslash.
            Assert.AreEqual("'It\\'s set'", (string)widgets[2].Attribute("caption"));
            Assert.AreEqual("{'userInput':{'expression':'s:[2],i:[4,3]','dataType':'DOUBLE'}}", (string)widgets[2].Attribute("_animations"));
            Assert.AreEqual("'0,1,-1,0,185,-135'", (string)widgets[3].Attribute("matrix"), "turned by 90 degrees about its centre");
            Assert.AreEqual("'3'", (string)widgets[3].Attribute("elementStyle"));
            Assert.AreEqual("{'pushButton':{'expression':'s:[3],i:[4,4]','action':'Set','idOnUp':'s:[3],i:[3,10,3]'}}", (string)widgets[3].Attribute("_animations"));
            // The task file lists the five value locators in page order; the idOnUp expression is
            // not among them.
            CollectionAssert.AreEqual(new[] { "s:[0],i:[4,0]", "s:[0],i:[4,1]", "s:[1],i:[4,2]", "s:[2],i:[4,3]", "s:[3],i:[4,4]" }, Locators("Boiler.msrc"));
            // No intermediate Boiler.xml is left in the web folder.
            Assert.IsFalse(File.Exists(Web("Boiler.xml")));
        }

        [TestMethod]
        public void SymbolExportNestsGroupAndSymbolElementsAndLeavesOutAnUnknownOne()
        {
            var listener = new TraceRecorder();
            // Trace.Listeners is global, so the recorder is removed in finally even if the export
            // throws.
            Trace.Listeners.Add(listener);
            try
            {
                Run("app-path#" + app, "symbol-name#Pump.AADISP");
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.AreEqual(0, Environment.ExitCode);
            XElement[] widgets = Widgets("Pump.hsma");
            CollectionAssert.AreEqual(new[] { "'Body'", "'Valve1'" }, widgets.Select(w => (string)w.Attribute("name")).ToArray());
            // Children of a group are named with the group's name as a prefix.
            CollectionAssert.AreEqual(new[] { "'Body.Led'", "'Body.Blade'" }, widgets[0].Elements().Select(w => (string)w.Attribute("name")).ToArray());
            Assert.AreEqual("[{'x':'0','y':'0'},{'x':'10','y':'5'},{'x':'0','y':'10'}]", (string)widgets[0].Elements().Last().Attribute("points"));
            XElement handle = widgets[1].Elements().Single();
            Assert.AreEqual("Arc", (string)handle.Attribute("data-dojo-type"));
            Assert.AreEqual("'90'", (string)handle.Attribute("sweepAngle"));
            CollectionAssert.AreEqual(new[] { "s:[0,0],i:[4,0]", "s:[1,0],i:[4,0]" }, Locators("Pump.msrc"));
            // The failure message dumps every recorded line to show what was traced instead.
            Assert.IsTrue(listener.Lines.Contains("Warning: Unknown graphic element Gauge Dial is left out."), string.Join("\n", listener.Lines));
        }

        [TestMethod]
        public void SimpleTextTrendPenAndCustomAnimationAreExported()
        {
            // The screen name is also accepted without an extension.
            Run("app-path#" + app, "screen-name#Trends");

            Assert.AreEqual(0, Environment.ExitCode);
            XElement[] widgets = Widgets("Trends.hsma");
            Assert.AreEqual("'Tank trend'", (string)widgets[0].Attribute("caption"));
            XElement pen = widgets[1].Elements().Single();
            Assert.AreEqual("'Chart.Pen'", (string)pen.Attribute("name"), "a group's trend pen is its element");
            Assert.AreEqual("{'trendPen':{'expression':'s:[1,0],i:[4,0]'}}", (string)pen.Attribute("_animations"));
            Assert.AreEqual("{'custom':{'expression':'s:[2],i:[4,1]'}}", (string)widgets[2].Attribute("_animations"));
        }

        [TestMethod]
        public void ScreenWithoutDisplayFileExitsWithMinusOne()
        {
            // Main.sca has no display file in the copied folder, so the export fails and writes no
            // page.
            Run("app-path#" + app, "screen-name#Main.sca");

            Assert.AreEqual(-1, Environment.ExitCode);
            Assert.IsFalse(File.Exists(Web("Main.hsma")));
        }

        /// <summary>
        /// Records whole trace lines; text written with Write alone is dropped.
        /// </summary>
        private sealed class TraceRecorder : TraceListener
        {
            /// <summary>
            /// A concurrent queue takes writes from any thread while the test reads it.
            /// </summary>
            public ConcurrentQueue<string> Lines { get; } = new ConcurrentQueue<string>();

            /// <summary>
            /// Overridden only because it is abstract; partial writes are not recorded.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message) => Lines.Enqueue(message);
        }
    }
}
