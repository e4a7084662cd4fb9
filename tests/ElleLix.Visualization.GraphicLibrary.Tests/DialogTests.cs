/*
 * Opens the graphic library's runtime dialogs on a one-rectangle graphic and reads back the values
 * they show, then checks which writes the analog and elapsed time inputs let through. The input
 * dialogs take their value from a user input link initialized with the graphic, a data value, a
 * data source id and the rectangle. The write tests compile an expression, subscribe it with an
 * aaDataSubscriptionManager and take the id from its first reference, so that the link writes to
 * that subscription. The elapsed time tests run the dialog modally and drive it from its Shown
 * event, with the Plant data service running or stopped as each case needs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Asb.Runtime.V3;
using ElleLix.UOP.UI.GraphicWindow;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// The library's dialogs opened the way a running graphic opens them, with a value set on
    /// each.
    /// </summary>
    [TestClass]
    public class DialogTests
    {
        private static string TextOf(Control form, string name)
        {
            // This is the first match of a recursive search by name; a missing control throws
            // IndexOutOfRangeException.
            return form.Controls.Find(name, true)[0].Text;
        }

        private static void ShowAndPump(Control control)
        {
            control.Show();
            // Pending messages from showing are pumped before any control is read.
            Application.DoEvents();
        }

        [TestMethod]
        public void EachDialogOpensAndShowsItsValue()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(0, 0, 10, 10) { Name = "Tank" };
            graphic.Add(rect);

            using (var error = new ErrorDialog("Value out of range"))
            {
                ShowAndPump(error);
                Assert.AreEqual("Value out of range", TextOf(error, "lblErrorMsg"));
            }

            // With true as the first argument, the label asserted reads "Verifier User Name:".
            using (var login = new LoginInfoDlg(true, graphic))
            {
                ShowAndPump(login);
                Assert.AreEqual("Verifier User Name:", TextOf(login, "lblVerifiedUserName"));
            }

            var analogLink = new aaAnalogUserInputLink { UserMessage = "Enter speed", MinValue = 0, MaxValue = 100 };
            analogLink.Initialize(graphic, new aaData(42.5), 1, rect);
            using (var analog = new AnalogUserInput())
            {
                analog.Initialize(graphic, analogLink);
                ShowAndPump(analog);
                // The expected text uses the current culture's formatting, so the check holds
                // under any decimal separator.
                Assert.AreEqual(42.5.ToString(), TextOf(analog, "txtCurrentValue"));
                Assert.AreEqual("100", TextOf(analog, "txtMaxValue"));
                Assert.AreEqual("Enter speed", TextOf(analog, "txtMessage"));
            }

            var elapsedLink = new aaElapsedTimeUserInputLink { UserMessage = "Run time" };
            // This is 1 day, 2 h, 3 min, 4 s and 5 ms, so the days field must show 1 and the
            // minutes field 3.
            elapsedLink.Initialize(graphic, new aaData(new TimeSpan(1, 2, 3, 4, 5)), 1, rect);
            using (var elapsed = new ElapsedTimeUserInput())
            {
                elapsed.Initialize(graphic, elapsedLink, new aaLocalizedTimeInputStrings());
                ShowAndPump(elapsed);
                Assert.AreEqual(1m, ((NumericUpDown)elapsed.Controls.Find("m_daysNumericUpDown", true)[0]).Value);
                Assert.AreEqual(3m, ((NumericUpDown)elapsed.Controls.Find("m_minuteNumericUpDown", true)[0]).Value);
            }

            using (var text = new UserInputTextBox())
            {
                text.Initialize(rect, elapsedLink);
                ShowAndPump(text);
                // The text box shows the TimeSpan in its constant format, d.hh:mm:ss.fffffff, so 5
                // ms appears as .0050000.
                Assert.AreEqual("1.02:03:04.0050000", TextOf(text, "m_textBox"));
            }

            using (var window = new Form { Size = new Size(400, 300) })
            {
                var canvas = new DesignerScrollPanel { Dock = DockStyle.Fill };
                var zoom = new ZoomControl { Dock = DockStyle.Bottom };
                window.Controls.Add(canvas);
                window.Controls.Add(zoom);
                // Linked to the canvas's display control, so a zoom on that control shows up in
                // the zoom bar.
                zoom.DisplayControl = canvas.m_DisplayControl;
                ShowAndPump(window);
                canvas.m_DisplayControl.Zoom(2.5f);
                var zoomStrip = (ToolStrip)zoom.Controls.Find("toolStripPanZoom", true)[0];
                // A scale of 2.5 shows as "250" in the percent box.
                Assert.AreEqual("250", zoomStrip.Items["cbxZoomPercent"].Text);
                canvas.m_DisplayControl.Zoom(0.1f);
                // Asking for 0.1 leaves the scale at 1, which is neither the 0.1 asked for nor the
                // 2.5 before it.
                Assert.AreEqual(1f, canvas.m_DisplayControl.ZoomScale);

                var tooltip = new aaToolTipWindow { Text = "Tank level 42 %" };
                window.Controls.Add(tooltip);
                Application.DoEvents();
                tooltip.Refresh();
                // The width is read after a pump and a refresh, once the text has been set and
                // painted.
                Assert.IsTrue(tooltip.Width > 20);

                using (var band = new Rubberband(new Point(10, 10), window))
                {
                    ShowAndPump(band);
                    // Started at (10, 10) in the window, the band is as large as the window's
                    // client area.
                    Assert.AreEqual(window.ClientSize, band.Size);
                }
            }
        }

        [TestMethod]
        public void AnalogInputWritesOnlyValuesWithinItsLimits()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(0, 0, 10, 10) { Name = "Tank" };
            graphic.Add(rect);
            var manager = new aaDataSubscriptionManager();
            graphic.SubscriptionManager = manager;
            var setPoint = new aaExpression { ExpressionString = "Tank1.SetPoint" };
            string message;
            setPoint.Compile(null, rect, aaCompileContext.Animation, false, null, out message);
            manager.SubscribeExpression(setPoint, rect, null, null, string.Empty);
            // The link writes through this id, so ReadData with the same id shows what the dialog
            // wrote.
            int id = ((aaDataSource)setPoint.ReferenceDataList[0]).m_dataSourceID;

            var link = new aaAnalogUserInputLink { MinValue = 0, MaxValue = 100 };
            link.Initialize(graphic, new aaData(42.0), id, rect);
            using (var analog = new AnalogUserInput())
            {
                analog.Initialize(graphic, link);
                // 150 is above MaxValue 100, so the dialog gets no result and nothing is written.
                analog.BypassDialog("150");
                Assert.AreEqual(DialogResult.None, analog.DialogResult);
                Assert.IsNull(manager.ReadData(id));
                // Text that is not a number is refused the same way.
                analog.BypassDialog("abc");
                Assert.AreEqual(DialogResult.None, analog.DialogResult);
                // 55 lies within 0 to 100, so the dialog ends with OK and the value reaches both
                // the manager and the subscribed expression.
                analog.BypassDialog("55");
                Assert.AreEqual(DialogResult.OK, analog.DialogResult);
                Assert.AreEqual(55.0, manager.ReadData(id).Double);
                Assert.AreEqual(55.0, setPoint.m_expressionValue.Double);
            }
        }

        /// <summary>
        /// An elapsed time input link on Pump1.RunTime, at 5 minutes, whose writes go to the
        /// running data service "Plant".
        /// </summary>
        private static aaElapsedTimeUserInputLink RunTimeLink(out aaGraphicContainer graphic)
        {
            graphic = new aaGraphicContainer();
            var rect = new aaRectangle(0, 0, 10, 10) { Name = "Pump" };
            graphic.Add(rect);
            // The data provider is named Plant, the name under which the tests start their
            // DataService.
            var manager = new aaDataSubscriptionManager { m_dataProviderManager = new DataProvider("Plant", 20) };
            graphic.SubscriptionManager = manager;
            var runTime = new aaExpression { ExpressionString = "Pump1.RunTime" };
            string message;
            runTime.Compile(null, rect, aaCompileContext.Animation, false, null, out message);
            manager.SubscribeExpression(runTime, rect, null, null, string.Empty);
            int id = ((aaDataSource)runTime.ReferenceDataList[0]).m_dataSourceID;

            var link = new aaElapsedTimeUserInputLink();
            // The link starts at 5 minutes, and the tests check that it keeps this value when the
            // write does not go through.
            link.Initialize(graphic, new aaData(TimeSpan.FromMinutes(5)), id, rect);
            return link;
        }

        [TestMethod]
        public void ElapsedTimeInputStaysOpenWithItsTimeWhenTheWriteFails()
        {
            // The service is running when the dialog opens and is stopped inside it, just before
            // OK.
            var service = DataService.Start("Plant");
            aaGraphicContainer graphic;
            aaElapsedTimeUserInputLink link = RunTimeLink(out graphic);
            using (var elapsed = new ElapsedTimeUserInput())
            {
                elapsed.Initialize(graphic, link, new aaLocalizedTimeInputStrings());
                var minutes = (NumericUpDown)elapsed.Controls.Find("m_minuteNumericUpDown", true)[0];
                bool openAfterError = false;
                var closeMessage = new Timer { Interval = 200 };
                closeMessage.Tick += (s, e) =>
                {
                    Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != elapsed && f.Visible);
                    if (shown != null)
                        shown.Close();
                };
                // BeginInvoke from Shown runs these actions inside ShowDialog's message loop,
                // after the dialog is up.
                elapsed.Shown += (s, e) => elapsed.BeginInvoke(new Action(() =>
                {
                    // The data service stops while the dialog is open, so the write throws.
                    service.Stop();
                    minutes.Value = 20;
                    // PerformClick does not return while a window it opens is modal. This timer
                    // ticks inside that window's loop and closes any visible form other than the
                    // dialog, so the click can come back.
                    closeMessage.Start();
                    ((Button)elapsed.Controls.Find("btnOK", true)[0]).PerformClick();
                    closeMessage.Stop();
                    // Read before DialogResult is set, because setting it ends ShowDialog.
                    openAfterError = elapsed.Visible;
                    // Cancel ends the modal loop, so ShowDialog returns and the assertions run.
                    elapsed.DialogResult = DialogResult.Cancel;
                }));
                elapsed.ShowDialog();
                closeMessage.Dispose();
                Assert.IsTrue(openAfterError);
                // The 20 entered stays in the field, while the link still holds 5 minutes.
                Assert.AreEqual(20m, minutes.Value);
                Assert.AreEqual(TimeSpan.FromMinutes(5), link.Value);
            }
        }

        [TestMethod]
        public void ElapsedTimeInputStaysOpenWhenTheServiceRefusesTheWrite()
        {
            // The service does not hold Pump1.RunTime, so it refuses the write.
            var service = DataService.Start("Plant");
            aaGraphicContainer graphic;
            aaElapsedTimeUserInputLink link = RunTimeLink(out graphic);
            using (var elapsed = new ElapsedTimeUserInput())
            {
                elapsed.Initialize(graphic, link, new aaLocalizedTimeInputStrings());
                bool openAfterRefusal = false;
                // As in the previous test, the actions run inside the modal loop once the dialog
                // shows.
                elapsed.Shown += (s, e) => elapsed.BeginInvoke(new Action(() =>
                {
                    ((NumericUpDown)elapsed.Controls.Find("m_minuteNumericUpDown", true)[0]).Value = 20;
                    ((Button)elapsed.Controls.Find("btnOK", true)[0]).PerformClick();
                    openAfterRefusal = elapsed.Visible;
                    elapsed.DialogResult = DialogResult.Cancel;
                }));
                // ShowDialog returns the Cancel set by the handler, not OK.
                Assert.AreEqual(DialogResult.Cancel, elapsed.ShowDialog());
                Assert.IsTrue(openAfterRefusal);
                // The service holds no value for Pump1.RunTime, so nothing was written.
                Assert.IsNull(service.GetValue("Pump1.RunTime"));
                Assert.AreEqual(TimeSpan.FromMinutes(5), link.Value);
            }
            // Stopped only after the dialog is disposed, since the write needed it running.
            service.Stop();
        }
    }
}
