/*
 * Runs the CalroRel converter in this process on encrypted .ssma screen files under app/web, and
 * checks the .hsma HTML and .msrc task file it writes beside them. Publish encrypts a plain XML
 * test file with the AESEngine key from the CP app setting. Run invokes the program's entry point
 * with name#value arguments and returns whatever it printed, and an empty result means success.
 * Error cases are checked by the printed message and by the output file that must not appear.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioAES;

namespace CalroRel.Tests
{
    [TestClass]
    public class CalroRelTests
    {
        private string app;

        [TestInitialize]
        public void Init()
        {
            app = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(app, "web"));
        }

        [TestCleanup]
        public void Cleanup() => Directory.Delete(app, true);

        /// <summary>
        /// Resolves a test data file by name in the folder the test assembly runs from.
        /// </summary>
        private static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        private void Publish(string screen, string plainFile)
        {
            // The key comes from the CP app setting; the conversion can only read the screen if it
            // decrypts with the same key.
            string cipher = new AESEngine(ConfigurationManager.AppSettings["CP"]).Encrypt(File.ReadAllText(Data(plainFile)));
            File.WriteAllText(Path.Combine(app, "web", screen + ".ssma"), cipher);
        }

        private static string Run(params string[] args)
        {
            TextWriter stdout = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is redirected for the run and restored in finally, so an exception
            // from the program does not leave later tests writing into this StringWriter.
            Console.SetOut(output);
            try
            {
                typeof(global::CalroRel.CalroRel).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(stdout);
            }
            return output.ToString();
        }

        [TestMethod]
        public void ConvertsAPublishedScreenToHtmlAndTaskFile()
        {
            Publish("pump", "pump.screen.xml");
            // The widget description file for the screen is placed as web/pump.xml, next to the
            // encrypted screen.
            File.Copy(Data("pump.widgets.xml"), Path.Combine(app, "web", "pump.xml"));

            Assert.AreEqual("", Run("app-path#" + app, "screen-name#pump", "obfuscate#true"));

            XmlDocument html = new XmlDocument();
            html.Load(Path.Combine(app, "web", "pump.hsma"));
            XmlElement screen = html.DocumentElement;
            Assert.AreEqual("Dialog Screen", screen.GetAttribute("data-dojo-type"));
            StringAssert.Contains(screen.GetAttribute("_attr"), "'security':2");
            XmlNodeList widgets = screen.SelectNodes("div");
            // Six top-level divs in screen order; the custom widgets at indexes 1, 4 and 5 keep
            // their settings in _cw_attr.
            CollectionAssert.AreEqual(new[] { "Rectangle", "Custom Widget", "Text", "Button", "Custom Widget", "Custom Widget" },
                new[] { 0, 1, 2, 3, 4, 5 }.Select(i => ((XmlElement)widgets[i]).GetAttribute("data-dojo-type")).ToArray());
            Assert.AreEqual("'Gauge'", ((XmlElement)widgets[1]).GetAttribute("name"));
            // Attribute values are single-quoted script literals, so an apostrophe in the caption
            // is escaped with a backslash.
            Assert.AreEqual("'It\\'s the pump'", ((XmlElement)widgets[2]).GetAttribute("caption"));
            StringAssert.Contains(((XmlElement)widgets[3]).GetAttribute("_animations"), "'idOnDown':'7'");
            StringAssert.Contains(((XmlElement)widgets[4]).GetAttribute("_cw_attr"), "'PointTagField0001':");
            StringAssert.Contains(((XmlElement)widgets[5]).GetAttribute("_cw_attr"), "'DBTableName0000':");

            XmlDocument task = new XmlDocument();
            task.Load(Path.Combine(app, "web", "pump.msrc"));
            XmlElement root = task.DocumentElement;
            Assert.AreEqual("true", root.GetAttribute("Obfuscate"));
            Assert.AreEqual("Dim x", root["Script"].InnerText);
            // The command is looked up by the Id that the button's idOnDown animation refers to,
            // here 7, so the two output files must agree on it.
            Assert.AreEqual("PumpOn = 1", root.SelectSingleNode("Command[@Id='7']").InnerText);
            Assert.AreEqual("PumpOn=$Toggle(PumpOn)", root.SelectSingleNode("Command[@Context='Object: 1 Click']").InnerText);
            XmlElement level = (XmlElement)root.SelectSingleNode("Expression[@Id='1']");
            Assert.AreEqual("Level", level.InnerText);
            Assert.AreEqual("0", level.GetAttribute("Min"));
            Assert.AreEqual("100", level.GetAttribute("Max"));
            Assert.IsNull(root.SelectSingleNode("Expression[@Id='2']"));
            // The type 2 data source lists its columns, and the type 1 source carries its table
            // name in Config as well as its columns.
            Assert.AreEqual("Level|Flow", string.Join("|", root.SelectNodes("DataSource[@Type='2']/Column").Cast<XmlNode>().Select(n => n.InnerText)));
            XmlElement grid = (XmlElement)root.SelectSingleNode("DataSource[@Type='1']");
            Assert.AreEqual("PumpLog", grid.GetAttribute("Config"));
            Assert.AreEqual("EventTime|Value", string.Join("|", grid.SelectNodes("Column").Cast<XmlNode>().Select(n => n.InnerText)));
            Assert.AreEqual("1", root.SelectSingleNode("LogicOnOpen/Line[@Tag='Opened']").InnerText);
            Assert.AreEqual("Tick", ((XmlElement)root.SelectSingleNode("LogicOnWhile")).GetAttribute("Trigger"));
        }

        [TestMethod]
        public void ACustomWidgetFileAlsoHoldingOtherObjectsIsMerged()
        {
            Publish("pump", "pump.screen.xml");
            File.Copy(Data("mixed.widgets.xml"), Path.Combine(app, "web", "pump.xml"));

            Assert.AreEqual("", Run("app-path#" + app, "screen-name#pump"));

            XmlDocument html = new XmlDocument();
            html.Load(Path.Combine(app, "web", "pump.hsma"));
            XmlNodeList widgets = html.DocumentElement.SelectNodes("div");
            // With the mixed file, index 1 now holds a text caption and the gauge moves to index
            // 2, so the file's other objects are merged rather than dropped.
            Assert.AreEqual("'Gauge label'", ((XmlElement)widgets[1]).GetAttribute("caption"));
            Assert.AreEqual("'Gauge'", ((XmlElement)widgets[2]).GetAttribute("name"));
        }

        [TestMethod]
        public void ATrendAfterACommentKeepsItsLabelAndDurationUnderADecimalComma()
        {
            Publish("trend", "trend.screen.xml");
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, yet the task file must still hold 1.5, so number
            // formatting cannot follow the thread's culture; the old culture is restored in
            // finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.AreEqual("", Run("app-path#" + app, "screen-name#trend"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            XmlDocument task = new XmlDocument();
            task.Load(Path.Combine(app, "web", "trend.msrc"));
            XmlElement root = task.DocumentElement;
            // The string expression after a comment is kept whole, ampersand included.
            Assert.IsNotNull(root.SelectSingleNode("StringExpression[. = 'Level & Flow']"));
            Assert.IsNotNull(root.SelectSingleNode("Expression[. = '1.5']"));
        }

        [TestMethod]
        public void HelpAndMissingArgumentsShowTheOptions()
        {
            // help prints the option list; an app-path on its own is refused for its argument
            // count.
            StringAssert.StartsWith(Run("help"), "The options available for the executable are:");
            StringAssert.StartsWith(Run("app-path#" + app), "Error: Invalid number of parameters.");
        }

        [TestMethod]
        public void AScreenThatIsNotPublishedIsReported()
        {
            // Without an .ssma for the screen, an error is printed and no .hsma is created.
            StringAssert.StartsWith(Run("app-path#" + app, "screen-name#pump"), "Error: Screen not found,");
            Assert.IsFalse(File.Exists(Path.Combine(app, "web", "pump.hsma")));
        }

        [TestMethod]
        public void AScreenOutsideTheSchemaIsRefused()
        {
            Publish("bad", "bad.screen.xml");
            string output = Run("app-path#" + app, "screen-name#bad");
            StringAssert.StartsWith(output, "Error: ");
            // The schema error names the offending Colour item, and no task file is written.
            StringAssert.Contains(output, "Colour");
            Assert.IsFalse(File.Exists(Path.Combine(app, "web", "bad.msrc")));
        }
    }
}
