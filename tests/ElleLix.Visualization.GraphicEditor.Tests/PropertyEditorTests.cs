/*
 * Tests the editor's property type converters by reaching them the way a property grid does. Each
 * property of the nested Element class names its converter through TypeConverter. FromText and
 * ToText look up that property's descriptor and call its converter with a GridRow context carrying
 * the descriptor. Refused returns the message of the exception raised for rejected text. One test
 * covers parsing and formatting; the other covers the error messages, which give the reason, the
 * property name and the rejected text on separate lines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ElleLix.Visualization.GraphicEditor.PropertyEditors;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class PropertyEditorTests
    {
        // An element as the editor's property grid shows it: each property names its converter.
        private class Element
        {
            [TypeConverter(typeof(aaInt32TypeConverter))] public int Radius { get; set; }
            [TypeConverter(typeof(aaLeftTypeConverter))] public int Left { get; set; }
            [TypeConverter(typeof(aaTopTypeConverter))] public int Top { get; set; }
            [TypeConverter(typeof(aaWidthTypeConverter))] public int Width { get; set; }
            [TypeConverter(typeof(aaHeightTypeConverter))] public int Height { get; set; }
            [TypeConverter(typeof(aaLineWeightTypeConverter))] public int LineWeight { get; set; }
            [TypeConverter(typeof(aaTransparencyTypeConverter))] public int Transparency { get; set; }
            [TypeConverter(typeof(aaFloatTypeConverter))] public float Angle { get; set; }
            [TypeConverter(typeof(aaPointTypeConverter))] public PointF Location { get; set; }
        }

        // The grid's side: the row being edited hands the converter its property.
        private class GridRow : ITypeDescriptorContext
        {
            /// <summary>
            /// Only the descriptor is filled in; Container, Instance and every service are null.
            /// The property name a converter puts in its message ("Property: Left") is therefore
            /// available to it only through PropertyDescriptor.
            /// </summary>
            public GridRow(PropertyDescriptor property) { PropertyDescriptor = property; }
            public PropertyDescriptor PropertyDescriptor { get; }
            public IContainer Container => null;
            public object Instance => null;
            public object GetService(Type serviceType) => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
        }

        /// <summary>
        /// An unknown property name gives a null descriptor, so this fails with a
        /// NullReferenceException rather than a converter error.
        /// </summary>
        private static object FromText(string property, string text)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(typeof(Element))[property];
            return descriptor.Converter.ConvertFromString(new GridRow(descriptor), text);
        }

        private static string ToText(string property, object value)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(typeof(Element))[property];
            return descriptor.Converter.ConvertToString(new GridRow(descriptor), value);
        }

        /// <summary>
        /// MSTest's ThrowsException&lt;Exception&gt; passes only when the thrown type is exactly
        /// Exception, not a subclass. The converters must therefore raise a plain Exception for
        /// these texts; the Location case below, which throws ArgumentException, is checked with
        /// its own call instead.
        /// </summary>
        private static string Refused(string property, string text)
        {
            return Assert.ThrowsException<Exception>(() => FromText(property, text)).Message;
        }

        [TestMethod]
        public void ConvertersTakeTextAndGiveItBack()
        {
            // Spaces around the number are accepted: " 120 " gives 120.
            Assert.AreEqual(120, FromText("Left", " 120 "));
            Assert.AreEqual(-5, FromText("Top", "-5"));
            Assert.AreEqual(3000, FromText("Width", "3000"));
            Assert.AreEqual(7, FromText("Transparency", "7"));
            // The text is built with the current culture's ToString, so the check holds where the
            // decimal separator is a comma.
            Assert.AreEqual(1.5f, FromText("Angle", (1.5f).ToString()));
            Assert.AreEqual(new PointF(10, -20), FromText("Location", "10, -20"));

            Assert.AreEqual("42", ToText("Height", 42));
            // Whole-number output rounds halves away from zero: 2.5 gives "3", and the point (2.5,
            // -3.5) gives "3, -4". Math.Round's default rounding to even would give 2 for the
            // first.
            Assert.AreEqual("3", ToText("Radius", 2.5f));
            Assert.AreEqual("3, -4", ToText("Location", new PointF(2.5f, -3.5f)));
        }

        [TestMethod]
        public void ConvertersRefuseBadTextWithTheirMessage()
        {
            string nl = Environment.NewLine;
            // The message layout is the reason, then "Property: " with the name, then "Value: "
            // with the text exactly as entered, joined with Environment.NewLine.
            Assert.AreEqual("The value is not a valid whole number." + nl + "Property: Left" + nl + "Value: 12.5", Refused("Left", "12.5"));
            // 99999999999 is beyond Int32.MaxValue (2147483647). Radius reports a generic
            // out-of-range message, while Left below reports its own axis and the -2000 to 2000
            // bounds, so each converter picks its own range wording.
            Assert.AreEqual("The value is out of range." + nl + "Property: Radius" + nl + "Value: 99999999999", Refused("Radius", "99999999999"));
            Assert.AreEqual("X must be between -2000 and 2000." + nl + "Property: Left" + nl + "Value: 99999999999", Refused("Left", "99999999999"));
            StringAssert.StartsWith(Refused("Top", "-99999999999"), "Y must be between -2000 and 2000.");
            StringAssert.StartsWith(Refused("Width", "99999999999"), "Width must be between -2000 and 2000.");
            StringAssert.StartsWith(Refused("Transparency", "99999999999"), "Transparency must be between 0 and 100.");
            StringAssert.StartsWith(Refused("LineWeight", "abc"), "The value is not a valid whole number.");
            StringAssert.StartsWith(Refused("Angle", "abc"), "The value is not a valid number.");

            // A point needs exactly one comma; a bad coordinate is named by its axis.
            Assert.AreEqual("'5' is not a point: enter it as x, y.",
                Assert.ThrowsException<ArgumentException>(() => FromText("Location", "5")).Message);
            // In "x, y" text the part after the comma is checked as Y, so the Y bounds message
            // appears.
            StringAssert.StartsWith(Refused("Location", "1, 99999999999"), "Y must be between -2000 and 2000.");
            // The rejected coordinate is reported untrimmed: for "1, y" the text after the comma
            // is " y", which makes the message end in two spaces before the y.
            StringAssert.EndsWith(Refused("Location", "1, y"), "Value:  y");
        }
    }
}
