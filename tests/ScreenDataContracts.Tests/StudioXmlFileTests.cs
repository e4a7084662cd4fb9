/*
 * Tests StudioXmlFile's round trip of screens, including fonts given only in part, and its loading
 * of tag, alarm and driver files from the test output folder. Save and Load are tested together
 * through temporary files that are deleted in finally blocks. The last test subscribes to the
 * static TraceMessage event and checks that files failing their schema, or of the wrong kind, load
 * as null and that the trace names the failing element.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ScreenDataContracts;

namespace ScreenDataContracts.Tests
{
    [TestClass]
    public class StudioXmlFileTests
    {
        /// <summary>
        /// Sample files are read from the folder the test assembly runs from.
        /// </summary>
        private static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        [TestMethod]
        public void SavedScreenLoadsBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var scr = new Screen();
            scr.Attributes.Description = "Pump";
            scr.Attributes.SizeWidth = 640;
            scr.ObjectsList.Add(new RectangleType { Caption = "Tank", Position = new PositionType { left = 1, top = 2, right = 30, bottom = 40 } });
            scr.ObjectsList.Add(new ButtonType { Caption = "Start" });
            try
            {
                Assert.IsTrue(StudioXmlFile.Save(scr, file));
                // The file's second line must open the Screen element and declare the xmlns:i
                // prefix first.
                StringAssert.StartsWith(File.ReadAllText(file).Split('\n')[1], "<Screen xmlns:i=");
                Screen back = StudioXmlFile.Load(file);
                Assert.AreEqual("Pump", back.Attributes.Description);
                // The u suffix matches SizeWidth's unsigned type, so both sides compare as the
                // same type.
                Assert.AreEqual(640u, back.Attributes.SizeWidth);
                Assert.AreEqual(40, ((RectangleType)back.ObjectsList[0]).Position.bottom);
                Assert.AreEqual("Start", ((ButtonType)back.ObjectsList[1]).Caption);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [TestMethod]
        public void FontsWithoutSizeOrNameLoadBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var scr = new Screen();
            // Three font cases: nothing set, only a size, and a complete Font object.
            scr.ObjectsList.Add(new ButtonType { Caption = "Blank", Font = new FontType() });
            scr.ObjectsList.Add(new ButtonType { Caption = "Sized", Font = new FontType { SizeInPoints = 9 } });
            scr.ObjectsList.Add(new ButtonType { Caption = "Live", Font = new FontType { Font = new Font("Tahoma", 10f, FontStyle.Bold) } });
            try
            {
                Assert.IsTrue(StudioXmlFile.Save(scr, file));
                Screen back = StudioXmlFile.Load(file);
                Assert.IsNotNull(back);
                // An empty FontType loads back with no Font at all.
                Assert.IsNull(((ButtonType)back.ObjectsList[0]).Font.Font);
                // A size alone is enough to load back a Font of that size.
                Assert.AreEqual(9f, ((ButtonType)back.ObjectsList[1]).Font.Font.SizeInPoints);
                Font live = ((ButtonType)back.ObjectsList[2]).Font.Font;
                Assert.AreEqual(10f, live.SizeInPoints);
                Assert.IsTrue(live.Bold);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [TestMethod]
        public void LoadsTags()
        {
            Root root = StudioXmlFile.LoadTagsXML(Data("tags.xml"));
            Assert.AreEqual("plant tags", root.CommentHeader);
            Assert.AreEqual(2, root.Tag.Length);
            Assert.AreEqual("tank level", root.Tag[0].TagProperties.Description);
            Assert.AreEqual("Pump", root.Tag[1].TagProperties.Name);
        }

        [TestMethod]
        public void LoadsAlarms()
        {
            alarm.Root root = StudioXmlFile.LoadAlarmXML(Data("alarm.xml"));
            Assert.AreEqual("Tank", root.GroupName);
            Assert.IsTrue(root.Beep);
            Assert.AreEqual(alarm.AlarmTypeEnumeratorTypeAlarmTypeValues.Dev, root.Line[0].Type[0].AlarmTypeValues);
            Assert.AreEqual("Level high", root.Line[0].Message);
        }

        [TestMethod]
        public void LoadsDriverSheet()
        {
            driver.Root root = StudioXmlFile.LoadDriverXML(Data("driver.xml"));
            Assert.AreEqual("MODBU", root.DriverName);
            Assert.AreEqual("Trig", root.ReadTrigger.TagName);
            // MaxSpecified marks that Max is present in the file; 100.5 is exact in a float, so
            // the equality check is safe.
            Assert.IsTrue(root.MaxSpecified);
            Assert.AreEqual(100.5f, root.Max);
            Assert.IsFalse(root.MinMax);
            Assert.AreEqual("1", root.Line[0].Address[0]);
        }

        [TestMethod]
        public void FilesFailingTheirSchemaAreRefused()
        {
            string traced = null;
            // Keeps only the most recent traced message.
            StudioXmlFile.Trace trace = m => traced = m;
            StudioXmlFile.TraceMessage += trace;
            try
            {
                // A screen failing its schema loads as null, and the trace names the element at
                // fault, here Title.
                Assert.IsNull(StudioXmlFile.Load(Data("screen_bad.xml")));
                StringAssert.Contains(traced, "Title");
                Assert.IsNull(StudioXmlFile.LoadAlarmXML(Data("alarm_bad.xml")));
                StringAssert.Contains(traced, "NumberOfLines");
                // Loading an alarm file as tags, or a tags file as a driver sheet, also fails and
                // returns null.
                Assert.IsNull(StudioXmlFile.LoadTagsXML(Data("alarm.xml")));
                Assert.IsNull(StudioXmlFile.LoadDriverXML(Data("tags.xml")));
            }
            finally
            {
                // Removed in finally because the event is static, and the handler would otherwise
                // outlive this test.
                StudioXmlFile.TraceMessage -= trace;
            }
        }
    }
}
