/*
 * Round-trip tests for the common control animation pages. Each control is made the way the
 * toolbox makes it and added to a container that an editor form is built around. The page is then
 * opened on the control's animation. For check box, edit box, calendar and date-time picker, the
 * value expression and the immediate-or-trigger choice, found under m_ControlCommon, are checked
 * on load and after SaveData. For the list box, the test adds static items through the toolbar and
 * checks the saved count and sort flag.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class CommonControlPageTests
    {
        // The editor's toolbox makes the common controls; here they are made as it does.
        private static T NewControl<T>() where T : aaGraphicElement => (T)Activator.CreateInstance(typeof(T), true);

        private static EditorHost.Host InEditor(aaGraphicElement control)
        {
            var graphic = new aaGraphicContainer();
            graphic.Add(control);
            // The editor form is built around the graphic and then dropped; only the host is
            // returned.
            new aaGraphicEditorForm(graphic);
            return new EditorHost.Host { GraphicElement = control };
        }

        // The fields of the value and trigger below the control's own settings.
        private static Control Common(Control page) => page.Controls.Find("m_ControlCommon", true).Single();

        [TestMethod]
        public void CommonControlPagesShowTheValueAndTriggerAndWriteBackAChange()
        {
            // The array holds factories rather than instances, so each pass of the loop gets a new
            // control and a new page.
            var pages = new Func<Tuple<aaGraphicElement, aaAnimationType, aaAnimationPage>>[]
            {
                () => Tuple.Create<aaGraphicElement, aaAnimationType, aaAnimationPage>(NewControl<aaCheckBox>(), aaAnimationType.CheckBox, new aaCheckboxPage()),
                () => Tuple.Create<aaGraphicElement, aaAnimationType, aaAnimationPage>(NewControl<aaEditBox>(), aaAnimationType.EditBox, new aaEditboxPage()),
                () => Tuple.Create<aaGraphicElement, aaAnimationType, aaAnimationPage>(NewControl<aaCalendarControl>(), aaAnimationType.Calendar, new aaCalendarPage()),
                () => Tuple.Create<aaGraphicElement, aaAnimationType, aaAnimationPage>(NewControl<aaDateTimePicker>(), aaAnimationType.DateTimePicker, new DateTimePickerPage()),
            };
            foreach (var make in pages)
            {
                var made = make();
                var host = InEditor(made.Item1);
                var animation = (aaCommonControlAnimation)made.Item1.Animations.Add(made.Item2);
                animation.ValueExpression.ExpressionString = "Pump.Running";
                // SubmitOnTrigger false must load as m_btnImmediate checked; m_btnOnTrigger must
                // save true together with the trigger expression.
                animation.SubmitOnTrigger = false;
                var page = made.Item3;
                using (EditorHost.Open(page, animation, host))
                {
                    var common = Common(page);
                    // The animation type name is the assert message, so a failure names which of
                    // the four pages broke.
                    Assert.AreEqual("Pump.Running", EditorHost.ExpressionBox(common, "m_editExprValue").Text, made.Item2.ToString());
                    Assert.IsTrue(EditorHost.Find<RadioButton>(common, "m_btnImmediate").Checked);

                    EditorHost.ExpressionBox(common, "m_editExprValue").Text = "Pump.Fault";
                    EditorHost.Find<RadioButton>(common, "m_btnOnTrigger").PerformClick();
                    EditorHost.ExpressionBox(common, "m_editExprTrigger").Text = "Pump.Submit";
                    page.SaveData();

                    Assert.AreEqual("Pump.Fault", animation.ValueExpression.ExpressionString, made.Item2.ToString());
                    Assert.IsTrue(animation.SubmitOnTrigger, made.Item2.ToString());
                    Assert.AreEqual("Pump.Submit", animation.TriggerExpression.ExpressionString, made.Item2.ToString());
                }
            }
        }

        [TestMethod]
        public void ListPageShowsTheStaticItemsAndWritesBackTheOnesAdded()
        {
            var list = NewControl<aaListBox>();
            var host = InEditor(list);
            var animation = (aaListAnimation)list.Animations.Add(aaAnimationType.ListBox);
            // StaticList is expected to make CurrentControl the static list control.
            animation.AnimationDataType = aaAnimationDataType.StaticList;
            var page = new ListBoxPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.IsInstanceOfType(page.CurrentControl, typeof(BaseStaticListControl));
                // The grid's data source is kept as an IList, and the same list is counted after
                // the add clicks, so the rows must be added to it in place.
                var items = (System.Collections.IList)EditorHost.Descendants(page).OfType<DataGrid>().Single().DataSource;
                int before = items.Count;
                var toolStrip = EditorHost.Descendants(page).OfType<ToolStrip>().Single();
                toolStrip.Items["m_addButton"].PerformClick();
                toolStrip.Items["m_addButton"].PerformClick();
                // Each add click is expected to add exactly one row.
                Assert.AreEqual(before + 2, items.Count);
                EditorHost.Find<CheckBox>(page, "m_btnSorted").Checked = true;
                page.SaveData();

                Assert.IsTrue(animation.Sorted);
                // Every row in the grid, including the two added, must be saved into
                // animation.Items.
                Assert.AreEqual(items.Count, animation.Items.Length);
            }
        }
    }
}
