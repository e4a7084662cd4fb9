/*
 * Drives the line options dialog of the graphic editor from start to finish. A container holding a
 * line and a rectangle is opened in an editor form, and a click on the design panel aims at the
 * line. A queue of steps run through EditorHost then opens the dialog from the menu, sets the
 * weight, pattern, end cap and end cap size, and confirms with OK. Afterwards the test checks the
 * line's style data and pen, and then checks that a single Undo restores the weight, pattern and
 * cap the line started with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class LineOptionsDialogTests
    {
        [TestMethod]
        public void LineOptionsOfTheEditorAreAppliedToTheSelectedLineAsOneUndoStep()
        {
            var graphic = new aaGraphicContainer();
            var line = new aaLine(new PointF(20, 20), new PointF(200, 120)) { Name = "Pipe1" };
            graphic.Add(line);
            graphic.Add(new aaRectangle(250, 20, 60, 60) { Name = "Tank1" });
            using (var editor = new aaGraphicEditorForm(graphic))
            {
                editor.Show();
                Application.DoEvents();
                // At x = 100 the segment from (20, 20) to (200, 120) is at y of about 64, so the
                // point (100, 60) is close to the line and well away from the rectangle spanning x
                // 250 to 310.
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<aaDesignerPanel>().Single(), 100, 60);
                bool done = false;
                // The first step posts the menu click with BeginInvoke and returns at once. The
                // second step returns false while no visible aaLineOptionsDialog exists yet, and
                // only touches the controls once it finds one.
                EditorHost.Run(new Queue<Func<bool>>(new Func<bool>[]
                {
                    () => { editor.BeginInvoke((Action)(() => EditorHost.MenuItem(editor, "LineOptions").PerformClick())); return true; },
                    () => { var dialog = Application.OpenForms.OfType<aaLineOptionsDialog>().FirstOrDefault(f => f.Visible);
                            if (dialog == null) return false;
                            EditorHost.Find<aaNumericUpDown>(dialog, "m_lineWeightUpDown").Text = "4";
                            EditorHost.Find<aaLinePatternComboBox>(dialog, "m_patternCombo").SelectedLinePattern = aaLinePattern.Dash;
                            EditorHost.Find<aaLineCapComboBox>(dialog, "m_lineEndCombo").SelectedCap = aaLineCapType.SquareAnchor;
                            // The end size combo has to be enabled after the SquareAnchor end cap
                            // is picked, or the index set on the next line would be made on a
                            // disabled control.
                            Assert.IsTrue(EditorHost.Find<ComboBox>(dialog, "m_lineEndSizeCombo").Enabled);
                            // The assertions below expect index 4 to come back as
                            // aaLineCapSize.Size5.
                            EditorHost.Find<ComboBox>(dialog, "m_lineEndSizeCombo").SelectedIndex = 4;
                            EditorHost.Find<Button>(dialog, "m_OKButton").PerformClick();
                            return true; },
                    () => done = true,
                }));
                // Messages are pumped until the last queued step sets done, so none of the
                // assertions below run before OK has been handled.
                while (!done)
                    Application.DoEvents();

                // The weight typed as the text "4" must reach both the style data and the pen,
                // which is checked separately below as width 4.
                Assert.AreEqual(4f, line.LineStyleData.LineWeight);
                Assert.AreEqual(aaLinePattern.Dash, line.LineStyleData.LinePattern);
                Assert.AreEqual(aaLineCapType.SquareAnchor, line.LineStyleData.EndCap);
                Assert.AreEqual(aaLineCapSize.Size5, line.LineStyleData.EndCapSize);
                Assert.AreEqual(4f, line.LinePen.Width);

                // The editor's Undo gives the line its options back.
                Assert.IsTrue(EditorHost.MenuItem(editor, "Undo").Enabled);
                // One Undo has to bring back weight 1, Solid and Flat together, which shows that
                // the four edits from the dialog form a single undo step.
                EditorHost.MenuItem(editor, "Undo").PerformClick();
                Assert.AreEqual(1f, line.LineStyleData.LineWeight);
                Assert.AreEqual(aaLinePattern.Solid, line.LineStyleData.LinePattern);
                Assert.AreEqual(aaLineCapType.Flat, line.LineStyleData.EndCap);
            }
        }
    }
}
