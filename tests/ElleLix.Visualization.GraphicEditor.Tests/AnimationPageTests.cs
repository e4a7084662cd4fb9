/*
 * Round-trip tests for the animation editor pages. Each test puts an element on a graphic
 * container, adds one animation type to it and sets a few properties, then opens the matching page
 * through EditorHost. It asserts that the page's named controls show those values, edits the
 * controls, calls SaveData and asserts that the animation now holds the edits. Controls are found
 * by their designer field names through EditorHost.Find and EditorHost.ExpressionBox, so renaming
 * a control on a page breaks its test here. SaveData and the read-back both happen inside the
 * using block, while the page is still open.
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
    public class AnimationPageTests
    {
        // An element on a graphic, as the editor edits it.
        private static aaGraphicElement NewElement()
        {
            // Each call builds a new container and a new element, so no two tests share an
            // element; only the element is returned.
            var graphic = new aaGraphicContainer();
            // An aaText is returned so that the value display test can cast the element back to
            // aaText and set its text.
            var text = new aaText(10, 10, 100, 20);
            graphic.Add(text);
            return text;
        }

        [TestMethod]
        public void VisibilityPageShowsTheAnimationAndWritesBackAChange()
        {
            // The host carries the element being edited, and the animation is added to that same
            // element, so the page and the host agree on it.
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            // Animations.Add returns the base animation type, so the result is cast to the
            // concrete visibility animation to reach VisibleState and Expression.
            var animation = (aaVisibilityAnimation)host.GraphicElement.Animations.Add(aaAnimationType.Visibility);
            // VisibleState is set to false explicitly, so the load check below can only pass if
            // the page took the false button's state from the animation.
            animation.VisibleState = false;
            animation.Expression.ExpressionString = "Tank.Level > 50";
            var page = new aaVisibilityPage();
            // Whatever EditorHost.Open returns is disposed at the end of the block; every read,
            // edit and SaveData call below happens before that.
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Tank.Level > 50", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "VisibleFalse_radioButton").Checked);

                // The edits go only through the page's controls; the test relies on SaveData to
                // copy them into the animation.
                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Tank.Level > 80";
                EditorHost.Find<RadioButton>(page, "VisibleTrue_radioButton").PerformClick();
                page.SaveData();

                Assert.AreEqual("Tank.Level > 80", animation.Expression.ExpressionString);
                Assert.IsTrue(animation.VisibleState);
            }
        }
    
        [TestMethod]
        public void DisablePageShowsTheAnimationAndWritesBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            // Unlike the visibility animation, the disable animation keeps its expression in the
            // Expressions list, so index 0 is set here and read back below.
            var animation = (aaDisableAnimation)host.GraphicElement.Animations.Add(aaAnimationType.Disable);
            // DisabledState true must load as m_radioButtonTrue checked, and clicking
            // m_radioButtonFalse must save false.
            animation.DisabledState = true;
            animation.Expressions[0].ExpressionString = "Pump.Running";
            var page = new aaDisablePage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Pump.Running", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "m_radioButtonTrue").Checked);

                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Pump.Fault";
                EditorHost.Find<RadioButton>(page, "m_radioButtonFalse").PerformClick();
                page.SaveData();

                Assert.AreEqual("Pump.Fault", animation.Expressions[0].ExpressionString);
                Assert.IsFalse(animation.DisabledState);
            }
        }

        [TestMethod]
        public void ValueDisplayPageShowsTheDataTypesTabAndSavesTheOneChosen()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            ((aaText)host.GraphicElement).Text = "0.00";
            var animation = (aaValueDisplayAnimation)host.GraphicElement.Animations.Add(aaAnimationType.ValueDisplay);
            // Analog selects the analog tab on load: CurrentControl is the analog control and the
            // Analog tab button is checked.
            animation.AnimationDataType = aaAnimationDataType.Analog;
            animation.Expressions[0].ExpressionString = "Tank.Level";
            var page = new aaValueDisplayPage();
            using (EditorHost.Open(page, animation, host))
            {
                // An analog display shows the expression and the element's text format.
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaValueDisplayAnalogControl));
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "Analog").Checked);
                Assert.AreEqual("Tank.Level", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.AreEqual("0.00", EditorHost.Find<TextBox>(page, "m_text").Text);

                // The Boolean tab shows the discrete display, loaded from the same animation.
                EditorHost.Find<RadioButton>(page, "Discrete").PerformClick();
                // Switching tabs replaces CurrentControl, and the discrete control is loaded with
                // the same expression at index 0.
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaValueDisplayDiscreteControl));
                Assert.AreEqual("Tank.Level", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Tank.High";
                // The message expressions are quoted string literals; they are expected back
                // unchanged, quotes included.
                EditorHost.ExpressionBox(page, "m_trueMessageExpressionEdit").Text = "\"Full\"";
                EditorHost.ExpressionBox(page, "m_falseMessageExpressionEdit").Text = "\"Filling\"";
                // SaveData writes back the chosen data type and the discrete control's three
                // expressions, in the order main expression, true message, false message.
                page.SaveData();

                Assert.AreEqual(aaAnimationDataType.Discrete, animation.AnimationDataType);
                CollectionAssert.AreEqual(new[] { "Tank.High", "\"Full\"", "\"Filling\"" },
                    animation.Expressions.Select(e => e.ExpressionString).ToArray());
            }

            // A display with no data type yet asks for one.
            var fresh = (aaValueDisplayAnimation)NewElement().Animations.Add(aaAnimationType.ValueDisplay);
            var freshPage = new aaValueDisplayPage();
            // A new host is built for the fresh animation's element because the earlier host holds
            // a different element.
            using (EditorHost.Open(freshPage, fresh, new EditorHost.Host { GraphicElement = fresh.GraphicElement }))
            {
                Assert.IsInstanceOfType(freshPage.CurrentControl, typeof(aaValueDisplayUndefinedControl));
                // Every child of m_tabButtons is cast to RadioButton, so a child of any other type
                // would make Cast throw InvalidCastException rather than fail the assert.
                Assert.IsFalse(freshPage.Controls.Find("m_tabButtons", true).Single().Controls.Cast<RadioButton>().Any(b => b.Checked));
            }
        }

        [TestMethod]
        public void PushButtonPageShowsTheAnalogButtonAndWritesBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            var animation = (aaPushButtonAnimation)host.GraphicElement.Animations.Add(aaAnimationType.PushButton);
            animation.AnimationDataType = aaAnimationDataType.Analog;
            animation.PushButtonAction = aaPushButtonAction.Set;
            // Expressions[0] is the reference shown in m_expressionEdit and Expressions[1] the
            // value shown in m_editValue1Expression, as the asserts below pair them.
            animation.Expressions[0].ExpressionString = "Tank.Setpoint";
            animation.Expressions[1].ExpressionString = "50";
            var page = new aaPushButtonPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaPushButtonAnalogControl));
                Assert.AreEqual("Tank.Setpoint", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "m_radioSet").Checked);
                Assert.AreEqual("50", EditorHost.ExpressionBox(page, "m_editValue1Expression").Text);

                // Choosing Increment keeps the same value box; after saving, the list still holds
                // exactly two expressions, with the new value 5 at index 1.
                EditorHost.Find<RadioButton>(page, "m_radioIncrement").PerformClick();
                EditorHost.ExpressionBox(page, "m_editValue1Expression").Text = "5";
                page.SaveData();

                Assert.AreEqual(aaPushButtonAction.Increment, animation.PushButtonAction);
                CollectionAssert.AreEqual(new[] { "Tank.Setpoint", "5" }, animation.Expressions.Select(e => e.ExpressionString).ToArray());
            }
        }

        [TestMethod]
        public void UserInputPageShowsTheAnalogInputAndWritesBackItsLimits()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            var animation = (aaUserInputAnimation)host.GraphicElement.Animations.Add(aaAnimationType.UserInput);
            animation.AnimationDataType = aaAnimationDataType.Analog;
            animation.Expressions[0].ExpressionString = "Tank.Setpoint";
            // Restriction starts off so the test can turn it on and then see the limits saved.
            animation.RestrictInputValues = false;
            var page = new aaUserInputPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.IsInstanceOfType(page.CurrentControl, typeof(aaUserInputAnalogControl));
                Assert.AreEqual("Tank.Setpoint", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsFalse(EditorHost.Find<CheckBox>(page, "m_restrictInputValuesCheckBox").Checked);

                // The limits are saved to MinValue and MaxValue, which are separate from the
                // Expressions list that holds the reference.
                EditorHost.Click(EditorHost.Find<CheckBox>(page, "m_restrictInputValuesCheckBox"));
                EditorHost.ExpressionBox(page, "m_minValueExpressionEdit").Text = "0";
                EditorHost.ExpressionBox(page, "m_maxValueExpressionEdit").Text = "100";
                page.SaveData();

                Assert.IsTrue(animation.RestrictInputValues);
                Assert.AreEqual("0", animation.MinValue.ExpressionString);
                Assert.AreEqual("100", animation.MaxValue.ExpressionString);
            }
        }

        [TestMethod]
        public void TooltipAndHyperlinkPagesShowTheirTextAndWriteBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            // The tooltip is not cast: its expression is reached through the base Expressions
            // list.
            var tooltip = host.GraphicElement.Animations.Add(aaAnimationType.Tooltip);
            tooltip.Expressions[0].ExpressionString = "Tank level";
            var page = new aaTooltipPage();
            using (EditorHost.Open(page, tooltip, host))
            {
                Assert.AreEqual("Tank level", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Tank.Description";
                // The static text button is clicked after the text is typed, and the save is then
                // expected to leave ExpectedExpressionOrReference true on the expression.
                EditorHost.Find<aaStaticTextButton>(page, "m_staticTextButton").PerformClick();
                page.SaveData();

                Assert.AreEqual("Tank.Description", tooltip.Expressions[0].ExpressionString);
                Assert.IsTrue(tooltip.Expressions[0].ExpectedExpressionOrReference);
            }

            // The hyperlink is added to the same element that already has the tooltip and is
            // opened on a new page with the same host.
            var link = (aaHyperlinkAnimation)host.GraphicElement.Animations.Add(aaAnimationType.Hyperlink);
            link.Expression.ExpressionString = "www.example.org";
            var linkPage = new aaHyperlinkPage();
            using (EditorHost.Open(linkPage, link, host))
            {
                Assert.AreEqual("www.example.org", EditorHost.ExpressionBox(linkPage, "m_expressionEdit").Text);
                // The https choice is saved in IshttpsProtocol, apart from the address, which is
                // saved as typed.
                EditorHost.Find<RadioButton>(linkPage, "m_httpsProtocol").PerformClick();
                EditorHost.ExpressionBox(linkPage, "m_expressionEdit").Text = "www.example.com";
                linkPage.SaveData();

                Assert.AreEqual("www.example.com", link.Expression.ExpressionString);
                Assert.IsTrue(link.IshttpsProtocol);
            }
        }

        [TestMethod]
        public void ShowAndHideSymbolPagesShowThePopupAndWriteBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            var show = (aaShowSymbolAnimation)host.GraphicElement.Animations.Add(aaAnimationType.ShowSymbol);
            show.SymbolExpression.ExpressionString = "Pump_Faceplate";
            show.StartLocation = aaSymbolStartLocation.Center;
            var page = new aaShowSymbolPage();
            using (EditorHost.Open(page, show, host))
            {
                Assert.AreEqual("Pump_Faceplate", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                // The combo box text is compared to the name of the enum member, Center.
                Assert.AreEqual("Center", EditorHost.Find<ComboBox>(page, "m_comboWindowStart").Text);

                EditorHost.Find<RadioButton>(page, "m_radioModal").PerformClick();
                EditorHost.ExpressionBox(page, "m_expressionEdit").Text = "Valve_Faceplate";
                page.SaveData();

                Assert.IsTrue(show.Modal);
                Assert.AreEqual("Valve_Faceplate", show.SymbolExpression.ExpressionString);
            }

            var hide = (aaHideSymbolAnimation)host.GraphicElement.Animations.Add(aaAnimationType.HideSymbol);
            // CloseCurrent true must load as m_radioCloseCurrentSymbol checked. Choosing the
            // element popup option must save CloseCurrent as false and store the typed name in
            // ElementNameExpression.
            hide.CloseCurrent = true;
            var hidePage = new aaHideSymbolPage();
            using (EditorHost.Open(hidePage, hide, host))
            {
                Assert.IsTrue(EditorHost.Find<RadioButton>(hidePage, "m_radioCloseCurrentSymbol").Checked);
                EditorHost.Find<RadioButton>(hidePage, "m_radioCloseElementPopup").PerformClick();
                EditorHost.ExpressionBox(hidePage, "m_textElementName").Text = "Rect1";
                hidePage.SaveData();

                Assert.IsFalse(hide.CloseCurrent);
                Assert.AreEqual("Rect1", hide.ElementNameExpression.ExpressionString);
            }
        }

        [TestMethod]
        public void LocationPageShowsTheMovementAndWritesBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            // Animation type X is cast to the location base type and edited on the horizontal
            // page; after saving, LocationType must be horizontal linear.
            var animation = (aaLocationAnimationBase)host.GraphicElement.Animations.Add(aaAnimationType.X);
            animation.Expression.ExpressionString = "Conveyor.Position";
            // ValueTop and ValueBottom are both set, but only the bottom value is checked, in
            // m_bottomValueExpressionEdit.
            animation.ValueTop.ExpressionString = "0";
            animation.ValueBottom.ExpressionString = "100";
            var page = new aaLocationHorizontalPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Conveyor.Position", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.AreEqual("100", EditorHost.ExpressionBox(page, "m_bottomValueExpressionEdit").Text);

                // MoveDown is written through m_downMoveExpressionEdit and is checked after the
                // save.
                EditorHost.ExpressionBox(page, "m_downMoveExpressionEdit").Text = "250";
                page.SaveData();

                Assert.AreEqual("250", animation.MoveDown.ExpressionString);
                Assert.AreEqual(aaLocationType.aaLocationHorizontalLinear, animation.LocationType);
            }
        }

        [TestMethod]
        public void OrientationPageShowsTheAnglesAndWritesBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            var animation = (aaOrientationAnimation)host.GraphicElement.Animations.Add(aaAnimationType.Rotation);
            animation.Expression.ExpressionString = "Valve.Opening";
            // CWRotation loads into m_cWExpressionEdit. The replace-current button must set
            // ReplaceCurrentAngle when the page is saved.
            animation.CWRotation.ExpressionString = "90";
            var page = new aaOrientationPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Valve.Opening", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.AreEqual("90", EditorHost.ExpressionBox(page, "m_cWExpressionEdit").Text);

                EditorHost.ExpressionBox(page, "m_cWExpressionEdit").Text = "180";
                EditorHost.Find<RadioButton>(page, "m_replaceCurrentRadioButton").PerformClick();
                page.SaveData();

                Assert.AreEqual("180", animation.CWRotation.ExpressionString);
                Assert.IsTrue(animation.ReplaceCurrentAngle);
            }
        }

        [TestMethod]
        public void SliderPageShowsTheCursorAnchorAndWritesBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            var animation = (aaSliderAnimationBase)host.GraphicElement.Animations.Add(aaAnimationType.VerticalSlider);
            animation.Expression.ExpressionString = "Tank.Setpoint";
            // On the vertical page, anchor Start loads as the top button and the bottom button
            // saves End, as the load and save checks pair them.
            animation.CursorAnchor = aaSliderCursorAnchorType.Start;
            var page = new aaSliderVerticalPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Tank.Setpoint", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "m_radioButtonTop").Checked);

                EditorHost.Find<RadioButton>(page, "m_radioButtonBottom").PerformClick();
                page.SaveData();

                Assert.AreEqual(aaSliderCursorAnchorType.End, animation.CursorAnchor);
                Assert.AreEqual(aaSliderType.Vertical, animation.SliderType);
            }
        }

        [TestMethod]
        public void TrendPenPageShowsThePenAndWritesBackAChange()
        {
            var host = new EditorHost.Host { GraphicElement = NewElement() };
            var animation = (aaTrendPenAnimation)host.GraphicElement.Animations.Add(aaAnimationType.TrendPen);
            animation.Expression.ExpressionString = "Tank.Level";
            // PlotType Line must load as m_rbLine checked, and m_rbStepLine must save StepLine.
            animation.PlotType = TrendPenPlotType.Line;
            var page = new aaTrendPenPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Tank.Level", EditorHost.ExpressionBox(page, "m_ReferenceExpressionEdit").Text);
                Assert.IsTrue(EditorHost.Find<RadioButton>(page, "m_rbLine").Checked);

                EditorHost.Find<RadioButton>(page, "m_rbStepLine").PerformClick();
                EditorHost.ExpressionBox(page, "m_ReferenceExpressionEdit").Text = "Tank.Temperature";
                page.SaveData();

                Assert.AreEqual(TrendPenPlotType.StepLine, animation.PlotType);
                Assert.AreEqual("Tank.Temperature", animation.Expression.ExpressionString);
            }
        }

        [TestMethod]
        public void BlinkPageOffersTheColorsTheElementHasAndSavesTheChoice()
        {
            var graphic = new aaGraphicContainer();
            // A button is used here instead of NewElement's text because the check below depends
            // on which color parts the element has.
            var button = new aaButton(10, 10, 100, 30);
            graphic.Add(button);
            var host = new EditorHost.Host { GraphicElement = button };
            var animation = (aaBlinkAnimation)button.Animations.Add(aaAnimationType.Blink);
            animation.Expressions[0].ExpressionString = "Pump.Fault";
            var page = new aaBlinkPage();
            using (EditorHost.Open(page, animation, host))
            {
                Assert.AreEqual("Pump.Fault", EditorHost.ExpressionBox(page, "m_expressionEdit").Text);
                // A button has a text and a fill but no line.
                Assert.IsTrue(EditorHost.Find<CheckBox>(page, "m_checkTextColor").Enabled);
                Assert.IsTrue(EditorHost.Find<CheckBox>(page, "m_checkFillColor").Enabled);
                Assert.IsFalse(EditorHost.Find<CheckBox>(page, "m_checkLineColor").Enabled);

                // The fill check box is expected checked on a new blink animation, although the
                // test sets no color option.
                Assert.IsTrue(EditorHost.Find<CheckBox>(page, "m_checkFillColor").Checked);

                EditorHost.Find<RadioButton>(page, "m_radioBlinkFast").PerformClick();
                // Clicking the checked fill box once clears it, so BlinkColor must save false;
                // BlinkLine must also be false.
                EditorHost.Click(EditorHost.Find<CheckBox>(page, "m_checkFillColor"));
                page.SaveData();

                Assert.AreEqual(aaBlinkSpeed.Fast, animation.BlinkSpeed);
                Assert.IsFalse(animation.BlinkColor);
                Assert.IsFalse(animation.BlinkLine);
            }
        }
    }
}
