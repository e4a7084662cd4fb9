/*
 * Each test presses the button of a fresh RunningViewer's graphic through the ShowGraphic and
 * HideGraphic script functions. It then checks the outcome either through the window manager
 * singleton, for popups, or through the viewer's GraphicWindowHost, for InTouch identities.
 * OpenGraphic builds the viewer before every test. CloseGraphic disposes it, which also disposes
 * the window manager, so popups left open by one test are not found by the next.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.UOP.UI.GraphicWindow;
using ElleLix.Visualization.GraphicLibrary;
using GalaxyProxy;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// A running graphic's ShowGraphic and HideGraphic script functions: the graphic opens in a
    /// popup window with its symbol from the configuration, or in a window of the viewer.
    /// </summary>
    [TestClass]
    public class PopupWindowTests
    {
        /// <summary>
        /// Owns the viewer, service and repository for one test; m_graphic and m_button only point
        /// into it.
        /// </summary>
        private RunningViewer m_viewer;
        private aaGraphicContainer m_graphic;
        private aaRectangle m_button;

        [TestInitialize]
        public void OpenGraphic()
        {
            m_viewer = new RunningViewer();
            m_graphic = m_viewer.Graphic;
            m_button = m_viewer.Button;
        }

        [TestCleanup]
        public void CloseGraphic()
        {
            // Disposes the window manager before the viewer, so every popup is gone before its
            // owner window closes.
            m_viewer.Dispose();
        }

        /// <summary>
        /// Every call builds a new info, so tests may change its fields without affecting the
        /// others; only the identity differs between calls.
        /// </summary>
        private static aaGraphic.GraphicInfo Faceplate(string identity)
        {
            return new aaGraphic.GraphicInfo
            {
                Identity = identity,
                GraphicName = "Pump1.Faceplate",
                WindowRelativePosition = aaGraphic.WindowRelativePosition.DesktopXY,
                X = 100,
                Y = 50,
                CustomProperties = new[] { new aaGraphic.CustomPropertyValuePair { Name = "Speed", Value = "Motor1.Rpm" } }
            };
        }

        [TestMethod]
        public void ShowGraphicOpensThePopupAndHideGraphicClosesIt()
        {
            Assert.IsTrue(aaGraphic.ShowGraphic(m_button, Faceplate("Faceplate1")));
            // The lookup uses upper case while the graphic was shown as Faceplate1, so it passes
            // only if the manager matches identities without regard to case.
            aaShowGraphicWindow window = aaGraphicWindowManager.GetInstance().GetGraphicWindow("FACEPLATE1");
            Assert.IsNotNull(window);
            Assert.IsTrue(window.Visible);
            Assert.AreEqual("Pump1.Faceplate", window.Text);
            // With DesktopXY, X = 100 and Y = 50 place the window's outer corner, not its client
            // area, on the desktop.
            Assert.AreEqual(new Point(100, 50), window.DesktopBounds.Location);
            var symbol = (aaEmbeddedSymbol)window.DisplayContainer[0];
            // The symbol (200 x 100) is stretched over the window, whose client area was made one
            // pixel larger than it.
            Assert.AreEqual(new Size(window.ClientSize.Width - 1, window.ClientSize.Height - 1), new Size(symbol.Width, symbol.Height));
            // The configured symbol is 200 wide and 100 high, so 200 / 100 = 2 must hold within
            // 0.05 after the stretch.
            Assert.AreEqual(2.0, (double)symbol.Width / symbol.Height, 0.05);
            Assert.AreEqual(aaEmbeddedSymbolLoadState.SymbolLoaded, symbol.EmbeddedSymbolLoadState);
            Assert.AreEqual("Body,Label", string.Join(",", symbol.Select(e => e.Name)));
            // The owning object comes from the graphic name: "Pump1.Faceplate" gives "Pump1".
            Assert.AreEqual("Pump1", symbol.OwningObjectTagname);
            Assert.AreEqual("Motor1.Rpm", symbol.GraphicAttributeMgr["Speed"].Value);
            Application.DoEvents();

            // One window per identity: showing it again replaces the window.
            Assert.IsTrue(aaGraphic.ShowGraphic(m_button, Faceplate("Faceplate1")));
            aaShowGraphicWindow second = aaGraphicWindowManager.GetInstance().GetGraphicWindow("Faceplate1");
            Assert.AreNotSame(window, second);
            Assert.IsTrue(window.IsDisposed);

            Assert.IsTrue(aaGraphic.HideGraphic(m_button, "Faceplate1"));
            Assert.IsNull(aaGraphicWindowManager.GetInstance().GetGraphicWindow("Faceplate1"));
            Assert.IsTrue(second.IsDisposed);
            // No window with that identity remains, so a second hide reports false.
            Assert.IsFalse(aaGraphic.HideGraphic(m_button, "Faceplate1"));
        }

        [TestMethod]
        public void BadNamesAndUnknownSymbolsAreRefused()
        {
            // An identity of digits only, "12", is refused, and so is a graphic name containing a
            // slash.
            aaGraphic.GraphicInfo noAlpha = Faceplate("12");
            Assert.IsFalse(aaGraphic.ShowGraphic(m_button, noAlpha));
            aaGraphic.GraphicInfo badName = Faceplate("Faceplate2");
            badName.GraphicName = "Pump1/Faceplate";
            Assert.IsFalse(aaGraphic.ShowGraphic(m_button, badName));
            // Neither refused call may leave a window behind.
            Assert.AreEqual(0, aaGraphicWindowManager.GetInstance().GraphicWindowCollection.Count);

            // An empty identity takes the graphic's name; a symbol the configuration does not
            // have opens an empty window.
            aaGraphic.GraphicInfo missing = Faceplate(string.Empty);
            missing.GraphicName = "Pump1.Missing";
            Assert.IsTrue(aaGraphic.ShowGraphic(m_button, missing));
            // The identity was empty, so the window is found under the graphic name.
            aaShowGraphicWindow window = aaGraphicWindowManager.GetInstance().GetGraphicWindow("Pump1.Missing");
            Assert.AreEqual(aaEmbeddedSymbolLoadState.SymbolNotFound, ((aaEmbeddedSymbol)window.DisplayContainer[0]).EmbeddedSymbolLoadState);
        }

        [TestMethod]
        public void InTouchIdentitiesGoToTheViewerWindow()
        {
            GraphicWindowHost host = m_viewer.Viewer;
            // Giving the container host the viewer's handle, with no services, sends identities
            // that start with "InTouch:" to that host instead of opening popups.
            m_graphic.GraphicContainerHost = new aaGraphicContainerHost(null) { Handle = host.Handle };
            var info = new aaGraphic.GraphicInfo
            {
                Identity = "InTouch:Alarms",
                GraphicName = "Alarms",
                CustomProperties = new[] { new aaGraphic.CustomPropertyValuePair { Name = "Area", Value = "Area1", IsConstant = true } }
            };
            Assert.IsTrue(aaGraphic.ShowGraphic(m_button, info));
            CollectionAssert.AreEqual(new[] { "Alarms" }, host.ShownWindows.ToArray());
            Assert.AreEqual("InTouch:Alarms", host.LastIdentity);
            // The host receives each custom property as "Name=Value".
            CollectionAssert.AreEqual(new[] { "Area=Area1" }, host.LastCustomProperties.ToArray());

            var at = new aaGraphic.GraphicInfo { Identity = "InTouch:Trend", GraphicName = "Trend", X = 30, Y = 40, WindowLocation = aaGraphic.WindowLocation.Center };
            Assert.IsTrue(aaGraphic.ShowGraphic(m_button, at));
            // With WindowLocation.Center the point 30, 40 reaches the host's show-at call
            // unchanged.
            Assert.AreEqual(new Point(30, 40), host.LastShowAtLocation);
            Assert.AreEqual(16, host.LastShowAtOptions);

            Assert.IsTrue(aaGraphic.HideGraphic(m_button, "InTouch:Alarms"));
            // Hiding Alarms removes only that window, so Trend is the one still shown.
            CollectionAssert.AreEqual(new[] { "Trend" }, host.ShownWindows.ToArray());
        }
    }
}
