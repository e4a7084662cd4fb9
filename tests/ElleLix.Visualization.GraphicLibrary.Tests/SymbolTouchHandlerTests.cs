/*
 * Checks how a touch handler on a designer panel reacts to where a touch lands. HitTest on an
 * element that has a push-button animation puts the handler in interaction mode. HitTest on empty
 * canvas puts it in system mode, with NeedRButtonUp set. The test then feeds a manipulation
 * through ProcessEvent: a BEGIN event at a screen point, then an event with scale 2. It checks
 * that the panel's ZoomMatrix doubles distances around that point and that InvertPoint maps the
 * zoomed point back.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// Touch on a designer panel: a touch on an element with an interactive animation interacts
    /// with it, a touch on empty canvas starts a manipulation that zooms the graphic around the
    /// touched point.
    /// </summary>
    [TestClass]
    public class SymbolTouchHandlerTests
    {
        [TestMethod]
        public void TouchOnEmptyCanvasZoomsAroundThePointAndOnAButtonInteracts()
        {
            var graphic = new aaGraphicContainer();
            var button = new aaRectangle(0, 0, 50, 50) { Name = "Start" };
            button.Animations.Add(aaAnimationType.PushButton);
            graphic.Add(button);
            // The panel sits in a shown form, so PointToScreen below gives the screen position of
            // a client point on the panel.
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var panel = new DesignerPanel { Bounds = new Rectangle(0, 0, 300, 200), IsPanZoomEnabled = true, DisplayContainer = graphic };
                form.Controls.Add(panel);
                form.Show();
                using (var handler = new SymbolTouchHandler(panel))
                {
                    // The point (10,10) lies inside the 50 by 50 button at the origin, which has a
                    // PushButton animation, so the touch is an interaction.
                    Assert.IsTrue(handler.HitTest(10, 10));
                    Assert.IsFalse(handler.NeedRButtonUp);
                    Assert.AreEqual(InteractionMode.Interaction, handler.m_touchMode);

                    // The point (200,100) hits no element, so the touch goes to the system for pan
                    // and zoom.
                    Assert.IsFalse(handler.HitTest(200, 100));
                    Assert.IsTrue(handler.NeedRButtonUp);
                    Assert.AreEqual(InteractionMode.System, handler.m_touchMode);

                    // The manipulation data carries screen coordinates, so the client point
                    // (100,50) is converted before it is used as the zoom center.
                    Point center = panel.PointToScreen(new Point(100, 50));
                    var output = new InteractionOutput(handler.Context, handler, null);
                    output.Data.Interaction = Win32Touch.INTERACTION.MANIPULATION;
                    output.Data.InteractionFlags = Win32Touch.INTERACTION_FLAGS.BEGIN;
                    output.Data.X = center.X;
                    output.Data.Y = center.Y;
                    handler.ProcessEvent(output);
                    // The same output object is sent again with no flags and a scale delta of 2,
                    // so the second call zooms around the center set by the BEGIN call.
                    output.Data.InteractionFlags = Win32Touch.INTERACTION_FLAGS.NONE;
                    output.Data.Manipulation.Delta.Scale = 2;
                    handler.ProcessEvent(output);

                    // Scaling by 2 around (100,50) maps (110,50) to 100 + 2 × 10 = 120, giving
                    // (120,50), while the center itself stays at (100,50).
                    var points = new[] { new PointF(110, 50), new PointF(100, 50) };
                    panel.ZoomMatrix.TransformPoints(points);
                    Assert.AreEqual(new PointF(120, 50), points[0]);
                    Assert.AreEqual(new PointF(100, 50), points[1]);
                    Assert.AreEqual(new PointF(110, 50), handler.InvertPoint(new PointF(120, 50)));
                }
            }
        }
    }
}
