/*
 * Exercises several animation types from start to finish on rectangles built by
 * AnimationTests.NewElement. Each animation is configured and then compiled through
 * AnimationTests.Compile, which returns the list of error texts. RoundTrip then saves it and loads
 * it into a new animation, and it also compares the saved XML of a binary Clone. Runtime tests
 * give the root container a data subscription manager, start it, and push values into the element
 * through Write. They then check position, size, fill, angle, named style and data status. Mouse
 * and key handlers are called directly with built event args, and PopupHost records the popup a
 * show-symbol animation asks for.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// The animations the editor's location, size, orientation, percent fill, slider, hyperlink,
    /// show/hide symbol, data status and trend pen pages edit: configured on an element,
    /// validated, saved to XML (and binary) and loaded into a new animation of their type, then
    /// run the way a graphic runs them.
    /// </summary>
    [TestClass]
    public class NewAnimationTests
    {
        /// <summary>
        /// Delegates to AnimationTests so the elements here are built the same way as there.
        /// </summary>
        private static aaRectangle NewElement(string name)
        {
            return AnimationTests.NewElement(name);
        }

        private static ArrayList Compile(aaAnimation animation)
        {
            return AnimationTests.Compile(animation);
        }

        /// <summary>
        /// The root node is named after the animation's class, and that node's outer XML is the
        /// string the round trips compare.
        /// </summary>
        private static string Xml(aaAnimation animation)
        {
            var doc = new XmlDocument();
            XmlNode node = doc.AppendChild(doc.CreateElement(animation.GetType().Name));
            animation.Save(doc, node, aaXMLFormat.LocalizableProperties);
            return node.OuterXml;
        }

        /// <summary>
        /// Loads the animation's XML into a new animation of its type on another element; the
        /// copy, and a copy made through the binary form, must save the same XML.
        /// </summary>
        private static T RoundTrip<T>(T animation) where T : aaAnimation
        {
            var doc = new XmlDocument();
            doc.LoadXml(Xml(animation));
            // Adding the original's type to a new element creates an animation of the same class,
            // which the cast to T relies on.
            var copy = (T)NewElement("Copy").Animations.Add(animation.Type);
            copy.Load(doc.DocumentElement, aaGraphicElement.CurrentGraphicVersion);
            // The class name is the failure message, so a mismatch names the animation.
            Assert.AreEqual(Xml(animation), Xml(copy), animation.GetType().Name);
            // Clone goes through the binary form, and its saved XML must match as well.
            Assert.AreEqual(Xml(animation), Xml(animation.Clone()), animation.GetType().Name + " (binary)");
            return copy;
        }

        /// <summary>
        /// Assigns the manager to the root container before Startup so that the subscriptions made
        /// while starting go to it. It returns the manager so tests can read written values back.
        /// </summary>
        private static aaDataSubscriptionManager Start(aaGraphicElement element)
        {
            var manager = new aaDataSubscriptionManager();
            aaGraphicContainer root = element.RootContainer;
            root.SubscriptionManager = manager;
            root.Startup(manager, null, root);
            return manager;
        }

        /// <summary>
        /// Writes to the expression's first reference, addressed by the data source ID set at
        /// subscription, with good quality and the current time. The test fails if the element does
        /// not accept the write.
        /// </summary>
        private static void Write(aaGraphicElement element, aaExpression expression, object value)
        {
            aaQuality good = new aaQuality();
            DateTime now = DateTime.Now;
            Assert.IsTrue(element.WriteData(((aaDataSource)expression.ReferenceDataList[0]).m_dataSourceID, new aaData(value), ref good, ref now, element, 0, null));
        }

        [TestMethod]
        public void EachNewAnimationIsConfiguredValidatedSavedAndLoaded()
        {
            var location = (aaLocationHorizontalAnimation)NewElement("Valve").Animations.Add(aaAnimationType.X);
            location.Expression.ExpressionString = "Valve1.Position";
            location.MoveDown.ExpressionString = "250";
            // No errors means the compile succeeded.
            Assert.AreEqual(0, Compile(location).Count);
            var locationCopy = RoundTrip(location);
            Assert.AreEqual("250", locationCopy.MoveDown.ExpressionString);
            // The X animation type loads back as horizontal linear location.
            Assert.AreEqual(aaLocationType.aaLocationHorizontalLinear, locationCopy.LocationType);

            var size = (aaSizeHeightAnimation)NewElement("Bar").Animations.Add(aaAnimationType.Height);
            size.Expression.ExpressionString = "Tank1.Level";
            size.Direction = aaSizeDirectionType.BottomToTop;
            size.PercentMin.ExpressionString = "10";
            Assert.AreEqual(0, Compile(size).Count);
            var sizeCopy = RoundTrip(size);
            Assert.AreEqual(aaSizeDirectionType.BottomToTop, sizeCopy.Direction);
            Assert.AreEqual("10", sizeCopy.PercentMin.ExpressionString);

            var orientation = (aaOrientationAnimation)NewElement("Dial").Animations.Add(aaAnimationType.Rotation);
            orientation.Expression.ExpressionString = "Motor1.Speed";
            orientation.CWRotation.ExpressionString = "270";
            // With this flag the value sets the angle instead of adding to the element's own
            // angle, as the runtime test below shows.
            orientation.ReplaceCurrentAngle = true;
            Assert.AreEqual(0, Compile(orientation).Count);
            var orientationCopy = RoundTrip(orientation);
            Assert.IsTrue(orientationCopy.ReplaceCurrentAngle);
            Assert.AreEqual("270", orientationCopy.CWRotation.ExpressionString);

            var fill = (aaPercentFillVerticalAnimation)NewElement("Tank").Animations.Add(aaAnimationType.PercentFillVert);
            fill.Expression.ExpressionString = "Tank1.Level";
            fill.ValueMax.ExpressionString = "Tank1.Capacity";
            Assert.AreEqual(0, Compile(fill).Count);
            Assert.AreEqual("Tank1.Capacity", RoundTrip(fill).ValueMax.ExpressionString);

            var slider = (aaSliderVerticalAnimation)NewElement("Knob").Animations.Add(aaAnimationType.VerticalSlider);
            slider.Expression.ExpressionString = "Valve1.Setpoint";
            slider.CursorAnchor = aaSliderCursorAnchorType.Center;
            Assert.AreEqual(0, Compile(slider).Count);
            var sliderCopy = RoundTrip(slider);
            // The slider type follows from the VerticalSlider animation type and survives the
            // round trip.
            Assert.AreEqual(aaSliderType.Vertical, sliderCopy.SliderType);
            Assert.AreEqual(aaSliderCursorAnchorType.Center, sliderCopy.CursorAnchor);

            var hyperlink = (aaHyperlinkAnimation)NewElement("Help").Animations.Add(aaAnimationType.Hyperlink);
            hyperlink.Expression.ExpressionString = "www.example.com/help";
            hyperlink.IshttpsProtocol = true;
            hyperlink.ShortcutKey = Keys.F1;
            Assert.AreEqual(0, Compile(hyperlink).Count);
            var hyperlinkCopy = RoundTrip(hyperlink);
            Assert.AreEqual(Keys.F1, hyperlinkCopy.ShortcutKey);
            Assert.AreEqual("https://www.example.com/help", hyperlinkCopy.Url);

            var show = (aaShowSymbolAnimation)NewElement("Details").Animations.Add(aaAnimationType.ShowSymbol);
            show.SymbolExpression.ExpressionString = "PumpFaceplate";
            show.TitleText.ExpressionString = "Pump 1";
            show.Modal = true;
            show.StartLocation = aaSymbolStartLocation.Cursor;
            show.StartSize = aaSymbolWindowSize.DynamicSize;
            // The width is saved and loaded back along with the DynamicSize setting.
            show.StartSizeWidth = 320;
            Assert.AreEqual(0, Compile(show).Count);
            var showCopy = RoundTrip(show);
            Assert.IsTrue(showCopy.Modal);
            Assert.AreEqual(aaSymbolStartLocation.Cursor, showCopy.StartLocation);
            Assert.AreEqual(320, showCopy.StartSizeWidth);
            Assert.AreEqual("Pump 1", showCopy.TitleText.ExpressionString);

            var hide = (aaHideSymbolAnimation)NewElement("Close").Animations.Add(aaAnimationType.HideSymbol);
            // With CloseCurrent off, the element name Details is what is saved and loaded back.
            hide.CloseCurrent = false;
            hide.ElementName = "Details";
            Assert.AreEqual(0, Compile(hide).Count);
            var hideCopy = RoundTrip(hide);
            Assert.IsFalse(hideCopy.CloseCurrent);
            Assert.AreEqual("Details", hideCopy.ElementName);

            var status = new aaStatus(0, 0, 20, 20) { Name = "Status1" };
            NewElement("Pump").OwningContainer.Add(status);
            // An aaStatus element already has a DataStatus animation, so it is fetched by type
            // rather than added.
            var dataStatus = (aaDataStatusAnimation)status.Animations[aaAnimationType.DataStatus];
            var watched = new aaExpression { ExpressionString = "Pump1.Running" };
            // One watched expression plus the names of associated elements, which resolve to
            // elements of the same container through GraphicList.
            dataStatus.SetExpressions(1, new[] { watched }, new ArrayList { "Pump" });
            Assert.AreEqual(0, Compile(dataStatus).Count);
            var dataStatusCopy = RoundTrip(dataStatus);
            Assert.AreEqual(1, dataStatusCopy.ExpressionCount);
            CollectionAssert.AreEqual(new[] { "Pump" }, dataStatusCopy.AssociatedGraphicElements.ToArray());
            // The name Pump resolves to the container's first element, the rectangle NewElement
            // created.
            Assert.AreSame(status.OwningContainer[0], dataStatus.GraphicList["Pump"]);

            var pen = (aaTrendPenAnimation)NewElement("Trend").Animations.Add(aaAnimationType.TrendPen);
            pen.Expression.ExpressionString = "Tank1.Level";
            pen.TimeExpression.ExpressionString = "600";
            pen.PlotType = TrendPenPlotType.StepLine;
            // With autodetection off, the server expression names the historian.
            pen.AutoDetectHistorian = false;
            pen.ServerExpression.ExpressionString = "hist01";
            Assert.AreEqual(0, Compile(pen).Count);
            var penCopy = RoundTrip(pen);
            Assert.AreEqual(TrendPenPlotType.StepLine, penCopy.PlotType);
            Assert.AreEqual("hist01", penCopy.ServerExpression.ExpressionString);
            Assert.IsFalse(penCopy.AutoDetectHistorian);
        }

        [TestMethod]
        public void ValidationReportsWhatTheNewAnimationsNeed()
        {
            var show = (aaShowSymbolAnimation)NewElement("Details").Animations.Add(aaAnimationType.ShowSymbol);
            // Left empty, the show-symbol animation reports one error.
            Assert.AreEqual(1, Compile(show).Count);

            var pen = (aaTrendPenAnimation)NewElement("Trend").Animations.Add(aaAnimationType.TrendPen);
            pen.Expression.ExpressionString = "Tank1.Level";
            // A time of 0 is refused; the error begins with the element name and a dash, and the
            // animation is marked as having errors.
            pen.TimeExpression.ExpressionString = "0";
            StringAssert.Contains((string)Compile(pen)[0], "Trend - ");
            Assert.IsTrue(pen.HasErrors);

            var location = (aaLocationVerticalAnimation)NewElement("Valve").Animations.Add(aaAnimationType.Y);
            location.Expression.ExpressionString = "Valve1.Position";
            // An unclosed parenthesis in a secondary expression gives one error and marks that
            // expression itself.
            location.MoveUp.ExpressionString = "(10";
            Assert.AreEqual(1, Compile(location).Count);
            Assert.IsTrue(location.MoveUp.HasError);
        }

        [TestMethod]
        public void LinearAnimationsMoveSizeFillAndTurnTheirElementAtRuntime()
        {
            aaRectangle element = NewElement("Tank");
            var graphic = element.OwningContainer;
            var location = (aaLocationVerticalAnimation)element.Animations.Add(aaAnimationType.Y);
            location.Expression.ExpressionString = "Tank1.Height";
            location.MoveUp.ExpressionString = "50";
            location.MoveDown.ExpressionString = "0";
            var width = (aaSizeWidthAnimation)element.Animations.Add(aaAnimationType.Width);
            width.Expression.ExpressionString = "Tank1.Width";
            width.Direction = aaSizeDirectionType.RightToLeft;
            var fill = (aaPercentFillVerticalAnimation)element.Animations.Add(aaAnimationType.PercentFillVert);
            fill.Expression.ExpressionString = "Tank1.Level";
            fill.ValueMax.ExpressionString = "Tank1.Capacity";
            var turn = (aaOrientationAnimation)element.Animations.Add(aaAnimationType.Rotation);
            turn.Expression.ExpressionString = "Tank1.Tilt";
            // The element's own angle of 10 is the base that the turn adds to unless it replaces
            // it.
            element.Angle_Internal = 10;
            foreach (aaAnimation animation in new aaAnimation[] { location, width, fill, turn })
                Assert.AreEqual(0, Compile(animation).Count);
            // The animations are compiled before Start so that subscribing sees their references.
            Start(element);

            // The value at the top value (0) moves the element up by its up movement.
            Write(element, location.Expression, 0.0);
            // A value of 0 moves the element up by the full MoveUp of 50, so Y becomes -50; 100
            // maps to MoveDown of 0, so Y becomes 0.
            Assert.AreEqual(-50, element.Y);
            Write(element, location.Expression, 100.0);
            Assert.AreEqual(0, element.Y);

            // Half the width, kept against the right side.
            Write(element, width.Expression, 50.0);
            // 50 halves the width to 50, and RightToLeft moves X to 50, so 50 + 50 keeps the right
            // side at 100.
            Assert.AreEqual(50, element.Width);
            Assert.AreEqual(50, element.X);

            // The fill runs from the capacity, a reference too; values past it are kept at 100 %.
            Write(element, fill.Expression, 30.0);
            // Before Tank1.Capacity has a value, 30 fills to 100 percent. Once the capacity is 60,
            // 30 of 60 gives 50 percent, and 90 lies past 60, so the fill is held at 100.
            Assert.AreEqual(100, element.FillStyleData.VerticalPercentFill);
            Write(element, fill.ValueMax, 60.0);
            Assert.AreEqual(50, element.FillStyleData.VerticalPercentFill);
            // Writing a vertical percent fill also sets the fill behavior to vertical.
            Assert.AreEqual(aaFillBehavior.Vertical, element.FillStyleData.FillBehavior);
            Write(element, fill.Expression, 90.0);
            Assert.AreEqual(100, element.FillStyleData.VerticalPercentFill);

            // The turn is added to the element's own angle unless it replaces it.
            Write(element, turn.Expression, 25.0);
            // 25 of a 0 to 100 range gives 90 degrees, and adding the own 10 makes 100. After
            // ReplaceCurrentAngle, 50 gives 180 outright, so the range spans 360 degrees.
            Assert.AreEqual(10f + 90f, element.Angle);
            turn.ReplaceCurrentAngle = true;
            Write(element, turn.Expression, 50.0);
            Assert.AreEqual(180f, element.Angle);
        }

        [TestMethod]
        public void SliderWritesTheValueOfThePlaceItIsDroppedAt()
        {
            aaRectangle element = NewElement("Knob");
            var slider = (aaSliderHorizontalAnimation)element.Animations.Add(aaAnimationType.HorizontalSlider);
            slider.Expression.ExpressionString = "Valve1.Setpoint";
            slider.MoveUp.ExpressionString = "0";
            slider.MoveDown.ExpressionString = "200";
            Assert.AreEqual(0, Compile(slider).Count);
            aaDataSubscriptionManager manager = Start(element);
            Write(element, slider.Expression, 25.0);
            // 25 of 0 to 100, mapped onto the 0 to 200 pixel range, puts X at 50.
            Assert.AreEqual(50, element.X);

            // Dragged 100 pixels to the right of where it was: from 50 to 150 of 200.
            Assert.IsTrue(slider.OnMouseDown(element.OwningContainer, element, null, new MouseEventArgs(MouseButtons.Left, 1, 70, 30, 0)));
            Assert.IsTrue(slider.OnMouseUp(element.OwningContainer, element, null, new MouseEventArgs(MouseButtons.Left, 1, 170, 30, 0)));
            Assert.AreEqual(75.0, manager.ReadData(((aaDataSource)slider.Expression.ReferenceDataList[0]).m_dataSourceID).Double);
            Assert.AreEqual(150, element.X);

            // Anchored at its centre, the element's middle goes to the mouse, within its range.
            slider.CursorAnchor = aaSliderCursorAnchorType.Center;
            // With the centre anchor, dropping at x 500 lies past the 200-pixel range, so the
            // written value is held at the maximum of 100.
            slider.OnMouseDown(element.OwningContainer, element, null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            slider.OnMouseUp(element.OwningContainer, element, null, new MouseEventArgs(MouseButtons.Left, 1, 500, 0, 0));
            Assert.AreEqual(100.0, manager.ReadData(((aaDataSource)slider.Expression.ReferenceDataList[0]).m_dataSourceID).Double);
        }

        /// <summary>
        /// Implements only what a show-symbol animation uses here. Services, graphics and controls
        /// all return nothing, and ShowPopup keeps the last popup info for the test to read.
        /// </summary>
        private class PopupHost : IGraphicContainerHost, IShowPopupClient
        {
            public aaShowPopupInfo Shown;

            public IaaServices Services
            {
                get { return null; }
            }

            public Stream GetGraphic(aaVisualElementReference visualElementReference, out aaVisualElementReference[] embeddedVisualElementReferences, out aaSymbolInfo symbolInfo)
            {
                embeddedVisualElementReferences = null;
                symbolInfo = null;
                return null;
            }

            public bool GetClientControl(aaVisualElementReference visualElementReference, out string assemblyName, out string controlType, out string vendorName)
            {
                assemblyName = controlType = vendorName = null;
                return false;
            }

            public void ShowPopup(IWin32Window owner, aaShowPopupInfo popupInfo)
            {
                Shown = popupInfo;
            }
        }

        [TestMethod]
        public void ShowSymbolHandsItsPopupToTheHostOnAClickOrItsShortcut()
        {
            aaRectangle element = NewElement("Details");
            var host = new PopupHost();
            element.OwningContainer.GraphicContainerHost = host;
            var show = (aaShowSymbolAnimation)element.Animations.Add(aaAnimationType.ShowSymbol);
            show.SymbolExpression.ExpressionString = "PumpFaceplate";
            show.RelativeTo = aaSymbolRelativeTo.ApplicationWindow;
            show.StartLocation = aaSymbolStartLocation.TopLeft;
            show.StartSize = aaSymbolWindowSize.ContainerPercent;
            show.StartSizePercentage = 50;
            show.ShortcutKey = Keys.F2;
            Start(element);

            // A right-button click does not open the popup and returns false.
            Assert.IsFalse(show.OnMouseUp(element.OwningContainer, element, null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Assert.IsNull(host.Shown);
            // F2 opens the popup, and the host receives translated settings: ApplicationWindow
            // becomes Window, TopLeft becomes TopLeftParent and ContainerPercent becomes
            // RelativeToParent, while the percentage stays 50.
            Assert.IsTrue(show.OnKeyDown(element.OwningContainer, element, null, new KeyEventArgs(Keys.F2)));
            Assert.AreEqual("PumpFaceplate", host.Shown.Name.ExpressionString);
            Assert.AreEqual(aaSymbolRelativeTo.Window, host.Shown.RelativeTo);
            Assert.AreEqual(aaSymbolStartLocation.TopLeftParent, host.Shown.StartLocation);
            Assert.AreEqual(aaSymbolWindowSize.RelativeToParent, host.Shown.StartSize);
            Assert.AreEqual(50, host.Shown.StartSizePercentage);
            // The shortcut is also registered on the element itself.
            CollectionAssert.Contains(new System.Collections.Generic.List<Keys>(element.Shortcuts), Keys.F2);
        }

        [TestMethod]
        public void DataStatusShowsTheWorstQualityOfWhatItWatches()
        {
            aaRectangle pump = NewElement("Pump");
            var visibility = (aaVisibilityAnimation)pump.Animations.Add(aaAnimationType.Visibility);
            visibility.Expression.ExpressionString = "Pump1.Running";
            var status = new aaStatus(0, 0, 20, 20) { Name = "Status1" };
            pump.OwningContainer.Add(status);
            var dataStatus = (aaDataStatusAnimation)status.Animations[aaAnimationType.DataStatus];
            dataStatus.SetExpressions(1, new[] { new aaExpression { ExpressionString = "Pump1.Speed" } }, new ArrayList { "Pump" });
            Compile(visibility);
            Compile(dataStatus);
            aaDataSubscriptionManager manager = Start(status);
            // Subscribes the pump's visibility expression to the same manager so that writes to it
            // are delivered to the pump.
            manager.SubscribeExpression(visibility.Expression, pump, visibility, visibility, string.Empty);

            // The associated element's data has not come yet.
            Write(status, dataStatus.Expressions[0], 40.0);
            // Pump1.Speed has a value but the associated pump's Pump1.Running does not yet, so the
            // status is initializing; once both have good values it becomes good.
            Assert.IsTrue(status.DataStatus.Quality.IsInitializing);
            Write(pump, visibility.Expression, true);
            Write(status, dataStatus.Expressions[0], 41.0);
            Assert.IsTrue(status.DataStatus.Quality.IsGood);

            // A bad value of the associated element's animation makes the status bad.
            aaQuality bad = new aaQuality(OpcQualityMask.StatusBad);
            DateTime now = DateTime.Now;
            // A bad-quality write to the pump's reference, followed by any status write, makes the
            // status bad, so the worst quality among the watched and associated data decides.
            pump.WriteData(((aaDataSource)visibility.Expression.ReferenceDataList[0]).m_dataSourceID, new aaData(false), ref bad, ref now, pump, 0, null);
            Write(status, dataStatus.Expressions[0], 42.0);
            Assert.IsTrue(status.DataStatus.Quality.IsBad);
        }

        [TestMethod]
        public void NamedStyleAnimationGivesTheElementTheStyleOfItsValue()
        {
            var styles = new aaGlobalNamedStyleCollectionInfo();
            // IDs 2 and 3 are what the animation stores; Warning also sets a line weight of 3.
            styles.Add(new aaNamedStyleInfo { Id = 2, Name = "Alarm", FillColor = new aaFillStyle(new aaColor(System.Drawing.Color.Red)) });
            styles.Add(new aaNamedStyleInfo { Id = 3, Name = "Warning", FillColor = new aaFillStyle(new aaColor(System.Drawing.Color.Yellow)), LineWeight = 3 });
            aaRectangle element = NewElement("Tank");
            // The styles reach the element through its container's host.
            element.OwningContainer.GraphicContainerHost = new aaGraphicContainerHost(null, styles);

            var named = (aaNamedStyleAnimation)element.Animations.Add(aaAnimationType.NamedStyle);
            named.Expression.ExpressionString = "Tank1.HiAlarm";
            // The lookup by name ignores case, so alarm finds Alarm, ID 2.
            named.TrueNamedStyle = styles.GetNamedStyleByName("alarm").Id;
            named.TrueNamedUseDefault = false;
            Assert.AreEqual(0, Compile(named).Count);
            var namedCopy = RoundTrip(named);
            Assert.AreEqual((ushort)2, namedCopy.TrueNamedStyle);
            // The false state keeps its default use-default flag.
            Assert.IsTrue(namedCopy.FalseNamedUseDefault);

            Start(element);
            Write(element, named.Expression, true);
            Assert.AreEqual((ushort)2, element.NamedStyleID);
            // True selects style 2: its red fill is applied and marked enforced, while line
            // weight, which Alarm does not set, is not enforced. False with use-default goes back
            // to style 0.
            Assert.AreEqual(System.Drawing.Color.Red.ToArgb(), element.FillStyleData.FillStyle.Color.ToArgb());
            Assert.IsTrue(element.IsElementStyleFillColorEnforced);
            Assert.IsFalse(element.IsElementStyleLineWeightEnforced);
            Write(element, named.Expression, false);
            Assert.AreEqual((ushort)0, element.NamedStyleID);

            // A truth table takes the first row that holds; with none, the element's own style.
            var table = (aaNamedStyleAnimation)NewElement("Level").Animations.Add(aaAnimationType.NamedStyle);
            table.NamedStyleChangeType = aaNamedStyleChangeType.TruthTable;
            table.DataType = GraphicLibraryPublic.aaDataType.Double;
            table.Expression.ExpressionString = "Tank1.Level";
            // Rows are tried in order: above 90 gives style 2 and above 50 gives style 3. 75
            // passes only the second row, giving 3 and its line weight of 3. 95 passes the first
            // row, giving 2. 10 passes neither, giving 0, the element's own style.
            table.SetBreakPoints(2,
                new[] { new aaExpression { ExpressionString = "90" }, new aaExpression { ExpressionString = "50" } },
                new[] { aaBreakpointOperator.GreaterThan, aaBreakpointOperator.GreaterThan },
                new ushort[] { 2, 3 }, new[] { false, false });
            Assert.AreEqual(0, Compile(table).Count);
            var tableCopy = RoundTrip(table);
            Assert.AreEqual(2, tableCopy.BreakpointCount);
            Assert.AreEqual(aaAnimationDataType.TruthTable, tableCopy.AnimationDataType);
            aaGraphicElement level = table.GraphicElement;
            // The second element sits in another container, so it is given the same host to reach
            // the styles.
            level.OwningContainer.GraphicContainerHost = element.OwningContainer.GraphicContainerHost;
            Start(level);
            Write(level, table.Expression, 75.0);
            Assert.AreEqual((ushort)3, level.NamedStyleID);
            Assert.AreEqual(3f, level.LineStyleData.LineWeight);
            Write(level, table.Expression, 95.0);
            Assert.AreEqual((ushort)2, level.NamedStyleID);
            Write(level, table.Expression, 10.0);
            Assert.AreEqual((ushort)0, level.NamedStyleID);
        }

        [TestMethod]
        public void CustomAnimationTakesItsConfigurationControlsErrors()
        {
            aaRectangle element = NewElement("Gauge");
            // Custom animation types come from an index, and different indexes give different
            // types.
            aaAnimationType type = aaCustomAnimation.AnimationTypeFromIndex(1);
            var custom = (aaCustomAnimation)element.Animations.Add(type);
            Assert.AreEqual(type, custom.Type);
            Assert.AreNotEqual(aaCustomAnimation.AnimationTypeFromIndex(0), type);

            // The editor's page answers for the control: it validates on Compiling, reports its
            // errors on UpdateStatus and clears it on Clearing.
            bool controlHasErrors = true, validated = false, cleared = false;
            custom.Compiling += (sender, e) => validated = true;
            // The animation asks its handlers for answers: Compiling to validate, UpdateStatus to
            // fill e.HasErrors and Clearing on reset. While HasErrors is true, compiling reports
            // an error that begins with the element name, and the element's animations turn to the
            // error state.
            custom.UpdateStatus += (sender, e) => e.HasErrors = controlHasErrors;
            custom.Clearing += (sender, e) => cleared = true;

            ArrayList errors = Compile(custom);
            Assert.IsTrue(validated);
            StringAssert.StartsWith((string)errors[0], "Gauge - ");
            Assert.AreEqual(aaAnimationsState.AnimationsWithErrors, element.Animations.State);
            controlHasErrors = false;
            // Once the handler reports no errors, the same animation compiles with none.
            Assert.AreEqual(0, Compile(custom).Count);
            custom.ClearConfigurationAndResetDefaultValues();
            Assert.IsTrue(cleared);
            custom.CustomName = "Needle";
            Assert.AreEqual("Needle", RoundTrip(custom).CustomName);
        }

        [TestMethod]
        public void ActionScriptKeepsItsScriptsAndReportsWhereTheirTextIsBroken()
        {
            var scripts = (aaActionScript)NewElement("Start").Animations.Add(aaAnimationType.ActionScript);
            scripts.SetScriptText(aaScriptType.MouseUp, "Pump1.Command = 1;\nLogMessage(\"started\");", null);
            // The Period overload takes a trigger period of 500, which comes back as TriggerPeriod
            // with frequency enabled.
            scripts.SetScriptText(aaScriptType.Period, "Tank1.Count = Tank1.Count + 1;", 500, 0, null);
            Assert.AreEqual(0, Compile(scripts).Count);
            var copy = RoundTrip(scripts);
            Assert.AreEqual("Tank1.Count = Tank1.Count + 1;", copy[aaScriptType.Period].ScriptText);
            Assert.AreEqual(500, copy[aaScriptType.Period].TriggerPeriod);
            Assert.IsTrue(copy[aaScriptType.Period].isFrequencyEnabled);
            // A script type that was never set reads back as an empty string.
            Assert.AreEqual(string.Empty, copy[aaScriptType.MouseDown].ScriptText);

            scripts.SetScriptText(aaScriptType.MouseDown, "x = 1;\nLogMessage(\"a\";", null);
            StringAssert.StartsWith((string)Compile(scripts)[0], "Start - Action Scripts: MouseDown: ");
            aaScript broken = scripts[aaScriptType.MouseDown];
            Assert.AreEqual(2, broken.ScriptErrorInfo.Line);
            Assert.AreEqual(broken.ScriptSyntaxError, aaGraphicLibraryResource.GetString("Script.Unclosed").Replace("{0}", "("));
            // An unterminated string: compiling that script alone returns false with the
            // open-string resource text.
            scripts.SetScriptText(aaScriptType.MouseDown, "LogMessage(\"a);", null);
            string error;
            Assert.IsFalse(scripts[aaScriptType.MouseDown].Compile(null, null, null, null, out error));
            Assert.AreEqual(aaGraphicLibraryResource.GetString("Script.OpenString"), error);
        }
    }
}
