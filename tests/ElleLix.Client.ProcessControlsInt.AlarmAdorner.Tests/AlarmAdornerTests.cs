/*
 * Tests of the alarm adorner view model against a live data service. They cover alarm totals and
 * the border brush following the summary attributes and the alarm filter, the blinking of an
 * unacknowledged border, disconnection when the service stops, and a configuration error for an
 * unknown reference. They also check the two boolean-to-visibility converters. The class setup
 * creates the WPF Application and registers the alarm data provider once. Each test then starts a
 * new "Plant" service and a connection to it, and cleanup disposes the connection before stopping
 * the service. Adorn seeds an object's attributes and makes an adorner, and Feed writes four
 * counts and blocks until the view model has used them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Asb.Runtime.V3;
using ElleLix.Client.ProcessControlsInt.AlarmAdorner;
using ElleLix.Client.ViewApp;
using ElleLix.Visualization.Services.RuntimeData.ASBIdataProvider;
using ElleLix.Visualization.GlobalSettings.StyleTypes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AlarmAdorner.Tests
{
    [TestClass]
    public class AlarmAdornerTests
    {
        /// <summary>
        /// Adorn sets each of these to 0 for its reference; the configuration-error test uses a
        /// reference that is never seeded.
        /// </summary>
        private static readonly string[] SummaryAttributes =
        {
            "Severity1AckedTotal", "Severity1UnackedTotal", "Severity1RtnTotal", "Severity2AckedTotal", "Severity2UnackedTotal", "Severity2RtnTotal",
            "Severity3AckedTotal", "Severity3UnackedTotal", "Severity3RtnTotal", "Severity4AckedTotal", "Severity4UnackedTotal", "Severity4RtnTotal", "LocalAlarms",
        };

        /// <summary>
        /// Static because the static helpers Adorn and Feed use it; StartService replaces it for
        /// every test.
        /// </summary>
        private static DataService plant;

        /// <summary>The running display's data connection, which its adorners are handed.</summary>
        private static DataConnection display;

        [ClassInitialize]
        public static void StartApplication(TestContext context)
        {
            // What the view application's host does: the WPF application, and the alarm data provider as a service.
            new Application();
            // Neither object is kept in a field; they are created for the setup they perform.
            new ViewApplication().AddService(typeof(AlarmDataProviderInternal), new AlarmDataProviderInternal());
        }

        [TestInitialize]
        public void StartService()
        {
            // The plant's data service, and a display's data connection to it.
            plant = DataService.Start("Plant");
            display = new DataConnection("Plant");
        }

        [TestCleanup]
        public void StopService()
        {
            // The connection is disposed before its service stops. The disconnect test has already
            // stopped the service, so Stop runs a second time there.
            display.Dispose();
            plant.Stop();
        }

        /// <summary>
        /// An adorner of the reference, whose object in the data service has the summary attributes, all 0.
        /// </summary>
        private static AlarmAdornerVM Adorn(string reference)
        {
            foreach (string attribute in SummaryAttributes)
            {
                // Writes e.g. "Tank1.Severity1AckedTotal" = 0 for all thirteen attributes before
                // the adorner exists.
                plant.SetValue(reference + "." + attribute, 0);
            }

            var viewModel = new AlarmAdornerVM { Adorner = new AlarmAdornerInternal(new UIElement(), display) };
            // Reference is set only after the adorner and its connection are in place.
            viewModel.Reference = reference;
            return viewModel;
        }

        /// <summary>
        /// Writes the reference's alarm counts to the data service and waits until the adorner has told
        /// its whole round of changes (the last is IsConfigError) with them.
        /// </summary>
        private static void Feed(AlarmAdornerVM viewModel, int severity1Acked, int severity1Unacked, int severity1Rtn, int severity2Unacked)
        {
            var updated = new ManualResetEventSlim();
            // Read once; the handler checks the counts on this one AlarmData object.
            AlarmDataInternal data = viewModel.AlarmData;
            PropertyChangedEventHandler told = (s, e) =>
            {
                // Only an IsConfigError notice whose four counts already equal the targets ends
                // the wait, so a round that still carries older values is ignored.
                if (e.PropertyName == nameof(AlarmAdornerVM.IsConfigError)
                    && (data.Severity1AckedTotal, data.Severity1UnackedTotal, data.Severity1RtnTotal, data.Severity2UnackedTotal) == (severity1Acked, severity1Unacked, severity1Rtn, severity2Unacked))
                {
                    updated.Set();
                }
            };
            viewModel.PropertyChanged += told;
            plant.SetValue(viewModel.Reference + ".Severity1AckedTotal", severity1Acked);
            plant.SetValue(viewModel.Reference + ".Severity1UnackedTotal", severity1Unacked);
            plant.SetValue(viewModel.Reference + ".Severity1RtnTotal", severity1Rtn);
            plant.SetValue(viewModel.Reference + ".Severity2UnackedTotal", severity2Unacked);
            // The result of the wait is not checked: on a 3 s timeout Feed returns anyway and the
            // test's own asserts decide.
            updated.Wait(3000);
            // Removed so later feeds do not trigger this handler.
            viewModel.PropertyChanged -= told;
        }

        private static Brush NormalBrush(AlarmBorderType type) => AlarmBorderInfo.AlarmBorderInfos[(int)type].NormalBrush;

        [TestMethod]
        public void TotalsAndBorderFollowTheAlarmDataAndTheFilter()
        {
            using (AlarmAdornerVM viewModel = Adorn("Tank1"))
            {
                var changed = new List<string>();
                viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                Assert.AreEqual(0, viewModel.Severity1Total);

                // Severity 1 has 2 acked, 0 unacked and 1 returned, giving a total of 3. Severity
                // 2 has 3 unacked, giving 3.
                Feed(viewModel, 2, 0, 1, 3);

                Assert.IsTrue(viewModel.IsConnected);

                // Other properties are also notified, so only inclusion is checked.
                CollectionAssert.IsSubsetOf(new[] { "Severity1Total", "Severity2Total", "Stroke", "StrokeThickness" }, changed);
                Assert.AreEqual(3, viewModel.Severity1Total);
                Assert.AreEqual(3, viewModel.Severity2Total);
                Assert.IsTrue(viewModel.Severity2IsVisible);
                Assert.AreSame(NormalBrush(AlarmBorderType.UnackSeverity2), viewModel.Stroke, "unacknowledged beats a higher acknowledged severity");

                // The filter change takes effect without a wait: with no unacked alarms, severity
                // 2 drops to 0 and hides, and the border falls back to acked severity 1.
                viewModel.AlarmFilter.IncludeUnacked = false;

                Assert.AreEqual(0, viewModel.Severity2Total);
                Assert.IsFalse(viewModel.Severity2IsVisible);
                Assert.AreSame(NormalBrush(AlarmBorderType.AckSeverity1), viewModel.Stroke);

                viewModel.AlarmFilter.IncludeAcked = false;

                // Excluding acked too leaves only the single returned alarm: a total of 1, the
                // returned-severity-1 brush and a dash pattern of two entries.
                Assert.AreEqual(1, viewModel.Severity1Total);
                Assert.AreSame(NormalBrush(AlarmBorderType.RtnSeverity1), viewModel.Stroke);
                Assert.AreEqual(2, viewModel.StrokeDashArray.Count(), "a returned alarm's border is dashed");
            }
        }

        [TestMethod]
        public void AnUnacknowledgedBorderBlinksWithTheTimerUntilAcknowledged()
        {
            using (AlarmAdornerVM viewModel = Adorn("Pump7"))
            {
                // Strokes are queued so the loop below can wait for each change with a timeout.
                var strokes = new BlockingCollection<Brush>();
                viewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "Stroke")
                    {
                        strokes.Add(viewModel.Stroke);
                    }
                };
                Feed(viewModel, 0, 1, 0, 0);
                Brush normal = NormalBrush(AlarmBorderType.UnackSeverity1);
                Brush blink = AlarmBorderInfo.AlarmBorderInfos[(int)AlarmBorderType.UnackSeverity1].BlinkBrush;

                // The fast timer ticks every 250 ms: the stroke goes to the blink brush and back.
                var seen = new List<Brush>();
                Brush stroke;
                // Takes strokes until the blink brush has appeared and the latest is the normal
                // one again, or until 3 s pass with no change.
                while ((!seen.Contains(blink) || seen.Last() != normal) && strokes.TryTake(out stroke, 3000))
                {
                    seen.Add(stroke);
                }

                CollectionAssert.Contains(seen, blink);
                Assert.AreSame(normal, seen.Last());

                Feed(viewModel, 1, 0, 0, 0);
                // 600 ms is more than two 250 ms ticks, time enough for a still-blinking border to
                // have changed.
                Thread.Sleep(600);

                Assert.AreSame(NormalBrush(AlarmBorderType.AckSeverity1), viewModel.Stroke, "an acknowledged border stays steady");
            }
        }

        [TestMethod]
        public void AStoppedDataServiceDisconnectsTheAdorner()
        {
            using (AlarmAdornerVM viewModel = Adorn("Valve2"))
            {
                Feed(viewModel, 1, 0, 0, 0);
                Assert.IsTrue(viewModel.IsConnected);
                var disconnected = new ManualResetEventSlim();
                viewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "IsConnected" && !viewModel.IsConnected)
                    {
                        disconnected.Set();
                    }
                };

                // The service is stopped while the connection is still open; the adorner must
                // report the loss by itself.
                plant.Stop();

                Assert.IsTrue(disconnected.Wait(3000));
            }
        }

        [TestMethod]
        public void AReferenceTheDataServiceDoesNotKnowIsAConfigurationError()
        {
            // Built without Adorn, so nothing is seeded for "Ghost3".
            using (var viewModel = new AlarmAdornerVM { Adorner = new AlarmAdornerInternal(new UIElement(), display) })
            {
                var configError = new ManualResetEventSlim();
                viewModel.PropertyChanged += (s, e) =>
                {
                    // Checked on every notice, whatever property it names.
                    if (viewModel.IsConfigError)
                    {
                        configError.Set();
                    }
                };

                viewModel.Reference = "Ghost3";

                Assert.IsTrue(configError.Wait(3000));
                // A configuration error leaves the adorner connected and not bad; the three flags
                // are separate.
                Assert.IsTrue(viewModel.IsConnected);
                Assert.IsFalse(viewModel.IsBad);
            }
        }

        [TestMethod]
        public void FalseHidesOrCollapsesAndAnythingElseShows()
        {
            var collapsed = new BooleanToCollapsedVisibilityConverter();
            var hidden = new BooleanToHiddenVisibilityConverter();
            CultureInfo culture = CultureInfo.InvariantCulture;

            // false gives Collapsed or Hidden depending on the converter.
            Assert.AreEqual(Visibility.Collapsed, collapsed.Convert(false, typeof(Visibility), null, culture));
            Assert.AreEqual(Visibility.Hidden, hidden.Convert(false, typeof(Visibility), null, culture));
            Assert.AreEqual(Visibility.Visible, collapsed.Convert(true, typeof(Visibility), null, culture));
            // Anything but false, null included, gives Visible.
            Assert.AreEqual(Visibility.Visible, hidden.Convert(null, typeof(Visibility), null, culture));
            // ConvertBack gives null rather than a boolean.
            Assert.IsNull(hidden.ConvertBack(Visibility.Hidden, typeof(bool), null, culture));
        }
    }
}
