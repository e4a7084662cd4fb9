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
    public class AnimationPageTests
    {
        // The editor host's side: the element edited, its tooltip and compiler, and the calls back.
        private class Host : IAnimationEditor
        {
            public aaGraphicElement GraphicElement { get; set; }
            public bool IsReadOnly => false;
            public ToolTip ToolTip { get; } = new ToolTip();
            public aaExpressionClientScriptCompiler Compiler { get; } = new aaExpressionClientScriptCompiler();
            public IaaServices Services => null;
            public void ErrorStateChanged(bool recompile) { }
            public void ValidateCurrentAnimation() { }
            public void UpdateAnimationDescription() { }
        }

        // An element on a graphic, as the editor edits it.
        private static aaGraphicElement NewElement()
        {
            var graphic = new aaGraphicContainer();
            var text = new aaText(10, 10, 100, 20);
            graphic.Add(text);
            return text;
        }

        // What the host does to open a page on an animation: initialize, load, show.
        private static Form Open(aaAnimationPage page, aaAnimation animation, Host host)
        {
            var form = new Form { Size = new Size(700, 500) };
            page.Dock = DockStyle.Fill;
            form.Controls.Add(page);
            page.Initialize(host, animation);
            page.LoadData();
            page.LoadGraphicElementData(host.GraphicElement);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        private static TextBox ExpressionBox(Control parent, string edit) => Find<aaExpressionEdit>(parent, edit).InlineTextBox;

        [TestMethod]
        public void VisibilityPageShowsTheAnimationAndWritesBackAChange()
        {
            var host = new Host { GraphicElement = NewElement() };
            var animation = (aaVisibilityAnimation)host.GraphicElement.Animations.Add(aaAnimationType.Visibility);
            animation.VisibleState = false;
            animation.Expression.ExpressionString = "Tank.Level > 50";
            var page = new aaVisibilityPage();
            using (Open(page, animation, host))
            {
                Assert.AreEqual("Tank.Level > 50", ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsTrue(Find<RadioButton>(page, "VisibleFalse_radioButton").Checked);

                ExpressionBox(page, "m_expressionEdit").Text = "Tank.Level > 80";
                Find<RadioButton>(page, "VisibleTrue_radioButton").PerformClick();
                page.SaveData();

                Assert.AreEqual("Tank.Level > 80", animation.Expression.ExpressionString);
                Assert.IsTrue(animation.VisibleState);
            }
        }
    
        [TestMethod]
        public void DisablePageShowsTheAnimationAndWritesBackAChange()
        {
            var host = new Host { GraphicElement = NewElement() };
            var animation = (aaDisableAnimation)host.GraphicElement.Animations.Add(aaAnimationType.Disable);
            animation.DisabledState = true;
            animation.Expressions[0].ExpressionString = "Pump.Running";
            var page = new aaDisablePage();
            using (Open(page, animation, host))
            {
                Assert.AreEqual("Pump.Running", ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsTrue(Find<RadioButton>(page, "m_radioButtonTrue").Checked);

                ExpressionBox(page, "m_expressionEdit").Text = "Pump.Fault";
                Find<RadioButton>(page, "m_radioButtonFalse").PerformClick();
                page.SaveData();

                Assert.AreEqual("Pump.Fault", animation.Expressions[0].ExpressionString);
                Assert.IsFalse(animation.DisabledState);
            }
        }

        [TestMethod]
        public void ValueDisplayPageShowsTheDataTypesTabAndSavesTheOneChosen()
        {
            var host = new Host { GraphicElement = NewElement() };
            ((aaText)host.GraphicElement).Text = "0.00";
            var animation = (aaValueDisplayAnimation)host.GraphicElement.Animations.Add(aaAnimationType.ValueDisplay);
            animation.AnimationDataType = aaAnimationDataType.Analog;
            animation.Expressions[0].ExpressionString = "Tank.Level";
            var page = new aaValueDisplayPage();
            using (Open(page, animation, host))
            {
                // An analog display shows the expression and the element's text format.
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaValueDisplayAnalogControl));
                Assert.IsTrue(Find<RadioButton>(page, "Analog").Checked);
                Assert.AreEqual("Tank.Level", ExpressionBox(page, "m_expressionEdit").Text);
                Assert.AreEqual("0.00", Find<TextBox>(page, "m_text").Text);

                // The Boolean tab shows the discrete display, loaded from the same animation.
                Find<RadioButton>(page, "Discrete").PerformClick();
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaValueDisplayDiscreteControl));
                Assert.AreEqual("Tank.Level", ExpressionBox(page, "m_expressionEdit").Text);
                ExpressionBox(page, "m_expressionEdit").Text = "Tank.High";
                ExpressionBox(page, "m_trueMessageExpressionEdit").Text = "\"Full\"";
                ExpressionBox(page, "m_falseMessageExpressionEdit").Text = "\"Filling\"";
                page.SaveData();

                Assert.AreEqual(aaAnimationDataType.Discrete, animation.AnimationDataType);
                CollectionAssert.AreEqual(new[] { "Tank.High", "\"Full\"", "\"Filling\"" },
                    animation.Expressions.Select(e => e.ExpressionString).ToArray());
            }

            // A display with no data type yet asks for one.
            var fresh = (aaValueDisplayAnimation)NewElement().Animations.Add(aaAnimationType.ValueDisplay);
            var freshPage = new aaValueDisplayPage();
            using (Open(freshPage, fresh, new Host { GraphicElement = fresh.GraphicElement }))
            {
                Assert.IsInstanceOfType(freshPage.CurrentControl, typeof(aaValueDisplayUndefinedControl));
                Assert.IsFalse(freshPage.Controls.Find("m_tabButtons", true).Single().Controls.Cast<RadioButton>().Any(b => b.Checked));
            }
        }
    }
}
