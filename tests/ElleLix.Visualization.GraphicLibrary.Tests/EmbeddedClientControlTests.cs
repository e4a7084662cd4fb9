/*
 * Tests the embedded .NET client control: placing it in the editor, saving it inside a symbol,
 * recreating it when a runtime graphic shows that symbol, and reaching its properties through the
 * runtime property provider. Before each test, the install root in the registry is pointed at this
 * test assembly's folder. A repository gets object Pump2 and a ClientControl element named Trend,
 * whose definition names this assembly and the TrendControl type. The host built from the
 * repository's services is then shared by every test. PlaceTrend places a Trend in a design-time
 * editor for the shorter tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicLibraryPublic;
using GalaxyProxy;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// A .NET client control of the configuration embedded in a graphic: placed in the editor,
    /// saved with the symbol, loaded back when a running graphic shows the symbol, and its
    /// properties read and written as data through the runtime property source.
    /// </summary>
    [TestClass]
    public class EmbeddedClientControlTests
    {
        /// <summary>
        /// Rebuilt before every test, so no test sees another test's repository, object or host.
        /// </summary>
        private GalaxyRepository m_repository;
        private GalaxyObject m_pump;
        private aaGraphicContainerHost m_host;

        [TestInitialize]
        public void RegisterClientControl()
        {
            // The client controls folder is read from the install root; the control's assembly
            // (this one) lies in it, without a vendor folder.
            string assembly = typeof(TrendControl).Assembly.Location;
            // CreateSubKey opens the key or creates it, and RootPath is then pointed at the folder
            // that holds the control's assembly.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ElleLix\Framework\"))
                key.SetValue("RootPath", Path.GetDirectoryName(assembly));

            GalaxyServices services;
            m_repository = GraphicContainerHostTests.NewRepository(out services);
            m_pump = m_repository.AddObject("Pump2", "Area1.Pump2", null);
            // BinaryWriter writes each string length-prefixed: the assembly file name first, then
            // the control's full type name.
            var definition = new MemoryStream();
            using (var writer = new BinaryWriter(definition))
            {
                writer.Write(Path.GetFileName(assembly));
                writer.Write(typeof(TrendControl).FullName);
                writer.Write(string.Empty);
            }
            // Registered under Pump2, so it can be reached as "ClientControl:Pump2.Trend", or as
            // "Me.Trend" from a graphic that Pump2 owns.
            m_repository.AddVisualElement("ClientControl", "Trend", m_pump, definition.ToArray());
            m_host = new aaGraphicContainerHost(services);
        }

        [TestMethod]
        public void ClientControlIsSavedWithTheSymbolLoadedBackAndBoundAtRuntime()
        {
            // The editor places the control in the object's symbol and sets it up.
            var editor = new aaGraphicContainer { Name = "Overview", DesignMode = aaDesignMode.DesignTime, GraphicContainerHost = m_host, OwningObjectTagname = "Pump2" };
            var placed = new aaEmbeddedClientControl(m_host) { Name = "Trend1" };
            // Left 10, top 20, width 300 and height 120, checked later as Rectangle(10, 20, 300,
            // 120).
            placed.SetDimension_Internal(10, 20, 300, 120);
            editor.Add(placed);
            placed.LoadClientControlFromAssembly(0, "ClientControl:Me.Trend");
            var control = (TrendControl)placed.ClientControl;
            Assert.IsNotNull(control);
            control.Title = "Flow";
            control.PenColor = Color.Red;
            // Settings of several kinds, a string, a color, an integer, a Size and a list, each
            // have to survive the save and load.
            control.Span = 30;
            control.Limits = new Size(5, 80);
            control.Pens.Add("FT101");
            control.Pens.Add("FT102");

            var doc = new XmlDocument();
            XmlElement symbolNode = doc.CreateElement("Symbol");
            symbolNode.SetAttribute("Width", "400");
            symbolNode.SetAttribute("Height", "200");
            doc.AppendChild(symbolNode);
            // The placed control and its settings are written into the symbol node, and that XML
            // becomes the Overview symbol's content in the repository.
            placed.Save(doc, symbolNode, aaXMLFormat.NonLocalizable);
            m_repository.AddVisualElement("Symbol", "Overview", m_pump, Encoding.UTF8.GetBytes(doc.OuterXml), "ClientControl:Pump2.Trend");

            // A running graphic shows the symbol: the control is created again with its settings.
            using (var window = new Form())
            {
                var display = new aaDisplayGraphicContainer(m_host, window, aaDesignMode.Runtime, aaInitializationMode.Full, null) { ScanPeriod = 20 };
                // The embedded symbol refers to Pump2's Overview, so adding it loads the saved XML
                // and rebuilds the trend as its first element.
                var symbol = new aaEmbeddedSymbol("Overview1", 0, 0, "Symbol:Pump2.Overview", 0, display, display, true, -1);
                display.AddGraphicElement(symbol, 0, false);
                var trend = (aaEmbeddedClientControl)symbol[0];
                var shown = (TrendControl)trend.ClientControl;
                // The runtime builds its own instance, separate from the editor's control.
                Assert.AreNotSame(control, shown);
                Assert.AreEqual("Trend1", shown.Name);
                Assert.AreEqual(new Rectangle(10, 20, 300, 120), (Rectangle)trend.Bounds);
                Assert.AreEqual("Flow", shown.Title);
                Assert.AreEqual(Color.Red, shown.PenColor);
                Assert.AreEqual(30, shown.Span);
                Assert.AreEqual(new Size(5, 80), shown.Limits);
                CollectionAssert.AreEqual(new[] { "FT101", "FT102" }, shown.Pens);
                window.Show();

                // Started, the control is in the display's window at its bounds; the runtime
                // reads and writes its properties as data.
                var subscriptionManager = new aaDataSubscriptionManager();
                display.SubscriptionManager = subscriptionManager;
                // Only after Startup is the control parented to the display's window at its saved
                // bounds.
                display.Startup(subscriptionManager, display, display);
                Assert.AreSame(window, shown.Parent);
                Assert.AreEqual(new Rectangle(10, 20, 300, 120), shown.Bounds);
                IaaRuntimePropertyProvider source = trend;
                var changed = new List<string>();
                source.PropertyValueChanged += (sender, e) => changed.Add(e.PropertyName);
                // Registration succeeds only for a property the control has.
                Assert.IsTrue(source.RegisterForPropertyChange("Title"));
                Assert.IsFalse(source.RegisterForPropertyChange("NoSuchProperty"));
                Assert.AreEqual("Flow", source.GetPropertyValue("Title", aaDataType.String).String);

                Assert.IsTrue(source.SetPropertyValue("Span", new aaData(45)));
                Assert.AreEqual(45, shown.Span);
                // The string "Green" is converted to the Color property's type.
                Assert.IsTrue(source.SetPropertyValue("PenColor", new aaData("Green")));
                Assert.AreEqual(Color.Green, shown.PenColor);
                // Each successful set raised one change event, in the order the sets were made.
                CollectionAssert.AreEqual(new[] { "Span", "PenColor" }, changed);

                // A change the control makes itself is found on the next scan of the graphic.
                changed.Clear();
                shown.Title = "Level";
                // The refresh timer drives the scans, and the loop pumps messages until an event
                // arrives or five seconds pass.
                display.InitializeRuntimeRefreshTimer();
                DateTime end = DateTime.Now.AddSeconds(5);
                while (changed.Count == 0 && DateTime.Now < end)
                    Application.DoEvents();
                CollectionAssert.AreEqual(new[] { "Title" }, changed);
                // Asking with the Unknown data type returns the property's value without
                // conversion.
                Assert.AreEqual("Level", source.GetPropertyValue("Title", aaDataType.Unknown).Value);

                display.Shutdown(subscriptionManager);
                // Shutdown takes the control out of the window.
                Assert.IsNull(shown.Parent);
                display.Dispose();
            }
        }

        /// <summary>
        /// Places a Trend named Trend1 at 0, 0 with size 200 by 100 in a design-time editor owned
        /// by Pump2, and hands back the created client control.
        /// </summary>
        private aaEmbeddedClientControl PlaceTrend(out TrendControl control)
        {
            var editor = new aaGraphicContainer { DesignMode = aaDesignMode.DesignTime, GraphicContainerHost = m_host, OwningObjectTagname = "Pump2" };
            var placed = new aaEmbeddedClientControl(m_host) { Name = "Trend1" };
            placed.SetDimension_Internal(0, 0, 200, 100);
            editor.Add(placed);
            placed.LoadClientControlFromAssembly(0, "ClientControl:Pump2.Trend");
            control = (TrendControl)placed.ClientControl;
            return placed;
        }

        [TestMethod]
        public void ControlIsCreatedAgainWithItsSettingsWhenItChangedInTheConfiguration()
        {
            TrendControl control;
            aaEmbeddedClientControl placed = PlaceTrend(out control);
            control.Title = "Flow";
            control.Pens.Add("FT101");

            // Only a change to the control's own reference marks it as pending; the match ignores
            // case, so the lowercase reference counts.
            Assert.IsFalse(placed.MarkAsPendingOnGraphicMasterChanged(new[] { new aaGraphicChangeItem("ClientControl:Pump2.Other") }));
            Assert.IsTrue(placed.MarkAsPendingOnGraphicMasterChanged(new[] { new aaGraphicChangeItem("clientcontrol:pump2.trend") }));
            Assert.IsTrue(placed.HasPendingGraphics());
            // Reloading disposes the old control and builds a new one that carries over its
            // settings and name.
            placed.ReloadPendingGraphics();

            var reloaded = (TrendControl)placed.ClientControl;
            Assert.AreNotSame(control, reloaded);
            Assert.IsTrue(control.IsDisposed);
            Assert.AreEqual("Flow", reloaded.Title);
            CollectionAssert.AreEqual(new[] { "FT101" }, reloaded.Pens);
            Assert.AreEqual("Trend1", reloaded.Name);
            Assert.IsFalse(placed.HasPendingGraphics());
        }

        [TestMethod]
        public void MemberOfAValueTypePropertyIsWrittenBackAndItsParentReportedFirst()
        {
            TrendControl control;
            IaaRuntimePropertyProvider source = PlaceTrend(out control);
            var changed = new List<string>();
            source.PropertyValueChanged += (sender, e) => changed.Add(e.PropertyName);

            // The first request reports the property's value.
            Assert.IsTrue(source.RegisterForPropertyChange("Limits.Height"));
            Assert.IsTrue(source.RegisterForPropertyChange("Limits"));
            CollectionAssert.AreEqual(new[] { "Limits.Height" }, changed);
            changed.Clear();
            Assert.IsTrue(source.SetPropertyValue("Limits.Height", new aaData(80)));
            // Size is a value type, so setting Height changes a copy, and the whole Size is
            // written back with its Width still 0.
            Assert.AreEqual(new Size(0, 80), control.Limits);
            // The parent's change is reported before the member's.
            CollectionAssert.AreEqual(new[] { "Limits", "Limits.Height" }, changed);

            // Polling the member finds a change of the whole value too.
            changed.Clear();
            control.Limits = new Size(5, 80);
            source.CheckForPropertyChanges();
            // Only Limits is reported, because Height stayed at 80 while Width changed to 5.
            CollectionAssert.AreEqual(new[] { "Limits" }, changed);
            Assert.AreEqual(5, source.GetPropertyValue("Limits.Width", aaDataType.Integer).Integer);
        }
    }
}
