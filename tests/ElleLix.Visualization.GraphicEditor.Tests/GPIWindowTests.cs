/*
 * Checks the graphic performance index window and its calculator against a stub graphic that
 * reports fixed item counts per kind. The asserts show how the index is derived: each count is
 * multiplied by that kind's milliseconds in Profile, and the index is 10 less the total in
 * seconds, never below zero. The window shows that index in its title area. It lists one row per
 * kind with a nonzero count, sorted by time descending, and header clicks re-sort the rows with a
 * single direction that flips on each click.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElleLix.Visualization.GPI.GPICalculator;
using ElleLix.Visualization.GPI.IGPI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using GPIWindow = ElleLix.Visualization.GraphicEditor.GPI.GPIWindow;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class GPIWindowTests
    {
        // A graphic's counters: how many items of each kind it holds.
        private class Graphic : IGPICounter
        {
            /// <summary>
            /// Returned unchanged to the calculator; the second test replaces it between
            /// calculations.
            /// </summary>
            public CounterItem[] Items;
            public CounterItem[] GetCounterInfo() => Items;
            public void SetMode(SymbolWizardMode mode) { }
        }

        private static CounterItem Count(GPCounterItemType type, int count) => new CounterItem { Type = type, Count = count };

        // Milliseconds one item of each kind takes.
        private static readonly Dictionary<GPCounterItemType, double> Profile = new Dictionary<GPCounterItemType, double>
        {
            { GPCounterItemType.Rectangle, 0.5 }, { GPCounterItemType.Ellipse, 3 }, { GPCounterItemType.Text, 0.2 }, { GPCounterItemType.Blink, 1500 },
        };

        /// <summary>
        /// Each row's formatted cells are joined by ';' and the rows by ' | ', so one string shows
        /// both the values and their order.
        /// </summary>
        private static string Rows(DataGridView grid) =>
            string.Join(" | ", grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(";", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));

        private static void ClickHeader(DataGridView grid, int column)
        {
            // Calls the protected handler that a header click reaches; row index -1 addresses the
            // header row, and the mouse arguments are those of a single left click.
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
        }

        [TestMethod]
        public void WindowShowsTheIndexAndSortsTheCounters()
        {
            var graphic = new Graphic { Items = new[] {
                Count(GPCounterItemType.Rectangle, 40), Count(GPCounterItemType.Ellipse, 3), Count(GPCounterItemType.Text, 3),
                Count(GPCounterItemType.Blink, 2), Count(GPCounterItemType.Line, 0) } };
            using (var window = new GPIWindow(new GPIndexCalculator(graphic, Profile), "Galaxy.Tank"))
            {
                window.Show();
                Application.DoEvents();
                var grid = (DataGridView)window.Controls.Find("datagridCounters", true)[0];

                // The title joins a fixed caption with the name passed in; 10 − 3.0296 = 6.9704,
                // shown rounded to one decimal.
                Assert.AreEqual("Graphic Performance Index - Galaxy.Tank", window.Text);
                // 10 less 3029.6 ms in seconds
                Assert.AreEqual("7.0", window.Controls.Find("GPILabel", true)[0].Text);
                // Time descending by value, "<1" for less than a millisecond; kinds the graphic lacks are left out.
                Assert.AreEqual("Blink;2;3000.0 | Rectangle;40;20.0 | Ellipse;3;9.0 | Text;3;<1", Rows(grid));

                // Clicking the time column reverses the starting descending order: 0.6 ms (Text),
                // 9, 20, 3000.
                ClickHeader(grid, 2);
                Assert.AreEqual("Text;3;<1 | Ellipse;3;9.0 | Rectangle;40;20.0 | Blink;2;3000.0", Rows(grid));
                // One direction for all columns: the next header flips it.
                ClickHeader(grid, 0);
                // The name column comes out descending because the shared direction flipped again:
                // Text, Rectangle, Ellipse, Blink.
                Assert.AreEqual("Text;3;<1 | Rectangle;40;20.0 | Ellipse;3;9.0 | Blink;2;3000.0", Rows(grid));
                ClickHeader(grid, 1);
                // The count column flips back to ascending, giving 2, 3, 3, 40, and its header
                // glyph shows that direction.
                Assert.AreEqual("Blink;2;3000.0 | Ellipse;3;9.0 | Text;3;<1 | Rectangle;40;20.0", Rows(grid));
                Assert.AreEqual(SortOrder.Ascending, grid.Columns[1].HeaderCell.SortGlyphDirection);
            }
        }

        [TestMethod]
        public void IndexFallsWithTheTimeAndStopsAtZero()
        {
            var graphic = new Graphic { Items = new[] { Count(GPCounterItemType.Rectangle, 10000) } };
            // 10000 × 0.5 ms = 5 s, leaving 10 − 5 = 5.
            Assert.AreEqual(5.0, new GPIndexCalculator(graphic, Profile).GetGPI(), 1e-9);
            graphic.Items = new[] { Count(GPCounterItemType.Blink, 7) };
            // 7 × 1500 ms = 10.5 s would give −0.5, so the index stops at 0.
            Assert.AreEqual(0.0, new GPIndexCalculator(graphic, Profile).GetGPI());
            graphic.Items = new[] { Count(GPCounterItemType.Path, 7) };
            // Path has no entry in Profile and adds no time, so the index stays at the full 10.
            Assert.AreEqual(10.0, new GPIndexCalculator(graphic, Profile).GetGPI());
        }
    }
}
