/*
 * Exercises the library's common controls in three ways. The first test places every control in a
 * design-mode graphic, shows them in a form and reads the value each native control displays.
 * Other tests show that a control without a window keeps its state through binary and XML loading,
 * and that a list animation keeps, sorts, finds, saves and reloads its items. The last tests
 * compile animations, start a runtime graphic, and feed data in through WriteData. The SourceID
 * helper turns a compiled expression into the data-source id that WriteData and the subscription
 * manager's ReadData are keyed by.
 */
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
            // One design-mode graphic holds every element, so each Initialize call below gets the
            // same container and shared ambient data.
            var graphic = new aaGraphicContainer { DesignMode = aaDesignMode.Design };
            using (var window = new Form { Size = new Size(320, 520) })
            {
                var date = new DateTime(2020, 5, 17);
                // Each case pairs an element with the value to give it and a function that reads
                // the shown value back off that element's native control.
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
                // The expected texts follow the order of the cases, index for index. For the radio
                // group, Controls[1] is the second button, which holds "Beta", the second of the
                // three items added below, so it must read "True".
                string[] expected = { "True", "Hello", "Beta", "Beta", "True", "2020-05-17", "2020-05-17" };

                // Elements are stacked down the form, each one starting 5 pixels below the
                // previous. For example, the check box sits at 5 with height 24, so the edit box
                // starts at 34 and the list box at 63.
                int top = 5;
                foreach (var item in cases)
                {
                    aaControlBase element = item.Item1;
                    // The calendar needs 170 pixels and the list box and radio group need 60,
                    // while the rest get 24. Stacked, the calendar starts at 251 and ends at 421,
                    // which lies within the 520-pixel form.
                    int height = element is aaCalendarControl ? 170 : (element is aaListBox || element is aaRadioButtonGroup ? 60 : 24);
                    element.m_boundingRect = new aaRectangleStruct(new RectangleF(5, top, 250, height));
                    // The element joins the graphic before it is initialized against that same
                    // graphic.
                    graphic.Add(element);
                    // The type name is the failure message, so a failing case names its control.
                    Assert.IsTrue(element.Initialize(graphic, graphic, graphic.SharedAmbientData, false), element.GetType().Name);
                    // Only elements whose required animation is a list animation get items; for
                    // the others the as cast yields null and the block is skipped. The items exist
                    // before Value is set, so "Beta" can be matched.
                    var list = element.Animations[element.RequiredAnimation] as aaListAnimation;
                    if (list != null)
                    {
                        list.AddItem("Alpha");
                        list.AddItem("Beta");
                        list.AddItem("Gamma");
                    }
                    // The native control is put in the form before Show, so it is shown along with
                    // the form.
                    window.Controls.Add(element.Control);
                    element.Value = item.Item2;
                    top += height + 5;
                }
                window.Show();
                // Pumping the pending messages lets the form and its controls handle their
                // creation and show messages before the checks read them.
                Application.DoEvents();

                for (int i = 0; i < cases.Length; i++)
                {
                    Assert.IsTrue(cases[i].Item1.Control.Visible, cases[i].Item1.GetType().Name);
                    Assert.AreEqual(expected[i], cases[i].Item3(cases[i].Item1.Control), cases[i].Item1.GetType().Name);
                }
                // cases[3] is the combo box, and its element-level Value must agree with the text
                // shown in the control.
                Assert.AreEqual("Beta", cases[3].Item1.Value);
            }
        }

        [TestMethod]
        public void CheckBoxWithoutControlKeepsAndSavesItsState()
        {
            // A UI-less element has no control; its values live in its fields.
            var saved = new aaCheckBox { Name = "Start" };
            // Without a control, Checked must still read back what was set.
            saved.Checked = true;
            Assert.IsTrue(saved.Checked);
            var stream = new System.IO.MemoryStream();
            saved.Save(new System.IO.BinaryWriter(stream));
            // The writer left the stream at its end, so it is rewound before the loader reads it
            // from the start.
            stream.Position = 0;
            var loaded = new aaCheckBox();
            loaded.Load(new System.IO.BinaryReader(stream));
            Assert.IsTrue(loaded.Checked);
            Assert.AreEqual("Start", loaded.Name);
        }

        [TestMethod]
        public void EditBoxLoadedWithoutControlKeepsItsSettings()
        {
            var doc = new System.Xml.XmlDocument();
            // The XML attribute MaxChars is expected to land in the MaxLength property.
            doc.LoadXml("<EditBox Name=\"Note\" ReadOnly=\"true\" Multiline=\"false\" MaxChars=\"20\"/>");
            var edit = new aaEditBox();
            edit.Load(doc.DocumentElement, aaGraphicElement.CurrentGraphicVersion);
            Assert.IsTrue(edit.ReadOnly);
            Assert.IsFalse(edit.Multiline);
            Assert.AreEqual(20, edit.MaxLength);
        }

        [TestMethod]
        public void ListAnimationKeepsItsItemsAndTheirOrder()
        {
            // The combo box is never initialized, so its list animation works with no window
            // behind it.
            var list = new aaComboBox();
            var items = (aaListAnimation)list.Animations[aaAnimationType.ComboBox];
            items.AddItem("Pump");
            items.AddItem("Fan");
            // Turning on ascending sort orders the items as Fan, Pump.
            items.Sort = SortOrder.Ascending;
            // Inserting at index 0 still files "Motor" by sort order, between Fan and Pump, so the
            // returned index is 1.
            Assert.AreEqual(1, items.InsertItem(0, "Motor"));
            Assert.AreEqual("Fan", items.GetItem(0));
            // With the flag true, lowercase "pump" finds "Pump" at index 2; with the flag false it
            // finds nothing and gives -1.
            Assert.AreEqual(2, items.FindItem("pump", true));
            Assert.AreEqual(-1, items.FindItem("pump", false));
            items.SetItemData(2, 7);
            Assert.AreEqual(7, items.GetItemData(2));
            // Deleting Fan leaves Motor and Pump, so index 5 is out of range and reads as an empty
            // string.
            items.DeleteItem(0);
            Assert.AreEqual(string.Empty, items.GetItem(5));

            // The list is round-tripped through a temporary file, and the clear in between shows
            // that the reloaded items come from the file.
            string file = System.IO.Path.GetTempFileName();
            items.SaveList(file);
            items.Clear();
            items.LoadList(file);
            System.IO.File.Delete(file);
            CollectionAssert.AreEqual(new[] { "Motor", "Pump" }, Array.ConvertAll(items.SortedItems, x => x.Caption));
        }

        /// <summary>
        /// Needs a compiled expression with at least one reference. Its first reference, cast to a
        /// data source, supplies the id used by WriteData and ReadData.
        /// </summary>
        private static int SourceID(aaExpression expression)
        {
            return ((aaDataSource)expression.ReferenceDataList[0]).m_dataSourceID;
        }

        [TestMethod]
        public void ControlAnimationsFollowTheirSettingsAndSubmitOnTrigger()
        {
            // A runtime graphic is used here, unlike the design-mode one in the first test.
            var graphic = new aaGraphicContainer { DesignMode = aaDesignMode.Runtime };
            var checkBox = new aaCheckBox { Name = "Start" };
            graphic.Add(checkBox);
            var configured = (aaCheckBoxAnimation)checkBox.Animations[aaAnimationType.CheckBox];
            configured.ValueExpression.ExpressionString = "Pump1.Command";
            configured.TriggerExpression.ExpressionString = "Pump1.Submit";
            configured.SubmitOnTrigger = true;
            configured.OverrideCaption = true;
            configured.TitleExpression.ExpressionString = "Pump1.Label";

            // The editor's configuration comes back from the animation's XML form.
            var doc = new System.Xml.XmlDocument();
            var node = doc.AppendChild(doc.CreateElement("CheckBox"));
            // Saving with the localizable-properties format has to carry the trigger, submit,
            // caption and title settings, which the freshly loaded animation is then checked for.
            configured.Save(doc, node, aaXMLFormat.LocalizableProperties);
            var animation = new aaCheckBoxAnimation(checkBox);
            animation.Load(node, aaGraphicElement.CurrentGraphicVersion);
            Assert.IsTrue(animation.SubmitOnTrigger && animation.OverrideCaption);
            Assert.AreEqual("Pump1.Submit", animation.TriggerExpression.ExpressionString);
            // The loaded copy, not the configured one, is added to the element and compiled below,
            // so the runtime behaviour comes from what was read back.
            checkBox.Animations.Add(animation);

            var calendar = new aaCalendarControl { Name = "Day" };
            graphic.Add(calendar);
            var dates = (aaCalendarAnimation)calendar.Animations[aaAnimationType.Calendar];
            dates.MinDateExpression.ExpressionString = "Plant.FirstDay";

            var errors = new System.Collections.ArrayList();
            // Both animations are compiled into one shared error list, which is joined into the
            // failure message.
            foreach (aaAnimation a in new aaAnimation[] { animation, dates })
                Assert.IsTrue(a.Compile(new aaExpressionClientScriptCompiler(), a.GraphicElement, false, new aaCompiledData(false) { Errors = errors }), string.Join("; ", errors.ToArray()));
            Assert.IsTrue(checkBox.Initialize(graphic, graphic, graphic.SharedAmbientData, false));
            Assert.IsTrue(calendar.Initialize(graphic, graphic, graphic.SharedAmbientData, false));
            var manager = new aaDataSubscriptionManager();
            graphic.SubscriptionManager = manager;
            // Startup runs after compile and Initialize, with the manager both assigned to the
            // graphic and passed in.
            graphic.Startup(manager, null, graphic);

            aaQuality good = new aaQuality();
            DateTime now = DateTime.Now;
            // Because OverrideCaption is set, data arriving on the title's source replaces the
            // caption.
            checkBox.WriteData(SourceID(animation.TitleExpression), new aaData("Run pump"), ref good, ref now, checkBox, 0, null);
            Assert.AreEqual("Run pump", checkBox.Caption);
            var firstDay = new DateTime(2021, 3, 1);
            calendar.WriteData(SourceID(dates.MinDateExpression), new aaData(firstDay), ref good, ref now, calendar, 0, null);
            Assert.AreEqual(firstDay, calendar.MinDate);

            // The user's choice waits for the trigger.
            int command = SourceID(animation.ValueExpression);
            ((CheckBox)checkBox.Control).Checked = true;
            // Checking the box alone writes nothing, because SubmitOnTrigger holds the value back
            // until the trigger fires.
            Assert.IsNull(manager.ReadData(command));
            // A true value on the trigger's source submits the pending check state to the value's
            // source.
            checkBox.WriteData(SourceID(animation.TriggerExpression), new aaData(true), ref good, ref now, checkBox, 0, null);
            Assert.IsTrue(manager.ReadData(command).Boolean);
        }

        [TestMethod]
        public void ArrayAndEnumListsTakeTheirItemsFromTheirAttributes()
        {
            // An in-memory configuration repository supplies Tank1 with an integer array
            // attribute, an enumeration attribute and the enumeration's strings.
            var configuration = new GalaxyProxy.GalaxyRepository();
            GalaxyProxy.GalaxyObject tank = configuration.AddObject("Tank1", "Area1.Tank1", null);
            tank.AddAttribute("Levels", new[] { 10, 20 }, ElleLix.Core.MxDataType.MxInteger, ElleLix.Core.MxAttributeCategory.Cfg);
            tank.AddAttribute("Mode", 1, ElleLix.Core.MxDataType.MxQualifiedEnum, ElleLix.Core.MxAttributeCategory.Cfg);
            tank.AddAttribute("Mode.Enum", new[] { "Off", "Auto" }, ElleLix.Core.MxDataType.MxString, ElleLix.Core.MxAttributeCategory.Cfg);

            // What the editor's array and enumeration pages look up for "Me." references.
            string objectName, attributeName;
            bool isTemplate;
            // "Me" resolves to the object name passed in, Tank1, and the array brackets are
            // dropped from the attribute name, leaving "Levels".
            Assert.IsTrue(aaListAnimation.ResolveReferenceString(configuration, "Me.Levels[]", "Tank1", out objectName, out attributeName, out isTemplate));
            Assert.AreEqual("Tank1", objectName);
            Assert.AreEqual("Levels", attributeName);
            ElleLix.Core.MxDataType dataType;
            ElleLix.Core.MxAttributeCategory category;
            Assert.IsTrue(aaListAnimation.GetReferenceTypeAndCategory(configuration, objectName, "Mode", out dataType, out category));
            string reason;
            // An enumeration attribute suits an Enum list but not an Array list.
            Assert.IsTrue(aaListAnimation.IsValidDataType(aaAnimationDataType.Enum, dataType, false, out reason));
            Assert.IsFalse(aaListAnimation.IsValidDataType(aaAnimationDataType.Array, dataType, false, out reason));
            short color, patternColor;
            // The two strings of Mode.Enum give an array size of 2.
            Assert.AreEqual(2, aaListAnimation.GetEnumStrings(configuration, objectName, "Mode", 0, out color, out patternColor).ArraySize);
            // Pump9 is not in the repository, so the reference fails to resolve.
            Assert.IsFalse(aaListAnimation.ResolveReferenceString(configuration, "Pump9.Levels", "Tank1", out objectName, out attributeName, out isTemplate));

            var graphic = new aaGraphicContainer { DesignMode = aaDesignMode.Runtime };
            var combo = new aaComboBox { Name = "Levels" };
            graphic.Add(combo);
            var list = (aaComboBoxAnimation)combo.Animations[aaAnimationType.ComboBox];
            list.AnimationDataType = aaAnimationDataType.Array;
            list.ItemExpression.ExpressionString = "Tank1.Levels";
            list.ItemDataType = ElleLix.Core.MxDataType.MxInteger;
            list.ItemDataCategory = ElleLix.Core.MxAttributeCategory.Cfg;
            // Until IsArray is set, the item list is rejected, and the reason is the library's
            // NotArray resource text.
            Assert.IsFalse(list.IsValidItemList(out reason));
            Assert.AreEqual(aaGraphicLibraryResource.GetString("ListAnimation.NotArray"), reason);
            list.IsArray = true;
            Assert.IsTrue(list.IsValidItemList());
            list.UseValuesAsCaptions = true;
            // The format "000" pads 10 and 20 to "010" and "020", and the descending sort puts
            // "020" first.
            list.FormatString = "000";
            list.Sort = SortOrder.Descending;

            // At runtime the array's values become the items, written with the format.
            list.Compile(new aaExpressionClientScriptCompiler(), combo, false, new aaCompiledData(false) { Errors = new System.Collections.ArrayList() });
            var manager = new aaDataSubscriptionManager();
            graphic.SubscriptionManager = manager;
            graphic.Startup(manager, null, graphic);
            aaQuality good = new aaQuality();
            DateTime now = DateTime.Now;
            combo.WriteData(SourceID(list.ItemExpression), new aaData(new[] { 10, 20 }), ref good, ref now, combo, 0, null);
            CollectionAssert.AreEqual(new[] { "020", "010" }, Array.ConvertAll(list.SortedItems, x => x.Caption));
            // The captions are formatted, but each item's Value keeps the original number.
            Assert.AreEqual(20, list.SortedItems[0].Value);
        }
    }
}
