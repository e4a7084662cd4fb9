/*
 * Tests the exporter library's helpers one by one. These cover the exporter factory's choice by
 * name prefix, ElementLocator paths and markers with their static list of recorded expressions,
 * and Utility's string rewriting, MD5 hashing, XML loading and JSON round trip. Further tests
 * cover which loaded model elements need converting and the ConverterOutput results. The
 * DisplayFile class serves display files from the test's base directory to the model's loader.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Linq;
using ElleLix.Visualization.Graphics.MAExporter;
using ElleLix.Visualization.Graphics.Model;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.Graphics.MAExporter.Tests
{
    [TestClass]
    public class MAExporterTests
    {
        /// <summary>
        /// The DataContract and DataMember attributes let Utility's JSON serializer write and read
        /// Tag's two properties.
        /// </summary>
        [DataContract]
        public class Tag
        {
            [DataMember] public string Name { get; set; }
            [DataMember] public double Value { get; set; }
        }

        [TestMethod]
        public void FactoryPicksTheExporterByNamePrefixAndKeepsIt()
        {
            ExporterFactory factory = ExporterFactory.Instance;

            // "Layout::" and "screen!" both give a LayoutExporter, and the factory returns the
            // same instance for both.
            IExporter layout = factory.Create("Layout::Main");
            Assert.IsInstanceOfType(layout, typeof(LayoutExporter));
            Assert.AreSame(layout, factory.Create("screen!Overview"));
            // "window!" and "MultiWindow::" both give the multi-window exporter, and "hmi!" gives
            // the edge screen exporter.
            Assert.IsInstanceOfType(factory.Create("window!Main"), typeof(MultipleWindowExporter));
            Assert.IsInstanceOfType(factory.Create("MultiWindow::Pair"), typeof(MultipleWindowExporter));
            Assert.IsInstanceOfType(factory.Create("hmi!Pump"), typeof(EdgeScreenExporter));
            // "Symbol!" is no prefix the factory knows: any such name is a symbol.
            Assert.IsInstanceOfType(factory.Create("Symbol!Pump"), typeof(SymbolExporter));
            Assert.IsInstanceOfType(factory.Create("Pump"), typeof(SymbolExporter));
            // Instance returns the same factory each time.
            Assert.AreSame(ExporterFactory.Instance, factory);
        }

        [TestMethod]
        public void LocatorBuildsPathsAndMarkersAndRecordsOnlyExpressions()
        {
            // The recorded expressions are static and shared by all locators, so the list is
            // cleared before and after the test.
            ElementLocator.ClearSubscribedExpressions();
            var root = new ElementLocator(2);
            var child = new ElementLocator(root, 5);

            // A locator's path is its parent's path plus its own index, so the child under 2
            // prints "2,5".
            Assert.AreEqual("2", root.ToString());
            Assert.AreEqual("2,5", child.ToString());
            // Each marker is the path in s:[...] followed by i:[...] with a leading number per
            // marker kind: 4 for expressions, 3 for animations and 13 for custom properties.
            Assert.AreEqual("s:[2,5],i:[4,3]", child.MarkExpression(3));
            Assert.AreEqual("s:[2,5],i:[3,Visible]", child.MarkAnimation("Visible"));
            Assert.AreEqual("s:[2,5],i:[13,7]", child.MarkCustomProperty(7));
            Assert.AreEqual("c=<{5}>", child.MakeConstantValue("{5}"));
            // A locator whose parent is null is a root, so this marker records "s:[1,0],i:[4,0]".
            new ElementLocator(new ElementLocator(null, 1), 0).MarkExpression(0);

            // Only MarkExpression calls were recorded, in call order, and the animation, custom
            // property and constant markers were not.
            var handedOut = ElementLocator.GetSubscribedExpressions();
            CollectionAssert.AreEqual(new[] { "s:[2,5],i:[4,3]", "s:[1,0],i:[4,0]" }, (System.Collections.ICollection)handedOut);
            // The collection handed out keeps its two entries after the clear, so clearing does
            // not empty a list already returned.
            ElementLocator.ClearSubscribedExpressions();
            Assert.AreEqual(2, handedOut.Count);
            Assert.AreEqual(0, ElementLocator.GetSubscribedExpressions().Count);
        }

        [TestMethod]
        public void ExpressionsAndScriptsAreRewritten()
        {
            // In expressions "InTouch:" becomes "Empty" and "==" becomes "=".
            Assert.AreEqual("EmptyTank.Level = 5", Utility.ParseExpression("InTouch:Tank.Level == 5"));
            // "endif;" goes before the bare semicolons are replaced.
            Assert.AreEqual("IF $Level = 5 THEN $Run = 1Empty End If", Utility.ParseScript("IF InTouch:Level == 5 THEN InTouch:Run = 1; endif;"));
            // A null script gives "Empty", while a null expression throws NullReferenceException.
            Assert.AreEqual("Empty", Utility.ParseScript(null));
            Assert.ThrowsException<NullReferenceException>(() => Utility.ParseExpression(null));
        }

        [TestMethod]
        public void NumberFormatsGetZeroDecimals()
        {
            // "##" after the decimal point becomes "00" and "Empty" becomes a space. "0.0" gains a
            // trailing "#", a format without a point is unchanged, and null gives an empty string.
            Assert.AreEqual("#.00 ###", Utility.TransformStringFormat("#.##Empty###"));
            Assert.AreEqual("###", Utility.TransformStringFormat("###"));
            Assert.AreEqual("0.0#", Utility.TransformStringFormat("0.0"));
            Assert.AreEqual(string.Empty, Utility.TransformStringFormat(null));
        }

        [TestMethod]
        public void Md5IsUpperCaseHex()
        {
            // The hash is upper-case hex without separators, and null input throws
            // EncryptFailsException.
            Assert.AreEqual("900150983CD24FB0D6963F7D28E17F72", Utility.MD5Encryption(Encoding.ASCII.GetBytes("abc")));
            Assert.ThrowsException<ElleLix.Visualization.Graphics.MAExporter.Exceptions.EncryptFailsException>(() => Utility.MD5Encryption(null));
        }

        [TestMethod]
        public void LoadXmlReadsAFileAndGivesNullForNone()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // A missing file gives null rather than an exception.
            var document = Utility.LoadXML(Path.Combine(dir, "display.xml"));

            Assert.AreEqual("Pump", document.DocumentElement.GetAttribute("Name"));
            Assert.AreEqual("InTouch:PumpColor", document.SelectSingleNode("/Display/Rectangle/@Fill").Value);
            Assert.IsNull(Utility.LoadXML(Path.Combine(dir, "missing.xml")));
        }

        [TestMethod]
        public void JsonRoundTrip()
        {
            string json = Utility.ObjectToJson(new Tag { Name = "Level", Value = 4.5 });

            Tag back = Utility.JsonToObject<Tag>(json);
            Assert.AreEqual("Level", back.Name);
            Assert.AreEqual(4.5, back.Value);
        }

        [TestMethod]
        public void ElementsNeedConvertingWhenDynamicOrOfAnAlwaysConvertedType()
        {
            var display = new DisplayContainer(null);
            // The model loads display.xml through DisplayFile, which reads it from the test's base
            // directory.
            display.Load(new DisplayFile(), "display.xml");
            Func<string, GraphicElement> element = name => display.ElementsManager.Items.Single(e => e.Name == name);

            Assert.IsFalse(element("Body").RequireConvertCheckType());
            Assert.IsTrue(element("Frame").RequireConvertCheckType(), "an element style");
            CollectionAssert.AreEqual(new[] { "Lamp.Width" }, element("Lamp").GetAllSubscribedProperties());
            Assert.IsTrue(element("Lamp").RequireConvertCheckType(), "a property another element's animation reads");
            Assert.IsTrue(element("Gauge").HasAnimations);
            Assert.IsTrue(element("Gauge").RequireConvertCheckType(), "an animation");
            Assert.IsTrue(element("Start").RequireConvertCheckType(), "a button is always converted");
            Assert.IsTrue(element("Day").IsCommonControl);
            Assert.IsTrue(element("Day").RequireConvertCheckType(), "a common control is always converted");
            Assert.IsTrue(element("Panel").IsContainerElement());
            Assert.IsFalse(element("Body").IsContainerElement());
            // Utility keeps as many compatibility entries as converters.
            Assert.AreEqual(Utility.Converters.Count, Utility.Compatibilities.Count);
        }

        /// <summary>
        /// Gives the model the test's display files.
        /// </summary>
        private class DisplayFile : ElleLix.Visualization.Graphics.Common.IGraphicCacheManager
        {
            /// <summary>
            /// Loads the named file from the application's base directory as an XElement.
            /// </summary>
            public XElement GetGraphic(string fileName)
            {
                return XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
            }
        }

        [TestMethod]
        public void ConverterOutputCarriesContentOnlyOnSuccess()
        {
            ConverterOutput ok = ConverterOutput.Success("<x/>", "m", "h");
            ConverterOutput failed = ConverterOutput.Failed("no display");

            Assert.AreEqual(ConvertState.Succeed, ok.State);
            Assert.AreEqual("<x/>", ok.XmlContent);
            Assert.AreEqual(ConvertState.Failed, failed.State);
            Assert.AreEqual("no display", failed.Message);
            // A failed output carries its message but no HSMA content.
            Assert.IsNull(failed.HsmaContent);
            // ConvertResult.Success gives a new object on each access.
            Assert.AreNotSame(ConvertResult.Success, ConvertResult.Success);
        }
    }
}
