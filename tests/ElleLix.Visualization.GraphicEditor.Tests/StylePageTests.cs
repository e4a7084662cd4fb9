/*
 * Tests the fill, line, text and horizontal percent-fill animation pages on their own, without the
 * animation dialog. RectangleInEditor builds a rectangle in a container, constructs an editor form
 * around that container, and wraps the rectangle in an EditorHost.Host. EditorHost.Open binds a
 * page to an animation and that host for the length of a using block. Each test sets controls on
 * the page, calls SaveData, and reads the animation or element back. The covered paths are the
 * Boolean and truth-table views of the fill page, the expression of the line and text pages, and
 * the fill direction written by SaveGraphicElementData.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class StylePageTests
    {
        private static EditorHost.Host RectangleInEditor()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(10, 10, 100, 50);
            graphic.Add(rect);
            // The form is built around the graphic but not kept; the returned host refers only to
            // the rectangle.
            new aaGraphicEditorForm(graphic);
            return new EditorHost.Host { GraphicElement = rect };
        }

        [TestMethod]
        public void StylePagesShowTheColorChangeAndWriteBackBooleanAndTruthTableChanges()
        {
            var host = RectangleInEditor();
            var fill = (aaColorChangeAnimation)host.GraphicElement.Animations.Add(aaAnimationType.FillChangeColor);
            fill.AnimationDataType = aaAnimationDataType.Discrete;
            // TrueColorUseDefault starts true, yet the page shows the checkbox unchecked, and
            // checking it saves false, so the checkbox is the inverse of the flag.
            fill.TrueColorUseDefault = true;
            var page = new aaFillStylePage();
            using (EditorHost.Open(page, fill, host))
            {
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaFillStyleBinaryControl));
                Assert.IsFalse(EditorHost.Find<CheckBox>(page, "m_trueColorDefaultCheckBox").Checked);
                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Tank.High";
                EditorHost.Find<CheckBox>(page, "m_trueColorDefaultCheckBox").Checked = true;
                page.SaveData();
                Assert.IsFalse(fill.TrueColorUseDefault);

                // The truth table shows the animation's breakpoint; a row added is a breakpoint more.
                EditorHost.Find<RadioButton>(page, "TruthTable").PerformClick();
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaFillStyleTruthTableControl));
                var table = EditorHost.Find<aaDataGridTableControl>(page, "m_datagridTableControl");
                // The grid's DataSource is read as an IList so its row count can be followed. The
                // add button grows this same list from 1 row to 2.
                var rows = (System.Collections.IList)EditorHost.Descendants(table).OfType<DataGrid>().Single().DataSource;
                Assert.AreEqual(1, rows.Count);
                ((ToolStrip)table.Controls.Find("m_toolStrip", true).Single()).Items["m_addButton"].PerformClick();
                Assert.AreEqual(2, rows.Count);
                page.SaveData();

                Assert.AreEqual(aaAnimationDataType.TruthTable, fill.AnimationDataType);
                // One breakpoint is there from the start and one comes from the added row, so the
                // saved animation switches to TruthTable with 2 breakpoints.
                Assert.AreEqual(2, fill.BreakpointCount);
                // A row of a Boolean table compares with "=".
                Assert.AreEqual(aaBreakpointOperator.Equal, fill.BreakpointOperators[1]);
            }

            foreach (var kind in new[] { aaAnimationType.LineChangeColor, aaAnimationType.TextChangeColor })
            {
                var animation = (aaColorChangeAnimation)host.GraphicElement.Animations.Add(kind);
                animation.AnimationDataType = aaAnimationDataType.Discrete;
                // Both page types are held as aaAnimationPage so a single loop body can open, edit
                // and save either one.
                aaAnimationPage stylePage = kind == aaAnimationType.LineChangeColor ? (aaAnimationPage)new aaLineStylePage() : new aaTextStylePage();
                using (EditorHost.Open(stylePage, animation, host))
                {
                    EditorHost.ExpressionBox(stylePage, "m_expressionEdit").Text = "Pump.Running";
                    stylePage.SaveData();
                    // kind.ToString() is the failure message, naming which animation type failed.
                    Assert.AreEqual("Pump.Running", animation.Expressions[0].ExpressionString, kind.ToString());
                }
            }
        }

        [TestMethod]
        public void PercentFillPageShowsTheFillAndWritesBackTheDirection()
        {
            var host = RectangleInEditor();
            var animation = (aaLinearAnimation)host.GraphicElement.Animations.Add(aaAnimationType.PercentFillHoriz);
            animation.Expression.ExpressionString = "Tank.Level";
            host.GraphicElement.FillStyleData.HorizontalDirection = aaHorizontalDirection.LeftToRight;
            var page = new aaHorizontalPercentFillPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Tank.Level", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                // The element's LeftToRight direction shows as the right button checked, and
                // clicking left saves RightToLeft, so each button names the side the fill moves
                // toward.
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "m_rightRadioButton").Checked);

                EditorHost.Find<RadioButton>(page, "m_leftRadioButton").PerformClick();
                EditorHost.ExpressionBox(page, "m_maxValExpressionEdit").Text = "200";
                page.SaveData();
                // The direction lives in the element's FillStyleData, so it is written by
                // SaveGraphicElementData; SaveData writes the animation, including the maximum
                // expression "200".
                page.SaveGraphicElementData(host.GraphicElement);

                Assert.AreEqual(aaHorizontalDirection.RightToLeft, host.GraphicElement.FillStyleData.HorizontalDirection);
                Assert.IsTrue(animation.Expressions.Any(e => e.ExpressionString == "200"));
            }
        }
    }
}
