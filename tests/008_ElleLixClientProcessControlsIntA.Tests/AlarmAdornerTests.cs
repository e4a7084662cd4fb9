using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using ElleLix.Client.ProcessControlsInt.AlarmAdorner;
using ElleLix.Client.ViewApp;
using ElleLix.Visualization.GlobalSettings.StyleTypes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace AlarmAdorner.Tests
{
    [TestClass]
    public class AlarmAdornerTests
    {
        private static readonly object Display = new object();

        [ClassInitialize]
        public static void StartApplication(TestContext context)
        {
            // What the view application's host does: the WPF application, and the alarm data provider as a service.
            new Application();
            new ViewApplication().AddService(typeof(AlarmDataProviderInternal), new AlarmDataProviderInternal());
        }

        private static AlarmAdornerVM Adorn(string reference)
        {
            var viewModel = new AlarmAdornerVM { Adorner = new AlarmAdornerInternal(new UIElement(), Display) };
            viewModel.Reference = reference;
            return viewModel;
        }

        private static void Feed(AlarmDataInternal data, int severity1Acked, int severity1Unacked, int severity1Rtn, int severity2Unacked)
        {
            data.Severity1AckedTotal = severity1Acked;
            data.Severity1UnackedTotal = severity1Unacked;
            data.Severity1RtnTotal = severity1Rtn;
            data.Severity2UnackedTotal = severity2Unacked;
            data.IsConnected = true;
            data.IsGood = true;
            data.IsInitializing = false;
            data.NotifyDataChanged();
        }

        private static Brush NormalBrush(AlarmBorderType type) => AlarmBorderInfo.AlarmBorderInfos[(int)type].NormalBrush;

        [TestMethod]
        public void TotalsAndBorderFollowTheAlarmDataAndTheFilter()
        {
            using (AlarmAdornerVM viewModel = Adorn("Tank1"))
            {
                var changed = new List<string>();
                viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                Assert.AreEqual(0, viewModel.Severity1Total, "nothing is counted while the data initializes");

                Feed(viewModel.AlarmData, 2, 0, 1, 3);

                CollectionAssert.IsSubsetOf(new[] { "Severity1Total", "Severity2Total", "Stroke", "StrokeThickness" }, changed);
                Assert.AreEqual(3, viewModel.Severity1Total);
                Assert.AreEqual(3, viewModel.Severity2Total);
                Assert.IsTrue(viewModel.Severity2IsVisible);
                Assert.AreSame(NormalBrush(AlarmBorderType.UnackSeverity2), viewModel.Stroke, "unacknowledged beats a higher acknowledged severity");

                viewModel.AlarmFilter.IncludeUnacked = false;

                Assert.AreEqual(0, viewModel.Severity2Total);
                Assert.IsFalse(viewModel.Severity2IsVisible);
                Assert.AreSame(NormalBrush(AlarmBorderType.AckSeverity1), viewModel.Stroke);

                viewModel.AlarmFilter.IncludeAcked = false;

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
                var strokes = new BlockingCollection<Brush>();
                viewModel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "Stroke")
                    {
                        strokes.Add(viewModel.Stroke);
                    }
                };
                Feed(viewModel.AlarmData, 0, 1, 0, 0);
                Brush normal = NormalBrush(AlarmBorderType.UnackSeverity1);
                Brush blink = AlarmBorderInfo.AlarmBorderInfos[(int)AlarmBorderType.UnackSeverity1].BlinkBrush;

                // The fast timer ticks every 250 ms: the stroke goes to the blink brush and back.
                var seen = new List<Brush>();
                Brush stroke;
                while ((!seen.Contains(blink) || seen.Last() != normal) && strokes.TryTake(out stroke, 3000))
                {
                    seen.Add(stroke);
                }

                CollectionAssert.Contains(seen, blink);
                Assert.AreSame(normal, seen.Last());

                Feed(viewModel.AlarmData, 1, 0, 0, 0);
                Thread.Sleep(600);

                Assert.AreSame(NormalBrush(AlarmBorderType.AckSeverity1), viewModel.Stroke, "an acknowledged border stays steady");
            }
        }

        [TestMethod]
        public void FalseHidesOrCollapsesAndAnythingElseShows()
        {
            var collapsed = new BooleanToCollapsedVisibilityConverter();
            var hidden = new BooleanToHiddenVisibilityConverter();
            CultureInfo culture = CultureInfo.InvariantCulture;

            Assert.AreEqual(Visibility.Collapsed, collapsed.Convert(false, typeof(Visibility), null, culture));
            Assert.AreEqual(Visibility.Hidden, hidden.Convert(false, typeof(Visibility), null, culture));
            Assert.AreEqual(Visibility.Visible, collapsed.Convert(true, typeof(Visibility), null, culture));
            Assert.AreEqual(Visibility.Visible, hidden.Convert(null, typeof(Visibility), null, culture));
            Assert.IsNull(hidden.ConvertBack(Visibility.Hidden, typeof(bool), null, culture));
        }
    }
}
