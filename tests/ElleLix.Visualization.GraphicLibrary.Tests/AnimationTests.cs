/*
 * Exercises each animation type through the graphic library. NewElement places a named rectangle
 * in a fresh container, Compile runs an animation through the client script compiler and returns
 * the errors it collected, and RoundTrip saves to XML, loads into a new animation of the same type
 * and requires the reload to save identical XML. The tests cover configuration and round trips,
 * validation errors, and running symbols shown by RunningViewer, whose data service values drive
 * colours, fill, enabled and visible state, text and pixels, and which receives what a clicked
 * push button writes. Running maps each designed element to its copy in the shown symbol.
 */
using System;
using System.Collections;
using System.Linq;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// Each animation the way the editor handles it: added to an element, configured, compiled,
    /// saved to its XML form and loaded into the same kind of animation on another element.
    /// </summary>
    [TestClass]
    public class AnimationTests
    {
        /// <summary>
        /// The container gives the element a parent; only the element is returned.
        /// </summary>
        internal static aaRectangle NewElement(string name)
        {
            var graphic = new aaGraphicContainer();
            var element = new aaRectangle(0, 0, 100, 40) { Name = name };
            graphic.Add(element);
            return element;
        }

        /// <summary>
        /// Errors go into the ArrayList handed over as aaCompiledData.Errors, so an empty list
        /// means the animation compiled. Each call uses a fresh list, so counts never add up across
        /// calls.
        /// </summary>
        internal static ArrayList Compile(aaAnimation animation)
        {
            var errors = new ArrayList();
            animation.Compile(new aaExpressionClientScriptCompiler(), animation.GraphicElement, false, new aaCompiledData(false) { Errors = errors });
            return errors;
        }

        /// <summary>
        /// Saves the animation to XML, loads it into a new animation of its type and returns that.
        /// The XML the copy saves must be the same.
        /// </summary>
        private static T RoundTrip<T>(T animation) where T : aaAnimation
        {
            // The root node is named after the animation's runtime class, and the copy's document
            // uses the same name, so the two OuterXml strings can match.
            var doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement(animation.GetType().Name));
            animation.Save(doc, node, aaXMLFormat.LocalizableProperties);

            // Adding by animation.Type must create the same class as T, or the cast throws
            // InvalidCastException. Load treats the node as current-version XML.
            var copy = (T)NewElement("Copy").Animations.Add(animation.Type);
            copy.Load(node, aaGraphicElement.CurrentGraphicVersion);

            var doc2 = new XmlDocument();
            XmlNode node2 = doc2.AppendChild(doc2.CreateElement(animation.GetType().Name));
            copy.Save(doc2, node2, aaXMLFormat.LocalizableProperties);
            // A property that Save writes but Load does not read back would make the second save
            // differ, so this comparison catches it for every animation passed in.
            Assert.AreEqual(node.OuterXml, node2.OuterXml);
            return copy;
        }

        /// <summary>
        /// The running copy of the element, in the symbol the viewer shows.
        /// </summary>
        private static T Running<T>(aaEmbeddedSymbol symbol, T element) where T : aaGraphicElement
        {
            // Elements are matched by Name, so names must be unique within a shown symbol. First
            // throws InvalidOperationException when no element has the name.
            return (T)symbol.First(e => e.Name == element.Name);
        }

        [TestMethod]
        public void EachAnimationIsConfiguredValidatedSavedAndLoaded()
        {
            var disable = (aaDisableAnimation)NewElement("Valve1").Animations.Add(aaAnimationType.Disable);
            disable.Expression.ExpressionString = "Tank1.Level > 50";
            disable.DisabledState = false;
            Assert.AreEqual(0, Compile(disable).Count);
            // The compiler classifies expressions: a comparison such as "Tank1.Level > 50" is an
            // Expression, a bare "Tank1.Level" for a value display is a Reference, and a user
            // input's "Tank1.Setpoint" is a Tag.
            Assert.AreEqual(aaExpressionType.Expression, disable.Expression.ExpressionType);
            var disableCopy = RoundTrip(disable);
            Assert.AreEqual("Tank1.Level > 50", disableCopy.Expression.ExpressionString);
            Assert.IsFalse(disableCopy.DisabledState);

            var visibility = (aaVisibilityAnimation)NewElement("Lamp").Animations.Add(aaAnimationType.Visibility);
            visibility.Expression.ExpressionString = "Pump1.Running";
            visibility.VisibleState = false;
            Assert.AreEqual(0, Compile(visibility).Count);
            var visibilityCopy = RoundTrip(visibility);
            Assert.AreEqual("Pump1.Running", visibilityCopy.Expression.ExpressionString);
            Assert.IsFalse(visibilityCopy.VisibleState);

            var blink = (aaBlinkAnimation)NewElement("Alarm").Animations.Add(aaAnimationType.Blink);
            blink.Expression.ExpressionString = "Tank1.HiAlarm";
            blink.BlinkSpeed = aaBlinkSpeed.Fast;
            blink.BlinkInvisible = true;
            Assert.AreEqual(0, Compile(blink).Count);
            var blinkCopy = RoundTrip(blink);
            Assert.AreEqual(aaBlinkSpeed.Fast, blinkCopy.BlinkSpeed);
            Assert.IsTrue(blinkCopy.BlinkInvisible);

            // The three colour-change kinds share the aaColorChangeAnimation checks;
            // type.ToString() names the failing kind.
            foreach (aaAnimationType type in new[] { aaAnimationType.FillChangeColor, aaAnimationType.LineChangeColor, aaAnimationType.TextChangeColor })
            {
                var color = (aaColorChangeAnimation)NewElement("Shape").Animations.Add(type);
                color.Expression.ExpressionString = "Pump1.Running";
                color.TrueColor = new aaFillStyle(new aaColor(System.Drawing.Color.Lime));
                Assert.AreEqual(0, Compile(color).Count, type.ToString());
                var colorCopy = RoundTrip(color);
                // ARGB values are compared because Color.Equals also compares the name and
                // known-colour state, so Color.Lime would not equal an unnamed colour with the
                // same channels.
                Assert.AreEqual(System.Drawing.Color.Lime.ToArgb(), colorCopy.TrueColor.Color.ToArgb(), type.ToString());
            }

            var valueDisplay = (aaValueDisplayAnimation)NewElement("Readout").Animations.Add(aaAnimationType.ValueDisplay);
            valueDisplay.AnimationDataType = aaAnimationDataType.Analog;
            valueDisplay.Expression.ExpressionString = "Tank1.Level";
            Assert.AreEqual(0, Compile(valueDisplay).Count);
            Assert.AreEqual(aaExpressionType.Reference, valueDisplay.Expression.ExpressionType);
            Assert.AreEqual("Tank1.Level", RoundTrip(valueDisplay).Expression.ExpressionString);

            var pushButton = (aaPushButtonAnimation)NewElement("Start").Animations.Add(aaAnimationType.PushButton);
            pushButton.AnimationDataType = aaAnimationDataType.Discrete;
            pushButton.PushButtonAction = aaPushButtonAction.Toggle;
            pushButton.Attribute.ExpressionString = "Pump1.Command";
            Assert.AreEqual(0, Compile(pushButton).Count);
            var pushButtonCopy = RoundTrip(pushButton);
            Assert.AreEqual(aaPushButtonAction.Toggle, pushButtonCopy.PushButtonAction);
            Assert.AreEqual("Pump1.Command", pushButtonCopy.Attribute.ExpressionString);

            var userInput = (aaUserInputAnimation)NewElement("Setpoint").Animations.Add(aaAnimationType.UserInput);
            userInput.AnimationDataType = aaAnimationDataType.Analog;
            userInput.Attribute.ExpressionString = "Tank1.Setpoint";
            userInput.Message.ExpressionString = "Enter the setpoint";
            userInput.MinValue.ExpressionString = "0";
            userInput.MaxValue.ExpressionString = "100";
            userInput.UseKeypad = false;
            userInput.ShortcutKey = System.Windows.Forms.Keys.F5;
            Assert.AreEqual(0, Compile(userInput).Count);
            Assert.AreEqual(aaExpressionType.Tag, userInput.Attribute.ExpressionType);
            var userInputCopy = RoundTrip(userInput);
            Assert.AreEqual("Tank1.Setpoint", userInputCopy.Attribute.ExpressionString);
            Assert.AreEqual("Enter the setpoint", userInputCopy.Message.ExpressionString);
            Assert.AreEqual("100", userInputCopy.MaxValue.ExpressionString);
            Assert.IsFalse(userInputCopy.UseKeypad);
            Assert.AreEqual(System.Windows.Forms.Keys.F5, userInputCopy.ShortcutKey);

            var tooltip = (aaTooltipAnimation)NewElement("Tank").Animations.Add(aaAnimationType.Tooltip);
            tooltip.Expression.ExpressionString = "Level of tank 1";
            Assert.AreEqual(0, Compile(tooltip).Count);
            // The tooltip's expression text counts as localizable, and the saves here use
            // aaXMLFormat.LocalizableProperties.
            Assert.IsTrue(tooltip.Expression.IsLocalizable);
            Assert.AreEqual("Level of tank 1", RoundTrip(tooltip).Expression.ExpressionString);
        }

        [TestMethod]
        public void ValidationReportsUnconfiguredAndBrokenAnimations()
        {
            // An animation with no expression compiles to one error prefixed with the element name
            // and animation type, and the element's animations are marked AnimationsWithErrors.
            var disable = (aaDisableAnimation)NewElement("Valve1").Animations.Add(aaAnimationType.Disable);
            ArrayList errors = Compile(disable);
            Assert.AreEqual(1, errors.Count);
            StringAssert.StartsWith((string)errors[0], "Valve1 - Disable:");
            Assert.AreEqual(aaAnimationsState.AnimationsWithErrors, disable.GraphicElement.Animations.State);

            // A trailing operator, an unclosed parenthesis and an unclosed string each give
            // exactly one error.
            disable.Expression.ExpressionString = "Tank1.Level >";
            Assert.AreEqual(1, Compile(disable).Count);
            disable.Expression.ExpressionString = "(Tank1.Level > 5";
            Assert.AreEqual(1, Compile(disable).Count);
            disable.Expression.ExpressionString = "\"open";
            Assert.AreEqual(1, Compile(disable).Count);

            var pushButton = (aaPushButtonAnimation)NewElement("Start").Animations.Add(aaAnimationType.PushButton);
            // A push button with no attribute is reported with "not configured" in its first
            // error.
            StringAssert.Contains((string)Compile(pushButton)[0], "not configured");

            // A user input's limits must be numbers with the minimum below the maximum, and a
            // hidden string input needs a replacement character.
            var userInput = (aaUserInputAnimation)NewElement("Setpoint").Animations.Add(aaAnimationType.UserInput);
            userInput.AnimationDataType = aaAnimationDataType.Analog;
            userInput.Attribute.ExpressionString = "Tank1.Setpoint";
            // A minimum equal to the maximum (100 and 100) is refused, as is a maximum of 1e40. A
            // maximum of 200 clears every error.
            userInput.MinValue.ExpressionString = "100";
            userInput.MaxValue.ExpressionString = "100";
            StringAssert.Contains((string)Compile(userInput)[0], "Setpoint - ");
            Assert.IsTrue(userInput.HasErrors);
            // 1e40 is also larger than the largest float, about 3.4e38.
            userInput.MaxValue.ExpressionString = "1e40";
            Assert.AreEqual(1, Compile(userInput).Count);
            userInput.MaxValue.ExpressionString = "200";
            Assert.AreEqual(0, Compile(userInput).Count);
        }

        [TestMethod]
        public void ASymbolShownThroughTheHostApiFollowsTheDataService()
        {
            // These elements get no container here; viewer.Show places them in the symbol it
            // shows.
            var tank = new aaRectangle(0, 0, 100, 40) { Name = "Tank" };
            var fill = (aaColorChangeAnimation)tank.Animations.Add(aaAnimationType.FillChangeColor);
            fill.Expression.ExpressionString = "Tank1.Running";
            fill.TrueColor = new aaFillStyle(new aaColor(System.Drawing.Color.Lime));
            fill.FalseColor = new aaFillStyle(new aaColor(System.Drawing.Color.Gray));
            var percent = (aaPercentFillVerticalAnimation)tank.Animations.Add(aaAnimationType.PercentFillVert);
            percent.Expression.ExpressionString = "Tank1.Level";
            var disable = (aaDisableAnimation)tank.Animations.Add(aaAnimationType.Disable);
            disable.Expression.ExpressionString = "Tank1.Level > 50";
            disable.DisabledState = true;
            var lamp = new aaRectangle(0, 50, 20, 20) { Name = "Lamp" };
            ((aaVisibilityAnimation)lamp.Animations.Add(aaAnimationType.Visibility)).Expression.ExpressionString = "Tank1.Running";
            var alarm = new aaRectangle(30, 50, 20, 20) { Name = "Alarm" };
            var blink = (aaBlinkAnimation)alarm.Animations.Add(aaAnimationType.Blink);
            blink.Expression.ExpressionString = "Tank1.A > Tank1.B";
            blink.BlinkInvisible = true;
            var readout = new aaTextBox(60, 50, 80, 20) { Name = "Readout" };
            var valueDisplay = (aaValueDisplayAnimation)readout.Animations.Add(aaAnimationType.ValueDisplay);
            valueDisplay.AnimationDataType = aaAnimationDataType.Analog;
            valueDisplay.Expression.ExpressionString = "Tank1.A + Tank1.B";
            var broken = new aaRectangle(150, 50, 20, 20) { Name = "Broken" };
            ((aaVisibilityAnimation)broken.Animations.Add(aaAnimationType.Visibility)).Expression.ExpressionString = "Tank1.A +";

            // The constructor takes name and value pairs as starting values: Tank1.Running false,
            // Tank1.Level 20, Tank1.A 1 and Tank1.B 2.
            using (var viewer = new RunningViewer("Tank1.Running", false, "Tank1.Level", 20.0, "Tank1.A", 1.0, "Tank1.B", 2.0))
            {
                aaEmbeddedSymbol symbol = viewer.Show(tank, lamp, alarm, readout, broken);
                tank = Running(symbol, tank);
                lamp = Running(symbol, lamp);
                alarm = Running(symbol, alarm);
                readout = Running(symbol, readout);
                // Fill colour (gray ff808080, lime ff00ff00), percent fill, enabled, lamp and alarm shown,
                // and the readout.
                Func<string> state = () => string.Join(" ", System.Drawing.Color.FromArgb(tank.FillStyleData.FillStyle.Color.ToArgb()).Name,
                    tank.FillStyleData.VerticalPercentFill, tank.Enabled, lamp.Visible, alarm.Visible, readout.TextStyleData.Text);
                // From the starting values: Running false gives gray (ff808080), Level 20 gives
                // fill 20, and 20 > 50 is false so the tank stays enabled. The lamp follows
                // Running and is hidden, 1 > 2 is false so the alarm shows without blinking, and
                // the readout is 1 + 2 = 3.
                Assert.IsTrue(RunningViewer.Until(() => state() == "ff808080 20 True False True 3"), state());
                // The popup draws the tank in that colour.
                Assert.IsTrue(RunningViewer.Until(() => RunningViewer.Pixel(tank).ToArgb() == System.Drawing.Color.Gray.ToArgb()));

                viewer.Service.SetValue("Tank1.Running", true);
                viewer.Service.SetValue("Tank1.Level", 70.0);
                viewer.Service.SetValue("Tank1.A", 5.0);
                // After the writes: Running true gives lime, Level 70 fills 70, and 70 > 50
                // disables the tank. The lamp shows, 5 > 2 makes the alarm blink (seen hidden at
                // some moment), and the readout is 5 + 2 = 7.
                Assert.IsTrue(RunningViewer.Until(() => state() == "ff00ff00 70 False True False 7"), state());
                Assert.IsTrue(RunningViewer.Until(() => RunningViewer.Pixel(tank).ToArgb() == System.Drawing.Color.Lime.ToArgb()));
                // While its condition holds, the alarm keeps blinking.
                Assert.IsTrue(RunningViewer.Until(() => alarm.Visible) && RunningViewer.Until(() => !alarm.Visible));

                // With A back at 1, 1 > 2 is false, so the blinking stops with the alarm visible.
                viewer.Service.SetValue("Tank1.A", 1.0);
                Assert.IsTrue(RunningViewer.Until(() => alarm.Visible));

                // An expression that does not compile is refused with its message, and nothing
                // reads it.
                var brokenVisibility = (aaVisibilityAnimation)Running(symbol, broken).Animations[aaAnimationType.Visibility];
                // "Tank1.A +" ends on an operator. The broken element keeps the error text and
                // stays visible, since no value drives it.
                Assert.AreEqual("The expression is incomplete.", brokenVisibility.Expression.ErrorString);
                Assert.IsTrue(Running(symbol, broken).Visible);
            }
        }

        [TestMethod]
        public void APushButtonClickedInThePopupWritesToTheDataService()
        {
            var start = new aaRectangle(0, 0, 40, 20) { Name = "Start" };
            var pushButton = (aaPushButtonAnimation)start.Animations.Add(aaAnimationType.PushButton);
            pushButton.AnimationDataType = aaAnimationDataType.Discrete;
            pushButton.PushButtonAction = aaPushButtonAction.Toggle;
            pushButton.Attribute.ExpressionString = "Pump1.Command";
            var fill = (aaColorChangeAnimation)start.Animations.Add(aaAnimationType.FillChangeColor);
            fill.Expression.ExpressionString = "Pump1.Command";
            fill.TrueColor = new aaFillStyle(new aaColor(System.Drawing.Color.Lime));
            fill.FalseColor = new aaFillStyle(new aaColor(System.Drawing.Color.Gray));
            using (var viewer = new RunningViewer("Pump1.Command", false))
            {
                start = Running(viewer.Show(start), start);
                // A colour counts as shown when the pixel read from the running element has the
                // same ARGB value.
                Func<System.Drawing.Color, bool> shows = color => RunningViewer.Pixel(start).ToArgb() == color.ToArgb();
                Assert.IsTrue(RunningViewer.Until(() => shows(System.Drawing.Color.Gray)));
                RunningViewer.Click(start);
                // true.Equals gives false for null or for any value that is not a boolean, so the
                // wait also holds before anything has been written.
                Assert.IsTrue(RunningViewer.Until(() => true.Equals(viewer.Service.GetValue("Pump1.Command"))));

                // The value written comes back, and the next click toggles it.
                Assert.IsTrue(RunningViewer.Until(() => shows(System.Drawing.Color.Lime)));
                RunningViewer.Click(start);
                Assert.IsTrue(RunningViewer.Until(() => false.Equals(viewer.Service.GetValue("Pump1.Command"))));
            }
        }

        [TestMethod]
        public void ColorChangeAppliesTheBreakpointColor()
        {
            aaRectangle element = NewElement("Tank");
            var fill = (aaColorChangeAnimation)element.Animations.Add(aaAnimationType.FillChangeColor);
            fill.ColorChangeType = aaColorChangeType.Analog;
            fill.Expression.ExpressionString = "Tank1.Level";
            var red = new aaFillStyle(new aaColor(System.Drawing.Color.Red));
            var blue = new aaFillStyle(new aaColor(System.Drawing.Color.Blue));
            var limits = new[] { new aaExpression(), new aaExpression() };
            limits[0].ExpressionString = "10";
            limits[1].ExpressionString = "90";
            // Two breakpoints: below 10 gives blue, and 90 or more gives red. Traced: 95 >= 90
            // gives red, and 5 < 10 gives blue, as the viewer checks below.
            fill.SetBreakPointsAndColors(2, limits, new[] { blue, red }, new[] { aaBreakpointOperator.LessThan, aaBreakpointOperator.GreaterThanEqual });
            Assert.AreEqual(0, Compile(fill).Count);

            using (var viewer = new RunningViewer("Tank1.Level", 95.0))
            {
                element = Running(viewer.Show(element), element);
                Assert.IsTrue(RunningViewer.Until(() => element.FillStyleData.FillStyle.Color.ToArgb() == System.Drawing.Color.Red.ToArgb()));
                viewer.Service.SetValue("Tank1.Level", 5.0);
                Assert.IsTrue(RunningViewer.Until(() => element.FillStyleData.FillStyle.Color.ToArgb() == System.Drawing.Color.Blue.ToArgb()));
            }
        }

        [TestMethod]
        public void LineAndTextColorChangeShowTheirPatternWeightAndFont()
        {
            aaRectangle element = NewElement("Pipe");
            var line = (aaColorChangeLineAnimation)element.Animations.Add(aaAnimationType.LineChangeColor);
            line.Expression.ExpressionString = "Pump1.Running";
            line.TrueLinePattern = aaLinePattern.Dash;
            // Each value is set with its UseDefault flag turned off, and the copy must keep the
            // flag false as well as the values.
            line.TrueLinePatternUseDefault = false;
            line.TrueLineWeight = 3;
            line.TrueLineWeightUseDefault = false;
            Assert.AreEqual(0, Compile(line).Count);
            var lineCopy = RoundTrip(line);
            Assert.AreEqual(aaLinePattern.Dash, lineCopy.TrueLinePattern);
            Assert.AreEqual(3, lineCopy.TrueLineWeight);
            Assert.IsFalse(lineCopy.TrueLineWeightUseDefault);

            // True shows the animation's pattern and weight; false (use default) the element's own
            // (solid, one pixel).
            using (var viewer = new RunningViewer("Pump1.Running", true))
            {
                element = Running(viewer.Show(element), element);
                Assert.IsTrue(RunningViewer.Until(() => element.LineStyleData.LinePattern == aaLinePattern.Dash));
                // The weight is read right after the pattern is seen to change, so both are
                // expected to change together.
                Assert.AreEqual(3f, element.LineStyleData.LineWeight);
                viewer.Service.SetValue("Pump1.Running", false);
                Assert.IsTrue(RunningViewer.Until(() => element.LineStyleData.LinePattern == aaLinePattern.Solid));
                Assert.AreEqual(1f, element.LineStyleData.LineWeight);
            }

            var label = new aaTextBox(0, 0, 80, 20) { Name = "Label" };
            // The container is created only to give the label a parent; it is not kept.
            new aaGraphicContainer().Add(label);
            var text = (aaColorChangeTextAnimation)label.Animations.Add(aaAnimationType.TextChangeColor);
            text.Expression.ExpressionString = "Pump1.Running";
            text.FalseFont = new aaFont("Courier New", 14f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 1);
            text.FalseFontUseDefault = false;
            Assert.AreEqual(0, Compile(text).Count);
            // This text animation is saved and loaded by hand rather than through RoundTrip, so no
            // XML comparison is made for it.
            var doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement("Text"));
            text.Save(doc, node, aaXMLFormat.LocalizableProperties);
            var textCopy = (aaColorChangeTextAnimation)NewElement("Copy").Animations.Add(aaAnimationType.TextChangeColor);
            textCopy.Load(node, aaGraphicElement.CurrentGraphicVersion);
            Assert.AreEqual("Courier New", textCopy.FalseFont.Name);
            Assert.IsTrue(textCopy.FalseFont.Bold);
            // TrueFontUseDefault was never touched, so the copy keeps the default flag set for the
            // true font.
            Assert.IsTrue(textCopy.TrueFontUseDefault);
        }

        [TestMethod]
        public void ValueDisplayWritesNumbersInTheElementsTextFormat()
        {
            var readout = new aaTextBox(0, 0, 80, 20) { Name = "Readout" };
            new aaGraphicContainer().Add(readout);
            var valueDisplay = (aaValueDisplayAnimation)readout.Animations.Add(aaAnimationType.ValueDisplay);
            valueDisplay.AnimationDataType = aaAnimationDataType.Analog;
            valueDisplay.Expression.ExpressionString = "Drive1.Status";
            // The compile result is not checked here.
            Compile(valueDisplay);
            using (var viewer = new RunningViewer("Drive1.Status", 0))
            {
                readout = Running(viewer.Show(readout), readout);

                // Bits 4 to 7 of 0xAB in hexadecimal.
                readout.TextFormatInfo.FormatType = ElleLix.Visualization.TextFormatter.ETextFormatType.eHex;
                readout.TextFormatInfo.BitsRange = new ElleLix.Visualization.TextFormatter.BitsRange { Start = 4, End = 7 };
                // The format settings are changed before the value is written, so the new value
                // arrives formatted with them.
                viewer.Service.SetValue("Drive1.Status", 0xAB);
                Assert.IsTrue(RunningViewer.Until(() => readout.TextStyleData.Text == "A"), readout.TextStyleData.Text);

                // Two decimals, right-aligned in six characters.
                readout.TextFormatInfo.FormatType = ElleLix.Visualization.TextFormatter.ETextFormatType.eFixedDegree;
                readout.TextFormatInfo.Precision = 2;
                readout.TextFormatInfo.FixedWidth = true;
                // With precision 2, 3.14159 becomes "3.14", and a fixed width of 6 pads it on the
                // left with two spaces to "  3.14".
                readout.TextStyleData.TextWidth = 6;
                viewer.Service.SetValue("Drive1.Status", 3.14159);
                Assert.IsTrue(RunningViewer.Until(() => readout.TextStyleData.Text == "  3.14"), readout.TextStyleData.Text);
            }
        }
    }
}
