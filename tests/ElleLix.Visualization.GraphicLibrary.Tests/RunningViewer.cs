using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Asb.Runtime.V3;
using ElleLix.UOP.UI.GraphicWindow;
using GalaxyProxy;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// The viewer running with the data of a data bus service ("Plant"): its graphic "Overview"
    /// has a button whose ShowGraphic opens the symbols of the configuration in popups, and the
    /// references of the symbols are written to the service.
    /// </summary>
    internal sealed class RunningViewer : IDisposable
    {
        private const int ScanPeriod = 20;

        public RunningViewer(params object[] referencesAndValues)
        {
            Service = DataService.Start("Plant");
            for (int i = 0; i < referencesAndValues.Length; i += 2)
                Service.SetValue((string)referencesAndValues[i], referencesAndValues[i + 1]);
            GalaxyServices services;
            Repository = GraphicContainerHostTests.NewRepository(out services);
            Viewer = new GraphicWindowHost("Plant", ScanPeriod) { Text = "Overview" };
            Viewer.Show();
            Graphic = new aaGraphicContainer { Name = "Overview", Host = Viewer, HostHwnd = Viewer.Handle };
            Graphic.GraphicContainerHost = new aaGraphicContainerHost(services);
            Button = new aaRectangle(10, 10, 50, 20) { Name = "Details" };
            Graphic.Add(Button);
        }

        public DataService Service { get; private set; }

        public GraphicWindowHost Viewer { get; private set; }

        public aaGraphicContainer Graphic { get; private set; }

        public aaRectangle Button { get; private set; }

        public GalaxyRepository Repository { get; private set; }

        /// <summary>
        /// Stores the elements, with their animations in the form the editor saves them in, as
        /// the symbol Tank1.Display, shows it through the host API and returns the running copy.
        /// </summary>
        public aaEmbeddedSymbol Show(params aaGraphicElement[] elements)
        {
            var doc = new XmlDocument();
            XmlElement symbol = doc.CreateElement("Symbol");
            symbol.SetAttribute("Width", "200");
            symbol.SetAttribute("Height", "100");
            foreach (aaGraphicElement element in elements)
            {
                XmlElement node = doc.CreateElement(element is aaTextBox ? "TextBox" : "Rectangle");
                node.SetAttribute("Name", element.Name);
                node.SetAttribute("X", element.X.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("Y", element.Y.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("Width", element.Width.ToString(CultureInfo.InvariantCulture));
                node.SetAttribute("Height", element.Height.ToString(CultureInfo.InvariantCulture));
                XmlNode animations = node.AppendChild(doc.CreateElement("Animations"));
                foreach (aaAnimation animation in element.Animations.Values)
                    animation.Save(doc, animations.AppendChild(doc.CreateElement(animation.Type.ToString())), aaXMLFormat.LocalizableProperties);
                symbol.AppendChild(node);
            }
            Repository.AddVisualElement("Symbol", "Display", Repository.AddObject("Tank1", "Area1.Tank1", null), Encoding.UTF8.GetBytes(symbol.OuterXml));

            var info = new aaGraphic.GraphicInfo { Identity = "Display", GraphicName = "Tank1.Display", WindowRelativePosition = aaGraphic.WindowRelativePosition.DesktopXY };
            if (!aaGraphic.ShowGraphic(Button, info))
                throw new InvalidOperationException("Tank1.Display was not shown.");
            return (aaEmbeddedSymbol)aaGraphicWindowManager.GetInstance().GetGraphicWindow("Display").DisplayContainer[0];
        }

        /// <summary>
        /// The color on the screen inside the element of the popup, above its bottom edge.
        /// </summary>
        public static Color Pixel(aaGraphicElement element)
        {
            using (var bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(OnScreen(element), Point.Empty, new Size(1, 1));
                return bitmap.GetPixel(0, 0);
            }
        }

        /// <summary>
        /// Clicks the element of the popup with the pointer, through the X server.
        /// </summary>
        public static void Click(aaGraphicElement element)
        {
            Point point = OnScreen(element);
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XTestFakeMotionEvent(display, -1, point.X, point.Y, 0);
            XTestFakeButtonEvent(display, 1, true, 0);
            XTestFakeButtonEvent(display, 1, false, 0);
            XCloseDisplay(display);
        }

        private static Point OnScreen(aaGraphicElement element)
        {
            Rectangle bounds = element.VisualBounds;
            Control control = Control.FromHandle(element.RootContainer.HostHwnd);
            return control.PointToScreen(new Point(bounds.X + bounds.Width / 2, bounds.Bottom - 4));
        }

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr display);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);

        [DllImport("libXtst.so.6")]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, ulong delay);

        /// <summary>
        /// Runs the viewer's scans until the condition holds; false when it still does not after
        /// five seconds.
        /// </summary>
        public static bool Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > 5000)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(ScanPeriod / 4);
            }
            return true;
        }

        /// <summary>
        /// Runs the viewer for a few scans.
        /// </summary>
        public static void Scans()
        {
            Stopwatch watch = Stopwatch.StartNew();
            Until(() => watch.ElapsedMilliseconds > 5 * ScanPeriod);
        }

        public void Dispose()
        {
            aaGraphicWindowManager.DisposeGraphicWindowManager();
            Viewer.Dispose();
            Service.Stop();
        }
    }
}
