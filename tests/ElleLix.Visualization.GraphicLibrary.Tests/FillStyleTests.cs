/*
 * Checks that solid, gradient and hatch fills survive a save to XML and a load into a second
 * rectangle, and that the loaded element's FillBrush is the matching GDI+ brush type with the
 * expected colors. LoadedCopy performs that round trip for each fill. The second test checks three
 * things. A fill style does not share its gradient with the caller. A color changed through the
 * fill style gives the element a new brush. ConvertToSolidColor keeps the first color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// Fills as the fill-style dialog sets them on an element: saved with the element's fill
    /// style, loaded into another element, and painted by the brush the element makes.
    /// </summary>
    [TestClass]
    public class FillStyleTests
    {
        /// <summary>
        /// Saves the source element's fill style into a FillStyle node and loads that node into a
        /// new rectangle of the same size, so every assertion reads only what passed through the
        /// XML.
        /// </summary>
        private static aaRectangle LoadedCopy(aaFillStyle fillStyle)
        {
            var element = new aaRectangle(0, 0, 100, 40);
            element.FillStyleData.FillStyle = fillStyle;

            var doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement("FillStyle"));
            element.FillStyleData.FillStyle.Save(doc, node, aaXMLFormat.NonLocalizable);

            var copy = new aaRectangle(0, 0, 100, 40);
            copy.FillStyleData.FillStyle.Load(node, aaGraphicElement.CurrentGraphicVersion);
            return copy;
        }

        [TestMethod]
        public void SolidGradientAndPatternFillsAreSavedLoadedAndPainted()
        {
            // 50 percent transparency gives the brush an alpha of 127, half of 255 (127.5) taken
            // down to a whole number.
            aaRectangle solid = LoadedCopy(new aaFillStyle(new aaColor(Color.Red), 50));
            Assert.AreEqual(aaFillType.Solid, solid.FillStyleData.FillStyle.FillType);
            Assert.AreEqual(50, solid.FillStyleData.FillStyle.Transparency);
            Assert.AreEqual(Color.FromArgb(127, Color.Red).ToArgb(), ((SolidBrush)solid.FillBrush).Color.ToArgb());

            var gradientFill = new aaGradientFill(aaGradientType.Vertical, new[]
            {
                new aaGradientStop(new aaColor(Color.Blue), 0f),
                new aaGradientStop(new aaColor(Color.White), 0.5f),
                new aaGradientStop(new aaColor(Color.Green), 1f)
            });
            // The Bell shape must survive the round trip along with the gradient type and all
            // three stops.
            gradientFill.GradientShape = aaGradientShape.Bell;
            aaRectangle gradient = LoadedCopy(new aaFillStyle(gradientFill));
            aaGradientFill loaded = gradient.FillStyleData.FillStyle.GradientFill;
            Assert.AreEqual(aaGradientType.Vertical, loaded.GradientType);
            Assert.AreEqual(aaGradientShape.Bell, loaded.GradientShape);
            Assert.AreEqual(3, loaded.GradientStops.Length);
            Assert.AreEqual(0.5f, loaded.GradientStops[1].Position);
            // Color3 reads the third stop's color, green.
            Assert.AreEqual(Color.Green.ToArgb(), gradient.FillStyleData.FillStyle.Color3.ToArgb());
            var linear = (LinearGradientBrush)gradient.FillBrush;
            // The three stops become three interpolation colors in the linear gradient brush
            // rather than a plain two-color blend.
            Assert.AreEqual(3, linear.InterpolationColors.Colors.Length);

            aaRectangle pattern = LoadedCopy(new aaFillStyle(new aaPatternFill(HatchStyle.Cross, new aaColor(Color.Black), new aaColor(Color.Yellow))));
            Assert.AreEqual(HatchStyle.Cross, pattern.FillStyleData.FillStyle.PatternFill.PatternType);
            var hatch = (HatchBrush)pattern.FillBrush;
            // The pattern fill's second color, yellow, becomes the hatch background.
            Assert.AreEqual(Color.Yellow.ToArgb(), hatch.BackgroundColor.ToArgb());
        }

        [TestMethod]
        public void FillStyleKeepsItsFillApartFromTheDialogsAndFlattensToItsFirstColor()
        {
            // The dialog keeps its gradient and goes on changing it after handing it over.
            var gradientFill = new aaGradientFill();
            var fillStyle = new aaFillStyle(gradientFill);
            // Changing the caller's gradient after handing it over leaves the fill style's first
            // color at black, so the fill style works on its own copy of the stops.
            gradientFill.GradientStops[0].Color = new aaColor(Color.Red);
            Assert.AreEqual(Color.Black.ToArgb(), fillStyle.Color1.ToArgb());

            // A color set through the fill style makes the element paint with a new brush.
            var element = new aaRectangle(0, 0, 10, 10);
            element.FillStyleData.FillStyle = fillStyle;
            Brush before = element.FillBrush;
            fillStyle.Color1 = Color.Orange;
            // The element must not keep painting with a cached brush once a color changes through
            // its fill style.
            Assert.AreNotSame(before, element.FillBrush);

            // Flattening the gradient keeps its first color, the orange set just above.
            fillStyle.ConvertToSolidColor();
            Assert.AreEqual(aaFillType.Solid, fillStyle.FillType);
            Assert.AreEqual(Color.Orange.ToArgb(), fillStyle.SolidFill.Color.RGBAColor.ToArgb());
            // A NoFill style has no solid fill to return.
            Assert.IsNull(new aaFillStyle(aaFillType.NoFill).SolidFill);
        }
    }
}
