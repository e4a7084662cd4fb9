/*
 * Checks that the custom animation of a selected embedded client control shows the control's own
 * configuration page, editable, and that OK commits it. The test points a registry RootPath at the
 * test assembly's folder, then adds a ClientControl element to a repository whose definition names
 * that assembly file and the FlowMeterControl type. It loads a symbol holding the control into a
 * design-time graphic owned by Pump2 and clicks the control in the editor. EditorHost steps then
 * open the custom animation, read the dialog's current page and press OK. FlowMeterControl does
 * nothing except offer one FlowMeterPage, which records the site it was given and whether Commit
 * ran, for the test to read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicLibraryPublic;
using GalaxyProxy;
using Microsoft.Win32;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    // A vendor's client control with a page of its own to configure it in the editor.
    public class FlowMeterControl : UserControl, IWellKnownClientControl
    {
        public void Save(WKCCBinaryWriter writer) { }
        public new void Load(WKCCBinaryReader reader) { }
        public void Save(XmlDocument doc, XmlNode node) { }
        public new void Load(XmlNode node) { }
        public void Compile(aaCompiledData compiledData) { }
        public bool HasErrors => false;
        public bool HasLocalizableContent => false;
        public void GetLocalizedContent(out Dictionary<int, string> locale) { locale = null; }
        public void SetLocalizedContent(Dictionary<int, string> locale) { }
        public void GetStringsForSubstitution(out List<int> list) { list = null; }
        public void GetExpressions(out List<IExpression> expressions) { expressions = null; }
        /// <summary>
        /// The dialog's current page is cast to FlowMeterPage further down, so this one-page array
        /// is what lets the test find a non-null page.
        /// </summary>
        public ICustomConfigurationData[] CustomConfigurations { get; } = { new FlowMeterPage() };
    }

    public class FlowMeterPage : UserControl, ICustomConfigurationData, ICustomConfigurationControl
    {
        /// <summary>
        /// Stays null until Initialize runs; the test counts a null site as read-only.
        /// </summary>
        public ICustomConfigurationSite Site2;
        /// <summary>
        /// Commit sets this to true; the final assert expects it once OK is pressed in the dialog.
        /// </summary>
        public bool Committed;
        public void Initialize(ICustomConfigurationSite site) { Site2 = site; Name = "FlowMeterPage"; }
        public void UpdateThemeColors() { }
        public void Commit() { Committed = true; }
        public void Cancel() { }
        public new void Validate() { }
        public void Clear() { }
        public bool HasErrors => false;
    }

    [TestClass]
    public class CustomPageTests
    {
        [TestMethod]
        public void CustomPageOfAnEmbeddedControlShowsTheControlsOwnConfigurationPage()
        {
            string assembly = typeof(FlowMeterControl).Assembly.Location;
            // Only the folder is written here; the definition built below keeps just the
            // assembly's file name.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ElleLix\Framework\"))
                key.SetValue("RootPath", Path.GetDirectoryName(assembly));
            var repository = new GalaxyProxy.GalaxyRepository();
            var pump = repository.AddObject("Pump2", "Area1.Pump2", null);
            var definition = new MemoryStream();
            // BinaryWriter writes each string length-prefixed: file name, then type full name,
            // then an empty string. Disposing the writer closes the MemoryStream, but ToArray
            // still returns its bytes afterwards.
            using (var writer = new BinaryWriter(definition))
            {
                writer.Write(Path.GetFileName(assembly));
                writer.Write(typeof(FlowMeterControl).FullName);
                writer.Write(string.Empty);
            }
            repository.AddVisualElement("ClientControl", "FlowMeter", pump, definition.ToArray());
            var services = new GalaxyServices();
            // The same repository object serves both the graphics and the configuration services.
            services.Add(typeof(IaaGalaxyGraphics), repository);
            services.Add(typeof(IaaGalaxyConfiguration), repository);
            var host = new aaGraphicContainerHost(services);

            // The object's symbol holds the vendor's control.
            var graphic = new aaGraphicContainer { DesignMode = aaDesignMode.DesignTime, GraphicContainerHost = host, OwningObjectTagname = "Pump2" };
            // Meter1's VEReference names the FlowMeter element added on Pump2, which is also the
            // graphic's owning object.
            string symbol = "<Symbol Width=\"200\" Height=\"100\"><EmbeddedClientControl Name=\"Meter1\" Bounds=\"10,10,120,60\" VEReference=\"ClientControl:Me.FlowMeter\" /></Symbol>";
            aaEmbeddedSymbol.LoadDefinition(graphic, new MemoryStream(System.Text.Encoding.UTF8.GetBytes(symbol)), host);
            // The symbol holds one element, so index 0 is the embedded control.
            var meter = (aaGraphicElement)graphic[0];
            var customType = aaCustomAnimation.AnimationTypeFromIndex(0);
            using (var editor = new aaGraphicEditorForm(graphic) { Services = services })
            {
                editor.Show();
                Application.DoEvents();
                // The point (50, 30) lies inside Meter1's bounds starting at (10, 10), so this
                // click selects the control before its animations are listed.
                EditorHost.ClickAt(EditorHost.Descendants(editor).OfType<UIComponents.aaDesignerPanel>().Single(), 50, 30);
                FlowMeterPage shown = null;
                // Starts as true so that if no FlowMeterPage is ever seen, the read-only assert
                // fails too.
                bool readOnly = true;
                EditorHost.RunToEnd(
                    EditorHost.OpenAnimation(editor, animation => animation.Type == customType),
                    () => { var dialog = EditorHost.AnimationDialog();
                            if (dialog == null) return false;
                            shown = dialog.CurrentPage as FlowMeterPage;
                            // A missing page, or a missing site, counts as read-only.
                            readOnly = shown == null || shown.Site2 == null || shown.Site2.IsReadOnly;
                            return EditorHost.CloseAnimationDialog(); });

                Assert.IsNotNull(shown);
                Assert.IsFalse(readOnly);
                // This holds only if the dialog's OK reached the page's Commit.
                Assert.IsTrue(shown.Committed);
            }
        }
    }
}
