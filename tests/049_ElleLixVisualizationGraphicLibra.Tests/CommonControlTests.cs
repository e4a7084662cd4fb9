using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// The common controls placed in a graphic as the editor places them: created, given bounds,
    /// initialized in the graphic and shown in a window, with a value set on each.
    /// </summary>
    [TestClass]
    public class CommonControlTests
    {
        [TestMethod]
        public void EachCommonControlOpensAndShowsItsValue()
        {
            var graphic = new aaGraphicContainer { DesignMode = aaDesignMode.Design };
            using (var window = new Form { Size = new Size(320, 520) })
            {
                var date = new DateTime(2020, 5, 17);
                var cases = new Tuple<aaControlBase, object, Func<Control, string>>[]
                {
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaCheckBox(), true, c => ((CheckBox)c).Checked.ToString()),
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaEditBox(), "Hello", c => c.Text),
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaListBox(), "Beta", c => ((ListBox)c).SelectedItem.ToString()),
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaComboBox(), "Beta", c => c.Text),
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaRadioButtonGroup(), "Beta", c => ((RadioButton)c.Controls[1]).Checked.ToString()),
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaDateTimePicker(), date, c => ((DateTimePicker)c).Value.ToString("yyyy-MM-dd")),
                    Tuple.Create<aaControlBase, object, Func<Control, string>>(new aaCalendarControl(), date, c => ((MonthCalendar)c).SelectionStart.ToString("yyyy-MM-dd")),
                };
                string[] expected = { "True", "Hello", "Beta", "Beta", "True", "2020-05-17", "2020-05-17" };

                int top = 5;
                foreach (var item in cases)
                {
                    aaControlBase element = item.Item1;
                    int height = element is aaCalendarControl ? 170 : (element is aaListBox || element is aaRadioButtonGroup ? 60 : 24);
                    element.m_boundingRect = new aaRectangleStruct(new RectangleF(5, top, 250, height));
                    graphic.Add(element);
                    Assert.IsTrue(element.Initialize(graphic, graphic, graphic.SharedAmbientData, false), element.GetType().Name);
                    var list = element.Animations[element.RequiredAnimation] as aaListAnimation;
                    if (list != null)
                    {
                        list.AddItem("Alpha");
                        list.AddItem("Beta");
                        list.AddItem("Gamma");
                    }
                    window.Controls.Add(element.Control);
                    element.Value = item.Item2;
                    top += height + 5;
                }
                window.Show();
                Application.DoEvents();

                for (int i = 0; i < cases.Length; i++)
                {
                    Assert.IsTrue(cases[i].Item1.Control.Visible, cases[i].Item1.GetType().Name);
                    Assert.AreEqual(expected[i], cases[i].Item3(cases[i].Item1.Control), cases[i].Item1.GetType().Name);
                }
                Assert.AreEqual("Beta", cases[3].Item1.Value);
            }
        }

        [TestMethod]
        public void ListAnimationKeepsItsItemsAndTheirOrder()
        {
            var list = new aaComboBox();
            var items = (aaListAnimation)list.Animations[aaAnimationType.ComboBox];
            items.AddItem("Pump");
            items.AddItem("Fan");
            items.Sorted = true;
            Assert.AreEqual(1, items.InsertItem(0, "Motor"));
            Assert.AreEqual("Fan", items.GetItem(0));
            Assert.AreEqual(2, items.FindItem("pump", true));
            Assert.AreEqual(-1, items.FindItem("pump", false));
            items.SetItemData(2, 7);
            Assert.AreEqual(7, items.GetItemData(2));
            items.DeleteItem(0);
            Assert.AreEqual(string.Empty, items.GetItem(5));

            string file = System.IO.Path.GetTempFileName();
            items.SaveList(file);
            items.Clear();
            items.LoadList(file);
            System.IO.File.Delete(file);
            CollectionAssert.AreEqual(new[] { "Motor", "Pump" }, Array.ConvertAll(items.SortedItems, x => x.Caption));
        }
    }
}
